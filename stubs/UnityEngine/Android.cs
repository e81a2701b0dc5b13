// Stand-in for Unity's bridge to the phone's Java classes: an Intent keeps what it is given, and
// the current activity's startActivity prints it as one line.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class AndroidJavaObject {
		protected string className;
		string value, action, type;
		Dictionary<string, object> extras = new Dictionary<string, object> ();

		public AndroidJavaObject (string className, params object[] args) {
			this.className = className;
			value = args.Length > 0 ? args[0].ToString () : className;
		}

		// Intent's setAction, setType and putExtra, each returning the intent.
		public T Call<T> (string methodName, params object[] args) {
			if (methodName == "setAction") {
				action = (string)args[0];
			} else if (methodName == "setType") {
				type = (string)args[0];
			} else {
				extras[(string)args[0]] = args[1];
			}
			return (T)(object)this;
		}

		// The activity's startActivity.
		public void Call (string methodName, params object[] args) {
			AndroidJavaObject intent = (AndroidJavaObject)args[0];
			Console.WriteLine ("intent: " + intent.action + " type=" + intent.type + string.Concat (intent.extras.Select (e => " " + e.Key + "=" + e.Value)));
		}

		public override string ToString () {
			return value;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) {
		}

		// UnityPlayer's currentActivity, or an Intent constant: ACTION_SEND is
		// "android.intent.action.SEND", EXTRA_TEXT "android.intent.extra.TEXT".
		public T GetStatic<T> (string fieldName) {
			if (fieldName == "currentActivity") {
				return (T)(object)new AndroidJavaObject ("android.app.Activity");
			}
			int i = fieldName.IndexOf ('_');
			return (T)(object)("android.intent." + fieldName.Substring (0, i).ToLower () + "." + fieldName.Substring (i + 1));
		}

		// Uri.parse, which keeps its string.
		public T CallStatic<T> (string methodName, params object[] args) {
			return (T)(object)new AndroidJavaObject (className, args);
		}
	}
}

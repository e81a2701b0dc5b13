// Stand-in for the native popups plug-in, the phone's own dialogs and toasts. A dialog prints
// itself and reads the label of the pressed button from standard input; at its end none is pressed.
using System;

namespace TheNextFlow.UnityPlugins {

	public static class MobileNativePopups {
		public static void OpenAlertDialog (string title, string message, string accept, string cancel, Action acceptAction, Action cancelAction) {
			Ask (title, message, new[] { accept, cancel }, new[] { acceptAction, cancelAction });
		}

		public static void OpenAlertDialog (string title, string message, string accept, string neutral, string cancel, Action acceptAction, Action neutralAction, Action cancelAction) {
			Ask (title, message, new[] { accept, neutral, cancel }, new[] { acceptAction, neutralAction, cancelAction });
		}

		static void Ask (string title, string message, string[] buttons, Action[] actions) {
			while (true) {
				Console.WriteLine ("dialog: " + title + " | " + message + " | " + string.Join (" / ", buttons));
				string line = Console.ReadLine ();
				if (line == null) {
					return;
				}
				int pressed = Array.IndexOf (buttons, line.Trim ());
				if (pressed >= 0) {
					actions[pressed] ();
					return;
				}
			}
		}
	}

	public static class AndroidNativePopups {
		public static void OpenToast (string text) {
			Console.WriteLine ("toast: " + text);
		}
	}
}

// Stand-in for the Unity engine's objects, components and frame loop; not the engine. Nothing is
// drawn: the start builds each scene in code and calls Engine.Frame where Unity runs a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		public static Object Instantiate (Object original) {
			return new GameObject (original.name + "(Clone)");
		}

		public static void Destroy (Object obj) {
			Engine.objects.Remove (obj as GameObject);
		}
	}

	public class GameObject : Object {
		List<Component> components = new List<Component> ();
		bool active = true;
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			active = value;
		}

		public T GetComponent<T> () where T : Component {
			return components.Find (c => c is T) as T;
		}

		public T[] GetComponents<T> () where T : Component {
			return components.FindAll (c => c is T).ConvertAll (c => (T)c).ToArray ();
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		// Like Unity's, finds only an active object.
		public static GameObject Find (string name) {
			return Engine.objects.Find (o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine) {
			Engine.Resume (routine);
		}
	}

	public class Animator : Behaviour {
	}

	public class Transform : Component {
		Transform parentTransform;
		List<Transform> children = new List<Transform> ();
		public Quaternion localRotation;
		public Vector3 eulerAngles;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove (this);
				}
				parentTransform = value;
				value.children.Add (this);
			}
		}

		public Transform GetChild (int index) {
			return children[index];
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame {
	}

	/// <summary>
	/// The frame loop, which is the stand-in's own and not a Unity API. The scripts' private Awake,
	/// Start and Update are found by name, as Unity finds them.
	/// </summary>
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();
		// The scene asked for by SceneManager.LoadScene, and whether Application.Quit was called.
		public static string scene;
		public static bool quit;

		static double time;
		static List<KeyValuePair<double, IEnumerator>> waiting = new List<KeyValuePair<double, IEnumerator>> ();
		static List<IEnumerator> endOfFrame = new List<IEnumerator> ();

		// A new launch: an empty scene, signed out.
		public static void Reset () {
			objects.Clear ();
			waiting.Clear ();
			scene = null;
			quit = false;
			Social.localUser = new LocalUser ();
		}

		public static void Frame (float deltaTime) {
			Time.deltaTime = deltaTime;
			time += deltaTime;

			Run ("Awake", s => !s.awoken && (s.awoken = true));
			Run ("Start", s => s.enabled && !s.started && (s.started = true));
			Run ("Update", s => s.enabled && s.started);

			foreach (var routine in waiting.FindAll (w => w.Key <= time)) {
				waiting.Remove (routine);
				Resume (routine.Value);
			}
			while (endOfFrame.Count > 0) {
				IEnumerator routine = endOfFrame[0];
				endOfFrame.RemoveAt (0);
				Resume (routine);
			}

			Input.keysDown.Clear ();
			Input.touches = new Touch[0];
			if (scene != null) {
				objects.Clear ();
				waiting.Clear ();
			}
		}

		static void Run (string method, Func<MonoBehaviour, bool> due) {
			foreach (GameObject o in objects.ToArray ()) {
				foreach (MonoBehaviour script in o.GetComponents<MonoBehaviour> ()) {
					MethodInfo m = script.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					if (o.activeInHierarchy && due (script) && m != null) {
						m.Invoke (script, BindingFlags.DoNotWrapExceptions, null, null, null);
					}
				}
			}
		}

		// Runs a coroutine to its next yield; null waits for the next frame.
		internal static void Resume (IEnumerator routine) {
			if (!routine.MoveNext ()) {
				return;
			}
			if (routine.Current is WaitForEndOfFrame) {
				endOfFrame.Add (routine);
			} else {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				waiting.Add (new KeyValuePair<double, IEnumerator> (wait == null ? time + 1e-9 : time + wait.seconds, routine));
			}
		}
	}
}

// Stand-in for the Unity engine's services: saved preferences, scenes, sound, textures, the log
// and the app. What a phone would do for the outside world is printed as one console line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine {

	public static class Application {
		// PERSISTENT_DATA_PATH, else a folder under the system's temp folder.
		public static string persistentDataPath {
			get { return Environment.GetEnvironmentVariable ("PERSISTENT_DATA_PATH") ?? Path.Combine (Path.GetTempPath (), "unity-player"); }
		}

		public static void OpenURL (string url) {
			Console.WriteLine ("url: " + url);
		}

		public static void Quit () {
			Console.WriteLine ("quit");
			Engine.quit = true;
		}
	}

	// Kept as KEY=VALUE lines in persistentDataPath/PlayerPrefs.txt, so they last between launches.
	public static class PlayerPrefs {
		static string file { get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Load () {
			var prefs = new Dictionary<string, string> ();
			if (File.Exists (file)) {
				foreach (string line in File.ReadAllLines (file)) {
					int i = line.IndexOf ('=');
					prefs[line.Substring (0, i)] = line.Substring (i + 1);
				}
			}
			return prefs;
		}

		public static bool HasKey (string key) {
			return Load ().ContainsKey (key);
		}

		public static string GetString (string key) {
			string value;
			return Load ().TryGetValue (key, out value) ? value : "";
		}

		public static int GetInt (string key) {
			int value;
			int.TryParse (GetString (key), out value);
			return value;
		}

		public static void SetString (string key, string value) {
			var prefs = Load ();
			prefs[key] = value;
			Directory.CreateDirectory (Application.persistentDataPath);
			File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value));
		}

		public static void SetInt (string key, int value) {
			SetString (key, value.ToString ());
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine ("log: " + message);
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public void PlayOneShot (AudioClip clip, float volumeScale) {
			Console.WriteLine ("sound: " + clip.name);
		}
	}

	public static class AudioListener {
		public static float volume {
			set { Console.WriteLine ("volume: " + value); }
		}
	}

	public class Sprite : Object {
	}

	public class Texture : Object {
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public enum TextureFormat { RGB24 }

	// The renderer is not rebuilt: the pixels stay blank.
	public class Texture2D : Texture {
		public int width, height;

		public Texture2D (int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
		}

		public void ReadPixels (Rect source, int destX, int destY) {
		}

		public void Apply () {
		}

		public byte[] EncodeToPNG () {
			var png = new MemoryStream ();
			new ImageWriter ().WritePng (new byte[width * height * 3], width, height, ColorComponents.RedGreenBlue, png);
			return png.ToArray ();
		}
	}
}

namespace UnityEngine.SceneManagement {

	// The objects of the open scene are destroyed at the end of the frame.
	public static class SceneManager {
		public static void LoadScene (string sceneName) {
			Console.WriteLine ("scene: " + sceneName);
			Engine.scene = sceneName;
		}

		public static void LoadScene (int sceneBuildIndex) {
			LoadScene (sceneBuildIndex.ToString ());
		}
	}
}

namespace UnityEngine.Advertisements {
}

// Stand-in for the Unity engine's value types, input, time, screen and random numbers.
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)System.Math.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	// Keeps its Euler angles as they are given.
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion { eulerAngles = new Vector3 (x, y, z) };
		}
	}

	public struct Color {
		public float r, g, b, a;

		public static readonly Color white = new Color { r = 1f, g = 1f, b = 1f, a = 1f };
	}

	public struct Rect {
		/// <summary>
		/// Drops all four arguments, unlike Unity's Rect, which keeps its position and size.
		/// </summary>
		public Rect (float x, float y, float width, float height) {
		}
	}

	public static class Mathf {
		public const float PI = (float)System.Math.PI;

		public static float Sign (float f) {
			return f >= 0f ? 1f : -1f;
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Screen {
		public static int width, height;
	}

	public static class Random {
		static System.Random random = new System.Random ();

		// The upper bound is exclusive.
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}

		public static float Range (float min, float max) {
			// Never returns max itself, unlike Unity's float Range, which includes both bounds.
			return min + (float)random.NextDouble () * (max - min);
		}
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	// The start sets the keys and touches of the next frame; the frame clears them.
	public static class Input {
		public static List<KeyCode> keysDown = new List<KeyCode> ();
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }

		public static bool GetKeyDown (KeyCode key) {
			return keysDown.Contains (key);
		}
	}
}

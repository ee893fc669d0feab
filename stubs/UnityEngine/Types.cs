// Stands in for the Unity engine: its value types and static services, only the members that src/ and the start call.
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }

		float Length { get { return MathF.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { return Length > 1e-5f ? this / Length : new Vector3 (); } }

		// Degrees between the two directions; 0 where either is zero.
		public static float Angle (Vector3 a, Vector3 b) {
			float d = a.Length * b.Length;
			if (d < 1e-15f) return 0;
			return MathF.Acos (Math.Clamp ((a.x * b.x + a.y * b.y + a.z * b.z) / d, -1f, 1f)) * 180 / MathF.PI;
		}

		public static float Distance (Vector3 a, Vector3 b) { return (a - b).Length; }

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Color {
		public float r, g, b;
		public Color (float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
		public static Color red { get { return new Color (1, 0, 0); } }
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "RGB({0}, {1}, {2})", r, g, b); }
	}

	// Nothing is drawn, so a Rect keeps nothing.
	public struct Rect {
		public Rect (float x, float y, float width, float height) { }
	}

	public static class Mathf {
		public static int CeilToInt (float f) { return (int)MathF.Ceiling (f); }
		public static float Clamp (float value, float min, float max) { return Math.Clamp (value, min, max); }
	}

	public static class Time {
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Screen {
		public static int width = 800, height = 600;
	}

	public enum KeyCode { W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow }

	// Reads what the driver gave the Engine for this frame; keys by name, e.g. "w", "up", "left shift".
	public static class Input {
		public static bool GetKey (KeyCode key) { return Engine.Held.Contains (key.ToString ().ToLower ().Replace ("arrow", "")); }
		public static bool GetKeyDown (string name) { return Engine.Pressed.Contains (name); }
		public static float GetAxis (string axis) { return axis == "Mouse X" ? Engine.MouseX : axis == "Mouse Y" ? Engine.MouseY : 0; }

		public static float GetAxisRaw (string axis) {
			return axis == "Horizontal" ? Key ("d", "right") - Key ("a", "left") : Key ("w", "up") - Key ("s", "down");
		}

		static float Key (string a, string b) { return Engine.Held.Contains (a) || Engine.Held.Contains (b) ? 1 : 0; }
	}

	// No rendering: each call records its text for the frame, a button as [text].
	public static class GUI {
		public static string TextArea (Rect position, string text) {
			Engine.Drawn.Add (text);
			return text;
		}

		public static bool Button (Rect position, string text) {
			Engine.Drawn.Add ("[" + text + "]");
			if (text != Engine.Button) return false;
			Engine.Button = null;
			return true;
		}
	}

	// The engine's log goes to standard error.
	public static class Debug {
		public static void Log (object message) { Console.Error.WriteLine (message); }
	}

	public static class Application {
		public static void LoadLevel (string name) { Engine.Load (name); }
	}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class AddComponentMenuAttribute : Attribute {
		public AddComponentMenuAttribute (string menuName) { }
	}
}

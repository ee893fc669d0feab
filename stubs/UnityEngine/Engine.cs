// Stands in for the Unity engine: the part that runs the scripts, one frame at a time, for the start and the tests.
// No collision detection: the driver says which objects touch; each gets the other's collider, its own or a child's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		// The live objects, those destroyed in this frame, and the scenes that LoadLevel loads by name.
		public static readonly List<GameObject> Objects = new List<GameObject> ();
		public static readonly List<GameObject> Destroyed = new List<GameObject> ();
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action> ();
		public static string Level;

		// Input from the driver: keys held, keys pressed in this frame, the mouse, a clicked object and button.
		public static readonly HashSet<string> Held = new HashSet<string> (), Pressed = new HashSet<string> ();
		public static float MouseX, MouseY;
		public static GameObject Clicked;
		public static string Button;

		// What GUI drew in the last frame.
		public static readonly List<string> Drawn = new List<string> ();

		class Contact { public GameObject a, b; public bool entered; }
		class Routine { public MonoBehaviour owner; public IEnumerator steps; public int frame; }
		static readonly List<Contact> contacts = new List<Contact> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static int frame;

		// The named scene replaces the current one; the old objects and their coroutines end.
		public static void Load (string name) {
			Objects.Clear ();
			Destroyed.Clear ();
			contacts.Clear ();
			routines.Clear ();
			Level = name;
			Scenes [name] ();
		}

		public static void Touch (GameObject a, GameObject b) { contacts.Add (new Contact { a = a, b = b }); }
		public static void Part (GameObject a, GameObject b) { contacts.RemoveAll (c => c.a == a && c.b == b || c.a == b && c.b == a); }

		public static void Frame () {
			foreach (MonoBehaviour b in Behaviours ().Where (b => !b.started)) {
				b.started = true;
				Call (b, "Start");
			}
			if (Clicked != null) Send (Clicked, "OnMouseDown");
			Each ("Update");
			Each ("FixedUpdate");
			foreach (Rigidbody r in Objects.SelectMany (o => o.components.OfType<Rigidbody> ()).ToList ())
				r.transform.position = r.transform.position + r.velocity * Time.fixedDeltaTime;
			foreach (Contact c in contacts.ToList ()) {
				string message = c.entered ? "OnTriggerStay" : "OnTriggerEnter";
				c.entered = true;
				Send (c.a, message, c.b.GetComponentInChildren<Collider> ());
				Send (c.b, message, c.a.GetComponentInChildren<Collider> ());
			}
			foreach (Routine r in routines.ToList ()) {
				if (r.frame <= frame && Alive (r.owner.gameObject)) {
					routines.Remove (r);
					Resume (r.owner, r.steps);
				}
			}
			Drawn.Clear ();
			Each ("OnGUI");
			Objects.RemoveAll (o => Gone (o.transform));
			Destroyed.Clear ();
			contacts.RemoveAll (c => !Alive (c.a) || !Alive (c.b));
			frame++;
			Pressed.Clear ();
			MouseX = MouseY = 0;
			Clicked = null;
			Button = null;
		}

		// Runs a coroutine up to its next yield; WaitForSeconds holds it for that many frames' time, anything else for one frame.
		public static void Resume (MonoBehaviour owner, IEnumerator steps) {
			if (!steps.MoveNext ()) return;
			WaitForSeconds wait = steps.Current as WaitForSeconds;
			int frames = wait == null ? 1 : (int)MathF.Round (wait.seconds / Time.fixedDeltaTime);
			routines.Add (new Routine { owner = owner, steps = steps, frame = frame + frames });
		}

		static bool Alive (GameObject o) { return Objects.Contains (o); }
		static bool Gone (Transform t) { return t != null && (Destroyed.Contains (t.gameObject) || Gone (t.parent)); }
		static List<MonoBehaviour> Behaviours () { return Objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList (); }

		static void Each (string message) {
			foreach (MonoBehaviour b in Behaviours ())
				if (b.started && Alive (b.gameObject)) Call (b, message);
		}

		static void Send (GameObject o, string message, params object[] args) {
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour> ().ToList ())
				if (b.started && Alive (o)) Call (b, message, args);
		}

		// The scripts' messages are their own methods, found by name.
		static void Call (MonoBehaviour b, string message, params object[] args) {
			MethodInfo m = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke (b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}

// Stands in for the Unity engine: its objects and components, only the members that src/ and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;

		// The object leaves the scene, with its children, at the end of the frame.
		public static void Destroy (Object obj) {
			// This stub casts its argument to GameObject, so passing a component throws
			// InvalidCastException, unlike Unity, which destroys just that component.
			Engine.Destroyed.Add ((GameObject)obj);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Engine.Objects.Add (this);
		}

		public Transform transform { get { return GetComponent<Transform> (); } }
		public GameObject gameObject { get { return this; } }

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T GetComponentInChildren<T> () { return GetComponentsInChildren<T> ().FirstOrDefault (); }

		// This object first, then its children, depth first.
		public T[] GetComponentsInChildren<T> () {
			return components.OfType<T> ().Concat (Engine.Objects.Where (o => o.transform.parent == transform)
				.SelectMany (o => o.GetComponentsInChildren<T> ())).ToArray ();
		}

		public static GameObject Find (string name) { return Engine.Objects.Find (o => o.name == name); }
		public static GameObject FindWithTag (string tag) { return Engine.Objects.Find (o => o.tag == tag); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T[] GetComponentsInChildren<T> () { return gameObject.GetComponentsInChildren<T> (); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public bool started;

		public void StartCoroutine (IEnumerator routine) {
			Engine.Resume (this, routine);
		}
	}

	// Angles in degrees for roll 0; position and rotation are the object's own, not composed with the parent's.
	public class Transform : Component {
		public Vector3 position;
		public Transform parent;
		Vector3 angles;

		public Vector3 localEulerAngles {
			get { return new Vector3 (Wrap (angles.x), Wrap (angles.y), Wrap (angles.z)); }
			set { angles = value; }
		}

		static float Wrap (float a) { return ((a % 360) + 360) % 360; }
		const float Rad = MathF.PI / 180;

		public Vector3 forward {
			get {
				float x = angles.x * Rad, y = angles.y * Rad;
				return new Vector3 (MathF.Sin (y) * MathF.Cos (x), -MathF.Sin (x), MathF.Cos (y) * MathF.Cos (x));
			}
			set {
				if (value.x == 0 && value.y == 0 && value.z == 0) return;
				angles = new Vector3 (MathF.Atan2 (-value.y, MathF.Sqrt (value.x * value.x + value.z * value.z)) / Rad,
					MathF.Atan2 (value.x, value.z) / Rad, 0);
			}
		}

		public Vector3 right {
			get { float y = angles.y * Rad; return new Vector3 (MathF.Cos (y), 0, -MathF.Sin (y)); }
		}

		public void Rotate (float x, float y, float z) {
			angles = angles + new Vector3 (x, y, z);
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public class Collider : Component { }

	public class BoxCollider : Collider {
		public bool isTrigger;
	}

	public class Light : Behaviour {
		public Color color = new Color (1, 1, 1);
	}

	// No audio output: it only keeps whether it plays.
	public class AudioSource : Behaviour {
		public bool mute;
		public bool loop;
		public bool isPlaying;
		public void Play () { isPlaying = true; }
	}

	public class Camera : Behaviour {
		/// <summary>
		/// With no object tagged "MainCamera", this stub throws NullReferenceException, unlike
		/// Unity, which returns null.
		/// </summary>
		public static Camera main { get { return GameObject.FindWithTag ("MainCamera").GetComponent<Camera> (); } }
	}
}

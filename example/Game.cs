// The start: does the host's part. It builds the scenes that the scripts expect, as the engine would load them,
// then runs frames for the commands typed on standard input and prints what the scene shows after each.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// A console driver that plays the "Main" scene: Main registers the scenes, then treats each line
/// of standard input as one command for Run, which feeds input into the static Engine fields and
/// advances one or more frames. Print then dumps the level, the GUI texts and every live object.
/// Everything the commands change lives in those Engine statics, so each command sees the scene the
/// last one left. A number that does not parse ends only that command, and the loop goes on
/// reading.
/// </summary>
public static class Game {
	public static void Main () {
		Register ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			try {
				// Print runs only when Run returns true, so an unknown command or a missing object
				// gives just its one-line message. The int.Parse and float.Parse calls in Run
				// throw FormatException for text such as "walk w ten", which is caught here.
				if (Run (line)) Print ();
			} catch (FormatException) {
				Console.WriteLine ("not a number in: " + line);
			}
		}
	}

	// Registers the three scenes and loads "Main".
	public static void Register () {
		Engine.Scenes ["Main"] = BuildMain;
		Engine.Scenes ["Dead"] = () => new GameObject ("DeadScreen").AddComponent<DeadScreen> ();
		Engine.Scenes ["Win"] = () => new GameObject ("WinGUI").AddComponent<WinGUI> ();
		// Indexer assignment overwrites existing entries, so Register can be called again, as the
		// tests do, to rebuild a fresh "Main" through Engine.Load.
		Engine.Load ("Main");
	}

	// Rooms lie along +z; the Player starts in room 1 looking along +z.
	static void BuildMain () {
		// The camera, the Blade and both music sources hang under the Player. The Blade's
		// AttackTrigger and the scene's GUIController are wired to each other below.
		GameObject player = Make ("Player", 0, 0, null);
		player.tag = "Player";
		player.AddComponent<PlayerController> ().speed = 5;
		player.AddComponent<Rigidbody> ();
		player.AddComponent<BoxCollider> ();
		GameObject camera = Make ("Main Camera", 0, 0, player);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		camera.AddComponent<MouseLook> ();
		GameObject blade = Make ("Blade", 0, 0, camera);
		AttackTrigger attack = blade.AddComponent<AttackTrigger> ();
		blade.AddComponent<BoxCollider> ();
		Make ("Warrior", 0, 0, player).AddComponent<AudioSource> ();
		Make ("Rogue", 0, 0, player).AddComponent<AudioSource> ();

		GameObject door = Make ("Door", 0, 10, null);
		GameObject boulder = Make ("Boulder", 0, 50, null);
		door.AddComponent<BoxCollider> ();
		boulder.AddComponent<BoxCollider> ();
		attack.gui = Make ("GUICamera", 0, 0, null).AddComponent<GUIController> ();
		attack.gui.boulder = boulder;
		string[] items = { "Sword", "Cloak", "Food" };
		for (int i = 0; i < 3; i++) {
			// Items sit at z = 5 with x = 2i - 2, so Sword, Cloak and Food are at x = -2, 0 and 2.
			// They all share the same Door.
			GameObject o = Make (items [i], 2 * i - 2, 5, null);
			o.AddComponent<ItemPicking> ().door = door;
			o.AddComponent<BoxCollider> ();
		}

		// The Guard patrols a square in room 2, in front of where the Player comes in.
		EnemyController guard = Enemy ("Guard", -3, 25, "GuardBody");
		guard.speed = 3;
		guard.coneDist = 8;
		guard.visionAngle = 30;
		GameObject node1 = Make ("Node1", -3, 25, null);
		// Node1 is both the first and the last entry, so the path closes the square (-3,25) →
		// (3,25) → (3,15) → (-3,15) → (-3,25). durations needs one entry per node.
		guard.nodes = new[] { node1, Make ("Node2", 3, 25, null), Make ("Node3", 3, 15, null), Make ("Node4", -3, 15, null), node1 };
		guard.durations = new float[] { 2, 2, 2, 2, 2 };
		guard.nodeLoop = true;
		Make ("Flashlight", 0, 0, guard.gameObject).AddComponent<Light> ().enabled = false;
		EnemyController demon = Enemy ("Demon", 0, 45, "DemonBody");

		// Room 1 gets an empty array rather than null. Index i holds the enemies of room i + 1.
		EnemyController[][] enemies = { new EnemyController[0], new[] { guard }, new[] { demon } };
		for (int i = 0; i < 3; i++) {
			// Rooms start at z = 0, 20 and 40. The boulder at z = 50 stands between room 3 and the
			// Exit at z = 60.
			GameObject room = Make ("Room" + (i + 1), 0, 20 * i, null);
			RoomTrigger trigger = room.AddComponent<RoomTrigger> ();
			trigger.roomNumber = i + 1;
			trigger.enemies = enemies [i];
			room.AddComponent<BoxCollider> ();
		}
		GameObject exit = Make ("Exit", 0, 60, null);
		exit.AddComponent<WinCollider> ();
		exit.AddComponent<BoxCollider> ();
	}

	/// <summary>
	/// Empty nodes and durations arrays give an enemy without a patrol, such as the Demon, non-null
	/// arrays. The collider and the "Enemy" tag go on the child body, which is the object that
	/// "touch Blade GuardBody" names.
	/// </summary>
	static EnemyController Enemy (string name, float x, float z, string body) {
		GameObject o = Make (name, x, z, null);
		EnemyController e = o.AddComponent<EnemyController> ();
		e.nodes = new GameObject[0];
		e.durations = new float[0];
		o.AddComponent<Rigidbody> ();
		GameObject b = Make (body, 0, 0, o);
		b.tag = "Enemy";
		b.AddComponent<BoxCollider> ();
		return e;
	}

	static GameObject Make (string name, float x, float z, GameObject parent) {
		GameObject o = new GameObject (name);
		o.transform.position = new Vector3 (x, 0, z);
		o.transform.parent = parent == null ? null : parent.transform;
		return o;
	}

	// Runs one command; says on one line what it could not run.
	public static bool Run (string line) {
		// RemoveEmptyEntries drops repeated spaces. rest rejoins every word after the command with
		// single spaces, so "press left shift" passes "left shift" and button texts keep their
		// spaces.
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = string.Join (" ", w.Skip (1));
		string arg1 = w.Length > 1 ? w [1] : "", arg2 = w.Length > 2 ? w [2] : "";
		switch (w.Length > 0 ? w [0] : "") {
		case "walk":
			// The count is parsed before any key is held, so a bad count leaves Held unchanged.
			// The keys are comma-separated: "walk up,right 10" holds both for ten frames, then
			// releases every held key.
			int n = int.Parse (arg2);
			Engine.Held.UnionWith (arg1.Split (','));
			Frames (n);
			Engine.Held.Clear ();
			return true;
		case "press":
			// Engine.Frame clears Pressed, the mouse, Clicked and Button at the end of each frame,
			// so these commands affect exactly one frame.
			Engine.Pressed.Add (rest);
			return Frames (1);
		case "mouse":
			Engine.MouseX = float.Parse (arg1);
			Engine.MouseY = float.Parse (arg2);
			return Frames (1);
		case "click":
			Engine.Clicked = Find (rest);
			// An unknown name returns false without running a frame.
			return Engine.Clicked != null && Frames (1);
		case "button":
			Engine.Button = rest;
			return Frames (1);
		case "touch":
		case "part":
			GameObject a = Find (arg1), b = Find (arg2);
			if (a == null || b == null) return false;
			// A contact persists: its first frame sends OnTriggerEnter and later frames send
			// OnTriggerStay, until "part" or the loss of either object removes it.
			if (w [0] == "touch") Engine.Touch (a, b); else Engine.Part (a, b);
			return Frames (1);
		case "wait":
			// "wait 0" runs no frame but still returns true, so it just prints the scene.
			return Frames (int.Parse (arg1));
		}
		Console.WriteLine ("unknown command: " + line);
		return false;
	}

	static GameObject Find (string name) {
		GameObject o = GameObject.Find (name);
		if (o == null) Console.WriteLine ("no object named " + name);
		return o;
	}

	/// <summary>
	/// It always returns true so that it can end the &amp;&amp; and return expressions in Run.
	/// </summary>
	static bool Frames (int n) {
		for (int i = 0; i < n; i++) Engine.Frame ();
		return true;
	}

	static void Print () {
		Console.WriteLine ("level " + Engine.Level);
		// Newlines inside a GUI text become " / " to keep one text per output line.
		foreach (string text in Engine.Drawn) Console.WriteLine ("gui " + text.Replace ("\n", " / "));
		foreach (GameObject o in Engine.Objects) {
			string s = "  " + o.name + " " + o.transform.position;
			Light light = o.GetComponent<Light> ();
			AudioSource music = o.GetComponent<AudioSource> ();
			BoxCollider box = o.GetComponent<BoxCollider> ();
			if (o.GetComponent<Camera> () != null) s += " angles " + o.transform.localEulerAngles;
			if (light != null) s += (light.enabled ? " light on " : " light off ") + light.color;
			if (music != null) s += (music.isPlaying ? " playing" : " stopped") + (music.mute ? " muted" : "");
			if (box != null) s += box.isTrigger ? " trigger" : " solid";
			Console.WriteLine (s);
		}
	}
}

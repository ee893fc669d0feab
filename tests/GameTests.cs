// Each test plays the "Main" scene that the start builds, with the start's own commands.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test, so this constructor reloads "Main" and each test
/// starts from a freshly built scene in the shared static Engine.
/// </summary>
public class GameTests {
	public GameTests () { Game.Register (); }

	static void Do (params string[] commands) {
		// The command is the assertion message, so an unknown command or a missing object fails
		// the test and names the failing command.
		foreach (string c in commands) Assert.True (Game.Run (c), c);
	}

	static GameObject Find (string name) { return GameObject.Find (name); }
	static PlayerController Player { get { return Find ("Player").GetComponent<PlayerController> (); } }
	static bool Drew (string text) { return Engine.Drawn.Contains (text); }

	static void At (string name, float x, float y, float z) {
		Vector3 p = Find (name).transform.position;
		Assert.True (Vector3.Distance (p, new Vector3 (x, y, z)) < 0.1f, name + " at " + p);
	}

	/// <summary>
	/// The GUI stub records buttons as "[text]", so no entry starting with "[" means no dialog
	/// button was drawn.
	/// </summary>
	static void NoButtons () { Assert.DoesNotContain (Engine.Drawn, t => t.StartsWith ("[")); }

	[Fact]
	public void Walk () {
		Do ("walk w 10", "wait 5");
		At ("Player", 0, 0, 1);
		Do ("mouse 6 0", "walk up,right 10");
		At ("Player", 1, 0, 0);
	}

	[Fact]
	public void LookAround () {
		// The expected angles are the stub's wrapped values: pitch -30 reads as 330 and -60 as
		// 300. The second move expects the pitch to stop at -60.
		Transform camera = Find ("Main Camera").transform;
		Do ("mouse 1 2");
		Assert.Equal (15, camera.localEulerAngles.y, 2);
		Assert.Equal (330, camera.localEulerAngles.x, 2);
		Do ("mouse 0 10");
		Assert.Equal (300, camera.localEulerAngles.x, 2);
	}

	[Fact]
	public void TakeOneItem () {
		// Only the first click takes an item, and taking it removes the Door as well.
		Do ("click Sword", "click Cloak");
		Assert.Equal (1, Player.GetItemType ());
		Assert.Null (Find ("Sword"));
		Assert.Null (Find ("Door"));
		Assert.NotNull (Find ("Cloak"));
		Assert.True (Drew ("Inventory") && Drew ("Weapon") && Drew ("You can take only one item."));
	}

	[Fact]
	public void EnterARoom () {
		Do ("click Cloak", "touch Player Room2");
		AudioSource rogue = Find ("Rogue").GetComponent<AudioSource> ();
		Assert.Equal (2, Player.GetCurrentRoom ());
		Assert.True (rogue.isPlaying && rogue.loop && !rogue.mute);
		Assert.True (Find ("Warrior").GetComponent<AudioSource> ().mute);
		Assert.Equal (2, Find ("Guard").GetComponent<EnemyController> ().state);
	}

	[Fact]
	public void BeCharged () {
		Do ("click Sword", "touch Player Room2", "wait 50");
		// 50 frames × 0.02 s × speed 3 is 3 units, and this point lies 3 units from the Guard's
		// start (-3,25) along (3,-25), toward the Player at the origin.
		At ("Guard", -2.64f, 0, 22.02f);
		Do ("touch Guard Player");
		Assert.Equal ("Dead", Engine.Level);
		// The new scene's behaviours are not started in the frame that loaded it, so their OnGUI
		// first draws a frame later.
		Do ("wait 1");
		Assert.True (Drew ("You Died!!!"));
	}

	[Fact]
	public void BeSearchedFor () {
		Do ("click Cloak", "walk w 100", "touch Player Room2", "wait 100");
		Light light = Find ("Flashlight").GetComponent<Light> ();
		// 100 frames × 0.02 s × speed 3 is 6 units, exactly Node1 to Node2.
		At ("Guard", 3, 0, 25);
		Assert.True (light.enabled);
		Assert.NotEqual (Color.red, light.color);
		Do ("wait 80");
		Assert.Equal (Color.red, light.color);
		Assert.True (Drew ("You were grabbed by the demons"));
		Do ("wait 90");
		Assert.Equal ("Main", Engine.Level);
		Do ("wait 10");
		Assert.Equal ("Dead", Engine.Level);
	}

	[Fact]
	public void Strike () {
		Do ("click Sword", "touch Player Room2", "touch Blade GuardBody", "press left shift");
		// The Flashlight is a child of the Guard, so destroying the Guard removes it at the end of
		// the same frame.
		Assert.Null (Find ("Guard"));
		Assert.Null (Find ("Flashlight"));
		Assert.True (Drew ("The NPC dropped a cloak. You picked it up."));
	}

	[Fact]
	public void Talk () {
		Do ("click Cloak", "touch Player Room3");
		Assert.True (Drew ("Hey I found this sword thing. Wanna trade?") && Drew ("[OOOH! Shiney.]") && Drew ("[Nah man, I like my cloak thing.]"));
		// Each button press is its own frame. GUI.Button fires only for the matching text and then
		// clears Engine.Button, so at most one button fires per frame.
		Do ("button OOOH! Shiney.", "button How do I get past this boulder?");
		Assert.Equal (1, Player.GetItemType ());
		Assert.True (Drew ("Thanks Friend"));
		Do ("button Now move the boulder or GET CUT!");
		Assert.True (Drew ("No idea. I've never been that far before."));
		Do ("wait 1");
		Assert.Null (Find ("Boulder"));
		NoButtons ();
	}

	[Fact]
	public void Win () {
		Do ("touch Player Exit", "wait 1");
		Assert.Equal ("Win", Engine.Level);
		Assert.True (Drew ("You Win!!!\nWhat did you expect, A boss fight?"));
	}

	// The rules that the tests above rest on.

	[Fact]
	public void OnlyAChangeOfItemFlagsTheMusic () {
		// One frame runs Start before the methods are called directly.
		Do ("wait 1");
		Player.SetItemType ("Cloak");
		Assert.True (Player.itemDirty);
		Player.itemDirty = false;
		Player.SetItemType ("Cloak");
		Player.SetItemType ("Shield");
		Assert.False (Player.itemDirty);
		Assert.Equal (2, Player.GetItemType ());
	}

	[Fact]
	public void PatrolLoopsBackToTheFirstNodeOrStopsAtTheLast () {
		EnemyController guard = Find ("Guard").GetComponent<EnemyController> ();
		Do ("click Cloak", "touch Player Room2", "wait 404");
		At ("Guard", -3, 0, 25);
		Assert.Equal (1, guard.nodeIndex);
		Do ("wait 101");
		At ("Guard", 3, 0, 25);
		// Register reloads "Main" mid-test, so nodeLoop is changed on a fresh Guard before its
		// room is entered.
		Game.Register ();
		Find ("Guard").GetComponent<EnemyController> ().nodeLoop = false;
		Do ("click Cloak", "touch Player Room2", "wait 500");
		// Stopped at the last node, short by the one step that each earlier segment ends late.
		At ("Guard", -3, 0, 24.9f);
	}

	[Fact]
	public void AttackLastsOneFramePerPressAndNeedsTheSword () {
		Do ("click Cloak", "touch Blade GuardBody", "press left shift");
		Assert.NotNull (Find ("Guard"));
		Game.Register ();
		// The press comes a frame before the contact exists and "wait 1" adds a contact frame
		// without a press, so the Guard survives. Only the later press lands while the contact
		// stays.
		Do ("click Sword", "press left shift", "touch Blade GuardBody", "wait 1");
		Assert.NotNull (Find ("Guard"));
		Do ("press right shift");
		Assert.Null (Find ("Guard"));
		Assert.False (Drew ("The NPC dropped a cloak. You picked it up."));
	}

	[Fact]
	public void FoodLeavesTheMusicMutedAndTheGuardTalking () {
		// Food is item 3. Touching the Guard then leaves the level on "Main".
		Do ("click Food", "touch Player Room2", "touch Guard Player");
		Assert.True (Player.itemDirty);
		Assert.All (Find ("Player").GetComponentsInChildren<AudioSource> (), a => Assert.True (a.mute && !a.isPlaying));
		Assert.Equal (3, Find ("Guard").GetComponent<EnemyController> ().state);
		Assert.Equal ("Main", Engine.Level);
	}

	[Fact]
	public void RoomThreeOpensTheDialogAndKeepsTheEnemyState () {
		Do ("click Sword", "touch Player Room3");
		EnemyController demon = Find ("Demon").GetComponent<EnemyController> ();
		Assert.Equal (0, demon.state);
		Assert.Null (demon.GetComponent<EnemyAttack> ());
		Assert.True (Drew ("[OOOH! Shiney.]"));
		Assert.True (Find ("Warrior").GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void DialogCloakRequestGivesCloakOrFood () {
		Do ("click Sword", "touch Player Room3", "button Nah man, I like my cloak thing.", "button No can do demon bro.", "wait 1");
		Assert.Equal (2, Player.GetItemType ());
		Assert.True (Find ("Boulder").GetComponent<BoxCollider> ().isTrigger);
		NoButtons ();
		Game.Register ();
		// Register resets the scene so the second answer starts from the same dialog step.
		Do ("click Sword", "touch Player Room3", "button Nah man, I like my cloak thing.", "button Yeah, no problem.", "wait 1");
		Assert.Equal (3, Player.GetItemType ());
		Assert.Null (Find ("Boulder"));
		NoButtons ();
	}

	[Fact]
	public void MouseLookSingleAxisModes () {
		Transform camera = Find ("Main Camera").transform;
		MouseLook look = camera.GetComponent<MouseLook> ();
		look.axes = MouseLook.RotationAxes.MouseY;
		// Only the Y axis moves: 10 units stop the pitch at 300, and the 3 units of X leave the
		// yaw at 0.
		Do ("mouse 3 10");
		Assert.Equal (0, camera.localEulerAngles.y, 2);
		Assert.Equal (300, camera.localEulerAngles.x, 2);
		look.axes = MouseLook.RotationAxes.MouseX;
		// Only the X axis moves: 2 units give a yaw of 30, matching 1 unit giving 15 above, and
		// the pitch stays at 300.
		Do ("mouse 2 5");
		Assert.Equal (30, camera.localEulerAngles.y, 2);
		Assert.Equal (300, camera.localEulerAngles.x, 2);
	}

	[Fact]
	public void OnlyThePlayerTriggersRoomsAndTheExit () {
		// Only a contact with the Player counts, so the Guard touching Room2 or the Exit changes
		// neither the room, its state nor the level.
		Do ("click Sword", "touch Guard Room2", "touch Guard Exit");
		Assert.Equal (1, Player.GetCurrentRoom ());
		Assert.Equal (0, Find ("Guard").GetComponent<EnemyController> ().state);
		Assert.Equal ("Main", Engine.Level);
	}
}

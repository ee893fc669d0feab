/*
 * Draws the in-game GUI on every OnGUI pass: an inventory bar naming the player's item, a hint in
 * room 1, centred messages for being caught or looting, and a two-button dialog. Enemies switch
 * the dialog on through SetDialog, but it only shows while the player is in room 3.
 */
using UnityEngine;

public class GUIController : MonoBehaviour {
	
	public bool isCaught;
	public bool lootDialog;
	public GameObject boulder;

	private PlayerController player;

	private bool dialog;

	private int txtIndex;
	private int btn1Index;
	private int btn2Index;
	/// <summary>
	/// Indexed directly by the player's item type, so the order must stay none, sword, cloak, food
	/// to match SetItemType's values 0 to 3.
	/// </summary>
	private string [] itemNames = { "None", "Weapon", "Cloak", "Food"};
	/// <summary>
	/// txtIndex can reach 3, so texts needs one more entry than the button arrays, whose indices
	/// stop at 2.
	/// </summary>
	private string [] texts = { 
		"Hey I found this sword thing. Wanna trade?",
		"Any chance you could throw that cloak over the boulder so that I can get through?",
		"Thanks Friend",
		"No idea. I've never been that far before."
	};

	private string [] btnTxt1 = {
		"OOOH! Shiney.",
		"Yeah, no problem.",
		"Now move the boulder or GET CUT!"
	};

	private string [] btnTxt2 = {
		"Nah man, I like my cloak thing.",
		"No can do demon bro.",
		"How do I get past this boulder?"
	};
	
	void Start () {
		player = GameObject.Find ("Player").GetComponent<PlayerController>();
		dialog = false;
		isCaught = false;
		txtIndex = 0;
		btn1Index = 0;
		btn2Index = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// Handles all the GUI generation.
	void OnGUI(){
		int currRoom = player.GetCurrentRoom ();
		if (player.GetCurrentRoom() == 1) {
			EnterFirstRoom();
		}
		// Two boxes, each a tenth of the screen wide and tall; on a 1920x1080 screen they sit at x
		// 1344 and 1536, each 192 by 108 pixels.
		int textBarHeight = Mathf.CeilToInt(Screen.height * 0.1f);
		int textBarX = Mathf.CeilToInt(Screen.width * 0.7f);
		int textBarWidth = Mathf.CeilToInt(Screen.width * 0.1f);
		GUI.TextArea (new Rect (textBarX, 0, textBarWidth, textBarHeight), "Inventory");
		textBarX = Mathf.CeilToInt (Screen.width * 0.8f);
		GUI.TextArea (new Rect (textBarX, 0, textBarWidth, textBarHeight), itemNames [player.GetItemType()]);

		Rect textBox = new Rect (Screen.width * 0.35f, Screen.height * 0.35f, Screen.width * 0.3f, Screen.height * 0.3f);
		if (isCaught) {
			GUI.TextArea(textBox, "You were grabbed by the demons");
		}
		if (lootDialog & currRoom == 2){
			GUI.TextArea (textBox, "The NPC dropped a cloak. You picked it up.");
		}

		// dialog stays true until one of DoDialog's button paths clears it.
		if (dialog){
			DoDialog ();
		}
	}

	// Shows a textbox on screen telling player they can only take 1 item.
	private void EnterFirstRoom(){
		int textBarHeight = Mathf.CeilToInt(Screen.height * 0.1f);
		int textBarY = Mathf.CeilToInt(Screen.height * 0.9f);
		GUI.TextArea (new Rect (0, textBarY, Screen.width, textBarHeight), "You can take only one item.");
	}

	// First Dialog instance. Handles text and what iteams are given to player depending on the dialog.
	// sets the boulder to a trigger so that the player can pass through and destroys the boulder.
	private void DoDialog(){
		Rect textBox = new Rect (Screen.width * 0.35f, Screen.height * 0.35f, Screen.width * 0.3f, Screen.height * 0.3f);
		Rect button1 = new Rect (Screen.width * 0.35f, Screen.height * 0.7f, Screen.width * 0.3f, Screen.height * 0.15f);
		Rect button2 = new Rect (Screen.width * 0.35f, Screen.height * 0.85f, Screen.width * 0.3f, Screen.height * 0.15f);

		// At index 0, button 1 gives the sword and jumps every index to 2, while button 2 moves
		// them to 1. At 1, button 1 gives food and destroys the boulder, and button 2 gives the
		// cloak and makes the boulder a trigger to walk through. At 2, button 1 destroys the
		// boulder and button 2 only shows the last text.
		if (player.GetCurrentRoom () == 3) {
			GUI.TextArea (textBox, texts[txtIndex]);
			if (GUI.Button(button1, btnTxt1[btn1Index]) ) {
				if (btn1Index == 0) {
					player.SetItemType ("Sword");
					btn2Index = 2;
					btn1Index = 2;
					txtIndex = 2;
				}
				else if (btn1Index == 1) {
					player.SetItemType ("Food");
					Destroy (boulder);
					dialog = false;
				}
				else if (btn1Index == 2) {
					Destroy (boulder);
					dialog = false;
				}
			}
			if (GUI.Button(button2, btnTxt2[btn2Index]) ) {
				if (btn2Index == 0) {
					btn2Index++;
					btn1Index++;
					txtIndex++;
				} else if (btn2Index == 1) {
					player.SetItemType("Cloak");
					boulder.GetComponent<BoxCollider>().isTrigger = true;
					dialog = false;
				} else if (btn2Index == 2) {
					txtIndex = 3;
				}
			}
		}
	}

	// replicator of the dialog flag to make calling this method a breeze.
	public void SetDialog(){
		// The indices are never reset, so a later call resumes the dialog at the step where it
		// stopped.
		dialog = true;
	}
}

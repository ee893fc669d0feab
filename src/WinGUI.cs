using UnityEngine;

public class WinGUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// Displays the victory screen.
	void OnGUI () {
		// Covers the whole screen at any resolution.
		GUI.TextArea (new Rect (0,0,Screen.width, Screen.height), "You Win!!!\nWhat did you expect, A boss fight?");
	}

}

using UnityEngine;

public class DeadScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// A feedback screen that indicates the player has died.
	void OnGUI(){
		// Fixed 100x100 pixel box at (100,100), independent of screen size.
		GUI.TextArea (new Rect (100, 100, 100, 100), "You Died!!!");
	}
}

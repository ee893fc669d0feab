using UnityEngine;

public class EnemyAttack : MonoBehaviour {

	private GUIController gui;
	
	void Start () {
		// Requires an object named "GUICamera" carrying a GUIController.
		gui = GameObject.Find ("GUICamera").GetComponent<GUIController>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// Upon colliding with player, kills the player and loads the dead screen.
	void OnTriggerEnter (Collider other) {
		// Matches by object name, not tag, so the player object must be named exactly "Player".
		if (other.gameObject.name == "Player") {
			Application.LoadLevel ("Dead");
		}
	}
}

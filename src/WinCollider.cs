using UnityEngine;

public class WinCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// Upon collision, switches to the victory screen.
	void OnTriggerEnter (Collider other) {
		// Matches the player by tag, unlike EnemyAttack which matches by name.
		if (other.gameObject.tag == "Player") {
			Application.LoadLevel ("Win");
		}
	}
}

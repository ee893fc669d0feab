using UnityEngine;

public class AttackTrigger : MonoBehaviour {
	public GUIController gui;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// Upon hitting a GameObject with tag "Enemy", the enemy gets destroyed.
	void OnTriggerStay (Collider other) {
		// The attack collider is assumed to sit two levels below the player object; moving it in
		// the hierarchy breaks this lookup.
		PlayerController player = transform.parent.gameObject.transform.parent.GetComponent<PlayerController>();

		if (player.IsAttacking() && other.gameObject.tag == "Enemy") {
			// Destroys the enemy's parent, so the tagged collider must be a direct child of the
			// enemy root.
			Destroy (other.gameObject.transform.parent.gameObject);

			if (player.GetCurrentRoom() == 2) {
				gui.lootDialog = true;
			}
		}
	}
}

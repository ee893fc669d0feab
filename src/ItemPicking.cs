using UnityEngine;

public class ItemPicking : MonoBehaviour {
	public GameObject door;

	/// <summary>
	/// Static so every pickable item shares one flag: once any item is taken, the rest ignore
	/// clicks.
	/// </summary>
	private static bool isDisabled;
	private PlayerController player;
	
	void Start () {
		player = GameObject.Find ("Player").GetComponent<PlayerController>();
		// Each item's Start resets the shared flag, so a scene reload re-enables picking.
		isDisabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// Upon clicking an item, the name of item is given to playerController, which determines winCondition.
	// after being clicked, the door to the first room and the chosen item is destroyed.
	// The isDisabled flag is used to avoid duplication of the method calls.
	void OnMouseDown(){
			if (!isDisabled) {
					// The object name must be "Sword", "Cloak" or "Food"; other names are logged
					// and ignored but still count as the pick.
					player.SetItemType (gameObject.name);
					isDisabled = true;
					Destroy (door.gameObject);
					Destroy (this.gameObject);
			}
	}
}

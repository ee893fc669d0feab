using UnityEngine;

public class PlayerController : MonoBehaviour {
	public float speed;
	/// <summary>
	/// 0 none, 1 sword, 2 cloak, 3 food; must match the item names table in GUIController.
	/// </summary>
	private int itemType;
	private bool attacking;
	// A shift press with the sword, kept until the next physics step takes it.
	private bool attackPressed;
	public int currentRoom;
	public int health;
	/// <summary>
	/// Set when the item actually changes, so RoomTrigger switches music only once per change.
	/// </summary>
	public bool itemDirty = false;
	// Sword:1; Cloak:2;

	private bool moving;
	private bool[] inventory;

	// Use this for initialization
	void Start () {
		attacking = false;
		currentRoom = 1;
		moving = false;
		itemType = 0;
		inventory = new bool[3];
		itemDirty = false;
	}
	
	// Update is called once per frame
	void Update () {
		// GetKeyDown is true for a single frame, which may pass before any physics step runs.
		if (Input.GetKeyDown("left shift") || Input.GetKeyDown ("right shift")) {
			if (itemType == 1) {
				attackPressed = true;
			}
			else {
				attacking = false;
			}
		} else {
			attacking = false;
		}
		if (Input.GetKey (KeyCode.W) || Input.GetKey (KeyCode.A) || Input.GetKey (KeyCode.S) || Input.GetKey (KeyCode.D)
		    || Input.GetKey (KeyCode.UpArrow) || Input.GetKey (KeyCode.DownArrow) || Input.GetKey (KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow)){
			moving = true;
		} else {
			moving = false;
		}
	}

	// PlayerController follows an X-Z projection of the camera direction to make sure that the player
	// is always moving forwards when using the up arrow, regardless of the camera angle.
	// PlayerController drags the player in either vertical or horizontal directions depending on the
	// button or key input.
	void FixedUpdate () {
		// Attacking lasts one physics step per press, so the trigger check of that step sees it.
		attacking = attackPressed;
		attackPressed = false;
		// Camera axes flattened onto the ground plane; not normalized, so looking up or down slows
		// movement.
		Vector3 cameraProjection = (new Vector3 (Camera.main.transform.forward.x,
		                                               0, 
		                                               Camera.main.transform.forward.z));
		Vector3 cameraRightProj = (new Vector3 (Camera.main.transform.right.x,
		                                              0,
		                                               Camera.main.transform.right.z));
		if (moving) {
			rigidbody.velocity = ((cameraProjection * Input.GetAxisRaw ("Vertical")) * speed + 
				(cameraRightProj * Input.GetAxisRaw ("Horizontal")) * speed 
				+ new Vector3 (0, rigidbody.velocity.y, 0));
		} else {
			// Stops horizontal drift immediately when no key is held.
			rigidbody.velocity = (new Vector3 (0, rigidbody.velocity.y, 0));
		}
	}

	public bool IsAttacking(){
		return attacking;
	}

	public int GetCurrentRoom(){
		return currentRoom;
	}

	public void SetCurrentRoom(int room){
		currentRoom = room;
	}

	public int GetHealth(){
		return health;
	}

	public int GetItemType(){
		return itemType;
	}

	public void SetItemType(string itemName){
		if (itemName == "Sword"){
      // Picking the item already held does not flag a change.
      if (itemType != 1) {
        itemDirty = true;
      }
			itemType = 1;
		} else if (itemName == "Cloak"){			
      if (itemType != 2) {
        itemDirty = true;
      }
      itemType = 2;
		} else if (itemName == "Food") {
      if (itemType != 3) {
        itemDirty = true;
      }
      itemType = 3;
		} else {
			Debug.Log ("Invalid Item Type!");
		}
	}
}

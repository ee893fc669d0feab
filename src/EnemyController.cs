using UnityEngine;
using System.Collections;


/// <summary>
/// Behaviour states: 0 idle, 1 charge, 2 patrol with vision cone, 3 dialog; item type 1, 2, 3 maps
/// to state 1, 2, 3.
/// </summary>
public class EnemyController : MonoBehaviour {

	public int state = 0;
	
	public float speed;
	public float visionAngle;
	public float coneDist;
	
	public GameObject [] nodes;
	public float[] durations;
	public bool nodeLoop = false;
	
	private PlayerController player;
	private GUIController gui;
	private int roomNum;
	private int FPS;
	
	
	public Transform begin;
	public Transform end;
	public int nodeIndex;
	private bool walkingFinished = false;
	private float elapsedTime = 0.0f;
	
	// Use this for initialization
	void Start () {
		state = 0;
		player = GameObject.Find ("Player").GetComponent<PlayerController>();
		gui = GameObject.Find ("GUICamera").GetComponent<GUIController>();
		// Physics steps per second, e.g. fixedDeltaTime 0.02 gives 50.
		FPS = Mathf.CeilToInt(1/Time.fixedDeltaTime);
		
		// Patrol needs one duration per node and at least two nodes; otherwise begin and end stay
		// at their inspector values.
		if (nodes.Length == durations.Length && nodes.Length > 1) {
			begin = nodes[0].transform;
			end = nodes[1].transform;
			nodeIndex = 1;
			elapsedTime = 0.0f;
			walkingFinished = false;
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (state == 1) {
			AttackState();
		} else if (state == 2) {
			SearchState();
		} else if (state == 3) {
			DialogState();
		}
	}

	// Depending on the player's equipped item, sets the enemy to attack state, search state, or dialog state.
	public void EnterRoom(int room){
		roomNum = room;
		int item = player.GetItemType();
		// Room 3 always opens dialog, whatever the item, and leaves state unchanged.
		if (room != 3) {
			if (item == 1) {
				state = 1;
				// Attaching EnemyAttack here makes the player die on contact only in charge mode.
				gameObject.AddComponent<EnemyAttack>();
			}
			else if (item == 2) {
				state = 2;
				// Snaps to the first node and faces the first segment so the patrol starts from a
				// known pose.
				if (nodes.Length > 0) {
					transform.position = begin.position;
					transform.forward = end.position - begin.position;
				}
			}
			else if (item == 3) {
				state = 3;
			}
		}
		else {
			gui.SetDialog();
		}
	}

	// State 1 goes after the player in a straight line.
	private void AttackState(){
		Vector3 dirMag = (player.transform.position - transform.position).normalized;
		// Vertical component is dropped so the enemy stays level while chasing.
		Vector3 dir = new Vector3 (dirMag.x * speed, 0, dirMag.z * speed);
		rigidbody.velocity = dir;
		
		transform.forward = dir;
	}

	// State 2 goes through a baked path and uses a cone of view to test player contact condition.
	// if contact is made with the cone of view, player dies.
	private void SearchState(){
		elapsedTime = elapsedTime + Time.fixedDeltaTime;
		Light flashlight = gameObject.GetComponentInChildren<Light>();
		flashlight.enabled = true;
		if (!walkingFinished) {
			NodeWalk();
		}

		Debug.Log("Checkpoint");
		// Cone half-angle is fixed at 30 degrees; visionAngle is not read here.
		if (Vector3.Angle((player.transform.position - transform.position), transform.forward) < 30.0f 
		    && Vector3.Distance(transform.position, player.transform.position)< coneDist){
			Debug.Log ("Player in cone!");
			flashlight.color = Color.red;
			gui.isCaught = true;
			// Runs every physics step while the player stays in the cone, so several Die
			// coroutines can start.
			StartCoroutine( Die() );
		}
	}

	// Forced wait for die function. Replacement for Task.Wait()
	IEnumerator Die(){
		yield return new WaitForSeconds(2);
		Application.LoadLevel ("Dead");
	}

	// Walks through nodes, one segment at a time, after breaking down the path, and adjusts 
	// orientation of enemy based on the current line segment.
	private void NodeWalk(){
		if (nodes.Length == durations.Length && nodes.Length > 0) {
			// durations[i-1] is the time to walk the segment ending at node i.
			if (elapsedTime >= durations[nodeIndex-1]) {
				elapsedTime = 0.0f;
				begin = end;
				nodeIndex++;
				if (nodeIndex == nodes.Length) {
					if (nodeLoop) {
						// Looping restarts at segment 1, whose begin is the last node.
						nodeIndex = 1;
					}
					else {
						walkingFinished = true;
						// Stops at the last node instead of sliding on with the last segment's velocity.
						rigidbody.velocity = new Vector3 (0, 0, 0);
					}
				}
				if (!walkingFinished){
					end = nodes[nodeIndex].transform;
					transform.forward = (end.position-begin.position);
				}
			}
			else {
				// Constant velocity covering the segment in its duration, e.g. 10 units over 5 s
				// gives 2 units/s.
				rigidbody.velocity = ((end.position-begin.position)/durations[nodeIndex-1]);
			}
		}
	}

	// State 3 sets the DialogFlag and calls the setDialog method in the gui controller.
	private void DialogState(){
		gui.SetDialog();
	}
}

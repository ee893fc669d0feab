/*
 * When an object tagged Player enters this trigger, records the room number on the player,
 * switches the music if the item changed, then tells each listed enemy which room was entered.
 */
using UnityEngine;

public class RoomTrigger : MonoBehaviour {
	public int roomNumber;
  public EnemyController [] enemies;
	
	private PlayerController player;
	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag ("Player").GetComponent<PlayerController>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Player") {
			player.SetCurrentRoom(roomNumber);
      transitionMusic();
      for (int i = 0; i < enemies.Length; i++) {
        enemies[i].EnterRoom(roomNumber);
      }
		}
	}

  void transitionMusic() {
    // Runs only after an item change, and mutes all of the player's child audio sources first. For
    // items other than sword or cloak it returns while still muted and leaves itemDirty set, so
    // the next room entry tries again.
    if (player.itemDirty) {
      AudioSource []sources = player.GetComponentsInChildren<AudioSource>();
      foreach (AudioSource src in sources) {
        src.mute = true;
      }
      AudioSource newMusic;
      if (player.GetItemType () == 1) {
        newMusic = GameObject.Find("Warrior").GetComponent<AudioSource>();
      }
      else if (player.GetItemType () == 2) {
        newMusic = GameObject.Find("Rogue").GetComponent<AudioSource>();
      }
      else{
        
        return;
      }
      newMusic.Play();
      newMusic.loop = true;
      newMusic.mute = false;
      player.itemDirty = false;
    }
  }
}

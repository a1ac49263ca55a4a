/*
 * Plays the player-damage sound each time this object is enabled, if a SoundManager exists.
 */
using UnityEngine;

public class PlayerDamageSound : MonoBehaviour {

	void Update () {
	
	}

	void OnEnable(){
		if (FindObjectOfType<SoundManager> ()) {
			FindObjectOfType<SoundManager>().PlayerDamage();
		}
	}
}

/*
 * Plays the lava particles every five seconds, starting after five, and ends the game for a player
 * entering the trigger while they play.
 */
using UnityEngine;

public class LavaScript : MonoBehaviour {

	public ParticleSystem lava;


	// Use this for initialization
	void Start () {
		InvokeRepeating("PlayLava",5,5);
	}

	void PlayLava(){
		lava.Play();
	}
	void OnTriggerEnter(Collider c){
		if(c.CompareTag("Player")){
			if(lava.isPlaying){
				c.attachedRigidbody.isKinematic = true;
				GameOver._go.overGame();
			}
		}
	}
}

/*
 * Gives every collider touching this object the slippryIce physics material while contact lasts,
 * and clears its material when contact ends.
 */
using UnityEngine;

public class SlipperyIce : MonoBehaviour {
	public PhysicMaterial slippryIce;
	// Use this for initialization
	void Start () {
	
	}

	void OnCollisionEnter(Collision col){
		col.collider.material = slippryIce;
	}
	void OnCollisionStay(Collision col){
		col.collider.material = slippryIce;
	}
	void OnCollisionExit(Collision col){
		col.collider.material = null;
	}

}

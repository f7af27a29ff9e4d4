/*
 * At start, moves leftRef and rightRef on x to points offset by the same amount on either side of
 * uiCam's position, keeping their own y and z.
 */
using UnityEngine;

public class Reposition : MonoBehaviour {
	public Camera uiCam;
	private Vector3 leftpos,rightpos;
	public Transform leftRef,rightRef;
	// Use this for initialization
	void Start () {
		float halfWidth = uiCam.ViewportToWorldPoint (uiCam.transform.position).x;
		leftpos = uiCam.transform.position + new Vector3 (halfWidth, 0, 0);
		rightpos = uiCam.transform.position - new Vector3 (halfWidth, 0, 0);
		leftRef.position = new Vector3 (leftpos.x ,leftRef.position.y,leftRef.position.z);
		rightRef.position = new Vector3 (rightpos.x ,rightRef.position.y,rightRef.position.z);
	}
}

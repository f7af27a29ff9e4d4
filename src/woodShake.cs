using UnityEngine;

/// <summary>
/// Shakes its object while enabled; a rock bridge also sinks away.
/// </summary>
public class woodShake : MonoBehaviour {

	public bool isRockBridge;
	public float shake = 0.05f;
	public float sinkSpeed = 1f;

	Vector3 restPos;

	void OnEnable(){
		restPos = transform.position;
	}

	void Update(){
		if(isRockBridge){
			restPos.y -= sinkSpeed * Time.deltaTime;
		}
		transform.position = restPos + new Vector3(Random.Range(-shake,shake),Random.Range(-shake,shake),0);
	}
}

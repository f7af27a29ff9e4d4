/*
 * Ends a run when the player's rigidbody hits this collider and hides colliders tagged Destroy.
 * After every collision it puts the listed bodies back at their Start positions, and it can also
 * rise slowly as water.
 */
using UnityEngine;
using System.Collections;

public class GameOver : MonoBehaviour {

	public bool isFloatingWater;

	public Rigidbody[] respawnables;
	public static GameOver _go;

	public string curLevel;
	public string maxLevel;

	Transform trans;

	/// <summary>
	/// Start positions by index of respawnables, captured in Start.
	/// </summary>
	public Vector3[] repos = new Vector3[10];

	void Awake(){
		_go = this;
	}
	// Use this for initialization
	void Start () {
		trans = transform;
		if(PlayerPrefs.HasKey("curLevel")){
			maxLevel = PlayerPrefs.GetString("curLevel");
		}
		else{
			maxLevel = "Lvl1";
		}
		if(isFloatingWater){
			StartCoroutine(waterUp());
		}

		setPositions();

	}

	public void OnCollisionEnter(Collision col){
		if(col.collider.attachedRigidbody.tag.Equals("Player")){
			col.collider.attachedRigidbody.isKinematic = true;
			overGame();
		}
		else if(col.collider.tag.Equals("Destroy")){
			col.collider.gameObject.SetActive(false);

		}
		reposObj();
	}

	/// <summary>
	/// In life mode 3 lives become 2; otherwise lives are set to 10. The count is saved, and 0 or
	/// fewer lives loads HomeScreen instead of Menu.
	/// </summary>
	public void overGame(){
		if(forceToBall._instance.isLife){
			forceToBall._instance.life_of_player -= 1;
		}
		else{
			forceToBall._instance.life_of_player = 10;
		}
		int life = forceToBall._instance.life_of_player;
		if(curLevel == maxLevel){
			PlayerPrefs.SetString("curLevel",curLevel);
		}
		PlayerPrefs.SetInt("Life",life);
		if(life <= 0){
			Application.LoadLevel("HomeScreen");
		}
		else{
			Application.LoadLevel("Menu");
		}
	}

	void setPositions(){
		for(int i =0; i<respawnables.Length; i++){
			repos[i] = respawnables[i].position;
		}
	}
	void reposObj(){
		if(respawnables.Length > 0){
			for(int i=0; i<respawnables.Length; i++){
				respawnables[i].velocity = Vector3.zero;
				respawnables[i].angularVelocity = Vector3.zero;
				respawnables[i].position = repos[i];
			}
		}
	}

	IEnumerator waterUp(){
		while(true){
			// Rises 0.06 units per second, so 0.6 units after 10 seconds, for as long as the
			// object lives.
			trans.position += new Vector3(0,Time.deltaTime * 0.06f,0);
			yield return null;
		}
	}

}

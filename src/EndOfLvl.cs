using UnityEngine;

/// <summary>
/// Goal of a level: the ball reaching it stops, the level's checkpoint and timer routines stop,
/// the time record "best~current" is saved, a first clear of the furthest level unlocks nextLevel,
/// the level's seconds go to the leaderboard, and the level-complete screen shows.
/// </summary>
public class EndOfLvl : MonoBehaviour {

	public static EndOfLvl _instance;

	public string thislvl;
	public string nextLevel;
	public GameObject levelCompleteScreen;

	void Awake(){
		_instance = this;
	}

	void OnTriggerEnter(Collider c){
		if(c.CompareTag("Player")){
			c.attachedRigidbody.isKinematic = true;
			checkPointMgr._instance.StopAllCoroutines();
			string current = checkPointMgr._instance.timeRecord;
			string best = current;
			if(PlayerPrefs.HasKey("timerec"+thislvl)){
				// Times are "mm:ss", so the lower time is the lower text.
				string before = PlayerPrefs.GetString("timerec"+thislvl).Split('~')[0];
				if(string.CompareOrdinal(before,current) < 0){
					best = before;
				}
			}
			PlayerPrefs.SetString("timerec"+thislvl, best+"~"+current);
			if(PlayerPrefs.GetString("curLevel") == thislvl){
				PlayerPrefs.SetString("curLevel",nextLevel);
				PlayerPrefs.SetInt("CheckPoint",0);
			}
			GPSDemo._instance.OnAddScoreToLeaderBorad(checkPointMgr._instance.totalLevelSeconds);
			levelCompleteScreen.SetActive(true);
		}
	}
}

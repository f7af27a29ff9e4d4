/*
 * Drives a level-select strip that you swipe sideways. Pressing and releasing the mouse inside a
 * vertical band of the screen moves the strip one 3.42-unit slot left or right with a DOTween
 * tween, and Xmin/Xmax pull it back when it overshoots. About 0.21 s after each swipe, SetDrag
 * casts a ray from raydir to find the level object in front of it. It copies that level's picture
 * to disp, picks sky and board textures, and enables the play button only up to the saved
 * "curLevel". On enable, setTheLevel shows ticks for reached levels and locks for the rest, and an
 * interstitial is scheduled when "Ads" is 0.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class NLevelMgr : MonoBehaviour {

	public static NLevelMgr _instance;
	public GameObject playButon;
	public GameObject[] tickmarks;
	public GameObject[] locks;
	public Camera cam;
	public Renderer disp;
	public Renderer front_BG;
	public Renderer Back_BG;
	public Renderer board;
	public Transform trans;
	public Transform raydir;
	public string lvlName;

	public Texture normal_sky_front;
	public Texture snow_sky_front;
	public Texture lava_sky_front;

	public Texture normal_sky_back;
	public Texture snow_sky_back;
	public Texture lava_sky_back;

	public Texture board_normal, board_water;
	public TextMesh levelNo;

	/// <summary>
	/// Xmin and Xmax bound the strip's x position; Update tweens it back to a bound whenever it
	/// goes past it.
	/// </summary>
	public float Xmax,Xmin,Clamped;
	private float Xpos1, Xpos2, diff,yPos,zPos;
	public bool isDrag;
	private int maxLevel, ad;
	private Vector3 curPos;

	void Awake(){
		_instance = this;
	}

	void Start () {
		yPos = trans.position.y;
		zPos = trans.position.z;
		Xpos1 = Xpos2 = 0;
		isDrag = false;
	}
	void OnEnable(){
		Debug.Log ("NLevelMgr ojb :"+name);
			// GetInt also returns 0 when "Ads" is absent, so a fresh install hides the banner and
			// shows an interstitial after 0.7 s.
			ad = PlayerPrefs.GetInt ("Ads");
			if (ad == 0) {
				BannerAdsManager._instance.HideBannerAd ();
				Invoke ("Inters", 0.7f);
			}
		setTheLevel ();
		// Stays "Lvl1" until SetDrag reads the name of the level the ray actually hits.
		lvlName = "Lvl1";
	}
	void OnDisable(){

	}
	void Update () {
		
		if (Input.GetMouseButtonDown (0)) {
			Xpos1 = cam.ScreenToWorldPoint (Input.mousePosition).x;
			curPos = trans.position;
		} else if (Input.GetMouseButtonUp (0)) {
			// This local yPos shadows the field; a release outside world y -3.25 to -0.9 is not a
			// swipe and leaves diff unchanged.
			float yPos = cam.ScreenToWorldPoint (Input.mousePosition).y;
			if (yPos > -0.9f || yPos < -3.25f) {
				return;
			}
				Xpos2 = cam.ScreenToWorldPoint (Input.mousePosition).x;
				// The sign sets the direction: a press at x = 1.0 and a release at x = -0.5 give
				// -1.5, so the strip steps 3.42 left.
				diff = Xpos2 - Xpos1;
				isDrag = true;
				// The 0.21 s delay lets the 0.2 s move tween finish before the ray samples which
				// level sits in front.
				Invoke ("SetDrag", 0.21f);
	    	}

		// diff is zeroed after one step, so a swipe moves the strip exactly one slot whatever its
		// length.
		if (diff > 0 && isDrag) {
			trans.DOLocalMoveX (trans.position.x+3.42f, 0.2f);
			diff = 0;
		} else if (diff < 0 && isDrag) {
			trans.DOLocalMoveX (trans.position.x - 3.42f, 0.2f);
			diff = 0;
		}

		if (trans.position.x > Xmax) {
			trans.DOLocalMoveX (Xmax, 0.5f);
		}
		if (trans.position.x < Xmin) {
			trans.DOLocalMoveX (Xmin, 0.5f);
		}

	}
	void SetDrag(){
		
		Ray ray = new Ray (raydir.position,raydir.forward);
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit)) {
			GameObject g = hit.collider.gameObject;
			lvlName = hit.collider.name;
			setLevel (g);
			setLevelImage (lvlName);
			string str = string.Empty;
			if (PlayerPrefs.HasKey ("curLevel")) {
				str = PlayerPrefs.GetString ("curLevel");
			} else {
				str = "Lvl1";
			}
			// Trim strips leading and trailing 'L', 'v' and 'l', so "Lvl12" becomes "12";
			// int.Parse throws if anything else remains.
			str = str.Trim ('L','v','l');
			int maxLevel = int.Parse (str);
			string  s = lvlName.Trim ('L', 'v', 'l');
			int cur = int.Parse (s);
			// A level is playable when its number is at most the saved one, e.g. "Lvl4" with
			// curLevel "Lvl3" turns the play collider off.
			playButon.GetComponent<Collider> ().enabled =  cur <= maxLevel ? true : false ;

		}
		// Cleared even when the ray hits nothing, so the next swipe can move the strip again.
		isDrag = false;
	}

	void setLevel(GameObject g){
		// The level object's first child must carry the renderer whose texture is used as the
		// preview.
		Transform lvlBG = g.transform.GetChild(0);
		Renderer r = lvlBG.gameObject.GetComponent<Renderer> ();
		disp.material.mainTexture = r.material.mainTexture;
	}
	void setLevelImage(string s){
		string num = s.Trim ('L', 'v', 'l');
		levelNo.text = num;
		// Levels 6–8 get snow skies, 12–14 lava skies and 9–11 the water board; every other name
		// falls to the normal textures.
		if (s.Equals ("Lvl6") || s.Equals ("Lvl7") || s.Equals ("Lvl8")) {
			front_BG.material.mainTexture = snow_sky_front;
			Back_BG.material.mainTexture = snow_sky_back;
		} else if (s.Equals ("Lvl12") || s.Equals ("Lvl13") || s.Equals ("Lvl14")) {
			front_BG.material.mainTexture = lava_sky_front;
			Back_BG.material.mainTexture = lava_sky_back;
		} else {
			front_BG.material.mainTexture = normal_sky_front;
			Back_BG.material.mainTexture = normal_sky_back;
		}
		if (s.Equals ("Lvl9") || s.Equals ("Lvl10") || s.Equals ("Lvl11")) {
			board.material.mainTexture = board_water;
		} else {
			board.material.mainTexture = board_normal;
		}

	}
	void setTheLevel(){
		string str = string.Empty;
		if (PlayerPrefs.HasKey ("curLevel")) {
			str = PlayerPrefs.GetString ("curLevel");
		} else {
			str = "Lvl1";
		}
		str = str.Trim ('L','v','l');
		int level = int.Parse (str);
		print (level);
		// Exactly 15 slots are written, so tickmarks and locks need at least 15 entries; a saved
		// level 3 ticks indices 0–2 and locks 3–14.
		for (int i = 0; i < 15; i++) {
			if (i < level) {
				tickmarks [i].SetActive (true);
				locks [i].SetActive (false);
			} else {
				tickmarks [i].SetActive (false);
				locks [i].SetActive (true);
			}
		}
	}

	void Inters(){
		InterstitialAdsManager._instance.ShowInterstitial ();
	}
}

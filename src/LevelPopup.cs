/*
 * Runs a three-page level picker. Next and previous presses flip the arrow buttons, fade in the
 * label, move the page marker and renumber five labels, then have lvlMgrScript refresh its
 * buttons. Show and hide scale the popup in or out over 0.3 seconds.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class LevelPopup : MonoBehaviour {


	public static LevelPopup _instance;

	public GameObject BtnShield;
	public Transform[] btns;
	public TextMesh[] txts;
	public Transform page;

	Renderer labelRenderer;

	Vector3 pageOnePos;
	Vector3 pageTwoPos;
	Vector3 pageThreePos;

	public int page_no;
	Transform tr;
	float localX;
	float textX;
	void Start () {
		page_no = 1;
		tr = transform;
		_instance = this;
		localX = btns[0].localScale.x;

		labelRenderer = txts[0].GetComponent<Renderer>();

		pageOnePos = new Vector3(-0.0805f,-0.2213f,-0.485f);
		pageTwoPos = new Vector3(0.0123f,-0.2213f,-0.485f);
		pageThreePos = new Vector3(0.1007f,-0.2213f,-0.485f);

		FlipButtons();

	}

	public void ShowLevelPopup(){
		tr.DOScale(new Vector3(6.586f,9.398f,1f),0.3f);
	}
	public void HideLevelPopup(){
		tr.DOScale(Vector3.zero,0.3f);
	}

	public void NextPress(){
		if(page_no < 3){
			FlipButtons();
			StartCoroutine(TextShrink());
			page_no += 1;
			setPageNo(page_no);
			setLevelBanner();
			lvlMgrScript._instance.SetLvlButtons();
		}
	}

	public void PrevPress(){
		if(page_no > 1){
			FlipButtons();
			StartCoroutine(TextShrink());
			page_no -= 1;
			setPageNo(page_no);
			setLevelBanner();
			lvlMgrScript._instance.SetLvlButtons();

		}
	}
	/// <summary>
	/// Negates the shared localX once per button before scaling it, so with localX 1 and two
	/// buttons the first gets -1, the second gets 1, and localX ends where it began.
	/// </summary>
	void FlipButtons(){
		foreach(Transform btn in btns){
			localX = -localX;
			btn.DOScaleX(localX,0.3f);
		}
	}

	//Text fade in;
	IEnumerator TextShrink(){
		// BtnShield blocks input while the label drops to transparent, waits 0.15 s, then ramps
		// alpha to 1 in about 0.3 s (t*3.33). Because sharedMaterial is written, every renderer
		// sharing that material fades too.
		float alpha = 0;
		float t = 0;
		
		BtnShield.SetActive (true);
		labelRenderer.sharedMaterial.color = new Color(1,1,1,alpha);
		
		yield return new WaitForSeconds(0.15f);
		
		while (alpha < 1) {
			t += Time.deltaTime;
			alpha = Mathf.Lerp (0, 1, t*3.33f);
			labelRenderer.sharedMaterial.color = new Color(1,1,1,alpha);
			yield return null;
		}
		BtnShield.SetActive (false);
	}



	void setPageNo(int x){
		if(x == 1){
			page.DOLocalMove(pageOnePos,0.3f);
		}
		else if(x == 2){
			page.DOLocalMove(pageTwoPos,0.3f);
		}
		else if(x == 3){
			page.DOLocalMove(pageThreePos,0.3f);
		}
	}

	/// <summary>
	/// Page n shows levels 5(n-1)+1 to 5n, e.g. page 2 shows 6 to 10; txts needs at least five
	/// entries.
	/// </summary>
	void setLevelBanner(){ 
		for(int i = 0; i < 5; i ++){	
			if(page_no == 1){
				txts[i].text = (i +1).ToString();
			}
			else if(page_no == 2){
				txts[i].text = (i+6).ToString();
			}
			else if(page_no == 3){
				txts[i].text = (i +11).ToString();
			}
		}
	}
}

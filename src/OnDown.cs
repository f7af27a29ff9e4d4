/*
 * Turns touches and mouse presses into four direction flags (f, b, r, l). Each touch that begins
 * is raycast from cam, and the name of the object it hits picks at most one flag. A touch that
 * ends or is cancelled clears all four. Mouse down on this object's own collider sets all four,
 * and mouse up clears them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class touchData {
	public string buttonNo;
	public int id;
}
public class OnDown : MonoBehaviour {
	public Camera cam;
	public bool f,b,l,r;
	public List<touchData> touchdata = new List<touchData>();
	
	void Start () {
		f = b = r = l = false;
	}
	
	void Update () {
		string str = string.Empty;
		if(Input.touchCount>0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                if(Input.touches[i].phase==TouchPhase.Began)
                {
                    RaycastHit hit;
                    Ray ray=cam.ScreenPointToRay(Input.touches[i].position);
                    if(Physics.Raycast(ray,out hit))
                    {
                        str = hit.collider.gameObject.name;
                        print(str);
                        setButton(str);
                    }
                }


              else   if (Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Canceled)
                {
                    f = r = l = b = false;
                }
            }
        }
	}
	void setButton(string s){
		// Each flag is assigned, not merely set, so a new touch on one button clears the others,
		// and a name matching none clears all four.
		f = s.Equals("UpBtn") ? true : false;
		b = s.Equals("DownBtn") ? true : false;
		r = s.Equals("RightBtn") ? true : false;
		l = s.Equals("LeftBtn") ? true : false;
	}
	void OnMouseDown(){
		f= b = r= l = true;
	}
	void OnMouseUp(){
		f = false;
		b = false;
		r = false;
		l  = false;
			
	}
}

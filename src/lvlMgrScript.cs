/*
 * Locks and unlocks the level-select buttons from the furthest level reached, saved under
 * curLevel, and loads the level a button stands for. Each page covers five levels, and the page
 * number is read from LevelPopup.
 */
using System.Collections.Generic;
using UnityEngine;

public class lvlMgrScript : MonoBehaviour
{
	public static lvlMgrScript _instance;

	public string MaxLevel;

	public GameObject[] lvlButtons;

	private int levelNo;

	private int curPage;

	public Texture locked;

	public Texture unlocked;

	private static Dictionary<string, int> mk;

	private void Start()
	{
		_instance = this;
		if (PlayerPrefs.HasKey("curLevel"))
		{
			MaxLevel = PlayerPrefs.GetString("curLevel");
		}
		else
		{
			MaxLevel = "Lvl1";
		}
		SetLvlButtons();
	}

	public void SetLvlButtons()
	{
		// A name outside Lvl1 to Lvl15 leaves levelNo as it was; at first that is 0, which locks
		// every button.
		switch (MaxLevel)
		{
		case "Lvl1":
			levelNo = 1;
			break;
		case "Lvl2":
			levelNo = 2;
			break;
		case "Lvl3":
			levelNo = 3;
			break;
		case "Lvl4":
			levelNo = 4;
			break;
		case "Lvl5":
			levelNo = 5;
			break;
		case "Lvl6":
			levelNo = 6;
			break;
		case "Lvl7":
			levelNo = 7;
			break;
		case "Lvl8":
			levelNo = 8;
			break;
		case "Lvl9":
			levelNo = 9;
			break;
		case "Lvl10":
			levelNo = 10;
			break;
		case "Lvl11":
			levelNo = 11;
			break;
		case "Lvl12":
			levelNo = 12;
			break;
		case "Lvl13":
			levelNo = 13;
			break;
		case "Lvl14":
			levelNo = 14;
			break;
		case "Lvl15":
			levelNo = 15;
			break;
		}
		buttonSet();
	}

	public void buttonSet()
	{
		curPage = LevelPopup._instance.page_no;
		for (int i = 0; i < lvlButtons.Length; i++)
		{
			// Example: with five buttons on page 2, button 0 gives index 5, which is level 6,
			// unlocked only when levelNo is 6 or more.
			int levelIndex = 5 * curPage - (lvlButtons.Length - i);
			if (levelIndex + 1 <= levelNo)
			{
				lvlButtons[i].GetComponent<Collider>().enabled = true;
				lvlButtons[i].GetComponent<Renderer>().material.mainTexture = unlocked;
			}
			else
			{
				lvlButtons[i].GetComponent<Collider>().enabled = false;
				lvlButtons[i].GetComponent<Renderer>().material.mainTexture = locked;
			}
		}
	}

	public void levelSet(int n)
	{
		// Uses the page stored by the last buttonSet. Example: with five buttons on page 2, n = 3
		// loads Lvl8.
		int levelNumber = 5 * curPage - (lvlButtons.Length - n);
		string levelName = "Lvl" + levelNumber;
		Application.LoadLevel(levelName);
	}
}

/*
 * Acts on release according to the object's name: Home loads the HomeScreen scene and GoTo loads
 * the scene whose name NLevelMgr holds; other names do nothing.
 */
using UnityEngine;

public class lvlScreenBtns : MonoBehaviour
{
	private string btnName;

	private void Start()
	{
		btnName = gameObject.name;
	}

	private void OnMouseUp()
	{
		if (btnName.Equals("Home"))
		{
			Application.LoadLevel("HomeScreen");
		}
		if (btnName.Equals("GoTo"))
		{
			string lvlName = NLevelMgr._instance.lvlName;
			print(btnName);
			Application.LoadLevel(lvlName);
		}
	}
}

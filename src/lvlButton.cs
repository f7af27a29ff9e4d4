/*
 * Opens a level on release by passing level to lvlMgrScript.levelSet, which turns it into a scene
 * name using the current page.
 */
using UnityEngine;

public class lvlButton : MonoBehaviour
{
    public string btn;

    public int level;

    private void OnMouseDown()
    {
    }

    private void OnMouseUp()
    {
        lvlMgrScript._instance.levelSet(level);
    }

    private void GoToLvl()
    {
    }
}

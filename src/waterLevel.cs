/*
 * Sets the water plane's height from the player's checkpoint 0.1 seconds after enable, keeping its
 * X and Z, and only in the furthest level reached.
 */
using UnityEngine;

public class waterLevel : MonoBehaviour
{
    public Transform waterPlane;

    public float[] waterPos;

    private Vector3 InitWaterPos;

    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void OnEnable()
    {
        InitWaterPos = waterPlane.position;
        Invoke("SetWaterLevel", 0.1f);
    }

    private void SetWaterLevel()
    {
        int checkPointIndex = checkPointMgr._instance.checkPointIndex;
        string curLevel = PlayerPrefs.GetString("curLevel");
        // These four heights replace any set in the Inspector, so checkPointIndex must be from 0
        // to 3.
        waterPos = new float[4] { -5f, 2.2f, 6.5f, 12f };
        if (Application.loadedLevelName.Equals(curLevel))
        {
            waterPlane.position = new Vector3(InitWaterPos.x, waterPos[checkPointIndex], InitWaterPos.z);
        }
    }
}

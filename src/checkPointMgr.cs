/*
 * Places the player ball at a saved checkpoint when the level starts, watches it reach each later
 * checkpoint, saves progress and elapsed time to PlayerPrefs, and runs an on-screen mm:ss timer.
 * The checkpoints are this object's transforms. OnEnable runs before Start, so maxLvl is read
 * before GetBall compares it with curLvl. Resuming from a saved checkpoint, loading the saved time
 * and tracking checkpoints happen only when curLvl equals the furthest level stored under
 * curLevel. Other levels start at index 0, and their timer counts up from the field's current
 * value. Other scripts reach the instance through _instance and read checkPointIndex.
 */
using DG.Tweening;
using UnityEngine;

public class checkPointMgr : MonoBehaviour
{
    public static checkPointMgr _instance;

    public TextMesh txt;

    public TextMesh lifeNumber;

    public GameObject board;

    public GameObject g;

    public string curLvl;

    public string maxLvl;

    public Transform[] checkPoints;

    public int checkPointIndex;

    public Transform camTrans;

    public string timeRecord;

    public TextMesh timerDisplay;

    public int totalLevelSeconds;

    private bool isSpawned;

    private void Awake()
    {
        _instance = this;
    }

    private void Start()
    {
        // GetComponentsInChildren also returns this object's own transform, so index 0 is this
        // object's own position and the children follow it.
        checkPoints = GetComponentsInChildren<Transform>();
        if (!PlayerPrefs.HasKey("Life"))
        {
            PlayerPrefs.SetInt("Life", 10);
        }
        if (!PlayerPrefs.HasKey("curLevel"))
        {
            PlayerPrefs.SetString("curLevel", "Lvl1");
        }
        if (PlayerPrefs.HasKey("CheckPoint"))
        {
            checkPointIndex = PlayerPrefs.GetInt("CheckPoint");
        }
        else
        {
            checkPointIndex = 0;
        }
        GetBall();
    }

    private void setSeconds()
    {
        // Seconds already played on this scene, saved under "LT" plus the scene name each time a
        // checkpoint is reached; 0 when nothing is saved.
        totalLevelSeconds = ((!PlayerPrefs.HasKey("LT" + Application.loadedLevelName)) ? 0 : PlayerPrefs.GetInt("LT" + Application.loadedLevelName));
        print(totalLevelSeconds);
    }

    private void OnEnable()
    {
        int ads = ((!PlayerPrefs.HasKey("Ads")) ? 0 : PlayerPrefs.GetInt("Ads"));
        if (ads == 0)
        {
            BannerAdsManager._instance.ShowBannerAd();
        }
        maxLvl = ((!PlayerPrefs.HasKey("curLevel")) ? "Lvl1" : PlayerPrefs.GetString("curLevel"));
        if (curLvl == maxLvl)
        {
            setSeconds();
            StartCoroutine("CalculateDistance");
        }
        StartCoroutine("timeCounter");
    }

    private void OnDisable()
    {
        int ads = ((!PlayerPrefs.HasKey("Ads")) ? 0 : PlayerPrefs.GetInt("Ads"));
        if (ads == 0)
        {
            BannerAdsManager._instance.HideBannerAd();
        }
        StopCoroutine("CalculateDistance");
        StopCoroutine("timeCounter");
    }

    private void GetBall()
    {
        int life = PlayerPrefs.GetInt("Life");
        print(checkPointIndex);
        isSpawned = true;
        if (curLvl != maxLvl)
        {
            checkPointIndex = 0;
        }
        g.transform.position = checkPoints[checkPointIndex].position;
        if (forceToBall._instance.isLife)
        {
            forceToBall._instance.life_of_player = life;
            lifeNumber.text = " X " + life.ToString();
        }
        // For ten seconds after spawning, isSpawned keeps the checkpoint board hidden, so the
        // checkpoint the ball starts on does not show it.
        Invoke("SetUnSpawn", 10f);
    }

    private System.Collections.IEnumerator CalculateDistance()
    {
        yield return new WaitForSeconds(0.8f);
        print("Routine Started");
        Transform cacheTransform = g.transform;
        // Only the next checkpoint is checked each frame, so checkpoints count only in order.
        // Example: with this object and three children Length is 4; after index 3 is reached the
        // index becomes 4, the loop ends, and the decrement below steps it back to 3 for saving.
        while (checkPointIndex != checkPoints.Length)
        {
            float distance = Vector3.Distance(cacheTransform.position, checkPoints[checkPointIndex].position);
            if (distance <= 2f)
            {
                // Saves the index just reached together with the timer value at that moment, so a
                // restart resumes from here with that time.
                PlayerPrefs.SetInt("CheckPoint", checkPointIndex);
                PlayerPrefs.SetInt("LT" + Application.loadedLevelName, totalLevelSeconds);
                checkPointIndex++;
                print(checkPointIndex);
                StartCoroutine("CheckPointMessage");
            }
            yield return null;
        }
        checkPointIndex--;
        PlayerPrefs.SetInt("CheckPoint", checkPointIndex);
        print("Out of routine");
    }

    private System.Collections.IEnumerator CheckPointMessage()
    {
        // checkPointIndex has already been advanced, so a value above 1 means index 1 or later was
        // reached.
        if (checkPointIndex > 1 && !isSpawned)
        {
            yield return new WaitForSeconds(0.1f);
            board.SetActive(true);
            board.transform.DOLocalMoveY(0.5f, 0.3f);
            yield return new WaitForSeconds(5f);
            board.transform.DOLocalMoveY(7.5f, 0.3f);
            yield return new WaitForSeconds(0.4f);
            board.SetActive(false);
        }
    }

    private void SetUnSpawn()
    {
        isSpawned = false;
    }

    private System.Collections.IEnumerator timeCounter()
    {
        // Counts up from totalLevelSeconds once a second and writes the total back, so
        // CalculateDistance saves the running time. Example: 125 seconds gives 2 minutes and 5
        // seconds, shown as "02:05"; minutes are not capped at 59.
        int minutes = 0;
        int seconds = 0;
        int totalInSeconds = totalLevelSeconds;
        while (true)
        {
            yield return new WaitForSeconds(1f);
            totalInSeconds++;
            minutes = totalInSeconds / 60;
            seconds = totalInSeconds % 60;
            string mins = ((minutes >= 10) ? minutes.ToString() : ("0" + minutes));
            string secs = ((seconds >= 10) ? seconds.ToString() : ("0" + seconds));
            timerDisplay.text = mins + ":" + secs;
            timeRecord = timerDisplay.text;
            totalLevelSeconds = totalInSeconds;
        }
    }
}

/*
 * Runs the home screen. It lets the level button be used only while lives remain, grants a daily
 * life bonus, starts a sign-in and switches between the main and zero-lives panels. Lives are kept
 * in PlayerPrefs under Life, seeded with 10 when missing, and InfiniteLives set to 1 turns the
 * daily bonus off. The login and the bonus check run half a second after Start, and the bonus
 * check refreshes the level button when it finishes.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class homeenvio : MonoBehaviour
{
    public static homeenvio _instance;

    public GameObject homescreenMain;

    public GameObject zeroLifeScreen;

    public GameObject levelButton;

    public Transform dailyBonus;

    public Transform bonusText;

    public ParticleSystem stars;

    private Vector3 startPos;

    private int infiniteLives;

    private void Awake()
    {
        if (!PlayerPrefs.HasKey("InfiniteLives"))
        {
            PlayerPrefs.SetInt("InfiniteLives", 0);
        }
    }

    private void Start()
    {
        _instance = this;
        Application.targetFrameRate = 60;
        if (PlayerPrefs.HasKey("InfiniteLives"))
        {
            infiniteLives = PlayerPrefs.GetInt("InfiniteLives");
        }
        Invoke("MakeLogin", 0.5f);
        Screen.fullScreen = false;
        // Saved so AnimateDailyBonus can put the badge back after its slide.
        startPos = dailyBonus.position;
        Invoke("CheckForDailyBonus", 0.5f);
    }

    private void OnEnable()
    {
        SetLevelButton();
    }

    private void MakeLogin()
    {
        if (!GPSDemo.isInited)
        {
            GPSDemo._instance.LogIn();
        }
    }

    private void OnDisable()
    {
        PlayerPrefs.GetInt("Ads");
    }

    private void SetLevelButton()
    {
        int lifeNumber = getLifeNumber();
        // With no lives left the button is half transparent and its collider is off, so it cannot
        // be tapped.
        float a = ((lifeNumber <= 0) ? 0.5f : 1f);
        levelButton.GetComponent<Collider>().enabled = ((lifeNumber > 0) ? true : false);
        levelButton.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, a);
    }

    private void CheckForDailyBonus()
    {
        if (infiniteLives == 1)
        {
            return;
        }
        string lastPlayed;
        if (PlayerPrefs.HasKey("LastPlayed"))
        {
            lastPlayed = PlayerPrefs.GetString("LastPlayed");
        }
        else
        {
            // On the very first run today's date is stored, so the gap below is zero and no bonus
            // is given.
            lastPlayed = DateTime.Now.Date.ToShortDateString();
            PlayerPrefs.SetString("LastPlayed", lastPlayed);
        }
        DateTime today = DateTime.Now.Date;
        DateTime lastDate = Convert.ToDateTime(lastPlayed);
        TimeSpan timeSpan = today.Subtract(lastDate);
        // Any gap of a day or more gives a single +10, not 10 per day: if the last play was three
        // days ago, this still adds 10 and moves the stored date to today.
        if (timeSpan.Days >= 1)
        {
            if (PlayerPrefs.HasKey("Life"))
            {
                int life = PlayerPrefs.GetInt("Life");
                life += 10;
                PlayerPrefs.SetInt("Life", life);
                PlayerPrefs.SetString("LastPlayed", today.ToShortDateString());
                StartCoroutine(AnimateDailyBonus());
            }
            else
            {
                // In this branch the stored date is not moved forward.
                PlayerPrefs.SetInt("Life", 10);
            }
        }
        // A stored date later than today takes 10 lives away and resets the date to today.
        if (timeSpan.Days <= -1)
        {
            int life = PlayerPrefs.GetInt("Life");
            life -= 10;
            PlayerPrefs.SetInt("Life", life);
            PlayerPrefs.SetString("LastPlayed", today.ToShortDateString());
        }
        SetLevelButton();
    }

    private System.Collections.IEnumerator AnimateDailyBonus()
    {
        // Slides the badge in for 0.5 s and bounces it twice over 1.5 s, then slides the bonus
        // text in with the star particles; after 2 s both snap back to their start positions.
        dailyBonus.DOLocalMoveY(1.813f, 0.5f);
        yield return new WaitForSeconds(0.5f);
        dailyBonus.DOJump(dailyBonus.position, 0.5f, 2, 1.5f);
        yield return new WaitForSeconds(1.5f);
        bonusText.DOLocalMoveX(1.036f, 0.5f);
        stars.Play();
        yield return new WaitForSeconds(2f);
        dailyBonus.position = startPos;
        bonusText.localPosition = new Vector3(0f, 0f, 1f);
    }

    public void setScreen()
    {
        homescreenMain.SetActive(false);
        zeroLifeScreen.SetActive(true);
    }

    public void SetHomeScreen()
    {
        homescreenMain.SetActive(true);
        zeroLifeScreen.SetActive(false);
    }

    /// <summary>
    /// Seeds Life with 10 when the key is missing, so callers always get a number.
    /// </summary>
    public int getLifeNumber()
    {
        if (PlayerPrefs.HasKey("Life"))
        {
            return PlayerPrefs.GetInt("Life");
        }
        PlayerPrefs.SetInt("Life", 10);
        return 10;
    }
}

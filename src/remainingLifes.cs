/*
 * When this panel is shown it writes the life count and shows an interstitial ad 0.7 seconds
 * later. It also hides the banner ad while the panel is open and shows the banner again on
 * disable. Ads is 0 when ads are on, and with InfiniteLives set to 1 the count is left blank.
 */
using UnityEngine;

public class remainingLifes : MonoBehaviour
{
    private int ad;

    private int lifeParam;

    public TextMesh lifeText;

    public bool isGameOverScreen;

    private bool isLife = true;

    private void OnEnable()
    {
        Debug.Log("remainingLifes ojb :" + name);
        // Read once here so that OnDisable restores the banner under the same setting.
        ad = PlayerPrefs.GetInt("Ads");
        int life = PlayerPrefs.GetInt("Life");
        if (PlayerPrefs.HasKey("InfiniteLives"))
        {
            lifeParam = PlayerPrefs.GetInt("InfiniteLives");
            isLife = ((lifeParam == 1) ? false : true);
        }
        lifeText.text = ((!isLife) ? string.Empty : (":  " + life));
        if (isGameOverScreen)
        {
            Invoke("Inters2", 0.7f);
        }
        else
        {
            Invoke("Inters", 0.7f);
        }
        if (ad == 0)
        {
            BannerAdsManager._instance.HideBannerAd();
        }
    }

    private void OnDisable()
    {
        if (ad == 0)
        {
            BannerAdsManager._instance.ShowBannerAd();
        }
    }

    private void Inters()
    {
        InterstitialAdsManager._instance.ShowInterstitial();
    }

    private void Inters2()
    {
        int num = Random.Range(1, 7);
        InterstitialAdsManager._instance.ShowInterstitial();
    }
}

/*
 * Keeps the chosen language, stored 1-based under curlang, and shows the matching menu object and
 * title texture. setLanguage(x) activates langMenu[x - 1], hides the rest and saves x, so x must
 * lie between 1 and the length of TitleImage.
 */
using UnityEngine;

public class langManager : MonoBehaviour
{
    public static langManager _instance;

    public Material titleMat;

    public GameObject[] langMenu;

    public Texture[] TitleImage;

    private int lang_no;

    private void Start()
    {
        _instance = this;
        print(lang_no);
        if (PlayerPrefs.HasKey("curlang"))
        {
            lang_no = PlayerPrefs.GetInt("curlang");
        }
        else
        {
            // The first run defaults to language 1.
            PlayerPrefs.SetInt("curlang", 1);
            lang_no = 1;
            titleMat.mainTexture = TitleImage[0];
        }
        print(lang_no);
        setLanguage(lang_no);
    }

    public void setLanguage(int x)
    {
        for (int i = 0; i < langMenu.Length; i++)
        {
            if (x - 1 == i)
            {
                langMenu[i].SetActive(true);
            }
            else
            {
                langMenu[i].SetActive(false);
            }
        }
        titleMat.mainTexture = TitleImage[x - 1];
        PlayerPrefs.SetInt("curlang", x);
    }
}

/*
 * Runs the end-of-game screen. Awake sets label text and the new-best sprite from the stored
 * language choice, then loads the two prop icons. Start shows an interstitial ad, applies the
 * sound setting and adds a click-sound listener to buttons. It then reads the persisted
 * "FromModelNToEnd" flags to learn which of three modes just ended, clears that flag and the
 * mode's panel keys, and shows its score, best, max number and play count. The ReturnModel flags
 * set in Start decide which scene PressNewModel and PressReturnHome load, so those handlers rely
 * on Start having run. A comment panel may appear, and its two handlers persist the player's
 * answer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using publicScrpit;

public class NewUIManagerOnEnd : MonoBehaviour
{
    public Text GetScoreTxt;
    public Text HisBestScoreTxt;

    public Text HisMaxNumTxt;
    public Text PlayCountTxt;
    public Button NewModelBtn;
    public Image PutoffProp;
    public Image RefreshProp;
    public Image NewScoreImg;

    /// <summary>
    /// Set in Start from the matching arrival flag and read by PressNewModel and PressReturnHome;
    /// if none is set, both handlers do nothing.
    /// </summary>
    internal bool ReturnModel1;
    internal bool ReturnModel2;
    internal bool ReturnModel3;
    Sprite[] UIArr;
    public Text OverLanguage;
    public Text BestLanguage;
    public GameObject MaxNumCH;
    public GameObject MaxNUMEN;
    public GameObject PlayCountCH;
    public GameObject PlayCountEN;
    public Text AgainLanguage;
    public Text CommentCH;
    public Text CommentEN;
    public GameObject btnManager;
    public GameObject CommentPanel;
    void Awake()
    {
        Application.targetFrameRate = 60;
        // Any stored value other than ChineseSimple falls through to English, as does a missing
        // key, since GetInt returns 0 unless ChineseSimple itself is 0.
        if (PlayerPrefs.GetInt("LanguageChoose") == (int)LanguagesType.ChineseSimple)
        {
            OverLanguage.text = "游戏结束";
            BestLanguage.text = "最佳";
            MaxNumCH.SetActive(true);
            PlayCountCH.SetActive(true);
            AgainLanguage.text = "重试";
            CommentCH.gameObject.SetActive(true);
            NewScoreImg.sprite = Resources.Load<Sprite>("Sprites/Chinese/new");
        }
        else
        {
            OverLanguage.text = "Game Over";
            BestLanguage.text = "Best";
            MaxNUMEN.SetActive(true);
            PlayCountEN.SetActive(true);
            AgainLanguage.text = "Again";
            CommentEN.gameObject.SetActive(true);
            NewScoreImg.sprite = Resources.Load<Sprite>("Sprites/English/new");
        }
        // Hidden here so that only Start can reveal it, once it finds the finished score has
        // reached the stored best.
        NewScoreImg.gameObject.SetActive(false);
        GlobalParameter.Instance.fontsize = 80;
        // Shows zero until a mode block in Start overwrites it with the stored score.
        GetScoreTxt.text = (0).ToString();

        PutoffProp.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/icon/daoju");
        RefreshProp.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/icon/refresh");
    }

    void Start()
    {
        AdsManager.instance.ShowADInter();

        // Setting 1 mutes through CtrlAudio and 2 unmutes; both disable the button manager's
        // AudioSource. Any other value, including a missing key read as 0, leaves audio as it is.
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            CtrlAudio.instance.SoundOff();
            btnManager.GetComponent<AudioSource>().enabled = false;
        }
        else if (PlayerPrefs.GetInt("Sound") == 2)
        {
            CtrlAudio.instance.SoundOn();
            btnManager.GetComponent<AudioSource>().enabled = false;
        }

        // FindObjectsOfTypeAll also returns inactive objects, so buttons on the hidden comment
        // panel get the click-sound listener too.
        Button[] buttons = Resources.FindObjectsOfTypeAll(typeof(Button)) as Button[];
        foreach (Button item in buttons)
        {
            item.GetComponent<Button>().onClick.AddListener(delegate { btnlistener.instance.soundon(); });
        }

        // The panel shows only if the player has never answered it (no ShowComment key), has at
        // least 6 counted plays, and holds at most 7 of each prop. For example, Count 6, TotalPut
        // 3 and TotalFreash 7 shows it, while TotalPut 8 hides it.
        if (!PlayerPrefs.HasKey("ShowComment") && PlayerPrefs.GetInt("Count") >=6 && PlayerPrefs.GetInt("TotalPut") <=7 && PlayerPrefs.GetInt("TotalFreash")<=7 )
        {
            CommentPanel.SetActive(true);
        }



        // A value of 1 marks mode 1 as the one just finished. It is reset to 0 here, along with
        // InitPanel1 and SaveModel1Panel, so a later load of this scene does not pick the mode up
        // again.
        if (PlayerPrefs.GetInt("FromModel1ToEnd") == 1)
        {
            ReturnModel1 = true;
            GlobalParameter.Instance.CheckInitModel1 = false;
            GlobalParameter.Instance.WatchCount = 1;
            GlobalParameter.Instance.WatchNum = 1;
            GlobalParameter.Instance.CanPress1 = true;
            PlayerPrefs.SetInt("InitPanel1", 0);
            PlayerPrefs.SetInt("SaveModel1Panel", 0);
            GlobalParameter.Instance.FromModel1ToEnd = 0;
            PlayerPrefs.SetInt("FromModel1ToEnd", GlobalParameter.Instance.FromModel1ToEnd);
            GetScoreTxt.text = PlayerPrefs.GetInt("Model1Score").ToString();
            HisBestScoreTxt.text = PlayerPrefs.GetInt("Model1BestScore").ToString();
            // The new-best badge needs score ≥ best with both nonzero. Score 120 with best 120
            // shows it, score 50 with best 120 does not, and a stored best of 0 never does. The
            // values are parsed from the text just written, which always holds plain integers.
            if (int.Parse(GetScoreTxt.text) >= int.Parse(HisBestScoreTxt.text) && int.Parse(GetScoreTxt.text) != 0 && int.Parse(HisBestScoreTxt.text) != 0)
            {
                NewScoreImg.gameObject.SetActive(true);
            }
            // Both branches copy the stored best into GlobalParameter, so the SetInt below
            // rewrites the same value; it only creates the key, as 0, when it was missing.
            if (HisBestScoreTxt.text == (0).ToString())
            {
                GlobalParameter.Instance.Model1BestScore = 0;
            }
            else
            {
                GlobalParameter.Instance.Model1BestScore = int.Parse(HisBestScoreTxt.text);
            }
            PlayerPrefs.SetInt("Model1BestScore", GlobalParameter.Instance.Model1BestScore);
            ScriptHelper.LimitUIFontsize(HisBestScoreTxt, HisBestScoreTxt.fontSize);



            // Without this key, HisMaxNumTxt keeps whatever text the scene gave it.
            if (PlayerPrefs.HasKey("Model1MaxNum"))
            {
                HisMaxNumTxt.text = (PlayerPrefs.GetInt("Model1MaxNum")).ToString();

            }


            ScriptHelper.AssignValueForInt("Model1PlayCount", PlayCountTxt);
        }
        // Follows the same steps as mode 1, except that WatchCount and WatchNum are not reset.
        if (PlayerPrefs.GetInt("FromModel2ToEnd") == 1)
        {
            ReturnModel2 = true;
            GlobalParameter.Instance.CanPress2 = true;
            GlobalParameter.Instance.CheckInitModel2 = false;

            PlayerPrefs.SetInt("InitPanel2", 0);
            PlayerPrefs.SetInt("SaveModel2Panel", 0);
            GlobalParameter.Instance.FromModel2ToEnd = 0;
            PlayerPrefs.SetInt("FromModel2ToEnd", GlobalParameter.Instance.FromModel2ToEnd);
            GetScoreTxt.text = PlayerPrefs.GetInt("Model2Score").ToString();
            HisBestScoreTxt.text = PlayerPrefs.GetInt("Model2BestScore").ToString();
            if (int.Parse(GetScoreTxt.text) >= int.Parse(HisBestScoreTxt.text) && int.Parse(GetScoreTxt.text) != 0 && int.Parse(HisBestScoreTxt.text) != 0)
            {
                NewScoreImg.gameObject.SetActive(true);
            }
            if (HisBestScoreTxt.text == (0).ToString())
            {
                GlobalParameter.Instance.Model2BestScore = 0;
            }
            else
            {
                GlobalParameter.Instance.Model2BestScore = int.Parse(HisBestScoreTxt.text);
            }
            PlayerPrefs.SetInt("Model2BestScore", GlobalParameter.Instance.Model2BestScore);
            ScriptHelper.LimitUIFontsize(HisBestScoreTxt, HisBestScoreTxt.fontSize);

            if (PlayerPrefs.HasKey("Model2MaxNum"))
            {
                HisMaxNumTxt.text = (PlayerPrefs.GetInt("Model2MaxNum")).ToString();

            }
            ScriptHelper.AssignValueForInt("Model2PlayCount", PlayCountTxt);
        }
        // Follows the same steps as mode 2, using the mode 3 keys and scene.
        if (PlayerPrefs.GetInt("FromModel3ToEnd") == 1)
        {
            ReturnModel3 = true;
            GlobalParameter.Instance.CanPress3 = true;
            GlobalParameter.Instance.CheckInitModel3 = false;

            PlayerPrefs.SetInt("InitPanel3", 0);
            PlayerPrefs.SetInt("SaveModel3Panel", 0);
            GlobalParameter.Instance.FromModel3ToEnd = 0;
            PlayerPrefs.SetInt("FromModel3ToEnd", GlobalParameter.Instance.FromModel3ToEnd);
            GetScoreTxt.text = PlayerPrefs.GetInt("Model3Score").ToString();
            HisBestScoreTxt.text = PlayerPrefs.GetInt("Model3BestScore").ToString();
            if (int.Parse(GetScoreTxt.text) >= int.Parse(HisBestScoreTxt.text) && int.Parse(GetScoreTxt.text) != 0 && int.Parse(HisBestScoreTxt.text) != 0)
            {
                NewScoreImg.gameObject.SetActive(true);
            }
            if (HisBestScoreTxt.text == (0).ToString())
            {
                GlobalParameter.Instance.Model3BestScore = 0;
            }
            else
            {
                GlobalParameter.Instance.Model3BestScore = int.Parse(HisBestScoreTxt.text);
            }
            PlayerPrefs.SetInt("Model3BestScore", GlobalParameter.Instance.Model3BestScore);
            ScriptHelper.LimitUIFontsize(HisBestScoreTxt, HisBestScoreTxt.fontSize);

            if (PlayerPrefs.HasKey("Model3MaxNum"))
            {
                HisMaxNumTxt.text = (PlayerPrefs.GetInt("Model3MaxNum")).ToString();

            }
            ScriptHelper.AssignValueForInt("Model3PlayCount", PlayCountTxt);
        }
    }
    /// <summary>
    /// Reads the mode's play count and the shared "Count" from PlayerPrefs, adds 1 to each and
    /// stores them back; for example, Count 5 becomes 6, which meets the comment panel's threshold
    /// on a later end screen. It then zeroes the mode score and reloads that mode's scene.
    /// </summary>
    public void PressNewModel()
    {
        if (ReturnModel1)
        {
            GlobalParameter.Instance.Model1PlayCount = PlayerPrefs.GetInt("Model1PlayCount") + 1;
            PlayerPrefs.SetInt("Model1PlayCount", GlobalParameter.Instance.Model1PlayCount);
           
            GlobalParameter.Instance.PublicCount =PlayerPrefs.GetInt("Count")+ 1;
            PlayerPrefs.SetInt("Count",GlobalParameter.Instance.PublicCount);

            // Only mode 1 also zeroes the score in GlobalParameter; modes 2 and 3 clear it in
            // PlayerPrefs alone.
            GlobalParameter.Instance.Model1Score = 0;
            PlayerPrefs.SetInt("Model1Score", GlobalParameter.Instance.Model1Score);
            SceneManager.LoadScene("Model1");
        }
        if (ReturnModel2)
        {
            GlobalParameter.Instance.Model2PlayCount = PlayerPrefs.GetInt("Model2PlayCount") + 1;
            PlayerPrefs.SetInt("Model2PlayCount", GlobalParameter.Instance.Model2PlayCount);

            GlobalParameter.Instance.PublicCount = PlayerPrefs.GetInt("Count") + 1;
            PlayerPrefs.SetInt("Count", GlobalParameter.Instance.PublicCount);
            PlayerPrefs.SetInt("Model2Score", 0);
            SceneManager.LoadScene("Model2");
        }
        if (ReturnModel3)
        {
            GlobalParameter.Instance.Model3PlayCount = PlayerPrefs.GetInt("Model3PlayCount") + 1;
            PlayerPrefs.SetInt("Model3PlayCount", GlobalParameter.Instance.Model3PlayCount);

            GlobalParameter.Instance.PublicCount = PlayerPrefs.GetInt("Count") + 1;
            PlayerPrefs.SetInt("Count", GlobalParameter.Instance.PublicCount);
            PlayerPrefs.SetInt("Model3Score", 0);
            SceneManager.LoadScene("Model3");
        }

    }
    /// <summary>
    /// Writes the mode's FromModelNToStart flag as 1 to both GlobalParameter and PlayerPrefs, then
    /// loads Start.
    /// </summary>
    public void PressReturnHome()
    {
        if (ReturnModel1)
        {
            GlobalParameter.Instance.FromModel1ToStart = 1;
            PlayerPrefs.SetInt("FromModel1ToStart", GlobalParameter.Instance.FromModel1ToStart);

            SceneManager.LoadScene("Start");
        }
        if (ReturnModel2)
        {
            GlobalParameter.Instance.FromModel2ToStart = 1;
            PlayerPrefs.SetInt("FromModel2ToStart", GlobalParameter.Instance.FromModel2ToStart);


            SceneManager.LoadScene("Start");
        }
        if (ReturnModel3)
        {
            GlobalParameter.Instance.FromModel3ToStart = 1;
            PlayerPrefs.SetInt("FromModel3ToStart", GlobalParameter.Instance.FromModel3ToStart);
            SceneManager.LoadScene("Start");
        }
    }


    public void PressComment()
    {       
        // Grants 2 of each prop by adding to the stored totals, so TotalFreash 3 becomes 5.
        // Raising the totals can also push them past the panel's limit of 7.
        GlobalParameter.Instance.TotalFreashprop = PlayerPrefs.GetInt("TotalFreash") + 2;
        PlayerPrefs.SetInt("TotalFreash", GlobalParameter.Instance.TotalFreashprop);

        GlobalParameter.Instance.TotalPutProp = PlayerPrefs.GetInt("TotalPut") + 2;
        PlayerPrefs.SetInt("TotalPut", GlobalParameter.Instance.TotalPutProp);

        // Storing any value creates the ShowComment key, and Start's HasKey check then keeps the
        // panel hidden for good.
        GlobalParameter.Instance.ShowComment = 1;
        PlayerPrefs.SetInt("ShowComment", GlobalParameter.Instance.ShowComment);
        CommentPanel.SetActive(false);
        // The panel is closed first, then the rating request is handed to the Rate singleton.
        Rate.instance.RateStar();
    }
    public void PressNotComment()
    {
        // Declining resets the shared Count to 0 but writes no ShowComment key. The panel can
        // therefore return after 6 more counted plays, as long as both prop totals stay at 7 or
        // fewer.
        GlobalParameter.Instance.PublicCount =0;
        PlayerPrefs.SetInt("Count", GlobalParameter.Instance.PublicCount);
        CommentPanel.SetActive(false);
    }

}

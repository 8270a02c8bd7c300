/*
 * Drives the start screen. Awake picks Chinese or English labels from the system language, stores
 * that choice in PlayerPrefs under LanguageChoose and reports saved best scores to the three
 * leaderboards. Start runs after Awake: it sets up first-launch props, fills the stats texts and
 * applies the saved sound setting. The chosen mode is held in the colors of ChooseModelImg: the
 * arrow handlers move SaveColor[0] between images and copy the mode's label into ModelTxt.
 * PressPlay matches that label to pick a scene, and Update greys out an arrow when GameModeName
 * shows the first or last mode.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class NewUIManagerOnStart : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake; if more than one of these components wakes, the last one is
    /// kept.
    /// </summary>
    public static NewUIManagerOnStart Instance;

    /// <summary>
    /// Shows the chosen mode's label. PressPlay matches this text exactly against the mode labels
    /// of the current language, so Play only loads a scene when it holds one of them.
    /// </summary>
    public Text ModelTxt;

    /// <summary>
    /// One image per mode, in order: index 0 is the first mode, 1 the second and 2 the third. The
    /// image whose color equals SaveColor[0] marks the chosen mode.
    /// </summary>
    public Image[] ChooseModelImg = new Image[3];

    /// <summary>
    /// Labels copied into ModelTxt when an arrow moves the selection. Entry i belongs to image i,
    /// and its text must match a case in PressPlay for that mode to start.
    /// </summary>
    public string[] ChooseModelTxt = new string[3];
    /// <summary>
    /// Filled in Awake with each image's starting color in order, so it ends up with three entries
    /// despite its initial capacity of two. This class reads only [0], which marks the selected
    /// image, and [1], which is given to the image being deselected.
    /// </summary>
    internal List<Color> SaveColor = new List<Color>(2);

    //右下角分数统计
    public Text MaxNumbertxt;
    public Text BestScoreTxt;
    public Text PlayCountTxt;

    //左右切换
    public Button rightBtn;
    public Button leftBtn;

    public Button rankBtn;
    //BtnManager音效
    public GameObject btnManager;

    //中英文
    public GameObject GameTitleCH;
    public GameObject GameTitleEN;
    public GameObject GameModeCH;
    public GameObject GameModeEN;
    public GameObject BestCH;
    public GameObject BestEN;
    public GameObject MaxNumCH;
    public GameObject MaxNumEN;
    public GameObject PlayCountCH;
    public GameObject PlayCountEN;
    /// <summary>
    /// Holds the chosen mode's label. Update reads it every frame to enable or disable the arrows,
    /// and the arrow handlers rewrite it.
    /// </summary>
    public Text GameModeName;
    /// <summary>
    /// Text of the Play button, set to the chosen language's word in Awake.
    /// </summary>
    public Text PlayLanguage;

    void Awake()
    {

        // Caps rendering at 60 frames per second for the whole application.
        Application.targetFrameRate = 60;//帧率

        Instance = this;

        // Image 0's starting color becomes the selection color, so the first mode counts as chosen
        // until an arrow is pressed.
        for (int i = 0; i < ChooseModelImg.Length; i++)
        {
            SaveColor.Add(ChooseModelImg[i].color);
        }

        // Any result other than the simplified-Chinese value goes to the English branch, which
        // stores 2. The arrow handlers treat anything but ChineseSimple as English, while
        // PressPlay treats 2 as English and anything else as Chinese.
        int systemLanguage = Common.instance.isChineseLanguge();
        if (systemLanguage == (int)LanguagesType.ChineseSimple)
        {
            // Saved to PlayerPrefs because the arrow and Play handlers read the language from
            // there, not from GlobalParameter.
            GlobalParameter.Instance.LanguageChoose = (int)LanguagesType.ChineseSimple;
            PlayerPrefs.SetInt("LanguageChoose", GlobalParameter.Instance.LanguageChoose);

            // Only the Chinese objects are activated here; the English ones keep whatever active
            // state the scene gives them.
            GameTitleCH.SetActive(true);
            GameModeCH.SetActive(true);
            BestCH.SetActive(true);
            MaxNumCH.SetActive(true);
            PlayCountCH.SetActive(true);
            PlayLanguage.text = "开始";
            GameModeName.text = "加一";
        }
        else
        {
            GlobalParameter.Instance.LanguageChoose = 2;
            PlayerPrefs.SetInt("LanguageChoose", GlobalParameter.Instance.LanguageChoose);

            GameTitleEN.SetActive(true);
            GameModeEN.SetActive(true);
            BestEN.SetActive(true);
            MaxNumEN.SetActive(true);
            PlayCountEN.SetActive(true);
            PlayLanguage.text = "Play";
            GameModeName.text = "Plus One";
        }

        // Set before Start runs, so Start and the arrow handlers size BestScoreTxt using 80.
        GlobalParameter.Instance.fontsize = 80;

        // Awake runs before Start sets FirstEnterGame to 1, so on the first launch this branch
        // sees 0 and reports a score of zero to each mode's leaderboard. Later launches report the
        // best score saved for each mode.
        if (PlayerPrefs.GetInt("FirstEnterGame") == 0)
        {
            //递交当前排行榜分数
            Leaderboard.instance.ReportScore(0, "YOUR_LEADERBOARD_ID_MODEL1");
            Leaderboard.instance.ReportScore(0, "YOUR_LEADERBOARD_ID_MODEL2");
            Leaderboard.instance.ReportScore(0, "YOUR_LEADERBOARD_ID_MODEL3");
        }
        else
        {

            //递交当前排行榜分数
            Leaderboard.instance.ReportScore(PlayerPrefs.GetInt("Model1BestScore"), "YOUR_LEADERBOARD_ID_MODEL1");
            Leaderboard.instance.ReportScore(PlayerPrefs.GetInt("Model2BestScore"), "YOUR_LEADERBOARD_ID_MODEL2");
            Leaderboard.instance.ReportScore(PlayerPrefs.GetInt("Model3BestScore"), "YOUR_LEADERBOARD_ID_MODEL3");
        }

    }

    void Start()
    {
        // On the first launch this shows zeros, marks the game as entered and grants 3 of each
        // prop, saving all of it to PlayerPrefs. Later launches load the prop counts back and show
        // the first mode's saved stats, because the first mode is selected on entry.
        if (PlayerPrefs.GetInt("FirstEnterGame") == 0)
        {
            MaxNumbertxt.text = 0.ToString();
            BestScoreTxt.text = 0.ToString();
            PlayCountTxt.text = 0.ToString();
            GlobalParameter.Instance.FirstEnterGame = 1;
            PlayerPrefs.SetInt("FirstEnterGame", GlobalParameter.Instance.FirstEnterGame);
            GlobalParameter.Instance.TotalFreashprop = 3;
            PlayerPrefs.SetInt("TotalFreash", GlobalParameter.Instance.TotalFreashprop);
            GlobalParameter.Instance.TotalPutProp = 3;
            PlayerPrefs.SetInt("TotalPut", GlobalParameter.Instance.TotalPutProp);
        }
        else
        {
            GlobalParameter.Instance.TotalFreashprop = PlayerPrefs.GetInt("TotalFreash");
            GlobalParameter.Instance.TotalPutProp = PlayerPrefs.GetInt("TotalPut");
            //最高分数
            publicScrpit.ScriptHelper.AssignValueForInt("Model1BestScore", BestScoreTxt);
            // This call passes the text's own current size. A later call, after the three
            // ReturnMainPanel calls, passes GlobalParameter.Instance.fontsize instead.
            publicScrpit.ScriptHelper.LimitUIFontsize(BestScoreTxt, BestScoreTxt.fontSize);
            //最大数值
            publicScrpit.ScriptHelper.AssignValueForInt("Model1MaxNum", MaxNumbertxt);
            //游戏次数
            publicScrpit.ScriptHelper.AssignValueForInt("Model1PlayCount", PlayCountTxt);
        }

        // Each call hands one mode's return key, its GlobalParameter flag and its three stat keys
        // to ScriptHelper.ReturnMainPanel, along with the same three stat texts. The calls run in
        // mode order 1, 2, 3.
        publicScrpit.ScriptHelper.ReturnMainPanel("FromModel1ToStart", BestScoreTxt, MaxNumbertxt, PlayCountTxt, GlobalParameter.Instance.FromModel1ToStart, "Model1BestScore", "Model1MaxNum", "Model1PlayCount");
        publicScrpit.ScriptHelper.ReturnMainPanel("FromModel2ToStart", BestScoreTxt, MaxNumbertxt, PlayCountTxt, GlobalParameter.Instance.FromModel2ToStart, "Model2BestScore", "Model2MaxNum", "Model2PlayCount");
        publicScrpit.ScriptHelper.ReturnMainPanel("FromModel3ToStart", BestScoreTxt, MaxNumbertxt, PlayCountTxt, GlobalParameter.Instance.FromModel3ToStart, "Model3BestScore", "Model3MaxNum", "Model3PlayCount");

        //读取BestScoreTxt字体大小  
        publicScrpit.ScriptHelper.LimitUIFontsize(BestScoreTxt, GlobalParameter.Instance.fontsize);

        // Sound codes are: no key means sound on by default, 1 means off and 2 means on. The
        // settings screen's sound button writes the same codes. Any other stored value leaves both
        // audio controls unchanged.
        if (!PlayerPrefs.HasKey("Sound"))
        {
            
            CtrlAudio.instance.SoundOn();
            // btnManager's AudioSource is switched together with CtrlAudio, so button sounds
            // follow the same setting.
            btnManager.GetComponent<AudioSource>().enabled=true;
        }
        else
        {
            if (PlayerPrefs.GetInt("Sound") == 1)
            {
                CtrlAudio.instance.SoundOff();
                btnManager.GetComponent<AudioSource>().enabled = false;
            }
            else if (PlayerPrefs.GetInt("Sound") == 2)
            {
                CtrlAudio.instance.SoundOn();
                btnManager.GetComponent<AudioSource>().enabled = true;
            }
        }

        // FindObjectsOfTypeAll also returns inactive buttons, so the hidden language variants get
        // the click-sound listener as well.
        Button[] buttons = Resources.FindObjectsOfTypeAll(typeof(Button)) as Button[];
        foreach (var item in buttons)
        {
            item.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                btnlistener.instance.soundon();
            });
        }

    }

    void Update()
    {
        // Checks the label in both languages every frame. The left arrow is disabled on the first
        // mode and the right arrow on the third, so the arrow handlers are normally not triggered
        // at the ends.
        if (GameModeName.text == "加一" || GameModeName.text == "Plus One")
        {
            leftBtn.interactable = false;
        }
        else
        {
            leftBtn.interactable = true;
        }
        if (GameModeName.text == "合三" || GameModeName.text == "Add Three")
        {
            rightBtn.interactable = false;
        }
        else
        {
            rightBtn.interactable = true;
        }
    }

    /// <summary>
    /// Moves the selection one mode to the left and shows that mode's stats. It scans from the last
    /// image down for the one colored SaveColor[0]; if that is the first mode, it only refreshes
    /// the first mode's stats and label and returns. Otherwise the found image gets SaveColor[1],
    /// its left neighbour gets SaveColor[0], ModelTxt takes the neighbour's ChooseModelTxt entry,
    /// and the switch loads stats for the new index. Example: with the third mode chosen (i = 2),
    /// image 1 becomes selected and case 1 shows the second mode's stats.
    /// </summary>
    public void PressLeftBtn()
    {
        // The Chinese and English branches differ only in the label written to GameModeName.
        if (PlayerPrefs.GetInt("LanguageChoose") == (int)LanguagesType.ChineseSimple)
        {
            for (int i = ChooseModelImg.Length - 1; i >= 0; i--)
            {
                if (ChooseModelImg[i].color == SaveColor[0])
                {
                    // Reached when the first mode is already chosen. Returning before the swap
                    // keeps i - 1 from indexing -1.
                    if (i == 0)
                    {
                        //普通模式的最高分数
                        publicScrpit.ScriptHelper.AssignValueForInt("Model1BestScore", BestScoreTxt);
                        publicScrpit.ScriptHelper.LimitUIFontsize(BestScoreTxt, GlobalParameter.Instance.fontsize);
                        //普通模式的最大数值
                        publicScrpit.ScriptHelper.AssignValueForInt("Model1MaxNum", MaxNumbertxt);
                        //普通模式的玩的次数
                        publicScrpit.ScriptHelper.AssignValueForInt("Model1PlayCount", PlayCountTxt);
                        GameModeName.text = "加一";
                        return;
                    }

                    //提示文字也随之改变
                    ChooseModelImg[i].color = SaveColor[1];
                    ChooseModelImg[i - 1].color = SaveColor[0];
                    ModelTxt.text = ChooseModelTxt[i - 1];
                    // Here i is 1 or 2, so the new index is 0 or 1 and the default case is not
                    // reached with three images.
                    switch (i - 1)
                    {
                        case 0:
                            //普通模式的最高分数
                            publicScrpit.ScriptHelper.AssignValueForInt("Model1BestScore", BestScoreTxt);
                            publicScrpit.ScriptHelper.LimitUIFontsize(BestScoreTxt, GlobalParameter.Instance.fontsize);
                            //普通模式的最大数值
                            publicScrpit.ScriptHelper.AssignValueForInt("Model1MaxNum", MaxNumbertxt);
                            //普通模式的玩的次数
                            publicScrpit.ScriptHelper.AssignValueForInt("Model1PlayCount", PlayCountTxt);
                            GameModeName.text = "加一";
                            break;
                        case 1:
                            //红蓝模式的最高分数
                            publicScrpit.ScriptHelper.AssignValueForInt("Model2BestScore", BestScoreTxt);
                            publicScrpit.ScriptHelper.LimitUIFontsize(BestScoreTxt, GlobalParameter.Instance.fontsize);
                            //红蓝模式的最大数值
                            publicScrpit.ScriptHelper.AssignValueForInt("Model2MaxNum", MaxNumbertxt);
                            //红蓝模式的玩的次数
                            publicScrpit.ScriptHelper.AssignValueForInt("Model2PlayCount", PlayCountTxt);
                            GameModeName.text = "配二";
                            break;
                        default:
                            break;
                    }
                    // Stops the scan. The descending loop visits i - 1 next, which now carries
                    // SaveColor[0], and without this break it would move the selection again, from
                    // 2 to 1 and then to 0.
                    break;
                }
            }


        }
        else
        {
            for (int i = ChooseModelImg.Length - 1; i >= 0; i--)
            {
                if (ChooseModelImg[i].color == SaveColor[0])
                {
                    if (i == 0)
                    {
                        //普通模式的最高分数
                        publicScrpit.ScriptHelper.AssignValueForInt("Model1BestScore", BestScoreTxt);
                        publicScrpit.ScriptHelper.LimitUIFontsize(BestScoreTxt, GlobalParameter.Instance.fontsize);
                        //普通模式的最大数值
                        publicScrpit.ScriptHelper.AssignValueForInt("Model1MaxNum", MaxNumbertxt);
                        //普通模式的玩的次数
                        publicScrpit.ScriptHelper.AssignValueForInt("Model1PlayCount", PlayCountTxt);
                        GameModeName.text = "Plus One";
                        return;
                    }


                    //提示文字也随之改变
                    ChooseModelImg[i].color = SaveColor[1];
                    ChooseModelImg[i - 1].color = SaveColor[0];
                    ModelTxt.text = ChooseModelTxt[i - 1];
                    switch (i - 1)
                    {
                        case 0:
                            //普通模式的最高分数
                            publicScrpit.ScriptHelper.AssignValueForInt("Model1BestScore", BestScoreTxt);
                            publicScrpit.ScriptHelper.LimitUIFontsize(BestScoreTxt, GlobalParameter.Instance.fontsize);
                            //普通模式的最大数值
                            publicScrpit.ScriptHelper.AssignValueForInt("Model1MaxNum", MaxNumbertxt);
                            //普通模式的玩的次数
                            publicScrpit.ScriptHelper.AssignValueForInt("Model1PlayCount", PlayCountTxt);
                            GameModeName.text = "Plus One";
                            break;
                        case 1:
                            //红蓝模式的最高分数
                            publicScrpit.ScriptHelper.AssignValueForInt("Model2BestScore", BestScoreTxt);
                            publicScrpit.ScriptHelper.LimitUIFontsize(BestScoreTxt, GlobalParameter.Instance.fontsize);
                            //红蓝模式的最大数值
                            publicScrpit.ScriptHelper.AssignValueForInt("Model2MaxNum", MaxNumbertxt);
                            //红蓝模式的玩的次数
                            publicScrpit.ScriptHelper.AssignValueForInt("Model2PlayCount", PlayCountTxt);
                            GameModeName.text = "Match Two";
                            break;
                        default:
                            break;
                    }
                    break;
                }
            }
        }

    }

    /// <summary>
    /// Mirrors PressLeftBtn. It scans upward for the image colored SaveColor[0]; if that is the
    /// last mode, it only refreshes the third mode's stats and label. Otherwise it passes the
    /// selection color to image i + 1, copies ChooseModelTxt[i + 1] into ModelTxt and loads that
    /// mode's stats. Example: with the first mode chosen (i = 0), image 1 becomes selected and case
    /// 1 shows the second mode's stats under its label.
    /// </summary>
    public void PressRightBtn()
    {
        if (PlayerPrefs.GetInt("LanguageChoose") == (int)LanguagesType.ChineseSimple)
        {
            for (int i = 0; i < ChooseModelImg.Length; i++)
            {
                if (ChooseModelImg[i].color == SaveColor[0])
                {
                    // Keeps i + 1 from running past the last image.
                    if (i == ChooseModelImg.Length - 1)
                    {

                        publicScrpit.ScriptHelper.AssignValueForInt("Model3BestScore", BestScoreTxt);
                        publicScrpit.ScriptHelper.LimitUIFontsize(BestScoreTxt, GlobalParameter.Instance.fontsize);
                        //合三模式的最大数值
                        publicScrpit.ScriptHelper.AssignValueForInt("Model3MaxNum", MaxNumbertxt);
                        //合三模式的玩的次数
                        publicScrpit.ScriptHelper.AssignValueForInt("Model3PlayCount", PlayCountTxt);
                        GameModeName.text = "合三";
                        return;
                    }

                    //提示文字也随之改变
                    ChooseModelImg[i].color = SaveColor[1];
                    ChooseModelImg[i + 1].color = SaveColor[0];
                    ModelTxt.text = ChooseModelTxt[i + 1];
                    // Here i is 0 or 1, so the new index is 1 or 2; the switch has no case 0 and
                    // no default.
                    switch (i + 1)
                    {
                        case 1:
                            //红蓝模式的最高分数
                            publicScrpit.ScriptHelper.AssignValueForInt("Model2BestScore", BestScoreTxt);
                            publicScrpit.ScriptHelper.LimitUIFontsize(BestScoreTxt, GlobalParameter.Instance.fontsize);
                            //红蓝模式的最大数值
                            publicScrpit.ScriptHelper.AssignValueForInt("Model2MaxNum", MaxNumbertxt);
                            //红蓝模式的玩的次数
                            publicScrpit.ScriptHelper.AssignValueForInt("Model2PlayCount", PlayCountTxt);
                            GameModeName.text = "配二";
                            break;
                        case 2:

                            //合三模式的最高分数
                            publicScrpit.ScriptHelper.AssignValueForInt("Model3BestScore", BestScoreTxt);
                            publicScrpit.ScriptHelper.LimitUIFontsize(BestScoreTxt, GlobalParameter.Instance.fontsize);
                            //合三模式的最大数值
                            publicScrpit.ScriptHelper.AssignValueForInt("Model3MaxNum", MaxNumbertxt);
                            //合三模式的玩的次数
                            publicScrpit.ScriptHelper.AssignValueForInt("Model3PlayCount", PlayCountTxt);
                            GameModeName.text = "合三";
                            break;

                    }
                    // Without this break, the ascending loop would reach i + 1, find the selection
                    // color there and advance again, jumping two modes in one press.
                    break;
                }
            }


        }
        else
        {
            for (int i = 0; i < ChooseModelImg.Length; i++)
            {
                if (ChooseModelImg[i].color == SaveColor[0])
                {
                    if (i == ChooseModelImg.Length - 1)
                    {

                        publicScrpit.ScriptHelper.AssignValueForInt("Model3BestScore", BestScoreTxt);
                        publicScrpit.ScriptHelper.LimitUIFontsize(BestScoreTxt, GlobalParameter.Instance.fontsize);
                        //合三模式的最大数值
                        publicScrpit.ScriptHelper.AssignValueForInt("Model3MaxNum", MaxNumbertxt);
                        //合三模式的玩的次数
                        publicScrpit.ScriptHelper.AssignValueForInt("Model3PlayCount", PlayCountTxt);
                        GameModeName.text = "Add Three";
                        return;
                    }

                    //提示文字也随之改变
                    ChooseModelImg[i].color = SaveColor[1];
                    ChooseModelImg[i + 1].color = SaveColor[0];
                    ModelTxt.text = ChooseModelTxt[i + 1];
                    switch (i + 1)
                    {
                        case 1:
                            //红蓝模式的最高分数
                            publicScrpit.ScriptHelper.AssignValueForInt("Model2BestScore", BestScoreTxt);
                            publicScrpit.ScriptHelper.LimitUIFontsize(BestScoreTxt, GlobalParameter.Instance.fontsize);
                            //红蓝模式的最大数值
                            publicScrpit.ScriptHelper.AssignValueForInt("Model2MaxNum", MaxNumbertxt);
                            //红蓝模式的玩的次数
                            publicScrpit.ScriptHelper.AssignValueForInt("Model2PlayCount", PlayCountTxt);
                            GameModeName.text = "Match Two";
                            break;
                        case 2:

                            //合三模式的最高分数
                            publicScrpit.ScriptHelper.AssignValueForInt("Model3BestScore", BestScoreTxt);
                            publicScrpit.ScriptHelper.LimitUIFontsize(BestScoreTxt, GlobalParameter.Instance.fontsize);
                            //合三模式的最大数值
                            publicScrpit.ScriptHelper.AssignValueForInt("Model3MaxNum", MaxNumbertxt);
                            //合三模式的玩的次数
                            publicScrpit.ScriptHelper.AssignValueForInt("Model3PlayCount", PlayCountTxt);
                            GameModeName.text = "Add Three";
                            break;

                    }
                    break;
                }
            }
        }


    }




    /// <summary>
    /// Counts the press, then loads the scene of the mode whose label is in ModelTxt. The language
    /// value decides which label set is matched; if ModelTxt holds none of those labels, no scene
    /// loads, but the count is still saved. For each mode, a SaveModelNPanel value of 0 starts the
    /// mode fresh and adds one to its play count. Any other value loads the same scene after
    /// raising ToggleModelN to 1, without counting a play.
    /// </summary>
    public void PressPlay()
    {

        // The count goes up by one per press, so a stored 4 becomes 5. With no stored key,
        // PublicCount is raised to 1 only if it is still 0; a non-zero value is kept and saved as
        // it is.
        if (PlayerPrefs.HasKey("Count"))
        {
            GlobalParameter.Instance.PublicCount = PlayerPrefs.GetInt("Count") + 1;
        }
        else
        {
            if (GlobalParameter.Instance.PublicCount == 0)
                GlobalParameter.Instance.PublicCount++;
        }

        PlayerPrefs.SetInt("Count", GlobalParameter.Instance.PublicCount);
        // Here 2 means English; any other value uses the Chinese labels.
        if (PlayerPrefs.GetInt("LanguageChoose") == 2)
        {
            switch (ModelTxt.text)
            {
                case "Plus One":
                    if (PlayerPrefs.GetInt("SaveModel1Panel") == 0)
                    {
                        // LoadScene completes on the next frame, so the play-count update below
                        // still runs and is saved before the scene changes.
                        SceneManager.LoadScene("Model1");
                        // With no saved count, the in-memory count is incremented from whatever it
                        // holds. Otherwise the saved value plus one is used, so a saved 7 becomes
                        // 8.
                        if (!PlayerPrefs.HasKey("Model1PlayCount"))
                        {
                            GlobalParameter.Instance.Model1PlayCount +=1;
                            PlayerPrefs.SetInt("Model1PlayCount", GlobalParameter.Instance.Model1PlayCount);
                        }
                        else
                        {
                            GlobalParameter.Instance.Model1PlayCount = 1 + PlayerPrefs.GetInt("Model1PlayCount");
                            PlayerPrefs.SetInt("Model1PlayCount", GlobalParameter.Instance.Model1PlayCount);
                        }
                    }
                    else
                    {
                        // The flag is written only when it reads 0; a value that is already
                        // non-zero stays as stored.
                        if (PlayerPrefs.GetInt("ToggleModel1") == 0)
                        {
                            GlobalParameter.Instance.ToggleModel1 = 1;
                            PlayerPrefs.SetInt("ToggleModel1", GlobalParameter.Instance.ToggleModel1);
                        }
                        SceneManager.LoadScene("Model1");
                    }
                    break;
                case "Match Two":
                    if (PlayerPrefs.GetInt("SaveModel2Panel") == 0)
                    {
                        // LoadingMode2 is cleared before the second mode's scene loads, both on a
                        // fresh start and on a resume while ToggleModel2 is still 0.
                        GlobalParameter.Instance.LoadingMode2 = 0;
                        SceneManager.LoadScene("Model2");
                        if (!PlayerPrefs.HasKey("Model2PlayCount"))
                        {
                            GlobalParameter.Instance.Model2PlayCount += 1;
                            PlayerPrefs.SetInt("Model2PlayCount", GlobalParameter.Instance.Model2PlayCount);
                        }
                        else
                        {                           
                            GlobalParameter.Instance.Model2PlayCount = 1 + PlayerPrefs.GetInt("Model2PlayCount");
                            PlayerPrefs.SetInt("Model2PlayCount", GlobalParameter.Instance.Model2PlayCount);                           
                        }
                    }
                    else
                    {
                        if (PlayerPrefs.GetInt("ToggleModel2") == 0)
                        {
                            GlobalParameter.Instance.LoadingMode2 = 0;
                            GlobalParameter.Instance.ToggleModel2 = 1;
                            PlayerPrefs.SetInt("ToggleModel2", GlobalParameter.Instance.ToggleModel2);
                        }
                        SceneManager.LoadScene("Model2");
                    }
                    break;

                case "Add Three":
                    if (PlayerPrefs.GetInt("SaveModel3Panel") == 0)
                    {
                        SceneManager.LoadScene("Model3");
                        if (!PlayerPrefs.HasKey("Model3PlayCount"))
                        {
                            GlobalParameter.Instance.Model3PlayCount += 1;
                            PlayerPrefs.SetInt("Model3PlayCount", GlobalParameter.Instance.Model3PlayCount);
                        }
                        else
                        {
                            GlobalParameter.Instance.Model3PlayCount = 1 + PlayerPrefs.GetInt("Model3PlayCount");
                            PlayerPrefs.SetInt("Model3PlayCount", GlobalParameter.Instance.Model3PlayCount);
                        }
                    }
                    else
                    {
                        if (PlayerPrefs.GetInt("ToggleModel3") == 0)
                        {
                            GlobalParameter.Instance.ToggleModel3 = 1;
                            PlayerPrefs.SetInt("ToggleModel3", GlobalParameter.Instance.ToggleModel3);
                        }
                        SceneManager.LoadScene("Model3");
                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
            // Chinese labels, with the same per-mode steps as the English branch. The one
            // difference is that the second mode clears LoadingMode2 before checking the saved
            // panel, so it is cleared on every load of that mode.
            switch (ModelTxt.text)
            {
                case "加一":
                    if (PlayerPrefs.GetInt("SaveModel1Panel") == 0)
                    {
                        SceneManager.LoadScene("Model1");
                        if (!PlayerPrefs.HasKey("Model1PlayCount"))
                        {
                            GlobalParameter.Instance.Model1PlayCount += 1;
                            PlayerPrefs.SetInt("Model1PlayCount", GlobalParameter.Instance.Model1PlayCount);
                        }
                        else
                        {
                            GlobalParameter.Instance.Model1PlayCount = 1 + PlayerPrefs.GetInt("Model1PlayCount");
                            PlayerPrefs.SetInt("Model1PlayCount", GlobalParameter.Instance.Model1PlayCount);
                        }
                    }
                    else
                    {
                        if (PlayerPrefs.GetInt("ToggleModel1") == 0)
                        {
                            GlobalParameter.Instance.ToggleModel1 = 1;
                            PlayerPrefs.SetInt("ToggleModel1", GlobalParameter.Instance.ToggleModel1);
                        }
                        SceneManager.LoadScene("Model1");

                    }
                    break;
                case "配二":
                    GlobalParameter.Instance.LoadingMode2 = 0;
                    if (PlayerPrefs.GetInt("SaveModel2Panel") == 0)
                    {
                        GlobalParameter.Instance.LoadingMode2 = 0;
                        SceneManager.LoadScene("Model2");
                        if (!PlayerPrefs.HasKey("Model2PlayCount"))
                        {
                            GlobalParameter.Instance.Model2PlayCount += 1;
                            PlayerPrefs.SetInt("Model2PlayCount", GlobalParameter.Instance.Model2PlayCount);
                        }
                        else
                        {
                            GlobalParameter.Instance.Model2PlayCount = 1 + PlayerPrefs.GetInt("Model2PlayCount");
                            PlayerPrefs.SetInt("Model2PlayCount", GlobalParameter.Instance.Model2PlayCount);
                            
                        }
                    }
                    else
                    {
                        if (PlayerPrefs.GetInt("ToggleModel2") == 0)
                        {
                            GlobalParameter.Instance.ToggleModel2 = 1;
                            PlayerPrefs.SetInt("ToggleModel2", GlobalParameter.Instance.ToggleModel2);
                        }
                        SceneManager.LoadScene("Model2");
                    }
                    break;

                case "合三":
                    if (PlayerPrefs.GetInt("SaveModel3Panel") == 0)
                    {
                        SceneManager.LoadScene("Model3");
                        if (!PlayerPrefs.HasKey("Model3PlayCount"))
                        {
                            GlobalParameter.Instance.Model3PlayCount += 1;
                            PlayerPrefs.SetInt("Model3PlayCount", GlobalParameter.Instance.Model3PlayCount);
                        }
                        else
                        {
                            GlobalParameter.Instance.Model3PlayCount = 1 + PlayerPrefs.GetInt("Model3PlayCount");
                            PlayerPrefs.SetInt("Model3PlayCount", GlobalParameter.Instance.Model3PlayCount);
                        }
                    }
                    else
                    {
                        if (PlayerPrefs.GetInt("ToggleModel3") == 0)
                        {
                            GlobalParameter.Instance.ToggleModel3 = 1;
                            PlayerPrefs.SetInt("ToggleModel3", GlobalParameter.Instance.ToggleModel3);
                        }
                        SceneManager.LoadScene("Model3");
                    }
                    break;
                default:
                    break;
            }
        }

    }

    /// <summary>
    /// Opens the settings scene, whose controller writes the Sound code that Start reads here.
    /// </summary>
    public void PressSetting()
    {
        SceneManager.LoadScene("Setting");
    }
}

using SimpleJSON;

using System;

using System.Collections;

using System.Collections.Generic;



using UnityEngine;

using UnityEngine.SceneManagement;


using UnityEngine.UI;

using ModeNameSpace;

using publicScrpit;

using UnityEngine.Advertisements;

using LitJson;

using ObscuredNameSpace;

using UnityEngine.Purchasing;



/// <summary>
/// Controller for the mode-1 ("Plus One") screen: scores, health, combo sounds, the floating
/// score, help, restart, sound, the two power-ups and the revive panel shown when health runs out.
/// </summary>
public class NewUIManager1 : MonoBehaviour
{

    public static NewUIManager1 Instance;



    //主界面UI相关按键

    public Text BestScoreTxt;//best数字

    public Text scoreTxt;//score数字



    public Button ReturnStartBtn;//返回开始界面按键

    public Button NewGameBtn;//新游戏按键

    public Button PutoffBtn;//砍掉按键

    public Button RefreashBtn;//刷新按键

    public Button Soundbtn;//声音开关

    public Button HelpBtn;//帮助按键

    public Button CloseHelpBtn;//关闭帮助界面按键

    public Button UseReStartBtn;//使用新游戏按键

    public Button CancelUseReStartBtn;//取消使用新游戏按键

    public Button UseToolBtn;//使用道具按键

    public Button CancelUseToolBtn;// 取消道具按键

    public Button BuyPropBtn;//购买道具按键

    public Button WatchToGetPropBtn;//观看视频获得道具

    public Button CancelUseFreeBtn;//取消免费

    public Button WatchToReviveBtn;//观看视频复活

    public Text putoffNumTxt;

    public Text RefreashNumTxt;

    public Text WatchPropVideoCountTxt;

    public Text ShowtoolTxt;

    public Text WatchVideoCountTxt;//复活倒计时



    // CtrlManager1 raises ShowText when a merged tile gets its +1; the floating score follows.
    internal bool ShowText;

    // CtrlManager1 raises CheckCombo when a scan finds no more groups, which ends the combo.
    internal bool CheckCombo;
    //主界面UI相关按键

    private int checkbuy = 1;
    //1-保留
    //2-刷新道具
    //3-砍掉道具


    public Image ToolOnToolPanel, ToolOnFreePanel1, ToolOnFreePanel2;//道具的Sprite切换替换

    public Image CoverUI;

    public Image Teach1;

    public Image Teach2;

    public Image[] Health;//五个生命值



    public GameObject TeachImgController;//帮助界面控制器背景

    public GameObject showScoreTxt;//飘分

    public GameObject ColManagerObject;

    public GameObject PlayingBg;//背景游戏

    public GameObject GameRoot;//游戏背景

    public GameObject ReStartPanel;//重开界面

    public GameObject ToolPanel;//道具界面

    public GameObject FreePanel;//购买道具界面

    public GameObject WatchPanel;//复活界面

    public Camera PlusCamera;



    internal bool pressputoffBtn;//查看是否按了砍掉按键

    internal bool pressfreashBtn;//查看是否按了刷新按键

    internal bool ShowTeach;



    // Score of the last merge (tile value times group size), shown by the floating score.
    internal int TimesScore;

    // Length of the current combo chain; CtrlManager1 picks comboclip[combo] from it.
    internal int combo;



    internal string str1;



    internal string str2;

    internal string str3;



    // The revive count as the scene set it, so every death counts down from the same number.
    private string WatchVideoCount;



    public Text ModeCH, ModeEN, BestLanguage, ScoreLanguage, ReStartTxt, ReturnStartTxt, ReStartPanelTxt, FreePanelBuyPropTxt;



    public AudioSource sourceAudio;//道具音效

    public AudioSource EffectAudio;//消除连击音效

    public AudioClip[] comboclip;//连击音效，至少九个



    internal Sprite[] ChessBG;
    internal Sprite[] TeachArr;
    internal Sprite[] UIArr;



    public GameObject btnManager;

    public GameObject iap;



    void Awake()
    {

        Instance = this;

        Application.targetFrameRate = 60;
        ScriptHelper.LoadingSpriteArr(ref TeachArr, ref ChessBG, ref UIArr);
        ScriptHelper.EnterModeLanguage(ModeCH, ModeEN, BestLanguage, ScoreLanguage, ReStartTxt, ReturnStartTxt, ReStartPanelTxt, FreePanelBuyPropTxt,
                ref str1, Teach1, Teach2, 1, 2, 7, 8,
                TeachArr, "Sprites/Chinese/jc1_1Ch", "Sprites/Chinese/jc1_2Ch", "Sprites/English/jc1_1En", "Sprites/English/jc1_2En");
        // Set in Awake so ChangeFontsize here and LimitUIFontsize in Start already use 58.
        GlobalParameter.Instance.fontsize = 58;
        ScriptHelper.ChangeFontsize(showScoreTxt);


        WatchVideoCount = WatchVideoCountTxt.text;

    }



    // Use this for initialization

    void Start()
    {

        scoreTxt.text = 0.ToString();

        putoffNumTxt.text = PlayerPrefs.GetInt("TotalPut").ToString();

        RefreashNumTxt.text = PlayerPrefs.GetInt("TotalFreash").ToString();


        // The first visit to this mode shows the help and blocks the board until it is closed.
        // Writing the key makes later visits load the best score instead.
        if (PlayerPrefs.HasKey("FirstEnterModel1"))
        {
            ScriptHelper.AssignValueForInt("Model1BestScore", BestScoreTxt);

        }

        else

        {

            TeachImgController.SetActive(true);

            ShowTeach = true;

            BestScoreTxt.text = 0.ToString();

            PlayingBg.GetComponent<BoxCollider2D>().enabled = false;

            PlayingBg.GetComponent<CtrlManager1>().enabled = false;

            GameRoot.SetActive(false);

            GlobalParameter.Instance.FirstEnterModel1 = 1;

            PlayerPrefs.SetInt("FirstEnterModel1", GlobalParameter.Instance.FirstEnterModel1);

        }


        // A fresh board, where InitPanel1 is 0, gives this mode 2 refresh and 2 remove uses and
        // full health, and is not waiting on the revive panel. Otherwise the remaining counts are
        // read back, and Column1 reads the health back.
        if (PlayerPrefs.GetInt("InitPanel1") == 0)
        {
            str2 = "2";

            PlayerPrefs.SetInt("Model1FreashCount", int.Parse(str2));



            str3 = "2";

            PlayerPrefs.SetInt("Model1PutoffCount", int.Parse(str3));



            GlobalParameter.Instance.Model1Health = 5;

            PlayerPrefs.SetInt("Model1Health", GlobalParameter.Instance.Model1Health);

            GlobalParameter.Instance.stayrevive = 0;

            PlayerPrefs.SetInt("StayRevive", GlobalParameter.Instance.stayrevive);

        }

        else

        {

            str2 = PlayerPrefs.GetInt("Model1FreashCount").ToString();

            str3 = PlayerPrefs.GetInt("Model1PutoffCount").ToString();

        }

        ScriptHelper.LimitUIFontsize(scoreTxt, GlobalParameter.Instance.fontsize);



        // After a game over, the flag is cleared before the saved board and score are reset. This
        // keeps the scene reload below from repeating the reset.
        if (PlayerPrefs.HasKey("Death1"))

        {

            if (PlayerPrefs.GetInt("Death1") == 1)
            {
                PlayerPrefs.SetInt("Death1", 0);

                DisableBoard(PlayingBg, GameRoot);

                PlayerPrefs.SetInt("SaveModel1Panel", 0);

                PlayerPrefs.SetInt("InitPanel1", 0);

                GlobalParameter.Instance.CheckInitModel1 = false;

                GlobalParameter.Instance.Model1Score = 0;

                PlayerPrefs.SetInt("Model1Score", GlobalParameter.Instance.Model1Score);

                SceneManager.LoadScene("Model1");

            }

        }

        ScriptHelper.CheckDeath("FromModel2ToEnd", "FromModel3ToEnd",
            GlobalParameter.Instance.FromModel2ToEnd, GlobalParameter.Instance.FromModel3ToEnd);



        ScriptHelper.EnterModeSound(Soundbtn, UIArr, btnManager, gameObject, EffectAudio.gameObject);
        // FindObjectsOfTypeAll also returns inactive buttons, so buttons on hidden panels get the
        // click sound too.
        var btninanim1 = (Resources.FindObjectsOfTypeAll(typeof(Button))) as Button[];
        foreach (var buttonInScene in btninanim1)
        {
            buttonInScene.GetComponent<Button>().onClick.AddListener(() => { btnlistener.instance.soundon(); });
        }

    }



    // Update is called once per frame

    void Update()
    {

        if (ShowText)
        {

            ShowText = false;

            // The floating score is a copy of showScoreTxt at half opacity. CtrlManager1 has
            // already moved showScoreTxt onto the tile that got the +1.
            GameObject temp = Instantiate(showScoreTxt, showScoreTxt.transform.position, Quaternion.identity);

            temp.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 0.5f);

            temp.GetComponentInChildren<GUIText>().text = TimesScore.ToString();

            LeanTween.move(temp, new Vector3(temp.transform.position.x, temp.transform.position.y + 1, temp.transform.position.z), 0.5f);

            StartCoroutine(DestroyScore(temp));

        }

        //连击结束，连击数清零


        if (CheckCombo)
        {

            CheckCombo = false;

            combo = 0;

        }

        // Health has run out on this visit: the revive panel opens and counts down once a second
        // through CtrlManager1.CountDown, from the count the scene started with. StayRevive 1
        // marks the wait, so this runs once per death; when the scene is reopened during the wait,
        // CtrlManager1's own resume branch opens the panel and starts the count instead.
        if (CtrlManager1.Instance.health == 0 && PlayerPrefs.GetInt("StayRevive") == 0)
        {

            GlobalParameter.Instance.stayrevive = 1;

            PlayerPrefs.SetInt("StayRevive", GlobalParameter.Instance.stayrevive);

            WatchVideoCountTxt.text = WatchVideoCount;

            WatchPanel.SetActive(true);

            CtrlManager1.Instance.InvokeRepeating("CountDown", 1, 1);

        }

        // While the revive panel shows, the board and the buttons that check CanPress1 stay locked.
        // A count that has reached 0 ends the game.
        if (WatchPanel.activeSelf == true)
        {

            if (PlayingBg.GetComponent<BoxCollider2D>().enabled == true)
            {

                PlayingBg.GetComponent<BoxCollider2D>().enabled = false;

            }

            GlobalParameter.Instance.CanPress1 = false;



            if (int.Parse(WatchVideoCountTxt.text) <= 0)
            {

                GameOver();

            }

        }

        // The power-up video has a 300-second cooldown measured against the timestamp saved in
        // "VideoTimeAboutFreash". GetInt returns 0 for a missing key, so on a fresh install the
        // video is available at once.
        if (ScriptHelper.GetSecFrom2017() > PlayerPrefs.GetInt("VideoTimeAboutFreash") + 300)
        {

            FreePanel.transform.GetChild(2).transform.GetChild(2).gameObject.SetActive(false);

            FreePanel.transform.GetChild(2).transform.GetChild(3).gameObject.SetActive(true);

            WatchToGetPropBtn.interactable = true;

        }

        else
        {

            FreePanel.transform.GetChild(2).transform.GetChild(2).gameObject.SetActive(true);

            FreePanel.transform.GetChild(2).transform.GetChild(3).gameObject.SetActive(false);

            // Seconds left in the cooldown. For example, saved 1000 and now 1250 gives 300 - 250 =
            // 50, so MinLeft 0 and SecLeft 50 show as "00:50".
            int secondsLeft = 300 - (ScriptHelper.GetSecFrom2017() - PlayerPrefs.GetInt("VideoTimeAboutFreash"));

            int MinLeft = secondsLeft / 60;

            int SecLeft = secondsLeft % 60;

            WatchPropVideoCountTxt.text = string.Format("{0:D2}:{1:d2}", MinLeft, SecLeft);

            // Mirrors the saved timestamp while the cooldown runs, so ReturnStart and
            // OnApplicationQuit write the same value back.
            GlobalParameter.Instance.PressTimeForFreash = PlayerPrefs.GetInt("VideoTimeAboutFreash");

            WatchToGetPropBtn.interactable = false;

        }

        // A per-mode count of 0 disables its button. These buttons are not re-enabled anywhere in
        // this class.
        if (PlayerPrefs.GetInt("Model1FreashCount") == 0)
        {
            RefreashBtn.interactable = false;
        }

        if (PlayerPrefs.GetInt("Model1PutoffCount") == 0)
        {
            PutoffBtn.interactable = false;
        }
    }



    //点击新游戏，出现重开界面

    public void PressNewGame()
    {

        if (GlobalParameter.Instance.CanPress1 == false)

            return;

        ScriptHelper.Banner2();
        ReStartPanel.SetActive(true);

        DisableBoard(PlayingBg, GameRoot);

    }



    //点击新游戏，点击重开游戏

    public void PressNewGameBtn()
    {

        // Confirms restart. It counts the game in "Count" and "Model1PlayCount", clears the saved
        // board, and reloads the scene. CanPress1 blocks further presses until the reload.
        if (GlobalParameter.Instance.CanPress1 == false) return;

        PlayingBg.GetComponent<BoxCollider2D>().enabled = false;

        GlobalParameter.Instance.CanPress1 = false;

        GlobalParameter.Instance.PublicCount = PlayerPrefs.GetInt("Count") + 1;

        PlayerPrefs.SetInt("Count", GlobalParameter.Instance.PublicCount);

        GlobalParameter.Instance.Model1PlayCount = PlayerPrefs.GetInt("Model1PlayCount") + 1;

        PlayerPrefs.SetInt("Model1PlayCount", GlobalParameter.Instance.Model1PlayCount);

        PlayerPrefs.SetInt("SaveModel1Panel", 0);

        PlayerPrefs.SetInt("InitPanel1", 0);

        GlobalParameter.Instance.CheckInitModel1 = false;

        // The new board's save only raises the stored score, so the old game's score is cleared here.
        GlobalParameter.Instance.Model1Score = 0;

        PlayerPrefs.SetInt("Model1Score", GlobalParameter.Instance.Model1Score);

        SceneManager.LoadScene("Model1");

    }



    //点击新游戏，取消重开游戏

    public void PressNotNewGameBtn()
    {

        ReStartPanel.SetActive(false);

        EnableBoard(PlayingBg, GameRoot);

    }



    //点击砍掉按键

    public void PressPutoff()
    {
        ScriptHelper.PressToolBtn(GlobalParameter.Instance.CanPress1, "TotalPut", ToolPanel, ToolOnToolPanel,
            "Sprites/icon/daoju", "Sprites/icon/jiandao", UIArr, 10,
                PlayingBg, GameRoot, ShowtoolTxt, ref str1, str3,
                sourceAudio, "Audio/putoff", FreePanel, ToolOnFreePanel1, ToolOnFreePanel2, ref checkbuy, 3);

    }



    //点击刷新按键

    public void PressFreash()
    {
        ScriptHelper.PressToolBtn(GlobalParameter.Instance.CanPress1, "TotalFreash", ToolPanel, ToolOnToolPanel,
            "Sprites/icon/refresh", "Sprites/icon/shuaxin", UIArr, 8,
                PlayingBg, GameRoot, ShowtoolTxt, ref str1, str2,
                sourceAudio, "Audio/refresh", FreePanel, ToolOnFreePanel1, ToolOnFreePanel2, ref checkbuy, 2);

    }


    //点击使用道具按键

    public void PressToolBtn()
    {

        //判断按下是另外一个道具还是同一个道具

        if (checkbuy == 2)
        {

            // The refresh sound plays only while the parent AudioSource is enabled, which is how
            // the sound toggle silences it.
            if (transform.GetComponentInParent<AudioSource>().enabled == true)

            {

                sourceAudio.Play();

            }



            ToolPanel.SetActive(false);

            GlobalParameter.Instance.CanPress1 = false;

            PlayingBg.GetComponent<BoxCollider2D>().enabled = false;



            EnableBoard(PlayingBg, GameRoot);



            // Shuffle power-up. Each of the 25 tiles is cloned, the clone shrinks over 1 s, and
            // the real tile is hidden. Clones are made only when ChessArray holds exactly 25
            // entries.
            List<GameObject> ListArr = new List<GameObject>();

            if (Column1.Instance.ChessArray != null)
            {

                if (Column1.Instance.ChessArray.Length == 25)
                {

                    for (int i = 0; i < Column1.Instance.ChessArray.Length; i++)
                    {

                        GameObject temp = Instantiate(Column1.Instance.ChessArray[i], Column1.Instance.ChessArray[i].transform.position, Quaternion.identity);

                        temp.GetComponentInChildren<GUIText>().text = Column1.Instance.ChessArray[i].GetComponentInChildren<GUIText>().text;

                        temp.GetComponent<SpriteRenderer>().sprite = Column1.Instance.ChessArray[i].GetComponent<SpriteRenderer>().sprite;

                        temp.GetComponentInChildren<GUIText>().fontSize = Column1.Instance.ChessArray[i].GetComponentInChildren<GUIText>().fontSize;

                        ListArr.Add(temp);

                        iTween.ScaleTo(temp, temp.transform.localScale * 0.1f, 1f);

                        temp.AddComponent<Textfont>();

                        Column1.Instance.ChessArray[i].SetActive(false);

                    }

                }

            }

            // Show swaps the clone contents at 0.2 s and delayShow copies them back at 0.4 s. Both
            // are started together, so this ordering depends on the two delays.
            StartCoroutine(Show(Column1.Instance.ChessArray, ListArr));

            StartCoroutine(delayShow(Column1.Instance.ChessArray, ListArr));

        }

        else if (checkbuy == 3)

        {

            // Remove mode: the flag, PlusCamera and CoverUI let the player choose a tile, which
            // CtrlManager1.PressUP removes. CanPress1 stays false so other buttons ignore presses
            // meanwhile.
            GlobalParameter.Instance.CanPress1 = false;

            ToolPanel.SetActive(false);

            pressputoffBtn = true;

            EnableBoard(PlayingBg, GameRoot);

            PlusCamera.enabled = true;

            CoverUI.gameObject.SetActive(true);

        }

    }



    public void PressNotUseToolBtn()

    {

        ToolPanel.SetActive(false);

        EnableBoard(PlayingBg, GameRoot);

    }



    //点击关闭帮助界面

    public void PressCloseHelp()
    {

        TeachImgController.SetActive(false);

        EnableBoard(PlayingBg, GameRoot);

        ShowTeach = false;

    }



    public void PressHelp()

    {


        if (GlobalParameter.Instance.CanPress1 == false)

            return;



        ScriptHelper.Banner1();

        TeachImgController.SetActive(true);

        DisableBoard(PlayingBg, GameRoot);

        ShowTeach = true;

    }



    // 返回初始界面

    public void ReturnStart()

    {

        if (GlobalParameter.Instance.CanPress1 == false)

        { return; }

        ScriptHelper.Banner2();
        // Clears the resume toggle; the Start screen sets it again when this board is resumed.
        GlobalParameter.Instance.ToggleModel1 = 0;

        PlayerPrefs.SetInt("ToggleModel1", GlobalParameter.Instance.ToggleModel1);
        // Saves the cooldown timestamp before leaving so the timer carries over to the next visit.
        PlayerPrefs.SetInt("VideoTimeAboutFreash", GlobalParameter.Instance.PressTimeForFreash);
        GlobalParameter.Instance.FromModel1ToStart = 1;

        PlayerPrefs.SetInt("FromModel1ToStart", GlobalParameter.Instance.FromModel1ToStart);


        SceneManager.LoadScene("Start");

    }

    /// <summary>
    /// Starts the in-app purchase for whichever power-up checkbuy selects.
    /// </summary>
    public void PressFreeBtn()
    {
        if (checkbuy == 3)
        {
            Debug.Log("Buy Prop");
            iap.GetComponent<IAP>().Buy_Scissor();
        }
        else if (checkbuy == 2)
        {
            iap.GetComponent<IAP>().Buy_Refresh();
        }
    }
    public void PressWatchToFreeBtn()
    {
        // The reward callback must be set before the video is shown.
        VideoAD.instance.SetRewardCallback(ADshowToGetProp);
        VideoAD.instance.ShowADVideo();
    }
    /// <summary>
    /// The revive panel's button: a watched video gives full health back.
    /// </summary>
    public void PressWatchToReviveBtn()
    {
        // The reward callback must be set before the video is shown.
        VideoAD.instance.SetRewardCallback(ADshowToRevive);
        VideoAD.instance.ShowADVideo();
    }
    public void PressSoundBtn()
    {
        ScriptHelper.PressSoundBtn(Soundbtn, UIArr, btnManager, gameObject, EffectAudio.gameObject);
    }

    public void PressNotUseFreeBtn()

    {

        FreePanel.SetActive(false);

        EnableBoard(PlayingBg, GameRoot);

    }



    /// <summary>
    /// Blocks board input while a panel is open: turns off the collider and CtrlManager1 on board
    /// and hides gameRoot.
    /// </summary>
    void DisableBoard(GameObject board, GameObject gameRoot)
    {

        if (board.GetComponent<BoxCollider2D>().enabled == true)

        {

            board.GetComponent<BoxCollider2D>().enabled = false;

        }



        if (board.GetComponent<CtrlManager1>().enabled == true)

        {

            board.GetComponent<CtrlManager1>().enabled = false;

        }



        if (gameRoot.activeSelf == true)

        {

            gameRoot.SetActive(false);

        }

    }



    /// <summary>
    /// Undoes DisableBoard, restoring board input and showing gameRoot.
    /// </summary>
    void EnableBoard(GameObject board, GameObject gameRoot)
    {

        if (board.GetComponent<BoxCollider2D>().enabled == false)

        {

            board.GetComponent<BoxCollider2D>().enabled = true;

        }



        if (board.GetComponent<CtrlManager1>().enabled == false)

        {

            board.GetComponent<CtrlManager1>().enabled = true;

        }



        if (gameRoot.activeSelf == false)

        {

            gameRoot.SetActive(true);

        }

    }



    /// <summary>
    /// Saves the resume toggle, the cooldown timestamp and the return flag in case the app closes
    /// from this mode.
    /// </summary>
    void OnApplicationQuit()

    {

        GlobalParameter.Instance.ToggleModel1 = 0;

        PlayerPrefs.SetInt("ToggleModel1", GlobalParameter.Instance.ToggleModel1);

        PlayerPrefs.SetInt("VideoTimeAboutFreash", GlobalParameter.Instance.PressTimeForFreash);

        GlobalParameter.Instance.FromModel1ToStart = 1;


        PlayerPrefs.SetInt("FromModel1ToStart", GlobalParameter.Instance.FromModel1ToStart);



    }



    /// <summary>
    /// The revive count reached 0: the countdown stops and the game ends as in modes 2 and 3. The
    /// board's tiles are added to the score, the End screen is told this mode ended, and the End
    /// scene loads. Hiding the panel keeps this from running again before the scene changes.
    /// </summary>
    void GameOver()
    {

        CtrlManager1.Instance.CancelInvoke("CountDown");

        WatchPanel.SetActive(false);



        ScriptHelper.OverSavingMap("Death1", GlobalParameter.Instance.Model1Score, GlobalParameter.Instance.Model1BestScore, Column1.Instance.ChessArray, scoreTxt, "Model1Score", "Model1BestScore");

        Leaderboard.instance.ReportScore(PlayerPrefs.GetInt("Model1BestScore"), "LEADERBOARD_ID_PLACEHOLDER");



        GlobalParameter.Instance.FromModel1ToEnd = 1;

        PlayerPrefs.SetInt("FromModel1ToEnd", GlobalParameter.Instance.FromModel1ToEnd);

        SceneManager.LoadScene("End");

    }



    /// <summary>
    /// Reward callback for the revive video. Health is refilled to 5 and saved, the wait is over
    /// (StayRevive 0, after which CtrlManager1 cancels the countdown), and the board reopens.
    /// </summary>
    void ADshowToRevive()
    {

        CtrlManager1.Instance.health = 5;

        ScriptHelper.HealImgShow(CtrlManager1.Instance.health, Health);

        GlobalParameter.Instance.Model1Health = CtrlManager1.Instance.health;

        PlayerPrefs.SetInt("Model1Health", GlobalParameter.Instance.Model1Health);



        GlobalParameter.Instance.stayrevive = 0;

        PlayerPrefs.SetInt("StayRevive", GlobalParameter.Instance.stayrevive);



        WatchPanel.SetActive(false);

        GlobalParameter.Instance.CanPress1 = true;

        PlayingBg.GetComponent<BoxCollider2D>().enabled = true;

    }



    /// <summary>
    /// Gives clone i the text, sprite and font size of tile randomArr[i]. Every randomArr[i] must
    /// be a valid index into both arr and delete.
    /// </summary>
    IEnumerator Show(GameObject[] arr, List<GameObject> delete)

    {

        yield return new WaitForSeconds(0.2f);

        int[] randomArr = ScriptHelper.randomNumber();

        for (int i = 0; i < delete.Count; i++)
        {

            delete[i].GetComponentInChildren<GUIText>().text = arr[randomArr[i]].GetComponentInChildren<GUIText>().text;

            delete[i].GetComponent<SpriteRenderer>().sprite = arr[randomArr[i]].GetComponent<SpriteRenderer>().sprite;

            delete[i].GetComponentInChildren<GUIText>().fontSize = arr[randomArr[i]].GetComponentInChildren<GUIText>().fontSize;

            iTween.ScaleTo(delete[randomArr[i]], delete[randomArr[i]].transform.localScale * 3, 1f);

        }

    }



    /// <summary>
    /// The 0.6 s destroy delay outlasts the 0.5 s float tween, so the score text finishes rising.
    /// </summary>
    IEnumerator DestroyScore(GameObject floatingScore)
    {

        yield return new WaitForSeconds(0);

        Destroy(floatingScore, 0.6f);

    }
    /// <summary>
    /// Copies clone i back into tile i, reveals the tiles and destroys the clones. It then saves
    /// the board and score before spending the power-up.
    /// </summary>
    IEnumerator delayShow(GameObject[] arr, List<GameObject> delete)

    {

        yield return new WaitForSeconds(0.4f);

        for (int i = 0; i < arr.Length; i++)

        {

            arr[i].GetComponentInChildren<GUIText>().text = delete[i].GetComponentInChildren<GUIText>().text;

            arr[i].GetComponent<SpriteRenderer>().sprite = delete[i].GetComponent<SpriteRenderer>().sprite;

            arr[i].GetComponentInChildren<GUIText>().fontSize = delete[i].GetComponentInChildren<GUIText>().fontSize;

            arr[i].SetActive(true);

        }


        for (int i = 0; i < delete.Count; i++)

        {

            Destroy(delete[i]);

        }

        delete.Clear();

        Saving.SavingPanel1or2(Column1.Instance.ChessArray, "panel1.json");
        ScriptHelper.SavingMap(Column1.Instance.ChessArray, scoreTxt, BestScoreTxt, GlobalParameter.Instance.Model1Score, GlobalParameter.Instance.Model1BestScore, GlobalParameter.Instance.Model1MaxNum,
            "Model1Score", "Model1BestScore", "Model1MaxNum");

        pressfreashBtn = true;

        GlobalParameter.Instance.CanPress1 = true;


        PlayingBg.GetComponent<BoxCollider2D>().enabled = true;


        // Each shuffle takes one from the shared "TotalFreash" count and one from this mode's
        // "Model1FreashCount". It then re-enables board input.
        GlobalParameter.Instance.TotalFreashprop = PlayerPrefs.GetInt("TotalFreash") - 1;

        GlobalParameter.Instance.PropFreashOfModel1 = PlayerPrefs.GetInt("Model1FreashCount") - 1;

        PlayerPrefs.SetInt("TotalFreash", GlobalParameter.Instance.TotalFreashprop);

        PlayerPrefs.SetInt("Model1FreashCount", GlobalParameter.Instance.PropFreashOfModel1);

        str2 = PlayerPrefs.GetInt("Model1FreashCount").ToString();

        RefreashNumTxt.text = PlayerPrefs.GetInt("TotalFreash").ToString();

    }



    /// <summary>
    /// Reward callback for the video. It adds 2 of the selected power-up and restarts the
    /// 300-second cooldown from now.
    /// </summary>
    void ADshowToGetProp()

    {
        FreePanel.SetActive(false);

        EnableBoard(PlayingBg, GameRoot);



        if (checkbuy == 2)

        {

            GlobalParameter.Instance.TotalFreashprop = 2 + GlobalParameter.Instance.TotalFreashprop;

            PlayerPrefs.SetInt("TotalFreash", GlobalParameter.Instance.TotalFreashprop);

            RefreashNumTxt.text = GlobalParameter.Instance.TotalFreashprop.ToString();


            FreePanel.transform.GetChild(2).transform.GetChild(2).gameObject.SetActive(true);

            FreePanel.transform.GetChild(2).transform.GetChild(3).gameObject.SetActive(false);

        }

        else if (checkbuy == 3)

        {

            GlobalParameter.Instance.TotalPutProp = 2 + GlobalParameter.Instance.TotalPutProp;

            PlayerPrefs.SetInt("TotalPut", GlobalParameter.Instance.TotalPutProp);

            putoffNumTxt.text = GlobalParameter.Instance.TotalPutProp.ToString();


            FreePanel.transform.GetChild(2).transform.GetChild(2).gameObject.SetActive(true);

            FreePanel.transform.GetChild(2).transform.GetChild(3).gameObject.SetActive(false);


        }



        GlobalParameter.Instance.PressTimeForFreash = ScriptHelper.GetSecFrom2017();

        PlayerPrefs.SetInt("VideoTimeAboutFreash", GlobalParameter.Instance.PressTimeForFreash);

    }



    void ADnotshowToGetProp()

    {

        FreePanel.SetActive(false);

        EnableBoard(PlayingBg, GameRoot);

        // PressPutoff passes UIArr index 10, so that sprite marks the remove panel. Any other
        // sprite is treated as refresh. Totals are rewritten unchanged.
        if (ToolOnFreePanel2.GetComponent<Image>().sprite == ResourcesManager.GetImageByFileName(UIArr, 10))
        {

            PlayerPrefs.SetInt("TotalPut", GlobalParameter.Instance.TotalPutProp);

            putoffNumTxt.text = GlobalParameter.Instance.TotalPutProp.ToString();


            FreePanel.transform.GetChild(2).transform.GetChild(2).gameObject.SetActive(true);

            FreePanel.transform.GetChild(2).transform.GetChild(3).gameObject.SetActive(false);

        }

        else

        {

            PlayerPrefs.SetInt("TotalFreash", GlobalParameter.Instance.TotalFreashprop);

            RefreashNumTxt.text = GlobalParameter.Instance.TotalFreashprop.ToString();


            FreePanel.transform.GetChild(2).transform.GetChild(2).gameObject.SetActive(true);

            FreePanel.transform.GetChild(2).transform.GetChild(3).gameObject.SetActive(false);

        }

    }
    public void BuyPropOfput()
    {
        FreePanel.SetActive(false);

        EnableBoard(PlayingBg, GameRoot);

        // Adds 9 remove uses to the shared total and saves it.
        GlobalParameter.Instance.TotalPutProp = 9 + GlobalParameter.Instance.TotalPutProp;

        PlayerPrefs.SetInt("TotalPut", GlobalParameter.Instance.TotalPutProp);

        putoffNumTxt.text = GlobalParameter.Instance.TotalPutProp.ToString();
    }
    public void BuyPropOfRefreash()
    {
        FreePanel.SetActive(false);

        EnableBoard(PlayingBg, GameRoot);

        // Adds 9 refresh uses to the shared total and saves it.
        GlobalParameter.Instance.TotalFreashprop = 9 + GlobalParameter.Instance.TotalFreashprop;

        PlayerPrefs.SetInt("TotalFreash", GlobalParameter.Instance.TotalFreashprop);

        RefreashNumTxt.text = GlobalParameter.Instance.TotalFreashprop.ToString();
    }
}

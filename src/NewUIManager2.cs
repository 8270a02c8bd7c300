/*
 * Drives the screen UI for the second board mode: score and best-score text, a preview of the next
 * tile value, tool buttons for a refresh prop and a cut-off prop, the help and restart panels, and
 * a timed rewarded-video offer. Awake sets the static Instance and loads sprites and language
 * text, and Start restores counters from PlayerPrefs. If a pending death flag is found, Start
 * wipes the saved board and reloads the scene. Update then polls flags that other scripts raise
 * (CtrlManager2.Instance.IsChange, CheckShowScore, CheckScoreEffect) and refreshes the preview,
 * the floating score, the combo effect and the video cooldown every frame. Panels open through
 * DisableBoard and close through EnableBoard, which switch the board collider, CtrlManager2 and
 * GameRoot together. Prop counts are kept both in PlayerPrefs keys and in GlobalParameter.Instance
 * fields, and each method that changes them writes both.
 */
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



public class NewUIManager2 : MonoBehaviour
{

    /// <summary>
    /// Awake overwrites this, so the last NewUIManager2 to wake is the one other scripts reach
    /// through it.
    /// </summary>
    public static NewUIManager2 Instance;

 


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

    public Text putoffNumTxt;

    public Text RefreashNumTxt;

    public Text WatchPropVideoCountTxt;

    public Text ShowtoolTxt;



    public Text NextNumTxt;

    /// <summary>
    /// Polled and cleared in Update; when true, Update uses TimesScore to decide whether to
    /// schedule PlayAnimation.
    /// </summary>
    internal bool CheckScoreEffect;

    /// <summary>
    /// Polled and cleared in Update, which then spawns one floating copy of ShowScoreTxt showing
    /// TimesScore.
    /// </summary>
    internal bool CheckShowScore;
    //主界面UI相关按键

    private int checkbuy = 1;
    //1-保留
    //2-刷新道具
    //3-砍掉道具


    public Image ToolOnToolPanel, ToolOnFreePanel1, ToolOnFreePanel2;//道具的Sprite切换替换

    public Image NextNumImg;

    public Image CoverUI;

    public Image Teach1;

    public Image Teach2;



    /// <summary>
    /// Assigned to the fresh Animator that AddComponent creates on ScoreEffect's first child, after
    /// DestroyComponent removed the old one.
    /// </summary>
    public RuntimeAnimatorController controller1;

    public GameObject TeachImgController;//帮助界面控制器背景

    public GameObject ScoreEffect;

    public GameObject ShowScoreTxt;

    public GameObject ColManagerObject;

    public GameObject PlayingBg;//背景游戏

    public GameObject GameRoot;//游戏背景

    public GameObject ReStartPanel;//重开界面

    public GameObject ToolPanel;//道具界面

    public GameObject FreePanel;//购买道具界面

    public Camera PlusCamera;



    /// <summary>
    /// Set true only by the cut-off branch of PressToolBtn; no method in this class clears it.
    /// </summary>
    internal bool pressputoffBtn;//查看是否按了砍掉按键

    /// <summary>
    /// Set true by delayShow once a refresh has finished; no method in this class clears it.
    /// </summary>
    internal bool pressfreashBtn;//查看是否按了刷新按键

    internal bool off;

    internal bool ShowTeach;

    /// <summary>
    /// False means Update must draw a new next-tile value on its next run. Update sets it true
    /// after drawing and sets it back to false when CtrlManager2 raises IsChange.
    /// </summary>
    internal bool CheckNextNumBool;

    internal bool CheckPanelChange;



    /// <summary>
    /// Score of the latest merge. Update and PlayAnimation reset it to 0 once they have handled it.
    /// </summary>
    internal int TimesScore;



    internal string str1;



    /// <summary>
    /// Per-game refresh count as text, mirroring the Model2FreashCount pref; passed to
    /// ScriptHelper.PressToolBtn by PressFreash.
    /// </summary>
    internal string str2;

    /// <summary>
    /// Per-game cut-off count as text, mirroring the Model2PutoffCount pref; passed by PressPutoff.
    /// </summary>
    internal string str3;



    public Text ModeCH, ModeEN, BestLanguage, ScoreLanguage, ReStartTxt, ReturnStartTxt, ReStartPanelTxt, FreePanelBuyPropTxt, NextLanguage;



    /// <summary>
    /// Stored as text because it goes straight into NextNumTxt; ChangeChessBg parses the preview's
    /// Text back into an int.
    /// </summary>
    internal string NextChessNumber;



    public AudioSource sourceaudio;

    /// <summary>
    /// Taken from the sound button in Awake.
    /// </summary>
    internal AudioSource clickdrawaudio;



    /// <summary>
    /// Filled by ScriptHelper.LoadingSpriteArr in Awake; ChangeChessBg picks tile backgrounds from
    /// it by index.
    /// </summary>
    internal Sprite[] ChessBG;
    internal Sprite[] TeachArr;
    internal Sprite[] UIArr;



    /// <summary>
    /// Unity runs every Awake in a scene before any Start, so Instance and the sprite arrays are
    /// ready before Start or other scripts' Start methods use them.
    /// </summary>
    void Awake()
    {

        Instance = this;

        Application.targetFrameRate = 60;
        // Fills the three sprite arrays passed by ref. EnterModeLanguage on the next line receives
        // TeachArr, so this call must come first.
        ScriptHelper.LoadingSpriteArr(ref TeachArr, ref ChessBG, ref UIArr);
        ScriptHelper.EnterModeLanguage(ModeCH, ModeEN, BestLanguage, ScoreLanguage, ReStartTxt, ReturnStartTxt, ReStartPanelTxt, FreePanelBuyPropTxt,
                ref str1, Teach1, Teach2, 3, 4, 9, 10,
                TeachArr, "Sprites/Chinese/jc2_1Ch", "Sprites/Chinese/jc2_2Ch", "Sprites/English/jc2_1En", "Sprites/English/jc2_2En");
        // Set before ChangeFontsize is applied to the floating score template, and reused in Start
        // when LimitUIFontsize is applied to scoreTxt.
        GlobalParameter.Instance.fontsize = 58;
        ScriptHelper.ChangeFontsize(ShowScoreTxt);


        clickdrawaudio = Soundbtn.GetComponent<AudioSource>();

    }



    // Use this for initialization

    void Start()
    {

        scoreTxt.text = 0.ToString();

        // PlayerPrefs.GetInt returns 0 for a key that was never written, so a first launch shows 0
        // props for both tools.
        putoffNumTxt.text = PlayerPrefs.GetInt("TotalPut").ToString();

        RefreashNumTxt.text = PlayerPrefs.GetInt("TotalFreash").ToString();


        // FirstEnterModel2 works as a seen-tutorial flag. On first entry the help panel opens with
        // board input off, and the key is written so later entries take the first branch and load
        // the best score instead.
        if (PlayerPrefs.HasKey("FirstEnterModel2"))
        {
            ScriptHelper.AssignValueForInt("Model2BestScore", BestScoreTxt);

        }

        else

        {

            TeachImgController.SetActive(true);

            ShowTeach = true;

            BestScoreTxt.text = 0.ToString();

            // These lines do by hand what DisableBoard does; PressCloseHelp undoes them through
            // EnableBoard.
            PlayingBg.GetComponent<BoxCollider2D>().enabled = false;

            PlayingBg.GetComponent<CtrlManager2>().enabled = false;

            GameRoot.SetActive(false);

            GlobalParameter.Instance.FirstEnterModel2 = 1;

            PlayerPrefs.SetInt("FirstEnterModel2", GlobalParameter.Instance.FirstEnterModel2);

        }


        // An InitPanel2 of 0 means no board is in progress, so both per-game prop counts reset to
        // 2. Otherwise the saved counts are read back as text, for example a stored 1 gives str2 =
        // "1".
        if (PlayerPrefs.GetInt("InitPanel2") == 0)
        {
            str2 = "2";

            PlayerPrefs.SetInt("Model2FreashCount", int.Parse(str2));



            str3 = "2";

            PlayerPrefs.SetInt("Model2PutoffCount", int.Parse(str3));

        }

        else

        {

            str2 = PlayerPrefs.GetInt("Model2FreashCount").ToString();

            str3 = PlayerPrefs.GetInt("Model2PutoffCount").ToString();

        }

        ScriptHelper.LimitUIFontsize(scoreTxt, GlobalParameter.Instance.fontsize);



        // A Death2 of 1 wipes the saved board, zeroes the mode score and reloads the scene. The
        // flag is cleared first so the reloaded scene's Start does not repeat this.
        if (PlayerPrefs.HasKey("Death2"))

        {

            if (PlayerPrefs.GetInt("Death2") == 1)
            {
                PlayerPrefs.SetInt("Death2", 0);

                DisableBoard(PlayingBg, GameRoot);

                PlayerPrefs.SetInt("SaveModel2Panel", 0);

                PlayerPrefs.SetInt("InitPanel2", 0);

                GlobalParameter.Instance.CheckInitModel2 = false;

                GlobalParameter.Instance.Model2Score = 0;

                PlayerPrefs.SetInt("Model2Score", GlobalParameter.Instance.Model2Score);

                SceneManager.LoadScene("Model2");

            }

        }

        ScriptHelper.CheckDeath("FromModel1ToEnd", "FromModel3ToEnd",
            GlobalParameter.Instance.FromModel1ToEnd, GlobalParameter.Instance.FromModel3ToEnd);



        ScriptHelper.EnterModeSound(Soundbtn, UIArr, btnManager, gameObject, ScoreEffect);
        // FindObjectsOfTypeAll also returns inactive objects, so buttons on hidden panels get the
        // extra click-sound listener too.
        var buttons = (Resources.FindObjectsOfTypeAll(typeof(Button))) as Button[];
        foreach (var buttonInScene in buttons)
        {
            buttonInScene.GetComponent<Button>().onClick.AddListener(() => { btnlistener.instance.soundon(); });
        }

    }



    // Update is called once per frame

    void Update()
    {

        // Draws the next-tile value once per change. With a board in progress (InitPanel2 == 1)
        // and LoadingMode2 == 1 the value comes from CtrlManager2.RandomNumber; in every other
        // case FirstRandom's fixed odds are used.
        if (PlayerPrefs.GetInt("InitPanel2") == 1)
        {

            if (GlobalParameter.Instance.LoadingMode2 == 1)
            {

                if (CheckNextNumBool == false)
                {

                    CheckNextNumBool = true;

                    NextChessNumber = CtrlManager2.Instance.RandomNumber(NextChessNumber);

                    NextNumTxt.text = NextChessNumber;

                    ScriptHelper.LimitUIFontsize(NextNumTxt, 36);

                    ChangeChessBg(NextNumImg.gameObject);

                    // ScaleFrom makes the preview pop from 1.3 times its size back to its current
                    // size over 0.3 seconds.
                    iTween.ScaleFrom(NextNumImg.gameObject, NextNumImg.transform.localScale * 1.3f, 0.3f);

                }

            }

            else

            {

                if (CheckNextNumBool == false)
                {

                    CheckNextNumBool = true;

                    NextChessNumber = FirstRandom();

                    NextNumTxt.text = NextChessNumber;

                    ScriptHelper.LimitUIFontsize(NextNumTxt, 36);

                    ChangeChessBg(NextNumImg.gameObject);

                    iTween.ScaleFrom(NextNumImg.gameObject, NextNumImg.transform.localScale * 1.3f, 0.3f);

                }

            }

        }

        else

        {

            if (CheckNextNumBool == false)
            {

                NextChessNumber = FirstRandom();

                NextNumTxt.text = NextChessNumber;

                ChangeChessBg(NextNumImg.gameObject);

                iTween.ScaleFrom(NextNumImg.gameObject, NextNumImg.transform.localScale * 1.3f, 0.3f);
                CheckNextNumBool = true;
            } 

        }

        // Clearing IsChange here and CheckNextNumBool together queues a new preview for the next
        // frame. The scale reset stops a pop that is still running from becoming the new base
        // size.
        if (CtrlManager2.Instance.IsChange == true)
        {

            CtrlManager2.Instance.IsChange = false;

            CheckNextNumBool = false;
            NextNumImg.transform.localScale = new Vector3(1,1,1);

        }

        // The copy is drawn half transparent, floats up 1 unit over 0.5 seconds, and is destroyed
        // 0.6 seconds later through DestroyScore.
        if (CheckShowScore)
        {

            CheckShowScore = false;

            GameObject temp = Instantiate(ShowScoreTxt, ShowScoreTxt.transform.position, Quaternion.identity);

            temp.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 0.5f);

            temp.GetComponentInChildren<GUIText>().text = TimesScore.ToString();

            LeanTween.move(temp, new Vector3(temp.transform.position.x, temp.transform.position.y + 1, temp.transform.position.z), 0.5f);

            StartCoroutine(DestroyScore(temp));

        }

        //计算合成分数对应动画


        if (CheckScoreEffect == true)
        {

            CheckScoreEffect = false;

            // Merges below 512 get no combo effect and the score is dropped. For example, 256
            // resets to 0, while 768 schedules PlayAnimation 0.1 seconds later, which shows good.
            // The return also ends this frame's Update before the video timer and the prop buttons
            // are updated.
            if (TimesScore < 512)
            {

                TimesScore = 0;

                return;

            }

            else
            {

                Invoke("PlayAnimation", 0.1f);

            }
        }
        // The watch-video offer has a 300-second cooldown measured from VideoTimeAboutFreash in
        // the seconds of GetSecFrom2017. Once it has passed, FreePanel's ready child is shown and
        // the button is enabled; during the cooldown the countdown child is shown instead.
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

            // Example: 125 seconds after the last reward, secondsLeft is 175, giving 2 minutes and
            // 55 seconds, shown as 02:55.
            int secondsLeft = 300 - (ScriptHelper.GetSecFrom2017() - PlayerPrefs.GetInt("VideoTimeAboutFreash"));

            int MinLeft = secondsLeft / 60;

            int SecLeft = secondsLeft % 60;

            WatchPropVideoCountTxt.text = string.Format("{0:D2}:{1:d2}", MinLeft, SecLeft);

            // Copies the stored time into GlobalParameter so ReturnStart and OnApplicationQuit
            // write the same value back.
            GlobalParameter.Instance.PressTimeForFreash = PlayerPrefs.GetInt("VideoTimeAboutFreash");

            WatchToGetPropBtn.interactable = false;

        }

        // Buttons are disabled once the per-game count reaches 0; this method never sets
        // interactable back to true.
        if (PlayerPrefs.GetInt("Model2FreashCount") == 0)
        {
            RefreashBtn.interactable = false;
        }

        if (PlayerPrefs.GetInt("Model2PutoffCount") == 0)
        {
            PutoffBtn.interactable = false;
        }
    }



    //点击新游戏，出现重开界面

    public void PressNewGame()
    {

        // CanPress2 is false while a refresh is running or a scene load has begun; delayShow sets
        // it back to true.
        if (GlobalParameter.Instance.CanPress2 == false)

            return;

        ScriptHelper.Banner2();
        ReStartPanel.SetActive(true);

        DisableBoard(PlayingBg, GameRoot);

    }



    //点击新游戏，点击重开游戏

    public void PressNewGameBtn()
    {

        if (GlobalParameter.Instance.CanPress2 == false) return;

        PlayingBg.GetComponent<BoxCollider2D>().enabled = false;

        GlobalParameter.Instance.CanPress2 = false;

        // Counts the play in both the global Count pref and Model2PlayCount. It then marks the
        // saved board as gone so that Start in the reloaded scene resets both per-game prop counts
        // to 2.
        GlobalParameter.Instance.PublicCount = PlayerPrefs.GetInt("Count") + 1;

        PlayerPrefs.SetInt("Count", GlobalParameter.Instance.PublicCount);

        GlobalParameter.Instance.Model2PlayCount = PlayerPrefs.GetInt("Model2PlayCount") + 1;

        PlayerPrefs.SetInt("Model2PlayCount", GlobalParameter.Instance.Model2PlayCount);

        PlayerPrefs.SetInt("SaveModel2Panel", 0);

        PlayerPrefs.SetInt("InitPanel2", 0);

        GlobalParameter.Instance.CheckInitModel2 = false;

        SceneManager.LoadScene("Model2");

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
        // Uses UIArr index 10 and code 3 for the cut-off prop. checkbuy is passed by ref and is
        // the value PressToolBtn, PressFreeBtn and the ad callbacks test, where 3 means cut-off.
        // ADnotshowToGetProp compares against the same index 10.
        ScriptHelper.PressToolBtn(GlobalParameter.Instance.CanPress2, "TotalPut", ToolPanel, ToolOnToolPanel,
            "Sprites/icon/daoju", "Sprites/icon/jiandao", UIArr, 10,
                PlayingBg, GameRoot, ShowtoolTxt, ref str1, str3,
                sourceaudio, "Audio/putoff", FreePanel, ToolOnFreePanel1, ToolOnFreePanel2, ref checkbuy, 3);

    }



    //点击刷新按键

    public void PressFreash()
    {
        // Same call as PressPutoff, but with UIArr index 8 and code 2 for the refresh prop and the
        // per-game count str2.
        ScriptHelper.PressToolBtn(GlobalParameter.Instance.CanPress2, "TotalFreash", ToolPanel, ToolOnToolPanel,
            "Sprites/icon/refresh", "Sprites/icon/shuaxin", UIArr, 8,
                PlayingBg, GameRoot, ShowtoolTxt, ref str1, str2,
                sourceaudio, "Audio/refresh", FreePanel, ToolOnFreePanel1, ToolOnFreePanel2, ref checkbuy, 2);

    }


    //点击使用道具按键

    public void PressToolBtn()
    {

        // Cancels any showing hint before a tool changes the board.
        CtrlManager2.Instance.CancelHint();


        //判断按下是另外一个道具还是同一个道具

        if (checkbuy == 2)
        {

            if (transform.GetComponentInParent<AudioSource>().enabled == true)

            {

                sourceaudio.Play();

            }



            // Refresh path. CanPress2 stays false from here until delayShow finishes, so other
            // buttons cannot interrupt the shuffle.
            ToolPanel.SetActive(false);

            GlobalParameter.Instance.CanPress2 = false;

            PlayingBg.GetComponent<BoxCollider2D>().enabled = false;



            EnableBoard(PlayingBg, GameRoot);



            // Holds one clone per cell. The clones are made only when ChessArray has exactly 25
            // cells; otherwise the list stays empty.
            List<GameObject> ListArr = new List<GameObject>();

            if (Column2.Instance.ChessArray != null)
            {

                if (Column2.Instance.ChessArray.Length == 25)
                {

                    for (int i = 0; i < Column2.Instance.ChessArray.Length; i++)
                    {

                        // Each clone copies its cell's text, sprite and font size and shrinks to a
                        // tenth of its size over 1 second. The real cell is hidden so that only
                        // the clones are seen animating.
                        GameObject temp = Instantiate(Column2.Instance.ChessArray[i], Column2.Instance.ChessArray[i].transform.position, Quaternion.identity);

                        temp.GetComponentInChildren<GUIText>().text = Column2.Instance.ChessArray[i].GetComponentInChildren<GUIText>().text;

                        temp.GetComponent<SpriteRenderer>().sprite = Column2.Instance.ChessArray[i].GetComponent<SpriteRenderer>().sprite;

                        temp.GetComponentInChildren<GUIText>().fontSize = Column2.Instance.ChessArray[i].GetComponentInChildren<GUIText>().fontSize;

                        ListArr.Add(temp);

                        iTween.ScaleTo(temp, temp.transform.localScale * 0.1f, 1f);

                        temp.AddComponent<Textfont>();

                        Column2.Instance.ChessArray[i].SetActive(false);

                    }

                }

            }

            // Show runs after 0.2 seconds and gives the clones shuffled contents. delayShow runs
            // after 0.4 seconds and copies those contents back into the real cells. Both start
            // now, so only their delays keep this order.
            StartCoroutine(Show(Column2.Instance.ChessArray, ListArr));

            StartCoroutine(delayShow(Column2.Instance.ChessArray, ListArr));

        }

        else if (checkbuy == 3)

        {

            // Cut-off path. This only sets pressputoffBtn, enables PlusCamera and shows CoverUI;
            // no cell changes here and CanPress2 stays false.
            GlobalParameter.Instance.CanPress2 = false;

            ToolPanel.SetActive(false);

            pressputoffBtn = true;

            EnableBoard(PlayingBg, GameRoot);

            PlusCamera.enabled = true;

            CoverUI.gameObject.SetActive(true);

        }

    }



    /// <summary>
    /// Closes the tool confirmation without spending a prop.
    /// </summary>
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


        if (GlobalParameter.Instance.CanPress2 == false)

            return;



        ScriptHelper.Banner1();

        TeachImgController.SetActive(true);

        DisableBoard(PlayingBg, GameRoot);

        ShowTeach = true;

    }



    // 返回初始界面

    public void ReturnStart()

    {

        if (GlobalParameter.Instance.CanPress2 == false)

        { return; }

        ScriptHelper.Banner2();
        // Writes back the cooldown time copied in Update and records that the player left for
        // Start. Setting LoadingMode2 to 0 makes Update use FirstRandom until LoadingMode2 is set
        // to 1 again.
        PlayerPrefs.SetInt("VideoTimeAboutFreash", GlobalParameter.Instance.PressTimeForFreash);
        GlobalParameter.Instance.FromModel2ToStart = 1;

        PlayerPrefs.SetInt("FromModel2ToStart", GlobalParameter.Instance.FromModel2ToStart);

        GlobalParameter.Instance.LoadingMode2 = 0;


        SceneManager.LoadScene("Start");

    }

    /// <summary>
    /// Object carrying the IAP component that PressFreeBtn calls.
    /// </summary>
    public GameObject iap;
    public void PressFreeBtn()
    {   
        // A checkbuy of 3 buys the cut-off prop and 2 the refresh prop; any other value does
        // nothing.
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
        // The callback is registered before the video is shown, so ADshowToGetProp runs when the
        // reward is granted.
        VideoAD.instance.SetRewardCallback(ADshowToGetProp);
        VideoAD.instance.ShowADVideo();
    }
    public GameObject btnManager;
    public void PressSoundBtn()
    {
        ScriptHelper.PressSoundBtn(Soundbtn, UIArr, btnManager, gameObject, ScoreEffect);
    }

    public void PressNotUseFreeBtn()

    {

        FreePanel.SetActive(false);

        EnableBoard(PlayingBg, GameRoot);

    }



    /// <summary>
    /// Blocks board input while a panel is open: turns off the collider and CtrlManager2 on board
    /// and hides gameRoot.
    /// </summary>
    void DisableBoard(GameObject board, GameObject gameRoot)
    {

        // Each switch is guarded by a state check, so a second call in a row changes nothing.
        if (board.GetComponent<BoxCollider2D>().enabled == true)

        {

            board.GetComponent<BoxCollider2D>().enabled = false;

        }



        if (board.GetComponent<CtrlManager2>().enabled == true)

        {

            board.GetComponent<CtrlManager2>().enabled = false;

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



        if (board.GetComponent<CtrlManager2>().enabled == false)

        {

            board.GetComponent<CtrlManager2>().enabled = true;

        }



        if (gameRoot.activeSelf == false)

        {

            gameRoot.SetActive(true);

        }

    }



    /// <summary>
    /// Does the same writes as ReturnStart, so the cooldown time and the left-for-Start flag are
    /// kept when the app closes mid-game.
    /// </summary>
    void OnApplicationQuit()

    {

        PlayerPrefs.SetInt("VideoTimeAboutFreash", GlobalParameter.Instance.PressTimeForFreash);

        GlobalParameter.Instance.FromModel2ToStart = 1;


        PlayerPrefs.SetInt("FromModel2ToStart", GlobalParameter.Instance.FromModel2ToStart);



    }



    /// <summary>
    /// Removes the Animator under ScoreEffect; 0.1 seconds later AddComponent adds a fresh one with
    /// controller1 and hides ScoreEffect, so the next combo gets a fresh Animator.
    /// </summary>
    void DestroyComponent()
    {

        Destroy(ScoreEffect.GetComponentInChildren<Animator>());

        Invoke("AddComponent", 0.1f);

    }



    void AddComponent()
    {

        ScoreEffect.transform.GetChild(0).gameObject.AddComponent<Animator>();

        ScoreEffect.GetComponentInChildren<Animator>().runtimeAnimatorController = controller1;

        ScoreEffect.SetActive(false);

    }



    /// <summary>
    /// randomArr from ScriptHelper.randomNumber supplies indices into arr, and clone i takes the
    /// text, sprite and font size of cell randomArr[i]. With an empty list the loop does nothing.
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

            delete[i].GetComponentInChildren<GUIText>().fontSize = arr[randomArr[i]].GetComponentInChildren<GUIText>().fontSize;

        }

    }



    /// <summary>
    /// Yields once, then schedules the destroy 0.6 seconds out, just after the 0.5-second float
    /// tween ends.
    /// </summary>
    IEnumerator DestroyScore(GameObject floatingScore)
    {

        yield return new WaitForSeconds(0);

        Destroy(floatingScore, 0.6f);

    }
    /// <summary>
    /// Pairs arr[i] with clone delete[i]. It writes the shuffled contents into each real cell,
    /// reactivates the cell, then destroys all clones and empties the list.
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

        // The board is saved to panel2.json and the score map only after the cells hold their new
        // contents.
        Saving.SavingPanel1or2(Column2.Instance.ChessArray, "panel2.json");
        ScriptHelper.SavingMap(Column2.Instance.ChessArray, scoreTxt, BestScoreTxt, GlobalParameter.Instance.Model2Score, GlobalParameter.Instance.Model2BestScore, GlobalParameter.Instance.Model2MaxNum,
            "Model2Score", "Model2BestScore", "Model2MaxNum");

        // Returns control to the player and spends one refresh from both the lifetime TotalFreash
        // and the per-game Model2FreashCount. For example, 5 and 2 become 4 and 1, and str2
        // becomes "1".
        pressfreashBtn = true;

        GlobalParameter.Instance.CanPress2 = true;


        PlayingBg.GetComponent<BoxCollider2D>().enabled = true;


        GlobalParameter.Instance.TotalFreashprop = PlayerPrefs.GetInt("TotalFreash") - 1;

        GlobalParameter.Instance.PropFreashOfModel2 = PlayerPrefs.GetInt("Model2FreashCount") - 1;

        PlayerPrefs.SetInt("TotalFreash", GlobalParameter.Instance.TotalFreashprop);

        PlayerPrefs.SetInt("Model2FreashCount", GlobalParameter.Instance.PropFreashOfModel2);

        str2 = PlayerPrefs.GetInt("Model2FreashCount").ToString();

        RefreashNumTxt.text = PlayerPrefs.GetInt("TotalFreash").ToString();


        CtrlManager2.Instance.m_TouchScreen = false;

        CtrlManager2.Instance.m_hintCountNum = 500;

    }



    /// <summary>
    /// Maps the preview value to a ChessBG index: 1 to 1, 2 to 2, 4 to 3 and so on up to 512 to 10.
    /// 1024 starts again at 1 and runs to 524288 at 10, and 1048576 to 16777216 use 11 to 15. For
    /// example, 64 gives 7. A value not in the list leaves the sprite unchanged, and text that is
    /// not a number makes int.Parse throw.
    /// </summary>
    void ChangeChessBg(GameObject changechess)
    {

        switch (int.Parse(changechess.GetComponentInChildren<Text>().text))
        {

            case 1:
                changechess.GetComponent<Image>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 1);

                break;

            case 2:
                changechess.GetComponent<Image>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 2);
                break;

            case 4:
                changechess.GetComponent<Image>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 3);

                break;

            case 8:
                changechess.GetComponent<Image>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 4);


                break;

            case 16:
                changechess.GetComponent<Image>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 5);


                break;

            case 32:
                changechess.GetComponent<Image>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 6);


                break;

            case 64:
                changechess.GetComponent<Image>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 7);


                break;

            case 128:
                changechess.GetComponent<Image>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 8);


                break;

            case 256:
                changechess.GetComponent<Image>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 9);


                break;

            case 512:

                changechess.GetComponent<Image>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 10);

                break;

            case 1024:

                changechess.GetComponent<Image>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 1);

                break;


            case 2048:

                changechess.GetComponent<Image>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 2);

                break;

            case 4096:

                changechess.GetComponent<Image>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 3);

                break;

            case 8192:

                changechess.GetComponent<Image>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 4);

                break;

            case 16384:

                changechess.GetComponent<Image>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 5);

                break;

            case 32768:

                changechess.GetComponent<Image>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 6);

                break;

            case 65536:

                changechess.GetComponent<Image>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 7);

                break;

            case 131072:

                changechess.GetComponent<Image>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 8);

                break;

            case 262144:

                changechess.GetComponent<Image>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 9);

                break;

            case 524288:
                changechess.GetComponent<Image>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 10);

                break;

            case 1048576:
                changechess.GetComponent<Image>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 11);

                break;

            case 2097152:
                changechess.GetComponent<Image>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 12);

                break;

            case 4194304:

                changechess.GetComponent<Image>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 13);

                break;

            case 8388608:
                changechess.GetComponent<Image>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 14);

                break;

            case 16777216:
                changechess.GetComponent<Image>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 15);

                break;

        }

    }



    /// <summary>
    /// Picks the combo tier from TimesScore. 512 to 1023 plays good, 1024 to 2047 plays nice with
    /// the cool sprite, and anything else, such as 3000, plays excellent with wonderful. The sound
    /// plays only if ScoreEffect's AudioSource is enabled, but the sprite is shown either way, and
    /// DestroyComponent runs 0.7 seconds later.
    /// </summary>
    internal void PlayAnimation()
    {

        if (TimesScore >= 512 && TimesScore <= 1023)
        {

            if (ScoreEffect.GetComponentInChildren<AudioSource>().enabled == true)

            {

                ScoreEffect.GetComponentInChildren<AudioSource>().clip = Resources.Load<AudioClip>("Audio/good");

                ScoreEffect.GetComponentInChildren<AudioSource>().Play();

            }



            ScoreEffect.SetActive(true);

            ScoreEffect.GetComponentInChildren<Image>().sprite = Resources.Load<Sprite>("Sprites/English/good");

            TimesScore = 0;
            Invoke("DestroyComponent", 0.7f);

        }

        else if (TimesScore >= 1024 && TimesScore <= 2047)
        {

            if (ScoreEffect.GetComponentInChildren<AudioSource>().enabled == true)

            {

                ScoreEffect.GetComponentInChildren<AudioSource>().clip = Resources.Load<AudioClip>("Audio/nice");

                ScoreEffect.GetComponentInChildren<AudioSource>().Play();

            }



            ScoreEffect.SetActive(true);

            ScoreEffect.GetComponentInChildren<Image>().sprite = Resources.Load<Sprite>("Sprites/English/cool");

            TimesScore = 0;

            Invoke("DestroyComponent", 0.7f);

        }

        else
        {

            if (ScoreEffect.GetComponentInChildren<AudioSource>().enabled == true)

            {

                ScoreEffect.GetComponentInChildren<AudioSource>().clip = Resources.Load<AudioClip>("Audio/excellent");

                ScoreEffect.GetComponentInChildren<AudioSource>().Play();

            }



            ScoreEffect.SetActive(true);

            ScoreEffect.GetComponentInChildren<Image>().sprite = Resources.Load<Sprite>("Sprites/English/wonderful");

            TimesScore = 0;

            Invoke("DestroyComponent", 0.7f);

        }

    }



    /// <summary>
    /// Range with int bounds excludes 100, so the draw is 0 to 99. Each of 1, 2, 4, 8 and 16 then
    /// has a 20 percent chance; for example, 47 falls in 40 to 59 and gives "4".
    /// </summary>
    private string FirstRandom()
    {

        int randomResult = UnityEngine.Random.Range(0, 100);

        if (randomResult >= 0 && randomResult <= 19)
        {

            return 1.ToString();

        }

        else if (randomResult >= 20 && randomResult <= 39)
        {

            return 2.ToString();

        }

        else if (randomResult >= 40 && randomResult <= 59)
        {

            return 4.ToString();

        }

        else if (randomResult >= 60 && randomResult <= 79)
        {

            return 8.ToString();

        }

        else

        {

            return 16.ToString();

        }

    }



    /// <summary>
    /// Reward callback. It adds 2 of the prop chosen by checkbuy to the lifetime total, not the
    /// per-game count. It then switches FreePanel to its countdown child and stamps the current
    /// time so Update starts the 300-second cooldown.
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



    /// <summary>
    /// Closes FreePanel without granting anything. Which total it writes back is decided by
    /// comparing ToolOnFreePanel2's sprite with UIArr index 10, the icon PressPutoff passes; the
    /// value written is the unchanged total.
    /// </summary>
    void ADnotshowToGetProp()

    {

        FreePanel.SetActive(false);

        EnableBoard(PlayingBg, GameRoot);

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
    /// <summary>
    /// Adds 9 cut-off props to the lifetime total and closes FreePanel; the per-game count is left
    /// as it is.
    /// </summary>
    public void BuyPropOfput()
    {
        FreePanel.SetActive(false);

        EnableBoard(PlayingBg, GameRoot);

        GlobalParameter.Instance.TotalPutProp = 9 + GlobalParameter.Instance.TotalPutProp;

        PlayerPrefs.SetInt("TotalPut", GlobalParameter.Instance.TotalPutProp);

        putoffNumTxt.text = GlobalParameter.Instance.TotalPutProp.ToString();
    }
    /// <summary>
    /// Adds 9 refresh props to the lifetime total and closes FreePanel; Model2FreashCount is left
    /// as it is.
    /// </summary>
    public void BuyPropOfRefreash()
    {
        FreePanel.SetActive(false);

        EnableBoard(PlayingBg, GameRoot);

            GlobalParameter.Instance.TotalFreashprop = 9 + GlobalParameter.Instance.TotalFreashprop;

            PlayerPrefs.SetInt("TotalFreash", GlobalParameter.Instance.TotalFreashprop);

            RefreashNumTxt.text = GlobalParameter.Instance.TotalFreashprop.ToString();
    }
}

/*
 * Runs the UI for the "Model3" game scene. Awake and Start set up the language, sounds and saved
 * counts, and first-visit or post-death state. Update polls shared flags every frame to draw the
 * next-number preview, switch the tool buttons on or off, run the video cooldown and trigger score
 * effects. The button handlers either toggle the board with DisableBoard/EnableBoard or change
 * scenes. The refresh tool runs as a chain: PressToolBtn clones the cells, Show shuffles the
 * clones, and delayShow copies them back, saves and charges the tool. Counts persist through
 * PlayerPrefs and GlobalParameter.Instance, which must stay in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using publicScrpit;

public class NewUIManager3 : MonoBehaviour {

	/// <summary>
	/// Singleton handle, assigned in Awake, so other scripts can reach this manager.
	/// </summary>
	public static NewUIManager3 Instance;

	public Text BestScoreTxt;
	public Text scoreTxt;
	public Button ReturnStartBtn;
	public Button NewGameBtn;
	public Button PutoffBtn;
	public Button RefreashBtn;
	public Button Soundbtn;
	public Button HelpBtn;
	public Button CloseHelpBtn;
	public Button UseReStartBtn;
	public Button CancelUseReStartBtn;
	public Button UseToolBtn;
	public Button CancelUseToolBtn;
	public Button BuyPropBtn;
	public Button WatchToGetPropBtn;
	public Button CancelUseFreeBtn; 
	public Text putoffNumTxt;
	public Text RefreashNumTxt;
	public Text WatchPropVideoCountTxt;

	public Text ShowtoolTxt;

	public Text NextNumTxt;
	public Image ToolOnToolPanel;
	public Image ToolOnFreePanel1;
	public Image ToolOnFreePanel2;
	public Image NextNumImg;
	public Image CoverUI;
	public Image Teach1;
	public Image Teach2;

	public RuntimeAnimatorController controller;
	public GameObject TeachController;
	public GameObject AddEffect;
	public GameObject ShowScoreTxt; 
	public GameObject ColManagerObject;
	public GameObject PlayingBg;
	public GameObject GameRoot;
	public GameObject ReStartPanel;
	public GameObject ToolPanel;
	public GameObject FreePanel;

	public Camera PlusCamera;

	public Text ModeCH;
	public Text ModeEN;
	public Text BestLanguage;
	public Text ScoreLanguage; 
	public Text ReStartTxt;
	public Text ReturnStartTxt;
	public Text ReStartPanelTxt;
	public Text FreePanelBuyPropTxt;
	public Text NextLanguage;


	/// <summary>
	/// Says which tool panel is open: 2 means refresh and 3 means putoff, judging by PressFreeBtn
	/// and ADshowToGetProp. ScriptHelper.PressToolBtn writes it through ref, and PressToolBtn,
	/// PressFreeBtn and ADshowToGetProp branch on it.
	/// </summary>
	private int checkbuy = 1;

	/// <summary>
	/// Update clears this after acting on it and this class never sets it true, so some other code
	/// raises it along with AddMaxNum.
	/// </summary>
	internal bool CheckScoreEffect;
	internal bool pressputoffBtn;
	internal bool pressfreashBtn;
	internal bool off = false;
	internal bool ShowTeach = false;
	/// <summary>
	/// False means Update must draw a new preview number on the next qualifying frame, and true
	/// means the current preview stays.
	/// </summary>
	internal bool CheckNextNumBool;
	/// <summary>
	/// A one-shot request for Update to recount the filled cells and set the tool buttons'
	/// interactable state.
	/// </summary>
	internal bool CheckPanelChange;
	internal bool ShowEffecntCheck;
	internal int AddMaxNum;
	/// <summary>
	/// str2 and str3 hold the per-game refresh and putoff counts as text for
	/// ScriptHelper.PressToolBtn, and str1 is written through ref by the language and tool helpers.
	/// </summary>
	internal string str1;
	internal string str2;
	internal string str3;
	internal string NextChessNumber = null;

	public AudioSource sourceaudio;

	internal Sprite[] ChessBG;
	internal Sprite[] TeachArr;
	internal Sprite[] UIArr;

	public GameObject btnManager;
	public GameObject iap;

	private static UnityEngine.Events.UnityAction rj;

	void Awake(){
		Instance = this;
		// Caps the frame rate at 60.
		Application.targetFrameRate = 60;

		// Fills the three sprite arrays that the later ChessBG and UIArr lookups index into, so it
		// must run before anything else uses them.
		ScriptHelper.LoadingSpriteArr (ref TeachArr, ref ChessBG, ref UIArr);
    
		ScriptHelper.EnterModeLanguage (ModeCH,ModeEN,BestLanguage,ScoreLanguage,ReStartTxt,ReturnStartTxt,ReStartPanelTxt,FreePanelBuyPropTxt,ref str1,
			Teach1,Teach2,5,6,11,12,TeachArr,"Sprites/Chinese/jc3_1Ch","Sprites/Chinese/jc3_2Ch","Sprites/English/jc3_1En","Sprites/English/jc3_2En");


		// Both tool buttons start disabled and only turn on when the CheckPanelChange recount in
		// Update finds at least 6 filled cells.
		PutoffBtn.interactable = false;
		RefreashBtn.interactable = false;

		// The font size is set before ChangeFontsize and Start's LimitUIFontsize read it.
		GlobalParameter.Instance.fontsize = 58;
		ScriptHelper.ChangeFontsize (ShowScoreTxt);
	}

	void Start () {
		scoreTxt.text = 0.ToString (); 

		putoffNumTxt.text = PlayerPrefs.GetInt ("TotalPut").ToString();
		RefreashNumTxt.text = PlayerPrefs.GetInt ("TotalFreash").ToString ();


		//第一次进Model3修改文字
		if (PlayerPrefs.HasKey ("FirstEnterModel3")) {
			ScriptHelper.AssignValueForInt ("Model3BestScore", BestScoreTxt);
		} else {
			// On a first visit the tutorial is shown and the board's input collider, CtrlManager3
			// and game root are switched off until PressCloseHelp turns them back on.
			TeachController.SetActive (true);
			ShowTeach = true;
			BestScoreTxt.text = 0.ToString ();
			PlayingBg.GetComponent<BoxCollider2D> ().enabled = false;
			PlayingBg.GetComponent<CtrlManager3> ().enabled = false;
			GameRoot.SetActive (false);
			GlobalParameter.Instance.FirstEnterModel3 = 1;
			PlayerPrefs.SetInt ("FirstEnterModel3", GlobalParameter.Instance.FirstEnterModel3);
		}
        
		// A SaveModel3Panel of 0 means no saved board, so each tool gets a fresh per-game
		// allowance of 2, written to PlayerPrefs. Otherwise the saved remaining counts are read
		// back.
		if (PlayerPrefs.GetInt ("SaveModel3Panel") == 0) {
			str2 = "2";
			PlayerPrefs.SetInt ("Model3FreashCount",int.Parse(str2));
			str3 = "2";
			PlayerPrefs.SetInt ("Model3PutoffCount",int.Parse(str3));
		} else {
			str2 = PlayerPrefs.GetInt ("Model3FreashCount").ToString ();
			str3 = PlayerPrefs.GetInt ("Model3PutoffCount").ToString ();
		}

		ScriptHelper.LimitUIFontsize (scoreTxt, GlobalParameter.Instance.fontsize);

		// A death flag from the previous session resets every saved-panel key and the score to 0,
		// then reloads the scene. Since the flag is cleared first, the reload takes the normal
		// path.
		if (PlayerPrefs.HasKey ("Death3")&&PlayerPrefs.GetInt("Death3") == 1){
			PlayerPrefs.SetInt ("Death3", 0);
			DisableBoard (PlayingBg, GameRoot);
			PlayerPrefs.SetInt ("SaveModel3Panel", 0);
			PlayerPrefs.SetInt ("InitPanel3", 0);
			GlobalParameter.Instance.CheckInitModel3 = false;
			GlobalParameter.Instance.Model3Score = 0;
			PlayerPrefs.SetInt ("Model3Score",GlobalParameter.Instance.Model3Score);
			SceneManager.LoadScene ("Model3");
		}

		ScriptHelper.CheckDeath ("FromModel2ToEnd", "FromModel1ToEnd", GlobalParameter.Instance.FromModel2ToEnd, GlobalParameter.Instance.FromModel1ToEnd);

		ScriptHelper.EnterModeSound (Soundbtn,UIArr,btnManager,gameObject,AddEffect);

		StartModeSound ();

		//UI按钮音效

		Button[] btns = Resources.FindObjectsOfTypeAll(typeof(Button))  as Button[];

		foreach(Button x in btns){
			x.GetComponent<Button> ().onClick.AddListener (delegate () {
				btnlistener.instance.soundon ();
			});
		}

	}

	void Update () {


		//消除道具退出后，保留数值继续游戏！！！！！！！！！！！
		if (PlayerPrefs.GetInt ("SaveModel3Panel") == 1 && PlayerPrefs.GetInt ("InitPanel3") == 1 && GlobalParameter.Instance.CheckInitModel3) {

			if (CheckNextNumBool == false) {
				// The preview is both text and a style, so the parsed value chooses the background
				// sprite and colour. For example, 3 uses ChessBG index 1 with white text, and 1
				// and 2 use index 11.
				NextChessNumber = RandomAssing().ToString ();
				NextNumTxt.text = NextChessNumber;
				switch (int.Parse (NextNumTxt.text)) {
				case 1:
					NextNumImg.sprite = ResourcesManager.GetImageByFileName (ChessBG, 11);
					NextNumTxt.color = new Color (0.29f, 0.52f, 0.70f, 1.00f);
					NextNumTxt.GetComponent<Outline> ().effectColor = NextNumTxt.color;
					break;
				case 2:
					NextNumImg.sprite = ResourcesManager.GetImageByFileName (ChessBG, 11);
					NextNumTxt.color = new Color (0f, 0f, 0f, 1.00f);
					NextNumTxt.GetComponent<Outline> ().effectColor = NextNumTxt.color;
					break;
				case 3:
					NextNumImg.sprite = ResourcesManager.GetImageByFileName (ChessBG, 1);
					NextNumTxt.color = new Color (1.00f, 1.00f, 1.00f, 1.00f);
					NextNumTxt.GetComponent<Outline> ().effectColor = NextNumTxt.color;
					break;
				}
				CheckNextNumBool = true;
				// The preview pops in by scaling down from 1.3 times its size over 0.3 seconds.
				iTween.ScaleFrom (NextNumImg.gameObject, NextNumImg.transform.localScale*1.3f, 0.3f);
			}
			// When the board reports a change, the flag is cleared so the next frame draws a new
			// preview. The scale is reset first so that ScaleFrom starts from 1 again.
			if(CtrlManager3.Instance.IsChange){
				CheckNextNumBool = false;
				NextNumImg.transform.localScale = new Vector3 (1, 1, 1);
			}
		}

		//检测是否可以用道具
		if (CheckPanelChange) {
			CheckPanelChange = false;
			int count = 0;
			// Counts the cells whose SpriteRenderer has a sprite. With 6 or more the tools turn
			// on, so for example 5 filled cells keep both disabled.
			for (int i = 0; i < Column3.Instance.ChessArray.Length; i++) {
				if(Column3.Instance.ChessArray [i].GetComponent<SpriteRenderer> ().sprite != null){
					count++;
				}
			}
			if (count >= 6) {
				if (!PutoffBtn.interactable) {
					PutoffBtn.interactable = true;
				}
				if (!RefreashBtn.interactable) {
					RefreashBtn.interactable = true;
				}
			} else {
				if (PutoffBtn.interactable) {
					PutoffBtn.interactable = false;
				}
				if (RefreashBtn.interactable) {
					RefreashBtn.interactable = false;
				}
			}
		}

		//toolPanel2显示toggle
		if(ScriptHelper.GetSecFrom2017() > PlayerPrefs.GetInt("VideoTimeAboutFreash")+300){
			FreePanel.transform.GetChild (2).transform.GetChild (2).gameObject.SetActive (false);
			FreePanel.transform.GetChild (2).transform.GetChild (3).gameObject.SetActive (true);
			WatchToGetPropBtn.interactable = true;
		}else{
			FreePanel.transform.GetChild (2).transform.GetChild (2).gameObject.SetActive (true);
			FreePanel.transform.GetChild (2).transform.GetChild (3).gameObject.SetActive (false);

			// Example: stored time 1000 and now 1130 give 300-130 = 170 seconds, which shows as
			// 02:50.
			int secondsLeft = 300-(ScriptHelper.GetSecFrom2017()-PlayerPrefs.GetInt("VideoTimeAboutFreash"));
			int minLeft=secondsLeft/60;
			int secLeft=secondsLeft%60;

			WatchPropVideoCountTxt.text = string.Format("{0:D2}:{1:d2}",minLeft,secLeft);

			// Mirrors the stored time into GlobalParameter, because ReturnStart and
			// OnApplicationQuit write that value back to PlayerPrefs.
			GlobalParameter.Instance.PressTimeForFreash = PlayerPrefs.GetInt("VideoTimeAboutFreash");
			WatchToGetPropBtn.interactable = false;
		}

		//消除数字加分效果
		if (CheckScoreEffect) {
			CheckScoreEffect = false;
			// A combo below 192 is discarded without an effect. The return also skips the
			// zero-count button checks below for this frame.
			if (AddMaxNum < 192) {
				AddMaxNum = 0;
                return;
			}
			// The effect is delayed 0.1 seconds through Invoke. The string name must match the
			// PlayAnimation method.
			Invoke ("PlayAnimation",0.1f);
		}

		// Runs after the CheckPanelChange block, so an empty per-game allowance disables a button
		// even when the board is full enough.
		if (PlayerPrefs.GetInt ("Model3FreashCount") == 0) {
			RefreashBtn.interactable = false;
		}

		if (PlayerPrefs.GetInt ("Model3PutoffCount") == 0) {
			PutoffBtn.interactable = false;
		}
	}

	#region Buttonlistener

	/// <summary>
	/// Only shows the confirmation panel and freezes the board. The restart itself happens in
	/// PressNewGameBtn.
	/// </summary>
	public void PressNewGame(){ 
		if (!GlobalParameter.Instance.CanPress3) {
			return;
		}
		ScriptHelper.Banner1 ();

		ReStartPanel.SetActive (true);

		DisableBoard (PlayingBg,GameRoot);
	}

	public void PressNewGameBtn() {
		if (!GlobalParameter.Instance.CanPress3) {
			return;
		}

		// Raises the global and the mode-specific play counters by one, keeping GlobalParameter
		// and PlayerPrefs in step.
		GlobalParameter.Instance.PublicCount = PlayerPrefs.GetInt("Count")+1;
		PlayerPrefs.SetInt ("Count",GlobalParameter.Instance.PublicCount); 
        //play count
		GlobalParameter.Instance.Model3PlayCount = PlayerPrefs.GetInt ("Model3PlayCount") + 1;
		PlayerPrefs.SetInt ("Model3PlayCount",GlobalParameter.Instance.Model3PlayCount);


        GlobalParameter.Instance.CanPress3 = true;

		// Clearing both save flags and CheckInitModel3 makes the reloaded scene start from an
		// empty board, and Start then resets the tool allowance to 2.
		PlayerPrefs.SetInt ("SaveModel3Panel", 0);
		PlayerPrefs.SetInt ("InitPanel3", 0);
		GlobalParameter.Instance.CheckInitModel3 = false;

		SceneManager.LoadScene ("Model3");
	}

	public void PressNotNewGameBtn() {
		ReStartPanel.SetActive (false);
		EnableBoard (PlayingBg,GameRoot);
	}

	public void PressPutoff() { 
		// Passes the putoff settings and tag 3, which ScriptHelper writes into checkbuy through
		// ref, together with the current per-game count str3.
		ScriptHelper.PressToolBtn (GlobalParameter.Instance.CanPress3,"TotalPut",ToolPanel,ToolOnToolPanel,"Sprites/icon/daoju","Sprites/icon/jiandao",UIArr,10,PlayingBg,
			GameRoot,ShowtoolTxt,ref str1,str3,sourceaudio,"Audio/putoff",
			FreePanel,ToolOnFreePanel1,ToolOnFreePanel2,ref checkbuy,3);
	}

	public void PressFreash() { 
		// Same as PressPutoff but for refresh, with tag 2 and count str2.
		ScriptHelper.PressToolBtn (GlobalParameter.Instance.CanPress3,"TotalFreash",ToolPanel,ToolOnToolPanel,"Sprites/icon/refresh","Sprites/icon/shuaxin",UIArr,8,PlayingBg,
			GameRoot,ShowtoolTxt,ref str1,str2,sourceaudio,"Audio/refresh",
			FreePanel,ToolOnFreePanel1,ToolOnFreePanel2,ref checkbuy,2);
	}

	/// <summary>
	/// Confirms the tool chosen on the tool panel. Refresh (checkbuy 2) shuffles the board right
	/// away, and any other value arms putoff mode through pressputoffBtn, CoverUI and PlusCamera
	/// for the next board click.
	/// </summary>
	public void PressToolBtn() {
		if (checkbuy == 2) {
			ToolPanel.SetActive (false);
			// Input is blocked until delayShow sets CanPress3 and the collider back on, about 0.4
			// seconds later.
			GlobalParameter.Instance.CanPress3 = false;
			PlayingBg.GetComponent<BoxCollider2D> ().enabled = false;
			EnableBoard (PlayingBg, GameRoot);
			if (gameObject.GetComponentInParent<AudioSource> ().enabled) {
				sourceaudio.Play ();
			}
			List<GameObject> deleteArray = new List<GameObject> ();

			// A full 5x5 board is required. Each cell is cloned with its text, sprite and font
			// size, shrunk to 10% over 1 second, and the original is hidden, so only the clones
			// are visible while shuffling.
			if (Column3.Instance.ChessArray != null && Column3.Instance.ChessArray.Length == 25) {
				for (int i = 0; i < Column3.Instance.ChessArray.Length; i++) {
					GameObject obj = Instantiate (Column3.Instance.ChessArray [i], Column3.Instance.ChessArray[i].transform.position, Quaternion.identity);
					obj.GetComponentInChildren<GUIText> ().text = Column3.Instance.ChessArray [i].GetComponentInChildren<GUIText> ().text;
					obj.GetComponent<SpriteRenderer> ().sprite = Column3.Instance.ChessArray [i].GetComponent<SpriteRenderer> ().sprite;
					obj.GetComponentInChildren<GUIText> ().fontSize = Column3.Instance.ChessArray [i].GetComponentInChildren<GUIText> ().fontSize;

					deleteArray.Add (obj);
					iTween.ScaleTo (obj, obj.transform.localScale*0.1f, 1f);
					deleteArray [i].AddComponent<Textfont> ();
					Column3.Instance.ChessArray[i].SetActive (false);
				}
			}

			// Both coroutines start together, so Show runs at 0.2 seconds and delayShow at 0.4
			// seconds, and delayShow reads the contents that Show wrote.
			StartCoroutine (Show (Column3.Instance.ChessArray, deleteArray));
			StartCoroutine (delayShow (Column3.Instance.ChessArray, deleteArray));
		} else {
			CoverUI.gameObject.SetActive (true);
			PlusCamera.enabled = true;
			GlobalParameter.Instance.CanPress3 = false;
			ToolPanel.SetActive (false);
			pressputoffBtn = true;
			EnableBoard (PlayingBg, GameRoot);
		}
	}

	public void PressSoundBtn() {
		// The helper switches the sound state, and StartModeSound then syncs the board's
		// AudioSource to the new icon.
		ScriptHelper.PressSoundBtn (Soundbtn,UIArr,btnManager,gameObject,AddEffect);
		StartModeSound ();
	}

	public void PressNotUseToolBtn() {
		ToolPanel.SetActive (false);
		EnableBoard (PlayingBg,GameRoot);
	}

	public void PressCloseHelp() {
		TeachController.SetActive(false);
		EnableBoard (PlayingBg,GameRoot);
		ShowTeach = false;
	}

	public void PressHelp() {
		ScriptHelper.Banner1 ();
		TeachController.SetActive(true);
		DisableBoard (PlayingBg, GameRoot);
		ShowTeach = true;
	}

	public void ReturnStart() {
		// Saves the tool counts and cooldown time and marks the return to the start screen before
		// loading it. OnApplicationQuit repeats the same writes.
		ScriptHelper.Banner2 ();
        //toggle
		GlobalParameter.Instance.ToggleModel3 = 0;
        PlayerPrefs.SetInt ("ToggleModel3",GlobalParameter.Instance.ToggleModel3);
        //freash
		GlobalParameter.Instance.PropFreashOfModel3 = PlayerPrefs.GetInt ("Model3FreashCount");
		PlayerPrefs.SetInt ("Model3FreashCount", GlobalParameter.Instance.PropFreashOfModel3);
        //putoff
		GlobalParameter.Instance.PropPutoffofModel3 = PlayerPrefs.GetInt ("Model3PutoffCount");
		PlayerPrefs.SetInt ("Model3PutoffCount", GlobalParameter.Instance.PropPutoffofModel3);
        //regard video freash time record
		PlayerPrefs.SetInt("VideoTimeAboutFreash",GlobalParameter.Instance.PressTimeForFreash);
        //record model3 quit button state change
		GlobalParameter.Instance.FromModel3ToStart = 1;
		PlayerPrefs.SetInt ("FromModel3ToStart",GlobalParameter.Instance.FromModel3ToStart);

		SceneManager.LoadScene ("Start");
	}

	/// <summary>
	/// Starts an in-app purchase for whichever tool's panel is open. BuyPropOfput and
	/// BuyPropOfRefreash add the items, which suggests the IAP component calls them on success.
	/// </summary>
	public void PressFreeBtn() {
		if (checkbuy == 3) {
			Debug.Log ("Buy Prop");
			iap.GetComponent<IAP> ().Buy_Scissor ();
		}else if(checkbuy == 2){
			iap.GetComponent<IAP> ().Buy_Refresh ();
		}
	}

	public void PressWatchToFreeBtn() {
		//获得video
		VideoAD.instance.SetRewardCallback (ADshowToGetProp);
		VideoAD.instance.ShowADVideo ();
	}

	public void PressNotUseFreeBtn() {
		FreePanel.SetActive(false);
		EnableBoard (PlayingBg,GameRoot);
	}

	//功能函数
	#endregion

	void DisableBoard(GameObject board,GameObject gameRoot) {
		if (board.GetComponent<BoxCollider2D> ().enabled) {
			board.GetComponent<BoxCollider2D> ().enabled = false;
		}
		if(board.GetComponent<CtrlManager3>().enabled) {
			board.GetComponent<CtrlManager3> ().enabled = false;
		}
		if (gameRoot.activeSelf) {
			gameRoot.SetActive (false);
		}
	}

	void EnableBoard(GameObject board, GameObject gameRoot) {
		if (!board.GetComponent<BoxCollider2D> ().enabled) {
			board.GetComponent<BoxCollider2D> ().enabled = true;
		}
		if(!board.GetComponent<CtrlManager3>().enabled) {
			board.GetComponent<CtrlManager3> ().enabled = true;
		}
		if (!gameRoot.activeSelf) {
			gameRoot.SetActive (true);
		}
	}

	/// <summary>
	/// Repeats ReturnStart's persistence, so quitting the app keeps the same counts and cooldown as
	/// leaving the mode normally.
	/// </summary>
	void OnApplicationQuit(){
		//toggle
		GlobalParameter.Instance.ToggleModel3 = 0;
		PlayerPrefs.SetInt ("ToggleModel3",GlobalParameter.Instance.ToggleModel3);
		//freash
		GlobalParameter.Instance.PropFreashOfModel3 = PlayerPrefs.GetInt ("Model3FreashCount");
		PlayerPrefs.SetInt ("Model3FreashCount", GlobalParameter.Instance.PropFreashOfModel3);
		//putoff
		GlobalParameter.Instance.PropPutoffofModel3 = PlayerPrefs.GetInt ("Model3PutoffCount");
		PlayerPrefs.SetInt ("Model3PutoffCount", GlobalParameter.Instance.PropPutoffofModel3);
		//regard video freash time record
		PlayerPrefs.SetInt("VideoTimeAboutFreash",GlobalParameter.Instance.PressTimeForFreash);
		//record model3 quit button state change
		GlobalParameter.Instance.FromModel3ToStart = 1;
		PlayerPrefs.SetInt ("FromModel3ToStart",GlobalParameter.Instance.FromModel3ToStart);
	}

	/// <summary>
	/// randomArr supplies a source index for each clone, so clone i takes the text, sprite and font
	/// size of cell randomArr[i], and a clone is then scaled up three times over 1 second.
	/// </summary>
	IEnumerator Show(GameObject[] arr, List<GameObject> delete) {
		yield return new WaitForSeconds (0.2f);

		int[] randomArr = ScriptHelper.randomNumber ();
		for (int i = 0; i < delete.Count; i++) {
			delete [i].GetComponentInChildren<GUIText> ().text = arr [randomArr [i]].GetComponentInChildren<GUIText> ().text;
			delete [i].GetComponent<SpriteRenderer> ().sprite = arr [randomArr [i]].GetComponent<SpriteRenderer> ().sprite;
			delete [i].GetComponentInChildren<GUIText> ().fontSize = arr [randomArr [i]].GetComponentInChildren<GUIText> ().fontSize;

			iTween.ScaleTo (delete[randomArr[i]],delete[randomArr[i]].transform.localScale*3, 1f);
		}
	}

	IEnumerator DestroyScore(GameObject scoreTxt) {
		yield return new WaitForSeconds(0);
		Destroy(scoreTxt, 0.6f); 
	}

	/// <summary>
	/// Copies each clone's shuffled content back into the cell at the same index and shows the cell
	/// again, then destroys the clones before recolouring and saving the board.
	/// </summary>
	IEnumerator delayShow(GameObject[] arr, List<GameObject> delete) {
		yield return new WaitForSeconds (0.4f);

		for (int i = 0; i < arr.Length; i++) {
			arr [i].GetComponentInChildren<GUIText> ().text = delete [i].GetComponentInChildren<GUIText> ().text;
			arr [i].GetComponent<SpriteRenderer> ().sprite = delete [i].GetComponent<SpriteRenderer> ().sprite;
			arr [i].GetComponentInChildren<GUIText> ().fontSize = delete [i].GetComponentInChildren<GUIText> ().fontSize;
			arr [i].SetActive (true);
		}
		foreach (GameObject obj in delete) {
			Destroy (obj);
		}
		delete.Clear ();

		for (int i = 0; i < arr.Length; i++) {
			CtrlManager3.Instance.ChangeBGColor (arr[i]);
		}

		// Saves the reshuffled layout to panel3.json and the score values, so a resumed game sees
		// the new arrangement.
		Saving.SavingPanel3 (Column3.Instance.ChessArray, "panel3.json");
		//score 用于数字的展示
		ScriptHelper.SavingMap (Column3.Instance.ChessArray, scoreTxt, BestScoreTxt, GlobalParameter.Instance.Model3Score, GlobalParameter.Instance.Model3BestScore,
			GlobalParameter.Instance.Model3MaxNum, "Model3Score", "Model3BestScore", "Model3MaxNum");

		pressfreashBtn = true;
		PlayingBg.GetComponent<BoxCollider2D> ().enabled = true;
		GlobalParameter.Instance.CanPress3 = true;

		// The refresh is charged only after it finishes, with 1 taken from both the total stock
		// and the per-game allowance. str2 is then refreshed so the next PressFreash passes the
		// new count.
		GlobalParameter.Instance.TotalFreashprop = PlayerPrefs.GetInt ("TotalFreash") - 1;
		GlobalParameter.Instance.PropFreashOfModel3 = PlayerPrefs.GetInt ("Model3FreashCount") - 1;

		PlayerPrefs.SetInt ("TotalFreash", GlobalParameter.Instance.TotalFreashprop);
		PlayerPrefs.SetInt ("Model3FreashCount",GlobalParameter.Instance.PropFreashOfModel3);

		str2 = PlayerPrefs.GetInt ("Model3FreashCount").ToString ();
		RefreashNumTxt.text = PlayerPrefs.GetInt ("TotalFreash").ToString ();
	}

	int RandomAssing() {
		// Range gives 0 to 9999. Values from 0 to 6666 ask ScriptHelper.returnValue to choose
		// using the board and the arguments 1 and 2, and values from 6667 upward return 3. For
		// example, rand 7000 gives 3.
		int rand=UnityEngine.Random.Range(0,10000);
		if (rand >= 0 && rand <= 3333) {
			return ScriptHelper.returnValue(Column3.Instance.ChessArray,1,2);
		}else if(rand >= 3334 && rand <= 6666){
			return ScriptHelper.returnValue(Column3.Instance.ChessArray,1,2);
		} else {
			return 3;
		}
	} 

	//消除数字动效
	internal void PlayAnimation() {
		// Picks the feedback tier by combo size: 192 to 383 gives "good", 384 to 767 gives "cool"
		// with the "nice" sound, and anything else gives "wonderful". Update only calls this for
		// 192 and above, so for example 400 lands in the second tier.
		if (AddMaxNum >= 192 && AddMaxNum < 384) {
			// The clip is only swapped while the effect's AudioSource is enabled, which is the
			// case when sound is on.
			if (AddEffect.GetComponentInChildren<AudioSource> ().enabled) {
				AddEffect.GetComponentInChildren<AudioSource> ().clip = Resources.Load<AudioClip> ("Audio/good");
			}
			AddEffect.SetActive (true);
			AddEffect.GetComponentInChildren<Image>().sprite = Resources.Load<Sprite> ("Sprites/English/good");
			AddMaxNum = 0;
			// After 0.7 seconds DestroyComponent removes the Animator. AddComponent then adds a
			// new one with controller 0.1 seconds later and hides AddEffect, so the animation
			// starts from the beginning the next time the effect is shown.
			Invoke("DestroyComponent",0.7f);
		}
		else if (AddMaxNum >= 384 && AddMaxNum < 768) {
			if (AddEffect.GetComponentInChildren<AudioSource> ().enabled) {
				AddEffect.GetComponentInChildren<AudioSource> ().clip = Resources.Load<AudioClip> ("Audio/nice");
			}
			AddEffect.SetActive (true);
			AddEffect.GetComponentInChildren<Image>().sprite = Resources.Load<Sprite> ("Sprites/English/cool");
			AddMaxNum = 0;
			Invoke("DestroyComponent",0.7f);
		}
		else {
			if (AddEffect.GetComponentInChildren<AudioSource> ().enabled) {
				AddEffect.GetComponentInChildren<AudioSource> ().clip = Resources.Load<AudioClip> ("Audio/excellent");
			}
			AddEffect.SetActive (true);
			AddEffect.GetComponentInChildren<Image>().sprite = Resources.Load<Sprite> ("Sprites/English/wonderful");
			AddMaxNum = 0;
			Invoke("DestroyComponent",0.7f);
		}
	}

	void DestroyComponent() {
		Destroy(AddEffect.GetComponentInChildren<Animator> ());
		Invoke ("AddComponent", 0.1f);
	}

	void AddComponent() {
		AddEffect.transform.GetChild (0).gameObject.AddComponent<Animator> ();
		AddEffect.GetComponentInChildren<Animator> ().runtimeAnimatorController = controller;
		AddEffect.SetActive (false);
	}

	//视频观看成功回调
	void ADshowToGetProp() {
		// Reward for a finished video: 2 of the tool chosen by checkbuy are added to both
		// GlobalParameter and PlayerPrefs, and the time is recorded, which starts the 300-second
		// cooldown in Update.
		FreePanel.SetActive (false);
		EnableBoard (PlayingBg,GameRoot);
		if (checkbuy == 2) {
			GlobalParameter.Instance.TotalFreashprop =  2+ GlobalParameter.Instance.TotalFreashprop;
			PlayerPrefs.SetInt ("TotalFreash", GlobalParameter.Instance.TotalFreashprop);
			RefreashNumTxt.text = GlobalParameter.Instance.TotalFreashprop.ToString ();

			FreePanel.transform.GetChild (2).transform.GetChild (2).gameObject.SetActive (true);
			FreePanel.transform.GetChild (2).transform.GetChild (3).gameObject.SetActive (false);
		} else if (checkbuy == 3) {
			GlobalParameter.Instance.TotalPutProp = 2+GlobalParameter.Instance.TotalPutProp;
			PlayerPrefs.SetInt ("TotalPut", GlobalParameter.Instance.TotalPutProp);
			putoffNumTxt.text = GlobalParameter.Instance.TotalPutProp.ToString ();

			FreePanel.transform.GetChild (2).transform.GetChild (2).gameObject.SetActive (true);
			FreePanel.transform.GetChild (2).transform.GetChild (3).gameObject.SetActive (false);
		}

		GlobalParameter.Instance.PressTimeForFreash = ScriptHelper.GetSecFrom2017();
		PlayerPrefs.SetInt ("VideoTimeAboutFreash", GlobalParameter.Instance.PressTimeForFreash);
	}

	//视频观看未成功回调
	void ADnotshowToGetProp() {
		FreePanel.SetActive (false);
		EnableBoard (PlayingBg,GameRoot);
		// Chooses the counter by comparing the panel icon with UIArr entry 10, the same index
		// PressPutoff passes, and not by checkbuy.
		if (ToolOnFreePanel2.GetComponent<Image> ().sprite == ResourcesManager.GetImageByFileName (UIArr, 10)) {
			PlayerPrefs.SetInt ("TotalPut", GlobalParameter.Instance.TotalPutProp);
			putoffNumTxt.text = GlobalParameter.Instance.TotalPutProp.ToString ();

			FreePanel.transform.GetChild (2).transform.GetChild (2).gameObject.SetActive (true);
			FreePanel.transform.GetChild (2).transform.GetChild (3).gameObject.SetActive (false);
		} else {
			PlayerPrefs.SetInt ("TotalFreash", GlobalParameter.Instance.TotalFreashprop);
			RefreashNumTxt.text = GlobalParameter.Instance.TotalFreashprop.ToString ();

			FreePanel.transform.GetChild (2).transform.GetChild (2).gameObject.SetActive (true);
			FreePanel.transform.GetChild (2).transform.GetChild (3).gameObject.SetActive (false);
		}
	} 

	public void BuyPropOfput() {
		FreePanel.SetActive (false);
		EnableBoard (PlayingBg,GameRoot);
		// A purchase adds 9 to the total stock of the tool, not to the per-game allowance.
		GlobalParameter.Instance.TotalPutProp =9+ GlobalParameter.Instance.TotalPutProp;
		PlayerPrefs.SetInt ("TotalPut", GlobalParameter.Instance.TotalPutProp);
		putoffNumTxt.text = GlobalParameter.Instance.TotalPutProp.ToString ();
	}

	public void BuyPropOfRefreash() {
		FreePanel.SetActive (false);
		EnableBoard (PlayingBg,GameRoot);
		GlobalParameter.Instance.TotalFreashprop = 9+GlobalParameter.Instance.TotalFreashprop;
		PlayerPrefs.SetInt ("TotalFreash", GlobalParameter.Instance.TotalFreashprop);
		RefreashNumTxt.text = GlobalParameter.Instance.TotalFreashprop.ToString ();
	}

	public void StartModeSound() {
		// Sound is on only when the button shows the exact sprite loaded from
		// Sprites/icon/soundon, and the board's AudioSource follows that.
		if (Soundbtn.GetComponent<Image> ().sprite == Resources.Load<Sprite> ("Sprites/icon/soundon")) {
			PlayingBg.GetComponent<AudioSource> ().enabled = true;
		} else {
			PlayingBg.GetComponent<AudioSource> ().enabled = false;
		}
	}
}

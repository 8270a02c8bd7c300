/*
 * Runs the 5x5 number-merge board: a tap raises a tile by one, Scan flood-fills equal neighbours,
 * and a group of three or more collapses ring by ring into one target tile that gains one, while a
 * tap that forms no group costs a health point. Tiles are GameObjects in
 * Column1.Instance.ChessArray, addressed as column*5+row, and removed tiles are only deactivated;
 * MoveChess then pulls the tiles above down and AddChess drops random 1–5 tiles into the gaps that
 * remain. Update closes the loop: once m_move is set and every cell is active again, it calls
 * ScanPanelAuto, which resolves one more group per call. When a scan finds no group, ScanPanelAuto
 * saves the board, scores and health and re-enables input. A second path removes a chosen tile
 * with a fade, and Update finishes it when GlobalParameter.Instance.itweencallback is raised.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using publicScrpit;
using UnityEngine.UI;

public class CtrlManager1 : MonoBehaviour {
	/// <summary>
	/// Set in Awake to the most recently awakened instance.
	/// </summary>
	public static CtrlManager1 Instance;
	/// <summary>
	/// Board index of the tile pressed in PressDown, or -1 when the press hit no tile; PressUP and
	/// ScanPanelOnPress read it.
	/// </summary>
	int m_selectChessIndex;
	/// <summary>
	/// Set by CheckAnimationLine when a merge starts. Update clears it and schedules ScanPanelAuto
	/// once CheckAllChessActivite reports every cell active again, which is how cascades chain.
	/// </summary>
	internal bool m_move;
	/// <summary>
	/// Most recent temporary copy made by MoveChess or MoveChessWithPut; each move overwrites it,
	/// and each copy is removed by its own delayed Destroy.
	/// </summary>
	GameObject m_cloneChess;
	/// <summary>
	/// Working lists for Scan: the save list gathers the matched group and the scan list records
	/// visited cells, and callers clear both between scans.
	/// </summary>
	List<GameObject> m_gameSaveList;
	List<GameObject> m_gameScanList;
	int count;
	/// <summary>
	/// Tile pressed in PressDown, which shrinks it there; PressUP restores and increments it, and
	/// the removal path sets it to the prefab.
	/// </summary>
	GameObject firstChess;

	//putoff parameter.
	int selectputoffChessindex;
	/// <summary>
	/// Tile sprites loaded in Awake; AssignChessBg and MoveNewChess pick from them by tile value
	/// through ResourcesManager.GetImageByFileName.
	/// </summary>
	internal Sprite[]  ChessBG;
	/// <summary>
	/// Board index of the merge target, set by DelayAddOne when the target gains one. MoveChess
	/// watches for that tile falling, and Update clears particles on this cell.
	/// </summary>
	int TargetIndex;
	/// <summary>
	/// CheckTargetIndex and checkones are raised together in MoveChess when the merge target falls;
	/// Update then turns off both particles on the TargetIndex cell once and lowers checkones.
	/// </summary>
	bool CheckTargetIndex;
	/// <summary>
	/// Raised when a removal finishes in Update so that the next group ScanPanelAuto resolves adds
	/// no health; ScanPanelAuto lowers it again.
	/// </summary>
	internal bool checkHealth;
	bool checkones;
	/// <summary>
	/// Remaining lives, 5 at start; each tap that forms no group costs one while above zero, and
	/// each group ScanPanelAuto resolves gives one back, up to 5.
	/// </summary>
	internal int health=5;

	/// <summary>
	/// Creates the shared scan lists and loads every sprite of the ChessAtlas resource before any
	/// press or Update can use them.
	/// </summary>
	void Awake(){
		Instance = this;
		m_gameSaveList = new List<GameObject>();
		m_gameScanList = new List<GameObject>();
		ChessBG=Resources.LoadAll<Sprite>("Sprites/MyAtlas/ChessAtlas");
	}

	void Update(){
		//when was dead, and stay, continue game. 
		#region Load the model when was dead.
			if(PlayerPrefs.GetInt("SaveModel1Panel")==1&&PlayerPrefs.GetInt("ToggleModel1")==1&&PlayerPrefs.GetInt("Death1")==0&&Column1.Instance.ChessArray!=null&&Column1.Instance.ChessArray.Length==25){
				// Runs only when the saved-panel and toggle flags are 1, Death1 is 0 and the board
				// has its 25 cells. ToggleModel1 is set to 0 below, so the restore happens once
				// rather than every frame. The board, scores and health come back from panel1.json
				// and PlayerPrefs.
				Saving.LoadingPanel1or2("panel1.json",Column1.Instance.ChessArray,ChessBG);
				ScriptHelper.LoadingMap(NewUIManager1.Instance.scoreTxt,NewUIManager1.Instance.BestScoreTxt,"Model1Score","Model1BestScore");
				health=PlayerPrefs.GetInt("Model1Health");
				ScriptHelper.HealImgShow(health,NewUIManager1.Instance.Health);
				int time=PlayerPrefs.GetInt("LerpTime");
				GlobalParameter.Instance.ToggleModel1 =0;
				PlayerPrefs.SetInt("ToggleModel1", GlobalParameter.Instance.ToggleModel1);
				// With health left, a scan shortly afterwards resolves any group already present
				// on the restored board.
				if(health>0){
					Invoke("ScanPanelAuto",0.5f);
				}
				if(health==0 && PlayerPrefs.GetInt("StayRevive")==1){
					// Restored with no health and a revive pending: the board stops taking
					// presses, the watch panel opens, and CountDown lowers its counter once a
					// second until it is cancelled below.
					transform.GetComponent<BoxCollider2D>().enabled=false;
					NewUIManager1.Instance.WatchPanel.SetActive(true);
					InvokeRepeating("CountDown", 1, 1);
					GlobalParameter.Instance.end=1;
					PlayerPrefs.SetInt("End", GlobalParameter.Instance.end);
				}
			}
		#endregion

		//when the chesses are fulling after moving, check scoreline to operate.
		if(m_move&&CheckAllChessActivite()){
			// Runs after a merge once MoveChess and AddChess have reactivated every cell. Clearing
			// m_move first keeps this from rescheduling every frame, and the delayed scan looks
			// for groups formed by the fall.
			m_move=false;
			Invoke("ScanPanelAuto",0.3f);
		}

		//when callback has be executed.
		if(GlobalParameter.Instance.itweencallback){
			// Finishes a tile removal after its fade. checkHealth keeps the follow-up scan from
			// granting health, the two removal counters in PlayerPrefs drop by one and are shown,
			// and health and watch counts are stored.
			checkHealth=true;
			NewUIManager1.Instance.CoverUI.gameObject.SetActive(false);
			NewUIManager1.Instance.PlusCamera.enabled=false;
			GlobalParameter.Instance.itweencallback=false;
			NewUIManager1.Instance.pressputoffBtn =false;
			GlobalParameter.Instance.TotalPutProp=PlayerPrefs.GetInt("TotalPut")-1;
			GlobalParameter.Instance.PropPutoffofModel1=PlayerPrefs.GetInt("Model1PutoffCount")-1;
			PlayerPrefs.SetInt("TotalPut", GlobalParameter.Instance.TotalPutProp);
			PlayerPrefs.SetInt("Model1PutoffCount", GlobalParameter.Instance.PropPutoffofModel1);
			NewUIManager1.Instance.putoffNumTxt.text =PlayerPrefs.GetInt("TotalPut").ToString();
			NewUIManager1.Instance.str3=PlayerPrefs.GetInt("Model1PutoffCount").ToString();
			GlobalParameter.Instance.Model1Health=health;
			PlayerPrefs.SetInt("Model1Health",GlobalParameter.Instance.Model1Health);
			PlayerPrefs.SetInt("Model1WatchCount", GlobalParameter.Instance.WatchCount);
			PlayerPrefs.SetInt("Model1WatchNum", GlobalParameter.Instance.WatchNum);
			// MoveChessWithPut leaves m_move unset, so this explicit delayed scan is what checks
			// the refilled board.
			StartCoroutine(MoveChessWithPut(0));
			Invoke("ScanPanelAuto",0.6f);
		}

		//when the load operation was finish, cancel the invokerepeate method.
		if(PlayerPrefs.GetInt("StayRevive")==0 && health==5){
			// Checked every frame; the countdown stops once no revive is pending and health is
			// full again.
			CancelInvoke("CountDown");	
		}

		//after combo operation, Cancel the real full chess particle.
		if(CheckTargetIndex && checkones){
			// Runs once per fall of the merge target. The target's glow travels on MoveChess's
			// copy, so both particles on the cell it left are turned off here.
			checkones=false;
			Column1.Instance.ChessArray[TargetIndex].transform.GetChild(1).GetComponent<ParticleSystem>().gameObject.SetActive(false);
			Column1.Instance.ChessArray[TargetIndex].transform.GetChild(2).GetComponent<ParticleSystem>().gameObject.SetActive(false);
		}
	}

	//Obtain the column and row of one chess by fun.
	RowColumn ChessRowCol(int chessindex){
		// Maps a board index to column = index / 5 and row = index % 5 by search; for example, 13
		// gives column 2, row 3. An index outside 0..24, such as the -1 that Scan passes as
		// lastindex, returns the new RowColumn unchanged.
		RowColumn tempRowcol=new RowColumn();
		for(int i=0;i<5;i++){
			for(int j=0;j<5;j++){
				if(chessindex==i*5+j){
					tempRowcol.column=i;
					tempRowcol.row=j;
					return tempRowcol;
				}
			}
		}
		return tempRowcol;
	}

	//Obtain the index of one chess by fun.
	internal int CheckChessIndex(Vector3 clickPos){
		// Hit test against tile centres: a point counts as a tile when it lies within
		// chessLength*PrefabScale/6 of a centre on both x and y, the first match wins, and -1
		// means no tile. Callers also pass a tile's own position to get its index back, since its
		// centre is at distance zero.
		float clickX=clickPos.x;
		float clickY=clickPos.y;
		for(int i=0;i<Column1.Instance.ChessArray.Length;i++){
			Vector3 tilePos=Column1.Instance.ChessArray[i].transform.position;
			float tileX=tilePos.x;
			float tileY=tilePos.y;
			
			if(Mathf.Abs(clickX-tileX)<(GameManager1.Instance.chessLength*GameManager1.Instance.PrefabScale/6)&&
			   Mathf.Abs(clickY-tileY)<(GameManager1.Instance.chessLength*GameManager1.Instance.PrefabScale/6)){
				return i;
			}
		}
		return -1;
	}

	//Change the chess's num.
	internal void SetChessText(GameObject oriChess,string txt){
		// A tile's value lives only in this child GUIText and is parsed back with int.Parse
		// wherever it is needed.
		oriChess.GetComponentInChildren<GUIText>().text =txt;
	}

	//clone the same chess.
	GameObject CloneChess(GameObject clone){
		// Makes a visual copy of a tile at the tile's position, with the same sprite, value and
		// font size, so a move can be animated without moving the real cell; the caller destroys
		// the copy.
		GameObject cloneChess=Instantiate(GameManager1.Instance.Prefab, clone.transform.position, Quaternion.identity);
		cloneChess.transform.localScale=new Vector3(GameManager1.Instance.PrefabScale,GameManager1.Instance.PrefabScale,GameManager1.Instance.PrefabScale);
		cloneChess.GetComponent<SpriteRenderer>().sprite=clone.GetComponent<SpriteRenderer>().sprite;
		cloneChess.GetComponentInChildren<GUIText>().text=clone.GetComponentInChildren<GUIText>().text;
		cloneChess.GetComponentInChildren<GUIText>().fontSize=clone.GetComponentInChildren<GUIText>().fontSize;
		return cloneChess;
	}

	//when PC, down the mouse.
	void OnMouseDown(){
		// A press goes on only when exactly one touch is active.
		if(Input.touchCount==1){
			PressDown();
		}else{
			return;
		}
	}

	//when PC, up the mouse.
	void OnMouseUp(){
		// With any other touch count, the release still restores CanPress1 and the collider so
		// that input is not left locked by an earlier press.
		if(Input.touchCount==1){
			PressUP();
		}else{
			GlobalParameter.Instance.CanPress1=true;
			transform.GetComponent<BoxCollider2D>().enabled=true;
			return;
		}
	}

	//sorting the save chess on vertical direction.
	void SortList(List<GameObject> sortList){
		// Pairwise exchange sort that orders tiles by row, then by column, both ascending, turning
		// positions back into indices on each comparison. ScanPanelAuto relies on it to make the
		// group's first entry, which CheckAnimationLine uses as the merge target, the lowest-row
		// tile, with the lowest column on a tie.
		for(int j=0;j<sortList.Count;j++){
			for(int i=j+1;i<sortList.Count;i++){
				RowColumn earlierCell=ChessRowCol(CheckChessIndex(sortList[j].transform.position));
				RowColumn laterCell=ChessRowCol(CheckChessIndex(sortList[i].transform.position));
				if(laterCell.row<earlierCell.row){
					GameObject swapped=sortList[i];
					sortList[i]=sortList[j];
					sortList[j]=swapped;
				}else if(laterCell.row==earlierCell.row&&laterCell.column<earlierCell.column){
					GameObject swapped=sortList[i];
					sortList[i]=sortList[j];
					sortList[j]=swapped;
				}	
			}
		}
	}

	//Drag the chess to move operation.
	void ScanPanelOnPress(){
		// PressUP has already raised the tapped tile by one, so the group is found with its new
		// value. Scan puts the tapped tile first whenever it has any match, so it becomes the
		// merge target without sorting. The press highlight is dropped after 0.4 s either way.
		StartCoroutine(CancelSecondParticle(firstChess));
		Scan(m_selectChessIndex, -1, m_gameSaveList, m_gameScanList);
		if(m_gameSaveList.Count>=3){
			CheckAnimationLine(m_gameSaveList);
			if(NewUIManager1.Instance.EffectAudio.enabled){
				// A tap-made group always plays comboclip[0]; ScanPanelAuto uses the higher
				// entries for cascades.
				NewUIManager1.Instance.EffectAudio.clip=NewUIManager1.Instance.comboclip[0];
				NewUIManager1.Instance.EffectAudio.Play();
			}
		}else{
			if(NewUIManager1.Instance.EffectAudio.enabled){
				NewUIManager1.Instance.EffectAudio.clip=Resources.Load<AudioClip>("Audio/mode1click");
				NewUIManager1.Instance.EffectAudio.Play();
			}
			//when the click is invaild, this action will case a health lost operation.
			if(health>0){
				// Both health and healthLeft drop by one here. The icon at the new count turns
				// grey; at 3 or fewer the lower icons take the yellow tint and the rest grey, and
				// at 1 the single icon takes the orange tint. For example, health 2 becomes 1:
				// Health[1] turns grey, then Health[0] turns orange.
				int healthLeft=health-=1;
				NewUIManager1.Instance.Health[healthLeft].color=new Color(0.68f,0.75f,0.76f,1);
				if(healthLeft<=3){
					for(int tt=0;tt<healthLeft;tt++){
						NewUIManager1.Instance.Health[tt].color=new Color(0.81f,0.8f,0.46f,1);
					}
					for(int ff=healthLeft;ff<NewUIManager1.Instance.Health.Length;ff++){
						NewUIManager1.Instance.Health[ff].color=new Color(0.68f,0.75f,0.76f,1);
					}
				}
					
				if(healthLeft==1){
					for(int tt=0;tt<healthLeft;tt++){
						NewUIManager1.Instance.Health[tt].color=new Color(0.95f,0.62f,0.47f,1);
					}
					for(int ff=healthLeft;ff<NewUIManager1.Instance.Health.Length;ff++){
						NewUIManager1.Instance.Health[ff].color=new Color(0.68f,0.75f,0.76f,1);
					}
				}
				if(healthLeft==0){
					// Reaching zero stores health 0 and sets WatchCount to 1 in PlayerPrefs.
					GlobalParameter.Instance.Model1Health=health;
					PlayerPrefs.SetInt("Model1Health",GlobalParameter.Instance.Model1Health);
					GlobalParameter.Instance.WatchCount=1;//monitor the watch count value when dead.
					PlayerPrefs.SetInt("WatchCount", GlobalParameter.Instance.WatchCount);
				}	
			}
			// A tap that forms no group ends the move here, so input comes back and the board,
			// scores and health are saved at once; a tap that forms a group waits for
			// ScanPanelAuto to do this.
			GlobalParameter.Instance.CanPress1=true;
			transform.GetComponent<BoxCollider2D>().enabled=true;
			Saving.SavingPanel1or2(Column1.Instance.ChessArray,"panel1.json");
			ScriptHelper.SavingMap(Column1.Instance.ChessArray,NewUIManager1.Instance.scoreTxt,NewUIManager1.Instance.BestScoreTxt,GlobalParameter.Instance.Model1Score,GlobalParameter.Instance.Model1BestScore,GlobalParameter.Instance.Model1MaxNum
			                       ,"Model1Score","Model1BestScore","Model1MaxNum");
			GlobalParameter.Instance.Model1Health=health;
			PlayerPrefs.SetInt("Model1Health",GlobalParameter.Instance.Model1Health);
		}
		m_gameSaveList.Clear();
		m_gameScanList.Clear();
	}

	//operate when combo process over. Save the value to the file.
	public void ScanPanelAuto(){
		// Scans each cell column by column and resolves only the first group of three or more that
		// it meets; the merge sets m_move, so Update calls this method again after the fall. Only
		// a pass that finds no group reaches the end, which sets CheckCombo, re-enables input,
		// saves the board and scores, reports the best score and stores health.
		bool finish=false;
		for(int col=0;col<5;col++){
			// After a group is handled, this returns on the next column pass, or after the loop
			// when it was in the last column. That skips the save and input re-enable at the end
			// of the method until a later scan finds no group.
			if(finish){return;}
			for(int j=0;j<5;j++){
				int index=col*5+j;
				Scan(index,-1,m_gameSaveList,m_gameScanList);
				if(m_gameSaveList.Count>=3){
					// Each resolved group raises the combo count, and counts of 9 or more reuse
					// comboclip[8], so the array needs at least nine clips.
					NewUIManager1.Instance.combo++;
					int k=NewUIManager1.Instance.combo;
					if(NewUIManager1.Instance.EffectAudio.enabled){
						if(k>=9){
							NewUIManager1.Instance.EffectAudio.clip=NewUIManager1.Instance.comboclip[8];
							NewUIManager1.Instance.EffectAudio.Play();
						}else{
							NewUIManager1.Instance.EffectAudio.clip=NewUIManager1.Instance.comboclip[k];
							NewUIManager1.Instance.EffectAudio.Play();
						}
					}
					SortList(m_gameSaveList);
					CheckAnimationLine(m_gameSaveList);
					finish=true;

					//when combo, add the health.
					if(health<5 && health>-1&&!checkHealth){
						// Health rises by one only while it is between 0 and 4 and no removal has
						// just finished; otherwise checkHealth is cleared, so only one group after
						// a removal goes without the bonus. Icons then take the yellow tint from 2
						// and the green tint from 4; for example, health 4 turns Health[0..3]
						// green.
						health+=1;
						if(health>=2){
							for(int tt=0;tt<health;tt++){
								NewUIManager1.Instance.Health[tt].color=new Color(0.81f,0.8f,0.46f,1);
							}
						}
						if(health>=4){
							for(int tt=0;tt<health;tt++){
								NewUIManager1.Instance.Health[tt].color=new Color(0.55f,0.78f,0.29f,1);
							}
						}
					}else{
						checkHealth=false;
					}
					break;
				}
				// The lists are cleared after each start cell that formed no group, so the next
				// cell scans from scratch.
				m_gameSaveList.Clear();
				m_gameScanList.Clear();
			}
		}
		if(finish){return;}
		//save the data to the file.
		NewUIManager1.Instance.CheckCombo=true;
		GlobalParameter.Instance.CanPress1=true;
		transform.GetComponent<BoxCollider2D>().enabled=true;
		Saving.SavingPanel1or2(Column1.Instance.ChessArray,"panel1.json");
		ScriptHelper.SavingMap(Column1.Instance.ChessArray,NewUIManager1.Instance.scoreTxt,NewUIManager1.Instance.BestScoreTxt,GlobalParameter.Instance.Model1Score,GlobalParameter.Instance.Model1BestScore,GlobalParameter.Instance.Model1MaxNum
		                       ,"Model1Score","Model1BestScore","Model1MaxNum");
		// The stored best score is reported only once the board has settled with no group left.
		Leaderboard.instance.ReportScore(PlayerPrefs.GetInt("Model1BestScore"),"LEADERBOARD_ID_PLACEHOLDER");
		GlobalParameter.Instance.Model1Health=health;
		PlayerPrefs.SetInt("Model1Health",GlobalParameter.Instance.Model1Health);
	}

	//sorting the chess before combo triggers.
	internal void Scan(int thisindex,int lastindex,List<GameObject> arr,List<GameObject> scanarr){
		// Depth-first flood fill over equal values. thisindex is the cell to visit and lastindex
		// the cell it was reached from (-1 at the start), and that direction is skipped. scanarr
		// marks visited cells so each is entered once, and arr collects the group. A cell joins
		// arr before the method recurses into a matching neighbour, and neighbours are tried at
		// row+1, row-1, column-1, then column+1.
		RowColumn thisRowcol=ChessRowCol(thisindex);
		RowColumn lastRowcol=ChessRowCol(lastindex);
		int row=thisRowcol.row;
		int column=thisRowcol.column;
		int lastrow=lastRowcol.row;
		int lastcolumn=lastRowcol.column;
		bool needCancel=false;
		if(row==-1&&column==-1){
			return;
		}
		if(scanarr.IndexOf(Column1.Instance.ChessArray[column*5+row])==-1){
			scanarr.Add(Column1.Instance.ChessArray[column*5+row]);
		}else{
			return;
		}
		if(row<4){
			if(lastrow!=row+1||lastcolumn!=column){
				if(Column1.Instance.ChessArray[column*5+row+1]!=null &&
				   Column1.Instance.ChessArray[column*5+row+1].GetComponentInChildren<GUIText>().text==Column1.Instance.ChessArray[column*5+row].GetComponentInChildren<GUIText>().text){
					if(arr.IndexOf(Column1.Instance.ChessArray[column*5+row])==-1){
						arr.Add(Column1.Instance.ChessArray[column*5+row]);
					}
					Scan(column*5+row+1,column*5+row,arr,scanarr);
					needCancel=true;
				}
			}
		}
		int aboveIndex=column*5+(row-1);
		// aboveIndex is 0 only at column 0, row 1, where row>0 already holds; there the extra
		// clause lets the step back into cell 0 run, and that call stops at the visited check.
		if((row>0&&((lastrow!=row-1||lastcolumn!=column)&&Column1.Instance.ChessArray[column*5+row-1]!=null))||aboveIndex==0){
			if(Column1.Instance.ChessArray[column*5+row-1].GetComponentInChildren<GUIText>().text==Column1.Instance.ChessArray[column*5+row].GetComponentInChildren<GUIText>().text){
				if(arr.IndexOf(Column1.Instance.ChessArray[column*5+row])==-1){
					arr.Add(Column1.Instance.ChessArray[column*5+row]);
				}
				Scan(column*5+row-1,column*5+row,arr,scanarr);
				needCancel=true;
			}
		}
		int leftIndex=((column-1)*5+row);
		// leftIndex is 0 only at column 1, row 0, where column>0 already holds; as above, a step
		// back into cell 0 stops at the visited check.
		if((column>0&&((lastrow!=row||lastcolumn!=column-1)&&Column1.Instance.ChessArray[(column-1)*5+row]!=null))||leftIndex==0){
			if(Column1.Instance.ChessArray[(column-1)*5+row].GetComponentInChildren<GUIText>().text==Column1.Instance.ChessArray[column*5+row].GetComponentInChildren<GUIText>().text){
				if(arr.IndexOf(Column1.Instance.ChessArray[column*5+row])==-1){
					arr.Add(Column1.Instance.ChessArray[column*5+row]);
				}
				Scan((column-1)*5+row,column*5+row,arr,scanarr);
				needCancel=true;
			}
		}
		if(column<4){
			if(lastrow!=row||lastcolumn!=column+1){
				if(Column1.Instance.ChessArray[(column+1)*5+row]!=null &&
				   Column1.Instance.ChessArray[(column+1)*5+row].GetComponentInChildren<GUIText>().text==Column1.Instance.ChessArray[column*5+row].GetComponentInChildren<GUIText>().text){
					if(arr.IndexOf(Column1.Instance.ChessArray[column*5+row])==-1){
						arr.Add(Column1.Instance.ChessArray[column*5+row]);
					}
					Scan((column+1)*5+row,column*5+row,arr,scanarr);
					needCancel=true;
				}
			}
		}
		//resume list.
		if(!needCancel && lastrow!=-1 && lastcolumn!=-1){
			// A dead end joins the group only if it matches the cell it came from. For example, if
			// only tiles 7, 8 and 12 show 3, Scan(7,-1) adds 7 and visits 8, which has no further
			// match and joins here; back in 7, the column+1 match visits 12, which also joins
			// here, giving [7, 8, 12].
			if(Column1.Instance.ChessArray[lastcolumn*5+lastrow].GetComponentInChildren<GUIText>().text==Column1.Instance.ChessArray[column*5+row].GetComponentInChildren<GUIText>().text){
				if(arr.IndexOf(Column1.Instance.ChessArray[column*5+row])==-1){
					arr.Add(Column1.Instance.ChessArray[column*5+row]);
				}
			}
		}
	}

	//main method.
	void CheckAnimationLine(List<GameObject> moveList){
		// Merges a group into its first tile, which goes to oneList. CheckListSave then peels the
		// rest into rings by grid distance: twoList holds the tiles next to the target, threeList
		// those next to twoList, and so on up to nineList. The deepest non-empty ring slides one
		// step inward at once, each ring inside it follows 0.1 s later, and the target gains one
		// at the end.
		List<GameObject> oneList=new List<GameObject>();
		List<GameObject> twoList=new List<GameObject>();
		List<GameObject> threeList=new List<GameObject>();
		List<GameObject> fourList=new List<GameObject>();
		List<GameObject> fiveList=new List<GameObject>();
		List<GameObject> sixList=new List<GameObject>();
		List<GameObject> sevenList=new List<GameObject>();
		List<GameObject> eightList=new List<GameObject>();
		List<GameObject> nineList=new List<GameObject>();
		oneList.Add(moveList[0]);
		moveList.Remove(moveList[0]);
		// Callers pass at least three tiles, so entries remain after the target is removed.
		// Scoring multiplies the group's shared value by its full size (the remaining count plus
		// the target); for example, four tiles of 5 add 20. The best-score text follows whenever
		// the score passes it.
		NewUIManager1.Instance.TimesScore=int.Parse(moveList[0].GetComponentInChildren<GUIText>().text)*(moveList.Count+1);
		int num=int.Parse(NewUIManager1.Instance.scoreTxt.text)+int.Parse(moveList[0].GetComponentInChildren<GUIText>().text)*(moveList.Count+1);
		NewUIManager1.Instance.scoreTxt.text=num.ToString();
		if(int.Parse(NewUIManager1.Instance.scoreTxt.text)>int.Parse(NewUIManager1.Instance.BestScoreTxt.text)){NewUIManager1.Instance.BestScoreTxt.text=NewUIManager1.Instance.scoreTxt.text;}
		GlobalParameter.Instance.fontsize = 58;
		ScriptHelper.LimitUIFontsize(NewUIManager1.Instance.scoreTxt,GlobalParameter.Instance.fontsize);
		// Each call reads only the ring built by the call before it, so the calls must keep this
		// order.
		CheckListSave(oneList,twoList,moveList);
		CheckListSave(twoList,threeList,moveList);
		CheckListSave(threeList,fourList,moveList);
		CheckListSave(fourList,fiveList,moveList);
		CheckListSave(fiveList,sixList,moveList);
		CheckListSave(sixList,sevenList,moveList);
		CheckListSave(sevenList,eightList,moveList);
		CheckListSave(eightList,nineList,moveList);
		// Only the outermost non-empty ring sets the timeline: with all nine rings in use, the
		// last slide starts at 0.7 s and the target grows at 0.8 s, when MoveChess also starts.
		if(nineList.Count!=0){
			foreach(GameObject item in nineList){
				FindPath(item,eightList);
			}
			foreach(GameObject item in eightList){
				StartCoroutine(DelayToInvoke(item,sevenList,0.1f));
			}
			foreach(GameObject item in sevenList){
				StartCoroutine(DelayToInvoke(item,sixList,0.2f));
			}
			foreach(GameObject item in sixList){
				StartCoroutine(DelayToInvoke(item,fiveList,0.3f));
			}
			foreach(GameObject item in fiveList){
				StartCoroutine(DelayToInvoke(item,fourList,0.4f));
			}
			foreach(GameObject item in fourList){
				StartCoroutine(DelayToInvoke(item,threeList,0.5f));
			}
			foreach(GameObject item in threeList){
				StartCoroutine(DelayToInvoke(item,twoList,0.6f));
			}
			foreach(GameObject item in twoList){
				StartCoroutine(DelayToInvoke(item,oneList,0.7f));
			}
			foreach(GameObject item in oneList){
				StartCoroutine(DelayAddOne(item,oneList,0.8f));
			}
			// DelayToClearList empties the same list objects that the pending DelayToInvoke calls
			// check through FindPath, so it must not fire before the last of them.
			StartCoroutine(DelayToClearList(oneList,twoList,threeList,fourList,fiveList,sixList,sevenList,eightList,nineList,0.8f));
			// m_move lets Update run the next scan only once every cell is active again.
			m_move=true;
			StartCoroutine(MoveChess(0.8f));
		}else if(eightList.Count!=0){
			foreach(GameObject item in eightList){
				FindPath(item,sevenList);
			}
			foreach(GameObject item in sevenList){
				StartCoroutine(DelayToInvoke(item,sixList,0.1f));
			}
			foreach(GameObject item in sixList){
				StartCoroutine(DelayToInvoke(item,fiveList,0.2f));
			}
			foreach(GameObject item in fiveList){
				StartCoroutine(DelayToInvoke(item,fourList,0.3f));
			}
			foreach(GameObject item in fourList){
				StartCoroutine(DelayToInvoke(item,threeList,0.4f));
			}
			foreach(GameObject item in threeList){
				StartCoroutine(DelayToInvoke(item,twoList,0.5f));
			}
			foreach(GameObject item in twoList){
				StartCoroutine(DelayToInvoke(item,oneList,0.6f));
			}
			foreach(GameObject item in oneList){
				StartCoroutine(DelayAddOne(item,oneList,0.7f));
			}
			StartCoroutine(DelayToClearList(oneList,twoList,threeList,fourList,fiveList,sixList,sevenList,eightList,nineList,0.7f));
			m_move=true;
			StartCoroutine(MoveChess(0.7f));
		}else if(sevenList.Count!=0){
			foreach(GameObject item in sevenList){
				FindPath(item,sixList);
			}
			foreach(GameObject item in sixList){
				StartCoroutine(DelayToInvoke(item,fiveList,0.1f));
			}
			foreach(GameObject item in fiveList){
				StartCoroutine(DelayToInvoke(item,fourList,0.2f));
			}
			foreach(GameObject item in fourList){
				StartCoroutine(DelayToInvoke(item,threeList,0.3f));
			}
			foreach(GameObject item in threeList){
				StartCoroutine(DelayToInvoke(item,twoList,0.4f));
			}
			foreach(GameObject item in twoList){
				StartCoroutine(DelayToInvoke(item,oneList,0.5f));
			}
			foreach(GameObject item in oneList){
				StartCoroutine(DelayAddOne(item,oneList,0.6f));
			}
			StartCoroutine(DelayToClearList(oneList,twoList,threeList,fourList,fiveList,sixList,sevenList,eightList,nineList,0.6f));
			m_move=true;
			StartCoroutine(MoveChess(0.6f));
		}else if(sixList.Count!=0){
			foreach(GameObject item in sixList){
				FindPath(item,fiveList);
			}
			foreach(GameObject item in fiveList){
				StartCoroutine(DelayToInvoke(item,fourList,0.1f));
			}
			foreach(GameObject item in fourList){
				StartCoroutine(DelayToInvoke(item,threeList,0.2f));
			}
			foreach(GameObject item in threeList){
				StartCoroutine(DelayToInvoke(item,twoList,0.3f));
			}
			foreach(GameObject item in twoList){
				StartCoroutine(DelayToInvoke(item,oneList,0.4f));
			}
			foreach(GameObject item in oneList){
				StartCoroutine(DelayAddOne(item,oneList,0.5f));
			}
			StartCoroutine(DelayToClearList(oneList,twoList,threeList,fourList,fiveList,sixList,sevenList,eightList,nineList,0.5f));
			m_move=true;
			StartCoroutine(MoveChess(0.5f));
		}else if(fiveList.Count!=0){
			foreach(GameObject item in fiveList){
				FindPath(item,fourList);
			}
			foreach(GameObject item in fourList){
				StartCoroutine(DelayToInvoke(item,threeList,0.1f));
			}
			foreach(GameObject item in threeList){
				StartCoroutine(DelayToInvoke(item,twoList,0.2f));
			}
			foreach(GameObject item in twoList){
				StartCoroutine(DelayToInvoke(item,oneList,0.3f));
			}
			foreach(GameObject item in oneList){
				StartCoroutine(DelayAddOne(item,oneList,0.4f));
			}
			StartCoroutine(DelayToClearList(oneList,twoList,threeList,fourList,fiveList,sixList,sevenList,eightList,nineList,0.4f));
			m_move=true;
			StartCoroutine(MoveChess(0.4f));
		}else if(fourList.Count!=0){
			foreach(GameObject item in fourList){
				FindPath(item,threeList);
			}
			foreach(GameObject item in threeList){
				StartCoroutine(DelayToInvoke(item,twoList,0.1f));
			}
			foreach(GameObject item in twoList){
				StartCoroutine(DelayToInvoke(item,oneList,0.2f));
			}
			foreach(GameObject item in oneList){
				StartCoroutine(DelayAddOne(item,oneList,0.3f));
			}
			StartCoroutine(DelayToClearList(oneList,twoList,threeList,fourList,fiveList,sixList,sevenList,eightList,nineList,0.4f));
			m_move=true;
			StartCoroutine(MoveChess(0.4f));
		}else if(threeList.Count!=0){
			foreach(GameObject item in threeList){
				FindPath(item,twoList);
			}
			foreach(GameObject item in twoList){
				StartCoroutine(DelayToInvoke(item,oneList,0.1f));
			}
			foreach(GameObject item in oneList){
				StartCoroutine(DelayAddOne(item,oneList,0.2f));
			}
			StartCoroutine(DelayToClearList(oneList,twoList,threeList,fourList,fiveList,sixList,sevenList,eightList,nineList,0.2f));
			m_move=true;
			StartCoroutine(MoveChess(0.2f));
		}else{
			// Only the target's direct neighbours remain: they slide in at once, and the target
			// grows after 0.1 s.
			foreach(GameObject item in twoList){
				FindPath(item,oneList);
			}
			foreach(GameObject item in oneList){
				StartCoroutine(DelayAddOne(item,oneList,0.1f));
			}
			StartCoroutine(DelayToClearList(oneList,twoList,threeList,fourList,fiveList,sixList,sevenList,eightList,nineList,0.1f));
			m_move=true;
			StartCoroutine(MoveChess(0.1f));
		}
	}

	//Find the path of the chess that need to be found.
	void FindPath(GameObject startscanObj,List<GameObject> steplist){
		// Slides one tile a step toward the merge target. The first neighbour found in steplist,
		// tried at row-1, column-1, column+1 and then row+1, receives a 0.1 s tween of a copy
		// while the real tile is hidden. A tile with no neighbour in steplist stays as it is, and
		// a hidden tile leaves a gap for MoveChess to fill.
		RowColumn tempRowcol=ChessRowCol(CheckChessIndex(startscanObj.transform.position));
		if(tempRowcol.row >0 && steplist.Contains(Column1.Instance.ChessArray[tempRowcol.column*5+tempRowcol.row-1])){
			GameObject cloneofthat=CloneChess(startscanObj);
			startscanObj.SetActive(false);
			LeanTween.move(cloneofthat,Column1.Instance.ChessArray[tempRowcol.column*5+tempRowcol.row-1].transform.position,0.1f).setOnComplete(()=>{
				Destroy(cloneofthat);
			});
		}else if(tempRowcol.column >0 && steplist.Contains(Column1.Instance.ChessArray[(tempRowcol.column-1)*5+tempRowcol.row])){
			GameObject cloneofthat=CloneChess(startscanObj);
			startscanObj.SetActive(false);
			LeanTween.move(cloneofthat,Column1.Instance.ChessArray[(tempRowcol.column-1)*5+tempRowcol.row].transform.position,0.1f).setOnComplete(()=>{
				Destroy(cloneofthat);
			});
		}else if(tempRowcol.column <4 && steplist.Contains(Column1.Instance.ChessArray[(tempRowcol.column+1)*5+tempRowcol.row])){
			GameObject cloneofthat=CloneChess(startscanObj);
			startscanObj.SetActive(false);
			LeanTween.move(cloneofthat,Column1.Instance.ChessArray[(tempRowcol.column+1)*5+tempRowcol.row].transform.position,0.1f).setOnComplete(()=>{
				Destroy(cloneofthat);
			});
		}else if(tempRowcol.row <4 && steplist.Contains(Column1.Instance.ChessArray[tempRowcol.column*5+tempRowcol.row+1])){
			GameObject cloneofthat=CloneChess(startscanObj);
			startscanObj.SetActive(false);
			LeanTween.move(cloneofthat,Column1.Instance.ChessArray[tempRowcol.column*5+tempRowcol.row+1].transform.position,0.1f).setOnComplete(()=>{
				Destroy(cloneofthat);
			});
		}
	}

	//move the chess when combo, find the first pos which can land the chess.
	IEnumerator MoveChess(float delaytime){
		// Gravity pass: each column is walked from row 4 down to row 0, and each inactive cell
		// takes the value of the nearest active cell with a lower row, which is then hidden. For
		// example, with row 3 empty, row 2 moves into row 3, the emptied row 2 pulls from row 1,
		// row 1 pulls from row 0, and row 0 is left for AddChess.
		yield return new WaitForSeconds(delaytime);
		//need operate chess.
		for(int i=0;i<5;i++){
			for(int j=4;j>-1;j--){
				//when was not activite, than find the activite chess on the column.
				if(!Column1.Instance.ChessArray[i*5+j].activeSelf){
					for(int k=j;k>-1;k--){
						if(Column1.Instance.ChessArray[i*5+k].activeSelf){
							//when the clone chess is had same index and not first clone.
							if(TargetIndex==CheckChessIndex(Column1.Instance.ChessArray[i*5+k].transform.position) &&!checkones){
								checkones=true;
								if(checkones){
									CheckTargetIndex=true;
									m_cloneChess=CloneChess(Column1.Instance.ChessArray[i*5+k]);
									Column1.Instance.ChessArray[i*5+k].SetActive(false);
									m_cloneChess.transform.GetChild(1).transform.GetComponent<ParticleSystem>().gameObject.SetActive(true);
									StartCoroutine(CancelParticle(m_cloneChess));
									if(!Column1.Instance.ChessArray[i*5+k].activeSelf){
										LeanTween.move(m_cloneChess,Column1.Instance.ChessArray[i*5+j].transform.position,0.1f);
									}
									Destroy(m_cloneChess,0.7f);
									StartCoroutine(callback(Column1.Instance.ChessArray[i*5+j]));
									// The receiving cell takes the copy's value at once but stays
									// inactive until callback fires, so later rows in this column
									// still see only the emptied source as a gap.
									SetChessText(Column1.Instance.ChessArray[i*5+j],m_cloneChess.GetComponentInChildren<GUIText>().text);
									AssignChessBg(Column1.Instance.ChessArray[i*5+j]);
									break;
								}
								CheckTargetIndex=false;
								//this is cancel the full chess when combo, avoid when the chess is not full, has a wrong cancel action.bug.
								Column1.Instance.ChessArray[TargetIndex].transform.GetChild(1).transform.GetComponent<ParticleSystem>().gameObject.SetActive(true);
								StartCoroutine(CancelParticle(Column1.Instance.ChessArray[TargetIndex]));
								m_cloneChess=CloneChess(Column1.Instance.ChessArray[i*5+k]);
								Column1.Instance.ChessArray[i*5+k].SetActive(false);
								if(!Column1.Instance.ChessArray[i*5+k].activeSelf){
									LeanTween.move(m_cloneChess,Column1.Instance.ChessArray[i*5+j].transform.position,0.1f);
								}
								Destroy(m_cloneChess,0.5f);
								StartCoroutine(callback(Column1.Instance.ChessArray[i*5+j]));
								SetChessText(Column1.Instance.ChessArray[i*5+j],m_cloneChess.GetComponentInChildren<GUIText>().text);
								AssignChessBg(Column1.Instance.ChessArray[i*5+j]);
								break;
								//normal move direct.
							}else if(Column1.Instance.ChessArray[i*5+k].activeSelf){
								m_cloneChess=CloneChess(Column1.Instance.ChessArray[i*5+k]);
								Column1.Instance.ChessArray[i*5+k].SetActive(false);
								if(!Column1.Instance.ChessArray[i*5+k].activeSelf){
									LeanTween.move(m_cloneChess,Column1.Instance.ChessArray[i*5+j].transform.position,0.1f);
								}
								Destroy(m_cloneChess,0.7f);
								StartCoroutine(callback(Column1.Instance.ChessArray[i*5+j]));
								SetChessText(Column1.Instance.ChessArray[i*5+j],m_cloneChess.GetComponentInChildren<GUIText>().text);
								AssignChessBg(Column1.Instance.ChessArray[i*5+j]);
								break;
							}
						}
					}
				}
			}
		}
		StartCoroutine(AddChess());
	}

	//move the chess when putoff, find the first pos which can land the chess.
	IEnumerator MoveChessWithPut(float delaytime){
		// Same gravity pass as MoveChess without the merge-target handling; Update runs it after a
		// tile removal.
		yield return new WaitForSeconds(delaytime);
		//need operate chess.
		for(int i=0;i<5;i++){
			for(int j=4;j>-1;j--){
				//when was not activite, than find the activite chess on the column.
				if(!Column1.Instance.ChessArray[i*5+j].activeSelf){
					for(int k=j;k>-1;k--){
						if(Column1.Instance.ChessArray[i*5+k].activeSelf){
							m_cloneChess=CloneChess(Column1.Instance.ChessArray[i*5+k]);
							Column1.Instance.ChessArray[i*5+k].SetActive(false);
							if(!Column1.Instance.ChessArray[i*5+k].activeSelf){
								LeanTween.move(m_cloneChess,Column1.Instance.ChessArray[i*5+j].transform.position,0.1f);
							}
							Destroy(m_cloneChess,0.7f);
							StartCoroutine(callback(Column1.Instance.ChessArray[i*5+j]));
							SetChessText(Column1.Instance.ChessArray[i*5+j],m_cloneChess.GetComponentInChildren<GUIText>().text);
							AssignChessBg(Column1.Instance.ChessArray[i*5+j]);
							break;
						}
					}
				}
			}
		}
		StartCoroutine(AddChess());
	}

	//add the chess to the pos.
	IEnumerator AddChess(){
		// After 0.15 s, each cell that is still inactive gets a new tile, dropped from the row 0
		// cell of its column (index column*5), with the column worked out from the cell's own
		// position.
		yield return new WaitForSeconds(0.15f);
		for(int i=0;i<Column1.Instance.ChessArray.Length;i++){
			if(!Column1.Instance.ChessArray[i].activeSelf){
				switch(ChessRowCol(CheckChessIndex(Column1.Instance.ChessArray[i].transform.position)).column){
					case 0:{
						StartCoroutine(MoveNewChess(Column1.Instance.ChessArray[0],Column1.Instance.ChessArray[i]));
						break;}
					case 1:{
						StartCoroutine(MoveNewChess(Column1.Instance.ChessArray[5],Column1.Instance.ChessArray[i]));
						break;}
					case 2:{
						StartCoroutine(MoveNewChess(Column1.Instance.ChessArray[10],Column1.Instance.ChessArray[i]));
						break;}
					case 3:{
						StartCoroutine(MoveNewChess(Column1.Instance.ChessArray[15],Column1.Instance.ChessArray[i]));
						break;}
					case 4:{
						StartCoroutine(MoveNewChess(Column1.Instance.ChessArray[20],Column1.Instance.ChessArray[i]));
						break;}
				}
			}
		}
	}

	//add new chess by this coroutine.
	IEnumerator MoveNewChess(GameObject obj,GameObject target){
		// Spawns a random 1–5 tile half a tile length above obj, tweens it onto target in 0.1 s
		// and destroys it at 0.2 s; target takes the same value at once and becomes active at 0.11
		// s through callback.
		yield return new WaitForSeconds(0.03f);
		GameObject createNewChess=Instantiate(GameManager1.Instance.Prefab, new Vector3(obj.transform.position.x, obj.transform.position.y+ (GameManager1.Instance.chessLength/2), obj.transform.position.z),Quaternion.identity);
		createNewChess.transform.localScale=new Vector3(GameManager1.Instance.PrefabScale,GameManager1.Instance.PrefabScale,GameManager1.Instance.PrefabScale);
		createNewChess.GetComponentInChildren<GUIText>().text=UnityEngine.Random.Range(1,6).ToString();
		createNewChess.GetComponent<SpriteRenderer>().sprite=ResourcesManager.GetImageByFileName(ChessBG,int.Parse(createNewChess.GetComponentInChildren<GUIText>().text));
		LeanTween.move(createNewChess, target.transform.position, 0.1f);
		Destroy(createNewChess,0.2f);
		StartCoroutine(callback(target));
		SetChessText(target,createNewChess.GetComponentInChildren<GUIText>().text);
		target.GetComponent<SpriteRenderer>().sprite=ResourcesManager.GetImageByFileName(ChessBG,int.Parse(target.GetComponentInChildren<GUIText>().text));
		if(count==25){
			Saving.SavingPanel1or2(Column1.Instance.ChessArray,"panel1.json");
			GlobalParameter.Instance.Model1Score=int.Parse(NewUIManager1.Instance.scoreTxt.text);
			PlayerPrefs.SetInt("Model1Score", GlobalParameter.Instance.Model1Score);
			GlobalParameter.Instance.Model1BestScore=int.Parse(NewUIManager1.Instance.BestScoreTxt.text);
			PlayerPrefs.SetInt("Model1BestScore",GlobalParameter.Instance.Model1BestScore);
			GlobalParameter.Instance.Model1Health=health;
			PlayerPrefs.SetInt("Model1Health",GlobalParameter.Instance.Model1Health);
		}
	}

	//delay to invoke function observition.
	IEnumerator DelayToInvoke(GameObject startobj,List<GameObject> list,float delaytime){
		yield return new WaitForSeconds(delaytime);
		FindPath(startobj,list);
	}

	//delay to add num to chess observition.
	IEnumerator DelayAddOne(GameObject addoneobj,List<GameObject> list,float delaytime){
		yield return new WaitForSeconds(delaytime);
		addoneobj.GetComponentInChildren<GUIText>().text=(int.Parse(addoneobj.GetComponentInChildren<GUIText>().text)+1).ToString();
		AssignChessBg(addoneobj);
		NewUIManager1.Instance.ShowText=true;
		NewUIManager1.Instance.showScoreTxt.transform.position=addoneobj.transform.position;
		TargetIndex=CheckChessIndex(addoneobj.transform.position);
		Column1.Instance.ChessArray[TargetIndex].transform.GetChild(1).transform.GetComponent<ParticleSystem>().gameObject.SetActive(true);
		StartCoroutine(CancelParticle(Column1.Instance.ChessArray[TargetIndex]));
	}

	//delay to clear list observition.
	IEnumerator DelayToClearList(List<GameObject> list1,List<GameObject> list2,List<GameObject> list3,List<GameObject> list4,List<GameObject> list5,List<GameObject> list6,List<GameObject> list7,List<GameObject> list8,List<GameObject> list9,float delaytime){
		yield return new WaitForSeconds(delaytime);
		list1.Clear();
		list2.Clear();
		list3.Clear();
		list4.Clear();
		list5.Clear();
		list6.Clear();
		list7.Clear();
		list8.Clear();
		list9.Clear();
	}

	//prevent chess again activite due to the same time repeate.
	IEnumerator callback(GameObject obj){
		// Reactivation waits 0.11 s, just past the 0.1 s tweens, so the real tile appears as its
		// moving copy arrives.
		yield return new WaitForSeconds(0.11f);
		obj.SetActive(true);
	}

	IEnumerator CancelParticle(GameObject obj){
		// Turns off the child 1 particle, the glow that DelayAddOne and MoveChess switch on.
		yield return new WaitForSeconds(0.5f);
		obj.transform.GetChild(1).transform.GetComponent<ParticleSystem>().gameObject.SetActive(false);
	}

	IEnumerator CancelSecondParticle(GameObject obj){
		// Turns off the child 2 particle, the highlight that PressDown switches on.
		yield return new WaitForSeconds(0.4f);
		obj.transform.GetChild(2).transform.GetComponent<ParticleSystem>().gameObject.SetActive(false);
	}

	//check all the chess is had been full.
	internal bool CheckAllChessActivite(){
		// Uses activeInHierarchy, so a cell also counts as empty while any of its parents is
		// inactive.
		for(int i=0;i<Column1.Instance.ChessArray.Length;i++){
			if(!Column1.Instance.ChessArray[i].activeInHierarchy){
				return false;
			}
		}
		return true;
	}
	
	//check the list is do not have same things between itself.
	void CheckListSave(List<GameObject> AlreadyfinshList,List<GameObject> NeedOprationList,List<GameObject> globalList){
		// Moves into NeedOprationList every tile of globalList that lies one grid step (Manhattan
		// distance 1) from a tile of AlreadyfinshList, then removes those tiles from globalList
		// after the search loop. For example, with the target at column 2, row 2, tiles at (2,1)
		// and (3,2) join the next ring, while (3,1) waits for the ring after.
		for(int i=0;i<AlreadyfinshList.Count;i++){
			RowColumn curerntIndexRow=ChessRowCol(CheckChessIndex(AlreadyfinshList[i].transform.position));
			for(int j=0;j<globalList.Count;j++){
				RowColumn globalIndexRow=ChessRowCol(CheckChessIndex(globalList[j].transform.position));
				int num=Mathf.Abs(curerntIndexRow.column-globalIndexRow.column)+Mathf.Abs(curerntIndexRow.row-globalIndexRow.row);
				if(num==1 && !NeedOprationList.Contains(globalList[j])){
					NeedOprationList.Add(globalList[j]);
				}
			}
		}
		for(int i=0;i<NeedOprationList.Count;i++){
			if(globalList.Contains(NeedOprationList[i])){
				globalList.Remove(NeedOprationList[i]);
			}
		}
	}

	//Change the bkground when the num is change.
	void AssignChessBg(GameObject item){
		// Picks the sprite from the value's last digit: digits 1–9 use their own sprite, and a
		// last digit of 0 uses sprite 10, so 12 shows sprite 2 and 20 shows sprite 10.
		int ii=int.Parse(item.GetComponentInChildren<GUIText>().text)%10;
		switch(ii){
			case 1:{item.GetComponent<SpriteRenderer>().sprite=ResourcesManager.GetImageByFileName(ChessBG,ii);break;}
			case 2:{item.GetComponent<SpriteRenderer>().sprite=ResourcesManager.GetImageByFileName(ChessBG,ii);break;}
			case 3:{item.GetComponent<SpriteRenderer>().sprite=ResourcesManager.GetImageByFileName(ChessBG,ii);break;}
			case 4:{item.GetComponent<SpriteRenderer>().sprite=ResourcesManager.GetImageByFileName(ChessBG,ii);break;}
			case 5:{item.GetComponent<SpriteRenderer>().sprite=ResourcesManager.GetImageByFileName(ChessBG,ii);break;}
			case 6:{item.GetComponent<SpriteRenderer>().sprite=ResourcesManager.GetImageByFileName(ChessBG,ii);break;}
			case 7:{item.GetComponent<SpriteRenderer>().sprite=ResourcesManager.GetImageByFileName(ChessBG,ii);break;}
			case 8:{item.GetComponent<SpriteRenderer>().sprite=ResourcesManager.GetImageByFileName(ChessBG,ii);break;}
			case 9:{item.GetComponent<SpriteRenderer>().sprite=ResourcesManager.GetImageByFileName(ChessBG,ii);break;}
			case 0:{item.GetComponent<SpriteRenderer>().sprite=ResourcesManager.GetImageByFileName(ChessBG,10);break;}
		}
	}

	//Countdown the value of the watch video times.
	internal void CountDown(){
		// Called once a second by InvokeRepeating from Update; the counter text must hold an
		// integer for the parse to succeed.
		NewUIManager1.Instance.WatchVideoCountTxt.text=(int.Parse(NewUIManager1.Instance.WatchVideoCountTxt.text)-1).ToString();
	}

	#region	Press Down And Press Up.

	/// <summary>
	/// In normal mode, records the touched tile, shows its child 2 highlight, shrinks it to 95% and
	/// blocks further presses until release. In removal mode, set through pressputoffBtn, it only
	/// records the touched index.
	/// </summary>
	void PressDown(){
		if(!NewUIManager1.Instance.pressputoffBtn){
			Vector3 chessPos=Camera.main.ScreenToWorldPoint(Input.mousePosition);
			m_selectChessIndex=CheckChessIndex(chessPos);
			if(m_selectChessIndex>-1){
				firstChess=Column1.Instance.ChessArray[m_selectChessIndex];
				firstChess.transform.GetChild(2).transform.GetComponent<ParticleSystem>().gameObject.SetActive(true);
				GlobalParameter.Instance.CanPress1=false;
				transform.GetComponent<BoxCollider2D>().enabled=false;
				firstChess.transform.localScale=firstChess.transform.localScale*0.95f;
			}else{
				m_selectChessIndex=-1;
			}
		}else{
			Vector3 chessPos=Camera.main.ScreenToWorldPoint(Input.mousePosition);
			selectputoffChessindex=CheckChessIndex(chessPos);
		}
	}

	/// <summary>
	/// In normal mode, restores the tile's scale, raises its value by one, updates its sprite and
	/// scans for a group. In removal mode, hides the chosen cell, lays a copy with Model1And2Chess
	/// over it and fades the copy to transparent in 0.2 s through iTween, naming Complete as the
	/// completion message. Update carries on once GlobalParameter.Instance.itweencallback is
	/// raised, and input stays blocked until a later scan finds no group.
	/// </summary>
	void PressUP(){
		if(!NewUIManager1.Instance.pressputoffBtn){
			if(m_selectChessIndex>-1){
				firstChess.transform.localScale=new Vector3(GameManager1.Instance.PrefabScale,GameManager1.Instance.PrefabScale,0);
				firstChess.GetComponentInChildren<GUIText>().text=(int.Parse(firstChess.GetComponentInChildren<GUIText>().text)+1).ToString();
				AssignChessBg(firstChess);
				ScanPanelOnPress();	
			}
		}else{
			if(selectputoffChessindex>-1){
				if(NewUIManager1.Instance.sourceAudio.enabled){NewUIManager1.Instance.sourceAudio.Play();}
				GlobalParameter.Instance.CanPress1=false;
				transform.GetComponent<BoxCollider2D>().enabled=false;
				firstChess=GameManager1.Instance.Prefab;
				GameObject tempObj=Instantiate(firstChess,Column1.Instance.ChessArray[selectputoffChessindex].transform.position,Quaternion.identity);
				tempObj.GetComponentInChildren<GUIText>().text=Column1.Instance.ChessArray[selectputoffChessindex].GetComponentInChildren<GUIText>().text;
				tempObj.GetComponentInChildren<GUIText>().fontSize=Column1.Instance.ChessArray[selectputoffChessindex].GetComponentInChildren<GUIText>().fontSize;
				AssignChessBg(tempObj);
				Column1.Instance.ChessArray[selectputoffChessindex].SetActive(false);
				tempObj.AddComponent<Model1And2Chess>();
				iTween.ColorTo(tempObj,iTween.Hash("time",0.2f
				                                   ,"color",new Color(1,1,1,0),
				                                   "onComplete","Complete",
				                                   "onCompleteparams",tempObj));
			}
		}
	}

	#endregion
}

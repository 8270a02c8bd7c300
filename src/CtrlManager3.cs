using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using publicScrpit;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CtrlManager3 : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake, so it points at the most recently awoken CtrlManager3.
    /// </summary>
    public static CtrlManager3 Instance;
    /// <summary>
    /// Screen-pixel position where the current press began; OnMouseDrag measures the swipe from it.
    /// </summary>
    internal Vector3 PressPosition;
    internal Vector3 DragPosition;
    internal Vector3 Offset;
    /// <summary>
    /// Raised by OprationMove whenever a tile slides or merges; Update consumes it to spawn exactly
    /// one tile and then clears it.
    /// </summary>
    internal bool IsChange;
    /// <summary>
    /// Armed on press and cleared after the first recognised direction, so one press gives at most
    /// one move however long the drag lasts.
    /// </summary>
    bool IsMove;
    bool IsOver;
    /// <summary>
    /// Cell chosen in discard mode by OnMouseDown; it is -1 when the tap hit no cell, and OnMouseUp
    /// checks for that before indexing.
    /// </summary>
    int selectputoffChessindex;
    /// <summary>
    /// Holds the value of the latest scoring merge; it is cleared by ChangeMap and again before
    /// each scoring merge adds its value, so it never holds more than one entry.
    /// </summary>
    List<int> ShowScoreList;
    /// <summary>
    /// Seconds to wait before SwapScene runs after game over; ShowAllScore sets it from the number
    /// of distinct tile values.
    /// </summary>
    internal int DelayToSwapTime;
    /// <summary>
    /// Tile background sprites; ChangeBGColor picks from it by the numbers in its switch.
    /// </summary>
    internal Sprite[] ChessBG;

    void Awake()
    {
        Instance = this;
        ShowScoreList = new List<int>();
        ChessBG = Resources.LoadAll<Sprite>("Sprites/MyAtlas/ChessAtlas");//Resource下一定要有这个ChessAtlas图集里面的每个Sprite的名字按次序都是1-18这个很重要。。
    }

    void Update()
    {
        // The restore runs only when SaveModel3Panel and ToggleModel3 are both 1 and the saved
        // game is not over (Death3 is 0); ToggleModel3 is written back as 0 below, so later frames
        // skip this block.
        if (PlayerPrefs.GetInt("SaveModel3Panel") == 1)
        {
          if (PlayerPrefs.GetInt("ToggleModel3") == 1)
          {
            if (PlayerPrefs.GetInt("Death3") == 0)
            {
                if (Column3.Instance.ChessArray != null)
                {
                    if (Column3.Instance.ChessArray.Length == 25)
                    {
                        // Fills the 25 cells from panel3.json and the score texts from the saved
                        // keys before anything here reads them.
                        Saving.LoadPanel3("panel3.json", Column3.Instance.ChessArray, ChessBG);
                        ScriptHelper.LoadingMap(NewUIManager3.Instance.scoreTxt, NewUIManager3.Instance.BestScoreTxt, "Model3Score", "Model3BestScore");
                        GlobalParameter.Instance.ToggleModel3 = 0;
                        PlayerPrefs.SetInt("ToggleModel3", GlobalParameter.Instance.ToggleModel3);
                        // Counts occupied cells into the shared ChessCount, which decides whether
                        // the discard and refresh buttons work; it is zeroed afterwards so the
                        // next count starts fresh. Example: 5 tiles leave both buttons disabled
                        // and 6 enable them.
                        foreach (GameObject item in Column3.Instance.ChessArray)
                        {
                            if (item.GetComponent<SpriteRenderer>().sprite != null)
                            {
                                GlobalParameter.Instance.ChessCount++;
                            }
                        }
                        if (GlobalParameter.Instance.ChessCount >= 6) //小于6禁用，大于等于可点击，
                        {
                            NewUIManager3.Instance.PutoffBtn.interactable = true;
							NewUIManager3.Instance.RefreashBtn.interactable = true;
                        }
                        else
                        {
                            NewUIManager3.Instance.PutoffBtn.interactable = false;
							NewUIManager3.Instance.RefreashBtn.interactable = false;
                        }
                        //直接加载的时候颜色等长度加载
                        for (int i = 0; i < Column3.Instance.ChessArray.Length; i++)
                        {
							// Only cells with a sprite are recoloured, because ChangeBGColor
							// rebuilds sprite and text colour from the value text, and empty cells
							// have none.
							if (Column3.Instance.ChessArray[i].GetComponent<SpriteRenderer>().sprite != null) {
								ChangeBGColor (Column3.Instance.ChessArray [i]);
							}
                        }
                        GlobalParameter.Instance.ChessCount = 0;
                    }
                }
            }
          }
        }

        // IsChange is raised by any slide or merge. The new tile spawns only then, so a swipe that
        // moves nothing adds no tile. The board takes input again once no cell is hidden by a move
        // or spawn, unless a game over, shuffle or discard holds CanPress3.
        if (IsChange)
        {
            ChangeMap();
            IsChange = false;
        }
        else if (GlobalParameter.Instance.CanPress3 && Array.TrueForAll(Column3.Instance.ChessArray, chess => chess.activeSelf))
        {
            transform.GetComponent<BoxCollider2D>().enabled = true;
        }

        // Finishes a discard once the shrink tween has raised itweencallback while discard mode is
        // on. It hides the discard camera and cover, resets both flags so it runs once, saves, and
        // spends one discard.
        if (GlobalParameter.Instance.itweencallback)
        {
            if (NewUIManager3.Instance.pressputoffBtn)
            {
                NewUIManager3.Instance.PlusCamera.enabled = false;
                NewUIManager3.Instance.CoverUI.gameObject.SetActive(false);
                GlobalParameter.Instance.itweencallback = false;
                NewUIManager3.Instance.pressputoffBtn = false;
                // ChessCount here holds whatever was counted before this point; it sets the
                // buttons the same way the restore does and is then zeroed.
                if (GlobalParameter.Instance.ChessCount >= 6)//小于6禁用，大于等于可点击，
                {
                    NewUIManager3.Instance.PutoffBtn.interactable = true;
					NewUIManager3.Instance.RefreashBtn.interactable = true;
                }
                else
                {
                    NewUIManager3.Instance.PutoffBtn.interactable = false;
					NewUIManager3.Instance.RefreashBtn.interactable = false;
                }
                GlobalParameter.Instance.ChessCount = 0;
                Saving.SavingPanel3(Column3.Instance.ChessArray, "panel3.json");
                //保存当前和最高分
                ScriptHelper.SavingMap(Column3.Instance.ChessArray, NewUIManager3.Instance.scoreTxt, NewUIManager3.Instance.BestScoreTxt, GlobalParameter.Instance.Model3Score, GlobalParameter.Instance.Model3BestScore, GlobalParameter.Instance.Model3MaxNum, "Model3Score", "Model3BestScore", "Model3MaxNum");
                Leaderboard.instance.ReportScore(PlayerPrefs.GetInt("Model3BestScore"), "YOUR_LEADERBOARD_ID");
                // One discard is taken from both the overall total and the mode-3 count: each is
                // read from PlayerPrefs, decremented and written back before the labels refresh.
                // Example: a TotalPut of 3 becomes 2.
                GlobalParameter.Instance.TotalPutProp = PlayerPrefs.GetInt("TotalPut") - 1;
                GlobalParameter.Instance.PropPutoffofModel3 = PlayerPrefs.GetInt("Model3PutoffCount") - 1;
                PlayerPrefs.SetInt("TotalPut", GlobalParameter.Instance.TotalPutProp);
                PlayerPrefs.SetInt("Model3PutoffCount", GlobalParameter.Instance.PropPutoffofModel3);
                NewUIManager3.Instance.putoffNumTxt.text = PlayerPrefs.GetInt("TotalPut").ToString();
                NewUIManager3.Instance.str3 = PlayerPrefs.GetInt("Model3PutoffCount").ToString();
                // Both gates reopen here so that the next swipe is accepted.
                GlobalParameter.Instance.CanPress3 = true;
                transform.GetComponent<BoxCollider2D>().enabled = true;
            }
        }
        // While SaveModel3Panel is 1, this runs every frame: it refits the font on occupied cells
        // and resets empty cells to font size 80 and scale 1.5, so a tile that lands there later
        // starts from those values.
        if (PlayerPrefs.GetInt("SaveModel3Panel") == 1)
        {
            if (Column3.Instance.ChessArray.Length == 25)
            {
                if (Column3.Instance.ChessArray != null)
                {
                    //在加载到有值的时候才会调整
                    for (int i = 0; i < Column3.Instance.ChessArray.Length; i++)
                    {
                        if (Column3.Instance.ChessArray[i].GetComponent<SpriteRenderer>().sprite != null)
                        {
                            ScriptHelper.ChangeFontsize(Column3.Instance.ChessArray[i]);
                            // LimitGUIFontsize receives the size that ChangeFontsize has just set
                            // on this cell.
                            int guiFontSize = Column3.Instance.ChessArray[i].GetComponentInChildren<GUIText>().fontSize;
                            ScriptHelper.LimitGUIFontsize(Column3.Instance.ChessArray[i], guiFontSize);
                        }
                        else
                        {
                            Column3.Instance.ChessArray[i].GetComponentInChildren<GUIText>().fontSize = 80;//限制其上限
                            Column3.Instance.ChessArray[i].transform.localScale = new Vector3(1.5f, 1.5f, 0);
                        }
                    }
                }
            }
        }
    }

    void OnMouseDown()
    {
        // Acts only when exactly one touch is down. In normal mode it records the start of a
        // swipe; in discard mode it converts the tap to world space and stores the cell it hit, or
        // -1.
        if (Input.touchCount == 1)
        {
            if (!NewUIManager3.Instance.pressputoffBtn)
            {
                PressPosition = Input.mousePosition;
                IsMove = true;
            }
            else
            {
                Vector3 clickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                selectputoffChessindex = CheckChessIndex(clickPos);
            }
        }
        else return;
    }

    void OnMouseDrag()
    {
        if (NewUIManager3.Instance.pressputoffBtn == false)
        {
            if (!IsMove) return;
            DragPosition = Input.mousePosition;
            // The swipe is the pixel drag from the press point; the larger axis wins and must
            // exceed 30 pixels. Example: a drag of (40, -10) gives Right; (20, 25) gives nothing
            // yet because 25 is under 30; an exact diagonal such as (35, 35) passes neither test.
            Vector3 swipe = DragPosition - PressPosition;
            float x = Mathf.Abs(swipe.x);
            float y = Mathf.Abs(swipe.y);
            MoveDirection? direction = null;
            if (x > y && x > 30)
            {
                direction = swipe.x > 0 ? MoveDirection.Right : MoveDirection.Left;
            }
            if (x < y && y > 30)
            {
                direction = swipe.y > 0 ? MoveDirection.Up : MoveDirection.Down;
            }
            if (direction != null)
            {
                // IsMove is cleared straight after, so the rest of this drag is ignored.
                MoveChess((MoveDirection)direction);
                IsMove = false;
            }
        }
    }

    void OnMouseUp()
    {
        //松开的时候移动停止
        if (NewUIManager3.Instance.pressputoffBtn)
        {
            //播放丢弃音效
            if (NewUIManager3.Instance.transform.GetComponentInParent<AudioSource>().enabled)
            {
                NewUIManager3.Instance.sourceaudio.clip = Resources.Load<AudioClip>("Audio/putoff");
                NewUIManager3.Instance.sourceaudio.Play();
            }
            if (selectputoffChessindex > -1)
            {
                if (Column3.Instance.ChessArray[selectputoffChessindex].GetComponent<SpriteRenderer>().sprite != null)
                {
                    // iTween scales the tile to zero over 0.5 s and then sends "Complete" to the
                    // tile itself with the cell index as its argument. Misses (-1) and empty cells
                    // are skipped.
                    Column3.Instance.ChessArray[selectputoffChessindex].AddComponent<Textfont>();
                    iTween.ScaleTo(Column3.Instance.ChessArray[selectputoffChessindex], iTween.Hash("time", 0.5f, "scale", Vector3.zero, "onComplete", "Complete", "onCompleteparams", selectputoffChessindex, "onCompleteTarget", Column3.Instance.ChessArray[selectputoffChessindex]));
                }
            }
        }
    }


    void MoveChess(MoveDirection direction)
    {
        // Input closes before any line slides; the show coroutines, the merge tween callback or
        // Update turn the collider back on.
        transform.GetComponent<BoxCollider2D>().enabled = false;
        switch (direction)
        {
            case MoveDirection.Up:
                MoveToUp();
                break;
            case MoveDirection.Down:
                MoveToDown();
                break;
            case MoveDirection.Left:
                MoveToLeft();
                break;
            case MoveDirection.Right:
                MoveToRight();
                break;
        }
    }

    void MoveToUp()
    {
        // The switch just calls MergeUp(i) for column i. Columns share no cells, so each call
        // reads and writes only its own five. Up and Left run from 0 to 4, while Down and Right
        // run from 4 to 0.
        for (int i = 0; i < 5; i++)
        {
            switch (i)
            {
                case 0:
                    MergeUp(0);
                    break;
                case 1:
                    MergeUp(1);
                    break;
                case 2:
                    MergeUp(2);
                    break;
                case 3:
                    MergeUp(3);
                    break;
                case 4:
                    MergeUp(4);
                    break;
            }
        }
    }

    /// <summary>
    /// Calls MergeDown for each column from 4 down to 0.
    /// </summary>
    void MoveToDown()
    {
        for (int i = 4; i >= 0; i--)
        {
            switch (i)
            {
                case 0:
                    MergeDown(0);
                    break;
                case 1:
                    MergeDown(1);
                    break;
                case 2:
                    MergeDown(2);
                    break;
                case 3:
                    MergeDown(3);
                    break;
                case 4:
                    MergeDown(4);
                    break;
            }
        }
    }

    void MoveToLeft()
    {
        for (int i = 0; i < 5; i++)
        {
            switch (i)
            {
                case 0:
                    MergeLeft(0);
                    break;
                case 1:
                    MergeLeft(1);
                    break;
                case 2:
                    MergeLeft(2);
                    break;
                case 3:
                    MergeLeft(3);
                    break;
                case 4:
                    MergeLeft(4);
                    break;
            }
        }
    }

    void MoveToRight()//目的角度,以moveRight为例，先处理最右边一列，然后依次往左移动
    {
        for (int i = 4; i >= 0; i--)
        {
            switch (i)
            {
                case 0:
                    MergeRight(0);
                    break;
                case 1:
                    MergeRight(1);
                    break;
                case 2:
                    MergeRight(2);
                    break;
                case 3:
                    MergeRight(3);
                    break;
                case 4:
                    MergeRight(4);
                    break;
            }
        }
    }

    /// <summary>
    /// Passes column col in slide order, with cell col*5 as the front that tiles slide toward.
    /// Example: MergeUp(2) passes cells 10, 11, 12, 13, 14.
    /// </summary>
    void MergeUp(int col)
    {
        GameObject[] oprationArray = new GameObject[5];
        Array.Clear(oprationArray, 0, oprationArray.Length);
        for (int i = 0; i < 5; i++)
        {
            oprationArray[i] = Column3.Instance.ChessArray[col * 5 + i];
        }
        OprationMove(oprationArray);
    }

    /// <summary>
    /// The same column reversed, so col*5+4 becomes the front. Example: MergeDown(2) passes cells
    /// 14, 13, 12, 11, 10.
    /// </summary>
    void MergeDown(int col)
    {
        GameObject[] oprationArray = new GameObject[5];
        Array.Clear(oprationArray, 0, oprationArray.Length);
        for (int i = 0; i < 5; i++)
        {
            oprationArray[4 - i] = Column3.Instance.ChessArray[col * 5 + i];
        }
        OprationMove(oprationArray);
    }

    /// <summary>
    /// Takes row row across the columns as i*5+row, with column 0 at the front. Example:
    /// MergeLeft(2) passes cells 2, 7, 12, 17, 22.
    /// </summary>
    void MergeLeft(int row)
    {
        GameObject[] oprationArray = new GameObject[5];
        Array.Clear(oprationArray, 0, oprationArray.Length);
        for (int i = 0; i < 5; i++)
        {
            oprationArray[i] = Column3.Instance.ChessArray[i * 5 + row];
        }
        OprationMove(oprationArray);
    }

    /// <summary>
    /// The row reversed, so column 4 is the front. Example: MergeRight(2) passes cells 22, 17, 12,
    /// 7, 2.
    /// </summary>
    void MergeRight(int row)
    {
        GameObject[] oprationArray = new GameObject[5];
        Array.Clear(oprationArray, 0, oprationArray.Length);
        for (int i = 0; i < 5; i++)
        {
            oprationArray[4 - i] = Column3.Instance.ChessArray[i * 5 + row];
        }
        OprationMove(oprationArray);
    }

    /// <summary>
    /// Slides the five cells toward array index 0. i is the next front slot, and mergeindex is the
    /// last cell already used up, so a tile merges at most once per swipe and a merged result is
    /// never read again. Trace [3,3,3,_,6]: cells 0 and 1 merge into 6 at slot 0, the third 3
    /// cannot join the 6 and moves to slot 1, and the 6 moves to slot 2, which gives [6,3,6,_,_].
    /// </summary>
    void OprationMove(GameObject[] oprationArray)
    {
        int i = 0;
        int mergeindex = -1;
        for (int m = 0; m < oprationArray.Length; m++)
        {
            if (m <= mergeindex) continue;//合并棋子的起始查找始终在这个上面
            // Later reads never hit a rewritten cell: writes go to slot i, which never passes m,
            // and the cleared partner n is skipped through mergeindex.
            if (oprationArray[m].GetComponent<SpriteRenderer>().sprite != null)
            {
                int point1 = int.Parse(oprationArray[m].GetComponentInChildren<GUIText>().text);//找到第一个棋子点数
                int foundNextTile = 0;//连续性
                for (int n = m + 1; n < oprationArray.Length; n++)
                {
                    if (oprationArray[n].GetComponent<SpriteRenderer>().sprite != null)//只需要对n进行空值判断
                    {
                        int point2 = int.Parse(oprationArray[n].GetComponentInChildren<GUIText>().text);
                        int canMerge = 0;//是否满足相遇相加条件
                        // Equal tiles combine only when they are not 1 or 2, and 1 combines only
                        // with 2. Examples: 1 with 1 and 2 with 2 stay apart, 1 with 2 makes 3,
                        // and 6 with 6 makes 12.
                        if (point1 == point2 && point1 != 1 && point1 != 2)
                        {
                            canMerge = 1;
                        }
                        else if (point1 != point2 && (point1 == 1 || point1 == 2) && (point2 == 1 || point2 == 2))
                        {
                            canMerge = 1;
                        }
                        if (canMerge == 1)
                        {
                            MoveWithAdd(oprationArray[m], oprationArray[n], oprationArray[i], point1, point2);
                            IsChange = true;
                            // The partner n is used up; the loop skips forward past it.
                            mergeindex = n;
                        }
                        else
                        {
                            // A tile that already sits in its slot is left alone, so a line that
                            // does not change never raises IsChange.
                            if (m != i)//如果不是自己的位置就改变,否则跳过
                            {
                                IsChange = true;
                                MoveWithNoAdd(oprationArray[m], oprationArray[i]);
                            }
                            mergeindex = m;
                        }
                        i++;
                        foundNextTile = 1;
                        break;
                    }
                }
                // m was the last tile in the line. It moves to the current slot, and i and
                // mergeindex reset; every cell after m is empty, so the reset has no further
                // effect.
                if (foundNextTile == 0)
                {
                    if (m != i)
                    {//如果不是自己的位置就改变
                        IsChange = true;
                        MoveWithNoAdd(oprationArray[m], oprationArray[i]);
                    }
                    i = 0;
                    mergeindex = -1;
                }
            }
            else continue;
        }
    }

    /// <summary>
    /// Moves one tile without merging. The value goes into the hidden target at once while a
    /// temporary copy flies there in 0.15 s; DelayShowWithNoAdd shows the target after 0.1 s and
    /// reopens input.
    /// </summary>
    void MoveWithNoAdd(GameObject startobj, GameObject targetobj)
    {
        if (NewUIManager3.Instance.Soundbtn.GetComponent<AudioSource>().enabled)
        {
            NewUIManager3.Instance.Soundbtn.GetComponent<AudioSource>().Play();
        }
        transform.GetComponent<BoxCollider2D>().enabled = false;
        //进行一次克隆
        GameObject clonestart = Instantiate(startobj, startobj.transform.position, Quaternion.identity);
        CloneChess(startobj, clonestart);
        ClearChess(startobj);
        targetobj.SetActive(false);
        //移动动画
        LeanTween.move(clonestart, targetobj.transform.position, 0.15f);
        Destroy(clonestart, 0.15f);
        // The target gets the value now, before the flight ends, so ChangeMap sees the final board
        // when it looks for empty cells. CloneChess also disables the target's Model3Chess.
        CloneChess(clonestart, targetobj);
        StartCoroutine(DelayShowWithNoAdd(targetobj));
    }

    /// <summary>
    /// Combines startobj1 and startobj2 into targetobj with the value chess1value + chess2value,
    /// then scores the result. Example: 12 and 12 give 24, and 1 and 2 give 3.
    /// </summary>
    void MoveWithAdd(GameObject startobj1, GameObject startobj2, GameObject targetobj, int chess1value, int chess2value)
    {
        if (NewUIManager3.Instance.Soundbtn.GetComponent<AudioSource>().enabled)
        {
            NewUIManager3.Instance.Soundbtn.GetComponent<AudioSource>().Play();
        }
        transform.GetComponent<BoxCollider2D>().enabled = false;
        // Equal positions mean the first tile already sits in the target slot. Only the second
        // tile flies in; the sum is written at once, and shown when that 0.15 s flight finishes.
        if (startobj1.transform.position == targetobj.transform.position)
        {
            GameObject clonestart2 = Instantiate(startobj2, startobj2.transform.position, Quaternion.identity);
            CloneChess(startobj2, clonestart2);
            ClearChess(startobj2);
            targetobj.SetActive(false);
            targetobj.GetComponentInChildren<GUIText>().text = (chess1value + chess2value).ToString();
            ScriptHelper.ChangeFontsize(targetobj);
            int guiFontSize = targetobj.GetComponentInChildren<GUIText>().fontSize;
            ScriptHelper.LimitGUIFontsize(targetobj, guiFontSize);
            ChangeBGColor(targetobj);
            // Only the second tile flies. When it arrives, the target reappears, the copy is
            // destroyed, and the target swells to 1.7 and snaps back to 1.5 before input reopens.
            LeanTween.move(clonestart2, targetobj.transform.position, 0.15f).setOnComplete(() =>
            {
                targetobj.SetActive(true);
                Destroy(clonestart2);
                LeanTween.scale(targetobj, new Vector3(1.7f, 1.7f, 1.7f), 0.1f).setOnComplete(() =>
                {
                    targetobj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    transform.GetComponent<BoxCollider2D>().enabled = true;
                });
            });
            if (transform.GetComponent<AudioSource>().enabled)
            {
                transform.GetComponent<AudioSource>().Play();
            }
        }
        else
        {
            // The first tile is not already in place, so both tiles are copied and fly to the
            // target while both sources are cleared. The sum goes into the hidden target right
            // away, and DelayShowWithAdd reveals it with a pop after 0.1 s.
            GameObject clonestart1 = Instantiate(startobj1, startobj1.transform.position, Quaternion.identity);
            GameObject clonestart2 = Instantiate(startobj2, startobj2.transform.position, Quaternion.identity);
            CloneChess(startobj1, clonestart1);
            CloneChess(startobj2, clonestart2);
            ClearChess(startobj1);
            ClearChess(startobj2);
            targetobj.SetActive(false);
            LeanTween.move(clonestart1, targetobj.transform.position, 0.15f).setOnComplete(() =>
            {
                Destroy(clonestart1);
            });
            LeanTween.move(clonestart2, targetobj.transform.position, 0.15f).setOnComplete(() =>
            {
                Destroy(clonestart2);
            });
            if (transform.GetComponent<AudioSource>().enabled)
            {
                transform.GetComponent<AudioSource>().Play();
            }
            //合并主要是颜色变化,点数相加
            targetobj.GetComponentInChildren<GUIText>().text = (chess1value + chess2value).ToString();
            ScriptHelper.ChangeFontsize(targetobj);
            int guiFontSize = targetobj.GetComponentInChildren<GUIText>().fontSize;
            ScriptHelper.LimitGUIFontsize(targetobj, guiFontSize);
            ChangeBGColor(targetobj);
            StartCoroutine(DelayShowWithAdd(targetobj));
        }

        // Reads the target's value, the sum written above. From 6 up, that value is added to the
        // score and a floating copy pops up. The 1+2 combine never reaches 6, so it never scores
        // here.
        if (int.Parse(targetobj.GetComponentInChildren<GUIText>().text) >= 6)
        {
            // Example: merging two 12s with a score text of 100 makes it 124 and shows a "24" that
            // drifts up one unit over 0.5 s and is destroyed 0.6 s later.
            ShowScoreList.Clear();
            ShowScoreList.Add(int.Parse(targetobj.GetComponentInChildren<GUIText>().text));
            NewUIManager3.Instance.scoreTxt.text = (int.Parse(targetobj.GetComponentInChildren<GUIText>().text) + int.Parse(NewUIManager3.Instance.scoreTxt.text)).ToString();
            //直接设置参数
            GlobalParameter.Instance.fontsize = 58;
            ScriptHelper.LimitUIFontsize(NewUIManager3.Instance.scoreTxt, GlobalParameter.Instance.fontsize);
            //弹出+分效果
            GameObject scoreTxt = Instantiate(NewUIManager3.Instance.ShowScoreTxt, targetobj.transform.position, Quaternion.identity);
            scoreTxt.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 0.6f);
            scoreTxt.GetComponentInChildren<GUIText>().text = targetobj.GetComponentInChildren<GUIText>().text;
            LeanTween.move(scoreTxt, new Vector3(scoreTxt.transform.position.x, scoreTxt.transform.position.y + 1, scoreTxt.transform.position.z), 0.5f);
            NewUIManager3.Instance.CheckScoreEffect = true;
            StartCoroutine(DestroyScore(scoreTxt));
        }
        // Raises NewUIManager3.Instance.AddMaxNum to the scored value whenever that value is
        // larger.
        if (ShowScoreList.Count != 0)
        {
            for (int i = 0; i < ShowScoreList.Count; i++)
            {
                if (ShowScoreList[i] > NewUIManager3.Instance.AddMaxNum)
                {
                    NewUIManager3.Instance.AddMaxNum = ShowScoreList[i];
                }
            }
        }
    }

    /// <summary>
    /// Copies the visible state (sprite, value text, font size and text colour) and disables the
    /// destination's Model3Chess component.
    /// </summary>
    void CloneChess(GameObject source, GameObject destination)
    {
        destination.GetComponent<SpriteRenderer>().sprite = source.GetComponent<SpriteRenderer>().sprite;
        destination.GetComponentInChildren<GUIText>().text = source.GetComponentInChildren<GUIText>().text;
        destination.GetComponentInChildren<GUIText>().fontSize = source.GetComponentInChildren<GUIText>().fontSize;
        destination.GetComponentInChildren<GUIText>().color = source.GetComponentInChildren<GUIText>().color;
        destination.GetComponent<Model3Chess>().enabled = false;
    }

    /// <summary>
    /// A null sprite is what marks a cell as empty everywhere in this class; the text is cleared
    /// with it.
    /// </summary>
    void ClearChess(GameObject obj)
    {
        obj.GetComponent<SpriteRenderer>().sprite = null;
        obj.GetComponentInChildren<GUIText>().text = null;
    }

    /// <summary>
    /// Sets sprite and text colour from the value text. 1 and 2 share atlas entry 11 and differ
    /// only by text colour; 3 through 1536 take entries 1 to 10 in doubling order, and from 3072 on
    /// the same ten repeat, so 3072 reuses entry 1. A value not listed leaves sprite and colour
    /// unchanged.
    /// </summary>
    public void ChangeBGColor(GameObject item)
    {
        switch (item.GetComponentInChildren<GUIText>().text)
        {
            case "1":
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 11);
                item.GetComponentInChildren<GUIText>().color = new Color(0.29f, 0.52f, 0.7f, 1);
                break;
            case "2":
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 11);
                item.GetComponentInChildren<GUIText>().color = new Color(0, 0, 0, 1);
                break;
            case "3":
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 1);
                item.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 1);
                break;
            case "6":
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 2);
                item.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 1);
                break;
            case "12":
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 3);
                item.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 1);
                break;
            case "24":
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 4);
                item.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 1);
                break;
            case "48":
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 5);
                item.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 1);
                break;
            case "96":
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 6);
                item.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 1);
                break;
            case "192":
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 7);
                item.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 1);
                break;
            case "384":
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 8);
                item.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 1);
                break;
            case "768":
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 9);
                item.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 1);
                break;
            case "1536":
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 10);
                item.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 1);
                break;
            case "3072":
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 1);
                item.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 1);
                break;
            case "6144":
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 2);
                item.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 1);
                break;
            case "12288":
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 3);
                item.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 1);
                break;
            case "24576":
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 4);
                item.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 1);
                break;
            case "49152":
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 5);
                item.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 1);
                break;
            case "98304":
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 6);
                item.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 1);
                break;
            case "196608":
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 7);
                item.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 1);
                break;
            case "393216":
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 8);
                item.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 1);
                break;
            case "786432":
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 9);
                item.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 1);
                break;
            case "1572864":
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 10);
                item.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 1);
                break;
            case "3145728":
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 1);
                item.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 1);
                break;
            case "6291456":
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 2);
                item.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 1);
                break;
            case "12582912":
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 3);
                item.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 1);
                break;
        }
    }

    /// <summary>
    /// Spawns the tile shown in NextNumTxt on a random empty cell. It needs at least one empty
    /// cell: with none, Random.Range(0, 0) returns 0 and emptyPositions[0] throws.
    /// </summary>
    void ChangeMap()
    {
        // Clears the scored value of the move that just finished.
        ShowScoreList.Clear();
        NewUIManager3.Instance.ShowEffecntCheck = true;
        List<Vector3> emptyPositions = new List<Vector3>();
        emptyPositions.Clear();
        //找到所有空白坐标
        for (int i = 0; i < Column3.Instance.ChessArray.Length; i++)
        {
            if (Column3.Instance.ChessArray[i].GetComponent<SpriteRenderer>().sprite == null)
            {
                emptyPositions.Add(Column3.Instance.ChessArray[i].transform.position);
            }
        }
        //随机取一个空白坐标
        int randomSlot = UnityEngine.Random.Range(0, emptyPositions.Count);
        //找到匹配的棋子,并实例化一个新物体用来克隆赋值和放大效果
        int chessindex = CheckChessIndex(emptyPositions[randomSlot]);
        GameObject Prefab = GameManager3.Instance.Prefab;
        // The real cell is hidden and gets its value text now, but its sprite stays null until
        // DelayScale colours it, so for 0.1 s it still counts as empty. Meanwhile the prefab clone
        // shows the coloured tile and is destroyed after 0.4 s.
        Column3.Instance.ChessArray[chessindex].SetActive(false);
        GameObject clone = Instantiate(Prefab, Column3.Instance.ChessArray[chessindex].transform.position, Quaternion.identity);
        clone.GetComponentInChildren<GUIText>().text = NewUIManager3.Instance.NextNumTxt.text;
        ChangeBGColor(clone);
        Column3.Instance.ChessArray[chessindex].GetComponentInChildren<GUIText>().text = NewUIManager3.Instance.NextNumTxt.text;
        ScriptHelper.ChangeFontsize(Column3.Instance.ChessArray[chessindex]);
        Destroy(clone, 0.4f);
        StartCoroutine(DelayScale(Column3.Instance.ChessArray[chessindex], clone));
    }

    /// <summary>
    /// Returns false while any cell is empty. On a full board it tests all 40 adjacent pairs with
    /// the same rule OprationMove uses and returns true only if no pair can combine.
    /// </summary>
    internal bool IsGameOver()
    {
        List<Vector3> emptyPositions = new List<Vector3>();
        //遍历得到所有为空白的坐标
        for (int i = 0; i < Column3.Instance.ChessArray.Length; i++)
        {
            if (Column3.Instance.ChessArray[i].GetComponent<SpriteRenderer>().sprite == null)
            {
                emptyPositions.Add(Column3.Instance.ChessArray[i].transform.position);
            }
        }
        if (emptyPositions.Count > 0) return false;

        //横比较
        for (int t1 = 0; t1 < 4; t1++)
        {
            for (int t2 = 0; t2 < 4; t2++)
            {
                int point1 = int.Parse(Column3.Instance.ChessArray[t1 * 5 + t2].GetComponentInChildren<GUIText>().text);
                int point2 = int.Parse(Column3.Instance.ChessArray[t1 * 5 + t2 + 1].GetComponentInChildren<GUIText>().text);
                if (point1 == point2 && point1 != 1 && point1 != 2)
                {
                    return false;
                }
                else if ((point1 != point2) && (point1 == 1 || point1 == 2) && (point2 == 1 || point2 == 2))
                {
                    return false;
                }
                int point3 = int.Parse(Column3.Instance.ChessArray[(t1 + 1) * 5 + t2].GetComponentInChildren<GUIText>().text);
                if (point1 == point3 && point1 != 1 && point1 != 2)
                {
                    return false;
                }
                else if ((point1 != point3) && (point1 == 1 || point1 == 2) && (point3 == 1 || point3 == 2))
                {
                    return false;
                }
            }
        }
        //纵比较
        for (int m1 = 0; m1 < 4; m1++)
        {
            int point1 = int.Parse(Column3.Instance.ChessArray[m1 * 5 + 4].GetComponentInChildren<GUIText>().text);
            int point2 = int.Parse(Column3.Instance.ChessArray[m1 * 5 + 9].GetComponentInChildren<GUIText>().text);
            if (point1 == point2 && point1 != 1 && point1 != 2)
            {
                return false;
            }
            else if ((point1 != point2) && (point1 == 1 || point1 == 2) && (point2 == 1 || point2 == 2))
            {
                return false;
            }
        }
        // Column 4 (cells 20 to 24): each cell is compared with the next row, which gives the last
        // 4 pairs.
        for (int l1 = 0; l1 < 4; l1++)
        {
            int point1 = int.Parse(Column3.Instance.ChessArray[20 + l1].GetComponentInChildren<GUIText>().text);
            int point2 = int.Parse(Column3.Instance.ChessArray[20 + l1 + 1].GetComponentInChildren<GUIText>().text);
            if (point1 == point2 && point1 != 1 && point1 != 2)
            {
                return false;
            }
            else if ((point1 != point2) && (point1 == 1 || point1 == 2) && (point2 == 1 || point2 == 2))
            {
                return false;
            }
        }
            return true;
    }

    internal void SwapScene()
    {
        // Invoked by name from DelayScale once DelayToSwapTime seconds have passed.
        SceneManager.LoadScene("End");
    }

    /// <summary>
    /// Returns the first cell whose centre lies closer than chessLength * PrefabScale / 6 to the
    /// point on both x and y, or -1 if none does; z is ignored. Example: if that product is 6, the
    /// point must be less than 1 unit from a centre on each axis.
    /// </summary>
    internal int CheckChessIndex(Vector3 clickPos)
    {
        float clickX = clickPos.x;
        float clickY = clickPos.y;
        for (int i = 0; i < Column3.Instance.ChessArray.Length; i++)
        {
            Vector3 Localpos = Column3.Instance.ChessArray[i].transform.position;
            float localX = Localpos.x;
            float localY = Localpos.y;
            if (Mathf.Abs(clickX - localX) < (GameManager3.Instance.chessLength * GameManager3.Instance.PrefabScale) / 6 && Mathf.Abs(clickY - localY) < (GameManager3.Instance.chessLength * GameManager3.Instance.PrefabScale) / 6)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Shows a slid tile 0.1 s after its move starts and reopens input.
    /// </summary>
    IEnumerator DelayShowWithNoAdd(GameObject obj)
    {
        yield return new WaitForSeconds(0.1f);
        obj.SetActive(true);
        if (obj.activeSelf)
        {
            transform.GetComponent<BoxCollider2D>().enabled = true;
        }
    }

    /// <summary>
    /// Shows a merged tile after 0.1 s, pops it from 1.3 times its scale over 0.3 s, and reopens
    /// input.
    /// </summary>
    IEnumerator DelayShowWithAdd(GameObject obj)
    {
        yield return new WaitForSeconds(0.1f);
        obj.SetActive(true);
        iTween.ScaleFrom(obj, obj.gameObject.transform.localScale * 1.3f, 0.3f);
        transform.GetComponent<BoxCollider2D>().enabled = true;
    }

    /// <summary>
    /// Finishes a spawn. After 0.1 s the cell takes the clone's value, gets its sprite and is
    /// shown; the board, scores and best score are saved and reported before the game-over test, so
    /// the final board is saved as well.
    /// </summary>
    IEnumerator DelayScale(GameObject obj, GameObject clone)
    {
        yield return new WaitForSeconds(0.1f);
        obj.GetComponentInChildren<GUIText>().text = clone.GetComponentInChildren<GUIText>().text;
        ScriptHelper.ChangeFontsize(obj);
        ChangeBGColor(obj);
        obj.SetActive(true);
        Saving.SavingPanel3(Column3.Instance.ChessArray, "panel3.json");
        ScriptHelper.SavingMap(Column3.Instance.ChessArray, NewUIManager3.Instance.scoreTxt, NewUIManager3.Instance.BestScoreTxt, GlobalParameter.Instance.Model3Score, GlobalParameter.Instance.Model3BestScore, GlobalParameter.Instance.Model3MaxNum, "Model3Score", "Model3BestScore", "Model3MaxNum");
        Leaderboard.instance.ReportScore(PlayerPrefs.GetInt("Model3BestScore"), "YOUR_LEADERBOARD_ID");
        NewUIManager3.Instance.CheckPanelChange = true;
        if (IsGameOver())
        {
            // The end-of-game marker is kept both in GlobalParameter and in PlayerPrefs.
            GlobalParameter.Instance.FromModel3ToEnd = 1;
            PlayerPrefs.SetInt("FromModel3ToEnd", GlobalParameter.Instance.FromModel3ToEnd);
            GlobalParameter.Instance.CanPress3 = false;
            transform.GetComponent<BoxCollider2D>().enabled = false;
            // ShowAllScore must run first because it sets DelayToSwapTime, which the Invoke below
            // reads as its delay.
            ShowAllScore(Column3.Instance.ChessArray);
            Invoke("SwapScene", DelayToSwapTime);
        }
    }

    IEnumerator DestroyScore(GameObject scoreTxt)
    {
        // Yields once, then schedules the popup's destruction 0.6 s later.
        yield return new WaitForSeconds(0);
        Destroy(scoreTxt, 0.6f);
    }

    /// <summary>
    /// End-of-game tally: saves the final state under Death3, sorts a copy of the 25 cells by value
    /// in ascending order, groups them by value, and starts one delayed reveal per group, smallest
    /// value first.
    /// </summary>
    void ShowAllScore(GameObject[] ChessArr)
    {
        transform.GetComponent<BoxCollider2D>().enabled = false;
        GlobalParameter.Instance.CanPress3 = false;
        ScriptHelper.OverSavingMap("Death3", GlobalParameter.Instance.Model3Score, GlobalParameter.Instance.Model3BestScore, Column3.Instance.ChessArray, NewUIManager3.Instance.scoreTxt, "Model3Score", "Model3BestScore");
        Leaderboard.instance.ReportScore(PlayerPrefs.GetInt("Model3BestScore"), "YOUR_LEADERBOARD_ID");
        //先排序
        GameObject[] clonearr = new GameObject[25];
        // Sorting works on a copy, so ChessArray keeps its board layout.
        Array.Copy(ChessArr, clonearr, ChessArr.Length);
        //从小到大
        for (int i = 0; i < clonearr.Length - 1; i++)
        {
            for (int j = i + 1; j < clonearr.Length; j++)
            {
                // Swapping on >= also swaps equal values; their order does not matter because they
                // are grouped by value next.
                if (int.Parse(clonearr[i].GetComponentInChildren<GUIText>().text) >= int.Parse(clonearr[j].GetComponentInChildren<GUIText>().text))
                {
                    GameObject temp = clonearr[i];
                    clonearr[i] = clonearr[j];
                    clonearr[j] = temp;
                }
            }

        }
        //提取这个数组中的值
        Dictionary<string, int> dic = new Dictionary<string, int>();
        for (int i = 0; i < clonearr.Length; i++)
        {
            if (!dic.ContainsKey(clonearr[i].GetComponentInChildren<GUIText>().text))
            {
                dic.Add(clonearr[i].GetComponentInChildren<GUIText>().text, 1);
            }
            else
            {
                dic[clonearr[i].GetComponentInChildren<GUIText>().text]++;
            }
        }
        //开始设定延迟时间
        DelayToSwapTime = dic.Keys.Count / 2 + 1;
        int index = 0;//这个是延时时间的加权
        foreach (var item in dic)
        {
            index++;
            SetPara(item.Key, clonearr, index);
        }
    }

    /// <summary>
    /// Collects every tile of one value and schedules them index/2 - 0.5 s later: group 1 at 0 s,
    /// group 2 at 0.5 s, group 5 at 2 s. With five groups, all of them finish starting before the 3
    /// s swap.
    /// </summary>
    void SetPara(string NumValue, GameObject[] FinishSort, int index)
    {
        List<GameObject> MergeList = new List<GameObject>();
        for (int i = 0; i < FinishSort.Length; i++)
        {
            if (FinishSort[i].GetComponentInChildren<GUIText>().text == NumValue)
            {
                MergeList.Add(FinishSort[i]);
            }
        }
        float groupIndex = index;
        float delayTime = 0;
        delayTime = (groupIndex / 2) - 0.5f;
        StartCoroutine(DelayShow(delayTime, MergeList));
    }

    /// <summary>
    /// Adds each tile's value to the score once more and raises the best-score text if it is
    /// passed. It also floats a popup 2 units up over 1 s and pulses the matching board cell from
    /// 0.7 times its scale.
    /// </summary>
    IEnumerator DelayShow(float delaytime,List<GameObject> delaylist)
    {
        yield return new WaitForSeconds(delaytime);
        if (NewUIManager3.Instance.sourceaudio.GetComponent<AudioSource>().enabled)
        {
            NewUIManager3.Instance.sourceaudio.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Audio/over");
            NewUIManager3.Instance.sourceaudio.GetComponent<AudioSource>().Play();
        }
        for (int i = 0; i < delaylist.Count; i++)
        {
            GameObject scoreTxt = Instantiate(NewUIManager3.Instance.ShowScoreTxt, delaylist[i].transform.position, Quaternion.identity);
            scoreTxt.GetComponentInChildren<GUIText>().color = new Color(1, 1, 1, 0.8f);
            scoreTxt.GetComponentInChildren<GUIText>().text = delaylist[i].GetComponentInChildren<GUIText>().text;
            LeanTween.move(scoreTxt, new Vector3(scoreTxt.transform.position.x, scoreTxt.transform.position.y + 2, scoreTxt.transform.position.z), 1);
            NewUIManager3.Instance.scoreTxt.text = (int.Parse(delaylist[i].GetComponentInChildren<GUIText>().text) + int.Parse(NewUIManager3.Instance.scoreTxt.text)).ToString();
            if (int.Parse(NewUIManager3.Instance.BestScoreTxt.text) < int.Parse(NewUIManager3.Instance.scoreTxt.text))
            {
                NewUIManager3.Instance.BestScoreTxt.text = NewUIManager3.Instance.scoreTxt.text;
            }
            // The sorted copy holds the same cell objects, so the position lookup finds the cell
            // itself.
            int changechessindex = CheckChessIndex(delaylist[i].transform.position);
            iTween.ScaleFrom(Column3.Instance.ChessArray[changechessindex], Column3.Instance.ChessArray[changechessindex].transform.localScale * 0.7f, 1);
            StartCoroutine(DestroyScore(scoreTxt));
        }
    }
}

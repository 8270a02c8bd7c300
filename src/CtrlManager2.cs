/*
 * Turns touch input on a 5×5 board of numbered blocks into merges. Every block is one entry of
 * Column2.Instance.ChessArray, where the index is column*5+row and row 0 is the top. A press hides
 * the chosen block behind a clone. A drag onto an equal block next to it (diagonals count) draws a
 * line. Releasing tweens the clone into that block, doubles its value, slides the blocks above the
 * emptied cell down one row and drops a new value in at the top. When that refill ends on a full
 * board, CheckEnding decides between saving and re-enabling input or playing the final score count
 * and loading the End scene. A separate put-off mode removes a tapped block, and Update refills
 * that hole later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//输入检测，控制相关操作、功能等
public class CtrlManager2 : MonoBehaviour
{
    //单例对象
    public static CtrlManager2 Instance;
    //记录选中的方块
    int m_selectChessindex;
    //记录松开手指时的方块
    int m_onDragChessindex;
    //记录撤回的方块
    int m_PutoffChessindex;
    //记录撤回的方块
    GameObject m_putoffChess;
    //记录开始选中的方块
    GameObject m_cloneChess;
    //记录松开的方块
    GameObject m_onDragChess;
    //记录找到的将要相加的方块
    GameObject m_findAddChess;
    //保存得到的求和结果
    string sum;
    //线渲染器
    internal LineRenderer m_ChildLineRenderer;
    /// <summary>
    /// Idle countdown in frames. Update decrements it while the board waits for input and calls
    /// HintPlayer when it reaches exactly zero, so after one hint it keeps falling below zero. Only
    /// Start and OncompleteAddNew set it back to 500.
    /// </summary>
    internal int m_hintCountNum;
    /// <summary>
    /// True from PressDown until a press is cancelled or a refill finishes without ending the game.
    /// While it is set, the hint countdown pauses and CancelHint is allowed to clear highlights.
    /// </summary>
    internal bool m_TouchScreen;
    internal bool IsChange;
    /// <summary>
    /// Seconds before SwapScene runs. ShowAllScore sets it from the number of distinct block
    /// values, so it must run before the Invoke that reads it.
    /// </summary>
    internal int DelayToSwapTime;
    /// <summary>
    /// True while the drag line joins the clone to a valid target. Together with AlreadyPlay it
    /// lets the line sound play once per connection.
    /// </summary>
    internal bool Draw;
    internal bool AlreadyPlay;
    /// <summary>
    /// Holds the most recently spawned falling top block during a refill. OncompleteAddNew reads
    /// its text and destroys it.
    /// </summary>
    internal GameObject m_cloneNewChess;
    internal bool checkdestroy;
    /// <summary>
    /// Block background sprites, indexed by ChangeBgColor.
    /// </summary>
    internal Sprite[] ChessBG;
    /// <summary>
    /// Sets the singleton and loads the atlas in Awake, so other scripts' Start methods and any
    /// early ChangeBgColor call find them ready.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        ChessBG = Resources.LoadAll<Sprite>("Sprites/MyAtlas/ChessAtlas");
    }
    void Start()
    {
        // The line renderer must sit on a child object, otherwise the property writes below throw.
        m_ChildLineRenderer = transform.GetComponentInChildren<LineRenderer>();
        m_ChildLineRenderer.startColor = Color.green;
        m_ChildLineRenderer.endColor = Color.green;
        m_ChildLineRenderer.startWidth = 0.2f;
        m_ChildLineRenderer.endWidth = 0.2f;
        // Starting value of the idle hint countdown, in frames.
        m_hintCountNum = 500;
        m_TouchScreen = false;
    }
    void Update()
    {
        // The countdown only runs when the saved panel flag is 1, no touch is in progress, the
        // collider accepts input and CanPress2 allows pressing.
        if (PlayerPrefs.GetInt("SaveModel2Panel") == 1 && !m_TouchScreen && transform.GetComponent<BoxCollider2D>().enabled && GlobalParameter.Instance.CanPress2)
        {
            m_hintCountNum--;
            // Compared with == rather than <=, so HintPlayer fires once per reset of the counter.
            if (m_hintCountNum == 0)
            {
                HintPlayer();
            }
        }

        // Consumes the itweencallback flag once: clearing it first keeps this branch to a single
        // frame. The branch spends one put-off prop, refreshes the labels, refills the removed
        // block's hole through cutcallback and locks input until OncompleteAddNew unlocks it.
        if (GlobalParameter.Instance.itweencallback)
        {
            GlobalParameter.Instance.itweencallback = false;
            NewUIManager2.Instance.pressputoffBtn = false;
            // The stored PlayerPrefs counts are decremented and written back, so a stored TotalPut
            // of 3 becomes 2 both in memory and in storage.
            GlobalParameter.Instance.TotalPutProp = PlayerPrefs.GetInt("TotalPut") - 1;
            GlobalParameter.Instance.PropPutoffofModel2 = PlayerPrefs.GetInt("Model2PutoffCount") - 1;
            PlayerPrefs.SetInt("TotalPut", GlobalParameter.Instance.TotalPutProp);
            PlayerPrefs.SetInt("Model2PutoffCount", GlobalParameter.Instance.PropPutoffofModel2);
            NewUIManager2.Instance.putoffNumTxt.text = PlayerPrefs.GetInt("TotalPut").ToString();
            NewUIManager2.Instance.str3 = PlayerPrefs.GetInt("Model2PutoffCount").ToString();
            // cutcallback looks for the block hidden by the put-off branch of PressUp and refills
            // its column.
            cutcallback();
            NewUIManager2.Instance.PlusCamera.enabled = false;
            NewUIManager2.Instance.CoverUI.gameObject.SetActive(false);
            // Input stays off here; OncompleteAddNew turns it back on when the refill completes
            // and the game is not over.
            GlobalParameter.Instance.CanPress2 = false;
            transform.GetComponent<BoxCollider2D>().enabled = false;
        }
        // Re-applies font sizing to every block each frame while loading mode 2 is on and the
        // board has 25 cells.
        if (GlobalParameter.Instance.LoadingMode2 == 1 && Column2.Instance.ChessArray.Length == 25 && Column2.Instance.ChessArray != null)
        {
            for (int i = 0; i < Column2.Instance.ChessArray.Length; i++)
            {
                // A null entry is only logged; the loop still goes on to the calls below.
                if (Column2.Instance.ChessArray[i] == null)
                {
                    Debug.LogError("null");
                }
                publicScrpit.ScriptHelper.ChangeFontsize(Column2.Instance.ChessArray[i]);
                int GUIFontSize = Column2.Instance.ChessArray[i].GetComponentInChildren<GUIText>().fontSize;
                publicScrpit.ScriptHelper.LimitGUIFontsize(Column2.Instance.ChessArray[i], GUIFontSize);
            }
        }
    }
    /// <summary>
    /// 提示玩家消除，可消除方块加高亮显示
    /// </summary>
    void HintPlayer()
    {
        // Scans each pair i<j once and stops at the first pair of equal values whose cells touch.
        // Each cell's column and row come from its world position through CheckChessIndex and
        // ChessColRow. Both blocks of the pair get their child 1 particle effect switched on in
        // translucent gold. If no pair exists, nothing is highlighted.
        bool checkfind = false;//检查变量
        for (int i = 0; i < Column2.Instance.ChessArray.Length - 1; i++)
        {
            // int.Parse throws if a block's text is not a whole number.
            int ItemValue = int.Parse(Column2.Instance.ChessArray[i].GetComponentInChildren<GUIText>().text);
            int X = ChessColRow(CheckChessIndex(Column2.Instance.ChessArray[i].transform.position)).column;
            int Y = ChessColRow(CheckChessIndex(Column2.Instance.ChessArray[i].transform.position)).row;

            if (checkfind == true)
            {
                break;
            }

            for (int j = i + 1; j < Column2.Instance.ChessArray.Length; j++)
            {
                int ItemNeighborValue = int.Parse(Column2.Instance.ChessArray[j].GetComponentInChildren<GUIText>().text);
                int NeighborX = ChessColRow(CheckChessIndex(Column2.Instance.ChessArray[j].transform.position)).column;
                int NeighborY = ChessColRow(CheckChessIndex(Column2.Instance.ChessArray[j].transform.position)).row;

                if (ItemValue == ItemNeighborValue)
                {
                    // Both column and row may differ by at most one, so diagonal neighbours count.
                    // For example (2,3) and (3,4) holding 8 and 8 qualify.
                    if (Mathf.Abs(X - NeighborX) <= 1 && Mathf.Abs(Y - NeighborY) <= 1)
                    {
                        Column2.Instance.ChessArray[i].transform.GetChild(1).gameObject.SetActive(true);
                        ParticleSystem.MainModule itemMain = Column2.Instance.ChessArray[i].transform.GetChild(1).GetComponent<ParticleSystem>().main;
                        itemMain.startColor = new Color(222f / 255f, 185f / 255f, 75f / 255f, 0.3f);
                        Column2.Instance.ChessArray[j].transform.GetChild(1).gameObject.SetActive(true);
                        ParticleSystem.MainModule neighborMain = Column2.Instance.ChessArray[j].transform.GetChild(1).GetComponent<ParticleSystem>().main;
                        neighborMain.startColor = new Color(222f / 255f, 185f / 255f, 75f / 255f, 0.3f);
                        // The flag stops the outer loop on its next pass; the break below stops
                        // the inner loop.
                        checkfind = true;
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 先取消取消提示消除方块高亮，然后重置
    /// </summary>
    internal void CancelHint()
    {
        // Only clears highlights when a touch is in progress or input is locked. PressDown sets
        // m_TouchScreen before calling this, so every press clears any hint.
        if (m_TouchScreen || !transform.GetComponent<BoxCollider2D>().enabled || !GlobalParameter.Instance.CanPress2)
        {
            for (int i = 0; i < Column2.Instance.ChessArray.Length; i++)
            {
                if (Column2.Instance.ChessArray[i].transform.GetChild(1).gameObject.activeSelf)
                {
                    Column2.Instance.ChessArray[i].transform.GetChild(1).gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// 通过方块索引检测方块所在行列数
    /// </summary>
    /// <param name="chessindex">方块索引</param>
    /// <returns>返回该方块所在行列</returns>
    internal RowColumn ChessColRow(int chessindex)
    {
        // Searches the 5×5 grid for i*5+j equal to the index, which gives column = index/5 and row
        // = index%5. For example, 13 gives column 2, row 3.
        int i;
        int j;
        RowColumn colRow = new RowColumn(0, 0);
        // An index of -1 or 25 and above never matches, so the result stays at column 0, row 0.
        for (i = 0; i < 5; i++)
        {
            for (j = 0; j < 5; j++)
            {
                if (chessindex == i * 5 + j)
                {
                    colRow.column = i;
                    colRow.row = j;
                    break;
                }
            }
        }
        // The break leaves only the inner loop, but no later cell can match again, so the found
        // values stand.
        return colRow;
    }
    /// <summary>
    /// 获取方块值
    /// </summary>
    /// <param name="chess">方块</param>
    /// <returns>返回该方块的值</returns>
    internal string GetChessText(GameObject chess)
    {
        // Reads the first GUIText found among the block's children; callers parse this text as the
        // block value.
        return chess.GetComponentInChildren<GUIText>().text;
    }
    /// <summary>
    /// 改变方块背景色
    /// </summary>
    /// <param name="item">方块</param>
    internal void ChangeBgColor(GameObject item)
    {
        // Maps a power-of-two value to a sprite number: 1 through 512 use sprites 1–10. 1024
        // through 524288 reuse sprites 1–10. 1048576 through 16777216 use sprites 11–15. A value
        // not listed leaves the current sprite as it is.
        switch (int.Parse(item.GetComponentInChildren<GUIText>().text))
        {
            case 1:
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 1);
                break;
            case 2:
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 2);
                break;
            case 4:
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 3);
                break;
            case 8:
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 4);
                break;
            case 16:
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 5);
                break;
            case 32:
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 6);
                break;
            case 64:
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 7);
                break;
            case 128:
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 8);
                break;
            case 256:
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 9);
                break;
            case 512:
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 10);
                break;
            // From here the sprite numbers start again at 1, one power of two after 512.
            case 1024:
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 1);
                break;
            case 2048:
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 2);
                break;
            case 4096:
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 3);
                break;
            case 8192:
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 4);
                break;
            case 16384:
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 5);
                break;
            case 32768:
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 6);
                break;
            case 65536:
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 7);
                break;
            case 131072:
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 8);
                break;
            case 262144:
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 9);
                break;
            case 524288:
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 10);
                break;
            // Values from 2^20 up to 2^24 get sprites of their own, 11 to 15.
            case 1048576:
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 11);
                break;
            case 2097152:
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 12);
                break;
            case 4194304:
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 13);
                break;
            case 8388608:
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 14);
                break;
            case 16777216:
                item.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 15);
                break;
        }
    }
    /// <summary>
    /// 检测点击方块的索引
    /// </summary>
    /// <param name="clickPos">点击位置</param>
    /// <returns>若点击到方块则返回方块在数组中的索引数，否则返回-1</returns>
    public int CheckChessIndex(Vector3 clickPos)
    {
        // Returns the first board index whose block centre lies within a square around the point.
        // Inactive blocks still count, because only their transforms are read, which is how a
        // hidden selected cell can still be found. Returns -1 when no centre is close enough.
        float clickposX = clickPos.x;
        float clickposY = clickPos.y;

        for (int i = 0; i < Column2.Instance.ChessArray.Length; i++)
        {
            Vector3 chesspos = Column2.Instance.ChessArray[i].transform.position;
            float chessposX = chesspos.x;
            float chessposY = chesspos.y;

            // The half-width is chessLength*PrefabScale/6. With chessLength 3 and PrefabScale 1 it
            // is 0.5, so a point 0.4 off centre hits and 0.6 misses.
            if (Mathf.Abs(clickposX - chessposX) < GameManager2.Instance.chessLength * GameManager2.Instance.PrefabScale / 6f && Mathf.Abs(clickposY - chessposY) < GameManager2.Instance.chessLength * GameManager2.Instance.PrefabScale / 6f)
            {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// 克隆方块
    /// </summary>
    /// <param name="CloneObj">克隆对象</param>
    /// <param name="OriObj">原始值</param>
    /// <returns>返回克隆的方块</returns>
    public GameObject CloneChess(GameObject CloneObj, GameObject OriObj)
    {
        // The incoming CloneObj value is replaced. The new instance sits at the original's
        // position and copies its text, sprite and font size. The caller owns it and must Destroy
        // it.
        CloneObj = Instantiate(OriObj, OriObj.transform.position, Quaternion.identity);
        CloneObj.GetComponentInChildren<GUIText>().text = GetChessText(OriObj);
        CloneObj.GetComponent<SpriteRenderer>().sprite = OriObj.GetComponent<SpriteRenderer>().sprite;
        CloneObj.GetComponentInChildren<GUIText>().fontSize = OriObj.GetComponentInChildren<GUIText>().fontSize;
        return CloneObj;
    }
    /// <summary>
    /// 按下处理
    /// </summary>
    void OnMouseDown()
    {
        // A press only goes ahead when exactly one touch is reported; with zero or several touches
        // nothing is selected.
        if (Input.touchCount == 1)//兼容多点触控与鼠标，模拟器代码取消多点触控功能
        {
            PressDown();
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// Called every drag frame with no guard; PressDrag itself checks that PressDown left a clone
    /// and a valid selection.
    /// </summary>
    void OnMouseDrag()
    {
        PressDrag();
    }
    void OnMouseUp()
    {
        PressUp();
    }
    /// <summary>
    /// 求和函数
    /// </summary>
    void Sum(string Txt)
    {
        //音效检测
        if (NewUIManager2.Instance.Soundbtn.GetComponent<AudioSource>().enabled)
        {
            NewUIManager2.Instance.clickdrawaudio.clip = Resources.Load<AudioClip>("Audio/mode2mix");
            NewUIManager2.Instance.clickdrawaudio.Play();
        }
        //求两数之和
        Action Oncomplete = OncompleteofAdd;
        // Plays the merge sound when the sound button's AudioSource is enabled. It then slides the
        // clone from PressDown onto the target found during the drag over 0.15 s, and
        // OncompleteofAdd continues the merge.
        LeanTween.move(m_cloneChess, m_findAddChess.transform.position, 0.15f).setOnComplete(Oncomplete);
    }
    /// <summary>
    /// 两个方块结合完成后销毁克隆块并更换图片
    /// </summary>
    void OncompleteofAdd()
    {
        // Removes the dragged clone. The original it stood for stays hidden, which marks the cell
        // CompleteScale refills.
        Destroy(m_cloneChess);
        if (m_cloneChess == null)
            Debug.Log("Destroy m_cloneChess");

        // Doubling matches merging two equal values; for example 8 becomes 16.
        m_findAddChess.GetComponentInChildren<GUIText>().text = (int.Parse(m_findAddChess.GetComponentInChildren<GUIText>().text) * 2).ToString();
        publicScrpit.ScriptHelper.ChangeFontsize(m_findAddChess);
        int GUIFontSize = m_findAddChess.GetComponentInChildren<GUIText>().fontSize;
        publicScrpit.ScriptHelper.LimitGUIFontsize(m_findAddChess, GUIFontSize);
        ChangeBgColor(m_findAddChess);//更改方块对应的图片
        m_findAddChess.SetActive(true);
        Action Oncomplete = CompleteScale;
        // The target briefly grows to 1.7 scale over 0.1 s, then CompleteScale resets it and
        // starts the refill.
        LeanTween.scale(m_findAddChess, new Vector3(1.7f, 1.7f, 1.7f), 0.1f).setOnComplete(Oncomplete);
    }
    void CompleteScale()
    {
        // Restores the normal block scale and adds the merged value to the score: a 16 on a score
        // of 120 gives 136.
        m_findAddChess.transform.localScale = new Vector3(GameManager2.Instance.PrefabScale, GameManager2.Instance.PrefabScale, 0f);
        NewUIManager2.Instance.TimesScore = int.Parse(m_findAddChess.GetComponentInChildren<GUIText>().text);
        // Score is read back from the label text, so the label is the running total.
        int NewScore = NewUIManager2.Instance.TimesScore + int.Parse(NewUIManager2.Instance.scoreTxt.text);
        NewUIManager2.Instance.scoreTxt.text = NewScore.ToString();
        GlobalParameter.Instance.fontsize = 58;
        publicScrpit.ScriptHelper.LimitUIFontsize(NewUIManager2.Instance.scoreTxt, GlobalParameter.Instance.fontsize);
        NewUIManager2.Instance.ShowScoreTxt.transform.position = m_findAddChess.transform.position;
        NewUIManager2.Instance.CheckShowScore = true;
        NewUIManager2.Instance.CheckScoreEffect = true;
        // Any inactive cell is a hole, normally the block hidden in PressDown. Cells above a hole
        // have lower indices than the hole, so hiding them inside this loop does not make it
        // revisit them.
        for (int i = 0; i < Column2.Instance.ChessArray.Length; i++)
        {
            if (!Column2.Instance.ChessArray[i].activeSelf)
            {
                RowColumn hole = ChessColRow(CheckChessIndex(Column2.Instance.ChessArray[i].transform.position));
                // Walks up the column from the row above the hole to -1. Each real row moves down
                // one cell and -1 spawns the new top block. For example, a hole at index 8 (column
                // 1, row 3) moves 7→8, 6→7 and 5→6, then fills 5 with a new value.
                for (int j = hole.row - 1; j >= -1; j--)
                {
                    if (j != -1)
                    {
                        // A clone carries the value down while the source cell is hidden, so the
                        // source becomes the next hole, filled by the move one row above.
                        GameObject m_cloneMove = Instantiate(GameManager2.Instance.Prefab, Column2.Instance.ChessArray[((hole.column) * 5) + j].transform.position, Quaternion.identity);
                        m_cloneMove.transform.localScale = new Vector3(GameManager2.Instance.PrefabScale, GameManager2.Instance.PrefabScale, 0f);
                        publicScrpit.ScriptHelper.ChangeFontsize(m_cloneMove);
                        m_cloneMove.GetComponentInChildren<GUIText>().text = Column2.Instance.ChessArray[((hole.column) * 5) + j].GetComponentInChildren<GUIText>().text;
                        ChangeBgColor(m_cloneMove);
                        Column2.Instance.ChessArray[((hole.column) * 5) + j].SetActive(false);
                        Action Oncomplete = () =>
                        {
                            // The landing cell is found from where the clone ends up, and only
                            // then does that cell take the value and reappear.
                            int landingIndex = CheckChessIndex(m_cloneMove.transform.position);
                            Column2.Instance.ChessArray[landingIndex].GetComponentInChildren<GUIText>().text = m_cloneMove.GetComponentInChildren<GUIText>().text;
                            publicScrpit.ScriptHelper.ChangeFontsize(Column2.Instance.ChessArray[landingIndex]);
                            ChangeBgColor(Column2.Instance.ChessArray[landingIndex]);
                            publicScrpit.ScriptHelper.LimitGUIFontsize(Column2.Instance.ChessArray[landingIndex], Column2.Instance.ChessArray[landingIndex].GetComponentInChildren<GUIText>().fontSize);
                            Column2.Instance.ChessArray[landingIndex].SetActive(true);
                            Destroy(m_cloneMove);
                        };
                        // Each moving clone targets the cell one row below its source, index +1,
                        // over 0.1 s.
                        LeanTween.move(m_cloneMove, Column2.Instance.ChessArray[((hole.column) * 5) + j + 1].transform.position, 0.1f).setOnComplete(Oncomplete);
                    }
                    else
                    {
                        // The new block starts half a block length above the top cell of the
                        // column.
                        m_cloneNewChess = Instantiate(GameManager2.Instance.Prefab, new Vector3(Column2.Instance.ChessArray[((hole.column) * 5) + j + 1].transform.position.x, Column2.Instance.ChessArray[((hole.column) * 5) + j + 1].transform.position.y + GameManager2.Instance.chessLength / 2, 0f), Quaternion.identity);
                        m_cloneNewChess.transform.localScale = new Vector3(GameManager2.Instance.PrefabScale, GameManager2.Instance.PrefabScale, 0f);
                        m_cloneNewChess.GetComponentInChildren<GUIText>().text = NewUIManager2.Instance.NextChessNumber;
                        publicScrpit.ScriptHelper.ChangeFontsize(m_cloneNewChess);
                        int GUIFontSize = m_cloneNewChess.GetComponentInChildren<GUIText>().fontSize;
                        publicScrpit.ScriptHelper.LimitGUIFontsize(m_cloneNewChess, GUIFontSize);
                        ChangeBgColor(m_cloneNewChess);//更改方块对应的图片
                        // The top cell gets the new value at once, although it stays hidden until
                        // OncompleteAddNew shows it.
                        Column2.Instance.ChessArray[((hole.column) * 5) + j + 1].GetComponentInChildren<GUIText>().text = NewUIManager2.Instance.NextChessNumber;
                        ChangeBgColor(Column2.Instance.ChessArray[((hole.column) * 5) + j + 1]);

                        Action Oncomplete = OncompleteAddNew;
                        LeanTween.move(m_cloneNewChess, Column2.Instance.ChessArray[((hole.column) * 5) + j + 1].transform.position, 0.1f).setOnComplete(Oncomplete);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Refills the hole left by a put-off removal. It follows the same shift-down-and-spawn steps
    /// as CompleteScale, but also writes the value and sprite into each destination cell before its
    /// clone lands.
    /// </summary>
    void cutcallback()
    {
        for (int i = 0; i < Column2.Instance.ChessArray.Length; i++)
        {
            if (!Column2.Instance.ChessArray[i].activeSelf)
            {
                RowColumn hole = ChessColRow(CheckChessIndex(Column2.Instance.ChessArray[i].transform.position));
                for (int j = hole.row - 1; j >= -1; j--)
                {
                    if (j != -1)
                    {
                        GameObject m_cloneMove = Instantiate(GameManager2.Instance.Prefab, Column2.Instance.ChessArray[((hole.column) * 5) + j].transform.position, Quaternion.identity);
                        m_cloneMove.transform.localScale = new Vector3(GameManager2.Instance.PrefabScale, GameManager2.Instance.PrefabScale, 0f);
                        publicScrpit.ScriptHelper.ChangeFontsize(m_cloneMove);
                        m_cloneMove.GetComponentInChildren<GUIText>().text = Column2.Instance.ChessArray[((hole.column) * 5) + j].GetComponentInChildren<GUIText>().text;
                        ChangeBgColor(m_cloneMove);
                        // Here the destination takes its new value immediately, before the landing
                        // callback writes the same value again.
                        Column2.Instance.ChessArray[((hole.column) * 5) + (j + 1)].GetComponentInChildren<GUIText>().text = Column2.Instance.ChessArray[((hole.column) * 5) + j].GetComponentInChildren<GUIText>().text;
                        ChangeBgColor(Column2.Instance.ChessArray[((hole.column) * 5) + (j + 1)]);
                        Column2.Instance.ChessArray[((hole.column) * 5) + j].SetActive(false);
                        Action Oncomplete = () =>
                        {
                            int landingIndex = CheckChessIndex(m_cloneMove.transform.position);
                            Column2.Instance.ChessArray[landingIndex].GetComponentInChildren<GUIText>().text = m_cloneMove.GetComponentInChildren<GUIText>().text;
                            publicScrpit.ScriptHelper.ChangeFontsize(Column2.Instance.ChessArray[landingIndex]);
                            ChangeBgColor(Column2.Instance.ChessArray[landingIndex]);
                            publicScrpit.ScriptHelper.LimitGUIFontsize(Column2.Instance.ChessArray[landingIndex], Column2.Instance.ChessArray[landingIndex].GetComponentInChildren<GUIText>().fontSize);
                            Column2.Instance.ChessArray[landingIndex].SetActive(true);
                            Destroy(m_cloneMove);
                        };
                        LeanTween.move(m_cloneMove, Column2.Instance.ChessArray[((hole.column) * 5) + (j + 1)].transform.position, 0.1f).setOnComplete(Oncomplete);
                    }
                    else
                    {
                        m_cloneNewChess = Instantiate(GameManager2.Instance.Prefab, new Vector3(Column2.Instance.ChessArray[((hole.column) * 5) + j + 1].transform.position.x, Column2.Instance.ChessArray[((hole.column) * 5) + j + 1].transform.position.y + GameManager2.Instance.chessLength / 2, 0f), Quaternion.identity);
                        m_cloneNewChess.transform.localScale = new Vector3(GameManager2.Instance.PrefabScale, GameManager2.Instance.PrefabScale, 0f);
                        m_cloneNewChess.GetComponentInChildren<GUIText>().text = NewUIManager2.Instance.NextChessNumber;
                        publicScrpit.ScriptHelper.ChangeFontsize(m_cloneNewChess);
                        int GUIFontSize = m_cloneNewChess.GetComponentInChildren<GUIText>().fontSize;
                        publicScrpit.ScriptHelper.LimitGUIFontsize(m_cloneNewChess, GUIFontSize);
                        ChangeBgColor(m_cloneNewChess);//更改方块对应的图片
                        Column2.Instance.ChessArray[((hole.column) * 5) + j + 1].GetComponentInChildren<GUIText>().text = NewUIManager2.Instance.NextChessNumber;
                        ChangeBgColor(Column2.Instance.ChessArray[((hole.column) * 5) + j + 1]);

                        Action Oncomplete = OncompleteAddNew;
                        LeanTween.move(m_cloneNewChess, Column2.Instance.ChessArray[((hole.column) * 5) + j + 1].transform.position, 0.1f).setOnComplete(Oncomplete);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Runs when the spawned top block lands. Every cell still hidden takes that block's value and
    /// is shown, then the falling copy is destroyed and the hint countdown restarts.
    /// </summary>
    void OncompleteAddNew()
    {
        for (int i = 0; i < Column2.Instance.ChessArray.Length; i++)
        {
            if (!Column2.Instance.ChessArray[i].activeSelf)
            {
                // The top cell already received NextChessNumber in the refill, so this writes the
                // same value and makes the cell visible.
                Column2.Instance.ChessArray[i].GetComponentInChildren<GUIText>().text = m_cloneNewChess.GetComponentInChildren<GUIText>().text;
                ChangeBgColor(Column2.Instance.ChessArray[i]);
                publicScrpit.ScriptHelper.LimitGUIFontsize(Column2.Instance.ChessArray[i], Column2.Instance.ChessArray[i].GetComponentInChildren<GUIText>().fontSize);
                Column2.Instance.ChessArray[i].SetActive(true);
            }
        }
        // The game-over check and the input unlock below only happen when all 25 blocks are
        // visible. Otherwise input stays locked as the merge left it.
        Destroy(m_cloneNewChess);
        m_hintCountNum = 500;
        int activeCount = 0;
        for (int i = 0; i < Column2.Instance.ChessArray.Length; i++)
        {
            if (Column2.Instance.ChessArray[i].activeSelf)
            {
                activeCount++;
            }
        }
        // Only a full board is checked for remaining moves.
        if (activeCount == 25)
        {
            // With no equal neighbours left, the end flag is saved, input is locked, the final
            // score animation starts and the scene change is scheduled.
            if (CheckEnding())
            {
                GlobalParameter.Instance.FromModel2ToEnd = 1;
                PlayerPrefs.SetInt("FromModel2ToEnd", GlobalParameter.Instance.FromModel2ToEnd);
                transform.GetComponent<BoxCollider2D>().enabled = false;
                GlobalParameter.Instance.CanPress2 = false;
                ShowAllScore(Column2.Instance.ChessArray);
                // ShowAllScore has just set DelayToSwapTime, so the delay is known here. The
                // method is invoked by its name string.
                Invoke("SwapScene", DelayToSwapTime);
            }
            else
            {
                // Moves remain, so input is unlocked and the board and scores are saved for later
                // loading.
                GlobalParameter.Instance.CanPress2 = true;
                transform.GetComponent<BoxCollider2D>().enabled = true;
                IsChange = true;
                m_TouchScreen = false;
                // The board is saved to panel2.json after every completed move.
                Saving.SavingPanel1or2(Column2.Instance.ChessArray, "panel2.json");
                publicScrpit.ScriptHelper.SavingMap(Column2.Instance.ChessArray, NewUIManager2.Instance.scoreTxt, NewUIManager2.Instance.BestScoreTxt, GlobalParameter.Instance.Model2Score, GlobalParameter.Instance.Model2BestScore, GlobalParameter.Instance.Model2MaxNum, "Model2Score", "Model2BestScore", "Model2MaxNum");
                Leaderboard.instance.ReportScore(PlayerPrefs.GetInt("Model2BestScore"), "YOUR_LEADERBOARD_ID");
            }
        }
    }
    /// <summary>
    /// 根据最大数值产生不同数值的随机数
    /// </summary>
    /// <param name="nextNumber">移动克隆块的数值</param>
    internal string RandomNumber(string nextNumber)
    {
        // Finds the highest block value on a full board; with no valid board the maximum stays 0.
        int m_maxvalue = 0;//初始化最大数值
        if (Column2.Instance.ChessArray != null && Column2.Instance.ChessArray.Length == 25)
        {
            for (int i = 0; i < Column2.Instance.ChessArray.Length; i++)
            {
                if (Column2.Instance.ChessArray[i] == null)
                {
                    Debug.LogError("null");
                }
                if (int.Parse(Column2.Instance.ChessArray[i].GetComponentInChildren<GUIText>().text) > m_maxvalue)
                {
                    m_maxvalue = int.Parse(Column2.Instance.ChessArray[i].GetComponentInChildren<GUIText>().text);
                }
            }
        }
        //最大数值不超过256时，只产生1到16的五种数字
        if (m_maxvalue <= (16 * 16))
        {
            // Up to a maximum of 256, values come from the five-value table in RandomFourNum.
            nextNumber = RandomFourNum(nextNumber);
        }
        else
        {
            // Above 256, the pool tops out at the largest power of two not above max/16. For
            // example, a max of 2048 gives 128, exponent 7, and so one of 1, 2, …, 128 with equal
            // chance.
            int poolMax = m_maxvalue / 16;
            double log2PoolMax = Math.Log(poolMax, 2);
            int maxExponent = (int)log2PoolMax;
            // Random.Range with int bounds excludes the upper bound, hence the +1 to include
            // maxExponent.
            int exponent = UnityEngine.Random.Range(0, maxExponent + 1);

            // The passed-in string is always replaced by one of the two branches.
            nextNumber = Math.Pow(2, exponent).ToString();
        }
        return nextNumber;
    }
    /// <summary>
    /// Returns false as soon as two cells touching by index (diagonals included) hold equal values,
    /// and true when no such pair exists. Unlike HintPlayer, it takes positions from array indices,
    /// not transforms. A null array or one that does not have 25 cells also returns true.
    /// </summary>
    internal bool CheckEnding()
    {
        if (Column2.Instance.ChessArray != null && Column2.Instance.ChessArray.Length == 25)
        {
            // Each of the 300 unordered pairs is checked once.
            for (int i = 0; i < Column2.Instance.ChessArray.Length - 1; i++)
            {
                string ItemValue = GetChessText(Column2.Instance.ChessArray[i]);
                int XID = ChessColRow(i).column;
                int YID = ChessColRow(i).row;
                for (int j = i + 1; j < Column2.Instance.ChessArray.Length; j++)
                {
                    string NeighborItemValue = GetChessText(Column2.Instance.ChessArray[j]);
                    int NeighborXID = ChessColRow(j).column;
                    int NeighborYID = ChessColRow(j).row;
                    // Values are compared as numbers, so texts that parse to the same integer
                    // match.
                    if (Mathf.Abs(XID - NeighborXID) <= 1 && Mathf.Abs(YID - NeighborYID) <= 1 && int.Parse(ItemValue) == int.Parse(NeighborItemValue))
                    {
                        return false;
                    }
                }
            }
        }
        // true means the game is over.
        return true;
    }
    private void ShowAllScore(GameObject[] ChessArr)
    {
        // Locks input and saves the final state before the counting animation starts.
        transform.GetComponent<BoxCollider2D>().enabled = false;
        GlobalParameter.Instance.CanPress2 = false;
        publicScrpit.ScriptHelper.OverSavingMap("Death2", GlobalParameter.Instance.Model2Score, GlobalParameter.Instance.Model2BestScore, Column2.Instance.ChessArray, NewUIManager2.Instance.scoreTxt, "Model2Score", "Model2BestScore");
        Leaderboard.instance.ReportScore(PlayerPrefs.GetInt("Model2BestScore"), "YOUR_LEADERBOARD_ID");
        // The copy has room for 25 references, so Array.Copy throws if more blocks are passed.
        // Sorting the copy leaves the board array's order unchanged.
        GameObject[] FinishSort = new GameObject[25];
        Array.Copy(ChessArr, FinishSort, ChessArr.Length);
        //先对游戏内节点进行从小到大的冒泡排序
        for (int i = 0; i < FinishSort.Length - 1; i++)
        {
            // Swaps whenever the earlier value is greater or equal, which leaves the copy in
            // ascending order by value.
            for (int j = i + 1; j < FinishSort.Length; j++)
            {
                if (int.Parse(FinishSort[i].GetComponentInChildren<GUIText>().text) >= int.Parse(FinishSort[j].GetComponentInChildren<GUIText>().text))
                {
                    GameObject temp = FinishSort[i];
                    FinishSort[i] = FinishSort[j];
                    FinishSort[j] = temp;
                }
            }
        }
        //创建字典集合，包行每种数值的方块数量
        Dictionary<string, int> blockCounter = new Dictionary<string, int>();
        //遍历母数组，取出数值，根据数值来计数，存进集合（注意字典的用法）
        for (int i = 0; i < FinishSort.Length; i++)
        {
            // Counts how many blocks hold each distinct value text.
            if (!blockCounter.ContainsKey(FinishSort[i].GetComponentInChildren<GUIText>().text))
            {
                blockCounter.Add(FinishSort[i].GetComponentInChildren<GUIText>().text, 1);//集合添加
            }
            else
            {
                blockCounter[FinishSort[i].GetComponentInChildren<GUIText>().text]++;//累加
            }
        }
        // Integer division: 5 distinct values give 5/2+1 = 3 seconds before SwapScene.
        DelayToSwapTime = blockCounter.Keys.Count / 2 + 1;
        //偶数延时为整数，奇数为0.5+整数，由于第一个循环也有延时，所以将循环减一再向后延迟
        int Index = 0;
        //遍历集合将方块的数值和方块的数值数量传入下一个函数
        foreach (var kv in blockCounter)
        {
            // Groups are numbered from 1 in the dictionary's enumeration order; SetPara turns each
            // number into a start delay.
            Index++;
            SetPara(kv.Key, FinishSort, Index);
        }
    }
    /// <summary>
    /// 接收传入的数值和数量
    /// </summary>
    /// <param name="NumValue">数值</param>
    /// <param name="FinishSort">每种数量</param>
    /// <param name="index">延迟时间</param>
    private void SetPara(string NumValue, GameObject[] FinishSort, int index)
    {
        // Gathers every block in the sorted copy whose text equals this group's value.
        List<GameObject> findlist = new List<GameObject>();
        //创建集合存储相同数值的节点
        for (int j = 0; j < FinishSort.Length; j++)
        {
            if (FinishSort[j].GetComponentInChildren<GUIText>().text == NumValue)
            {
                findlist.Add(FinishSort[j]);
            }
        }
        // Group n starts at n/2 − 0.5 s: group 1 at 0 s, group 2 at 0.5 s, group 5 at 2 s, which
        // is before the 3 s scene change for 5 groups.
        float groupIndex = index;
        float delaytime = 0;
        delaytime = groupIndex / 2f - 0.5f;
        StartCoroutine(DelayShow(delaytime, findlist));
    }
    /// <summary>
    /// 延迟展示分数动画
    /// </summary>
    /// <param name="delaytime"></param>
    /// <param name="delaylist"></param>
    /// <returns></returns>
    private IEnumerator DelayShow(float delaytime, List<GameObject> delaylist)
    {
        // Waits for this group's slot, then plays the end sound if its AudioSource is enabled.
        yield return new WaitForSeconds(delaytime);
        if (NewUIManager2.Instance.sourceaudio.GetComponent<AudioSource>().enabled)
        {
            NewUIManager2.Instance.sourceaudio.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Audio/over");
            NewUIManager2.Instance.sourceaudio.GetComponent<AudioSource>().Play();
        }
        for (int i = 0; i < delaylist.Count; i++)
        {
            // A floating copy of the score text appears over each block in the group.
            GameObject tempObj = Instantiate(NewUIManager2.Instance.ShowScoreTxt, delaylist[i].transform.position, Quaternion.identity);
            tempObj.GetComponentInChildren<GUIText>().color = new Color(1f, 1f, 1f, 0.8f);
            tempObj.GetComponentInChildren<GUIText>().text = delaylist[i].GetComponentInChildren<GUIText>().text;
            // The label rises 2 units over 1 s.
            LeanTween.move(tempObj, new Vector3(tempObj.transform.position.x, tempObj.transform.position.y + 2f, tempObj.transform.position.z), 1f);
            // Each block's value is added to the score: a 64 on a score of 300 gives 364. The
            // best-score label follows whenever the score passes it.
            NewUIManager2.Instance.scoreTxt.text = ((int.Parse(delaylist[i].GetComponentInChildren<GUIText>().text) + int.Parse(NewUIManager2.Instance.scoreTxt.text)).ToString());
            if (int.Parse(NewUIManager2.Instance.BestScoreTxt.text) < int.Parse(NewUIManager2.Instance.scoreTxt.text))
                NewUIManager2.Instance.BestScoreTxt.text = NewUIManager2.Instance.scoreTxt.text;

            int chessIndex = CheckChessIndex(delaylist[i].transform.position);
            // The board block under this position pulses in from 70% of its scale over 1 s.
            iTween.ScaleFrom(Column2.Instance.ChessArray[chessIndex], Column2.Instance.ChessArray[chessIndex].transform.localScale * 0.7f, 1f);

            //销毁对应的得分
            StartCoroutine(DestroyScore(tempObj));
        }
    }
    /// <summary>
    /// Removes a floating score label.
    /// </summary>
    private IEnumerator DestroyScore(GameObject scoreTxt)
    {
        yield return new WaitForSeconds(0f);
        // The 0.6 s delay removes the label before its 1 s rise completes.
        Destroy(scoreTxt, 0.6f);
    }

    /// <summary>
    /// 随机产生1/2/4/8/16五种数字，每种概率为20%
    /// </summary>
    internal string RandomFourNum(string nextNumber)
    {
        // Random.Range(0,100) gives 0–99, split into five bands of 20, so 1, 2, 4, 8 and 16 each
        // have a 20% chance.
        int ranum = UnityEngine.Random.Range(0, 100);
        if (ranum >= 0 && ranum <= 19)
        {
            nextNumber = 1.ToString();
        }
        else if (ranum >= 20 && ranum <= 39)
        {
            nextNumber = 2.ToString();
        }
        else if (ranum >= 40 && ranum <= 59)
        {
            nextNumber = 4.ToString();
        }
        else if (ranum >= 60 && ranum <= 79)
        {
            nextNumber = 8.ToString();
        }
        else if (ranum >= 80)
        {
            // Covers 80–99; the passed-in string is replaced in every band.
            nextNumber = 16.ToString();
        }
        return nextNumber;
    }

    /// <summary>
    /// 跳转场景
    /// </summary>
    internal void SwapScene()
    {
        // Reached through Invoke by its name string from OncompleteAddNew, so renaming it breaks
        // the scene change.
        SceneManager.LoadScene("End");
    }
    /// <summary>
    /// Starts a touch and clears hints.
    /// </summary>
    void PressDown()
    {

        // Pauses the idle countdown and allows CancelHint to clear highlights.
        m_TouchScreen = true;

        //随时检测是否按下提示消除方块
        CancelHint();

        if (NewUIManager2.Instance.pressputoffBtn == false)
        {
            //启用触控才启用判断触控方块是否一致  
            if (transform.GetComponent<BoxCollider2D>().enabled == true)
            {
                // In normal mode, with input enabled, maps the screen point to a cell.
                Vector3 clickpos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                m_selectChessindex = CheckChessIndex(clickpos);
                if (m_selectChessindex > -1)
                {
                    //发声检测
                    if (NewUIManager2.Instance.Soundbtn.GetComponent<AudioSource>().enabled)
                    {
                        NewUIManager2.Instance.clickdrawaudio.clip = Resources.Load<AudioClip>("Audio/mode2click");
                        NewUIManager2.Instance.clickdrawaudio.Play();
                    }
                    // On a hit, a clone stands in at the same spot with its highlight children on.
                    // The original is hidden, and the hidden cell is what the refill later treats
                    // as the hole.
                    m_cloneChess = CloneChess(m_cloneChess, Column2.Instance.ChessArray[m_selectChessindex]);
                    //点击后激活触碰效果
                    m_cloneChess.transform.GetChild(1).gameObject.SetActive(true);
                    m_cloneChess.transform.GetChild(1).gameObject.SetActive(true);
                    m_cloneChess.transform.GetChild(2).gameObject.SetActive(true);
                    // The hidden original keeps its transform, so CheckChessIndex still finds this
                    // cell while the finger stays over it.
                    Column2.Instance.ChessArray[m_selectChessindex].SetActive(false);
                }
                else
                {
                    m_selectChessindex = -1;
                }
            }
        }
        else
        {
            // In put-off mode a press only records the tapped cell; PressUp removes it.
            Vector3 clickpos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            m_PutoffChessindex = CheckChessIndex(clickpos);
        }
    }
    /// <summary>
    /// 拖动过程中是否有需要求和的方块元素
    /// </summary>
    void PressDrag()
    {
        // Runs in normal mode only, and only after PressDown left a clone and a valid selection. A
        // destroyed clone compares equal to null under Unity's equality rules, which ends the drag
        // handling.
        if (NewUIManager2.Instance.pressputoffBtn == false)
        {
            //克隆方块的索引值和原始方块的索引值不一致且不是-1
            if (m_cloneChess != null && m_selectChessindex != -1)
            {
                // The clone does not follow the finger; only the cell under the finger is tracked.
                Vector3 currentmousepos = Input.mousePosition;
                Vector3 m_vec = Camera.main.ScreenToWorldPoint(currentmousepos);
                //移动过程中当前选择方块的索引
                m_onDragChessindex = CheckChessIndex(m_vec);
                //方块索引值相同或超过屏幕显示区域
                if (m_onDragChessindex == m_selectChessindex || m_onDragChessindex < 0)
                {
                    //让线渲染器回到原点，Vector3置0
                    m_ChildLineRenderer.SetPosition(0, Vector3.zero);
                    m_ChildLineRenderer.SetPosition(1, Vector3.zero);
                    // Over the selected cell or off the board, the line is reset, the target is
                    // cleared and every lit cell is unlit. AlreadyPlay is also reset, so the next
                    // valid connection plays its sound again.
                    m_findAddChess = null;//离开方块
                    //方块恢复原来状态
                    for (int i = 0; i < Column2.Instance.ChessArray.Length; i++)
                    {
                        if (Column2.Instance.ChessArray[i].transform.GetChild(1).gameObject.activeSelf)
                        {
                            Column2.Instance.ChessArray[i].transform.GetChild(1).gameObject.SetActive(false);
                            Column2.Instance.ChessArray[i].transform.GetChild(2).gameObject.SetActive(false);
                        }
                    }
                    Draw = false;
                    AlreadyPlay = false;
                }
                else
                {
                    // Valid target test: equal text values and cells at most one column and one
                    // row apart. From index 12 (2,2), index 18 (3,3) qualifies and index 14 (2,4)
                    // does not.
                    m_onDragChess = Column2.Instance.ChessArray[m_onDragChessindex];
                    //克隆方块的值
                    string m_cloneValue = GetChessText(m_cloneChess);
                    //放下却已经离开的方块的值
                    string m_chessValue = GetChessText(m_onDragChess);
                    //初始方块的横纵坐标
                    int m_firstChessX = ChessColRow(m_selectChessindex).column;
                    int m_firstChessY = ChessColRow(m_selectChessindex).row;
                    //目标方块的横纵坐标
                    int m_secondChessX = ChessColRow(m_onDragChessindex).column;
                    int m_secondChessY = ChessColRow(m_onDragChessindex).row;

                    int absX = Mathf.Abs(m_firstChessX - m_secondChessX);
                    int absY = Mathf.Abs(m_firstChessY - m_secondChessY);
                    // Values are compared as strings here, not parsed.
                    if (m_cloneValue.Equals(m_chessValue) && absX <= 1 && absY <= 1)
                    {
                        m_ChildLineRenderer.SetPosition(0, m_cloneChess.transform.position);
                        m_ChildLineRenderer.SetPosition(1, m_onDragChess.transform.position);
                        Draw = true;
                        //找到可以相加的方块
                        m_findAddChess = m_onDragChess;
                        //更改方块父对象的编号，让将要还原的方块在第二个else被上色
                        int targetIndex = CheckChessIndex(m_onDragChess.transform.position);
                        for (int i = 0; i < Column2.Instance.ChessArray.Length; i++)
                        {
                            if (i == targetIndex)
                            {
                                //方块点击后的状态
                                Column2.Instance.ChessArray[i].transform.GetChild(1).gameObject.SetActive(true);
                                Column2.Instance.ChessArray[i].transform.GetChild(2).gameObject.SetActive(true);
                                Column2.Instance.ChessArray[i].transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/BG/b");
                                Column2.Instance.ChessArray[i].transform.GetChild(1).GetComponent<ParticleSystem>().startColor = new Color(145f / 255f, 211f / 255f, 244f / 255f, 255f / 255f);
                            }
                            else
                            {
                                Column2.Instance.ChessArray[i].transform.GetChild(1).gameObject.SetActive(false);
                                Column2.Instance.ChessArray[i].transform.GetChild(2).gameObject.SetActive(false);
                            }
                        }
                        // The clone's own particle highlight goes off once it is linked to a
                        // target.
                        m_cloneChess.transform.GetChild(1).gameObject.SetActive(false);
                    }
                    else
                    {
                        //让线渲染器回到原点，置0
                        m_ChildLineRenderer.SetPosition(0, Vector3.zero);
                        m_ChildLineRenderer.SetPosition(1, Vector3.zero);
                        // An invalid cell clears the line and target but keeps AlreadyPlay.
                        // Returning straight to the same valid target therefore plays no sound
                        // until the finger leaves through the selected cell or off the board.
                        m_findAddChess = null;//离开方块
                        Draw = false;//更改状态以防再画方图
                    }
                }
            }
            else
            {
                return;
            }
            //画直线的音效控制
            if (NewUIManager2.Instance.Soundbtn.GetComponent<AudioSource>().enabled && Draw && !AlreadyPlay)
            {
                // The line sound plays once per connection.
                NewUIManager2.Instance.clickdrawaudio.clip = Resources.Load<AudioClip>("Audio/mode2click");
                NewUIManager2.Instance.clickdrawaudio.Play();
                AlreadyPlay = true;//改变状态
            }
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// In normal mode, a release either finishes a merge or cancels the press.
    /// </summary>
    void PressUp()
    {
        if (NewUIManager2.Instance.pressputoffBtn == false)
        {
            //拖动过程中找到了可以相加的方块，且克隆方块不为空
            if (m_findAddChess != null && m_cloneChess != null)
            {
                // Both indices are taken again from positions; the clone sits on the selected
                // cell, so its index is that cell's index.
                int m_findAddChessIndex = CheckChessIndex(m_findAddChess.transform.position);
                int m_cloneChessIndex = CheckChessIndex(m_cloneChess.transform.position);
                //拖动过程中索引值不相同
                if (m_findAddChessIndex != m_cloneChessIndex)
                {
                    //找到方块的横纵坐标
                    int findX = ChessColRow(m_findAddChessIndex).column;
                    int findY = ChessColRow(m_findAddChessIndex).row;
                    //克隆方块的横纵坐标
                    int cloneX = ChessColRow(m_cloneChessIndex).column;
                    int cloneY = ChessColRow(m_cloneChessIndex).row;
                    //将以上两对横纵坐标相加的绝对值
                    int absX = Mathf.Abs(findX - cloneX);
                    int absY = Mathf.Abs(findY - cloneY);
                    //判断条件：如果方块上托起的值和克隆块上托起的值相等，且相加的绝对值都小于等于1
                    if (m_findAddChess.GetComponentInChildren<GUIText>().text.Equals(m_cloneChess.GetComponentInChildren<GUIText>().text) && absX <= 1 && absY <= 1)
                    {
                        // The merge checks pass, so the target's highlight is removed and every
                        // cell's highlight sprite and particle colour go back to the yellow
                        // defaults.
                        m_findAddChess.transform.GetChild(1).gameObject.SetActive(false);
                        m_findAddChess.transform.GetChild(2).gameObject.SetActive(false);
                        //恢复原来方块颜色
                        for (int i = 0; i < Column2.Instance.ChessArray.Length; i++)
                        {
                            Column2.Instance.ChessArray[i].transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/BG/y");
                            Column2.Instance.ChessArray[i].transform.GetChild(1).GetComponent<ParticleSystem>().startColor = new Color(222 / 255f, 185 / 255f, 75 / 255f, 255 / 255f);
                        }
                        // Sum starts the tween chain Sum → OncompleteofAdd → CompleteScale →
                        // OncompleteAddNew, which reuses m_cloneChess and m_findAddChess.
                        Sum(m_findAddChess.GetComponentInChildren<GUIText>().text);
                        // Input stays locked until OncompleteAddNew finishes the refill.
                        transform.GetComponent<BoxCollider2D>().enabled = false;
                        GlobalParameter.Instance.CanPress2 = false;
                        m_ChildLineRenderer.SetPosition(0, Vector3.zero);
                        m_ChildLineRenderer.SetPosition(1, Vector3.zero);
                    }
                    else//两个值不相等重置方块
                    {
                        // Cancel path: restores highlight defaults, shows the original again and
                        // destroys the clone. If no block was selected, it returns without
                        // touching anything.
                        if (m_selectChessindex > -1)
                        {
                            for (int i = 0; i < Column2.Instance.ChessArray.Length; i++)
                            {
                                Column2.Instance.ChessArray[i].transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/BG/y");
                                Column2.Instance.ChessArray[i].transform.GetChild(1).GetComponent<ParticleSystem>().startColor = new Color(222 / 255f, 185 / 255f, 75 / 255f, 255 / 255f);
                                Column2.Instance.ChessArray[i].transform.GetChild(1).gameObject.SetActive(false);
                                Column2.Instance.ChessArray[i].transform.GetChild(2).gameObject.SetActive(false);
                            }
                            // Showing the original again means no inactive cell is left for a
                            // refill to find.
                            if (!Column2.Instance.ChessArray[m_selectChessindex].activeSelf)
                            {
                                Column2.Instance.ChessArray[m_selectChessindex].SetActive(true);
                            }
                            // Clears the clone; m_findAddChess is left as it is.
                            Destroy(m_cloneChess);
                            if (m_ChildLineRenderer.GetPosition(0) != Vector3.zero && m_ChildLineRenderer.GetPosition(1) != Vector3.zero)
                            {
                                m_ChildLineRenderer.SetPosition(0, Vector3.zero);
                                m_ChildLineRenderer.SetPosition(1, Vector3.zero);
                            }
                            // Clearing the touch flag lets the idle hint countdown resume.
                            m_TouchScreen = false;
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                else//索引值相同重置方块
                {
                    // Same cancel steps as above, used when the target and the clone resolve to
                    // the same cell.
                    if (m_selectChessindex > -1)
                    {
                        for (int i = 0; i < Column2.Instance.ChessArray.Length; i++)
                        {
                            Column2.Instance.ChessArray[i].transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/BG/y");
                            Column2.Instance.ChessArray[i].transform.GetChild(1).GetComponent<ParticleSystem>().startColor = new Color(222 / 255f, 185 / 255f, 75 / 255f, 255 / 255f);
                            Column2.Instance.ChessArray[i].transform.GetChild(1).gameObject.SetActive(false);
                            Column2.Instance.ChessArray[i].transform.GetChild(2).gameObject.SetActive(false);
                        }
                        if (!Column2.Instance.ChessArray[m_selectChessindex].activeSelf)
                        {
                            Column2.Instance.ChessArray[m_selectChessindex].SetActive(true);
                        }
                        Destroy(m_cloneChess);
                        if (m_ChildLineRenderer.GetPosition(0) != Vector3.zero && m_ChildLineRenderer.GetPosition(1) != Vector3.zero)
                        {
                            m_ChildLineRenderer.SetPosition(0, Vector3.zero);
                            m_ChildLineRenderer.SetPosition(1, Vector3.zero);
                        }
                        m_TouchScreen = false;
                    }
                    else
                    {
                        return;
                    }
                }
            }
            else//找到的相同方块为null重置方块
            {
                // Same cancel steps, used when the drag found no valid target.
                if (m_selectChessindex > -1)
                {
                    for (int i = 0; i < Column2.Instance.ChessArray.Length; i++)
                    {
                        Column2.Instance.ChessArray[i].transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/BG/y");
                        Column2.Instance.ChessArray[i].transform.GetChild(1).GetComponent<ParticleSystem>().startColor = new Color(222 / 255f, 185 / 255f, 75 / 255f, 255 / 255f);
                        Column2.Instance.ChessArray[i].transform.GetChild(1).gameObject.SetActive(false);
                        Column2.Instance.ChessArray[i].transform.GetChild(2).gameObject.SetActive(false);
                    }
                    if (!Column2.Instance.ChessArray[m_selectChessindex].activeSelf)
                    {
                        Column2.Instance.ChessArray[m_selectChessindex].SetActive(true);
                    }
                    Destroy(m_cloneChess);
                    if (m_ChildLineRenderer.GetPosition(0) != Vector3.zero && m_ChildLineRenderer.GetPosition(1) != Vector3.zero)
                    {
                        m_ChildLineRenderer.SetPosition(0, Vector3.zero);
                        m_ChildLineRenderer.SetPosition(1, Vector3.zero);
                    }
                    m_TouchScreen = false;
                }
                else
                {
                    return;
                }
            }
        }
        else
        {
            // Put-off mode: acts only when PressDown recorded a tapped cell.
            if (m_PutoffChessindex > -1)
            {
                // Plays the removal sound when the AudioSource found in NewUIManager2's parent
                // chain is enabled.
                if (NewUIManager2.Instance.gameObject.GetComponentInParent<AudioSource>().enabled)
                {
                    NewUIManager2.Instance.sourceaudio.clip = Resources.Load<AudioClip>("Audio/putoff");
                    NewUIManager2.Instance.sourceaudio.Play();
                }
                // Input is locked until the refill started by Update's itweencallback branch ends
                // in OncompleteAddNew.
                GlobalParameter.Instance.CanPress2 = false;
                transform.GetComponent<BoxCollider2D>().enabled = false;
                m_putoffChess = GameManager2.Instance.Prefab;
                // A fresh prefab copy at the tapped cell takes the block's value, sprite and font
                // size, so it shrinks in place of the block.
                GameObject PutoffClone = Instantiate(m_putoffChess, Column2.Instance.ChessArray[m_PutoffChessindex].transform.position, Quaternion.identity);
                PutoffClone.GetComponentInChildren<GUIText>().text = Column2.Instance.ChessArray[m_PutoffChessindex].GetComponentInChildren<GUIText>().text;
                ChangeBgColor(PutoffClone);
                PutoffClone.GetComponentInChildren<GUIText>().fontSize = Column2.Instance.ChessArray[m_PutoffChessindex].GetComponentInChildren<GUIText>().fontSize;
                // The hidden original is the hole that cutcallback refills.
                Column2.Instance.ChessArray[m_PutoffChessindex].SetActive(false);
                // The components are added before the tween starts so they are present when the
                // completion message arrives.
                PutoffClone.AddComponent<Textfont>();
                PutoffClone.AddComponent<Model1And2Chess>();
                // Shrinks the copy to zero over 0.5 s. By default iTween sends the "Complete"
                // message with the copy as its argument to the tweened object itself, so the
                // handler must live on one of the copy's components.
                iTween.ScaleTo(PutoffClone, iTween.Hash("time", 0.5f, "scale", Vector3.zero, "onComplete", "Complete", "onCompleteparams", PutoffClone));
            }
        }
    }
}

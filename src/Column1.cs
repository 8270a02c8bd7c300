/*
 * Builds one column of the mode-one board and, once the scene holds 25 Chess-tagged tiles, either
 * seeds and saves a fresh board or restores a saved one. Awake locks input by disabling the
 * playing background's collider and CanPress1. Start then takes one of two paths. IniPanel drops
 * random tiles into place and runs ScanPanel. The load path places tiles directly and restores
 * panel1.json, health and scores. The PlayerPrefs key InitPanel1 picks the path, and IniPanel sets
 * it to 1 after building a full board.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using LitJson;

/// <summary>
/// One column of the mode-one board. Each instance spawns intRowNum tiles at x = ColumnNumber *
/// ColSpace, so column 3 sits at 2.4 with the default 0.8 spacing.
/// </summary>
public class Column1 : MonoBehaviour
{

    /// <summary>
    /// Every column's Awake reassigns this, so it points at the most recently created column.
    /// </summary>
    public static Column1 Instance;

    internal Sprite[] ChessBG;
    /// <summary>
    /// Set by ColumnManager1 after AddComponent; tiles go to x = ColumnNumber * ColSpace, so the
    /// -999 default would place them at -799.2.
    /// </summary>
    internal int ColumnNumber = -999;

    /// <summary>
    /// FindGameObjectsWithTag searches the whole scene, so this holds every column's tiles; a
    /// length of 25 is read as all five columns being present.
    /// </summary>
    internal GameObject[] ChessArray;
    void Awake()
    {

       
       Instance = this;
       
       // Each new column repeats this lock, so input stays off until PressClick or the load path
       // switches it back on.
       NewUIManager1.Instance.PlayingBg.GetComponent<BoxCollider2D>().enabled = false;
        GlobalParameter.Instance.CanPress1 = false;

        ChessBG = Resources.LoadAll<Sprite>("Sprites/MyAtlas/ChessAtlas");
    }

    void Start()
    {      

            // GetInt returns 0 for a missing key, so a first run takes the fresh-board path.
            if (PlayerPrefs.GetInt("InitPanel" + 1.ToString()) != 1)
            {
                IniPanel();
            }
            else
            {
                for (int i = 0; i < GameManager1.intRowNum; i++)
                {
                    GameObject prefab = GameManager1.Instance.Prefab;
                    // Saved boards skip the drop: row i sits straight at y = -i * RowSpace, e.g.
                    // row 3 at -2.4; SetParent with false keeps these values as local coordinates
                    // under the column.
                    GameObject obj = Instantiate(prefab, new Vector3((ColumnNumber) * GameManager1.Instance.ColSpace, -i * GameManager1.Instance.RowSpace, prefab.transform.position.z), Quaternion.identity);
                    obj.transform.SetParent(transform, false);
                        obj.transform.localScale = new Vector3(GameManager1.Instance.PrefabScale, GameManager1.Instance.PrefabScale, GameManager1.Instance.PrefabScale);

                    publicScrpit.ScriptHelper.ChangeFontsize(obj);
                }

                // Only tiles created so far are found, so a column whose Start runs before the
                // others sees fewer than 25.
                ChessArray = GameObject.FindGameObjectsWithTag("Chess");

            
                Saving.LoadingPanel1or2("panel1.json", ChessArray, ChessBG);


            
                   // A missing Model1Health key yields 0; the value goes to HealImgShow for
                   // display.
                   CtrlManager1.Instance.health = PlayerPrefs.GetInt("Model1Health");
                    publicScrpit.ScriptHelper.HealImgShow(CtrlManager1.Instance.health, NewUIManager1.Instance.Health);
                    Debug.Log("--load panel,the health is : " + CtrlManager1.Instance.health);
                
                    publicScrpit.ScriptHelper.LoadingMap(NewUIManager1.Instance.scoreTxt, NewUIManager1.Instance.BestScoreTxt, "Model1Score", "Model1BestScore");    
         

                // This path has no tween to wait for, so input is reopened here rather than
                // through PressClick.
                GlobalParameter.Instance.CheckInitModel1 = true;

                NewUIManager1.Instance.PlayingBg.GetComponent<BoxCollider2D>().enabled = true;
                GlobalParameter.Instance.CanPress1 = true;
              

            }

        
    }

    /// <summary>
    /// Breaks up three equal tiles in a line or an L. ChessArray is read as five-wide rows, so i±1
    /// is a horizontal neighbour within the same five and i±5 a vertical one. The middle tile of
    /// each match loses one, or becomes 2 if it was 1: 3,3,3 turns into 3,2,3. Nothing happens
    /// until all 25 tiles exist.
    /// </summary>
    void ScanPanel()
    {
        if (ChessArray.Length == 25)
        {
            for (int i = 1; i < ChessArray.Length - 1; i++)
            {
                // Horizontal triples centred on i: i % 5 != 0 and != 4 keep i-1 and i+1 in i's
                // row, e.g. i = 5 is skipped because tile 4 ends the row above.
                if (i % 5 != 0 && i % 5 != 4 && ChessArray[i - 1].GetComponentInChildren<GUIText>().text == ChessArray[i].GetComponentInChildren<GUIText>().text && ChessArray[i].GetComponentInChildren<GUIText>().text == ChessArray[i + 1].GetComponentInChildren<GUIText>().text)
                {
                    // Changes are written back at once, so later checks in this pass compare
                    // against the new values.
                    int number = int.Parse(ChessArray[i].GetComponentInChildren<GUIText>().text);

                    if (number > 1)
                    {
                        ChessArray[i].GetComponentInChildren<GUIText>().text = (int.Parse(ChessArray[i].GetComponentInChildren<GUIText>().text) - 1).ToString();
                    }
                    else
                    {
                        ChessArray[i].GetComponentInChildren<GUIText>().text = 2.ToString();
                    }

                    // The sprite is chosen by the tile value itself, so a tile showing 4 uses
                    // atlas index 4.
                    ChessArray[i].GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, int.Parse(ChessArray[i].GetComponentInChildren<GUIText>().text));
                }
            }

            // Vertical triples: i runs 5–19 so i-5 and i+5 both exist; a step of 5 never leaves
            // the column.
            for (int i = 5; i < ChessArray.Length - 5; i++)
            {
                if (ChessArray[i - 5].GetComponentInChildren<GUIText>().text == ChessArray[i].GetComponentInChildren<GUIText>().text && ChessArray[i].GetComponentInChildren<GUIText>().text == ChessArray[i + 5].GetComponentInChildren<GUIText>().text)
                {
                    int number = int.Parse(ChessArray[i].GetComponentInChildren<GUIText>().text);

                    if (number > 1)
                    {
                        ChessArray[i].GetComponentInChildren<GUIText>().text = (int.Parse(ChessArray[i].GetComponentInChildren<GUIText>().text) - 1).ToString();
                    }
                    else
                    {
                        ChessArray[i].GetComponentInChildren<GUIText>().text = 2.ToString();
                    }

                      ChessArray[i].GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, int.Parse(ChessArray[i].GetComponentInChildren<GUIText>().text));

                }
            }

            // Corner at i with arms left (i-1) and up (i-5); starting at 6 and skipping i % 5 == 0
            // keeps both in range, e.g. i = 6 compares 5, 6 and 1.
            for (int i = 6; i < ChessArray.Length; i++)
            {
                if (i % 5 != 0 && ChessArray[i - 1].GetComponentInChildren<GUIText>().text == ChessArray[i].GetComponentInChildren<GUIText>().text && ChessArray[i].GetComponentInChildren<GUIText>().text == ChessArray[i - 5].GetComponentInChildren<GUIText>().text)
                {
                    int number = int.Parse(ChessArray[i].GetComponentInChildren<GUIText>().text);

                    if (number > 1)
                    {
                        ChessArray[i].GetComponentInChildren<GUIText>().text = (int.Parse(ChessArray[i].GetComponentInChildren<GUIText>().text) - 1).ToString();
                    }
                    else
                    {
                        ChessArray[i].GetComponentInChildren<GUIText>().text = 2.ToString();
                    }

                      ChessArray[i].GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, int.Parse(ChessArray[i].GetComponentInChildren<GUIText>().text));

                }
            }

            // Corner at i with arms left and down; i < 20 keeps i+5 under 25, e.g. i = 1 compares
            // 0, 1 and 6.
            for (int i = 1; i < ChessArray.Length - 5; i++)
            {
                if (i % 5 != 0 && ChessArray[i - 1].GetComponentInChildren<GUIText>().text == ChessArray[i].GetComponentInChildren<GUIText>().text && ChessArray[i].GetComponentInChildren<GUIText>().text == ChessArray[i + 5].GetComponentInChildren<GUIText>().text)
                {
                    int number = int.Parse(ChessArray[i].GetComponentInChildren<GUIText>().text);

                    if (number > 1)
                    {
                        ChessArray[i].GetComponentInChildren<GUIText>().text = (int.Parse(ChessArray[i].GetComponentInChildren<GUIText>().text) - 1).ToString();
                    }
                    else
                    {
                        ChessArray[i].GetComponentInChildren<GUIText>().text = 2.ToString();
                    }

                       ChessArray[i].GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, int.Parse(ChessArray[i].GetComponentInChildren<GUIText>().text));

                }
            }

            // Corner at i with arms up and right; i % 5 != 4 stops i+1 wrapping, e.g. i = 9 is
            // skipped because 10 starts a new row.
            for (int i = 5; i < ChessArray.Length - 1; i++)
            {
                if (i % 5 != 4 && ChessArray[i - 5].GetComponentInChildren<GUIText>().text == ChessArray[i].GetComponentInChildren<GUIText>().text && ChessArray[i].GetComponentInChildren<GUIText>().text == ChessArray[i + 1].GetComponentInChildren<GUIText>().text)
                {
                    int number = int.Parse(ChessArray[i].GetComponentInChildren<GUIText>().text);

                    if (number > 1)
                    {
                        ChessArray[i].GetComponentInChildren<GUIText>().text = (int.Parse(ChessArray[i].GetComponentInChildren<GUIText>().text) - 1).ToString();
                    }
                    else
                    {
                        ChessArray[i].GetComponentInChildren<GUIText>().text = 2.ToString();
                    }

                       ChessArray[i].GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, int.Parse(ChessArray[i].GetComponentInChildren<GUIText>().text));

                }
            }

            // Corner at i with arms right and down; i < 19 still covers every such corner, since
            // 19 ends a row and 20 onward has no row below.
            for (int i = 0; i < ChessArray.Length - 6; i++)
            {
                if (i % 5 != 4 && ChessArray[i + 1].GetComponentInChildren<GUIText>().text == ChessArray[i].GetComponentInChildren<GUIText>().text && ChessArray[i].GetComponentInChildren<GUIText>().text == ChessArray[i + 5].GetComponentInChildren<GUIText>().text)
                {
                    int number = int.Parse(ChessArray[i].GetComponentInChildren<GUIText>().text);

                    if (number > 1)
                    {
                        ChessArray[i].GetComponentInChildren<GUIText>().text = (int.Parse(ChessArray[i].GetComponentInChildren<GUIText>().text) - 1).ToString();
                    }
                    else
                    {
                        ChessArray[i].GetComponentInChildren<GUIText>().text = 2.ToString();
                    }

                      ChessArray[i].GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, int.Parse(ChessArray[i].GetComponentInChildren<GUIText>().text));

                }
            }
            
        }
    }

    /// <summary>
    /// Spawns this column's tiles with random values 1–5 and tweens them into rows. The column that
    /// brings the scene to 25 tiles then resolves triples, saves on the first run and schedules
    /// PressClick.
    /// </summary>
    internal void IniPanel()
    {
        for (int i = 0; i < GameManager1.intRowNum; i++)
        {
            GameObject prefab = GameManager1.Instance.Prefab;
            // Every tile starts at the same height; chessLength is an int, so 4 / 2 = 2 and the
            // start is 0.8 - 2 = -1.2 with defaults.
            GameObject obj = Instantiate(prefab, new Vector3((ColumnNumber) * GameManager1.Instance.ColSpace, GameManager1.Instance.RowSpace - GameManager1.Instance.chessLength / 2, prefab.transform.position.z), Quaternion.identity);
            obj.transform.SetParent(transform, false);
                obj.transform.localScale = new Vector3(GameManager1.Instance.PrefabScale, GameManager1.Instance.PrefabScale, GameManager1.Instance.PrefabScale);

            // Integer Random.Range excludes its upper bound, giving 1 to 5.
            obj.GetComponentInChildren<GUIText>().text = UnityEngine.Random.Range(1, 6).ToString();

            publicScrpit.ScriptHelper.ChangeFontsize(obj);

            obj.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, int.Parse(obj.GetComponentInChildren<GUIText>().text));


            // Tile i falls i rows in 0.5 s from the shared start, e.g. i = 3 falls 2.4.
            LeanTween.move(obj, new Vector3(obj.transform.position.x, -i * GameManager1.Instance.RowSpace + obj.transform.position.y, obj.transform.position.z), 0.5F);
            
        }

        ChessArray = GameObject.FindGameObjectsWithTag("Chess");

        // A second pass is needed because a decrement can form a new triple, e.g. a tile going
        // from 3 to 2 can complete a 2,2,2 line.
        ScanPanel();
        ScanPanel();

        if (ChessArray.Length == 25)
        {
            GlobalParameter.Instance.CheckInitModel1 = true;

            PlayerPrefs.SetInt("InitPanel" + 1.ToString(), 1);
            // 0 is the default for a missing key, so this saves only once; the flag is then set to
            // 1 in both GlobalParameter and PlayerPrefs.
            if (PlayerPrefs.GetInt("SaveModel1Panel") == 0)
            {               
                    Saving.SavingPanel1or2(ChessArray, "panel1.json");


              

                
                    publicScrpit.ScriptHelper.SavingMap(ChessArray, NewUIManager1.Instance.scoreTxt, NewUIManager1.Instance.BestScoreTxt, GlobalParameter.Instance.Model1Score, GlobalParameter.Instance.Model1BestScore, GlobalParameter.Instance.Model1MaxNum, "Model1Score", "Model1BestScore", "Model1MaxNum");
                
                GlobalParameter.Instance.SaveModel1Panel = 1;
                PlayerPrefs.SetInt("SaveModel1Panel", GlobalParameter.Instance.SaveModel1Panel);

            }

            // 0.6 s outlasts the 0.5 s drop tween, so input returns after the tiles land.
            Invoke("PressClick", 0.6f);

        }
    }

    /// <summary>
    /// Called through Invoke by name, so the string there must match this method.
    /// </summary>
    void PressClick()
    {
        NewUIManager1.Instance.PlayingBg.GetComponent<BoxCollider2D>().enabled = true;
        GlobalParameter.Instance.CanPress1 = true;
    }
}

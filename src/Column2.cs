/*
 * Builds one column of the mode-two board, whose tiles carry 1, 2, 4, 8 or 16. Awake locks input
 * and loads the atlas. Start either spawns a fresh column through IniPanel or, when InitPanel2 is
 * 1, places tiles directly. On that load path, the column that completes the 25 tiles restores
 * panel2.json and the scores. Fresh values come from RandomNum, which draws against five shared
 * quotas r1–r5 in GlobalParameter, and AssignBG maps each value to a sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using LitJson;

public class Column2 : MonoBehaviour
{

    /// <summary>
    /// Reassigned by every column's Awake, so it refers to the latest column.
    /// </summary>
    public static Column2 Instance;

    internal Sprite[] ChessBG;
    internal int ColumnNumber = -999;

    /// <summary>
    /// Replaced in Start or IniPanel by FindGameObjectsWithTag, which returns every Chess tile in
    /// the scene.
    /// </summary>
    internal GameObject[] ChessArray = new GameObject[25];
    void Awake()
    {
        Instance = this;

        // Each new column repeats this lock; PressClick or the completed load path lifts it.
        NewUIManager2.Instance.PlayingBg.GetComponent<BoxCollider2D>().enabled = false;
        GlobalParameter.Instance.CanPress2 = false;

        ChessBG = Resources.LoadAll<Sprite>("Sprites/MyAtlas/ChessAtlas");
    }

    
    void Start()
    {
        // A missing InitPanel2 key reads as 0, so the first run builds a fresh board.
        if (PlayerPrefs.GetInt("InitPanel" + 2.ToString()) != 1)
        {
            IniPanel();
        }
        else
        {
            for (int i = 0; i < GameManager2.intRowNum; i++)
            {
                GameObject prefab = GameManager2.Instance.Prefab;
                // Saved boards skip the drop: row i goes straight to y = -i * RowSpace, e.g. row 4
                // at -3.2.
                GameObject obj = Instantiate(prefab, new Vector3((ColumnNumber) * GameManager2.Instance.ColSpace, -i * GameManager2.Instance.RowSpace, prefab.transform.position.z), Quaternion.identity);
                obj.transform.SetParent(transform, false);
                    obj.transform.localScale = new Vector3(GameManager2.Instance.PrefabScale, GameManager2.Instance.PrefabScale, GameManager2.Instance.PrefabScale);

                publicScrpit.ScriptHelper.ChangeFontsize(obj);
               

            }

            ChessArray = GameObject.FindGameObjectsWithTag("Chess");

            // Only the column that brings the scene to 25 tiles restores the board, so the loader
            // gets the full set.
            if (ChessArray.Length == 25)
            {

               Saving.LoadingPanel1or2("panel2.json", ChessArray, ChessBG);


                publicScrpit.ScriptHelper.LoadingMap((NewUIManager2.Instance.scoreTxt), (NewUIManager2.Instance.BestScoreTxt),"Model2Score","Model2BestScore"); 
                
                GlobalParameter.Instance.CheckInitModel2 = true;

                NewUIManager2.Instance.PlayingBg.GetComponent<BoxCollider2D>().enabled = true;
                GlobalParameter.Instance.CanPress2 = true;
               
                // Set to 1 both here and after the first save in IniPanel.
                GlobalParameter.Instance.LoadingMode2 = 1;
            }
        }

    }
    /// <summary>
    /// Spawns tiles with quota-drawn values and tweens them into rows. Once 25 tiles exist, it
    /// refills the quotas and marks mode two initialized. On the first run it also saves the board
    /// and scores. PressClick is scheduled for every column, full board or not.
    /// </summary>
    internal void IniPanel()
    {
        for (int i = 0; i < GameManager2.intRowNum; i++)
        {
            GameObject prefab = GameManager2.Instance.Prefab;
            // Same start height for all rows: integer 4 / 2 = 2, so 0.8 - 2 = -1.2 with defaults.
            GameObject obj = Instantiate(prefab, new Vector3((ColumnNumber) * GameManager2.Instance.ColSpace, GameManager2.Instance.RowSpace - GameManager2.Instance.chessLength / 2, prefab.transform.position.z), Quaternion.identity);
            obj.transform.SetParent(transform, false);
                obj.transform.localScale = new Vector3(GameManager2.Instance.PrefabScale, GameManager2.Instance.PrefabScale, GameManager2.Instance.PrefabScale);

            // RandomNum writes the text and calls AssignBG, so the sprite is set here as well.
            RandomNum(obj);
            publicScrpit.ScriptHelper.ChangeFontsize(obj);

            // Tile i falls i rows in 0.5 s, e.g. i = 2 drops 1.6.
            LeanTween.move(obj, new Vector3(obj.transform.position.x, -i * GameManager2.Instance.RowSpace + obj.transform.position.y, obj.transform.position.z), 0.5F);
        }

        ChessArray = GameObject.FindGameObjectsWithTag("Chess");
        if (ChessArray.Length == 25)
        {
            // Five of each of the five values gives 25 draws, one per tile of a full board.
            GlobalParameter.Instance.r1 = 5;
            GlobalParameter.Instance.r2 = 5;
            GlobalParameter.Instance.r3 = 5;
            GlobalParameter.Instance.r4 = 5;
            GlobalParameter.Instance.r5 = 5;

            GlobalParameter.Instance.CheckInitModel2 = true;

            PlayerPrefs.SetInt("InitPanel" + 2.ToString(), 1);

            // 0 is the default for a missing key; the flag is set to 1 below, so this save runs
            // once.
            if (PlayerPrefs.GetInt("SaveModel2Panel") == 0)
            {
                
                    Saving.SavingPanel1or2(ChessArray, "panel2.json");
               
                // The score labels must hold integer text here, or int.Parse throws
                // FormatException.
                GlobalParameter.Instance.Model2Score = int.Parse(NewUIManager2.Instance.scoreTxt.text);
                PlayerPrefs.SetInt("Model2Score", GlobalParameter.Instance.Model2Score);

                GlobalParameter.Instance.Model2BestScore = int.Parse(NewUIManager2.Instance.BestScoreTxt.text);
                PlayerPrefs.SetInt("Model2BestScore", GlobalParameter.Instance.Model2BestScore);

                GlobalParameter.Instance.SaveModel2Panel = 1;
                PlayerPrefs.SetInt("SaveModel2Panel", GlobalParameter.Instance.SaveModel2Panel);

                GlobalParameter.Instance.LoadingMode2 = 1;
            }
        }
        // 1.0 s outlasts the 0.5 s drop tween.
        Invoke("PressClick", 1.0f);
    }

    /// <summary>
    /// Called through Invoke by name, so the string there must match.
    /// </summary>
    void PressClick()
    {
        NewUIManager2.Instance.PlayingBg.GetComponent<BoxCollider2D>().enabled = true;
        GlobalParameter.Instance.CanPress2 = true;
    }
    /// <summary>
    /// Draws 0–99 and maps each 20-wide band to a value: 0–19→1, 20–39→2, 40–59→4, 60–79→8,
    /// 80–99→16. Each value's quota (r1–r5) is decremented on use. If the drawn value's quota is 0,
    /// the first other value with quota left is taken in the order 1, 2, 4, 8. When none remain,
    /// the tile gets 16, or 8 in the last band. Example: 45 with r3 = 0, r1 = 0, r2 = 3 gives 2 and
    /// leaves r2 = 2.
    /// </summary>
    internal void RandomNum(GameObject obj)
    {
        // Integer bounds give 0–99, so exactly one of the five separate ifs below matches.
        int randomNum = UnityEngine.Random.Range(0, 100);

        if (randomNum >= 0 && randomNum <= 19)
        {
            // Quota for 1 is used up: fall back to 2, then 4, then 8, else 16.
            if (GlobalParameter.Instance.r1 == 0)
            {
                if (GlobalParameter.Instance.r2 > 0)
                {
                    obj.GetComponentInChildren<GUIText>().text = 2.ToString();

                    AssignBG(obj);


                    GlobalParameter.Instance.r2 -= 1;
                }
                else if (GlobalParameter.Instance.r3 > 0)
                {
                    obj.GetComponentInChildren<GUIText>().text = 4.ToString();
                    AssignBG(obj);

                    GlobalParameter.Instance.r3 -= 1;
                }
                else if (GlobalParameter.Instance.r4 > 0)
                {
                    obj.GetComponentInChildren<GUIText>().text = 8.ToString();
                    AssignBG(obj);
                    GlobalParameter.Instance.r4 -= 1;
                }
                else
                {
                    obj.GetComponentInChildren<GUIText>().text = 16.ToString();

                    AssignBG(obj);
                    GlobalParameter.Instance.r5 -= 1;
                }
            }
            else
            {
                obj.GetComponentInChildren<GUIText>().text = 1.ToString();

                AssignBG(obj);

                GlobalParameter.Instance.r1 -= 1;
            }
        }

        if (randomNum >= 20 && randomNum <= 39)
        {
            // Quota for 2 is used up: fall back to 1, then 4, then 8, else 16.
            if (GlobalParameter.Instance.r2 == 0)
            {
                if (GlobalParameter.Instance.r1 > 0)
                {
                    obj.GetComponentInChildren<GUIText>().text = 1.ToString();

                    AssignBG(obj);
                    GlobalParameter.Instance.r1 -= 1;
                }
                else if (GlobalParameter.Instance.r3 > 0)
                {
                    obj.GetComponentInChildren<GUIText>().text = 4.ToString();

                    AssignBG(obj);
                    GlobalParameter.Instance.r3 -= 1;
                }
                else if (GlobalParameter.Instance.r4 > 0)
                {
                    obj.GetComponentInChildren<GUIText>().text = 8.ToString();

                    AssignBG(obj);
                    GlobalParameter.Instance.r4 -= 1;
                }
                else
                {
                    obj.GetComponentInChildren<GUIText>().text = 16.ToString();

                    AssignBG(obj);
                    GlobalParameter.Instance.r5 -= 1;
                }
            }
            else
            {
                obj.GetComponentInChildren<GUIText>().text = 2.ToString();

                AssignBG(obj);
                GlobalParameter.Instance.r2 -= 1;
            }
        }

        if (randomNum >= 40 && randomNum <= 59)
        {
            // Quota for 4 is used up: fall back to 1, then 2, then 8, else 16.
            if (GlobalParameter.Instance.r3 == 0)
            {
                if (GlobalParameter.Instance.r1 > 0)
                {
                    obj.GetComponentInChildren<GUIText>().text = 1.ToString();

                    AssignBG(obj);
                    GlobalParameter.Instance.r1 -= 1;
                }
                else if (GlobalParameter.Instance.r2 > 0)
                {
                    obj.GetComponentInChildren<GUIText>().text = 2.ToString();

                    AssignBG(obj);
                    GlobalParameter.Instance.r2 -= 1;
                }
                else if (GlobalParameter.Instance.r4 > 0)
                {
                    obj.GetComponentInChildren<GUIText>().text = 8.ToString();

                    AssignBG(obj);
                    GlobalParameter.Instance.r4 -= 1;
                }
                else
                {
                    obj.GetComponentInChildren<GUIText>().text = 16.ToString();

                    AssignBG(obj);
                    GlobalParameter.Instance.r5 -= 1;
                }
            }
            else
            {
                obj.GetComponentInChildren<GUIText>().text = 4.ToString();

                AssignBG(obj);
                GlobalParameter.Instance.r3 -= 1;
            }
        }

        if (randomNum >= 60 && randomNum <= 79)
        {
            // Quota for 8 is used up: fall back to 1, then 2, then 4, else 16.
            if (GlobalParameter.Instance.r4 == 0)
            {
                if (GlobalParameter.Instance.r1 > 0)
                {
                    obj.GetComponentInChildren<GUIText>().text = 1.ToString();

                    AssignBG(obj);
                    GlobalParameter.Instance.r1 -= 1;
                }
                else if (GlobalParameter.Instance.r2 > 0)
                {
                    obj.GetComponentInChildren<GUIText>().text = 2.ToString();

                    AssignBG(obj);
                    GlobalParameter.Instance.r2 -= 1;
                }
                else if (GlobalParameter.Instance.r3 > 0)
                {
                    obj.GetComponentInChildren<GUIText>().text = 4.ToString();

                    AssignBG(obj);
                    GlobalParameter.Instance.r3 -= 1;
                }
                else
                {
                    obj.GetComponentInChildren<GUIText>().text = 16.ToString();

                    AssignBG(obj);
                    GlobalParameter.Instance.r5 -= 1;
                }
            }
            else
            {
                obj.GetComponentInChildren<GUIText>().text = 8.ToString();

                AssignBG(obj);
                GlobalParameter.Instance.r4 -= 1;
            }
        }

        if (randomNum >= 80 && randomNum <= 99)
        {
            // Quota for 16 is used up: here the last fallback is 8, drawn from r4.
            if (GlobalParameter.Instance.r5 == 0)
            {
                if (GlobalParameter.Instance.r1 > 0)
                {
                    obj.GetComponentInChildren<GUIText>().text = 1.ToString();

                    AssignBG(obj);
                    GlobalParameter.Instance.r1 -= 1;
                }
                else if (GlobalParameter.Instance.r2 > 0)
                {
                    obj.GetComponentInChildren<GUIText>().text = 2.ToString();

                    AssignBG(obj);
                    GlobalParameter.Instance.r2 -= 1;
                }
                else if (GlobalParameter.Instance.r3 > 0)
                {
                    obj.GetComponentInChildren<GUIText>().text = 4.ToString();

                    AssignBG(obj);
                    GlobalParameter.Instance.r3 -= 1;
                }
                else
                {
                    obj.GetComponentInChildren<GUIText>().text = 8.ToString();

                    AssignBG(obj);
                    GlobalParameter.Instance.r4 -= 1;
                }
            }
            else
            {
                obj.GetComponentInChildren<GUIText>().text = 16.ToString();

                AssignBG(obj);
                GlobalParameter.Instance.r5 -= 1;
            }
        }
    }

    /// <summary>
    /// Maps a value to atlas index log2(value) + 1: 1→1, 2→2, 4→3, 8→4, 16→5. Other numbers leave
    /// the sprite unchanged; non-numeric text makes int.Parse throw.
    /// </summary>
    internal void AssignBG(GameObject obj)
    {
        switch (int.Parse(obj.GetComponentInChildren<GUIText>().text))
        {
            case 1:
                obj.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 1);
                break;

            case 2:
                  obj.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 2);
                break;

            case 4:
                   obj.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 3);
                break;

            case 8:
                  obj.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 4);
                break;

            case 16:
                  obj.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(ChessBG, 5);
                break;
        }
    }
}

/*
 * Creates the five Column1 objects for the mode-one board as children of this object. When
 * InitPanel1 is not yet 1, Start only raises a flag. The next Update then starts five coroutines
 * that add columns 0–4 at 0.15 s intervals. Otherwise Start adds all five at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;

public class ColumnManager1 : MonoBehaviour
{
    public static ColumnManager1 Instance;

    /// <summary>
    /// Columns indexed by column number, filled by Start or freash.
    /// </summary>
    internal Column1[] colArray = new Column1[5];

    /// <summary>
    /// Raised in Start for a fresh board and cleared in Update before the coroutines start, so they
    /// start once.
    /// </summary>
    private bool CheckInit1;
    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {

        if (PlayerPrefs.GetInt("InitPanel" + 1.ToString()) != 1)
        {
            CheckInit1 = true;
        }
        else
        {
            for (int i = 0; i < colArray.Length; i++)
            {
                GameObject column = new GameObject();
                colArray[i] = column.AddComponent<Column1>();
                column.transform.SetParent(transform, false);
                column.name = i.ToString();
                colArray[i].ColumnNumber = i;
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (CheckInit1)
        {
            CheckInit1 = false;
            StartCoroutine(freash(0, 0f));
            StartCoroutine(freash(1, 0.15f));
            StartCoroutine(freash(2, 0.3f));
            StartCoroutine(freash(3, 0.45f));
            StartCoroutine(freash(4, 0.6f));
        }
    }
    /// <summary>
    /// ColumnNumber is set after AddComponent but before the new column's Start places tiles.
    /// </summary>
    IEnumerator freash(int col, float delaytime)
    {
        yield return new WaitForSeconds(delaytime);
        GameObject column = new GameObject();
        colArray[col] = column.AddComponent<Column1>();
        column.transform.SetParent(transform, false);
        column.name = col.ToString();
        colArray[col].ColumnNumber = col;
    }
}

/*
 * Builds one five-cell column of the board, and ColumnManager3 creates five of these for 25 cells
 * shared through ChessArray. In Start, a PlayerPrefs flag picks the path. On a first launch,
 * InitPanel seeds three random pieces and saves panel3.json. On later launches, that file is
 * reloaded into the cells and the scores are restored. Both paths set
 * GlobalParameter.CheckInitModel3.
 */
using System;
using System.Timers;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using Facebook.Unity;

public class Column3 : MonoBehaviour
{
	internal GameObject[] ChessArray;
	/// <summary>
	/// Each column's Awake overwrites this, so it refers to the most recently awakened column, and
	/// other scripts reach ChessArray through it.
	/// </summary>
	public static Column3 Instance;
	internal Sprite[] chessBG;
	/// <summary>
	/// Stays -999 until ColumnManager3 assigns 0 to 4. Start multiplies it by ColSpace for x, so it
	/// must be set before Start runs.
	/// </summary>
	internal int ColumnNumber = -999;



	private void Awake()
	{
		Instance = this;
		chessBG = Resources.LoadAll<Sprite> ("Sprites/MyAtlas/ChessAtlas");  //加载图片

	}


	private void Start()
	{
	
		// GetInt returns 0 for a missing key, so a first launch takes the InitPanel branch.
		if (PlayerPrefs.GetInt ("InitPanel3") != 1) {
			//initpanel
			InitPanel();
		} else {
			

			for (int i = 0; i < 5; i++) {
				//1.Instantiat game object 实例化预设体
				// x comes from the column index and y steps downward by row. For example, column
				// 2, row 3 sits at (1.6, -2.4) with the default spacing.
				GameObject go = Instantiate (GameManager3.Instance.Prefab, new Vector3 (ColumnNumber * GameManager3.Instance.ColSpace, -i * GameManager3.Instance.RowSpace, 0), Quaternion.identity);

				//2.设置child父对象
				go.transform.SetParent (transform, false);

				// Cells start blank, and LoadPanel3 writes the saved values in afterwards.
				go.GetComponentInChildren<GUIText> ().text = null; 
				go.transform.localScale = new Vector3(GameManager3.Instance.PrefabScale,GameManager3.Instance.PrefabScale,GameManager3.Instance.PrefabScale);
			}
			//step 1 initpanel 
			ChessArray = GameObject.FindGameObjectsWithTag ("Chess");


		
			//step 2 Load panel information

				Saving.LoadPanel3 ("panel3.json", ChessArray,chessBG);
			// After loading, a cell whose text is still null counts as empty and loses its sprite.
			// The values 1, 2 and 3 each get a fixed text color.
			for (int i = 0; i < ChessArray.Length; i++) {

				if (ChessArray [i].GetComponentInChildren<GUIText> ().text == null) {
					ChessArray [i].GetComponent<SpriteRenderer> ().sprite = null;
				}
		

				if (ChessArray [i].GetComponentInChildren<GUIText> ().text == (1).ToString ()) {
					ChessArray [i].GetComponentInChildren<GUIText> ().color = new Color (0.29f, 0.52f, 0.7f, 1);
						
				}
				if (ChessArray [i].GetComponentInChildren<GUIText> ().text == (2).ToString ()) {
					ChessArray [i].GetComponentInChildren<GUIText> ().color = new Color (0f, 0f, 0f, 1);
						
				}
				if (ChessArray [i].GetComponentInChildren<GUIText> ().text == (3).ToString ()) {
					ChessArray [i].GetComponentInChildren<GUIText> ().color = new Color (1f,1f,1f , 1);
						
				}

			}

			

 			NewUIManager3.Instance.scoreTxt.text = PlayerPrefs.GetInt ("Model3Score").ToString ();
			NewUIManager3.Instance.BestScoreTxt.text = PlayerPrefs.GetInt ("Model3BestScore").ToString ();
			PlayerPrefs.GetInt("Model3FreashCount");
			PlayerPrefs.GetInt ("Model3PutoffCount");
			GlobalParameter.Instance.CheckInitModel3 = true;

		}
			


	}

	/// <summary>
	/// Picks three distinct indices in 0..24, since Range's int upper bound is exclusive, and
	/// redraws duplicates. It then calls InitChess on those cells, so ChessArray must hold 25
	/// cells.
	/// </summary>
	void InitNewNumber(){
		List<int> myList = new List<int> ();
		while (myList.Count < 3) {

			int ran = UnityEngine.Random.Range (0, 25);  
			//随机产生int类型的3个范围中数字
			if (!myList.Contains (ran)) {
				myList.Add (ran); 
				//if unique then add it
				//使用List容器存储随机数
			}
		}
		//i使用循环对3个随机数字进行转换
		for (int i = 0; i < myList.Count; i++) {
			//each time will get one ranodm gameobject from the panel array then assign one sprite to it
			ChessArray [myList [i]].GetComponent<Model3Chess> ().InitChess ();
		}

	}
	 
	/// <summary>
	/// Every column calls this on a first launch. FindGameObjectsWithTag returns 25 Chess objects
	/// only once all five columns have made their cells, so only that call seeds and saves.
	/// </summary>
	void InitPanel(){
		
		for (int i = 0; i < 5; i++) {
			//1.Instantiat game object 实例化预设体
			GameObject go = Instantiate (GameManager3.Instance.Prefab, new Vector3 (ColumnNumber * GameManager3.Instance.ColSpace, -i * GameManager3.Instance.RowSpace, 0), Quaternion.identity);

			//2.设置child父对象
			go.transform.SetParent (transform, false);

			go.GetComponentInChildren<GUIText>().text = null; 
			go.transform.localScale = new Vector3(GameManager3.Instance.PrefabScale,GameManager3.Instance.PrefabScale,GameManager3.Instance.PrefabScale);
		}
		//step 1 initpanel 
		ChessArray = GameObject.FindGameObjectsWithTag ("Chess");
		if (ChessArray.Length == 25) {
			GlobalParameter.Instance.CheckInitModel3 = true;
			PlayerPrefs.SetInt ("InitPanel3", 1);
			// A value of 0 means nothing is saved yet. The seeded board and the UI scores are then
			// written out, and the flag is set to 1 so this block is skipped next time.
			if (PlayerPrefs.GetInt ("SaveModel3Panel") == 0) {
				InitNewNumber ();
				Saving.SavingPanel3 (ChessArray, "panel3.json");
				GlobalParameter.Instance.Model3Score = int.Parse (NewUIManager3.Instance.scoreTxt.text);
				PlayerPrefs.SetInt ("Model3Score", GlobalParameter.Instance.Model3Score);

				GlobalParameter.Instance.Model3BestScore = int.Parse (NewUIManager3.Instance.BestScoreTxt.text);
				PlayerPrefs.SetInt ("Model3BestScore", GlobalParameter.Instance.Model3BestScore);
				GlobalParameter.Instance.SaveModel3Panel = 1;
				PlayerPrefs.SetInt ("SaveModel3Panel", GlobalParameter.Instance.SaveModel3Panel);
			}

		}
	}
}

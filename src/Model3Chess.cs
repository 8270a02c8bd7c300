/*
 * Component on each mode 3 cell. Update grows the cell from nothing over the first frames, and
 * InitChess gives it a piece background. Complete, used as a tween callback, empties a cell in
 * Column3's ChessArray and recounts the filled cells.
 */
using System.Timers;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using Facebook.Unity;
using publicScrpit;


public class Model3Chess : MonoBehaviour
{
	public static Model3Chess instance;
	internal Sprite[] ChessBG;
	private int growFontSize=0;
	private float growScale=0;
	private void Awake(){
		instance = this;
		ChessBG = Resources.LoadAll<Sprite> ("Sprites/MyAtlas/ChessAtlas");  //加载图片
	}
	void Update(){
		// Font size climbs 16 per frame and reaches 80 on the fifth. Scale climbs 0.3 per frame
		// while below 1.5 and overwrites any scale set elsewhere.
		if (growFontSize < 80) {
			
				growFontSize += 16;
				transform.GetComponentInChildren<GUIText> ().fontSize = growFontSize;
			
		}
		if (growScale < 1.5f) {
			growScale += 0.3f;

			transform.transform.localScale = new Vector3 (growScale, growScale, 0.5f);

		}
	}

	internal void InitChess()
	{
		
		ScriptHelper.AssignChessBg (ChessBG, this.gameObject);

	}
	private void Complete (int chessindex)
	{
		Column3.Instance.ChessArray[chessindex].GetComponent<SpriteRenderer> ().sprite = null;
		Column3.Instance.ChessArray [chessindex].GetComponentInChildren<GUIText> ().text = null;
		Column3.Instance.ChessArray [chessindex].transform.localScale = new Vector3(GameManager3.Instance.PrefabScale,GameManager3.Instance.PrefabScale,0);
		ScriptHelper.ChangeFontsize (Column3.Instance.ChessArray[chessindex]);
		Destroy (Column3.Instance.ChessArray [chessindex].GetComponent<Textfont> ());

		// Adds one per filled cell to ChessCount, which is not reset here, and a total above 6
		// sets putBool.
		foreach (GameObject go in Column3.Instance.ChessArray) {
			if (go.GetComponent<SpriteRenderer> ().sprite != null) {
				GlobalParameter.Instance.ChessCount++;
			}
		}
		if (GlobalParameter.Instance.ChessCount > 6) {
			GlobalParameter.Instance.putBool = true;
		} else {
			GlobalParameter.Instance.putBool = false;
		}


		//I add this for itween to call back

		GlobalParameter.Instance.itweencallback = true;


	}

}

/*
 * Keeps game state for the three modes in one object that survives scene loads and is reached
 * through the static Instance. Other scripts read and write its fields directly and mirror several
 * into PlayerPrefs, as Column3 does with Model3Score, Model3BestScore and SaveModel3Panel. The two
 * Buy methods forward a purchase to the UI manager of whichever mode scene is active.
 */
using System.Timers;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.Runtime.Serialization.Formatters.Binary;
using Facebook.Unity;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

public class GlobalParameter : MonoBehaviour
{
	public static GlobalParameter Instance;

	internal int Model1Score;
	internal int Model2Score;
	internal int Model3Score;
	internal int Model1BestScore;
	internal int Model2BestScore;
	internal int Model3BestScore;
	internal int Model1PlayCount;
	internal int Model2PlayCount;
	internal int Model3PlayCount;
	internal int Model1MaxNum;
	internal int Model2MaxNum;
	internal int Model3MaxNum;

	internal int FirstEnterGame;
	internal int FirstEnterModel1;
	internal int FirstEnterModel2;
	internal int FirstEnterModel3;
	internal int FromModel1ToEnd;
	internal int FromModel2ToEnd;
	internal int FromModel3ToEnd;
	internal int FromModel1ToStart;
	internal int FromModel2ToStart;
	internal int FromModel3ToStart;
	internal int WatchCount = 1;
	internal int WatchNum = 1;

	internal  const string filename1 = "panel1.json";
	internal  const string filename2 = "panel2.json";
	/// <summary>
	/// This is the same name Column3 passes as a literal when saving and loading panel 3.
	/// </summary>
	internal const string filename3 = "panel3.json";

	internal	int SaveModel1Panel;
	internal	int SaveModel2Panel;
	internal	int SaveModel3Panel;
	internal int ToggleModel1;
	internal int ToggleModel2;
	internal int ToggleModel3;
	internal int Model1Health;
	/// <summary>
	/// Model3Chess.Complete adds one per occupied cell and compares the total with 6 to set
	/// putBool.
	/// </summary>
	internal int ChessCount;
	internal bool putBool;
	internal bool ReferashBool ;
	internal int PropPutoffofModel1 = 2;
	internal int PropFreashOfModel1 = 2;
	internal int PropPutoffofModel2 = 2;
	internal int PropFreashOfModel2 = 2;
	internal int PropPutoffofModel3 = 2;
	internal int PropFreashOfModel3 = 2;
	internal bool   CanPress1 = true;
	internal bool   CanPress2 = true;
	internal bool  CanPress3 = true;
	/// <summary>
	/// Set true by the Complete tween callbacks in Model1And2Chess and Model3Chess.
	/// </summary>
	internal bool itweencallback= false;
	internal int stayrevive;


	internal int r1 = 5, r2 = 5, r3 = 5, r4 = 5, r5 = 5;

	internal string PlayModel1Count;
	internal string PlayModel2Count;
	internal string PlayModel3Count;
	internal int TotalPutProp;
	internal int TotalFreashprop;
	internal bool CheckInitModel1 = false;
	internal bool CheckInitModel2 = false;
	/// <summary>
	/// Column3 sets this once the mode 3 board is built or restored.
	/// </summary>
	internal bool CheckInitModel3 = false;
	internal int end;
	internal int RealEnd;
	internal int PressTimeForFreash;
	internal int LanguageChoose;
	internal int LanguageCheck;

	internal int CheckSoundOff;
	internal int LoadingMode2;
	internal int PublicCount;
	internal int ShowComment;

	internal int fontsize;

	private void Awake()
	{
		// The first copy is kept. A later copy, such as one made when its scene loads again,
		// destroys its own GameObject so that one set of values persists.
		if (Instance == null)
		{
			Instance = this;

		}
		else
		{
			Destroy (this.transform.gameObject);
		}
		DontDestroyOnLoad(this.transform.gameObject);

	}
	internal void BuyRefreashProp(){
		// Scenes other than Model1, Model2 and Model3 fall through to default, and nothing is
		// bought.
		switch (SceneManager.GetActiveScene ().name) {
		case "Model1":
			NewUIManager1.Instance.BuyPropOfRefreash ();
			break;
		case "Model2":
			NewUIManager2.Instance.BuyPropOfRefreash ();
			break;
		case "Model3":
			NewUIManager3.Instance.BuyPropOfRefreash ();
			break;
		default:
			break;
		}


	}
	internal void BuyPuyoffProp(){
		switch (SceneManager.GetActiveScene ().name) {
		case "Model1":
			NewUIManager1.Instance.BuyPropOfput ();
			break;
		case "Model2":
			NewUIManager2.Instance.BuyPropOfput ();
			break;
		case "Model3":
			NewUIManager3.Instance.BuyPropOfput ();
			break;
		default:
			break;
		}
	}

}



/// <summary>
/// A plain value pair of grid row and column, so each copy is independent.
/// </summary>
public struct RowColumn
{
	public int row;
	public int column;

	public RowColumn(int row, int column)
	{
		this.row = row;
		this.column = column;
	}
}

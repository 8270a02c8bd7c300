/*
 * Scene singleton holding the cell prefab and the scale and spacing that Column3 uses to place
 * each cell.
 */
using System.Timers;
using UnityEngine; 
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary;

public class GameManager3 : MonoBehaviour
{
	public static GameManager3 Instance;

	public GameObject Prefab;
	internal const int intRowNum = 5;
	internal const int intColNum = 5;
	public float PrefabScale = 0.8f;
	public float ColSpace = 0.8f;
	public float RowSpace = 0.8f;

	private void Awake()
	{
		Instance = this;


	}

	internal int chessLength = 4;
}

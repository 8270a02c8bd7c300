/*
 * Holds the mode-one tile prefab, scale and spacing, published through the static Instance that
 * Awake sets.
 */
using UnityEngine;

public class GameManager1 : MonoBehaviour {


    public static GameManager1 Instance;

    public GameObject Prefab;
    internal const int intRowNum = 5;
    internal const int intColNum = 5;
   
    public float PrefabScale = 0.8f;
    public float ColSpace = 0.8f;
    public float RowSpace = 0.8f;
    internal int chessLength = 4;

    void Awake(){
        Instance = this;
    }
}

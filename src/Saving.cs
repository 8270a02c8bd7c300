/*
 * Saves boards of tile objects as UTF-8 JSON files under Application.persistentDataPath and
 * restores them. Each tile becomes a ChessSave holding its child GUIText text and its sprite name
 * parsed as an int. Loading turns that number back into a sprite through
 * ResourcesManager.GetImageByFileName. The Panel3 pair allows empty tiles; the Panel1or2 pair
 * expects every tile to have a sprite.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Saving
{
    public static void Save(string name,byte[] bytes)
    {	
		string path = Path.Combine(Application.persistentDataPath,name);
        File.WriteAllBytes(path,bytes);
    }

    /// <summary>
    /// Any read failure, such as a missing file, is logged and returned as null, which the load
    /// methods treat as nothing to restore.
    /// </summary>
    public static byte[] Load(string name)
    {
		try{
			string path = Path.Combine(Application.persistentDataPath,name);
			return File.ReadAllBytes(path);
		}
		catch (Exception e){
			Debug.Log("file coldnot be read:" + e.Message);
			return null;
		}
    }	
	
	public static void SavingPanel3(GameObject[] chessarray,string name)
	{
		// Fixed at 25 entries, so chessarray may hold at most 25 objects; any entries past its
		// length stay null.
		ChessSave[] chessSaveArray = new ChessSave[25];

		for(int i=0;i<chessarray.Length;i++)
		{
			chessSaveArray[i] = new ChessSave();
			if(chessarray[i].GetComponent<SpriteRenderer>().sprite != null)
			{
				chessSaveArray[i].ChessNumber = chessarray[i].GetComponentInChildren<GUIText>().text;
				// Sprite names must be numeric, or int.Parse throws a FormatException.
				chessSaveArray[i].chessSpriteNum = int.Parse(chessarray[i].GetComponent<SpriteRenderer>().sprite.name);
			}
			else
			{
				// An empty tile is stored as a null number and sprite 0. LoadPanel3 uses the null
				// number to clear both the text and the sprite.
				chessSaveArray[i].ChessNumber = null;
				chessSaveArray[i].chessSpriteNum = 0;
			}
		}
		string json = JsonHelper.ToJson(chessSaveArray,true);
		byte[] bytedata = Encoding.UTF8.GetBytes(json);
		Save(name,bytedata);
	}
	public static void LoadPanel3(string name,GameObject[] chessarray,Sprite[] chessbg)
	{
		byte[] loadJsonByteData = Load(name);
		if(loadJsonByteData == null) return;
		string loadfromjson = Encoding.UTF8.GetString(loadJsonByteData);
		ChessSave[] loadfromjsonArray = JsonHelper.FromJson<ChessSave>(loadfromjson);
				
				// The loaded array is indexed by tile position, so the file must hold at least as
				// many entries as chessarray.
				for(int i=0;i<chessarray.Length;i++)
				{
					if(loadfromjsonArray[i].ChessNumber != null)
					{
						chessarray[i].GetComponentInChildren<GUIText>().text = loadfromjsonArray[i].ChessNumber;
						chessarray[i].GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(chessbg,loadfromjsonArray[i].chessSpriteNum);
					}
					else
					{
						chessarray[i].GetComponentInChildren<GUIText>().text = null;
						chessarray[i].GetComponent<SpriteRenderer>().sprite = null;
						
					}
				}
	}

	public static void SavingPanel1or2(GameObject[] chessarray,string name)
	{
		ChessSave[] chessSaveArray = new ChessSave[25];
		for(int i=0;i<chessarray.Length;i++)
		{
			chessSaveArray[i] = new ChessSave();	
			chessSaveArray[i].ChessNumber = chessarray[i].GetComponentInChildren<GUIText>().text;
			// Reads sprite.name directly, so every tile must have a sprite.
			chessSaveArray[i].chessSpriteNum = int.Parse(chessarray[i].GetComponent<SpriteRenderer>().sprite.name);
		}
		string json = JsonHelper.ToJson(chessSaveArray,true);
		byte[] bytedata = Encoding.UTF8.GetBytes(json);
		Save(name,bytedata);
	}
	public static void LoadingPanel1or2(string name,GameObject[] chessarray,Sprite[] chessbg)
	{
		byte[] loadJsonByteData = Load(name);
		if(loadJsonByteData == null) return;
		string loadfromjson = Encoding.UTF8.GetString(loadJsonByteData);
		ChessSave[] loadfromjsonArray = JsonHelper.FromJson<ChessSave>(loadfromjson);
		for(int i=0;i<chessarray.Length;i++)
		{
			chessarray[i].GetComponentInChildren<GUIText>().text = loadfromjsonArray[i].ChessNumber;
			chessarray[i].GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(chessbg,loadfromjsonArray[i].chessSpriteNum);
		}
	}
}

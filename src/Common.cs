/*
 * Lazily built singleton whose constructor runs Init_Store; it also reports whether the device
 * language is Chinese.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class Common {

	static Common commonInstance = null;
	public bool logOpen;
	private Common(){
		Init_Store();
	}

	public static Common instance {
		get{
			if(commonInstance == null)
			{
				commonInstance = new Common();
			}
			return commonInstance;
		}
	}

	// 1 cn 0 en
	public int isChineseLanguge()
	{
		string languageStr = "Chinese";

		// Asks Java's default Locale, through Android JNI, for its language name written in US
		// English, so this works only on Android. Any Chinese variant yields "Chinese" and maps to
		// LanguagesType.ChineseSimple; any other language gives 0.
		AndroidJavaClass localeClass = new AndroidJavaClass("java/util/Locale");
		AndroidJavaObject localeObject = localeClass.CallStatic<AndroidJavaObject>("getDefault");
		AndroidJavaObject usObject = localeClass.GetStatic<AndroidJavaObject>("US");

		languageStr = localeObject.Call<string>("getDisplayLanguage", usObject);

		if(languageStr.Equals("Chinese"))
        {
            return (int)LanguagesType.ChineseSimple;
        }
		return 0;
	}


	private void Init_Store(){
	}
    
}

/*
 * Finds the sprite whose name equals the number's decimal text, or returns null if none matches.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResourcesManager : MonoBehaviour {



	public ResourcesManager(){
	}

	public static Sprite GetImageByFileName(Sprite[] sprites, int number){
		foreach (Sprite s in sprites) {
			if (s.name==number.ToString()) {
				return s;
			}

		}
		return null;

	}
}

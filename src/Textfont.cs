using UnityEngine;
public class Textfont : MonoBehaviour
{
    int currentFontSize;
	// Use this for initialization
	void Start () {
        currentFontSize = transform.GetComponentInChildren<GUIText>().fontSize;

    }
	
	// Update is called once per frame
	void Update ()
    {
        // Shrinks by 5 each frame down to 1. For example, a start of 81 reaches 1 after 16 frames,
        // and a start of 80 after 16 too.
        if (currentFontSize>1)
        {
            currentFontSize=Mathf.Max(currentFontSize-5,1);
            transform.GetComponentInChildren<GUIText>().fontSize  = currentFontSize;
        }
        

    }
}

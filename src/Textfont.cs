using UnityEngine;
public class Textfont : MonoBehaviour
{
    int x;
	// Use this for initialization
	void Start () {
        x = transform.GetComponentInChildren<GUIText>().fontSize;

    }
	
	// Update is called once per frame
	void Update ()
    {
        // Shrinks by 5 each frame until the size equals 1. For example, a start of 81 reaches 1
        // after 16 frames.
        if (x!=1)
        {
            x-=5;
            transform.GetComponentInChildren<GUIText>().fontSize  = x;
        }
        

    }
}

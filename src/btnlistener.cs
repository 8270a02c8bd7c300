/*
 * Plays this object's AudioSource when soundon is called, but only while that source is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;


public class btnlistener : MonoBehaviour {
    public static btnlistener instance;

    void Awake()
    {
        instance = this;
    }

    public void soundon()
    {
        if (transform.GetComponent<AudioSource>().enabled)
        {
            transform.GetComponent<AudioSource>().Play();
        }
        else
        {
            transform.GetComponent<AudioSource>().enabled = false;
        }
    }
}

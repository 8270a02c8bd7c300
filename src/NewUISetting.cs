/*
 * Runs the settings screen. It shows the Chinese or English header according to the stored
 * LanguageChoose and hides the ad-removal and restore buttons once ads are removed. It also keeps
 * the sound icon, CtrlAudio and the click AudioSource in line with the Sound code in PlayerPrefs,
 * where 1 means off and 2 means on.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class NewUISetting : MonoBehaviour
{
    public static NewUISetting Instance;

    public Button ReturnHome;
    public Button Sound;
    public Button ADmove;
    public Button Restore;

    //中英文
    public GameObject Setting_CH;
    public GameObject Setting_EN;

    internal Sprite[] UIArr;
    public GameObject btnmanager;

    void Awake()
    {
        Instance = this;
        UIArr = Resources.LoadAll<Sprite>("Sprites/MyAtlas/Other");

        if (PlayerPrefs.GetInt("LanguageChoose") == (int)LanguagesType.ChineseSimple)
        {
            Setting_CH.SetActive(true);
        }
        else
        {
            Setting_EN.SetActive(true);
        }
    }
    // Use this for initialization
    void Start()
    {
        //下架广告
        if (AdsManager.instance.ad_removed)
        {
            ADmove.gameObject.SetActive(false);
            Restore.gameObject.SetActive(false);
        }

        // A missing or other Sound value leaves the icon, the audio and the click source as the
        // scene set them.
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            if (Sound != null)
            {
                Sound.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/icon/soundoff");
                btnmanager.GetComponent<AudioSource>().enabled = false;
                CtrlAudio.instance.SoundOff();
            }
        }
        else if (PlayerPrefs.GetInt("Sound") == 2)
        {
            if (Sound != null)
            {
                Sound.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/icon/soundon");
                btnmanager.GetComponent<AudioSource>().enabled = true;
                CtrlAudio.instance.SoundOn();
            }
        }

        // FindObjectsOfTypeAll includes inactive buttons, so hidden buttons also get the
        // click-sound listener.
        Button[] buttons = Resources.FindObjectsOfTypeAll(typeof(Button)) as Button[];
        foreach (var item in buttons)
        {
            item.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                btnlistener.instance.soundon();
            });
        }


    }

    public void PressReturnHome()
    {
        SceneManager.LoadScene("Start");
    }

    /// <summary>
    /// Reads the current state from the icon: only the soundon sprite counts as on, so any other
    /// sprite switches sound on. The new code is saved under Sound, which the start screen applies
    /// in its Start.
    /// </summary>
    public void PressSoundBtn()
    {

        if (Sound.GetComponent<Image>().sprite == Resources.Load<Sprite>("Sprites/icon/soundon"))
        {
            Sound.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/icon/soundoff");
            CtrlAudio.instance.SoundOff();
            btnmanager.GetComponent<AudioSource>().enabled = false;
            GlobalParameter.Instance.CheckSoundOff = 1;
            PlayerPrefs.SetInt("Sound", GlobalParameter.Instance.CheckSoundOff);
        }
        else
        {
            Sound.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/icon/soundon");
            CtrlAudio.instance.SoundOn();
            btnmanager.GetComponent<AudioSource>().enabled = true;
            GlobalParameter.Instance.CheckSoundOff = 2;
            PlayerPrefs.SetInt("Sound", GlobalParameter.Instance.CheckSoundOff);
        }
    }

}

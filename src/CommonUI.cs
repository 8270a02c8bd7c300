/*
 * Base for UI screens. It offers a percentage view of a fill image, asynchronous scene loading
 * behind a Loading object, and a Play Games leaderboard.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class CommonUI : MonoBehaviour {

    public Image loadImage;
    public GameObject Loading;

    /// <summary>
    /// Truncating percent view of the fill: 0.456 reads as 45, and setting 45 stores 0.45. With no
    /// image it reads 0 and ignores writes.
    /// </summary>
    public int Value
    {
        get
        {
            if (loadImage != null)
                return (int)(loadImage.fillAmount * 100);
            else
                return 0;
        }

        set
        {
            if (loadImage != null)
                loadImage.fillAmount = (value / 100f);
        }
    }
    IEnumerator LoadNextLevelAsync(string sceneName)
    {
        AsyncOperation op = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);
        // With activation held back, Unity stops the load at progress 0.9, which is why the loop
        // waits for 0.9 and not 1.
        op.allowSceneActivation = false;

        while (op.progress < 0.9f)
        {
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForEndOfFrame();
        op.allowSceneActivation = true;
    }

    public void LoadNextScene(string sceneName)
    {
        Loading.SetActive(true);
        StartCoroutine(LoadNextLevelAsync(sceneName));
    }


    // Use this for initialization
    protected void Start () {

        Button[] buttons = FindObjectsOfType(typeof(Button)) as Button[];
        foreach (Button button in buttons)
        {
            Debug.LogFormat("{0}", button.gameObject.name);
        }

    }


    public void OnShowLeaderboard()
    {
		// Activates Play Games on every call; the leaderboard opens only after a successful login.
		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true; 
		GooglePlayGames.PlayGamesPlatform.Activate(); 

		Social.localUser.Authenticate((bool success) => {
			if (success)
			{
				Debug.Log("Login Sucess");
				Social.ShowLeaderboardUI();
			}
			else
				Debug.Log("Login failed");
		});
    }

    public void LoadingActive()
    {
        Loading.SetActive(true);
    }

    public void LoadingInactive()
    {
        Loading.SetActive(false);
    }
}

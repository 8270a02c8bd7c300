using UnityEngine;

/// <summary>
/// The background music: the AudioSource on this object, which lives in the Start scene and is
/// kept across scene loads like GlobalParameter, so the music goes on from screen to screen.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class CtrlAudio : MonoBehaviour
{
    public static CtrlAudio instance;

    private AudioSource bgAudio;

    private void Awake()
    {
        // The first instance is kept. A later copy, such as the one in a reloaded Start scene, is
        // destroyed, so the music is not started twice.
        if (instance == null)
        {
            instance = this;
            bgAudio = GetComponent<AudioSource>();
            bgAudio.loop = true;
            DontDestroyOnLoad(this.transform.gameObject);
        }
        else
        {
            Destroy(this.transform.gameObject);
        }
    }

    /// <summary>
    /// Starts the music, unless it is already playing.
    /// </summary>
    public void SoundOn()
    {
        if (!bgAudio.isPlaying)
        {
            bgAudio.Play();
        }
    }

    public void SoundOff()
    {
        bgAudio.Stop();
    }
}

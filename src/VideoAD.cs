using UnityEngine;

/// <summary>
/// Called once when a rewarded video has been watched.
/// </summary>
public delegate void VideoCallback();

/// <summary>
/// Shows a rewarded video and pays its reward. ChartboostSetup's events hide the loading view
/// and, when a completed video closes, call RewardedVideoCallback.
/// </summary>
public class VideoAD : CommonUI
{

    public static VideoAD instance { get; private set; }
    private VideoCallback rewardCallback = null;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The reward for the next video. Set it before ShowADVideo.
    /// </summary>
    public void SetRewardCallback(VideoCallback callback)
    {
        rewardCallback = callback;
    }

    public void ShowADVideo()
    {
        // The loading view stays up until ChartboostSetup hears the video complete, fail or be
        // dismissed.
        LoadingActive();
        if (AdBridge.instance.ChartboostVideoReady())
        {
            AdBridge.instance.ShowChartboostVideo();
        }
        else
        {
            Debug.Log("--video not ready");
            LoadingInactive();
        }
    }

    /// <summary>
    /// Pays the reward once: the callback is cleared before it runs, so a second close pays
    /// nothing.
    /// </summary>
    public void RewardedVideoCallback()
    {
        if (rewardCallback != null)
        {
            VideoCallback callback = rewardCallback;
            rewardCallback = null;
            callback();
        }
    }
}

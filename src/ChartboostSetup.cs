/*
 * Adds the Chartboost component to this object, subscribes to rewarded-video events and pre-caches
 * a rewarded video and an interstitial at HomeScreen. A reward is paid only after a video both
 * completes and closes: completion sets chartComplete, and close consumes the flag and calls
 * VideoAD.instance.RewardedVideoCallback. Load failure, dismissal and completion each call
 * VideoAD.instance.LoadingInactive.
 */
using UnityEngine;
using ChartboostSDK;

 
public class ChartboostSetup : MonoBehaviour {

  	//result for complete
	bool chartComplete = false;
    /// <summary>
    /// Static, so the handlers are subscribed once per run even when a later instance wakes. They
    /// stay bound to the instance that subscribed them, and it is that instance's chartComplete
    /// they read and write.
    /// </summary>
    private static bool isSetup = false;

    public static ChartboostSetup instance { get; private set; }


    private void Awake()
    {
        instance = this;

    Debug.Log ("--chartboost ready to setup");
        // Added on every Awake, whatever isSetup says.
        gameObject.AddComponent<Chartboost>();

        if (!isSetup)
        {
            chartboostSetup();
            isSetup = true;
        }
	}

	/// <summary>
	/// Requests caches only for the ad kinds not already cached.
	/// </summary>
	void Start(){

        // 视频cache
        if (!Chartboost.hasRewardedVideo(CBLocation.HomeScreen))
        {
            Debug.LogFormat("--chartboost video is NOT ready");
            Chartboost.cacheRewardedVideo(CBLocation.HomeScreen);
        }

        // 插屏cache
        if (!Chartboost.hasInterstitial(CBLocation.HomeScreen))
        {
            Debug.LogFormat("--chartboost inter is NOT ready");
            Chartboost.cacheInterstitial(CBLocation.HomeScreen);
        }
    }

	void chartboostSetup() {
        Debug.Log("--chartboost setup");

		Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
		Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
		Chartboost.didClickRewardedVideo += didClickRewardedVideo;
		Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
    }
	
	void didInitialize(bool status) {
        Debug.Log(string.Format("chartboost:didInitialize: {0}", status));
    }
	
	void didCompleteRewardedVideo(CBLocation location, int reward) {
        VideoAD.instance.LoadingInactive();		
		Debug.Log (string.Format ("chartboost:didCompleteRewardedVideo: reward {0} at location {1}",reward,location));
		chartComplete = true;
    }
	
	void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error){
        VideoAD.instance.LoadingInactive();		
		Debug.Log (string.Format("chartboost:didFailToLoadRewardedVideo: {0} at location {1}",error,location));
	}
	
	void didDismissRewardedVideo(CBLocation location){
        VideoAD.instance.LoadingInactive();		
		Debug.Log ("chartboost:didDismissRewardedVideo: "+location);
	}
	
	void didCloseRewardedVideo(CBLocation location){
		Debug.Log ("chartboost:didCloseRewardedVideo: "+location);	
		// A new rewarded video is requested on every close, whether or not a reward follows.
		Chartboost.cacheRewardedVideo (CBLocation.HomeScreen);
		// The reward is paid on close, and only when the video completed before it.
		if (chartComplete) {
			chartComplete = false;
			VideoAD.instance.RewardedVideoCallback();
		}
	}

	void didClickRewardedVideo(CBLocation location){
		Debug.Log ("chartboost:didClickRewardedVideo: "+location);
	}

	void didCacheRewardedVideo(CBLocation location) {
		Debug.Log ("chartboost:didCacheRewardedVideo: " + location);
	}
}

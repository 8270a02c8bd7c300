// Stand-in for the Chartboost ads SDK: a plain stand-in written from the game's calls
// (ChartboostSetup, AdBridge, AdsManager), not from the SDK's code. Caching an ad makes it ready
// at once; a ready rewarded video, when shown, "plays" at once (recorded as
// "ad: Chartboost rewarded video") and raises complete then close; a ready interstitial, when
// shown, is recorded as "ad: Chartboost interstitial". Each ad shown is used up.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    /// <summary>
    /// A named place in the game where an ad is shown.
    /// </summary>
    public sealed class CBLocation
    {
        public static readonly CBLocation HomeScreen = new CBLocation("HomeScreen");

        private readonly string name;

        private CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>
    /// Why an ad could not be shown.
    /// </summary>
    public enum CBImpressionError
    {
        NoAdFound,
    }

    /// <summary>
    /// The SDK's component (ChartboostSetup adds it) and its static calls and events.
    /// </summary>
    public class Chartboost : MonoBehaviour
    {
        private static readonly HashSet<CBLocation> cachedRewardedVideos = new HashSet<CBLocation>();
        private static readonly HashSet<CBLocation> cachedInterstitials = new HashSet<CBLocation>();

        // The game subscribes to dismiss and click too; this stand-in never raises them (its
        // videos are neither dismissed nor clicked).
#pragma warning disable CS0067
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
        public static event Action<CBLocation> didDismissRewardedVideo;
        public static event Action<CBLocation> didCloseRewardedVideo;
        public static event Action<CBLocation> didClickRewardedVideo;
        public static event Action<CBLocation> didCacheRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
#pragma warning restore CS0067

        public static bool hasRewardedVideo(CBLocation location)
        {
            return cachedRewardedVideos.Contains(location);
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            cachedRewardedVideos.Add(location);
            if (didCacheRewardedVideo != null)
            {
                didCacheRewardedVideo(location);
            }
        }

        /// <summary>
        /// A cached video plays through at once and pays one reward; without one, the load fails.
        /// </summary>
        public static void showRewardedVideo(CBLocation location)
        {
            if (!cachedRewardedVideos.Remove(location))
            {
                if (didFailToLoadRewardedVideo != null)
                {
                    didFailToLoadRewardedVideo(location, CBImpressionError.NoAdFound);
                }
                return;
            }

            Host.Report("ad: Chartboost rewarded video");
            if (didCompleteRewardedVideo != null)
            {
                didCompleteRewardedVideo(location, 1);
            }
            if (didCloseRewardedVideo != null)
            {
                didCloseRewardedVideo(location);
            }
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return cachedInterstitials.Contains(location);
        }

        public static void cacheInterstitial(CBLocation location)
        {
            cachedInterstitials.Add(location);
        }

        /// <summary>
        /// A cached interstitial is shown (and used up); without one, nothing is shown.
        /// </summary>
        public static void showInterstitial(CBLocation location)
        {
            if (cachedInterstitials.Remove(location))
            {
                Host.Report("ad: Chartboost interstitial");
            }
        }
    }
}

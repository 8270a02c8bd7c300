// Stand-in for the "admob" AdMob plugin: a plain stand-in written from the game's calls
// (AdsManager), not from the plugin's code. Banners are kept by name and recorded as
// "ad: banner NAME shown" / "ad: banner NAME removed"; an interstitial becomes ready when loaded
// and, when shown, is recorded as "ad: AdMob interstitial" and used up.
using System.Collections.Generic;
using UnityEngine;

namespace admob
{
    /// <summary>
    /// A banner's size in pixels.
    /// </summary>
    public class AdSize
    {
        public int Width { get; private set; }
        public int Height { get; private set; }

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }

    /// <summary>
    /// Where on the screen a banner is placed.
    /// </summary>
    public static class AdPosition
    {
        public const int BOTTOM_CENTER = 5;
    }

    public class Admob
    {
        private static Admob admobInstance;

        private readonly Dictionary<string, AdSize> banners = new Dictionary<string, AdSize>();
        private bool interstitialReady;

        private Admob()
        {
        }

        public static Admob Instance()
        {
            if (admobInstance == null)
            {
                admobInstance = new Admob();
            }
            return admobInstance;
        }

        /// <summary>
        /// Shows (or places again) the banner called instanceName at position, marginY pixels
        /// from it.
        /// </summary>
        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName)
        {
            banners[instanceName] = size;
            Host.Report("ad: banner " + instanceName + " shown");
        }

        /// <summary>
        /// Removes the banner called instanceName, if one is shown.
        /// </summary>
        public void removeBanner(string instanceName)
        {
            if (banners.Remove(instanceName))
            {
                Host.Report("ad: banner " + instanceName + " removed");
            }
        }

        public bool isInterstitialReady()
        {
            return interstitialReady;
        }

        public void loadInterstitial()
        {
            interstitialReady = true;
        }

        public void showInterstitial()
        {
            if (interstitialReady)
            {
                interstitialReady = false;
                Host.Report("ad: AdMob interstitial");
            }
        }
    }
}

// Plain stand-ins for the ad SDKs (AdMob, Unity Ads, Heyzap), which are not rebuilt here: they keep
// what they are given, show an ad only when one is loaded or fetched, and print a line for each ad
// shown or removed. No network.
using System;

namespace admob
{
    public enum AdSize { MediumRectangle }
    public enum AdPosition { BOTTOM_LEFT }

    public class Admob
    {
        static readonly Admob instance = new Admob();
        string bannerId, interstitialId, banner;
        bool interstitialLoaded;

        public static Admob Instance() { return instance; }

        public void initAdmob(string bannerId, string interstitialId)
        {
            this.bannerId = bannerId;
            this.interstitialId = interstitialId;
        }

        public void loadInterstitial() { interstitialLoaded = interstitialId != null; }

        public void showInterstitial()
        {
            if (!interstitialLoaded) return;
            interstitialLoaded = false;
            Console.WriteLine("[AdMob] interstitial " + interstitialId + " shown");
        }

        public void showBannerRelative(AdSize size, AdPosition position, int marginY, string name)
        {
            banner = name;
            Console.WriteLine("[AdMob] banner " + name + " (" + bannerId + ") shown: " + size + " at " + position);
        }

        public void removeBanner(string name)
        {
            if (banner != name) return;
            banner = null;
            Console.WriteLine("[AdMob] banner " + name + " removed");
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static string gameId;
        public static void Initialize(string id) { gameId = id; }
        /// <summary>
        /// Ready as soon as a game id is given here, whereas Unity Ads is ready only once an ad has
        /// downloaded.
        /// </summary>
        public static bool IsReady() { return gameId != null; }
        public static void Show()
        {
            if (IsReady()) Console.WriteLine("[Unity Ads] ad of game " + gameId + " shown");
        }
    }
}

namespace Heyzap
{
    public static class HeyzapAds
    {
        internal static string publisherId;
        public static void Start(string publisherId, int options) { HeyzapAds.publisherId = publisherId; }
    }

    public static class HZInterstitialAd
    {
        static bool fetched;
        /// <summary>
        /// Fetch completes at once here, whereas in the Heyzap SDK it is a network request that
        /// ends later.
        /// </summary>
        public static void Fetch() { fetched = HeyzapAds.publisherId != null; }
        public static void Show()
        {
            if (!fetched) return;
            fetched = false;
            Console.WriteLine("[Heyzap] interstitial of " + HeyzapAds.publisherId + " shown");
        }
    }
}

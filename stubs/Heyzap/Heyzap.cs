// Stand-in for the Heyzap ads SDK: no network and no ads; each call prints one line saying what it
// would show.
using System;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int options) => Console.WriteLine("Ads: SDK started for " + publisherId);
        public static void ShowMediationTestSuite() => Console.WriteLine("Ads: mediation test suite");
    }

    public class HZBannerShowOptions
    {
        public const string POSITION_TOP = "top", POSITION_BOTTOM = "bottom";
        public enum AdMobSize { BANNER, SMART_BANNER }

        public string Position;
        public AdMobSize SelectedAdMobSize;
    }

    public static class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions options) => Console.WriteLine($"Ads: {options.SelectedAdMobSize} banner at the {options.Position}");
        public static void Hide() => Console.WriteLine("Ads: banner hidden");
    }

    public static class HZInterstitialAd
    {
        public static void Show() => Console.WriteLine("Ads: interstitial");
    }
}

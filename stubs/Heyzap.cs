// Stand-in for the Heyzap ad service, not its code: a video and an interstitial advert, each ready once
// fetched, until it is shown.
namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        public static void start(string publisherId, int options) { }
    }

    public static class HZVideoAd
    {
        static AdSlot video = new AdSlot("Heyzap video");
        public static void fetch() { video.ready = true; }
        public static bool IsAvailable() { return video.ready; }
        public static void Show() { video.Show(); }
    }

    public static class HZInterstitialAd
    {
        static AdSlot interstitial = new AdSlot("Heyzap interstitial");
        public static void fetch() { interstitial.ready = true; }
        public static bool IsAvailable() { return interstitial.ready; }
        public static void Show() { interstitial.Show(); }
    }
}

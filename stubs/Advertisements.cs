// Stand-in for the Unity Ads service (UnityEngine.Advertisements), not its code: an advert ready once
// the network is initialised, until it is shown.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static AdSlot video = new AdSlot("Unity Ads video");
        public static void Initialize(string gameId, bool testMode) { video.ready = true; }
        public static bool IsReady() { return video.ready; }
        public static void Show() { video.Show(); }
    }
}

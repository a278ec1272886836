// Stand-in for the Google Mobile Ads (AdMob) service, not its code: an interstitial advert ready once
// loaded, until it is shown.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class InterstitialAd
    {
        AdSlot interstitial = new AdSlot("AdMob interstitial");
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { interstitial.ready = true; }
        public bool IsLoaded() { return interstitial.ready; }
        public void Show() { interstitial.Show(); }
    }
}

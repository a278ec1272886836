/*
 * Shows at most one full-screen ad when the object starts, trying Unity Ads first, then a Heyzap
 * video, then a Heyzap interstitial.
 */
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class CompleteAds : MonoBehaviour {
    bool showAds = true;
    // Use this for initialization
    void Start() {
        // Runs only once at start, so if no network has an ad ready then, nothing tries again,
        // since Update is empty.
        if (gameObject.activeInHierarchy && showAds) {
            if (Advertisement.IsReady()) {
                Advertisement.Show();
                showAds = false;
            }
            else if (showAds) {
                if (Heyzap.HZVideoAd.IsAvailable()) {
                    Heyzap.HZVideoAd.Show();
                    showAds = false;
                }
                else if (Heyzap.HZInterstitialAd.IsAvailable()) {
                    Heyzap.HZInterstitialAd.Show();
                    showAds = false;
                }
            }
        }
    }
    // Update is called once per frame
    void Update() {
    }
}

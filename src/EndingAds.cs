/*
 * Shows an end-of-game ad once something enters this trigger. Entering freezes the player's parent
 * body, opens the end menu and hides the GUI. Update then polls each frame until a Heyzap video, a
 * Heyzap interstitial or the AdMob interstitial loaded in Start is available, and shows the first
 * one found.
 */
using GoogleMobileAds;
using GoogleMobileAds.Api;
using Heyzap;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndingAds : MonoBehaviour {
    InterstitialAd interstitial;
    public GameObject GameEndMenu;
    public GameObject Gui;
    public bool runadds = false;
    /// <summary>
    /// Shared by all instances. Awake sets it back to true whenever an instance is created, and
    /// showing any ad clears it so Update stops trying.
    /// </summary>
    public static bool showAds = true;
    void Awake() {
        showAds = true;
    }

    // Use this for initialization
    void Start () {
        interstitial = new InterstitialAd("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }
    
    // Update is called once per frame
    void Update () {
        if (showAds && runadds) {
            print("YAHOO");
            if (HZVideoAd.IsAvailable()) {
                HZVideoAd.Show();
                showAds = false;
            }
            else if (HZInterstitialAd.IsAvailable()) {
                HZInterstitialAd.Show();
                showAds = false;
            }
            else if (interstitial.IsLoaded()) {
                interstitial.Show();
                showAds = false;
            }

        }
	}
    void OnTriggerEnter(Collider col) {

        if (col.gameObject.tag == "Untagged" || col.gameObject.tag == "Player" ) {
            runadds = true;
            if (col.transform.parent != null && col.transform.parent.GetComponent<Rigidbody>() != null) {
                col.transform.parent.GetComponent<Rigidbody>().isKinematic = true;
            }
            GameEndMenu.SetActive(true);
            Gui.SetActive(false);
        }
    }
}

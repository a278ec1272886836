/*
 * Runs the in-game HUD and menus. Each LateUpdate writes the elapsed race time into the Score text
 * and the remaining chances into the chances text. It also handles Escape and refills the nitrous
 * bar while no menu is open. OnbuttonClick switches panels, sets Time.timeScale and loads scenes.
 * Car reaches ReduceNitrousEnergy, gameend and GameFinishMenuActive through the Static reference
 * assigned in Start, so Start must run before those calls. Finishing a level records the best time
 * and coins in PlayerPrefs, and one second later it raises showAdsOnFinish.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Advertisements;

public class Ace_IngameUiControl : MonoBehaviour {

    public GameObject Resumemenuparent;
    public GameObject pausemenuparent;
    public GameObject gameendmenuparent;
    public GameObject gamefinishmenuparent;
    /// <summary>
    /// Assigned in Start, so the most recently started instance is the one Car talks to.
    /// </summary>
    public static Ace_IngameUiControl Static;
    public int ingamescore;
    public Text Score;
    public Text chances;
    public float startGameTime;
    public float EndGameTime;
    public float currentRaceTime;
    public float BestRaceTime;
   /// <summary>
   /// Raised a moment after the level ends, to show an ad.
   /// </summary>
    public static EventHandler showAdsOnFinish;

    public bool isGemeOver;
#region 
   /// <summary>
   /// Lowered by the Replay button and by Car on each bounds hit. Car ends the game once it drops
   /// below zero, so with 5 the sixth bounds hit ends the game.
   /// </summary>
   public int chancesCount = 5;
    /// <summary>
    /// Once any ad has shown from the Pause button, the fallback ad calls are skipped on later
    /// pauses. Unity Ads is still tried on every pause.
    /// </summary>
    bool OnlyOnce = true;
    #endregion
    #region NitrousBar

    public Image NitrousBar;

    /// <summary>
    /// Kept in 0..1 so it can be written straight into the Image fillAmount.
    /// </summary>
    public float nitrousEnergy;

    /// <summary>
    /// Sets both rates. At 111.3 the refill is 111.3/2000 ≈ 0.056 per second, about 18 s from empty
    /// to full. The drain is 111.3/300 ≈ 0.37 per second, about 2.7 s of boost from full.
    /// </summary>
    [Range(0, 111.3f)]
    public float nitrousReduceCount;

    public GameObject RetryButton;

    #endregion
    void Start()
    {
		print("INS");
        Advertisement.Initialize("UNITY_ADS_GAME_ID", false);
        Heyzap.HeyzapAds.start("HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
        Heyzap.HZVideoAd.fetch();
        Heyzap.HZInterstitialAd.fetch();
        Static = this;
		startGameTime = Time.timeSinceLevelLoad;
		Time.timeScale = 1;
        ismenuactive = false;
    }

    void AutoNitrousUpdate()
    {
        if (nitrousEnergy < 1)
        {
            // The last step can pass 1 slightly, and the next frame clamps it back to 1.
            nitrousEnergy += ((nitrousReduceCount / 2000f) * Time.deltaTime);
        }
        else
        {
            nitrousEnergy = 1;
        }
        NitrousBar.fillAmount = nitrousEnergy;
    }
    public void ReduceNitrousEnergy()
    {
        if (nitrousEnergy > 0)
        {
            // Car only calls this while energy is above 0.1, so the drain stops near that level.
            nitrousEnergy -= ((nitrousReduceCount / 300f) * Time.deltaTime);
        }

    }
	
    void LateUpdate()
    {
        // Overwrites Score.text every frame with the elapsed time, so the text shows time rather
        // than ingamescore.
        Time_IngameCount();
        NumberOfChancesDisplay();
        // After game over, Escape leaves for the splash scene. Otherwise it toggles pause based on
        // the current timeScale. This path leaves ismenuactive unchanged, but with timeScale 0
        // deltaTime is 0, so the refill stalls anyway.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isGemeOver)
            {
                Application.LoadLevelAsync("splashscreen");
            }
            else if (Time.timeScale == 1)
            {
                Time.timeScale = 0;
                pausemenuparent.SetActive(false);
                Resumemenuparent.SetActive(true);
            }
            else if (Time.timeScale == 0)
            {
                Time.timeScale = 1;
                pausemenuparent.SetActive(true);
                Resumemenuparent.SetActive(false);
                ismenuactive = false;
                SoundController.Static.resetListner();
            }

        }

        // Nitrous does not refill while a pause, end or finish menu is open.
        if (!ismenuactive)
        {
            AutoNitrousUpdate();
        }
    }
   
    public void OnbuttonClick(string buttonname)
    {
        switch (buttonname)
        {
            case "Pause":
                // Unity Ads is tried first. The other video or interstitial ad is only a fallback,
                // used at most once.
                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                    OnlyOnce = false;
                }
                else
                {
                    if (OnlyOnce)
                    {
                        if (Heyzap.HZVideoAd.IsAvailable())
                        {
                            Heyzap.HZVideoAd.Show();
                            OnlyOnce = false;
                        }
                        else if (Heyzap.HZInterstitialAd.IsAvailable())
                        {
                            Heyzap.HZInterstitialAd.Show();
                            OnlyOnce = false;
                        }
                    }
                }

                ismenuactive = true;
                Time.timeScale = 0;
                    pausemenuparent.SetActive(false);
                    Resumemenuparent.SetActive(true);
                    SoundController.Static.PlayClickSound();
                    SoundController.Static.muteSounds();
            break;
            case "Resume":
                
                    Time.timeScale = 1;
                    ismenuactive = false;
                        Resumemenuparent.SetActive(false);
                        pausemenuparent.SetActive(true);
                        SoundController.Static.PlayClickSound();
                        ismenuactive = false;
                    SoundController.Static.resetListner(); 

                break;
            case "PlayAgain":
               
                    Time.timeScale = 1;
                Application.LoadLevel(Application.loadedLevelName);
                   
                        SoundController.Static.PlayClickSound();
                        ismenuactive = false;
                
                break;
            case "Home":
                SoundController.Static.PlayClickSound();
                
                Time.timeScale = 1;
                
                Application.LoadLevel("splashscreen");
                break;
            case "NextLevel":
               
                    // Relies on the next level being the next scene index in the build order.
                    Application.LoadLevel(Application.loadedLevel + 1);
                    Resumemenuparent.SetActive(false);
                        SoundController.Static.PlayClickSound();
                        ismenuactive = false;
                
                break;
            case "Replay":
                // Does nothing once no chances remain. The second check hides the retry button as
                // soon as the last chance is used.
                if (chancesCount <= 0)
                    return;
                chancesCount--;
                Startpoint.Static.Reset();
               
                SoundController.Static.PlayClickSound();
               
               
                
                   
                if (chancesCount <= 0)
                {
                    RetryButton.SetActive(false);
                }
                break;
            case "comingsoon":
                Application.LoadLevelAsync("UpGradeLevel");
                SoundController.Static.PlayClickSound();
                break;
        }
        
    }
    void ScoreDisplay()
    {
        Score.text = string.Empty+ingamescore;
    }
   
    void NumberOfChancesDisplay()
    {
        chances.text = string.Empty + chancesCount;
    }
    public void gameend()
    {
        gameendmenuparent.SetActive(true);
        pausemenuparent.SetActive(false);
        SoundController.Static.muteSounds();
        ismenuactive = true;
        isGemeOver = true;
        // Invoke uses scaled time, which is 1 here unless the game is paused.
        Invoke("lateDisplayAd",1);
    }
    void GameFinish()
    {
        // Measured from Start, which recorded timeSinceLevelLoad when the scene began.
        currentRaceTime = Time.timeSinceLevelLoad - startGameTime;
        // A stored 0 means no best time yet. A first finish of 42.5 s stores 42.5 and adds 100 +
        // 10 coins. A slower later run adds only the 10.
        if (PlayerPrefs.GetFloat(Application.loadedLevelName + "_BestTime") == 0 || PlayerPrefs.GetFloat(Application.loadedLevelName + "_BestTime") > currentRaceTime)
        {
            PlayerPrefs.SetFloat(Application.loadedLevelName + "_BestTime", currentRaceTime);
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 100);
        }
        BestRaceTime = PlayerPrefs.GetFloat(Application.loadedLevelName + "_BestTime");
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 10);
            gamefinishmenuparent.SetActive(true);
        pausemenuparent.SetActive(false);
            // Stores 1 under the level's own name to mark it completed.
            PlayerPrefs.SetInt(Application.loadedLevelName, 1);
            SoundController.Static.muteSounds();
        ismenuactive = true;
        Invoke("lateDisplayAd", 1);
    }
    void lateDisplayAd()
    {
        // With no subscribers, nothing is shown.
        if (showAdsOnFinish != null)
        {
            showAdsOnFinish(null, null);
        }
    }
    void Time_IngameCount()
    {
        // For example, 83.25 s formats as "1M:  23S:  250Ms".
        TimeSpan t = TimeSpan.FromSeconds(Time.timeSinceLevelLoad - startGameTime);
        Score.text = string.Format("{0}:  {1}:  {2}", t.Minutes+"M", t.Seconds +"S", t.Milliseconds + "Ms");
    }
    bool doOnce;
    /// <summary>
    /// doOnce lets the claps and GameFinish run once per scene load, with GameFinish delayed 0.3 s.
    /// </summary>
    public void GameFinishMenuActive()
    {
        if (doOnce)
        {
            return;
        }
        doOnce = true;
        
        SoundController.Static.playSoundFromName("claps");
        Invoke("GameFinish",.3f);
    }
    public bool isStartPoint;
    bool isGameOver;
    bool ismenuactive;
}

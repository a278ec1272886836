/*
 * Tests that drive a race level through the same typed action lines as the console host and check
 * how a race ends: running out of chances, finishing, and the adverts shown at the end. Each test
 * inherits its steps, the loaded level's ui and car, and the printed output from the shared Play
 * base. Do runs its lines in order. Printed gives the lines that carried a prefix, without that
 * prefix. Static state such as PlayerPrefs and event handlers lives past a test, so tests set or
 * remove what they rely on.
 */
using System;
using Heyzap;
using UnityEngine;
using Xunit;

public class GameOverTests : Play
{
    [Fact]
    public void BelowZeroChancesTheGameEndsMutedAndEscapeGoesToTheSplashScreen()
    {
        // Six contacts with Bounds, spaced 0.12 s apart.
        for (int hit = 0; hit < 6; hit++)
        {
            Do("wait 0.12", "hit Bounds");
        }
        Do("wait 0.02");
        Assert.True(ui.gameendmenuparent.activeInHierarchy);
        Assert.Equal(0, AudioListener.volume);
        Do("press Escape", "wait 0.02");
        Assert.Equal("splashscreen", Application.loadedLevelName);
    }
}

public class FinishTests : Play
{
    public FinishTests()
    {
        PlayerPrefs.SetFloat("Level1_BestTime", 0);
        PlayerPrefs.SetInt("TotalCoins", 0);
        PlayerPrefs.SetInt("Level1", 0);
    }

    [Fact]
    public void FinishClapsThenShowsTheMenuKeepsTheBestTimePays110AndHoldsTheCar()
    {
        Do("wait 1", "hit LevelFinish", "wait 0.28");
        Assert.Equal(new[] { "claps" }, Printed("sound: "));
        // After 0.28 s only the claps have played. The finish menu opens one 0.02 s frame later.
        Assert.False(ui.gamefinishmenuparent.activeSelf);
        Do("wait 0.02");
        Assert.True(ui.gamefinishmenuparent.activeSelf);
        Assert.Equal(1.3f, PlayerPrefs.GetFloat("Level1_BestTime"), 3);
        Assert.Equal(110, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level1"));
        Assert.False(car.enabled);
        Assert.Equal(300, car.wheelColliders[3].brakeTorque);
    }

    [Fact]
    public void ASlowerFinishPaysTenAndKeepsTheBestAFasterOnePays110()
    {
        // A stored best of 0.5 is faster than this run, so the best is kept and only 10 coins are
        // paid.
        PlayerPrefs.SetFloat("Level1_BestTime", 0.5f);
        Do("wait 1", "hit LevelFinish", "wait 0.3");
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("Level1_BestTime"));
        Assert.Equal(10, PlayerPrefs.GetInt("TotalCoins"));
        // Raising the stored best to 9 makes the replay faster, so it pays 110 more, for 120 in
        // all.
        PlayerPrefs.SetFloat("Level1_BestTime", 9);
        Do("click PlayAgain", "wait 1.02", "hit LevelFinish", "wait 0.3");
        Assert.Equal(1.3f, PlayerPrefs.GetFloat("Level1_BestTime"), 3);
        Assert.Equal(120, PlayerPrefs.GetInt("TotalCoins"));
    }

    [Fact]
    public void TheLastRacesFinishReturnsToTheSplashScreen()
    {
        // Level2's finish is tagged FinalFinish by Build.
        Do("wait 0.02", "click NextLevel", "wait 0.02", "hit LevelFinish", "wait 0.02");
        Assert.Equal("splashscreen", Application.loadedLevelName);
    }
}

public class AdvertTests : Play
{
    [Fact]
    public void TheFinishMenuAndTheEndTriggerShowAnAdvertAndAnEndIsRaisedASecondLater()
    {
        int raised = 0;
        EventHandler count = (sender, e) => raised++;
        // The event is static, so the handler is removed again before the last assertion, leaving
        // nothing behind for other tests.
        Ace_IngameUiControl.showAdsOnFinish += count;
        Do("wait 0.02", "hit LevelFinish", "wait 0.32", "enter EndTrigger", "wait 0.96");
        Assert.Equal(new[] { "Unity Ads video", "Heyzap video" }, Printed("ad: "));
        Assert.True(car.m_rigidBody.isKinematic);
        Assert.True(Engine.Find("EndMenu").activeSelf);
        Assert.False(Engine.Find("HUD").activeSelf);
        Assert.Equal(0, raised);
        Do("wait 0.02");
        Ace_IngameUiControl.showAdsOnFinish -= count;
        Assert.Equal(1, raised);
    }

    [Fact]
    public void TheEndTriggerFallsBackToTheInterstitialThenAdMobAndShowsOneOnly()
    {
        Do("wait 0.02");
        // Calls to Show from the test use up the adverts that are ready, so the EndTrigger has to
        // fall back to the next one. Fetching after the trigger checks that only one advert is
        // shown for each end.
        HZVideoAd.Show();
        Do("enter EndTrigger", "wait 0.04", "click PlayAgain", "wait 0.04");
        HZVideoAd.Show();
        HZInterstitialAd.Show();
        Do("enter EndTrigger", "wait 0.04");
        HZVideoAd.fetch();
        Do("wait 0.04");
        Assert.Equal(new[] { "Heyzap video", "Heyzap interstitial", "Heyzap video", "Heyzap interstitial", "AdMob interstitial" }, Printed("ad: "));
    }

    [Fact]
    public void AColliderAtTheSceneRootEnteringTheEndTriggerShowsItsMenu()
    {
        Do("wait 0.02");
        // The message is sent directly because Contact always passes CarBody's collider, and this
        // test needs a collider that sits at the scene root.
        Engine.Find("EndTrigger").SendMessage("OnTriggerEnter", Engine.Find("Container").GetComponent<Collider>());
        Do("wait 0.02");
        Assert.True(Engine.Find("EndMenu").activeSelf);
        Assert.False(Engine.Find("HUD").activeSelf);
    }
}

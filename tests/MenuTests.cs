/*
 * Drives the in-game menus through scripted actions: pausing and resuming by button and by Escape,
 * the pause adverts, replay, moving between scenes and the sounds that play. Each test then checks
 * UI objects, time scale, audio volume, the loaded scene, and the "ad: " and "sound: " lines the
 * game prints. Every test starts fresh on Level1 through the Play base.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void PauseAndResumeByButtonsAndByEscape()
    {
        Do("wait 0.1", "click Pause", "wait 1");
        Assert.Equal(new[] { "Unity Ads video" }, Printed("ad: "));
        // Pausing at 0.1 s freezes the race clock, so a second later the score still reads 100 ms.
        Assert.Equal("0M:  0S:  100Ms", ui.Score.text);
        Assert.True(ui.Resumemenuparent.activeSelf && !ui.pausemenuparent.activeSelf);
        Assert.Equal(0, AudioListener.volume);
        Do("click Resume", "wait 0.02");
        Assert.Equal(1, Time.timeScale);
        Assert.True(ui.pausemenuparent.activeSelf && !ui.Resumemenuparent.activeSelf);
        Assert.Equal(1, AudioListener.volume);
        Do("press Escape", "wait 0.02");
        Assert.Equal(0, Time.timeScale);
        Assert.True(ui.Resumemenuparent.activeSelf);
        Do("press Escape", "wait 0.02");
        Assert.Equal(1, Time.timeScale);
        ui.nitrousEnergy = 0.5f;
        // Pause and Escape in one step must leave the game running, so refilling resumes and the
        // bar climbs above the 0.5 set just before.
        Do("click Pause", "press Escape", "wait 0.04");
        Assert.Equal(1, AudioListener.volume);
        Assert.True(ui.NitrousBar.fillAmount > 0.5f);
    }

    [Fact]
    public void ThePauseAdvertTriesUnityAdsEveryPauseButHeyzapOnceALevel()
    {
        Do("wait 0.02");
        Advertisement.Show();
        Do("click Pause", "click Resume", "click Pause", "click Resume");
        Advertisement.Initialize("UNITY_ADS_GAME_ID", false);
        Do("click Pause");
        // The expected order shows Heyzap once, and Unity Ads again after Initialize, as the
        // test's name describes.
        Assert.Equal(new[] { "Unity Ads video", "Heyzap video", "Unity Ads video" }, Printed("ad: "));
    }

    [Fact]
    public void ReplayPutsTheCarBackAtItsCheckpointForAChance()
    {
        Do("wait 1.1", "enter CheckPoint1", "axis Vertical 1", "wait 1", "click Replay");
        Assert.Equal(100, car.transform.position.z);
        // Chances start at 5, so one replay leaves 4, and z 100 is where CheckPoint1 puts the car
        // back.
        Assert.Equal(4, ui.chancesCount);
    }

    [Fact]
    public void ReplayAtZeroChancesDoesNothingAndTheRetryButtonIsHidden()
    {
        Do("wait 0.02");
        ui.chancesCount = 1;
        // The first Replay spends the last chance; the second, at zero, must leave the car alone,
        // so the rigidbody stays non-kinematic.
        Do("click Replay", "axis Vertical 1", "wait 0.5", "click Replay");
        Assert.Equal(0, ui.chancesCount);
        Assert.False(ui.RetryButton.activeSelf);
        Assert.False(car.m_rigidBody.isKinematic);
    }

    [Fact]
    public void MenusLoadTheirScenes()
    {
        Do("wait 0.02", "click NextLevel", "wait 1", "click PlayAgain", "wait 0.02");
        // PlayAgain reloads the level NextLevel opened, so the name stays Level2 and its clock
        // restarts.
        Assert.Equal("Level2", Application.loadedLevelName);
        Assert.Equal(0, Time.timeSinceLevelLoad);
        Do("click comingsoon", "wait 0.02");
        Assert.Equal("UpGradeLevel", Application.loadedLevelName);
        // Restarting returns the game to Level1 so Home can be clicked there.
        Program.Start();
        Do("wait 0.02", "click Home", "wait 0.02");
        Assert.Equal("splashscreen", Application.loadedLevelName);
    }

    [Fact]
    public void SoundsPlayForClicksCheckpointsNitroOnceAndTheFinishAndPitchFollowsTheEngine()
    {
        Do("axis Vertical 0.5", "wait 1.1");
        // At half throttle the pitch is 0.5 × 4/3 ≈ 0.667, compared to three decimals.
        Assert.Equal(0.5f * (1 + 1 / 3f), SoundController.Static.engineSound.pitch, 3);
        Do("click Pause", "click Resume", "enter CheckPoint1", "hold Space", "wait 0.5", "hit LevelFinish");
        // Space is held across frames yet nitrous sounds once; the two clicks come from Pause and
        // Resume, and claps from LevelFinish.
        Assert.Equal(new[] { "click", "click", "CheckPoint", "nitrous", "claps" }, Printed("sound: "));
    }
}

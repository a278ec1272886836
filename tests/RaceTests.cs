using Heyzap;
using UnityEngine.Advertisements;
using Xunit;

public class RaceTests : Play
{
    [Fact]
    public void LevelStartsWithAdsTheRaceTimeChancesAndNitroRefilling()
    {
        Do("wait 2.5");
        Ace_IngameUiControl ui = Ace_IngameUiControl.Static;
        Assert.Equal("0M:  2S:  500Ms", ui.Score.text);
        Assert.Equal("5", ui.chances.text);
        Assert.True(Advertisement.IsReady() && HZVideoAd.IsAvailable() && HZInterstitialAd.IsAvailable());
        ui.nitrousEnergy = 0.5f;
        Do("wait 1");
        Assert.Equal(0.5f + 111.3f / 2000, ui.NitrousBar.fillAmount, 3);
    }
}

public class OutOfBoundsTests : Play
{
    [Fact]
    public void AfterPlayAgainTheCarRespawnsAtTheLevelsStart()
    {
        Do("wait 1.1", "enter CheckPoint1", "wait 1.1", "enter CheckPoint2", "click PlayAgain", "wait 0.1", "hit Bounds");
        Assert.Equal(0, car.transform.position.z);
    }
}

using UnityEngine;
using Xunit;

public class GameOverTests : Play
{
    [Fact]
    public void BelowZeroChancesTheGameEndsMutedAndEscapeGoesToTheSplashScreen()
    {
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
    [Fact]
    public void TheLastRacesFinishReturnsToTheSplashScreen()
    {
        Do("wait 0.02", "click NextLevel", "wait 0.02", "hit LevelFinish", "wait 0.02");
        Assert.Equal("splashscreen", Application.loadedLevelName);
    }
}

/*
 * Tests how a run ends, built on the Runs helpers that start a run and place obstacles ahead of
 * the hero. It checks pausing and resuming by time scale and Dink's position, giving up back to
 * the main menu, the results after the last crash, and the statistics saved by a run and read
 * again after Restart.
 */
using UnityEngine;
using Xunit;

public class RunEndTests : Runs
{
    [Fact]
    public void PauseStopsTimeResumeRestoresItAndGiveUpReturnsToTheMainMenu()
    {
        StartRun();
        Do("tap PauseButton", "wait 0.5");
        // Dink's z is taken after the pause has settled. After one more second it must be
        // unchanged, with time scale 0.
        float z = dink.transform.position.z;
        Do("wait 1");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(z, dink.transform.position.z);

        Do("tap ResumeButton", "wait 0.5");
        // Resuming restores the game's own time scale, which need not be 1.
        Assert.Equal(GameDirector.instance.gameTimeScale, Time.timeScale);
        Assert.True(dink.transform.position.z > z);
        Assert.Null(Host.Find("PausePanel"));

        Do("tap PauseButton", "wait 0.5", "tap GiveUpButton", "wait 0.5");
        Assert.Equal("Give up?", Label("GiveUpWindow/Title"));
        Do("tap OkButton", "wait 1");
        Assert.Equal(Scenes.MainMenu, Engine.loadedLevelName);
        Assert.NotNull(Host.Find("PlayPage/PlayButton"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TheLastCrashShowsTheResultsAndPlayAgainOpensThePreGameMenu()
    {
        StartRun();
        // After this key a single hit ends the run, as the wait for zero lives shows.
        Do("key Alpha0");
        Place(World.lowNarrowObstacles[0], 1, 6f);
        WaitUntil(() => GameData.instance.lives == 0);
        Do("wait 2");
        // At 2 s after the last life the results panel is not there yet; by 6 s it is.
        Assert.Null(Host.Find("GameOverPanel"));
        Do("wait 4");

        GameData gd = GameData.instance;
        Assert.Equal(gd.points.ToString("N0", Localization.instance.cultureInfo) + " points", Label("GameOverPanel/TotalValue"));
        Assert.Equal(gd.metersRun + " meters", Label("GameOverPanel/DistanceValue"));
        // With no earlier score the run is a record, so the best points equal the run's points and
        // are saved under "points".
        Assert.Equal("New record!", Label("GameOverPanel/NewRecordLabel"));
        Assert.Equal(gd.points, gd.bestPoints);
        Assert.Equal(gd.points, PlayerPrefs.GetInt("points"));

        Do("tap PlayAgainButton", "wait 1.5");
        Assert.Equal(Scenes.MainMenu, Engine.loadedLevelName);
        // Play again goes back to the menu scene but opens the pre-game menu instead of the main
        // menu.
        Assert.Equal(GameData.InitialMenu.PREGAME, gd.initialMenu);
        Assert.NotNull(Host.Find("PreGameMenu"));
        Assert.Null(Host.Find("MainMenu"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TheStatisticsScreenShowsWhatTheRunsSavedAfterARestart()
    {
        StartRun();
        PassWith(Place(World.lowNarrowObstacles[0], 1, 12f), "swipe up");
        Do("key Alpha0");
        Place(World.highNarrowObstacles[0], 1, 6f);
        WaitUntil(() => GameData.instance.lives == 0);
        int meters = GameData.instance.distanceTraveled;

        // Restart clears objects and static state but keeps the data folder, so the stats screen
        // can only show what the run saved.
        Restart();
        Play(4f);
        Do("tap StatsButton", "wait 1");
        Assert.Equal("1", Label("StatsScreen/Rows/JumpsValue"));
        Assert.Equal(meters.ToString("N0", Localization.instance.cultureInfo) + " meters", Label("StatsScreen/Rows/DistanceValue"));
        Assert.Equal("None", Label("StatsScreen/Rows/FavouritePowerUpValue"));

        GameData gd = GameData.instance;
        // Two power-ups are tied at three uses each, and the screen names Stamanite. The screen is
        // closed and reopened so it reads the changed counts.
        gd.GetShopItem(ShopItemDescriptor.ShopCategories.POWER_UPS, 4).useCount = 3;
        gd.GetShopItem(ShopItemDescriptor.ShopCategories.POWER_UPS, 2).useCount = 3;
        Do("tap BackButton", "wait 1", "tap StatsButton", "wait 1");
        Assert.Equal("Stamanite", Label("StatsScreen/Rows/FavouritePowerUpValue"));
    }
}

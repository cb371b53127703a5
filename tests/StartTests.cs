/*
 * Two xUnit tests run the game from a fresh start. One checks the load-to-menu scene order, the
 * menu labels, and that saved gems and music volume survive a restart. The other checks the order
 * of analytics session events across pause, resume and quit.
 */
using UnityEngine;
using Xunit;

public class StartTests : Fresh
{
    [Fact]
    public void TheGameStartsAtTheLoadingScreenAndOpensTheMainMenuWithTheSavedProgress()
    {
        Play(1f);
        Assert.Equal(Scenes.FirstLoad, Engine.loadedLevelName);

        host.Frames(3f);
        Assert.Equal(Scenes.MainMenu, Engine.loadedLevelName);
        Assert.Equal(Scenes.Version, Label("MainMenu/VersionLabel"));
        Assert.Equal("0", Label("TopLeftMenu/GemLabel"));
        Assert.NotNull(Object.FindObjectOfType(typeof(MenuQualityManager)));
        // Gems and volume are stored before Restart so the second launch has to read them back.
        GameData.instance.gems = 12345;
        GameData.instance.Save();
        PlayerPrefs.SetFloat("musicVolume", 0.5f);

        Restart();
        Play(4f);
        Assert.Equal("12,345", Label("TopLeftMenu/GemLabel"));
        AudioSource music = GameObject.Find("Jukebox").GetComponent<AudioSource>();
        Assert.Equal("menu music", music.clip.name);
        Assert.Equal(0.5f, music.volume);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void AnalyticsOpensASessionAtStartEndsItOnPauseAndQuitAndResumesIt()
    {
        // Clearing the sent list first keeps events from earlier runs out of the comparison.
        FlurryAgent.sent.Clear();
        Play(4f);
        Do("pause", "resume", "quit");
        // The resumed session opens a second session start, and the list expects two session ends
        // after it.
        Assert.Equal(new[] { "session start <FLURRY_APP_ID>", "page view", "session end", "session start <FLURRY_APP_ID>", "session end", "session end" }, FlurryAgent.sent);
    }
}

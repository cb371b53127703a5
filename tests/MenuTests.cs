/*
 * Drives the main menu as a player does, through Play and Do, and reads the results back from
 * labels, components and the engine. It covers paging by drag, the stats screen, the character's
 * reactions to taps, the maker's debug buttons and run tweaks, the timeout of a stuck loading
 * screen, and localized texts. The last test reads the language file directly, so a shop item,
 * outfit or achievement without its own text fails by name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests : Fresh
{
    [Fact]
    public void TheMainMenuPagesByDragOpensScreensAndItsCharacterReactsToTaps()
    {
        Play(4f);
        // Gems are set directly. The tenth of a second lets the label pick up the change, and
        // 12345 shows as 12,345 in the language's culture.
        GameData.instance.gems = 12345;
        Do("wait 0.1");
        Assert.Equal("12,345", Label("TopLeftMenu/GemLabel"));

        // One drag left moves from the first page to the one named Progress. The lit dot addressed
        // [2] then shows the lit sprite and the one addressed [1] is hidden.
        Do("drag left", "wait 1");
        Assert.Equal("Progress", Label("PageMarker/PageName"));
        Assert.Equal("page_dot_lit", Host.Find("PageMarker/PageDotLit(Clone)[2]").GetComponent<UISprite>().spriteName);
        Assert.False(Host.Find("PageMarker/PageDotLit(Clone)[1]").GetComponent<UISprite>().enabled);
        float strip = Host.Find("Badges").transform.localPosition.x;
        // A drag that starts on a badge scrolls the badge strip, by more than 100 units, instead
        // of turning the page, so the page name stays Progress.
        Do("drag left Badge5", "wait 1");
        Assert.True(Host.Find("Badges").transform.localPosition.x < strip - 100);
        Assert.Equal("Progress", Label("PageMarker/PageName"));

        Do("tap StatsButton", "wait 1", "tap ScrollRightButton", "wait 1");
        // After a tap on the scroll button the stats rows have scrolled, so the horizontal scroll
        // value is above zero.
        Assert.True(Host.Find("StatsScreen/Rows").GetComponent<UIDraggablePanel>().xScrollValue > 0f);
        Do("tap BackButton", "wait 1");
        Assert.Null(Host.Find("StatsScreen"));
        Assert.NotNull(Host.Find("MainMenu"));

        var sounds = new System.Collections.Generic.List<string>();
        // Every clip played while the handler is attached is recorded. The handler is removed
        // again before the asserts so it does not outlive this step.
        Action<AudioSource, AudioClip, float> heard = (source, clip, volume) => sounds.Add(clip.name);
        AudioSource.played += heard;
        // The hand and the head are tapped in the same frame. The hand's wave plays, but no giggle
        // is heard, so the second tap has no sound.
        Do("drag right", "wait 1", "tap TapHand", "tap TapHead", "wait 1");
        AudioSource.played -= heard;
        Assert.Equal("Play", Label("PageMarker/PageName"));
        Assert.True(GameObject.Find("MainMenuDinkDresser").animation.IsPlaying("menu_hand"));
        Assert.Contains("wave", sounds);
        Assert.DoesNotContain("giggle", sounds);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TheMakersToolsResetAddGemsTweakTheRunShowTheFrameRateAndCountWords()
    {
        StringWriter log = new StringWriter();
        TextWriter error = Console.Error;
        // Console.Error is captured only around startup and the Space key. It is restored in
        // finally so a failure cannot leave it redirected for later tests.
        Console.SetError(log);
        try
        {
            Play(0.5f);
            Do("key Space", "wait 0.5");
        }
        finally { Console.SetError(error); }
        // The Space key must write a line containing "count = " to the error output.
        Assert.Contains("count = ", log.ToString());
        Assert.Equal(Scenes.MainMenu, Engine.loadedLevelName);

        // The debug button adds 1000 gems, shown as 1,000. RESET then zeroes the gems and clears
        // an achievement that was just marked done.
        Do("gui 1K GEMS", "wait 0.1");
        Assert.Equal("1,000", Label("TopLeftMenu/GemLabel"));
        AchievementsManager.instance.SetAsDone(AchievementsManager.Hopper);
        Do("gui RESET", "wait 0.1");
        Assert.Equal("0", Label("TopLeftMenu/GemLabel"));
        Assert.False(AchievementsManager.instance.IsDone(AchievementsManager.Hopper));

        Do("tap PlayButton", "wait 1", "gui Tweaks", "wait 0.5");
        // The frame-rate label reads 30.00 because the host steps fixed 1/30 s frames.
        Assert.Equal("30.00 FPS", Label("FpsLabel"));
        Assert.True(GameDirector.instance.godMode);
        DinkPlayerController dink = GameObject.Find("Dink").GetComponent<DinkPlayerController>();
        // These are the run's values before any slider moves: start speed 25 and an environment
        // maximum of 500 meters.
        Assert.Equal(25f, dink.startSpeed);
        Assert.Equal(500f, WorldDirector.instance.maxEnvironmentMeters);
        Do("slide start Speed 60");
        Assert.Equal(60f, dink.startSpeed);
        // The speed actually used may rise a little above the new start speed, but by less than
        // one unit.
        Assert.InRange(dink.effectiveSpeed, 60f, 61f);
        Do("slide environmentSetLenght Min 300");
        // Moving the minimum slider to 300 leaves the maximum at 500.
        Assert.Equal((300f, 500f), (WorldDirector.instance.minEnvironmentMeters, WorldDirector.instance.maxEnvironmentMeters));
        Do("tap ChangeSceneButton", "wait 0.5");
        Assert.Equal(Scenes.MainMenu, Engine.loadedLevelName);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void AStuckLoadingScreenGivesWayAfterTenSeconds()
    {
        Play(0.5f);
        // The loading scene's own object is removed. The scene is still FirstLoad after 9 more
        // seconds and MainMenu after 10.5, which brackets the ten-second limit.
        UnityEngine.Object.Destroy(GameObject.Find("FirstLoad"));
        Do("wait 9");
        Assert.Equal(Scenes.FirstLoad, Engine.loadedLevelName);
        Do("wait 1.5");
        Assert.Equal(Scenes.MainMenu, Engine.loadedLevelName);
    }

    [Fact]
    public void ScreensTakeTheirTextsFromTheLanguageFileAndNumbersInItsCulture()
    {
        Play(4f);
        Do("tap PlayButton", "wait 1");
        GameData.instance.metersRun = 2001;
        GameData.instance.metersRun = 2002;
        // Two updates, 2001 and then 2002, both show as 2000 meters, so the distance label does
        // not print the raw meter count.
        Assert.Equal("2000 meters", Label("DistancePanel/DistanceLabel"));
        Assert.Matches("^2,0[0-9]{2}$", Label("Top/PointsLabel"));
        Assert.Equal("Run! Collect gems and dodge the obstacles.", Localization.instance.Get("tutorial_01"));

        // Every shop item (with its description), outfit and achievement has its own text.
        GameData gd = GameData.instance;
        // Gathers the name of every power-up and upgrade in the shop, each also with "_desc",
        // every outfit name, and the value of every public static field of AchievementsManager.
        var items = new[] { ShopItemDescriptor.ShopCategories.POWER_UPS, ShopItemDescriptor.ShopCategories.UPGRADES }
            .SelectMany(c => Enumerable.Range(0, gd.GetNumberOfItemInTheCategory(c)).Select(i => gd.GetShopItem(c, i).name));
        var keys = items.Concat(items.Select(name => name + "_desc"))
            .Concat(Enumerable.Range(0, gd.GetNumberOfOutfits()).Select(i => gd.GetOutfit(i).name))
            .Concat(typeof(AchievementsManager).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (string)f.GetValue(null)));
        var file = new XMLReader(Resources.Load(Localization.languageFile) as TextAsset).ReadDictionary();
        // The failure message is the missing key itself.
        Assert.All(keys, key => Assert.True(file.ContainsKey(key), key));
    }
}

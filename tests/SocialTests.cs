/*
 * Tests the Gree social platform from the player's side. Logging in through Options is checked by
 * Authorizer. Progress and scores are then read back by loading Gree's achievements or scores
 * after a short wait or one frame. Covered are an achievement from a jump, clamped and
 * only-growing progress, leaderboards before and after login, best-score syncing both ways, and
 * options that outlast a Restart.
 */
using System.Collections.Generic;
using System.Linq;
using Gree;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class SocialTests : Runs
{
    static Dictionary<string, double> GreeProgress()
    {
        Dictionary<string, double> kept = null;
        // The callback fills kept. One engine frame lets it run, and if it has not run by then the
        // result is null.
        Achievement.LoadAchievements(list => kept = list.ToDictionary(a => a.id, a => a.percentCompleted));
        Engine.Frame(Host.FrameTime);
        return kept;
    }

    void LogInToGree()
    {
        Do("tap OptionsButton", "wait 0.5", "tap GreeButton", "wait 0.5", "tap BackButton", "wait 0.5");
        Assert.True(Authorizer.IsAuthorized());
    }

    [Fact]
    public void AJumpInARunUnlocksItsAchievementWhichShowsDoneSavesAndReachesGree()
    {
        Play(4f);
        // Logging in first lets the jump's progress reach Gree.
        LogInToGree();
        Do("tap PlayButton", "wait 0.5");
        dink = GameObject.Find("Dink");
        PassWith(Place(World.lowNarrowObstacles[0], 1, 12f), "swipe up");
        Assert.True(AchievementsManager.instance.IsDone(AchievementsManager.Hopper));
        Assert.False(AchievementsManager.instance.IsDone(AchievementsManager.Jumper));
        // One jump completes Hopper (100) and brings Jumper to 10 percent.
        Assert.Equal(100.0, GreeProgress()["Hopper"]);
        Assert.Equal(10.0, GreeProgress()["Jumper"]);

        // The run is given up and the game quit before Restart, so only saved progress can show
        // afterwards.
        Do("tap PauseButton", "wait 0.5", "tap GiveUpButton", "wait 0.5", "tap OkButton", "wait 1", "quit");
        Restart();
        Play(4f);
        Do("tap AchievementsButton", "wait 1");
        // The achievements screen is searched for the row whose name label reads Hopper.
        GameObject row = Engine.SceneObjects().First(o => o.GetComponent<ZalvavelUIAchievement>() is ZalvavelUIAchievement a && a.nameLabel.text == "Hopper");
        Assert.Equal("achievement_done", row.transform.Find("Icon").GetComponent<UISprite>().spriteName);
        Assert.Equal("Done: jump over 1 obstacles.", row.GetComponent<ZalvavelUIAchievement>().descriptionLabel.text);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void ProgressReachesGreeClampedAndOnlyWhenItGrows()
    {
        Play(4f);
        LogInToGree();
        SocialManager social = SocialManager.instance;
        social.ReportAchievementProgress(AchievementsManager.Duck, 150.0);
        Do("wait 0.1");
        // A report of 150 is stored as 100.
        Assert.Equal(100.0, GreeProgress()["Duck"]);
        social.ReportAchievementProgress(AchievementsManager.SlideTackle, 40.0);
        social.ReportAchievementProgress(AchievementsManager.SlideTackle, 30.0);
        Do("wait 0.1");
        // A lower report (30) after 40 does not lower the stored progress, and a negative one (-5)
        // leaves it at 40 too.
        Assert.Equal(40.0, GreeProgress()["SlideTackle"]);
        social.ReportAchievementProgress(AchievementsManager.SlideTackle, -5.0);
        Assert.Equal(40.0, GreeProgress()["SlideTackle"]);
    }

    [Fact]
    public void LeaderboardsShowTheOwnScoreLocallyAndTheReportedScoresRankedOnGree()
    {
        Play(4f);
        GameData.instance.points = 321;
        Do("tap LeaderboardsButton", "wait 1");
        // Before login the screen shows only the own score, 321, and the list has no rows.
        Assert.Equal("321", Label("LeaderboardsScreen/PreviousScoreValue"));
        Assert.Equal(0, Host.Find("LeaderboardsScreen/List/Grid").transform.childCount);
        Do("tap BackButton", "wait 1");

        LogInToGree();
        Do("tap LeaderboardsButton", "wait 1");
        ZalvavelUILeaderboardElement row = Host.Find("List/Grid/00000").GetComponent<ZalvavelUILeaderboardElement>();
        // After login the reported 321 comes back ranked first, with its score in the highlight
        // color.
        Assert.Equal(("1", "Player", "321"), (row.rank.text, row.userName.text, row.score.text));
        Assert.Equal(new Color(1.0f, 0.91f, 0.0f), row.score.color);

        foreach (string button in new[] { "FriendsButton", "DailyCheckbox", "GlobalButton", "WeekCheckbox", "FindMeButton" })
        {
            Do("tap " + button, "wait 0.5");
            // Each filter and scope button keeps the single row at 321. Afterwards the Global
            // button is off, though Week and Find Me were tapped after it.
            Assert.Equal("321", Host.Find("List/Grid/00000").GetComponent<ZalvavelUILeaderboardElement>().score.text);
        }
        Assert.False(Host.Find("GlobalButton").GetComponent<Collider>().enabled);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void LoggingInSyncsTheBestScoreBothWays()
    {
        Play(4f);
        GameData.instance.bestPoints = 500;
        LogInToGree();
        long best = 0;
        // After login the local best of 500 is on Gree as the player's own score.
        SocialManager.instance.LoadScoreWithMy(TimeScope.AllTime, UserScope.Global, new Range(1, 1), (scores, mine) => best = mine.value);
        Do("wait 0.2");
        Assert.Equal(500, best);

        // A higher score of 900 reported straight to Gree reaches GameData only at the next login.
        new Score("best_points", 900).ReportScore(ok => { });
        SocialManager.instance.SocialGreeLogout();
        Do("wait 0.2");
        LogInToGree();
        Assert.Equal(900, GameData.instance.bestPoints);
    }

    [Fact]
    public void OptionsChangeTheMusicTheSideAndTheSocialPlatformAndSurviveARestart()
    {
        Play(4f);
        Do("tap OptionsButton", "wait 0.5", "tap MusicSlider/MinButton", "tap LeftHanded", "tap GreeButton", "wait 0.5");
        AudioSource music = GameObject.Find("Jukebox").GetComponent<AudioSource>();
        // The music slider's minimum sets the volume to 0, left-handed mirrors the interface, and
        // Gree is saved as the social platform.
        Assert.Equal(0f, music.volume);
        Assert.True(GameData.instance.mirrorInterface);
        Assert.Equal(SocialManager.SOCIAL_GREE, PlayerPrefs.GetInt("socialPlatform"));

        Restart();
        Play(4f);
        Assert.Equal(0f, GameObject.Find("Jukebox").GetComponent<AudioSource>().volume);
        // After Restart the volume, the side and the Gree login come back from saved data.
        Assert.True(Authorizer.IsAuthorized());
        Do("tap OptionsButton", "wait 0.5");
        Assert.True(Host.Find("LeftHanded").GetComponent<UICheckbox>().isChecked);
        Assert.False(Host.Find("RightHanded").GetComponent<UICheckbox>().isChecked);
        // Tapping Gree again logs out and saves the platform as none.
        Do("tap GreeButton", "wait 0.5");
        Assert.False(Authorizer.IsAuthorized());
        Assert.Equal(SocialManager.SOCIAL_NONE, PlayerPrefs.GetInt("socialPlatform"));
        Assert.Empty(Engine.errors);
    }
}

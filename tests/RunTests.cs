/*
 * Plays runs through the Runs helpers. Obstacles, gems and power-up boxes from the current
 * environment are placed in the middle lane ahead of Dink, and the test waits frame by frame for
 * their effect. It checks lane changes by swipe and key, gem pickup and its HUD effects, jumps,
 * slides and burns with the evasion multiplier, a crash with its camera shake and lost heart, a
 * shield power-up, and upgrades bought before the run.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : Runs
{
    [Fact]
    public void ARunFromThePlayerAnswersSwipesKeysGemsAndCrashes()
    {
        StartRun();
        GameData gd = GameData.instance;
        // Only the last of the first run's tutorials turns them off for later runs.
        WaitUntil(() => Host.Find("TutorialPanel/TutorialMessage") != null);
        // The first tutorial has appeared but skipTutorial is still false.
        Assert.False(gd.skipTutorial);
        Do("swipe left", "wait 0.5");
        // A swipe left moves Dink from the middle lane at x 0 to x -2, and the right arrow brings
        // him back.
        Assert.Equal(-2f, dink.transform.position.x);
        Do("key RightArrow", "wait 0.5");
        Assert.Equal(0f, dink.transform.position.x);

        GameObject ruby = WorldDirector.instance.gems[0];
        // The gem is placed 1 unit up, in Dink's path. One more frame after the pickup lets the
        // HUD show the count, the "+1" and the particles.
        Place(ruby, 1, 6f, 1f);
        WaitUntil(() => gd.GetGemsInASingleRun() == 1);
        host.Frames(Host.FrameTime);
        Assert.Equal("1", Label("Top/GemsLabel"));
        Assert.Equal("+1", Label("BottomLeftPanel/GemValue(Clone)"));
        Assert.NotNull(Host.Find("BottomLeftPanel/HudParticles(Clone)").GetComponent<UIMotionParticle>());

        PassWith(Place(World.lowNarrowObstacles[0], 1, 12f), "swipe up");
        PassWith(Place(World.highNarrowObstacles[0], 1, 12f), "swipe down");
        PassWith(Place(World.burnableNarrowObstacles[0], 1, 12f), "key Space");
        // Each kind of obstacle is passed once with its own move, and no life is lost. Three
        // evasions take the multiplier from 1 to 4.
        Assert.Equal((1, 1, 1, 3), (gd.jumpsMode, gd.slidesMode, gd.burnsMode, gd.lives));
        Assert.Equal(4, gd.evasionMultiplier);

        int points = gd.points;
        Place(World.lowNarrowObstacles[0], 1, 6f);
        WaitUntil(() => gd.lives == 2);
        // The hit's camera shake keeps its full wobble for its half second.
        for (float hit = Time.time; Time.time - hit < 0.45f;)
        {
            host.Frames(Host.FrameTime);
            Assert.Equal(Mathf.Sin(Time.time * 50f), (GameDirector.instance.gameCamera.transform.eulerAngles.y + 180f) % 360f - 180f, 2);
        }
        // Two active hearts remain under the Hearts parent, matching two lives.
        Assert.Equal(2, Engine.SceneObjects().Count(o => o.active && o.transform.parent != null && o.transform.parent.name == "Hearts"));
        Assert.Equal(1, gd.evasionMultiplier);
        // int.Parse accepts no group separators here, so this holds only while the label shows
        // none.
        Assert.True(int.Parse(Label("Top/PointsLabel")) > points);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void APowerUpBoxFillsTheSlotAndItsButtonActivatesIt()
    {
        StartRun();
        GameObject shield = WorldDirector.instance.powerups.First(p => p.GetComponent<PowerUpBox>().powerUpType == PowerUpType.HARDSHIELD);
        Place(shield, 1, 6f, 1f);
        WaitUntil(() => GameData.instance.equippedPowerUpType == PowerUpType.HARDSHIELD);
        // One tenth of a second after the pickup, the power-up button can be tapped.
        host.Frames(0.1f);

        Do("tap PowerUpButton", "wait 0.1");
        Assert.Equal(PowerUpType.HARDSHIELD, dink.GetComponent<PowerUpEffects>().activePowerUp);
        Assert.Equal(PowerUpType.NONE, GameData.instance.equippedPowerUpType);
        // With the shield active, a high full obstacle costs no life.
        Place(World.highFullObstacles[0], 1, 6f);
        host.Frames(1f);
        Assert.Equal(3, GameData.instance.lives);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void EquippedUpgradesGiveLivesAReviveAndADoubleBonus()
    {
        Play(4f);
        GameData gd = GameData.instance;
        foreach (UpgradeType u in new[] { UpgradeType.THE_MIGHTY_MEAL, UpgradeType.RAINBOW_SUGAR })
        {
            // Each upgrade must be both owned and equipped before Play. Starting the run uses them
            // up, so the equipped list is empty afterwards.
            gd.GetShopItem(ShopItemDescriptor.ShopCategories.UPGRADES, (int)u).owned = 1;
            gd.equippedUpgrades.Add(u.ToString());
        }
        Do("tap PlayButton");
        host.Frames(0.5f);
        Assert.Equal(3 + GameData.MIGHTY_MEAL_LIVES_BONUS, gd.lives);
        Assert.Empty(gd.equippedUpgrades);

        GameDirector director = GameDirector.instance;
        director.JumpOverObstacle();
        director.AvoidObstacle();
        // The expected sum is written as 10 × 1 + 10 × 3, i.e. 40. The multiplier reaches 5 after
        // two evasions, where the plain run reached 4 after three.
        Assert.Equal(10 * 1 + 10 * 3, gd.pointsPerEvasion);
        Assert.Equal(5, gd.evasionMultiplier);

        for (int i = 0; i < 5; i++) Assert.True(director.HitAnObstacle());
        Assert.Equal(3, gd.lives);
        Assert.Equal(1, gd.evasionMultiplier);
        // & rather than && makes both hits run even if the first returns false. The hit after them
        // returns false.
        Assert.True(director.HitAnObstacle() & director.HitAnObstacle());
        Assert.False(director.HitAnObstacle());
    }
}

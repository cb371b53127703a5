/*
 * Checks three services without starting the game. Localization looks up a text and formats
 * numbers in its culture. The music player plays a named clip in a loop at the volume that was
 * set. Loading options restores a saved social platform, which after one frame is selected and
 * authorized with no logged errors.
 */
using Gree;
using UnityEngine;
using Xunit;

public class BuildTests : Fresh
{
    [Fact]
    public void LocalizationAnswersTheLanguageFileAndFormatsNumbers()
    {
        Assert.Equal("Unequip", Localization.instance.Get("ShopUnquipButton"));
        // A key that the language file lacks comes back unchanged instead of failing.
        Assert.Equal("NoSuchKey", Localization.instance.Get("NoSuchKey"));
        Assert.Equal("12,345", 12345.ToString("N0", Localization.instance.cultureInfo));
    }

    [Fact]
    public void JukeboxPlaysTheNamedClipAtTheSetVolume()
    {
        AudioClip menu = new AudioClip("menu music"), run = new AudioClip("run music");
        Jukebox.Init();
        Jukebox.AddClip("menu", menu);
        Jukebox.AddClip("inGame", run);
        Jukebox.SetVolume(0.25f);
        Jukebox.Play("inGame");

        AudioSource source = GameObject.Find("Jukebox").GetComponent<AudioSource>();
        Assert.Same(run, source.clip);
        Assert.True(source.isPlaying && source.loop);
        Assert.Equal(0.25f, source.volume);
    }

    [Fact]
    public void LoadOptionsRestoresTheSavedSocialPlatform()
    {
        // The built scene holds only the social, store and achievement managers. The store gets
        // one package id and the achievements a new AchievementData, so LoadOptions finds them.
        Engine.Build(() =>
        {
            new GameObject("Social").AddComponent<SocialManager>();
            new GameObject("Store").AddComponent<StoreManager>().PackagesId = new[] { "gems_pack_1" };
            new GameObject("Achievements").AddComponent<AchievementsManager>().SetData(new AchievementData());
        });
        // The platform is saved before LoadOptions runs, because LoadOptions reads it from
        // PlayerPrefs.
        PlayerPrefs.SetInt("socialPlatform", (int)SocialManager.SocialRegistered.GREE_PLATFORM);

        GameData.instance.LoadOptions();

        // The checks come after one 1/30 s frame; the selection and authorization are only
        // expected once that frame has run.
        Engine.Frame(1 / 30f);

        Assert.Equal(SocialManager.SOCIAL_GREE, SocialManager.instance.socialSelected);
        Assert.True(Authorizer.IsAuthorized());
        Assert.Empty(Engine.errors);
    }
}

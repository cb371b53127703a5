// The scenes of the game as the player builds them: the objects and inspector values that the
// scripts read, with blank widgets where the art would be.
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    public const string FirstLoad = "firstLoad", MainMenu = "mainMenu", MenuScene = "menuScene", Game = "game";
    public const string Version = "v1.0.0";
    public static readonly string[] PackagesId = { "gems_pack_1", "gems_pack_2", "gems_pack_3", "gems_pack_4", "gems_pack_5" };

    /// <summary>Registers every scene's builder; the first one is where the game starts.</summary>
    public static void Register()
    {
        Engine.RegisterScene(FirstLoad, BuildFirstLoad);
        Engine.RegisterScene(MainMenu, BuildMainMenu);
        Engine.RegisterScene(MenuScene, BuildMenuScene);
        Engine.RegisterScene(Game, BuildGame);
    }

    /// <summary>The loading screen, and the managers that keep themselves for the whole run of the
    /// program (made once here, so no later scene holds a second copy).</summary>
    static void BuildFirstLoad()
    {
        Managers();
        GameObject root = UIRoot();
        FirstLoadUIManager first = Make.Obj("FirstLoad", root).With<FirstLoadUIManager>();
        first.levelName = MainMenu;
        first.solmevikLogo = Make.Sprite(root, "Logo", "logo");
        first.dinkyLoadingSprite = Make.Sprite(root, "LoadingSprite", "loading");
        first.loadingIco = LoadingIcon(root);
    }

    static GameObject LoadingIcon(GameObject parent)
    {
        GameObject icon = Make.Obj("LoadingIcon", parent);
        UISprite spinner = Make.Sprite(icon, "Spinner", "loading_icon");
        icon.With<ZalvavelUILoadingIcon>(l => l.sprite = spinner.transform);
        return icon;
    }

    /// <summary>The 2D interface root: a camera that delivers taps and keeps a 960x640 reference.</summary>
    static GameObject UIRoot()
    {
        GameObject root = Make.Obj("UIRoot");
        root.layer = LayerMask.NameToLayer("GUI");
        root.With<UIRoot>();
        root.With<ZalvavelUIRootRatioResizer>(r => r.referenceRatio = new Vector2(960, 640));
        GameObject cam = Make.Obj("Camera", root);
        cam.With<Camera>(c => { c.orthographic = true; c.orthographicSize = 320; });
        cam.With<UICamera>();
        return root;
    }

    /// <summary>Loaded once by MainMenuLoader: objects that stay for the whole run of the program.</summary>
    static void BuildMenuScene()
    {
        GameObject scene = Make.Obj("MenuScene");
        GameObject quality = Make.Obj("MenuQualityManager", scene);
        quality.With<DetachFromParentOnStart>();
        quality.With<PersistentObject>();
        quality.With<MenuQualityManager>();
    }

    static void BuildMainMenu()
    {
        GameObject root = UIRoot();
        ZalvavelUIRootRatioResizer resizer = root.GetComponent<ZalvavelUIRootRatioResizer>();
        GUIAtlasManager atlases = AtlasManager();
        Make.Obj("MainMenuLoader").With<MainMenuLoader>();
        Make.Obj("DebugResetButton").With<DebugResetButton>();

        GameObject viewport = Make.Obj("MenuViewport", root);
        viewport.With<Camera>(c => c.orthographic = true);
        viewport.With<UIViewport>(v =>
        {
            v.sourceCamera = root.GetComponentInChildren<Camera>();
            v.topLeft = Make.Obj("TopLeftMarker", viewport).transform;
            v.topLeft.localPosition = new Vector3(-240, 160, 0);
            v.bottomRight = Make.Obj("BottomRightMarker", viewport).transform;
            v.bottomRight.localPosition = new Vector3(240, -160, 0);
            v.fullSize = 1f;
        });

        GameObject topLeft = Make.Obj("TopLeftMenu", root);
        Make.Clips(topLeft, 0.5f, "TopLeftPanelIn");
        topLeft.With<TopMenuManager>(t => t.gemLabel = Make.Label(topLeft, "GemLabel"));
        UISprite corner = Make.Sprite(topLeft, "Corner", "bar_corner");
        corner.transform.localScale = new Vector3(64, 64, 1);
        UITiledSprite topBar = Make.Obj("TopBar", topLeft).With<UITiledSprite>();
        topLeft.With<ZalvavelUITopBarResizer>(r => { r.resizer = resizer; r.leftCornerSprite = corner; r.tiledSprite = topBar; });

        GameObject topRight = Make.Obj("TopRightMenu", root);
        Make.Clips(topRight, 0.5f, "TopRightPanelIn");

        GameObject bottom = Make.Obj("BottomMenu", root);
        Make.Clips(bottom, 0.5f, "BottomPanelIn");
        bottom.With<ZalvavelUIBottomBarResizer>(r =>
        {
            r.resizer = resizer;
            r.barBackground = Make.Obj("BarBackground", bottom).With<UITiledSprite>();
            r.barForeground = Make.Obj("BarForeground", bottom).With<UITiledSprite>();
        });

        GameObject mainMenu = Make.Obj("MainMenu", root);
        Make.Clips(mainMenu, 0.5f, "MainMenuOut");
        UILabel version = Make.Label(mainMenu, "VersionLabel");
        MainMenuUIManager mainUI = mainMenu.With<MainMenuUIManager>(m => { m.atlasManager = atlases; m.levelName = Game; });
        Make.Button(mainMenu, "PlayButton", mainMenu, "OnPlayButtonClick", "Play");

        Stats(root, mainMenu);
        Shop(root, mainMenu);
        Outfits(root, mainMenu);
        Achievements(root, mainMenu);
        Leaderboards(root, mainMenu);
        Options(root, mainMenu);
        MenuCharacter();

        GameObject preGame = Make.Obj("PreGameMenu", root);
        Make.Clips(preGame, 0.5f, "PreGameIn");
        PreGame(root, mainMenu, preGame, atlases);
        preGame.SetActiveRecursively(false);

        Make.Obj("GameInitializer").With<GameInitializer>(g =>
        {
            g.versionNumber = Version;
            g.versionNumberLabel = version;
            g.menuMusic = Make.Sound("menu music");
            g.inGameMusic = Make.Sound("in-game music");
            g.instantiateAndDestoryList = new[] { Make.Prefab(() => Make.Obj("WarmUpEffect").With<ParticleSystem>().gameObject) };
        });

        Make.Obj("StartinMenuManager").With<StartinMenuManager>(s =>
        {
            s.mainMenu = mainMenu; s.mainMenuAnimationName = "MainMenuOut";
            s.preGameMenu = preGame; s.preGameAnimationName = "PreGameIn";
            s.topLeftMenu = topLeft; s.topLeftPanelAnimationName = "TopLeftPanelIn";
            s.topRightMenu = topRight; s.topRightPanelAnimationName = "TopRightPanelIn";
            s.bottomMenu = bottom; s.bottomPanelAnimationName = "BottomPanelIn";
        });
    }

    static void Stats(GameObject root, GameObject mainMenu)
    {
        GameObject screen = Panel(root, "StatsScreen");
        screen.With<StatsUIManager>(s =>
        {
            UILabel Row(string name) { Make.Label(screen, name + "Label", name); return Make.Label(screen, name + "Value"); }
            s.burnsModeValue = Row("Burns"); s.distanceTraveledValue = Row("Distance"); s.gemsCollectedValue = Row("Gems");
            s.jumpsModeValue = Row("Jumps"); s.obstacleAvoidedValue = Row("Evasions"); s.powerUpsCollectedValue = Row("PowerUps");
            s.slidesModeValue = Row("Slides"); s.favouritePowerUpValue = Row("FavouritePowerUp"); s.favouriteUpgradeValue = Row("FavouriteUpgrade");
        });
        BackButton(screen, mainMenu, "MainMenuOut");
        screen.SetActiveRecursively(false);
        OpenButton(mainMenu, "StatsButton", screen, "MainMenuOut");
    }

    /// <summary>The managers that keep themselves across scene loads.</summary>
    static void Managers()
    {
        Make.Obj("StoreManager").With<StoreManager>(s =>
        {
            s.PackagesId = PackagesId;
            s.Gems = new[] { 1000, 3000, 7500, 20000, 50000 };
            s.PowerUps = new[] { 0, 1, 3, 5, 10 };
            s.Upgrades = new[] { 0, 0, 1, 3, 5 };
            s.Skins = new[] { false, false, false, false, true };
        });
        Make.Obj("SocialManager").With<SocialManager>(s =>
        {
            // The ids registered on the social platform: each achievement's own name.
            foreach (FieldInfo f in typeof(SocialManager).GetFields())
                if (f.FieldType == typeof(string) && f.Name.EndsWith("SocialPlatformID"))
                    f.SetValue(s, f.Name.Substring(0, f.Name.Length - "SocialPlatformID".Length));
            s.LEADERBOARD_ID = "best_points";
            // What the game registered on the social service.
            Gree.Platform.Start(s.GetSocialPlatformIDList(), new[] { s.LEADERBOARD_ID });
        });
        Make.Obj("AchievementsManager").With<AchievementsManager>(a =>
        {
            // The targets, line by line in the order the fields are declared: ten gemstone tiers, then five a line.
            int[][] targets = { new[] { 10, 25, 50, 100, 250, 500, 1000, 2500, 5000, 10000 }, new[] { 500, 1000, 2500, 5000, 10000 } };
            int[] steps = { 1, 10, 50, 100, 250 };
            FieldInfo[] fields = typeof(AchievementsManager).GetFields().Where(f => f.Name.EndsWith("AchieveValue")).ToArray();
            for (int i = 0; i < fields.Length; i++)
                fields[i].SetValue(a, i < 10 ? targets[0][i] : i < 15 ? targets[1][i - 10] : steps[(i - 15) % 5]);
        });
        Make.Obj("AnalyticsManager").With<AnalyticsManager>();
    }

    static GUIAtlasManager AtlasManager()
    {
        UIAtlas menuAtlas = null, inGameAtlas = null;
        UIFont font = null, menuFont = null;
        Make.Prefab(() =>
        {
            menuAtlas = Make.Obj("MenuAtlasReference").With<UIAtlas>();
            inGameAtlas = Make.Obj("InGameAtlasReference").With<UIAtlas>();
            font = Make.Obj("FontReference").With<UIFont>();
            menuFont = Make.Obj("MenuFontReference").With<UIFont>();
            return null;
        });
        return Make.Obj("GUIAtlasManager").With<GUIAtlasManager>(a =>
        {
            a.atlasQuality = GUIAtlasManager.AtlasQuality.SD;
            a.referenceMenuAtlas2 = menuAtlas;
            a.referenceInGameAtlas = inGameAtlas;
            a.menuAtlases2 = new[] { "Atlases/MenuAtlasHD", "Atlases/MenuAtlasSD" };
            a.inGameAtlases = new[] { "Atlases/InGameAtlasHD", "Atlases/InGameAtlasSD" };
            a.referenceFonts = new[] { font };
            a.hdFonts = new[] { "Fonts/FontHD" };
            a.sdFonts = new[] { "Fonts/FontSD" };
            a.menuReferenceFont = menuFont;
            a.hdMenuFont = "Fonts/MenuFontHD";
            a.sdMenuFont = "Fonts/MenuFontSD";
        });
    }
}

// The scenes of the game as the player builds them: the objects and inspector values that the
// scripts read, with blank widgets where the art would be.
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Scene names passed to the engine and used as levelName targets by the loaders and panels.
    /// </summary>
    public const string FirstLoad = "firstLoad", MainMenu = "mainMenu", MenuScene = "menuScene", Game = "game";
    public const string Version = "v1.0.0";
    /// <summary>
    /// Five package ids. Each StoreManager array set in Managers has five entries that line up with
    /// them by index.
    /// </summary>
    public static readonly string[] PackagesId = { "gems_pack_1", "gems_pack_2", "gems_pack_3", "gems_pack_4", "gems_pack_5" };

    /// <summary>Registers every scene's builder; the first one is where the game starts.</summary>
    public static void Register()
    {
        // Each scene name is bound to the method that builds it.
        Engine.RegisterScene(FirstLoad, BuildFirstLoad);
        Engine.RegisterScene(MainMenu, BuildMainMenu);
        Engine.RegisterScene(MenuScene, BuildMenuScene);
        Engine.RegisterScene(Game, BuildGame);
    }

    /// <summary>The loading screen, and the managers that keep themselves for the whole run of the
    /// program (made once here, so no later scene holds a second copy).</summary>
    static void BuildFirstLoad()
    {
        // The managers are built first, before any UI.
        Managers();
        GameObject root = UIRoot();
        FirstLoadUIManager first = Make.Obj("FirstLoad", root).With<FirstLoadUIManager>();
        first.levelName = MainMenu;
        first.solmevikLogo = Make.Sprite(root, "Logo", "logo");
        first.dinkyLoadingSprite = Make.Sprite(root, "LoadingSprite", "loading");
        first.loadingIco = LoadingIcon(root);
        // The makers' tools of the loading screen: Space skips the logo, a stuck load gives way
        // after ten seconds, and the language file's words are counted into the log.
        Make.Obj("PressSpace").With<PressSpaceToChangeScene>(p => p.levelToLoad = MainMenu);
        // If nothing has loaded the main menu after 10 seconds, this loads it.
        Make.Obj("LoadFallback").With<WaitSecondsAndLoadScene>(w => { w.levelName = MainMenu; w.timeToWait = 10f; });
        // The "as" cast leaves the field null if the loaded resource is missing or is not a
        // TextAsset.
        Make.Obj("WordCounter").With<XMLWordCounter>(w => w.languageFile = Resources.Load(Localization.languageFile) as TextAsset);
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
        // The root resizer keeps the 960x640 reference ratio that HUD positions are laid out in.
        root.With<ZalvavelUIRootRatioResizer>(r => r.referenceRatio = new Vector2(960, 640));
        GameObject cam = Make.Obj("Camera", root);
        cam.transform.localPosition = new Vector3(0, 0, -100);
        // An orthographic size of 320, half of 640, makes one world unit match one reference pixel
        // vertically.
        cam.With<Camera>(c => { c.orthographic = true; c.orthographicSize = 320; });
        cam.With<UICamera>();
        return root;
    }

    /// <summary>Loaded once by MainMenuLoader: objects that stay for the whole run of the program.</summary>
    static void BuildMenuScene()
    {
        GameObject scene = Make.Obj("MenuScene");
        GameObject quality = Make.Obj("MenuQualityManager", scene);
        // The quality manager detaches from its parent at start and then persists on its own.
        quality.With<DetachFromParentOnStart>();
        quality.With<PersistentObject>();
        quality.With<MenuQualityManager>();
    }

    static void BuildMainMenu()
    {
        GameObject root = UIRoot();
        // The same resizer from the UI root is shared by the top and bottom bar resizers.
        ZalvavelUIRootRatioResizer resizer = root.GetComponent<ZalvavelUIRootRatioResizer>();
        GUIAtlasManager atlases = AtlasManager();
        Make.Obj("MainMenuLoader").With<MainMenuLoader>();
        Make.Obj("DebugResetButton").With<DebugResetButton>();

        GameObject topLeft = Make.Obj("TopLeftMenu", root);
        Make.Clips(topLeft, 0.5f, "TopLeftPanelIn");
        topLeft.With<TopMenuManager>(t => t.gemLabel = Make.Label(topLeft, "GemLabel"));
        UISprite corner = Make.Sprite(topLeft, "Corner", "bar_corner");
        corner.transform.localScale = new Vector3(64, 64, 1);
        UITiledSprite topBar = Make.Obj("TopBar", topLeft).With<UITiledSprite>();
        topLeft.With<ZalvavelUITopBarResizer>(r => { r.resizer = resizer; r.leftCornerSprite = corner; r.tiledSprite = topBar; });
        SharedBack(topLeft);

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

        GameObject mainMenu = menu = Make.Obj("MainMenu", root);
        Make.Clips(mainMenu, 0.5f, "MainMenuOut");
        UILabel version = Make.Label(mainMenu, "VersionLabel");
        version.transform.localPosition = new Vector3(400, -300, 0);
        mainMenu.With<MainMenuUIManager>(m => { m.atlasManager = atlases; m.levelName = Game; });
        OutfitDresser character = MenuCharacter(root);
        // Pages in order: 0 Play, 1 Progress, 2 Social; the builders below place their buttons by
        // these indices.
        GameObject[] pages = MenuPages(mainMenu);
        Make.Button(pages[0], "PlayButton", mainMenu, "OnPlayButtonClick", "Play").transform.localPosition = new Vector3(0, 60, 0);
        Shop(root, pages[0]);
        Outfits(root, pages[0], character);
        Achievements(root, pages[1]);
        Stats(root, pages[1]);
        Leaderboards(root, pages[2]);
        Options(root, pages[2]);

        GameObject preGame = Make.Obj("PreGameMenu", root);
        Make.Clips(preGame, 0.5f, "PreGameIn");
        PreGame(root, mainMenu, preGame, atlases);
        // The pre-game menu is filled first and then deactivated until it is needed.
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
            // Each animation name must match the clip added to its panel above.
            s.mainMenu = mainMenu; s.mainMenuAnimationName = "MainMenuOut";
            s.preGameMenu = preGame; s.preGameAnimationName = "PreGameIn";
            s.topLeftMenu = topLeft; s.topLeftPanelAnimationName = "TopLeftPanelIn";
            s.topRightMenu = topRight; s.topRightPanelAnimationName = "TopRightPanelIn";
            s.bottomMenu = bottom; s.bottomPanelAnimationName = "BottomPanelIn";
        });
    }

    /// <summary>The main menu's three pages on a page slider, with their marker and the hint of
    /// which ways they still go; a drag over a page moves them.</summary>
    static GameObject[] MenuPages(GameObject mainMenu)
    {
        GameObject slider = Make.Obj("Pages", mainMenu);
        // The 800x300 clip window matches each page's collider and the slider's page width of 800.
        slider.With<UIPanel>(p => { p.clipping = UIDrawCall.Clipping.SoftClip; p.clipRange = new Vector4(0, 0, 800, 300); });
        GameObject[] pages = System.Array.ConvertAll(new[] { "PlayPage", "ProgressPage", "SocialPage" }, name =>
        {
            GameObject page = Make.Obj(name, slider);
            page.With<BoxCollider>(c => { c.center = new Vector3(0, 0, 1); c.size = new Vector3(800, 300, 1); });
            page.With<ZalvavelUISlidingPageContent>();
            Make.Sprite(page, "Frame", "page_frame");
            return page;
        });
        // The page slider moves the three pages 800 apart; no extra objects are passed.
        ZalvavelUIPageSlider pageSlider = PageSlider(slider, mainMenu, 800f, new[] { "Play", "Progress", "Social" }, new GameObject[0]);
        pageSlider.pageMarker.transform.localPosition = new Vector3(0, -180, 0);
        Make.Sprite(mainMenu, "PageHint").gameObject.With<ZalvavelUIPageSliderBackgroundChanger>(h =>
        {
            h.pageSlider = pageSlider; h.right = "hint_right"; h.left = "hint_left"; h.both = "hint_both";
        });
        Badges(pages[1], pageSlider);
        return pages;
    }

    /// <summary>A strip of badges on a page, dragged on its own and springing back inside its window.</summary>
    static void Badges(GameObject page, ZalvavelUIPageSlider pageSlider)
    {
        GameObject strip = Make.Obj("Badges", page);
        strip.transform.localPosition = new Vector3(0, -110, 0);
        // Badge i is placed at x = i·80 - 120: badge 0 at -120, badge 7 at 440.
        for (int i = 0; i < 8; i++)
        {
            UISprite badge = Make.Sprite(strip, "Badge" + (i + 1), "badge_" + (i + 1));
            badge.transform.localPosition = new Vector3(i * 80 - 120, 0, 0);
            badge.transform.localScale = new Vector3(60, 60, 1);
            badge.gameObject.With<BoxCollider>(c => c.size = Vector3.one);
            badge.gameObject.With<ZalvavelUIDragGameObjectContent>();
        }
        strip.With<ZalvavelUIDraggableGameObject>(d =>
        {
            // The window spans x -150 to 150, so the strip, -120 to 440, does not fit and stays
            // draggable. The scale of (1,0,0) allows horizontal drag only.
            d.clipRange = new Vector4(0, 0, 300, 80); d.scale = new Vector3(1, 0, 0);
            d.parentSlider = pageSlider; d.disableDragIfFits = true;
        });
        // The spring is present but starts disabled.
        strip.With<SpringDraggableGameObject>(s => s.enabled = false);
    }

    static void Stats(GameObject root, GameObject page)
    {
        GameObject screen = Panel(root, "StatsScreen");
        GameObject rows = Make.Obj("Rows", screen);
        rows.With<UIPanel>(p => { p.clipping = UIDrawCall.Clipping.SoftClip; p.clipRange = new Vector4(0, 0, 600, 300); });
        UIDraggablePanel draggable = rows.With<UIDraggablePanel>();
        // count lives outside the lambda so each Row call moves the next one along.
        int count = 0;
        screen.With<StatsUIManager>(s =>
        {
            UILabel Row(string name, string text = null)
            {
                // Row n sits at x = 150n - 225: row 0 at -225, the ninth row (n = 8) at 975. That
                // is wider than the 600 window, which is why the panel drags and scrolls.
                Vector3 at = new Vector3(150 * count++ - 225, 0, 0);
                Make.Label(rows, name + "Label", text ?? name).transform.localPosition = at;
                UILabel value = Make.Label(rows, name + "Value");
                value.transform.localPosition = at + new Vector3(0, -30, 0);
                return value;
            }
            s.burnsModeValue = Row("Burns"); s.distanceTraveledValue = Row("Distance"); s.gemsCollectedValue = Row("Gems");
            s.jumpsModeValue = Row("Jumps"); s.obstacleAvoidedValue = Row("Evasions"); s.powerUpsCollectedValue = Row("PowerUps", "Power-ups");
            s.slidesModeValue = Row("Slides"); s.favouritePowerUpValue = Row("FavouritePowerUp", "Favourite power-up");
            s.favouriteUpgradeValue = Row("FavouriteUpgrade", "Favourite upgrade");
        });
        foreach (string side in new[] { "Left", "Right" })
        {
            GameObject button = Make.Widget(screen, "Scroll" + side + "Button", side == "Left" ? "<" : ">");
            button.transform.localPosition = new Vector3(side == "Left" ? -350 : 350, 0, 0);
            // The left button pushes content by +2000 and the right by -2000.
            button.With<ZalvavelUIPanelScrollButton>(b => { b.panel = draggable; b.direction = new Vector3(side == "Left" ? 2000 : -2000, 0, 0); });
        }
        Make.Sprite(screen, "ScrollHint").gameObject.With<ZalvavelUIDragPanelBackgroundChanger>(h =>
        {
            h.panel = draggable; h.right = "hint_right"; h.left = "hint_left"; h.both = "hint_both";
        });
        screen.SetActiveRecursively(false);
        OpenButton(page, "StatsButton", screen, new Vector3(0, -60, 0));
    }

    /// <summary>The managers that keep themselves across scene loads.</summary>
    static void Managers()
    {
        Make.Obj("StoreManager").With<StoreManager>(s =>
        {
            s.PackagesId = PackagesId;
            // Gems, power-ups, upgrades and skins per package, by PackagesId index.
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
        // The lambda returns null, so Make.Prefab is used only to create the four references
        // inside it.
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
            // Each path array lists the HD path first and then the SD path; atlasQuality is set to
            // SD.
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

// The menu's screens: the shop with its three pages, the pre-game menu, the outfits, the
// statistics, and the menu character that wears the outfits.
using AnimationOrTween;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Holds the shop icon prefab once ShopIconPrefab has built it; it stays null until that first
    /// call.
    /// </summary>
    static GameObject shopIcon;

    /// <summary>The icon that the shop, the pre-game menu and the outfits fill their grids with.</summary>
    static GameObject ShopIconPrefab()
    {
        // The shop, the pre-game menu and the outfits all get the same prefab from here, and it is
        // built only on the first call.
        if (shopIcon != null) return shopIcon;
        // Make.Prefab sets Engine.buildingAssets while the lambda runs, so the icon and all its
        // children are assets outside every scene. The assignment stores the root that the lambda
        // returns.
        return shopIcon = Make.Prefab(() =>
        {
            GameObject root = Make.Obj("ShopIcon");
            // The layer is set before any child is made, because Make.Obj copies the parent's
            // layer onto each new child; so Background, Plus, Icon and the rest all land on GUI.
            root.layer = LayerMask.NameToLayer("GUI");
            GameObject background = Make.Obj("Background", root);
            background.With<UISprite>();
            // Taps on the icon hit this 100 by 100 box. The Plus badge below gets its own 30 by 30
            // box, so it can be tapped apart from the icon.
            background.With<BoxCollider>(c => c.size = new Vector3(100, 100, 1));
            // These are the four sprite names for the icon's states. ShopItemIcon gets this
            // component as its iconBackground.
            ZalvavelUISelectableIcon selectable = background.With<ZalvavelUISelectableIcon>(s =>
            {
                s.normalSprite = "icon_normal"; s.ownedSprite = "icon_owned"; s.selectedSprite = "icon_selected"; s.disabledSprite = "icon_disabled";
            });
            background.With<ZalvavelUIButtonOnPageSlider>();
            background.With<ZalvavelUISlidingPageContent>();
            // Make.Sprite returns the UISprite, so .gameObject is taken here to hang a collider
            // and a slider button on the same object.
            GameObject plus = Make.Sprite(root, "Plus", "plus").gameObject;
            plus.With<BoxCollider>(c => c.size = new Vector3(30, 30, 1));
            plus.With<ZalvavelUIButtonOnPageSlider>();
            // The item is wired to pieces made right here, all children of root: an Icon with no
            // sprite yet, a count badge, a count label, the plus badge and a tick.
            root.With<ShopItemIcon>(i =>
            {
                i.iconBackground = selectable;
                i.icon = Make.Sprite(root, "Icon");
                i.numberIndicatorIcon = Make.Sprite(root, "CountBadge", "count_badge").gameObject;
                i.numberIndicatorLabel = Make.Label(root, "Count");
                i.plusIcon = plus;
                i.greenV = Make.Sprite(root, "Tick", "green_v");
            });
            return root;
        });
    }

    /// <summary>
    /// Each grid has 120 by 120 cells and at most 4 per line. For example, ten icons fill rows of
    /// 4, 4 and 2.
    /// </summary>
    static UIGrid Grid(GameObject page)
    {
        return Make.Obj("Grid", page).With<UIGrid>(g => { g.cellWidth = 120f; g.cellHeight = 120f; g.maxPerLine = 4; });
    }

    /// <summary>
    /// Builds the shop screen hidden under root. The only way in made here is the button put on
    /// page.
    /// </summary>
    static void Shop(GameObject root, GameObject page)
    {
        GameObject screen = Panel(root, "ShopScreen");
        GameObject pages = Make.Obj("Pages", screen);
        // The soft clip is 600 by 400, and 600 is also the page width given to PageSlider below,
        // so one page shows at a time.
        pages.With<UIPanel>(p => { p.clipping = UIDrawCall.Clipping.SoftClip; p.clipRange = new Vector4(0, 0, 600, 400); });
        // The order here is the order of the titles given to PageSlider: 0 is power-ups, 1 is
        // upgrades, 2 is gem packs. ShopUIManager receives this same array.
        GameObject[] panels = { Make.Obj("PowerUps", pages), Make.Obj("Upgrades", pages), Make.Obj("GemPacks", pages) };
        foreach (GameObject panel in panels)
        {
            Grid(panel);
            panel.With<ZalvavelUISlidingPageContent>();
        }
        ZalvavelUIPageSlider slider = PageSlider(pages, screen, 600f, new[] { "Power-ups", "Upgrades", "Gem packs" }, new[] { screen });

        // Two separate windows are made: the first becomes pupupWindow and the second dialogWnd.
        ZalvavelUIYesNoWindow buyWindow = YesNoWindow(root, "ShopBuyWindow"), dialog = YesNoWindow(root, "ShopDialog");
        screen.With<ShopUIManager>(s =>
        {
            s.pupupWindow = buyWindow; s.dialogWnd = dialog;
            s.panels = panels; s.pageSlider = slider;
            s.shopIconPrefab = ShopIconPrefab();
            // Each prefab here comes from its own Make.Prefab call, so every one is a separate
            // asset and LoadingIcon gets no parent.
            s.loadingIconPrefab = Make.Prefab(() => LoadingIcon(null));
            s.interentNotReachableLabelPrefab = Make.Prefab(() => Make.Label(null, "NoInternet", "No connection").gameObject);
            s.nameLabel = Make.Label(screen, "NameLabel");
            s.descriptionLabel = Make.Label(screen, "DescriptionLabel");
            s.itemPriceLabel = Make.Label(screen, "PriceLabel");
            s.priceIcon = Make.Sprite(screen, "PriceIcon", "gem");
            s.previewSprite = Make.Sprite(screen, "Preview");
            // Buy and Equip send their functions to the screen, where ShopUIManager lives.
            // ImageButton finds the "Background" child that Make.Widget made, so it must run on a
            // widget.
            s.buyButton = Make.ImageButton(Make.Button(screen, "BuyButton", screen, "OnBuyClick", "Buy"), "buy");
            GameObject equip = Make.Button(screen, "EquipButton", screen, "OnEquipClick", "Equip");
            // Clips adds an Animation with playAutomatically off and a 0.5 s "EquipPulse" clip
            // before the button gets its image states.
            Make.Clips(equip, 0.5f, "EquipPulse");
            s.equipButton = Make.ImageButton(equip, "equip");
        });
        // The screen is hidden only after every child exists, so SetActiveRecursively also turns
        // off the widgets that Make.Obj made active.
        screen.SetActiveRecursively(false);
        OpenButton(page, "ShopButton", screen, new Vector3(0, -60, 0));
    }

    /// <summary>
    /// Fills the preGame object it is given instead of making a new panel. mainMenu is the target
    /// of its back button.
    /// </summary>
    static void PreGame(GameObject root, GameObject mainMenu, GameObject preGame, GUIAtlasManager atlases)
    {
        preGame.With<UIPanel>();
        // Each panel gets its own Grid child, one for power-ups and one for upgrades.
        UIPanel powerUps = Make.Obj("PowerUps", preGame).With<UIPanel>(), upgrades = Make.Obj("Upgrades", preGame).With<UIPanel>();
        Grid(powerUps.gameObject);
        Grid(upgrades.gameObject);
        preGame.With<PreGameUIManager>(p =>
        {
            p.atlasManager = atlases;
            p.pupupWindow = YesNoWindow(root, "PreGameBuyWindow");
            p.dialogWindow = YesNoWindow(root, "PreGameDialog");
            p.shopIconPrefab = ShopIconPrefab();
            p.levelName = Game;
            p.powerUpsPanel = powerUps; p.upgradesPanel = upgrades;
            p.selectedPowerUpLabel = Make.Label(preGame, "PowerUpLabel");
            p.selectedUpgradeLabel = Make.Label(preGame, "UpgradeLabel");
            // The caption labels are left out of the manager. Only the value labels are handed to
            // it, to be filled from code.
            Make.Label(preGame, "PreviousScoreLabel", "Last score");
            p.previousScoreValue = Make.Label(preGame, "PreviousScoreValue");
            Make.Label(preGame, "HighestScoreLabel", "Best score");
            p.highestScoreValue = Make.Label(preGame, "HighestScoreValue");
        });
        Make.Button(preGame, "PlayButton", preGame, "OnPlayButtonClick", "Play");
        GameObject preGameBack = BackButton(preGame, mainMenu, "MainMenuOut");
        // This overwrites the clip name on the UIButtonPlayAnimation that the object from
        // BackButton holds, and the selector below gets that same component.
        preGameBack.GetComponent<UIButtonPlayAnimation>().clipName = "PreGameIn";
        preGameBack.With<ZalvavelUIButtonAnimationSelector>(s => s.buttonPlayAnimation = preGameBack.GetComponent<UIButtonPlayAnimation>());
    }

    static void Outfits(GameObject root, GameObject page, OutfitDresser character)
    {
        GameObject screen = Panel(root, "OutfitsScreen");
        GameObject preview = Make.Obj("Preview", screen);
        // The outfits screen has its own dressed body under Preview, apart from the menu
        // character. OutfitUIManager dresses this preview and knows the menu character only by
        // name.
        OutfitDresser previewDresser = Body(preview, false);
        string[] categories = { "Hats", "Masks", "Props", "Boots", "Skins" };
        screen.With<OutfitUIManager>(o =>
        {
            o.yesNoWindow = YesNoWindow(root, "OutfitBuyWindow");
            o.dialogWindow = YesNoWindow(root, "OutfitDialog");
            // The grids follow the order of categories: outfitGrids[0] is under "Hats" and
            // outfitGrids[4] is under "Skins".
            o.outfitGrids = System.Array.ConvertAll(categories, c => Grid(Make.Obj(c, screen)));
            o.shopIconPrefab = ShopIconPrefab();
            o.dresser = previewDresser;
            o.characterPreviev = preview;
            o.mainMenuCharacterName = character.name;
        });
        // While the outfits are open, the back button also dresses the menu character anew.
        screen.With<ZalvavelUIOnEnableButtonMessageAdder>(a =>
        {
            // A click then also sends RefreshDress to the menu character's object, so it puts on
            // what was chosen.
            a.button = back.gameObject; a.target = character.gameObject; a.functionName = "RefreshDress"; a.trigger = UIButtonMessage.Trigger.OnClick;
        });
        screen.SetActiveRecursively(false);
        // The outfits open from page at (0, -120, 0), below the shop's button at -60.
        OpenButton(page, "OutfitsButton", screen, new Vector3(0, -120, 0));
    }

    /// <summary>The dressed character that stands in the menu, away from the interface, seen by the
    /// main camera through the interface's viewport; a tap on its head, hand or feet makes it react.</summary>
    static OutfitDresser MenuCharacter(GameObject root)
    {
        // The object has no parent, so it sits under no UIRoot. Host.Tap therefore touches its
        // parts where Camera.main shows them, and here that camera is CharacterCamera.
        GameObject character = Make.Obj("MainMenuDinkDresser");
        character.transform.position = new Vector3(0, 0, 500);
        // Makes four clips of 1 s each. Only menu_idle is set to loop; the three reactions are
        // handed to Ends with "BackToIdle".
        Animation anim = Make.Clips(character, 1f, "menu_idle", "menu_head", "menu_hand", "menu_feet");
        anim["menu_idle"].wrapMode = WrapMode.Loop;
        foreach (string reaction in new[] { "menu_head", "menu_hand", "menu_feet" }) Ends(anim, reaction, "BackToIdle");
        // Makes a child of the character at the given local position with a 0.6 cube collider.
        // Head is 1.6 up, hand is 0.6 right and 1 up, feet are 0.2 up.
        Collider Part(string name, Vector3 at)
        {
            GameObject part = Make.Obj(name, character);
            part.transform.localPosition = at;
            return part.With<BoxCollider>(c => c.size = new Vector3(0.6f, 0.6f, 0.6f));
        }
        character.With<DinkMenuController>(c =>
        {
            c.headCollider = Part("TapHead", new Vector3(0, 1.6f, 0));
            c.handCollider = Part("TapHand", new Vector3(0.6f, 1f, 0));
            c.feetCollider = Part("TapFeet", new Vector3(0, 0.2f, 0));
            c.mainMenu = menu;
        });
        character.With<DinkMenuSounds>(s =>
        {
            // The AudioSource is added to the character itself. Each tap area has one sound, 1 s
            // long from Make.Sound.
            s.audioSource = character.With<AudioSource>();
            s.headSounds = Make.Sounds("giggle"); s.handSounds = Make.Sounds("wave"); s.feetSounds = Make.Sounds("stomp");
        });
        GameObject bird = Make.Obj("Bird");
        bird.transform.position = new Vector3(3, 4, 510);
        // The Animation's wrapMode is set to Loop, so both 2 s bird clips repeat. The bird sits 10
        // farther than the character, 3 to the side and 4 up.
        Make.Clips(bird, 2f, "fly", "glide").wrapMode = WrapMode.Loop;
        bird.With<AnimationOffsetStart>(a => a.animationNames = new[] { "fly", "glide" });
        GameObject eye = Make.Obj("CharacterCamera");
        // The tag lets Camera.main find this camera. Placed at z 495, it is 5 in front of the
        // character and 1 up.
        eye.tag = "MainCamera";
        eye.transform.position = new Vector3(0, 1, 495);
        eye.With<Camera>(c => c.fieldOfView = 40f);
        // The viewport's corners are children of root at (-460, 220) and (-160, -220). That marks
        // out a 300 by 440 area on the left of the interface, measured in root's local units.
        eye.With<UIViewport>(v =>
        {
            v.sourceCamera = root.GetComponentInChildren<Camera>();
            v.topLeft = Make.Obj("CharacterTopLeft", root).transform;
            v.topLeft.localPosition = new Vector3(-460, 220, 0);
            v.bottomRight = Make.Obj("CharacterBottomRight", root).transform;
            v.bottomRight.localPosition = new Vector3(-160, -220, 0);
        });
        // Body comes last and hangs the skin, the bones and the OutfitDresser on the character
        // object. The dresser is returned for Outfits to refresh by name.
        return Body(character, false);
    }
}

public static partial class Scenes
{
    static void Achievements(GameObject root, GameObject page)
    {
        GameObject screen = Panel(root, "AchievementsScreen");
        // One row prefab serves every achievement. It holds the icon and background sprite names
        // for the done and locked states.
        GameObject row = Make.Prefab(() =>
        {
            GameObject go = Make.Obj("Achievement");
            Make.Sprite(go, "Icon");
            Make.Obj("Background", go).With<UITiledSprite>();
            go.With<ZalvavelUIAchievement>(a =>
            {
                a.nameLabel = Make.Label(go, "Name"); a.descriptionLabel = Make.Label(go, "Description");
                a.normalIcoSprite = "achievement_done"; a.disabledIcoSprite = "achievement_locked";
                a.normalBkgSprite = "row_done"; a.disabledBkgSprite = "row_locked";
            });
            return go;
        });
        UIPanel list = Make.Obj("List", screen).With<UIPanel>();
        screen.With<AchievementUIManager>(a =>
        {
            a.loadingIconPrefab = Make.Prefab(() => LoadingIcon(null));
            a.interentNotReachableLabelPrefab = Make.Prefab(() => Make.Label(null, "NoInternet", "No connection").gameObject);
            a.redAchievementPrefab = row;
            a.panel = list;
            // The rows stack in a vertical, sorted grid of 60-high cells inside the list panel.
            a.grid = Make.Obj("Grid", list.gameObject).With<UIGrid>(g => { g.arrangement = UIGrid.Arrangement.Vertical; g.cellHeight = 60f; g.sorted = true; });
        });
        screen.SetActiveRecursively(false);
        OpenButton(page, "AchievementsButton", screen, new Vector3(0, 60, 0));
    }

    static void Leaderboards(GameObject root, GameObject page)
    {
        GameObject screen = Panel(root, "LeaderboardsScreen");
        // Each call builds a separate prefab and returns its component, so DarkRow and LightRow
        // are two distinct assets.
        ZalvavelUILeaderboardElement Row(string name) => Make.Prefab(() =>
        {
            GameObject go = Make.Obj(name);
            return go.With<ZalvavelUILeaderboardElement>(e =>
            {
                e.rank = Make.Label(go, "Rank"); e.userName = Make.Label(go, "Name"); e.score = Make.Label(go, "Score");
            }).gameObject;
        }).GetComponent<ZalvavelUILeaderboardElement>();
        UIPanel list = Make.Obj("List", screen).With<UIPanel>(p => { p.clipping = UIDrawCall.Clipping.SoftClip; p.clipRange = new Vector4(0, 0, 600, 400); });
        GameObject scopes = Make.Obj("TimeScopes", screen);
        LeaderboardUIManager manager = screen.With<LeaderboardUIManager>(l =>
        {
            l.loadingIconPrefab = Make.Prefab(() => LoadingIcon(null));
            l.interentNotReachableLabelPrefab = Make.Prefab(() => Make.Label(null, "NoInternet", "No connection").gameObject);
            l.darkElementPrefab = Row("DarkRow"); l.lightElementPrefab = Row("LightRow");
            // The page button prefab gets no target and no function here.
            l.leaderboardNextButton = Make.Prefab(() => Make.Button(null, "PageButton", null, null, ""));
            l.leaderboardPanel = list;
            l.leaderBoardGrid = Make.Obj("Grid", list.gameObject).With<UIGrid>(g => { g.arrangement = UIGrid.Arrangement.Vertical; g.cellHeight = 50f; g.sorted = true; });
            Make.Label(screen, "PreviousScoreLabel", "Last score");
            l.previousScoreValue = Make.Label(screen, "PreviousScoreValue");
            Make.Label(screen, "HighestScoreLabel", "Best score");
            l.highestScoreValue = Make.Label(screen, "HighestScoreValue");
            l.onlyFriendButton = Make.ImageButton(Make.Button(screen, "FriendsButton", screen, "OnShowFriendsButtonClick", "Friends"), "friends");
            l.globalButton = Make.ImageButton(Make.Button(screen, "GlobalButton", screen, "OnGlobalButtonClick", "Global"), "global");
        });
        Make.Button(screen, "FindMeButton", screen, "OnFindYouButtonClick", "Find me");
        // The three checkboxes share scopes as their radio root. Only AllTime starts checked, each
        // sends "On" + scope + "Activate" (for example OnDailyActivate) to the screen, and AllTime
        // shows "All time".
        foreach (string scope in new[] { "Daily", "Week", "AllTime" })
            Make.Widget(scopes, scope + "Checkbox", scope == "AllTime" ? "All time" : scope).With<UICheckbox>(c =>
            {
                c.isChecked = scope == "AllTime";
                c.eventReceiver = screen; c.functionName = "On" + scope + "Activate"; c.radioButtonRoot = scopes.transform;
            });
        screen.SetActiveRecursively(false);
        OpenButton(page, "LeaderboardsButton", screen, new Vector3(0, 60, 0));
    }

    /// <summary>
    /// Makes a widget with a slider that reports OnSliderChange to its own object. The Off and Full
    /// buttons are made with no function and handed to ZalvavelUISliderWithButtons.
    /// </summary>
    static UISlider VolumeSlider(GameObject screen, string name)
    {
        GameObject go = Make.Widget(screen, name);
        UISlider slider = go.With<UISlider>(s => { s.eventReceiver = go; s.functionName = "OnSliderChange"; });
        go.With<ZalvavelUISliderWithButtons>(s =>
        {
            s.minButton = Make.ImageButton(Make.Button(go, "MinButton", go, null, "Off"), "volume_min");
            s.maxButton = Make.ImageButton(Make.Button(go, "MaxButton", go, null, "Full"), "volume_max");
        });
        return slider;
    }

    static void Options(GameObject root, GameObject page)
    {
        GameObject screen = Panel(root, "OptionsScreen");
        GameObject sides = Make.Obj("InterfaceSide", screen);
        // Both side checkboxes share sides as their radio root, so they work as a pair.
        UICheckbox Side(string name, string text) => Make.Widget(sides, name, text).With<UICheckbox>(c => c.radioButtonRoot = sides.transform);
        GameObject gree = Make.Button(screen, "GreeButton", screen, "OnAndroidSocialPlatformSwitchButtonClick", "GREE");
        GameObject facebook = Make.Button(screen, "FacebookButton", screen, "OnFacebookButtonClick", "Facebook");
        // Like Make.ImageButton, but with two sets of sprites, "_off" and "_on", each with down
        // and disabled forms. It also needs the widget's Background child.
        ZalvavelUIToggleImageButton Toggle(GameObject go, string sprite) => go.With<ZalvavelUIToggleImageButton>(t =>
        {
            t.target = go.transform.Find("Background").GetComponent<UISprite>();
            t.normalSprite = t.hoverSprite = sprite + "_off"; t.pressedSprite = sprite + "_off_down"; t.disabledSprite = sprite + "_off_disabled";
            t.toggledNormaleSprite = t.toggledHoverSprite = sprite + "_on"; t.toggledPressedSprite = sprite + "_on_down"; t.toggledDisabledSprite = sprite + "_on_disabled";
        });
        screen.With<OptionUIManager>(o =>
        {
            o.pupupWindow = YesNoWindow(root, "SocialPlatformWindow");
            o.musicSlider = VolumeSlider(screen, "MusicSlider");
            o.soundSlider = VolumeSlider(screen, "SoundSlider");
            o.leftInterfaceCheckbox = Side("LeftHanded", "Left-handed");
            o.rightInterfaceCheckbox = Side("RightHanded", "Right-handed");
            o.iOSSocialSwitchButton = Make.ImageButton(Make.Button(screen, "GameCenterButton", screen, "OnSocialPlatformSwitchButtonClick", "Game Center"), "game_center");
            o.androidSocialSwitchButton = Toggle(gree, "gree");
            o.facebookButton = Toggle(facebook, "facebook");
            o.debugLabelForAchievements = Make.Label(screen, "DebugLabel");
        });
        screen.SetActiveRecursively(false);
        OpenButton(page, "OptionsButton", screen, new Vector3(0, -60, 0));
    }
}

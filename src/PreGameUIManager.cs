/*
 * Drives the pre-game screen where the player picks a power-up and upgrades before a level starts.
 * On enable it resets the selection labels and score texts, then on the next Update fills the
 * power-up and upgrade grids with one icon per shop item from GameData, wiring each icon's buttons
 * back to OnElementSelected and OnPlusButtonPressed on this object. Tapping an owned item toggles
 * it in GameData's equipped state and refreshes every icon, while tapping an unowned item or its
 * plus button opens a buy or can't-buy window, and a confirmed purchase is saved and then handled
 * as a selection. _currentElemToBuy carries the tapped button from the prompt to its callback.
 * Play clears the grids, unloads atlases, loads levelName asynchronously and then hides this
 * screen.
 */
using System;
using System.Collections;
using UnityEngine;

public class PreGameUIManager : MonoBehaviour
{
    public GUIAtlasManager atlasManager;

    public ZalvavelUIYesNoWindow pupupWindow;
    public ZalvavelUIYesNoWindow dialogWindow;

    public GameObject shopIconPrefab;

    public string levelName;

    public GameObject characterPreview;

    public UIPanel powerUpsPanel;
    public UIPanel upgradesPanel;

    public UILabel selectedPowerUpLabel;
    public UILabel selectedUpgradeLabel;

    public UILabel previousScoreValue;
    public UILabel highestScoreValue;

    /// <summary>
    /// Set by OnEnable and cleared once InitializePanels has run, so grid building happens in the
    /// next Update rather than inside OnEnable.
    /// </summary>
    private bool _toInitialize;
    private bool _toRefresh;

    /// <summary>
    /// Button object tapped when a buy or can't-buy window was opened; the window callbacks read it
    /// to find the item, then reset it to null.
    /// </summary>
    private GameObject _currentElemToBuy;

    private void Awake()
    {
        _toInitialize = false;
        _toRefresh = false;
    }

    private void OnEnable()
    {
        // Requests a grid build on the next Update; OnDisable destroyed the previous icons, so
        // each enable builds a fresh set.
        _toInitialize = true;
        _toRefresh = false;

        _currentElemToBuy = null;

        selectedPowerUpLabel.text = Localization.instance.Get("PreGameNoPowerUp");
        selectedUpgradeLabel.text = Localization.instance.Get("PreGameNoUpgrade");

        // "N0" gives grouped digits with no decimals, e.g. 12345 becomes "12,345" under a culture
        // that groups with commas.
        previousScoreValue.text = GameData.instance.points.ToString("N0", Localization.instance.cultureInfo);
        highestScoreValue.text = GameData.instance.bestPoints.ToString("N0", Localization.instance.cultureInfo);

        // Overwrites the default texts above so they match whatever is already equipped in
        // GameData.
        UpdateLabels();
    }

    private void OnDisable()
    {
        // Removes the icons so the next OnEnable does not add a second set beside the old ones.
        ClearPanels();
    }

    private void Update()
    {
        if (_toInitialize)
            InitializePanels();

        if (_toRefresh)
            RefreshPanels();
    }

    private void InitializePanels()
    {
        InitializePanel(powerUpsPanel, ShopItemDescriptor.ShopCategories.POWER_UPS);
        InitializePanel(upgradesPanel, ShopItemDescriptor.ShopCategories.UPGRADES);

        _toInitialize = false;
    }

    /// <summary>
    /// Creates one icon for each item index from 0 to count-1 in the category, places it under the
    /// panel's UIGrid and sets its owned and equipped look, then lets the grid lay all icons out.
    /// </summary>
    private void InitializePanel(UIPanel panel, ShopItemDescriptor.ShopCategories category)
    {
        int itemsCount = GameData.instance.GetNumberOfItemInTheCategory(category);

        ShopItemDescriptor item;

        UIGrid grid = panel.GetComponentInChildren<UIGrid>();

        GameData gameData = GameData.instance;

        for (int i = 0; i < itemsCount; i++)
        {
            item = GameData.instance.GetShopItem(category, i);

            GameObject gameObject = Instantiate(shopIconPrefab) as GameObject;

            gameObject.transform.parent = grid.transform;
            // Scale is copied from the prefab so the new parent's scale does not change the icon's
            // size; z is fixed at -5 while x and y are set by grid.Reposition at the end.
            gameObject.transform.localScale = new Vector3(shopIconPrefab.transform.localScale.x, shopIconPrefab.transform.localScale.y, shopIconPrefab.transform.localScale.z);

            gameObject.transform.localPosition = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -5.0f);

            ShopItemIcon icon = gameObject.GetComponent<ShopItemIcon>();

            // An empty path keeps the sprite already set on the prefab.
            if (item.iconPrefabPath != string.Empty)
                icon.icon.spriteName = item.iconPrefabPath;
            icon.icon.depth = 1;
            icon.icon.MakePixelPerfect();

            // This button selects the item. The plus icon's own button is rewired below to the buy
            // handler. Both send to this object by method name, so these strings must match the
            // public handlers further down.
            ZalvavelUIButtonOnPageSlider buttonListener = gameObject.GetComponentInChildren<ZalvavelUIButtonOnPageSlider>();
            buttonListener.messageTarget = base.gameObject;
            buttonListener.methodName = "OnElementSelected";
            // RefreshPanel and the tap handlers read this stored descriptor later instead of
            // looking the item up again.
            gameObject.GetComponentInChildren<ShopItemIcon>().descriptor = item;

            // Zero owned shows a greyed background and the plus icon; otherwise the badge shows
            // the owned count.
            if (item.owned <= 0)
            {
                icon.iconBackground.Disabled();

                icon.plusIcon.active = true;
                icon.numberIndicatorIcon.active = false;
                icon.numberIndicatorLabel.gameObject.active = false;
            }
            else
            {
                icon.iconBackground.Normal();

                icon.plusIcon.active = false;
                icon.numberIndicatorIcon.active = true;
                icon.numberIndicatorLabel.gameObject.active = true;
                icon.numberIndicatorLabel.text = item.owned.ToString();
            }

            // The green tick marks equipped items. A power-up is compared with the single
            // equippedPowerUp name, and an upgrade is checked for membership in the
            // equippedUpgrades list.
            switch (item.category)
            {
                case ShopItemDescriptor.ShopCategories.POWER_UPS:
                    if (gameData.equippedPowerUp == item.name)
                        icon.greenV.gameObject.active = true;
                    else
                        icon.greenV.gameObject.active = false;
                    break;
                case ShopItemDescriptor.ShopCategories.UPGRADES:
                    if (gameData.equippedUpgrades.IndexOf(item.name) >= 0)
                        icon.greenV.gameObject.active = true;
                    else
                        icon.greenV.gameObject.active = false;
                    break;
                default:
                    break;
            }

            buttonListener = icon.plusIcon.GetComponent<ZalvavelUIButtonOnPageSlider>();
            buttonListener.messageTarget = base.gameObject;
            buttonListener.methodName = "OnPlusButtonPressed";
        }

        grid.Reposition();
    }

    private void RefreshPanels()
    {
        RefreshPanel(powerUpsPanel, ShopItemDescriptor.ShopCategories.POWER_UPS);
        RefreshPanel(upgradesPanel, ShopItemDescriptor.ShopCategories.UPGRADES);

        _toRefresh = false;
    }

    /// <summary>
    /// Reapplies the same owned and equipped visuals as InitializePanel to the existing icons,
    /// using each icon's stored descriptor, without creating or destroying anything; a panel with
    /// no UIGrid is skipped.
    /// </summary>
    private void RefreshPanel(UIPanel panel, ShopItemDescriptor.ShopCategories category)
    {
        GameData gameData = GameData.instance;

        UIGrid grid = panel.GetComponentInChildren<UIGrid>();

        if (grid != null)
        {
            ShopItemIcon[] icons = grid.GetComponentsInChildren<ShopItemIcon>();

            for (int i = 0; i < icons.Length; i++)
            {
                if (icons[i].descriptor.owned <= 0)
                {
                    icons[i].iconBackground.Disabled();

                    icons[i].plusIcon.active = true;
                    icons[i].numberIndicatorIcon.active = false;

                    icons[i].numberIndicatorLabel.gameObject.active = false;
                }
                else
                {
                    icons[i].iconBackground.Normal();

                    icons[i].plusIcon.active = false;
                    icons[i].numberIndicatorIcon.active = true;
                    icons[i].numberIndicatorLabel.gameObject.active = true;
                    icons[i].numberIndicatorLabel.text = icons[i].descriptor.owned.ToString();
                }

                switch (icons[i].descriptor.category)
                {
                    case ShopItemDescriptor.ShopCategories.POWER_UPS:
                        if (gameData.equippedPowerUp == icons[i].descriptor.name)
                            icons[i].greenV.gameObject.active = true;
                        else
                            icons[i].greenV.gameObject.active = false;
                        break;
                    case ShopItemDescriptor.ShopCategories.UPGRADES:
                        if (gameData.equippedUpgrades.IndexOf(icons[i].descriptor.name) >= 0)
                            icons[i].greenV.gameObject.active = true;
                        else
                            icons[i].greenV.gameObject.active = false;
                        break;
                    default:
                        break;
                }
            }
        }
    }

    private void ClearPanels()
    {
        ClearPanel(powerUpsPanel);
        ClearPanel(upgradesPanel);
    }

    void ClearPanel(UIPanel panel)
    {
        if (panel != null)
        {
            // Looks for a direct child literally named "Grid", unlike InitializePanel, which takes
            // any UIGrid below the panel, so the grid object must keep that name for its icons to
            // be removed.
            Transform grid = panel.transform.FindChild("Grid");

            if (grid != null)
            {
                // DestroyImmediate detaches the child at once, so index 0 holds a new child on
                // each pass and the loop runs once per original child.
                for (int i = grid.GetChildCount(); i > 0; i--)
                    DestroyImmediate(grid.GetChild(0).gameObject);
            }
        }
    }

    private void UpdateLabels()
    {
        GameData gameData = GameData.instance;

        if (gameData.equippedPowerUp == string.Empty)
            selectedPowerUpLabel.text = Localization.instance.Get("PreGameNoPowerUp");
        else
            selectedPowerUpLabel.text = Localization.instance.Get("PreGamePowerUpSelected");

        // Example: two equipped upgrades give "2 " followed by the localized
        // PreGameMoreThanOneUpgradeSelected text.
        if (gameData.equippedUpgrades.Count <= 0)
            selectedUpgradeLabel.text = Localization.instance.Get("PreGameNoUpgrade");
        else if (gameData.equippedUpgrades.Count == 1)
            selectedUpgradeLabel.text = gameData.equippedUpgrades.Count + " " + Localization.instance.Get("PreGameOneUpgradeSelected");
        else
            selectedUpgradeLabel.text = gameData.equippedUpgrades.Count + " " + Localization.instance.Get("PreGameMoreThanOneUpgradeSelected");
    }

    public void OnElementSelected(GameObject sender)
    {
        // sender is the tapped button; the ShopItemIcon sits on its parent, so the buttons must be
        // direct children of the icon root.
        ShopItemIcon icon = sender.transform.parent.GetComponent<ShopItemIcon>();

        if (icon.descriptor.owned > 0)
        {
            GameData gameData = GameData.instance;

            switch (icon.descriptor.category)
            {
                case ShopItemDescriptor.ShopCategories.POWER_UPS:
                    // Tapping the equipped power-up unequips it, and any other owned power-up
                    // replaces it, so at most one is equipped.
                    if (gameData.equippedPowerUp == icon.descriptor.name)
                    {
                        gameData.equippedPowerUp = string.Empty;
                        selectedPowerUpLabel.text = Localization.instance.Get("PreGameNoPowerUp");
                    }
                    else
                    {
                        gameData.equippedPowerUp = icon.descriptor.name;
                        selectedPowerUpLabel.text = Localization.instance.Get("PreGamePowerUpSelected");
                    }
                    break;

                case ShopItemDescriptor.ShopCategories.UPGRADES:
                    // Upgrades toggle one by one, so several can be equipped at once.
                    if (gameData.equippedUpgrades.IndexOf(icon.descriptor.name) >= 0)
                        gameData.equippedUpgrades.Remove(icon.descriptor.name);
                    else
                        gameData.equippedUpgrades.Add(icon.descriptor.name);

                    if (gameData.equippedUpgrades.Count <= 0)
                        selectedUpgradeLabel.text = Localization.instance.Get("PreGameNoUpgrade");
                    else if (gameData.equippedUpgrades.Count == 1)
                        selectedUpgradeLabel.text = gameData.equippedUpgrades.Count + " " + Localization.instance.Get("PreGameOneUpgradeSelected");
                    else
                        selectedUpgradeLabel.text = gameData.equippedUpgrades.Count + " " + Localization.instance.Get("PreGameMoreThanOneUpgradeSelected");
                    break;
                default:
                    break;
            }

            // Refreshes every icon in both panels, e.g. the tick moves off the previously equipped
            // power-up.
            RefreshPanels();
        }
        else
            OnPlusButtonPressed(sender);
    }

    public void OnPlusButtonPressed(GameObject sender)
    {
        _currentElemToBuy = sender;

        ShopItemIcon icon = sender.transform.parent.GetComponent<ShopItemIcon>();

        // CanBuyShopItem picks the window: a confirmation naming the item and price, or a
        // can't-buy message with %item% and %value% filled in.
        if (GameData.instance.CanBuyShopItem(icon.descriptor))
        {
            pupupWindow.Show(gameObject, "OnBuyPowerupClick");
            pupupWindow.title.text = Localization.instance.Get("PreGameBuyTitle");
            pupupWindow.message.text = Localization.instance.Get("PreGameBuyMessage") + " " + Localization.instance.Get(icon.descriptor.name) + " " +
                                       Localization.instance.Get("PreGameBuyMessageMid") + " " + icon.descriptor.price.ToString("N0", Localization.instance.cultureInfo) + " " +
                                       Localization.instance.Get("Gems") + "?";
        }
        else
        {
            dialogWindow.Show(gameObject, "OnCantBuyClick");
            dialogWindow.title.text = Localization.instance.Get("PreGameCantBuyTitle");
            dialogWindow.message.text = Localization.instance.Get("PreGameCantBuyMessage").Replace("%item%", Localization.instance.Get(icon.descriptor.name)).Replace("%value%", icon.descriptor.price.ToString("N0", Localization.instance.cultureInfo));
        }
    }

    public void OnBuyPowerupClick(ZalvavelUIYesNoWindow.Result result)
    {
        // Any result other than OK just drops the pending item.
        if (result == ZalvavelUIYesNoWindow.Result.OK)
        {
            ShopItemIcon icon = _currentElemToBuy.transform.parent.GetComponent<ShopItemIcon>();

            GameData gameData = GameData.instance;
            // The purchase is saved at once, then the same button is handled as a new tap; if
            // owned is now above zero this equips the item, otherwise it returns to the purchase
            // flow.
            gameData.BuyShopItem(icon.descriptor);
            gameData.Save();

            OnElementSelected(_currentElemToBuy);
        }

        _currentElemToBuy = null;
    }

    public void OnCantBuyClick(ZalvavelUIYesNoWindow.Result result)
    {
        _currentElemToBuy = null;
    }

    public void OnPlayButtonClick()
    {
        ClearPanels();
        StartCoroutine(LoadLevel());
    }

    private IEnumerator LoadLevel()
    {
        // Atlases are unloaded before the new level starts loading.
        atlasManager.UnloadAtlases();
        AsyncOperation asyncLoad = Application.LoadLevelAsync(levelName);

        // yield return 0 waits one frame, so the load is polled once per frame until it reports
        // done.
        while (!asyncLoad.isDone)
            yield return 0;

        Debug.Log("CARICAMENTO COMPLETO");

        // Once loading is done, the preview is hidden and this screen deactivated, which also runs
        // OnDisable and its ClearPanels.
        if (characterPreview != null)
            characterPreview.SetActiveRecursively(false);

        Destroy(gameObject.GetComponent<ActiveAnimation>());
        gameObject.SetActiveRecursively(false);
    }
}

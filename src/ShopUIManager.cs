/*
 * Drives the shop screen. It builds icon grids for power-ups, upgrades and purchase packs, and
 * shows the details of the picked item. It turns buy and equip actions into changes on GameData or
 * into requests to StoreManager. Enabling the object resets the details area, registers it as
 * StoreManager's observer and flags a rebuild that Update carries out; disabling unregisters it
 * and destroys the built icons. Icon clicks arrive in OnElementSelected, which stores the
 * selection that every later buy, equip and button refresh reads. The pack grid is filled only
 * when StoreManager reports its product list through the observer callbacks, which also decide
 * whether pack buying is allowed.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ShopUIManager : MonoBehaviour {
    /// <summary>
    /// Confirmation window shown before spending gems; it reports the player's answer by calling
    /// OnBuyItemClick on this object by name.
    /// </summary>
    public ZalvavelUIYesNoWindow pupupWindow;
    
    /// <summary>
    /// Spinner placed on the pack panel while the store product list loads; OnDisable and the
    /// product-list callbacks find it again by the name LoadingIcon.
    /// </summary>
    public GameObject loadingIconPrefab;
    /// <summary>
    /// Shown on the pack panel instead of the spinner when the device reports no network; OnDisable
    /// finds it again by the name InternetNotReachableLabel.
    /// </summary>
    public GameObject interentNotReachableLabelPrefab;
    
    // 0: power ups
    // 1: upgrades
    // 2: buy gems
    public GameObject[] panels;
    /// <summary>
    /// InitializePanels sets this back to page 0 on each rebuild, so the shop always opens on the
    /// power-up page.
    /// </summary>
    public ZalvavelUIPageSlider pageSlider;
    /// <summary>
    /// Instantiated once per shop item; it must carry a ShopItemIcon at its root and a
    /// ZalvavelUIButtonOnPageSlider somewhere below it.
    /// </summary>
    public GameObject shopIconPrefab;
    public UILabel nameLabel;
    public UILabel descriptionLabel;
    public UILabel itemPriceLabel;
    public UISprite priceIcon;
    public UISprite previewSprite;
    public UIImageButton buyButton;
    public UIImageButton equipButton;
    /// <summary>
    /// Information dialog for store results; its callback, CloseDialog, ignores the answer.
    /// </summary>
    public ZalvavelUIYesNoWindow dialogWnd;
    
    /// <summary>
    /// Descriptor holder of the picked icon; null means nothing is selected, and RefreshBuyButton
    /// then disables both buttons.
    /// </summary>
    private ShopItemIcon _currentSelection;
    /// <summary>
    /// The clicked background object itself, compared by reference against each icon's
    /// iconBackground to decide which icon is drawn as selected.
    /// </summary>
    private GameObject _currentSelectionObject;
    /// <summary>
    /// Set by Awake and OnEnable; Update builds the panels while it is true and InitializePanels
    /// clears it, so the build runs once per enable.
    /// </summary>
    private bool _toInitialize;

    /// <summary>
    /// Set after a gem purchase so that the next Update refreshes counts and marks on every panel.
    /// </summary>
    private bool _toRefresh;
    /// <summary>
    /// Becomes true once the product list arrives or a transaction ends; it gates the buy button
    /// for purchase packs only.
    /// </summary>
    private bool _shoppingIsEnabled;
    
    void Awake() {
        _toRefresh = false;
        _toInitialize = true;
    }
    
    /// <summary>
    /// Clears the details area on first start; OnEnable repeats the same reset every time the shop
    /// is shown.
    /// </summary>
    void Start() {
        nameLabel.text = String.Empty;
        descriptionLabel.text = String.Empty;
        itemPriceLabel.text = String.Empty;
        priceIcon.enabled = false;
        buyButton.isEnabled = false;
        
        _currentSelection = null;
    }
    
    /// <summary>
    /// Resets the selection, the details and both buttons, then schedules a full rebuild for
    /// Update.
    /// </summary>
    void OnEnable() {
        _toRefresh = false;
        _currentSelection = null;
        
        buyButton.isEnabled = false;
        equipButton.isEnabled = false;
        // Stop, Rewind and Sample together halt the equip button's clip and apply its first frame,
        // so the button rests in its starting pose.
        equipButton.animation.Stop();
        equipButton.animation.Rewind();
        equipButton.animation.Sample();
        
        nameLabel.text = String.Empty;
        descriptionLabel.text = String.Empty;
        itemPriceLabel.text = String.Empty;
        priceIcon.enabled = false;
        previewSprite.enabled = false;
        
        _toInitialize = true;
        
        // From here on, the StoreManager callbacks further down can arrive at any time.
        StoreManager.instance.RegisterObserver(this);
    }

    /// <summary>
    /// Undoes OnEnable so that the next enable starts from an empty shop.
    /// </summary>
    void OnDisable() {
        StoreManager.instance.UnRegisterObserver();
        
        // Destroying the icons makes the next enable rebuild them from the current GameData.
        ClearPanels();
        
        // panels[2] is the pack panel; the spinner and the offline label are parented to it
        // directly, not to its grid, so ClearPanels does not remove them.
        Transform loadingIcon = panels[2].transform.FindChild("LoadingIcon");
        if(loadingIcon != null) {
            Destroy(loadingIcon.gameObject);
        }
        
        Transform interentNotReachableLabel = panels[2].transform.FindChild("InternetNotReachableLabel");
        if(interentNotReachableLabel != null) {
            Destroy(interentNotReachableLabel.gameObject);
        }
    }
 
    /// <summary>
    /// Building and refreshing are deferred to Update through the two flags instead of running
    /// inside the event that requested them.
    /// </summary>
    void Update() {
        if(_toInitialize) {
            InitializePanels();
        }
        
        if(_toRefresh) {
            // A page of -1 matches no panel, so this refresh selects no icon by itself.
            RefreshPanels(false, -1);
        }
     }
    
    /// <summary>
    /// The sender is the icon's background object; its parent carries the ShopItemIcon that holds
    /// the descriptor.
    /// </summary>
    public void OnElementSelected(GameObject sender) {
        // The previous highlight is cleared only when a different icon is clicked; clicking the
        // same icon keeps it highlighted.
        if(_currentSelection != null && _currentSelectionObject != sender)
            _currentSelectionObject.GetComponent<ZalvavelUISelectableIcon>().Normal();
        
        // update the currently selected item
        _currentSelection = sender.transform.parent.GetComponent<ShopItemIcon>();
        // The null check lets a sender without the selectable component still update the details.
        ZalvavelUISelectableIcon item = sender.GetComponent<ZalvavelUISelectableIcon>();
        if(item != null)
            item.Selected();
        
        // update preview
        previewSprite.enabled = true;
        // The item's sprite name doubles as the preview sprite.
        previewSprite.spriteName = _currentSelection.descriptor.iconPrefabPath;
        previewSprite.MakePixelPerfect();
        // After MakePixelPerfect sets the native size, x and y grow by a quarter; for example, a
        // 64 by 64 sprite ends up 80 by 80.
        previewSprite.transform.localScale = new Vector3(
            previewSprite.transform.localScale.x * 1.25f,
            previewSprite.transform.localScale.y * 1.25f,
            1f);

        // update informations
        if(_currentSelection.descriptor.category == ShopItemDescriptor.ShopCategories.PURCHASE_PACKS) {
            // Pack names and descriptions are plain store text written by ProductListUpdated, so
            // they are shown as they are, joined by a newline in the description label.
            descriptionLabel.text = _currentSelection.descriptor.name+"\n"+_currentSelection.descriptor.description;
        }
        else {
            // Other items hold a localization key; the description uses the same key with _desc
            // appended.
            nameLabel.text = Localization.instance.Get(_currentSelection.descriptor.name);
            descriptionLabel.text = Localization.instance.Get(_currentSelection.descriptor.name+"_desc");
        }
        
        // update the prize
        if(_currentSelection.descriptor.category == ShopItemDescriptor.ShopCategories.PURCHASE_PACKS) {
            priceIcon.enabled = false;
            // storePrice is the store's own formatted price text, so the coin icon stays hidden.
            itemPriceLabel.text = _currentSelection.descriptor.storePrice;
        }
        else {
            priceIcon.enabled = true;
            // N0 formats with thousands separators and no decimals; for example, 1500 becomes
            // 1,500 in an English culture.
            itemPriceLabel.text = _currentSelection.descriptor.price.ToString("N0",
                                                                             Localization.instance.cultureInfo);
        }
        
        // Stored after the highlight step above so that the next click compares against this icon.
        _currentSelectionObject = sender;
        
        // update buttons
        RefreshBuyButton();
    }

    /// <summary>
    /// Packs go straight to StoreManager. Gem items first ask for confirmation, and an item already
    /// at maxCount opens no window.
    /// </summary>
    public void OnBuyClick(GameObject sender) {
        if(_currentSelection.descriptor.category == ShopItemDescriptor.ShopCategories.PURCHASE_PACKS) {
            StoreManager.instance.BuyProduct(_currentSelection.descriptor.storeId);
        }
        else {
            if(_currentSelection.descriptor.owned < _currentSelection.descriptor.maxCount) {
                // The window calls OnBuyItemClick on this object with the player's answer.
                pupupWindow.Show(gameObject, "OnBuyItemClick"); 
                pupupWindow.title.text = Localization.instance.Get("OutfitBuyWindowTitle");
                // The placeholders %item% and %amount% in the localized text are replaced with the
                // item's localized name and its formatted price.
                pupupWindow.message.text = Localization.instance.Get("OutfitBuyWindowMessage")
                    .Replace("%item%", Localization.instance.Get(_currentSelection.descriptor.name))
                        .Replace("%amount%", _currentSelection.descriptor.price.ToString("N0",
                                                                                         Localization.instance.cultureInfo));
            }
        }
        
        // update the buttons
        RefreshBuyButton();
    }
    
    /// <summary>
    /// Any result other than OK only refreshes the buttons.
    /// </summary>
    public void OnBuyItemClick(ZalvavelUIYesNoWindow.Result result) {
        switch(result) {
            case ZalvavelUIYesNoWindow.Result.OK:
                if(_currentSelection.descriptor.category == ShopItemDescriptor.ShopCategories.PURCHASE_PACKS) {
                    StoreManager.instance.BuyProduct(_currentSelection.descriptor.storeId);
                }
                else {
                    // The maxCount limit is checked again when the purchase is confirmed.
                    if(_currentSelection.descriptor.owned < _currentSelection.descriptor.maxCount) {
                        GameData data = GameData.instance;
                        data.BuyShopItem(_currentSelection.descriptor);
                        // The panels are refreshed on the next Update rather than here.
                        _toRefresh = true;
                        AnalyticsManager.instance.ReportEvent(AnalyticsManager.instance.GemsSpentEventID,
                                                              AnalyticsManager.instance.GemsSpentEventName,
                                                              _currentSelection.descriptor.price.ToString());
                        AnalyticsManager.instance.ReportEvent(AnalyticsManager.instance.ItemBoughtEventID,
                                                              AnalyticsManager.instance.ItemBoughtEventName,
                                                              _currentSelection.descriptor.storeId);
                        // Saving comes after the purchase and both analytics reports.
                        data.Save();
                    }
                }
            break;
            default:
            break;
            }
        
        // update the buttons
        RefreshBuyButton();
    }

    /// <summary>
    /// Toggles whether the selected item is equipped, relabels the button with the action now
    /// available, and refreshes the check marks on the grids.
    /// </summary>
    public void OnEquipClick(GameObject sender) {
        GameData data = GameData.instance;
        UILabel label = equipButton.GetComponentInChildren<UILabel>();
        switch(_currentSelection.descriptor.category) {
            // Only one power-up can be equipped, because equippedPowerUp holds a single name;
            // choosing the equipped one again clears it to empty.
            case ShopItemDescriptor.ShopCategories.POWER_UPS:
            if(data.equippedPowerUp == _currentSelection.descriptor.name) {
                data.equippedPowerUp = String.Empty;
            }
            else { 
                data.equippedPowerUp = _currentSelection.descriptor.name;
            }
            if(data.equippedPowerUp == _currentSelection.descriptor.name) {
                label.text = Localization.instance.Get("ShopUnquipButton");
            }
            else {
                label.text = Localization.instance.Get("ShopEquipButton");
            }
            break;
            // Upgrades are kept in a list, so several can be equipped at once; clicking the same
            // name toggles it in and out.
            case ShopItemDescriptor.ShopCategories.UPGRADES:
            if(data.equippedUpgrades.IndexOf(_currentSelection.descriptor.name) >= 0) {
                data.equippedUpgrades.Remove(_currentSelection.descriptor.name);
            }
            else { 
                data.equippedUpgrades.Add(_currentSelection.descriptor.name);
            }
            if(data.equippedUpgrades.IndexOf(_currentSelection.descriptor.name) >= 0) {
                label.text = Localization.instance.Get("ShopUnquipButton");
            }
            else {
                label.text = Localization.instance.Get("ShopEquipButton");
            }
            break;
        }
        
        // update the grids to show 
        RefreshPanels(false, -1);
    }
    
    /// <summary>
    /// Pages 0 and 1 auto-select their first icon. Page 2, the pack page, clears the selection and
    /// details, so the RefreshBuyButton call below disables both buttons.
    /// </summary>
    public void OnPageSliderPageChange(int pageNumber) {
        switch(pageNumber) {
            case 0:
            RefreshPanels(true, pageNumber);
            break;
                
            case 1:
            RefreshPanels(true, pageNumber);
            break;
            
            case 2:
            _currentSelection = null;
            _currentSelectionObject = null;
            previewSprite.enabled = false;
            nameLabel.text = String.Empty;
            descriptionLabel.text = String.Empty;
            itemPriceLabel.text = String.Empty;
            break;
        }
        
        RefreshBuyButton();
    }
    
    /// <summary>
    /// Only the power-up panel selects its first item, which matches the page 0 set here.
    /// </summary>
    void InitializePanels() {
        // we must pick the panel that will be displayed as
        // default; always assure that the currentPice value
        // is the one picked
        pageSlider.currentPage = 0; 
        
        // initialize the power ups panel and select the first
        // element
        InitializePanel(ShopItemDescriptor.ShopCategories.POWER_UPS, true);
        
        // initialize the upgrades panel
        InitializePanel(ShopItemDescriptor.ShopCategories.UPGRADES, false);

        // initialize the purchase pack panel
        InitializePurchasePackPanel();
        
        _toInitialize = false;
    }
    
    /// <summary>
    /// Creates one icon for each item GameData lists in the category. panels[(int)category] relies
    /// on the category values matching the panel order 0, 1, 2.
    /// </summary>
    void InitializePanel(ShopItemDescriptor.ShopCategories category, bool selectFirst) {
        GameData data = GameData.instance;
        int numberOfItem = data.GetNumberOfItemInTheCategory(category);
        ShopItemDescriptor item;
        UIGrid grid = panels[(int)category].GetComponentInChildren<UIGrid>();
        
        // add the icons on the grid
        for(int i = 0; i < numberOfItem; ++i) {
            item = data.GetShopItem(category, i);
            
            GameObject temp = Instantiate(shopIconPrefab) as GameObject;
            temp.transform.parent = grid.transform;
            // Parenting can change the icon's scale, so the prefab's scale is copied back.
            temp.transform.localScale = new Vector3(shopIconPrefab.transform.localScale.x,
                                                    shopIconPrefab.transform.localScale.y,
                                                    shopIconPrefab.transform.localScale.z);
            // Only z is meaningful here, because grid.Reposition at the end lays out the icons
            // within the grid.
            temp.transform.localPosition = new Vector3(temp.transform.position.x,
                                                       temp.transform.position.y,
                                                       -5);
            
        
            ShopItemIcon icon = temp.GetComponent<ShopItemIcon>();
            
            // An empty path keeps the prefab's default sprite.
            if(item.iconPrefabPath != String.Empty) {
                icon.icon.spriteName = item.iconPrefabPath;
            }
            
            icon.icon.depth = 1;
            icon.icon.MakePixelPerfect();
            
            // Clicks on the icon are forwarded to OnElementSelected on this object.
            ZalvavelUIButtonOnPageSlider btn = temp.GetComponentInChildren<ZalvavelUIButtonOnPageSlider>();
            btn.messageTarget = gameObject;
            btn.methodName = "OnElementSelected"; 
            // The descriptor has to be set before the selectFirst call below, which reads it.
            temp.GetComponent<ShopItemIcon>().descriptor = item;
            
            // Keeps the highlight on a previously chosen object if it is one of these icons.
            if(_currentSelectionObject != null && icon.iconBackground.gameObject == _currentSelectionObject)
                icon.iconBackground.Selected();
            else
                icon.iconBackground.Normal();
            
            // The count badge appears only when at least one copy is owned.
            if(item.owned <= 0) {
                icon.numberIndicatorIcon.active = false;
                icon.numberIndicatorLabel.gameObject.active = false;
            }
            else {
                icon.numberIndicatorIcon.active = true;
                icon.numberIndicatorLabel.gameObject.active = true;
                icon.numberIndicatorLabel.text = item.owned.ToString();
            }
            
            // greenV marks items that are currently equipped.
            switch(item.category) {
                case ShopItemDescriptor.ShopCategories.POWER_UPS:
                if(data.equippedPowerUp == item.name) {
                    icon.greenV.gameObject.active = true;
                }
                else {
                    icon.greenV.gameObject.active = false;
                }
                break;
                case ShopItemDescriptor.ShopCategories.UPGRADES:
                if(data.equippedUpgrades.IndexOf(item.name) >= 0) {
                    icon.greenV.gameObject.active = true;
                }
                else {
                    icon.greenV.gameObject.active = false;
                }
                break;
            }
            
            icon.plusIcon.active = false;
            
            if(selectFirst && i == 0) {
                OnElementSelected(icon.iconBackground.gameObject);
            }
        }
        
        // Lays out all the new children at once, after the loop has added them.
        grid.Reposition();
    }

    /// <summary>
    /// Without network, only an offline label is shown. Otherwise the product list is requested and
    /// a spinner stays up until one of the product-list callbacks removes it.
    /// </summary>
    void InitializePurchasePackPanel() {
        if(Application.internetReachability == NetworkReachability.NotReachable) {
            Transform parent = panels[2].transform;
            GameObject temp = Instantiate(interentNotReachableLabelPrefab) as GameObject;
            temp.name = "InternetNotReachableLabel";
            temp.transform.parent = parent;
            temp.transform.localPosition = new Vector3(0, 0, -10);
            temp.transform.localScale = new Vector3(interentNotReachableLabelPrefab.transform.localScale.x,
                                                    interentNotReachableLabelPrefab.transform.localScale.y,
                                                    interentNotReachableLabelPrefab.transform.localScale.z);
        }
        else {
            // The answer comes later, through ProductListUpdated or ProductListUpdateFailed.
            StoreManager.instance.UpdateProductList();
            
            Transform parent = panels[2].transform;
            GameObject temp = Instantiate(loadingIconPrefab) as GameObject;
            temp.name = "LoadingIcon";
            temp.transform.parent = parent;
            temp.transform.localPosition = new Vector3(0, 0, -10);
            temp.transform.localScale = new Vector3(1, 1, 1);
        }
    }
    
    /// <summary>
    /// selectFirst applies only to the panel of currentPage; for example, currentPage 1
    /// auto-selects the first upgrade and leaves the power-ups untouched.
    /// </summary>
    void RefreshPanels(bool selectFirst, int currentPage) {
        RefreshPanel(ShopItemDescriptor.ShopCategories.POWER_UPS, selectFirst && currentPage == 0);
        RefreshPanel(ShopItemDescriptor.ShopCategories.UPGRADES, selectFirst && currentPage == 1);
        RefreshPanel(ShopItemDescriptor.ShopCategories.PURCHASE_PACKS, false);
        
        _toRefresh = false;
    }

    /// <summary>
    /// Updates the existing icons in place instead of rebuilding them; a panel without a UIGrid is
    /// skipped.
    /// </summary>
    void RefreshPanel(ShopItemDescriptor.ShopCategories category, bool selectFirst) {
        GameData data = GameData.instance;
        
        UIGrid grid = panels[(int)category].GetComponentInChildren<UIGrid>();
        
        if(grid != null) {
            ShopItemIcon[] gridItems = grid.GetComponentsInChildren<ShopItemIcon>();
        
            for(int i = 0; i < gridItems.Length; ++i) {
                if(_currentSelectionObject != null && gridItems[i].iconBackground.gameObject == _currentSelectionObject)
                    gridItems[i].iconBackground.Selected();
                else
                    gridItems[i].iconBackground.Normal();
                
                if(gridItems[i].descriptor.owned <= 0) {
                    gridItems[i].numberIndicatorIcon.active = false;
                    gridItems[i].numberIndicatorLabel.gameObject.active = false;
                }
                else {
                    gridItems[i].numberIndicatorIcon.active = true;
                    gridItems[i].numberIndicatorLabel.gameObject.active = true;
                    gridItems[i].numberIndicatorLabel.text = gridItems[i].descriptor.owned.ToString();
                }
                
                // Pack icons match no case here, so their check mark stays as ProductListUpdated
                // left it.
                switch(gridItems[i].descriptor.category) {
                    case ShopItemDescriptor.ShopCategories.POWER_UPS:
                    if(data.equippedPowerUp == gridItems[i].descriptor.name) {
                        gridItems[i].greenV.gameObject.active = true;
                    }
                    else {
                        gridItems[i].greenV.gameObject.active = false;
                    }
                    break;
                    case ShopItemDescriptor.ShopCategories.UPGRADES:
                    if(data.equippedUpgrades.IndexOf(gridItems[i].descriptor.name) >= 0) {
                        gridItems[i].greenV.gameObject.active = true;
                    }
                    else {
                        gridItems[i].greenV.gameObject.active = false;
                    }
                    break;
                }
                
                gridItems[i].plusIcon.active = false;
                
                if(selectFirst && i == 0) {
                    OnElementSelected(gridItems[i].iconBackground.gameObject);
                }
            }
        }
    }
    
    /// <summary>
    /// Destroys every icon under each panel's grid, tolerating a missing array, missing panels and
    /// missing grids.
    /// </summary>
    void ClearPanels() {
        // clean the existing items
        if(panels == null)
            return;
        
        for(int i = 0; i < panels.Length; ++i) 
            if(panels[i] != null) {
                // The grids must be direct children named Grid.
                Transform grid = panels[i].transform.Find("Grid");
                if(grid != null) {
                    // Counting down from the child count while always destroying child 0 works
                    // because DestroyImmediate removes the child at once, so the next one moves to
                    // index 0; with 3 children, child 0 is destroyed 3 times.
                    for(int j = grid.GetChildCount(); j > 0; --j) {
                        DestroyImmediate(grid.GetChild(0).gameObject);
                    }
                }
            }
    }
    
    /// <summary>
    /// Sets the buy button, the equip button and the equip label from the current selection and its
    /// category.
    /// </summary>
    void RefreshBuyButton() {
        GameData data = GameData.instance;
        UILabel label = equipButton.GetComponentInChildren<UILabel>();
        if(_currentSelection == null) {
            buyButton.isEnabled = false;
            equipButton.animation.Stop();
            equipButton.animation.Rewind();
            equipButton.animation.Sample();
            equipButton.isEnabled = false;
            label.text = Localization.instance.Get("ShopEquipButton");
            return;
        }

        switch(_currentSelection.descriptor.category) {
            case ShopItemDescriptor.ShopCategories.POWER_UPS:
            InternalRefreshBuyButton();
            if(data.equippedPowerUp == _currentSelection.descriptor.name) {
                label.text = Localization.instance.Get("ShopUnquipButton");
            }
            else {
                label.text = Localization.instance.Get("ShopEquipButton");
            }
            break;
                
            case ShopItemDescriptor.ShopCategories.UPGRADES:
            InternalRefreshBuyButton();
            if(data.equippedUpgrades.IndexOf(_currentSelection.descriptor.name) >= 0) {
                label.text = Localization.instance.Get("ShopUnquipButton");
            }
            else {
                label.text = Localization.instance.Get("ShopEquipButton");
            }
            break;
                
            case ShopItemDescriptor.ShopCategories.PURCHASE_PACKS:
            // Pack buying waits until the product list has arrived or a transaction has finished.
            if(_shoppingIsEnabled) {
                buyButton.isEnabled = true;
            }
            else {
                buyButton.isEnabled = false;
            }                
            equipButton.animation.Stop();
            equipButton.animation.Rewind();
            equipButton.animation.Sample();
            equipButton.isEnabled = false;
            label.text = Localization.instance.Get("ShopEquipButton");
            break;
        }
    }
    
    /// <summary>
    /// Buy is enabled only when GameData allows the purchase and owned is below maxCount. Equip is
    /// enabled once at least one copy is owned; for example, owned 3 with maxCount 3 disables buy
    /// but enables equip.
    /// </summary>
    void InternalRefreshBuyButton() {
        GameData data = GameData.instance;
        if(data.CanBuyShopItem(_currentSelection.descriptor)) {
            if(_currentSelection.descriptor.owned >= _currentSelection.descriptor.maxCount) {
                buyButton.isEnabled = false;
            }
            else {
                buyButton.isEnabled = true;
            }
        }
        else {
            buyButton.isEnabled = false;
        }
        // When enabled, the equip button also plays its animation.
        if(_currentSelection.descriptor.owned >= 1) {
            equipButton.animation.Play();
            equipButton.isEnabled = true;
        }
        else {
            equipButton.animation.Stop();
            equipButton.animation.Rewind();
            equipButton.animation.Sample();
            equipButton.isEnabled = false;
        }
    }
    
    /// <summary>
    /// Returns the index of the pack whose storeId equals id, or -1; ProductListUpdated uses it to
    /// map store products to descriptors.
    /// </summary>
    int FindPackById(string id) {
        GameData data = GameData.instance;
        int numberOfItem = data.GetNumberOfItemInTheCategory(ShopItemDescriptor.ShopCategories.PURCHASE_PACKS);
        for(int i = 0; i < numberOfItem; ++i) {
            if(data.GetShopItem(ShopItemDescriptor.ShopCategories.PURCHASE_PACKS, i).storeId == id) {
                return i;
            }
        }
        
        return -1;
    }
    
    // StoreManager.StoreObserver
    public void ProductListUpdated() {
        // Rebuilds the pack grid from the store's product list, copies the store text onto the
        // matching descriptors and enables pack buying.
        List<StoreProduct> productList = StoreManager.instance.GetProductList();
        
        // retrieve the new items
        ShopItemDescriptor item;
        
        // remove the "loading" icon
        UIGrid grid = panels[(int)ShopItemDescriptor.ShopCategories.PURCHASE_PACKS].GetComponentInChildren<UIGrid>();
        // Removes earlier pack icons with the same countdown as ClearPanels.
        for(int i = grid.transform.GetChildCount(); i > 0; --i) {
            DestroyImmediate(grid.transform.GetChild(0).gameObject);
        }
        
        foreach(StoreProduct product in productList) {
            int panelIndex = FindPackById(product.id);
            
            // A product with no matching descriptor is logged and gets no icon.
            if(panelIndex < 0) {
                Debug.LogError("Purchase pack "+product.id+" not found in store");
                continue;
            }
            
            // we simply change the name & prize, the rest remains the same
            
            item = GameData.instance.GetShopItem(ShopItemDescriptor.ShopCategories.PURCHASE_PACKS, panelIndex);
            // Store text replaces the descriptor's name and description, which is why
            // OnElementSelected shows pack names without localization.
            item.name = product.title;
            item.description = product.description;
            item.storePrice = product.price;
            
            // we can add the icon
            GameObject temp = Instantiate(shopIconPrefab) as GameObject;
            temp.transform.parent = grid.transform;
            temp.transform.localScale = new Vector3(shopIconPrefab.transform.localScale.x,
                                                    shopIconPrefab.transform.localScale.y,
                                                    shopIconPrefab.transform.localScale.z);
            temp.transform.localPosition = new Vector3(temp.transform.position.x,
                                                       temp.transform.position.y,
                                                       -5);
            
        
            ShopItemIcon icon = temp.GetComponent<ShopItemIcon>();
            
            if(item.iconPrefabPath != String.Empty) {
                icon.icon.spriteName = item.iconPrefabPath;
            }
            
            icon.icon.depth = 1;
            icon.icon.MakePixelPerfect();
            
            ZalvavelUIButtonOnPageSlider btn = temp.GetComponentInChildren<ZalvavelUIButtonOnPageSlider>();
            btn.messageTarget = gameObject;
            btn.methodName = "OnElementSelected"; 
            temp.GetComponent<ShopItemIcon>().descriptor = item;
            
            if(item.owned <= 0) {
                icon.iconBackground.Normal();
                icon.numberIndicatorIcon.active = false;
                icon.numberIndicatorLabel.gameObject.active = false;
            }
            else {
                icon.iconBackground.Normal();
                icon.numberIndicatorIcon.active = true;
                icon.numberIndicatorLabel.gameObject.active = true;
                icon.numberIndicatorLabel.text = item.owned.ToString();
            }
            
            icon.greenV.gameObject.active = false;
            icon.plusIcon.active = false;
        }
        
        grid.Reposition();
        
        // From here on, RefreshBuyButton enables the buy button for packs.
        _shoppingIsEnabled = true;
        
        Transform loadingIcon = panels[2].transform.FindChild("LoadingIcon");
        if(loadingIcon != null) {
            Destroy(loadingIcon.gameObject);
        }
    }
    
    /// <summary>
    /// Callback named in the dialogWnd.Show calls; the result is ignored.
    /// </summary>
    public void CloseDialog(ZalvavelUIYesNoWindow.Result result) {
    }
    
    // StoreManager.StoreObserver
    public void ProductListUpdateFailed() {
        // Informs the player, disables pack buying and removes the spinner.
        dialogWnd.Show(gameObject, "CloseDialog");
        dialogWnd.title.text = Localization.instance.Get("ProductListUpdateFailed");
        dialogWnd.message.text = Localization.instance.Get("ProductListUpdateFailedMessage");
        _shoppingIsEnabled = false;
        
        Transform loadingIcon = panels[2].transform.FindChild("LoadingIcon");
        if(loadingIcon != null) {
            Destroy(loadingIcon.gameObject);
        }
    }

    // StoreManager.StoreObserver
    public void FailedTransaction(string code) {
        dialogWnd.Show(gameObject, "CloseDialog");
        dialogWnd.title.text = Localization.instance.Get("FailedTransaction");
        dialogWnd.message.text = Localization.instance.Get("FailedTransactionMessage");
        // Pack buying stays enabled after a failed transaction.
        _shoppingIsEnabled = true;
    }
    
    // StoreManager.StoreObserver
    public void TransactionCancelled(string code) {
        // we don't need to do anything here
        _shoppingIsEnabled = true;
    }
    
    // StoreManager.StoreObserver
    public void TransactionCompleted(string code) {
        // Finds the position of the purchased code in PackagesId; the loop never stops early, so
        // with duplicates the last match wins.
        int index = -1;
        for(int i = 0; i < StoreManager.instance.PackagesId.Length; ++i) {
            if(code == StoreManager.instance.PackagesId[i]) {
                index = i;
            }
        }
        
        GameData data = GameData.instance; 
        StoreManager storeData = StoreManager.instance;
        if(index > -1) {
            // Gems, PowerUps, Upgrades and Skins are read at the same index as PackagesId;
            // PowerUps and Upgrades are read only when they are long enough.
            data.gems += StoreManager.instance.Gems[index];
            if(index < storeData.PowerUps.Length) {
                // Every power-up gets the same amount; for example, with PowerUps[index] at 2 and
                // four power-ups, each owned count rises by 2.
                for(int i = 0; i < data.GetNumberOfItemInTheCategory(ShopItemDescriptor.ShopCategories.POWER_UPS); ++i) {
                    data.GetShopItem(ShopItemDescriptor.ShopCategories.POWER_UPS, i).owned += storeData.PowerUps[index];
                }
            }
            if(index < storeData.Upgrades.Length) {
                for(int i = 0; i < data.GetNumberOfItemInTheCategory(ShopItemDescriptor.ShopCategories.UPGRADES); ++i) {
                    data.GetShopItem(ShopItemDescriptor.ShopCategories.UPGRADES, i).owned += storeData.Upgrades[index];
                }
            }
            if(storeData.Skins[index]) {
                data.GetOutfit(OutfitItemDescriptor.Categories.SKIN, 3).owned = true;
            }
        }
        // The event is reported and the data saved even when the code matched no pack.
        AnalyticsManager.instance.ReportEvent(AnalyticsManager.instance.ConsumablePackagePurchasedEventID,
                                              AnalyticsManager.instance.ConsumablePackagePurchasedEventName,
                                              code);
        data.Save();
        _shoppingIsEnabled = true;
    }
    
    // StoreManager.StoreObserver
    public void TransactionCompletedNotification(string code)
    {
        // The success message is shown with an empty title.
        dialogWnd.Show(gameObject, "CloseDialog");
        dialogWnd.title.text = String.Empty;
        dialogWnd.message.text = Localization.instance.Get("InAppPurchaseOK");
    }
    
    // StoreManager.StoreObserver
    public void InAppPurchasingDisabled(string code) {
        dialogWnd.Show(gameObject, "CloseDialog");
        dialogWnd.title.text = Localization.instance.Get("InAppPurchasingDisabled");
        dialogWnd.message.text = Localization.instance.Get("InAppPurchasingDisabledMessage");
        // Blocks pack buying until another store event enables it again.
        _shoppingIsEnabled = false;
    }
}

/*
 * Runs the outfit shop screen: it fills one grid per outfit category with icons, lets the player
 * equip, unequip or buy outfits, and mirrors the equipped choice onto character models. Enabling
 * only raises _toInitialize and _toRefresh, and the next Update builds the icons and then restyles
 * them from ownership and the current selection. Taps go to OnElementSelected, which equips owned
 * items or passes to OnPlusButtonPressed. That dialog's answer comes back to OnYesNoWindowClose or
 * OnCantBuyClick, and _itemToBuy holds the tapped button in between. Disabling saves GameData and
 * destroys all icons, so each enable rebuilds them.
 */
using UnityEngine;

public class OutfitUIManager : MonoBehaviour 
{
	public ZalvavelUIYesNoWindow yesNoWindow;
	public ZalvavelUIYesNoWindow dialogWindow;
	/// <summary>
	/// Indexed by the integer value of OutfitItemDescriptor.Categories, so the array order must
	/// follow that enum.
	/// </summary>
	public UIGrid[] outfitGrids;	
	public GameObject shopIconPrefab;
	public OutfitDresser dresser;
	public GameObject characterPreviev;
	/// <summary>
	/// Name looked up with GameObject.Find to reach the main menu character's dresser.
	/// </summary>
	public string mainMenuCharacterName = "dink_menuIdle";
	
	private GameData _gd;
	private bool _toInitialize;
	private bool _toRefresh;
	/// <summary>
	/// One slot per category for the five categories built in Update. A null slot means nothing is
	/// equipped in that category.
	/// </summary>
	private ShopItemIcon[] _selectedIcon;
	/// <summary>
	/// The tapped button object, whose parent carries the ShopItemIcon. It is held from
	/// OnPlusButtonPressed until the dialog closes.
	/// </summary>
	private GameObject _itemToBuy;
	
	void Awake()
	{
		this._toInitialize = false;
		this._gd = GameData.instance;
		
		_selectedIcon = new ShopItemIcon[5];		
		for (int i = 0, length = _selectedIcon.Length; i < length; ++i)
		{
			_selectedIcon[i] = null;
		}
		
		_toRefresh = false;
	}
	
	void Start()
	{
		_toRefresh = false;
	}
	
	void OnEnable()
	{
		// Building is deferred to the next Update rather than done here.
		this._toInitialize = true;
		this._toRefresh = true;
		_itemToBuy = null;
		this.characterPreviev.SetActiveRecursively(true);
	}
	
	void OnDisable()
	{
		_gd.Save();
		
		if (this.characterPreviev != null)
		{
			this.characterPreviev.SetActiveRecursively(false);
		}
		
		// Destroys every icon so the next enable builds a fresh set from current data.
		ClearOutfits();
	}
	
	void Update()
	{
		// Inizializzazione
		if (this._toInitialize == true)
		{
			// Inizializza gli outfit
			InitOutfits(OutfitItemDescriptor.Categories.HAT);
			InitOutfits(OutfitItemDescriptor.Categories.MASK);
			InitOutfits(OutfitItemDescriptor.Categories.PROP);
			InitOutfits(OutfitItemDescriptor.Categories.BOOT);
			InitOutfits(OutfitItemDescriptor.Categories.SKIN);
			_toInitialize = false;
		}
		
		// Aggiornamento
		if (this._toRefresh == true)
		{
			// Aggiorna gli outfit
			RefreshOutfits(OutfitItemDescriptor.Categories.HAT);
			RefreshOutfits(OutfitItemDescriptor.Categories.MASK);
			RefreshOutfits(OutfitItemDescriptor.Categories.PROP);
			RefreshOutfits(OutfitItemDescriptor.Categories.BOOT);
			RefreshOutfits(OutfitItemDescriptor.Categories.SKIN);
			_toRefresh = false;
		}
	}
	
	private void InitOutfits(OutfitItemDescriptor.Categories category)
	{
		// Each outfit in the category gets one icon. Unowned ones are dimmed and show the plus
		// icon, and the equipped one gets the green tick and is recorded in _selectedIcon.
		for (int i = 0, length = _gd.GetNumberOfOutfitPerCategory(category); i < length; ++i)
		{
			OutfitItemDescriptor outfitDesc = _gd.GetOutfit(category, i);
			
			GameObject item = GameObject.Instantiate(shopIconPrefab) as GameObject;
			
			item.transform.parent = outfitGrids[(int)category].transform;
			item.transform.localScale = new Vector3(shopIconPrefab.transform.localScale.x, shopIconPrefab.transform.localScale.y, shopIconPrefab.transform.localScale.z);
			item.transform.localPosition = new Vector3(item.transform.position.x, item.transform.position.y, -5f);
			
			ShopItemIcon item_icon = item.GetComponent<ShopItemIcon>();
			// An empty path keeps the sprite already set on the prefab.
			if (outfitDesc.iconPrefabPath != string.Empty)
			{
				item_icon.icon.spriteName = outfitDesc.iconPrefabPath;
			}
			item_icon.icon.depth = 1;
			item_icon.icon.MakePixelPerfect();
			
			item_icon.outfitDesc = outfitDesc; 
			
			// The icon button routes to OnElementSelected and the plus button to
			// OnPlusButtonPressed. Both handlers read sender.transform.parent, so both buttons
			// must sit directly under the object that holds ShopItemIcon.
			ZalvavelUIButtonOnPageSlider button_script = item.GetComponentInChildren<ZalvavelUIButtonOnPageSlider>();
			button_script.messageTarget = this.gameObject;
			button_script.methodName = "OnElementSelected";
			
			if (!outfitDesc.owned)
			{
				item_icon.iconBackground.Disabled();
				item_icon.plusIcon.active = true;
			}
			else
			{
				item_icon.iconBackground.Normal();
				item_icon.plusIcon.active = false;
			}
			
			
			// equippedOutfits holds an internalIndex per category, and -1 means none, as written
			// by OnElementSelected.
			if (_gd.equippedOutfits[(int)outfitDesc.category] == outfitDesc.internalIndex)
			{
				item_icon.greenV.gameObject.active = true;
				_selectedIcon[(int)outfitDesc.category] = item_icon;
			}
			else
			{
				item_icon.greenV.gameObject.active = false;
			}
			
			item_icon.numberIndicatorIcon.active = false;
			item_icon.numberIndicatorLabel.gameObject.active = false;
			
			button_script = item_icon.plusIcon.GetComponent<ZalvavelUIButtonOnPageSlider>();
			button_script.messageTarget = this.gameObject;
			button_script.methodName = "OnPlusButtonPressed";
		}
		
		outfitGrids[(int)category].Reposition();
	}
	
	/// <summary>
	/// Restyles the existing icons from outfitDesc.owned and _selectedIcon without rebuilding them.
	/// It runs after each equip, unequip or purchase.
	/// </summary>
	public void RefreshOutfits(OutfitItemDescriptor.Categories category)
	{
		UIGrid grid = outfitGrids[(int)category];
		ShopItemIcon[] itemIcons = grid.GetComponentsInChildren<ShopItemIcon>();
		for (int i = 0; i < itemIcons.Length; ++i)
		{
			if (!itemIcons[i].outfitDesc.owned)
			{
				itemIcons[i].iconBackground.Disabled();
				itemIcons[i].plusIcon.active = true;
			}
			else
			{
				itemIcons[i].iconBackground.Normal();
				itemIcons[i].plusIcon.active = false;
			}
			
			// The tick shows only on the icon that is the same object as the category's selection.
			if (_selectedIcon[(int)itemIcons[i].outfitDesc.category] == null || _selectedIcon[(int)itemIcons[i].outfitDesc.category] != itemIcons[i])
			{
				itemIcons[i].greenV.gameObject.active = false;
			}
			else
			{
				itemIcons[i].greenV.gameObject.active = true;
			}
			
			itemIcons[i].numberIndicatorIcon.active = false;
			itemIcons[i].numberIndicatorLabel.gameObject.active = false;
		}
		
	}
	
	public void ClearOutfits()
	{
		if (outfitGrids != null)
		{
			for (int j = 0; j < outfitGrids.Length; ++j)
			{
				if (outfitGrids[j] != null)
				{
					for (int i = outfitGrids[j].transform.GetChildCount(); i > 0; --i)
					{
						DestroyImmediate(outfitGrids[j].transform.GetChild(0).gameObject);
					}
				}
			}
		}
	}
	
	public void OnElementSelected(GameObject sender)
	{
		ShopItemIcon itemIcon = sender.transform.parent.GetComponent<ShopItemIcon>();
		if (itemIcon.outfitDesc.owned)
		{
			// Tapping a new owned item equips it. Tapping the one already selected unequips it and
			// stores -1.
			if (_selectedIcon[(int)itemIcon.outfitDesc.category] == null || _selectedIcon[(int)itemIcon.outfitDesc.category] != itemIcon)
			{
				_selectedIcon[(int)itemIcon.outfitDesc.category] = itemIcon;
				_gd.equippedOutfits[(int)itemIcon.outfitDesc.category] = itemIcon.outfitDesc.internalIndex; 
				SetGraphicOutfitIndex(itemIcon.outfitDesc.category, itemIcon.outfitDesc.internalIndex);
			}
			else
			{
				_selectedIcon[(int)itemIcon.outfitDesc.category] = null;
				_gd.equippedOutfits[(int)itemIcon.outfitDesc.category] = -1;
				SetGraphicOutfitIndex(itemIcon.outfitDesc.category, -1);
			}
			_toRefresh = true;
		}
		else
		{
			// Unowned items go straight to the purchase flow.
			OnPlusButtonPressed(sender);
		}
	}
	
	public void OnPlusButtonPressed(GameObject sender)
	{
		_itemToBuy = sender;
		OutfitItemDescriptor itemIcon = sender.transform.parent.GetComponent<ShopItemIcon>().outfitDesc;
		// CanBuyOutfit picks between the confirm dialog and the can't-buy dialog. In both, %item%
		// and %amount% are filled in, e.g. a price of 1500 shows as 1,500 in an English culture.
		if (GameData.instance.CanBuyOutfit(itemIcon))
		{
			yesNoWindow.Show(this.gameObject, "OnYesNoWindowClose");
			yesNoWindow.title.text = Localization.instance.Get("OutfitBuyWindowTitle");
			yesNoWindow.message.text = Localization.instance.Get("OutfitBuyWindowMessage").Replace("%item%", Localization.instance.Get(itemIcon.name)).Replace("%amount%", itemIcon.price.ToString("N0", Localization.instance.cultureInfo));
		}
		else
		{
			dialogWindow.Show(this.gameObject, "OnCantBuyClick");
			dialogWindow.title.text = Localization.instance.Get("OutfitCantBuyWindowTitle");
			dialogWindow.message.text = Localization.instance.Get("OutfitCantBuyWindowMessage").Replace("%item%", Localization.instance.Get(itemIcon.name)).Replace("%amount%", itemIcon.price.ToString("N0", Localization.instance.cultureInfo));
		}
	}
	
	public void OnYesNoWindowClose(ZalvavelUIYesNoWindow.Result result)
	{
		OutfitItemDescriptor itemIcon;
		
		switch(result)
		{
			case ZalvavelUIYesNoWindow.Result.OK:				
				itemIcon = _itemToBuy.transform.parent.GetComponent<ShopItemIcon>().outfitDesc;
				// The purchase, analytics events and save come first. Then OnElementSelected runs
				// with the same button, which equips the item only if BuyOutfit has marked it
				// owned. Otherwise the purchase dialog opens again.
				_gd.BuyOutfit(itemIcon);
				_toRefresh = true;
				
				AnalyticsManager.instance.ReportEvent(AnalyticsManager.instance.GemsSpentEventID, AnalyticsManager.instance.GemsSpentEventName, itemIcon.price.ToString());
				AnalyticsManager.instance.ReportEvent(AnalyticsManager.instance.ItemBoughtEventID, AnalyticsManager.instance.ItemBoughtEventName, itemIcon.storeId);				
				
				_gd.Save();
				OnElementSelected(_itemToBuy);
				break;
			default:
				break;
		}
		// Cleared for every result, so a stale button is never reused.
		_itemToBuy = null;
	}
	
	public void OnCantBuyClick(ZalvavelUIYesNoWindow.Result result)
	{
		_itemToBuy = null;
	}
	
	private void SetGraphicOutfitIndex(OutfitItemDescriptor.Categories category, int index)
	{
		// The main menu character may be absent. In that case only the preview dresser is updated.
		GameObject go = GameObject.Find(this.mainMenuCharacterName);
		OutfitDresser menuDresser = null;
		if (go != null)
		{
			menuDresser = go.GetComponent<OutfitDresser>();
		}
		
		switch (category)
		{
			case OutfitItemDescriptor.Categories.HAT:
				dresser.currentHatIndex = index;
				if (menuDresser != null)
				{
					menuDresser.currentHatIndex = index;
				}
				break;
			case OutfitItemDescriptor.Categories.BOOT:
				dresser.currentBootIndex = index;
				if (menuDresser != null)
				{
					menuDresser.currentBootIndex = index;
				}
				break;
			case OutfitItemDescriptor.Categories.MASK:
				dresser.currentMaskIndex = index;
				if (menuDresser != null)
				{
					menuDresser.currentMaskIndex = index;
				}
				break;
			// The PROP category drives the dresser's hand slot.
			case OutfitItemDescriptor.Categories.PROP:
				dresser.currentHandIndex = index;
				if (menuDresser != null)
				{
					menuDresser.currentHandIndex = index;
				}
				break;
			case OutfitItemDescriptor.Categories.SKIN:
				dresser.currentSkinIndex = index;
				if (menuDresser != null)
				{
					menuDresser.currentSkinIndex = index;
				}
				break;
		}
	}
	
}

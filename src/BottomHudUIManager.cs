/*
 * Keeps the bottom HUD in step with game data every frame. It shows the left- or right-handed
 * control panel to match the mirror setting and gives both power-up buttons the equipped item's
 * sprites. It also formats the points on request. Awake registers this component on GameData so
 * other code can reach RefreshPoints. Mirroring is redone when the dirty flag is set by Awake,
 * Start or OnEnable, or when the setting differs from the last applied value.
 */
using UnityEngine;


public class BottomHudUIManager : MonoBehaviour
{	
	public GameObject leftPanel;
	public GameObject rightPanel;
	public UIImageButton fireButtonRH;
	public UIImageButton powerUpButtonRH;
	public UIImageButton fireButtonLH;
	public UIImageButton powerUpButtonLH;
	
	public UILabel distanceLabel;
	
	
	private GameData _gameData;
	/// <summary>
	/// Last applied mirror setting, compared each frame to spot a change.
	/// </summary>
	private bool _mirrored = false;
	private bool _dirty = false;
	/// <summary>
	/// Holds the same GameData.instance as _gameData; the two are used interchangeably.
	/// </summary>
	private GameData _gd;

	
	void Awake()
	{
		_gameData = GameData.instance;
		
		_gameData.hudBottomManager = this;
	
		_dirty = true;

		_gd = GameData.instance;
	}
	
	void Start()
	{
		_dirty = true;
	}
	
	void OnEnable()
	{
		_dirty = true;
	}
	
	void Update()
	{
		if (_dirty || _gameData.mirrorInterface != _mirrored)
		{
			UpdateMirroring();
		}
		
		if (_gd.equippedPowerUpType != PowerUpType.NONE)
		{
			// The equipped type minus one is the index into the power-up shop items, so a type
			// value of 2 reads item 1.
			ShopItemDescriptor selected = _gd.GetShopItem(ShopItemDescriptor.ShopCategories.POWER_UPS, (int)_gd.equippedPowerUpType-1);
			
			// Sprite names are the item's path plus "_up" or "_down", with hover the same as
			// normal. They are rewritten every frame for both layouts.
			powerUpButtonLH.normalSprite = selected.buttonPrefabPath+"_up";
			powerUpButtonLH.hoverSprite = selected.buttonPrefabPath+"_up";
			powerUpButtonLH.pressedSprite = selected.buttonPrefabPath+"_down";
			powerUpButtonLH.RefreshSprites();
			
			powerUpButtonRH.normalSprite = selected.buttonPrefabPath+"_up";
			powerUpButtonRH.hoverSprite = selected.buttonPrefabPath+"_up";
			powerUpButtonRH.pressedSprite = selected.buttonPrefabPath+"_down";
			powerUpButtonRH.RefreshSprites();
		}
		else
		{
			// With nothing equipped, every state of both buttons shows the disabled sprite.
			powerUpButtonLH.normalSprite = powerUpButtonLH.disabledSprite;
			powerUpButtonLH.hoverSprite = powerUpButtonLH.disabledSprite;
			powerUpButtonLH.pressedSprite = powerUpButtonLH.disabledSprite;
			powerUpButtonLH.RefreshSprites();
			
			powerUpButtonRH.normalSprite = powerUpButtonRH.disabledSprite;
			powerUpButtonRH.hoverSprite = powerUpButtonRH.disabledSprite;
			powerUpButtonRH.pressedSprite = powerUpButtonRH.disabledSprite;
			powerUpButtonRH.RefreshSprites();
		}
	}
	
	private void UpdateMirroring()
	{	
		if (_gameData.mirrorInterface)
		{
			leftPanel.SetActiveRecursively(true);
			rightPanel.SetActiveRecursively(false);
			
			// Activating the panel recursively also turns its power-up button on, so it is hidden
			// again here when nothing is equipped.
			if (_gd.equippedPowerUpType == PowerUpType.NONE)
			{
				powerUpButtonLH.gameObject.SetActiveRecursively(false);
			}
		}
		else
		{
			leftPanel.SetActiveRecursively(false);
			rightPanel.SetActiveRecursively(true);
			
			if (_gd.equippedPowerUpType == PowerUpType.NONE)
			{
				powerUpButtonRH.gameObject.SetActiveRecursively(false);
			}
		}
		
		_mirrored = _gameData.mirrorInterface;
		
		_dirty = false;
	}
	
	public void RefreshPoints()
	{
		// "N0" gives digit grouping with no decimals in the localization culture, so 12345 shows
		// as "12,345" under an English culture.
		distanceLabel.text = _gameData.points.ToString("N0", Localization.instance.cultureInfo);
	}
}

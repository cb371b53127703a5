/*
 * Fills a stats screen's labels from the shared GameData and Localization singletons whenever it
 * becomes visible. Counts use the "N0" pattern in the localization culture, so 12345 shows with
 * group separators and no decimals; distance and gems get a localized unit word appended. For
 * power-ups and upgrades it scans each item's use count and shows the localized name of the most
 * used one.
 */
using UnityEngine;

public class StatsUIManager : MonoBehaviour {
	public	UILabel	burnsModeValue;
	public	UILabel	distanceTraveledValue;
	public	UILabel	favouritePowerUpValue;
	public	UILabel	favouriteUpgradeValue;
	public	UILabel	gemsCollectedValue;
	public	UILabel	jumpsModeValue;
	public	UILabel	obstacleAvoidedValue;
	public	UILabel	powerUpsCollectedValue;
	public	UILabel	slidesModeValue;
	/// <summary>
	/// Set after the first fill so that OnEnable, which Unity runs before Start, skips that first
	/// enable; later re-enables refresh the labels.
	/// </summary>
	bool	_started = false;
	
	
	void Start () {
		FillValues(); 
		_started = true;
	}
	
	void OnEnable () {
		if (_started) FillValues();
	}

	void	FillValues () {
		GameData		gameData = GameData.instance;
		Localization	localization = Localization.instance;
		int				n;
		int				favouriteItemUsedCount;
		int				favouriteItemUsedIndex;
		
		burnsModeValue.text = gameData.burnsMode.ToString("N0", localization.cultureInfo);
		distanceTraveledValue.text = gameData.distanceTraveled.ToString("N0", localization.cultureInfo) + " " + localization.Get("Meters");
		// With the best count starting at zero, an item must have been used at least once to win.
		// With counts 3, 5, 5 the index ends at 1, because only a strictly greater count replaces
		// it.
		favouriteItemUsedIndex = -1;
		favouriteItemUsedCount = 0;
		for (n = 0 ; n < gameData.GetNumberOfItemInTheCategory(ShopItemDescriptor.ShopCategories.POWER_UPS) ; n++) {
			if (gameData.GetShopItem(ShopItemDescriptor.ShopCategories.POWER_UPS, n).useCount > favouriteItemUsedCount) {
	            favouriteItemUsedCount = gameData.GetShopItem(ShopItemDescriptor.ShopCategories.POWER_UPS, n).useCount;
				favouriteItemUsedIndex = n;
			}
		}
		if (favouriteItemUsedIndex >= 0) {
			favouritePowerUpValue.text = localization.Get(gameData.GetShopItem(ShopItemDescriptor.ShopCategories.POWER_UPS, favouriteItemUsedIndex).name);
		} else {
			favouritePowerUpValue.text = localization.Get("None");
		}
		favouriteItemUsedIndex = -1;
		favouriteItemUsedCount = 0;
		for (n = 0 ; n < gameData.GetNumberOfItemInTheCategory(ShopItemDescriptor.ShopCategories.UPGRADES) ; n++) {
			if (gameData.GetShopItem(ShopItemDescriptor.ShopCategories.UPGRADES, n).useCount > favouriteItemUsedCount) {
				favouriteItemUsedCount = gameData.GetShopItem(ShopItemDescriptor.ShopCategories.UPGRADES, n).useCount;
				favouriteItemUsedIndex = n;
			}
		}
		if (favouriteItemUsedIndex >= 0) {
			favouriteUpgradeValue.text = localization.Get(gameData.GetShopItem(ShopItemDescriptor.ShopCategories.UPGRADES, favouriteItemUsedIndex).name);
		} else {
			favouriteUpgradeValue.text = localization.Get("None");
		}
		gemsCollectedValue.text = gameData.gemsCollected.ToString("N0", localization.cultureInfo) + " " + localization.Get("Gems");
		jumpsModeValue.text = gameData.jumpsMode.ToString("N0", localization.cultureInfo);
		obstacleAvoidedValue.text = gameData.obstacleAvoided.ToString("N0", localization.cultureInfo);
		powerUpsCollectedValue.text = gameData.powerUpsCollected.ToString("N0", localization.cultureInfo);
		slidesModeValue.text = gameData.slidesMode.ToString("N0", localization.cultureInfo);
	}
}

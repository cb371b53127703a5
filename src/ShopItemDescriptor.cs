/*
 * Plain data record for one shop entry, holding prefab paths, display text, an integer price, a
 * category, a maximum count and store identifiers.
 */
using UnityEngine;

public class ShopItemDescriptor{

	/// <summary>
	/// storeId and storePrice default to empty strings. owned starts at 0, and useCount, which the
	/// constructor leaves alone, also starts at 0.
	/// </summary>
	public ShopItemDescriptor(string iconPrefabPath, string buttonPrefabPath, string itemPrefabPath, string name, string description, int price, ShopCategories category, int maxCount, string storeId="", string storePrice="")
	{
		this.iconPrefabPath 	= iconPrefabPath;
		this.buttonPrefabPath 	= buttonPrefabPath;
		this.itemPrefabPath 	= itemPrefabPath;
		this.name 				= name;
		this.description 		= description;
		this.price 				= price;
		this.category 			= category;
		this.maxCount 			= maxCount;
		this.owned 				= 0;
		this.storeId			= storeId;
		this.storePrice			= storePrice;
	}

	public string 		iconPrefabPath;
	public string		buttonPrefabPath;

	public enum ShopCategories{
		POWER_UPS, UPGRADES, PURCHASE_PACKS
	}
	
	public string		name;
	public string		description;
	public int			price;
	public ShopCategories	category;
	public string		itemPrefabPath;
	public int			maxCount;
	public string		storeId;
	public string		storePrice;

	public int			owned;
	public int			useCount;
}

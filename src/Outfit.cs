/*
 * Holds data for character outfits. OutfitSet groups nine attachable part objects with matching
 * Renderer slots, and OutfitItemDescriptor describes one buyable outfit item with its category,
 * price and store id.
 */
using UnityEngine;

[System.Serializable]
public class OutfitSet {
	public GameObject boot_left_foot;
	public GameObject boot_left_leg;
	public GameObject boot_left_tip;
	public GameObject boot_right_foot;
	public GameObject boot_right_leg;
	public GameObject boot_right_tip;
	public GameObject right_hand;
	public GameObject hat;
	public GameObject mask;
	
	/// <summary>
	/// The Renderer slots are hidden in the Inspector and start null, so code has to fill them
	/// before they are used.
	/// </summary>
	[HideInInspector]
	public Renderer boot_left_foot_Render = null;
	[HideInInspector]
	public Renderer boot_left_leg_Render = null;
	[HideInInspector]
	public Renderer boot_left_tip_Render = null;
	[HideInInspector]
	public Renderer boot_right_foot_Render = null;
	[HideInInspector]
	public Renderer boot_right_leg_Render = null;
	[HideInInspector]
	public Renderer boot_right_tip_Render = null;
	[HideInInspector]
	public Renderer right_hand_Render = null;
	[HideInInspector]
	public Renderer hat_Render = null;
	[HideInInspector]
	public Renderer mask_Render = null;
	
};

public class OutfitItemDescriptor{
	/// <summary>
	/// The constructor always sets owned to false; ownership changes afterwards only through the
	/// public field.
	/// </summary>
	public OutfitItemDescriptor(string iconPrefabPath, Categories category, string name, string description, float price, int internalIndex, string storeId)
	{
		this.iconPrefabPath 		= iconPrefabPath;
		this.category 				= category;
		this.name 					= name;
		this.description 			= description;
		this.price 					= price;
		this.owned 					= false;
		this.internalIndex 			= internalIndex;
		this.storeId				= storeId;
	}

	public string 		iconPrefabPath;

	/// <summary>
	/// The part slot an item belongs to.
	/// </summary>
	public enum Categories{
		HAT, MASK, PROP, BOOT, SKIN
	}

	public Categories	category;
	public string		name;
	public string		description;
	/// <summary>
	/// Price is a float here, while ShopItemDescriptor stores an int price.
	/// </summary>
	public float		price;
	public bool			owned;
	public int			internalIndex;
	public string		storeId;
}

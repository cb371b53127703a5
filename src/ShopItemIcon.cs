/*
 * Groups the NGUI widget references of one shop item icon with the shop and outfit descriptors
 * assigned to it.
 */
using UnityEngine;

public class ShopItemIcon : MonoBehaviour
{
	public ZalvavelUISelectableIcon iconBackground;
	public GameObject	numberIndicatorIcon;
	public UILabel		numberIndicatorLabel;
	public UISprite		icon;
	public GameObject 	plusIcon;
	public UISprite 	greenV;
	
	[HideInInspector] //so we can change the descriptor in play mode
	public ShopItemDescriptor descriptor;
	
	[HideInInspector]
	public OutfitItemDescriptor outfitDesc;
}

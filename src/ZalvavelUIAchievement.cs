/*
 * Switches an achievement badge between its normal and disabled looks by setting the sprite names
 * of its Icon and Background children, which Awake finds once.
 */
using UnityEngine;

public class ZalvavelUIAchievement : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel descriptionLabel;
	
	public string normalIcoSprite;
	public string disabledIcoSprite;
	
	public string normalBkgSprite;
	public string disabledBkgSprite;


	private UISprite _icon;
	private UITiledSprite _background;
	

	void Awake()
	{
		_icon = transform.FindChild("Icon").GetComponent<UISprite>();
		// Both children must exist with these components, or the later setters throw.
		_background = transform.FindChild("Background").GetComponent<UITiledSprite>();
	}

	public void Disabled()
	{
		_icon.spriteName = disabledIcoSprite;
		_background.spriteName = disabledBkgSprite;
	}

	public void Normal()
	{
		_icon.spriteName = normalIcoSprite;
		_background.spriteName = normalBkgSprite;
	}
}

/*
 * Picks this object's sprite from the panel's horizontal scroll: right at the start, left at the
 * end, both in between.
 */
using UnityEngine;

public class ZalvavelUIDragPanelBackgroundChanger : MonoBehaviour
{
	public string both;
	public string left;
	public string right;
	
	public UIDraggablePanel panel;

	private UISprite _sprite;

	void Start()
	{
		_sprite = GetComponent<UISprite>();
	}

	void Update()
	{
		if(panel.xScrollValue <= 0f)
		{
			_sprite.spriteName = right;
		}
		else if(panel.xScrollValue >= 1f)
		{
			_sprite.spriteName = left;
		}
		else
		{
			_sprite.spriteName = both;
		}
	}
}

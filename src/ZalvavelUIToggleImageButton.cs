/*
 * An image button whose UISprite shows one of two sprite sets, untoggled or toggled, each with
 * normal, hover, pressed and disabled looks. NGUI's OnHover and OnPress choose the look from the
 * current toggle side and whether the collider is enabled. The toggled property moves between the
 * two sets, and isEnabled turns the collider on or off. After each swap, MakePixelPerfect resizes
 * the sprite to its source size.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ZalvavelUIToggleImageButton : MonoBehaviour 
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

    public string toggledNormaleSprite;
    public string toggledHoverSprite;
    public string toggledPressedSprite;
    public string toggledDisabledSprite;

    public bool startToggled;

    /// <summary>
    /// Each plain state has a toggled twin. _toggled holds one of them and is set only in Start and
    /// by the toggled setter.
    /// </summary>
    enum States
    {
        NORMAL,
        HOVER,
        PRESSED,
        DISABLED,
        TOGGLED_NORMAL,
        TOGGLED_HOVER,
        TOGGLED_PRESSED,
        TOGGLED_DISABLED
    }

    States _toggled;

    void Start()
    {
        if (target == null)
        {
            // Without an assigned target, the button uses the first UISprite on this object or its
            // children.
            target = GetComponentInChildren<UISprite>();
        }
        // Only the state is set here; the sprite stays as authored until the next hover, press or
        // toggle change.
        _toggled = startToggled ? States.TOGGLED_NORMAL : States.NORMAL;
    }

	void OnHover (bool isOver)
	{
		if (enabled && target != null)
		{
			Collider c = collider;

			// A disabled collider shows the disabled sprite of the current side, whatever the
			// hover state.
			if (c && !c.enabled)
			{
                if (!toggled)
                    target.spriteName = disabledSprite;
                else
                    target.spriteName = toggledDisabledSprite;
			}
			else
			{
                if (!toggled)
                    target.spriteName = isOver ? hoverSprite : normalSprite;
                else
                    target.spriteName = isOver ? toggledHoverSprite : toggledNormaleSprite;
			}
			target.MakePixelPerfect();
		}
	}

	void OnPress (bool pressed)
	{
        if (enabled && target != null)
        {
            Collider c = collider;

            if (c && !c.enabled)
            {
                if (!toggled)
                    target.spriteName = disabledSprite;
                else
                    target.spriteName = toggledDisabledSprite;
            }
            else
            {
                // Releasing the press shows the normal sprite, not the hover sprite.
                if (!toggled)
                    target.spriteName = pressed ? pressedSprite : normalSprite;
                else
                    target.spriteName = pressed ? toggledPressedSprite : toggledNormaleSprite;
            }
            target.MakePixelPerfect();
        }
	}

	public bool isEnabled
	{
		get 
		{
			// The button counts as enabled only when it has a collider and that collider is
			// enabled; without a collider the getter returns false and the setter does nothing.
			Collider c = collider;
			return c && c.enabled;
		}
		set
		{
			Collider c = collider;
			if (!c) return;
			
			// The sprite changes only when the enabled state actually flips.
			if (c.enabled != value)
			{
				c.enabled = value;
                if (!toggled)
				    target.spriteName = c.enabled ? normalSprite : disabledSprite;
                else
                target.spriteName = c.enabled ? toggledNormaleSprite : toggledDisabledSprite;
				target.MakePixelPerfect();
			}  
		}
	}
    public void RefreshSprites()
    {
		// Always shows the untoggled normal sprite, whichever side is toggled.
		target.spriteName = normalSprite;
		target.MakePixelPerfect();
    }

    public bool toggled
    {
        get
        {
            // Derived from _toggled, which OnHover and OnPress never change, so it reflects the
            // last state set in Start or through the setter.
            return _toggled == States.TOGGLED_NORMAL ||
                _toggled == States.TOGGLED_HOVER ||
                _toggled == States.TOGGLED_PRESSED ||
                _toggled == States.TOGGLED_PRESSED;
        }

        set
        {
            // Setting true maps the current plain state to its toggled twin and sprite, for
            // example NORMAL to TOGGLED_NORMAL. A state already on the requested side is left
            // alone apart from MakePixelPerfect. While the collider is off, the sprite is the
            // disabled one of the requested side.
            if (value)
            {
                if (_toggled == States.NORMAL)
                {
                    target.spriteName = toggledNormaleSprite;
                    _toggled = States.TOGGLED_NORMAL;
                }
                else if (_toggled == States.HOVER)
                {
                    target.spriteName = toggledHoverSprite;
                    _toggled = States.TOGGLED_HOVER;
                }
                else if (_toggled == States.PRESSED)
                {
                    target.spriteName = toggledPressedSprite;
                    _toggled = States.TOGGLED_PRESSED;
                }
                else if (_toggled == States.DISABLED)
                {
                    target.spriteName = toggledDisabledSprite;
                    _toggled = States.TOGGLED_DISABLED;
                }
            }
            else
            {
                if (_toggled == States.TOGGLED_NORMAL)
                {
                    target.spriteName = normalSprite;
                    _toggled = States.NORMAL;
                }
                else if (_toggled == States.TOGGLED_HOVER)
                {
                    target.spriteName = toggledHoverSprite;
                    _toggled = States.HOVER;
                }
                else if (_toggled == States.TOGGLED_PRESSED)
                {
                    target.spriteName = pressedSprite;
                    _toggled = States.PRESSED;
                }
                else if (_toggled == States.TOGGLED_DISABLED)
                {
                    target.spriteName = disabledSprite;
                    _toggled = States.TOGGLED_DISABLED;
                }
            }
            Collider c = collider;
            if (c && !c.enabled) target.spriteName = value ? toggledDisabledSprite : disabledSprite;
            target.MakePixelPerfect();
        }
    }
}

/*
 * Swaps a sprite to hint which ways the page slider can still scroll, reading its xScrollValue
 * every frame. At the left end (0.01 or less) the right sprite shows, at the right end (0.99 or
 * more) the left sprite shows, and in between the both sprite shows; an empty name hides the
 * sprite instead.
 */
using UnityEngine;





public class ZalvavelUIPageSliderBackgroundChanger : MonoBehaviour
{
    public string both;
    public string left;
    public string right;
    public ZalvavelUIPageSlider pageSlider;
    UISprite _sprite;


    // Use this for initialization
    void Start ()
    {
        // Needs a UISprite on the same object.
        _sprite = GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update ()
    {
	    if (pageSlider.xScrollValue <= 0.01f)
	    {
	        if (string.IsNullOrEmpty(right))
	        {
                _sprite.enabled = false;
	        }
	        else
	        {
                if (_sprite.enabled == false)
                    _sprite.enabled = true;
                _sprite.spriteName = right;
	        }
	    }
	    else if (pageSlider.xScrollValue >= 0.99f)
	    {
	        if (string.IsNullOrEmpty(left))
	        {
                _sprite.enabled = false;
	        }
            else
            {
                if (_sprite.enabled == false)
                    _sprite.enabled = true;
                _sprite.spriteName = left;
            }
	    }
	    else
	    {
	        if (string.IsNullOrEmpty(both))
	        {
	            _sprite.enabled = false;
                // Only in the middle case does hiding the sprite also stop an attached animation.
                if (this.animation != null)
                {
                    animation.Stop();
                }
	        }
	        else
	        {
                if (_sprite.enabled == false)
                    _sprite.enabled = true;
                _sprite.spriteName = both;
	        }
	    }
	}
}

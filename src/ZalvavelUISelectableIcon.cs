/*
 * Sets the UISprite on the same object to one of four sprite names chosen in the inspector, one
 * per call; Unselected and Normal both pick the normal sprite. No state is stored, so the last
 * call wins.
 */
using UnityEngine;





public class ZalvavelUISelectableIcon : MonoBehaviour
{
    public string normalSprite;
    public string ownedSprite;
    public string selectedSprite;
    public string disabledSprite;
    UISprite _sprite;

    void Awake()
    {
        _sprite = GetComponent<UISprite>();
    }
 
    public void Selected()
    {
        _sprite.spriteName = selectedSprite;
    }

    public void Unselected()
    {
        _sprite.spriteName = normalSprite;
    }

    public void Disabled()
    {
        _sprite.spriteName = disabledSprite;
    }

    public void Normal()
    {
        _sprite.spriteName = normalSprite;
    }

    public void Owned()
    {
        _sprite.spriteName = ownedSprite;
    }
}

// Stand-in for NGUI's widgets (a small working replacement written from the game's calls; the
// real NGUI can't be had here): widgets hold their values, atlases and fonts are blank art.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public float alpha { get { return color.a; } set { color.a = value; } }
    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public UIFont font;
    public string text = "";
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName = "";
}

public class UISlicedSprite : UISprite { }
public class UITiledSprite : UISlicedSprite { }

public class UIAtlas : MonoBehaviour
{
    public UIAtlas replacement;
    public Material spriteMaterial;
}

public class UIFont : MonoBehaviour
{
    public UIFont replacement;
}

public class UIDrawCall
{
    public enum Clipping { None, HardClip, AlphaClip, SoftClip }
}

public class UIPanel : MonoBehaviour
{
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
    public Vector4 clipRange;
    public Vector2 clipSoftness = new Vector2(40f, 40f);
    public bool changedLastFrame { get { return false; } }

    /// <summary>The offset that brings the bounds min-max back inside the clip rectangle.</summary>
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        float halfX = clipRange.z * 0.5f, halfY = clipRange.w * 0.5f;
        Vector2 clipMin = new Vector2(clipRange.x - halfX, clipRange.y - halfY);
        Vector2 clipMax = new Vector2(clipRange.x + halfX, clipRange.y + halfY);
        return NGUIMath.ConstrainRect(min, max, clipMin, clipMax);
    }
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 640;
}

/// <summary>Lays out its children in rows of cells.</summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool sorted;
    public bool hideInactive = true;
    public bool repositionNow;

    public static int SortByName(Transform a, Transform b) { return string.Compare(a.name, b.name); }

    void Start() { Reposition(); }
    void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

    public void Reposition()
    {
        int x = 0, y = 0;
        foreach (Transform t in transform)
        {
            if (hideInactive && !t.gameObject.active) continue;
            float depth = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, depth)
                : new Vector3(cellWidth * y, -cellHeight * x, depth);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
    }
}

/// <summary>A button whose sprite follows its state; a disabled one ignores taps.</summary>
public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite, hoverSprite, pressedSprite, disabledSprite;

    public bool isEnabled
    {
        get { Collider c = collider; return c == null || c.enabled; }
        set
        {
            Collider c = collider;
            if (c != null) c.enabled = value;
            if (target != null) target.spriteName = value ? normalSprite : (disabledSprite ?? normalSprite);
        }
    }

    void OnPress(bool pressed)
    {
        if (isEnabled && target != null) target.spriteName = pressed ? pressedSprite : normalSprite;
    }

    /// <summary>Shows the sprite of the current state again, after the sprite names changed.</summary>
    public void RefreshSprites()
    {
        if (target != null) target.spriteName = isEnabled ? normalSprite : disabledSprite;
    }
}

/// <summary>A slider holding a value from 0 to 1; a change is sent to functionName on eventReceiver.</summary>
public class UISlider : MonoBehaviour
{
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";
    public int numberOfSteps;
    float _value = 1f;

    public float sliderValue
    {
        get { return _value; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
            if (v == _value) return;
            _value = v;
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                eventReceiver.SendMessage(functionName, v, SendMessageOptions.DontRequireReceiver);
        }
    }
}

/// <summary>A checkbox: a tap toggles it; a change is sent to functionName on eventReceiver. Under a
/// radioButtonRoot, a tap checks it and unchecks the others there.</summary>
public class UICheckbox : MonoBehaviour
{
    public GameObject eventReceiver;
    public string functionName = "OnActivate";
    public Transform radioButtonRoot;
    bool _checked = true;

    public bool isChecked
    {
        get { return _checked; }
        set
        {
            if (_checked == value) return;
            _checked = value;
            if (value && radioButtonRoot != null)
                foreach (UICheckbox other in radioButtonRoot.GetComponentsInChildren<UICheckbox>())
                    if (other != this) other.isChecked = false;
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnClick() { isChecked = radioButtonRoot != null || !isChecked; }
}

// The player's building blocks: what a scene file or a prefab would hold, made in code, with blank
// widgets where the art would be.
using System;
using UnityEngine;

public static class Make
{
    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
            go.layer = parent.layer;
        }
        go.SetActiveRecursively(active);
        return go;
    }

    /// <summary>Objects made inside build are assets (prefabs), outside every scene.</summary>
    public static GameObject Prefab(Func<GameObject> build)
    {
        Engine.buildingAssets = true;
        try { return build(); }
        finally { Engine.buildingAssets = false; }
    }

    public static T With<T>(this GameObject go, Action<T> set = null) where T : Component
    {
        T c = go.AddComponent<T>();
        if (set != null) set(c);
        return c;
    }

    /// <summary>Sets more inspector values on a component already made.</summary>
    public static T With<T>(this T c, Action<T> set) where T : Component
    {
        set(c);
        return c;
    }

    public static UILabel Label(GameObject parent, string name, string text = "")
    {
        UILabel label = Obj(name, parent).With<UILabel>();
        label.text = text;
        return label;
    }

    public static UISprite Sprite(GameObject parent, string name, string spriteName = "")
    {
        UISprite sprite = Obj(name, parent).With<UISprite>();
        sprite.spriteName = spriteName;
        return sprite;
    }

    /// <summary>A tappable widget: a collider to hit, a background sprite and a label.</summary>
    public static GameObject Widget(GameObject parent, string name, string text = null)
    {
        GameObject go = Obj(name, parent);
        go.With<BoxCollider>(c => c.size = new Vector3(100, 40, 1));
        Sprite(go, "Background", name);
        if (text != null) Label(go, "Label", text);
        return go;
    }

    /// <summary>A button that sends function to target when tapped.</summary>
    public static GameObject Button(GameObject parent, string name, GameObject target, string function, string text = null)
    {
        GameObject go = Widget(parent, name, text);
        go.With<UIButtonMessage>(m => { m.target = target; m.functionName = function; });
        return go;
    }

    /// <summary>An image button whose sprite follows its state.</summary>
    public static UIImageButton ImageButton(GameObject go, string sprite)
    {
        return go.With<UIImageButton>(b =>
        {
            b.target = go.transform.Find("Background").GetComponent<UISprite>();
            b.normalSprite = b.hoverSprite = sprite + "_up";
            b.pressedSprite = sprite + "_down";
            b.disabledSprite = sprite + "_disabled";
        });
    }

    /// <summary>Named clips of the given length on one Animation.</summary>
    public static Animation Clips(GameObject go, float length, params string[] names)
    {
        Animation anim = go.GetComponent<Animation>() ?? go.With<Animation>(a => a.playAutomatically = false);
        foreach (string n in names) anim.AddClip(new AnimationClip(n, length), n);
        return anim;
    }

    public static AudioClip Sound(string name) { return new AudioClip(name) { length = 1f }; }

    public static AudioClip[] Sounds(params string[] names) { return Array.ConvertAll(names, Sound); }
}

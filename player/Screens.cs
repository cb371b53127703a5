// Screens and windows as the menus and the run share them: panels that animate in and out,
// buttons that open and close them, and the yes/no window.
using AnimationOrTween;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>A panel with one clip, name + "In"; hidden until something plays it in.</summary>
    static GameObject Panel(GameObject parent, string name)
    {
        GameObject panel = Make.Obj(name, parent);
        panel.With<UIPanel>();
        Make.Clips(panel, 0.3f, name + "In");
        return panel;
    }

    /// <summary>Plays panel's clip on tap: forward shows it, reverse hides it at the end.</summary>
    static UIButtonPlayAnimation Plays(GameObject button, GameObject panel, Direction direction, string clip = null)
    {
        return button.With<UIButtonPlayAnimation>(p =>
        {
            p.target = panel.GetComponent<Animation>();
            p.clipName = clip ?? panel.name + "In";
            p.playDirection = direction;
            p.ifDisabledOnPlay = EnableCondition.EnableThenPlay;
            p.disableWhenFinished = direction == Direction.Forward ? DisableCondition.DoNotDisable : DisableCondition.DisableAfterReverse;
        });
    }

    /// <summary>A button on from that swaps it for to: from plays out, to plays in.</summary>
    static GameObject OpenButton(GameObject from, string name, GameObject to, string fromClip)
    {
        GameObject button = Make.Widget(from, name, name.Replace("Button", ""));
        button.With<UIButtonPlayAnimation>(p =>
        {
            p.target = from.GetComponent<Animation>(); p.clipName = fromClip; p.playDirection = Direction.Forward;
            p.disableWhenFinished = DisableCondition.DisableAfterForward;
        });
        Plays(button, to, Direction.Forward);
        return button;
    }

    /// <summary>A back button on screen: the screen plays out and back comes in again.</summary>
    static GameObject BackButton(GameObject screen, GameObject back, string backClip)
    {
        GameObject button = Make.Widget(screen, "BackButton", "Back");
        Plays(button, screen, Direction.Reverse);
        button.With<UIButtonPlayAnimation>(p =>
        {
            p.target = back.GetComponent<Animation>(); p.clipName = backClip; p.playDirection = Direction.Reverse;
            p.ifDisabledOnPlay = EnableCondition.EnableThenPlay;
        });
        return button;
    }

    /// <summary>The yes/no window: a title, a message, OK and Cancel; hidden until shown.</summary>
    static ZalvavelUIYesNoWindow YesNoWindow(GameObject parent, string name)
    {
        GameObject go = Make.Obj(name, parent);
        Make.Clips(go, 0.3f, "WindowIn");
        ZalvavelUIYesNoWindow window = go.With<ZalvavelUIYesNoWindow>(w =>
        {
            w.title = Make.Label(go, "Title");
            w.message = Make.Label(go, "Message");
            w.okButton = Make.ImageButton(Make.Button(go, "OkButton", go, "OnOkClick", "OK"), "ok");
            w.cancelButton = Make.ImageButton(Make.Button(go, "CancelButton", go, "OnCancelClick", "Cancel"), "cancel");
        });
        go.SetActiveRecursively(false);
        return window;
    }
}

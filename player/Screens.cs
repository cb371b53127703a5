// Screens and windows as the menus and the run share them: panels that animate in and out,
// buttons that open and close them, and the yes/no window.
using System.Runtime.CompilerServices;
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

    static GameObject menu;
    static ZalvavelUIOnEnableAnimationAdder back;

    /// <summary>One step of a button's animations, as the inspector lists them.</summary>
    static ButtonAnimatorSelectorStruct Step(GameObject target, string clip, Direction direction, EnableCondition enable, DisableCondition disable)
    {
        ButtonAnimatorSelectorStruct step = (ButtonAnimatorSelectorStruct)RuntimeHelpers.GetUninitializedObject(typeof(ButtonAnimatorSelectorStruct));
        step.target = target.GetComponent<Animation>(); step.clipName = clip; step.trigger = Trigger.OnClick;
        step.playDirection = direction; step.ifDisabledOnPlay = enable; step.disableWhenFinished = disable;
        return step;
    }

    static void Plays(GameObject button, ButtonAnimatorSelectorStruct step)
    {
        button.With<UIButtonPlayAnimation>(p =>
        {
            p.target = step.target; p.clipName = step.clipName; p.trigger = step.trigger; p.playDirection = step.playDirection;
            p.ifDisabledOnPlay = step.ifDisabledOnPlay; p.disableWhenFinished = step.disableWhenFinished;
        });
    }

    /// <summary>The top bar's back button, which every screen's opening button sets up to return.</summary>
    static void SharedBack(GameObject topLeft)
    {
        GameObject button = Make.Widget(topLeft, "BackButton", "Back");
        button.transform.localPosition = new Vector3(-400, 260, 0);
        Make.Clips(button, 0.3f, "BackButtonIn");
        back = button.With<ZalvavelUIOnEnableAnimationAdder>(a => { a.target = button; a.animationsToBroadcast = new ButtonAnimatorSelectorStruct[0]; });
        button.With<ZalvavelUIClearButtonPlayAnimationOnDisable>();
        button.SetActiveRecursively(false);
    }

    /// <summary>A button on a menu page that swaps the menu for screen and tells the back button how
    /// to swap them back.</summary>
    static GameObject OpenButton(GameObject page, string name, GameObject screen, Vector3 position)
    {
        GameObject button = Make.Widget(page, name, name.Replace("Button", ""));
        button.transform.localPosition = position;
        string clip = screen.name + "In";
        Plays(button, Step(menu, "MainMenuOut", Direction.Forward, EnableCondition.DoNothing, DisableCondition.DisableAfterForward));
        Plays(button, Step(screen, clip, Direction.Forward, EnableCondition.EnableThenPlay, DisableCondition.DoNotDisable));
        Plays(button, Step(back.gameObject, "BackButtonIn", Direction.Forward, EnableCondition.EnableThenPlay, DisableCondition.DoNotDisable));
        button.With<ZalvavelUIAnimationBroadcaster>(b =>
        {
            b.animationAdder = back;
            b.animationToBroadcast = new[]
            {
                Step(screen, clip, Direction.Reverse, EnableCondition.DoNothing, DisableCondition.DisableAfterReverse),
                Step(menu, "MainMenuOut", Direction.Reverse, EnableCondition.EnableThenPlay, DisableCondition.DoNotDisable),
                Step(back.gameObject, "BackButtonIn", Direction.Reverse, EnableCondition.DoNothing, DisableCondition.DisableAfterReverse),
            };
        });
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

    /// <summary>A page slider over the children of pages, with its page marker (dots and the page's
    /// name) on owner.</summary>
    static ZalvavelUIPageSlider PageSlider(GameObject pages, GameObject owner, float pageWidth, string[] names, GameObject[] listeners)
    {
        GameObject marker = Make.Obj("PageMarker", owner);
        Make.Label(marker, "PageName");
        ZalvavelUIPageMarker pageMarker = marker.With<ZalvavelUIPageMarker>(m =>
        {
            m.backgroundMarker = Make.Prefab(() => Make.Sprite(null, "PageDot", "page_dot").gameObject).GetComponent<UISprite>();
            m.highlightMarker = Make.Prefab(() => Make.Sprite(null, "PageDotLit", "page_dot_lit").gameObject).GetComponent<UISprite>();
            m.changePageAudio = Make.Sound("page");
        });
        return pages.With<ZalvavelUIPageSlider>(s =>
        {
            s.cellWidth = pageWidth; s.pageMarker = pageMarker; s.pageNames = names; s.listeningPageChangeEvent = listeners;
        });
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

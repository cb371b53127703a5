// The host's part: runs frames of 1/30 s and carries out the player's commands, and shows the
// screen as text (active labels, sprites and buttons, and what OnGUI drew).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class Host
{
    public const float FrameTime = 1f / 30f;
    readonly TextWriter output;

    public Host(TextWriter output)
    {
        this.output = output;
    }

    /// <summary>A fresh game at its first scene.</summary>
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadNow(Scenes.FirstLoad);
    }

    public void Frames(float seconds)
    {
        for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Engine.Frame(FrameTime);
    }

    /// <summary>Carries out one command line; false when the program should end. As in Unity, a
    /// script's exception is logged and the game goes on.</summary>
    public bool Do(string line)
    {
        try { return Command(line); }
        catch (Exception e) when (!(e is FormatException || e is ArgumentException))
        {
            Engine.errors.Add(e);
            Debug.LogError(e);
            return true;
        }
        catch (Exception e)
        {
            output.WriteLine("cannot do " + line.Trim() + ": " + e.Message);
            return true;
        }
    }

    bool Command(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait": Frames(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "show": Show(); break;
            case "tap": Tap(arg); break;
            case "swipe": Swipe(arg); break;
            case "drag": Drag(arg); break;
            case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); Engine.Frame(FrameTime); break;
            case "gui": GUI.Press(arg); Engine.Frame(FrameTime); break;
            case "slide": Slide(arg); break;
            case "pause": Engine.Pause(true); break;
            case "resume": Engine.Pause(false); Engine.Frame(FrameTime); break;
            case "quit": Engine.Pause(true); Engine.Quit(); return false;
            default: output.WriteLine("unknown command: " + words[0]); break;
        }
        return true;
    }

    static Vector2 Direction(string direction, float pixels)
    {
        switch (direction)
        {
            case "up": return new Vector2(0, pixels);
            case "down": return new Vector2(0, -pixels);
            case "left": return new Vector2(-pixels, 0);
            case "right": return new Vector2(pixels, 0);
            default: throw new ArgumentException("up, down, left or right");
        }
    }

    /// <summary>A finger drags the interface from the middle of the screen (or from the object named):
    /// down, three moves of 100 pixels a frame, and up with the last move.</summary>
    void Drag(string arg)
    {
        string[] words = arg.Split(new[] { ' ' }, 2);
        Vector2 step = Direction(words[0], 100f);
        Vector2 start = new Vector2(Screen.width / 2, Screen.height / 2);
        if (words.Length > 1)
        {
            GameObject named = Find(words[1]);
            if (named == null) { output.WriteLine("nothing to drag named " + words[1]); return; }
            start = UICamera.mainCamera.WorldToScreenPoint(named.transform.position);
        }
        GameObject go = UICamera.Hovered(start);
        if (go == null) { output.WriteLine("nothing to drag there"); return; }
        UICamera.Press(go, start);
        for (int i = 0; i < 3; i++)
        {
            Engine.Frame(FrameTime);
            UICamera.Move(step);
        }
        UICamera.Release();
        Engine.Frame(FrameTime);
    }

    /// <summary>Moves the slider under the label that OnGUI drew beginning with the given words: "LABEL VALUE".</summary>
    void Slide(string arg)
    {
        int cut = arg.LastIndexOf(' ');
        string label = arg.Substring(0, cut);
        if (!GUI.lastFrame.Any(drawn => drawn.StartsWith("label " + label))) { output.WriteLine("nothing to slide named " + label); return; }
        GUI.Slide(label, float.Parse(arg.Substring(cut + 1), CultureInfo.InvariantCulture));
        Engine.Frame(FrameTime);
    }

    /// <summary>One finger from the middle of the screen: down, three moves of 30 pixels, up.</summary>
    void Swipe(string direction)
    {
        Vector2 step = Direction(direction, 30f);
        Vector2 position = new Vector2(Screen.width / 2, Screen.height / 2);
        for (int i = 0; i <= 4; i++)
        {
            Vector2 delta = i == 0 || i == 4 ? Vector2.zero : step;
            position += delta;
            Input.SetTouches(new Touch { fingerId = 0, position = position, deltaPosition = delta,
                phase = i == 0 ? TouchPhase.Began : i == 4 ? TouchPhase.Ended : TouchPhase.Moved });
            Engine.Frame(FrameTime);
        }
    }

    /// <summary>The names from the root down; a name that siblings share gets its place among them, as Name[2].</summary>
    public static string PathOf(Transform t)
    {
        string name = t.name;
        Transform[] same = (t.parent == null ? Engine.SceneObjects().Where(o => o.transform.parent == null).Select(o => o.transform)
            : t.parent.Cast<Transform>()).Where(s => s.name == t.name).ToArray();
        if (same.Length > 1) name += "[" + (Array.IndexOf(same, t) + 1) + "]";
        return t.parent == null ? name : PathOf(t.parent) + "/" + name;
    }

    static bool Tappable(GameObject go)
    {
        Collider c = go.GetComponent<Collider>();
        return c != null && c.enabled && go.GetComponents<MonoBehaviour>().Any(m =>
            MonoBehaviourHas(m, "OnClick") || MonoBehaviourHas(m, "OnPress"));
    }

    static bool MonoBehaviourHas(MonoBehaviour m, string method)
    {
        for (Type t = m.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            if (t.GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly) != null) return true;
        return false;
    }

    /// <summary>The active object named name, or whose path ends with it; a tappable one first.</summary>
    public static GameObject Find(string name)
    {
        GameObject[] all = Engine.SceneObjects().Where(go => go.active
            && (go.name == name || ("/" + PathOf(go.transform)).EndsWith("/" + name))).ToArray();
        return all.FirstOrDefault(Tappable) ?? all.FirstOrDefault(go => go.GetComponent<Collider>() != null) ?? all.FirstOrDefault();
    }

    /// <summary>As UICamera, a tap reaches only an object whose collider is on. An object of the
    /// world (under no UIRoot) is touched where the main camera shows it.</summary>
    void Tap(string name)
    {
        GameObject go = Find(name);
        Collider c = go == null ? null : go.GetComponent<Collider>();
        if (c == null || !c.enabled) { output.WriteLine("nothing to tap named " + name); return; }
        if (NGUITools.FindInParents<UIRoot>(go) == null && Camera.main != null)
        {
            Vector2 at = Camera.main.WorldToScreenPoint(go.transform.position);
            Input.SetTouches(new Touch { fingerId = 0, position = at, phase = TouchPhase.Began });
            Engine.Frame(FrameTime);
            Input.SetTouches(new Touch { fingerId = 0, position = at, phase = TouchPhase.Ended });
        }
        else UICamera.Tap(go);
        Engine.Frame(FrameTime);
    }

    public void Show()
    {
        foreach (GameObject go in Engine.SceneObjects().Where(g => g.active).OrderBy(g => PathOf(g.transform), StringComparer.Ordinal))
        {
            UILabel label = go.GetComponent<UILabel>();
            if (label != null && label.enabled)
                output.WriteLine("label " + PathOf(go.transform) + ": " + label.text + (label.color != Color.white ? " (highlighted)" : ""));
            UISprite sprite = go.GetComponent<UISprite>();
            // A widget's background is blank art named after the widget until the game sets another sprite.
            if (sprite != null && sprite.enabled && sprite.spriteName != "" && !(go.name == "Background" && go.transform.parent != null && sprite.spriteName == go.transform.parent.name)) output.WriteLine("sprite " + PathOf(go.transform) + ": " + sprite.spriteName);
            UICheckbox checkbox = go.GetComponent<UICheckbox>();
            if (checkbox != null) output.WriteLine("checkbox " + PathOf(go.transform) + ": " + (checkbox.isChecked ? "checked" : "unchecked"));
            UISlider slider = go.GetComponent<UISlider>();
            if (slider != null) output.WriteLine("slider " + PathOf(go.transform) + ": " + slider.sliderValue.ToString("0.##", CultureInfo.InvariantCulture));
            if (Tappable(go)) output.WriteLine("button " + PathOf(go.transform));
        }
        foreach (string drawn in GUI.lastFrame) output.WriteLine("gui " + drawn);
    }
}

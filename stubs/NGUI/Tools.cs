// Stand-in for NGUI's helpers and motion classes (small working replacement, written from the
// game's calls): NGUITools, NGUIMath, IgnoreTimeScale, the tweens and SpringPanel.
using UnityEngine;

public static class NGUITools
{
    public static T AddWidget<T>(GameObject parent) where T : UIWidget
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.layer = parent.layer;
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go.AddComponent<T>();
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
        {
            T c = t.GetComponent<T>();
            if (c != null) return c;
        }
        return null;
    }

    public static AudioSource PlaySound(AudioClip clip, float volume)
    {
        // This stub plays on the UICamera's object at any volume. NGUI instead plays through the
        // scene's AudioListener and skips very low volumes.
        if (clip == null) return null;
        UICamera cam = Object.FindObjectOfType(typeof(UICamera)) as UICamera;
        GameObject host = cam != null ? cam.gameObject : null;
        if (host == null) return null;
        AudioSource source = host.GetComponent<AudioSource>() ?? host.AddComponent<AudioSource>();
        source.PlayOneShot(clip, volume);
        return source;
    }
}

public static class NGUIMath
{
    public static float SpringLerp(float from, float to, float strength, float deltaTime)
    {
        return Mathf.Lerp(from, to, SpringFactor(strength, deltaTime));
    }

    public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
    {
        return Vector3.Lerp(from, to, SpringFactor(strength, deltaTime));
    }

    static float SpringFactor(float strength, float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;
        // This closed form stands in for NGUI's per-millisecond loop. That loop gives 1 - (1 -
        // 0.001 * strength)^ms, which comes out close to this value.
        return 1f - Mathf.Pow(System.MathF.E, -strength * deltaTime);
    }

    /// <summary>Slows the velocity down and answers the distance it moves in deltaTime.</summary>
    public static Vector3 SpringDampen(ref Vector3 velocity, float strength, float deltaTime)
    {
        float keep = 1f - SpringFactor(strength, deltaTime);
        Vector3 moved = velocity * (1f - keep) / Mathf.Max(strength, 0.0001f);
        velocity *= keep;
        if (velocity.sqrMagnitude < 1e-6f) velocity = Vector3.zero;
        return moved;
    }

    /// <summary>The bounds of the widgets below content, in relativeTo's space (a widget is a
    /// unit box scaled by its transform).</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        bool any = false;
        Bounds b = new Bounds(Vector3.zero, Vector3.zero);
        foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
        {
            Transform t = w.transform;
            Vector3 half = new Vector3(0.5f, 0.5f, 0f);
            Vector3 lo = relativeTo.InverseTransformPoint(t.TransformPoint(-half));
            Vector3 hi = relativeTo.InverseTransformPoint(t.TransformPoint(half));
            if (!any) { b = new Bounds(lo, Vector3.zero); any = true; } else b.Encapsulate(lo);
            b.Encapsulate(hi);
        }
        return b;
    }

    /// <summary>The offset that moves the rectangle min-max inside the area (or the area inside it when larger).</summary>
    public static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
    {
        Vector2 offset = Vector2.zero;
        float contentX = maxRect.x - minRect.x, contentY = maxRect.y - minRect.y;
        float areaX = maxArea.x - minArea.x, areaY = maxArea.y - minArea.y;
        if (contentX > areaX) { float d = contentX - areaX; minArea.x -= d; maxArea.x += d; }
        if (contentY > areaY) { float d = contentY - areaY; minArea.y -= d; maxArea.y += d; }
        if (minRect.x < minArea.x) offset.x += minArea.x - minRect.x;
        if (maxRect.x > maxArea.x) offset.x -= maxRect.x - maxArea.x;
        if (minRect.y < minArea.y) offset.y += minArea.y - minRect.y;
        if (maxRect.y > maxArea.y) offset.y -= maxRect.y - maxArea.y;
        return offset;
    }
}

/// <summary>Measures real time between updates, so a behaviour moves while the game's time is stopped.</summary>
public class IgnoreTimeScale : MonoBehaviour
{
    float mTimeStart, mTimeDelta, mActual;
    bool mTimeStarted;

    public float realTimeDelta { get { return mTimeDelta; } }

    protected virtual void OnEnable()
    {
        mTimeStarted = true;
        mTimeDelta = 0f;
        mTimeStart = Time.realtimeSinceStartup;
    }

    protected float UpdateRealTimeDelta()
    {
        float now = Time.realtimeSinceStartup;
        if (mTimeStarted)
        {
            float delta = now - mTimeStart;
            mActual += Mathf.Max(0f, delta);
            mTimeDelta = 0.001f * Mathf.Round(mActual * 1000f);
            mActual -= mTimeDelta;
            mTimeStart = now;
        }
        else
        {
            mTimeStarted = true;
            mTimeStart = now;
            mTimeDelta = 0f;
        }
        return mTimeDelta;
    }
}

/// <summary>Moves a value from 'from' to 'to' over its duration in real time, then finishes and
/// tells callWhenFinished on eventReceiver.</summary>
public abstract class UITweener : IgnoreTimeScale
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
    public enum Style { Once, Loop, PingPong }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;
    float mFactor, mAmountPerDelta = 1f;

    void Update()
    {
        // This stub always uses real time. NGUI's tweener has an ignoreTimeScale switch and uses
        // Time.deltaTime when it is off.
        float delta = UpdateRealTimeDelta();
        mFactor += (duration > 0f ? 1f / duration : 1000f) * delta * mAmountPerDelta;
        if (style == Style.Loop && mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
        else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f)) { mFactor = Mathf.Clamp01(mFactor); mAmountPerDelta = -mAmountPerDelta; }
        bool done = style == Style.Once && (mFactor > 1f || mFactor < 0f);
        mFactor = Mathf.Clamp01(mFactor);
        float v = mFactor;
        if (method == Method.EaseIn) v = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - v));
        else if (method == Method.EaseOut) v = Mathf.Sin(0.5f * Mathf.PI * v);
        else if (method == Method.EaseInOut) v = v - Mathf.Sin(v * 2f * Mathf.PI) / (2f * Mathf.PI);
        OnUpdate(v);
        if (done)
        {
            enabled = false;
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        }
    }

    protected abstract void OnUpdate(float factor);

    public void Reset() { mFactor = mAmountPerDelta < 0f ? 1f : 0f; }

    public void Play(bool forward)
    {
        mAmountPerDelta = Mathf.Abs(mAmountPerDelta) * (forward ? 1f : -1f);
        enabled = true;
    }

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>() ?? go.AddComponent<T>();
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = 1f;
        // Unlike NGUI, which clears eventReceiver and callWhenFinished in Begin, this stub keeps
        // them from an earlier run, so an old receiver is still told when the tween finishes.
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float factor) { transform.localPosition = from + (to - from) * factor; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = go.transform.localPosition;
        comp.to = pos;
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float factor) { transform.localScale = from + (to - from) * factor; }
}

/// <summary>Springs a panel's local position to a target, then removes nothing and stops.</summary>
public class SpringPanel : IgnoreTimeScale
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    void Update()
    {
        float delta = UpdateRealTimeDelta();
        Vector3 before = transform.localPosition;
        transform.localPosition = NGUIMath.SpringLerp(before, target, strength, delta);
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            Vector3 moved = transform.localPosition - before;
            panel.clipRange.x -= moved.x;
            panel.clipRange.y -= moved.y;
        }
        // This stub stops within a fixed 0.01 of the target. NGUI's SpringPanel stops at a
        // threshold taken from the starting distance.
        if ((target - transform.localPosition).magnitude < 0.01f) { transform.localPosition = target; enabled = false; }
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }
}

/// <summary>A clipped panel whose content moves with its momentum, within the clip.</summary>
public class UIDraggablePanel : IgnoreTimeScale
{
    public Vector3 currentMomentum;
    bool mShouldMove;

    UIPanel panel { get { return GetComponent<UIPanel>(); } }
    Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

    public void UpdateSouldMove() { mShouldMove = bounds.size.x > panel.clipRange.z; }

    /// <summary>0 at the left end of the content, 1 at the right end.</summary>
    public float xScrollValue
    {
        get
        {
            Bounds b = bounds;
            Vector4 clip = panel.clipRange;
            float hx = clip.z * 0.5f;
            float left = clip.x - hx - b.min.x, right = b.max.x - hx - clip.x;
            return b.size.x > 0f && left + right > 0f ? left / (left + right) : 0f;
        }
    }

    void LateUpdate()
    {
        float delta = UpdateRealTimeDelta();
        if (!mShouldMove) { currentMomentum = Vector3.zero; return; }
        Vector3 offset = NGUIMath.SpringDampen(ref currentMomentum, 9f, delta);
        Vector4 clip = panel.clipRange;
        Bounds b = bounds;
        offset += (Vector3)NGUIMath.ConstrainRect(b.min, b.max, new Vector2(clip.x - offset.x - clip.z / 2, clip.y - offset.y - clip.w / 2),
            new Vector2(clip.x - offset.x + clip.z / 2, clip.y - offset.y + clip.w / 2));
        transform.localPosition += offset;
        panel.clipRange.x -= offset.x;
        panel.clipRange.y -= offset.y;
    }
}

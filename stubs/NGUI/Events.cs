// Stand-in for NGUI's event side (small working replacement, written from the game's calls):
// UICamera delivers taps and drags to objects as NGUI does, UIButtonMessage and
// UIButtonPlayAnimation react to them, ActiveAnimation plays a clip in real time and reports its end.
using AnimationOrTween;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ClickNotification { None, Always, BasedOnDelta }

    public class MouseOrTouch
    {
        public Vector2 pos, delta;
        public GameObject current, pressed;
        public ClickNotification clickNotification = ClickNotification.Always;
    }

    public static MouseOrTouch currentTouch = new MouseOrTouch();
    public static RaycastHit lastHit;
    public static Camera currentCamera;

    public static Camera mainCamera
    {
        get
        {
            UICamera ui = FindObjectOfType(typeof(UICamera)) as UICamera;
            return ui != null ? ui.camera : null;
        }
    }

    static void Begin(GameObject go, Vector3 point)
    {
        currentCamera = mainCamera;
        Vector3 screen = currentCamera != null ? currentCamera.WorldToScreenPoint(point) : Vector3.zero;
        currentTouch = new MouseOrTouch { pos = screen, current = go, pressed = go };
        lastHit = new RaycastHit { point = point };
    }

    /// <summary>A tap on go, as a finger down and up on it: OnPress(true), OnPress(false), OnClick.</summary>
    public static void Tap(GameObject go)
    {
        // Unlike NGUI's UICamera, which finds the touched object by raycast and also sends OnHover
        // and OnSelect, a tap here goes straight to go with only OnPress and OnClick. BasedOnDelta
        // is treated as Always, because no drag distance is measured.
        Begin(go, go.transform.position);
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        if (currentTouch.clickNotification != ClickNotification.None)
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The interface object under a screen point, as the camera's ray meets the colliders of its layer.</summary>
    public static GameObject Hovered(Vector2 screen)
    {
        Camera cam = mainCamera;
        RaycastHit hit;
        if (cam == null || !Physics.Raycast(cam.ScreenPointToRay(screen), out hit, Mathf.Infinity, 1 << cam.gameObject.layer)) return null;
        lastHit = hit;
        return hit.collider.gameObject;
    }

    /// <summary>A finger pressed on go at the screen point: OnPress(true).</summary>
    public static void Press(GameObject go, Vector2 screen)
    {
        Begin(go, lastHit.point);
        currentTouch.pos = screen;
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The pressed finger moves by delta screen pixels: OnDrag.</summary>
    public static void Move(Vector2 delta)
    {
        currentTouch.pos += delta;
        currentTouch.delta = delta;
        currentTouch.pressed.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The finger lifts: OnPress(false).</summary>
    public static void Release()
    {
        currentTouch.pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>Sends functionName to target (or this object) when its trigger fires.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }

    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;

    /// <summary>
    /// There is no OnHover handler here, so the OnMouseOver and OnMouseOut triggers never fire, and
    /// no handler checks enabled; NGUI's UIButtonMessage reacts to OnHover and ignores events while
    /// the component is disabled.
    /// </summary>
    void OnPress(bool isPressed)
    {
        if ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)) Send();
    }
    void OnClick() { if (trigger == Trigger.OnClick) Send(); }
    void OnDoubleClick() { if (trigger == Trigger.OnDoubleClick) Send(); }

    void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        GameObject receiver = target != null ? target : gameObject;
        receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>Plays clipName on target when its trigger fires and tells callWhenFinished on eventReceiver at the end.</summary>
public class UIButtonPlayAnimation : MonoBehaviour
{
    public Animation target;
    public string clipName;
    public Trigger trigger = Trigger.OnClick;
    public Direction playDirection = Direction.Forward;
    public bool resetOnPlay;
    /// <summary>
    /// clearSelection is never read here, unlike NGUI, where playing clears UICamera's selected
    /// object when it is this button.
    /// </summary>
    public bool clearSelection;
    public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
    public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
    public GameObject eventReceiver;
    public string callWhenFinished;

    /// <summary>
    /// Only press, click, double click and activate events are handled; NGUI's
    /// UIButtonPlayAnimation also plays on its hover and select triggers, and it ignores events
    /// while disabled.
    /// </summary>
    void OnPress(bool isPressed)
    {
        if (trigger == Trigger.OnPress || trigger == (isPressed ? Trigger.OnPressTrue : Trigger.OnPressFalse)) Play(isPressed);
    }
    void OnClick() { if (trigger == Trigger.OnClick) Play(true); }
    void OnDoubleClick() { if (trigger == Trigger.OnDoubleClick) Play(true); }
    void OnActivate(bool isActive)
    {
        if (trigger == Trigger.OnActivate || trigger == (isActive ? Trigger.OnActivateTrue : Trigger.OnActivateFalse)) Play(isActive);
    }

    void Play(bool forward)
    {
        Animation anim = target != null ? target : GetComponentInChildren<Animation>();
        if (anim == null) return;
        Direction dir = forward ? playDirection : (Direction)(-(int)playDirection);
        ActiveAnimation aa = ActiveAnimation.Play(anim, clipName, dir, ifDisabledOnPlay, disableWhenFinished);
        if (aa == null) return;
        if (resetOnPlay) aa.Reset();
        aa.eventReceiver = eventReceiver;
        aa.callWhenFinished = callWhenFinished;
    }
}

/// <summary>Plays a clip of an Animation in real time, so it runs while the game's time is stopped.</summary>
public class ActiveAnimation : IgnoreTimeScale
{
    public GameObject eventReceiver;
    public string callWhenFinished;
    Animation mAnim;
    Direction mLastDirection = Direction.Toggle;
    Direction mDisableDirection = Direction.Toggle;
    bool mNotify;

    public bool isPlaying
    {
        get
        {
            if (mAnim == null) return false;
            foreach (AnimationState state in mAnim)
            {
                if (!mAnim.IsPlaying(state.name)) continue;
                if (mLastDirection == Direction.Forward ? state.time < state.length : state.time > 0f) return true;
            }
            return false;
        }
    }

    public void Reset()
    {
        if (mAnim == null) return;
        foreach (AnimationState state in mAnim)
        {
            if (mLastDirection == Direction.Reverse) state.time = state.length;
            else if (mLastDirection == Direction.Forward) state.time = 0f;
        }
    }

    void Update()
    {
        float delta = UpdateRealTimeDelta();
        if (delta == 0f || mAnim == null) return;
        bool playing = false;
        foreach (AnimationState state in mAnim)
        {
            if (!mAnim.IsPlaying(state.name)) continue;
            state.time += state.speed * delta;
            if (state.speed < 0f) { if (state.time > 0f) playing = true; else state.time = 0f; }
            else { if (state.time < state.length) playing = true; else state.time = state.length; }
        }
        if (playing) return;
        enabled = false;
        foreach (AnimationState state in mAnim) state.enabled = false;
        if (!mNotify) return;
        mNotify = false;
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        if (mDisableDirection != Direction.Toggle && mLastDirection == mDisableDirection)
            mAnim.gameObject.SetActiveRecursively(false);
    }

    void Play(string clipName, Direction playDirection)
    {
        if (mAnim == null) return;
        enabled = true;
        mAnim.enabled = false;
        if (playDirection == Direction.Toggle) playDirection = mLastDirection != Direction.Forward ? Direction.Forward : Direction.Reverse;
        bool noName = string.IsNullOrEmpty(clipName);
        if (noName) { if (!mAnim.isPlaying) mAnim.Play(); }
        else if (!mAnim.IsPlaying(clipName)) mAnim.Play(clipName);
        foreach (AnimationState state in mAnim)
        {
            if (!noName && state.name != clipName) continue;
            float speed = Mathf.Abs(state.speed);
            state.speed = speed * (int)playDirection;
            if (playDirection == Direction.Reverse && state.time == 0f) state.time = state.length;
            else if (playDirection == Direction.Forward && state.time == state.length) state.time = 0f;
        }
        mLastDirection = playDirection;
        mNotify = true;
    }

    public static ActiveAnimation Play(Animation anim, string clipName, Direction playDirection,
        EnableCondition enableBeforePlay, DisableCondition disableCondition)
    {
        if (!anim.gameObject.active)
        {
            if (enableBeforePlay != EnableCondition.EnableThenPlay) return null;
            anim.gameObject.SetActiveRecursively(true);
        }
        ActiveAnimation aa = anim.GetComponent<ActiveAnimation>() ?? anim.gameObject.AddComponent<ActiveAnimation>();
        aa.mAnim = anim;
        aa.mDisableDirection = (Direction)(int)disableCondition;
        aa.eventReceiver = null;
        aa.callWhenFinished = null;
        aa.Play(clipName, playDirection);
        return aa;
    }

    public static ActiveAnimation Play(Animation anim, string clipName, Direction playDirection)
    {
        return Play(anim, clipName, playDirection, EnableCondition.DoNothing, DisableCondition.DoNotDisable);
    }

    public static ActiveAnimation Play(Animation anim, Direction playDirection)
    {
        return Play(anim, null, playDirection, EnableCondition.DoNothing, DisableCondition.DoNotDisable);
    }
}

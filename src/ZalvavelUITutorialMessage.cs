/*
 * Slides a message in from its starting x to x = 0, holds it for stayTime seconds of unscaled
 * time, then slides it out to the mirrored x and deactivates it. Each tween calls OnTweenEnded,
 * which moves the state from IN to STAY or from OUT to NONE. Timing uses realTimeDelta from
 * IgnoreTimeScale, so a zero timeScale doesn't stall the message.
 */
using UnityEngine;





public class ZalvavelUITutorialMessage : IgnoreTimeScale
{
    public float               stayTime = 4f;
    private Vector3            _startingPos;
    private float              _timer;
    private enum State
    {
        NONE,
        SHOW,
        IN,
        STAY,
        OUT
    };
    private State               _state = State.NONE;
    
    // Use this for initialization
    private void Start ()
    {
        _startingPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
    }

    public void Show()
    {
        gameObject.SetActiveRecursively(true);
        // Begin is left to the next Update because an object activated here hasn't run Start yet,
        // and Begin needs _startingPos.
        _state = State.SHOW;
    }

    public void Begin()
    {
        _state = State.IN;
        _timer = stayTime;
        // The message restarts from its starting position, so a repeated show slides in again from
        // the same side.
        transform.localPosition = _startingPos;
        TweenPosition tween = TweenPosition.Begin(gameObject, 0.5f, new Vector3(0, _startingPos.y, _startingPos.z));
        tween.method = UITweener.Method.EaseOut;
        tween.eventReceiver = gameObject;
        tween.callWhenFinished = "OnTweenEnded";
    }

    public void Hide()
    {
        _state = State.OUT;
        // Slides out to the mirror of the starting x; for example, a message starting at 600
        // leaves toward -600.
        TweenPosition tween = TweenPosition.Begin(gameObject, 0.5f, new Vector3(-_startingPos.x, _startingPos.y, _startingPos.z));
        tween.method = UITweener.Method.EaseIn;
        tween.eventReceiver = gameObject;
        tween.callWhenFinished = "OnTweenEnded";
    }

    // Update is called once per frame
    private void Update ()
    {
        UpdateRealTimeDelta();
        switch (_state)
        {
            case State.SHOW:
                Begin();
                break;

            case State.STAY:
                _timer -= realTimeDelta;
                if (_timer <= 0f)
                {
                    Hide();
                }
                break;
        }
    }

    public void OnTweenEnded()
    {
        switch (_state)
        {
            case State.IN:
                // The finished tween is removed before the hold starts.
                Destroy(gameObject.GetComponent<TweenPosition>());
                _state = State.STAY;
                break;

            case State.OUT:
                _state = State.NONE;
                Destroy(gameObject.GetComponent<TweenPosition>());
                // The message stays inactive until Show activates it again.
                gameObject.SetActiveRecursively(false);
                break;
        }
    }
}

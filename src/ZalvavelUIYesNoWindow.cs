/*
 * Runs a modal dialog whose legacy Animation clips are stepped by hand with unscaled time, forward
 * when it opens and backward when it closes. Show stores the target and callback name and
 * activates the window, which then plays forward from OnEnable, or from Start on the first enable.
 * A button sets the result and plays backward; when that ends, Update deactivates the window and
 * sends the result to the target by SendMessage.
 */
using UnityEngine;

public class ZalvavelUIYesNoWindow : IgnoreTimeScale
{
    public enum Result
    {
        CLOSE,
        CANCEL,
        OK
    }

    public UILabel title;
    public UILabel message;
    public UIImageButton okButton;
    public UIImageButton cancelButton;

    GameObject _target;
    string _callbackName;

    bool _started;

    bool _playing;
    bool _avoidFirstUpdate;
    Result _result;

    void Start()
    {
        _started = true;

        PlayAnimation(1.0f);
    }

    void OnEnable()
    {
        _playing = false;

        if (_started)
            PlayAnimation(1.0f);

        _avoidFirstUpdate = true;

        _result = Result.CLOSE;
    }

    void Update()
    {
        float realTimeDelta = UpdateRealTimeDelta();

        // A zero-delta frame and the first Update after enabling are skipped, so stepping starts a
        // frame later.
        if (realTimeDelta == 0.0f || _avoidFirstUpdate)
        {
            _avoidFirstUpdate = false;
            return;
        }

        if(_playing == false)
            return;

        bool playing = false;
        float speed = 0.0f;

        foreach (AnimationState animationState in animation)
        {
            // calculate speed
            speed = animationState.speed * realTimeDelta;

            // increment or decrement time
            animationState.time += speed;

            // animation finished playing?
            if (speed < 0)
            {
                // Clips are clamped to their ends, and playing stays true while any clip is still
                // inside its range.
                if (animationState.time > 0.0f)
                    playing = true;
                else
                    animationState.time = 0.0f;
            }
            else
            {
                if (animationState.time < animationState.length)
                    playing = true;
                else
                    animationState.time = animationState.length;
            }
        }

        // fake animation cycle to apply time changes on editor
        animation.enabled = true;
        // The component is enabled only for Sample, which applies the times set here, and is
        // disabled again so it does not advance the clips by itself.
        animation.Sample();
        animation.enabled = false;
        if (playing == false)
        {
            // speed holds the last clip's step; PlayAnimation gives every clip the same sign, so
            // that step's sign tells the direction.
            if (speed < 0)
            {
                gameObject.SetActiveRecursively(false);
                // The window is already inactive when the target receives the Result.
                _target.SendMessage(_callbackName, _result);
            }
            else
                _playing = false;
        }
    }

    public void Show(GameObject target, string callbackName)
    {
        _target = target;
        _callbackName = callbackName;

        gameObject.SetActiveRecursively(true);
    }

    public void OnOkClick()
    {
        _result = Result.OK;
        PlayAnimation(-1.0f);
    }

    public void OnCancelClick()
    {
        _result = Result.CANCEL;
        PlayAnimation(-1.0f);
    }

    void PlayAnimation(float speed)
    {
        foreach (AnimationState animationState in animation)
        {
            // set animation's speed
            animationState.speed = speed;

            // if time is to be decremented, then put the time to the ending
            if (speed < 0)
                animationState.time = animationState.length;
            else
                animationState.time = 0.0f;
        }

        // fake animation cycle to apply time changes on editor
        animation.enabled = false;
        // Play followed by Sample shows the start pose at once, and setting _playing hands the
        // stepping to Update.
        animation.Play();
        animation.enabled = true;
        animation.Sample();
        animation.enabled = false;

        _playing = true;
    }

    public void OnCloseClick()
    {
        _result = Result.CLOSE;
        PlayAnimation(-1.0f);
    }
}

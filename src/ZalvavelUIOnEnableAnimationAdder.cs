/*
 * Rebuilds the UIButtonPlayAnimation components on target from animationsToBroadcast each time
 * this object is enabled. OnEnable and OnDisable only clear _added. The next Update destroys every
 * UIButtonPlayAnimation already on target, then adds one per array entry and copies each setting
 * field by field.
 */
using UnityEngine;

public class ZalvavelUIOnEnableAnimationAdder : MonoBehaviour
{
    public ButtonAnimatorSelectorStruct[] animationsToBroadcast;

    public GameObject target;

    private bool _added = false;
	// Use this for initialization
	void OnEnable () 
    {
        _added = false;
	}

    void OnDisable()
    {
        _added = false;
    }
	
	// Update is called once per frame
	void Update ()
	{
	    // The rebuild runs once per enable, in the first Update after it; _added then blocks
	    // further rebuilds until the object is disabled and enabled again.
	    if (!_added)
	    {
            // destroy extra buttons
	        UIButtonPlayAnimation[] buttons = target.GetComponents<UIButtonPlayAnimation>();
	        for (int i = 0, imax = buttons.Length; i < imax; i++)
	        {
	            // Removing the existing components first keeps repeated enables from stacking
	            // duplicate animations.
	            Destroy(buttons[i]);
	        }
            // add new buttons
            for (int i = 0, imax = animationsToBroadcast.Length; i < imax; i++)
            {
                UIButtonPlayAnimation button = target.AddComponent<UIButtonPlayAnimation>();
                button.target = animationsToBroadcast[i].target;
                button.clipName = animationsToBroadcast[i].clipName;
                button.trigger = animationsToBroadcast[i].trigger;
                button.playDirection = animationsToBroadcast[i].playDirection;
                button.resetOnPlay = animationsToBroadcast[i].resetOnPlay;
                button.clearSelection = animationsToBroadcast[i].clearSelection;
                button.ifDisabledOnPlay = animationsToBroadcast[i].ifDisabledOnPlay;
                button.disableWhenFinished = animationsToBroadcast[i].disableWhenFinished;
                button.eventReceiver = animationsToBroadcast[i].eventReceiver;
                button.callWhenFinished = animationsToBroadcast[i].callWhenFinished;
                
            }
	        _added = true;
	    }
	}
}

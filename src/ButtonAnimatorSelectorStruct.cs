/*
 * Serializable settings for playing one button animation: which Animation and clip, what triggers
 * it, the direction and enable/disable conditions, and which object and method to call when it
 * finishes.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ButtonAnimatorSelectorStruct{
	public UnityEngine.Animation target;
	public string clipName;
	public AnimationOrTween.Trigger trigger;
	public AnimationOrTween.Direction playDirection = AnimationOrTween.Direction.Forward;
	public bool resetOnPlay;
	public bool clearSelection;
	public AnimationOrTween.EnableCondition ifDisabledOnPlay;
	public AnimationOrTween.DisableCondition disableWhenFinished;
	public GameObject eventReceiver;
	public string callWhenFinished;
	
	/// <summary>
	/// A field-by-field copy; target and eventReceiver still point to the same objects, so a copy
	/// drives the same Animation.
	/// </summary>
	public ButtonAnimatorSelectorStruct (ButtonAnimatorSelectorStruct orig) {
		target = orig.target;
		clipName = orig.clipName;
		trigger = orig.trigger;
		playDirection = orig.playDirection;
		resetOnPlay = orig.resetOnPlay;
		clearSelection = orig.clearSelection;
		ifDisabledOnPlay = orig.ifDisabledOnPlay;
		disableWhenFinished = orig.disableWhenFinished;
		eventReceiver = orig.eventReceiver;
		callWhenFinished = orig.callWhenFinished;
	}
}

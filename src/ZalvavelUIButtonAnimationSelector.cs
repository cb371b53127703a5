/*
 * Copies every field of an animation description onto buttonPlayAnimation. One button can then be
 * reconfigured at runtime to play a different clip on a different target, with its own trigger,
 * direction and finish callback.
 */
using UnityEngine;

public class ZalvavelUIButtonAnimationSelector : MonoBehaviour
{
	public UIButtonPlayAnimation buttonPlayAnimation;

	public void SetAnimationToPlay(ButtonAnimatorSelectorStruct animationData)
	{
		buttonPlayAnimation.target = animationData.target;
		buttonPlayAnimation.clipName = animationData.clipName;
		buttonPlayAnimation.trigger = animationData.trigger;
		buttonPlayAnimation.playDirection = animationData.playDirection;
		buttonPlayAnimation.resetOnPlay = animationData.resetOnPlay;
		buttonPlayAnimation.clearSelection = animationData.clearSelection;
		buttonPlayAnimation.ifDisabledOnPlay = animationData.ifDisabledOnPlay;
		buttonPlayAnimation.disableWhenFinished = animationData.disableWhenFinished;
		buttonPlayAnimation.eventReceiver = animationData.eventReceiver;
		buttonPlayAnimation.callWhenFinished = animationData.callWhenFinished;

	}
}

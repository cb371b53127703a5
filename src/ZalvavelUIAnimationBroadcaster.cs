/*
 * On click, copies this button's animation settings into animationAdder as a fresh array,
 * replacing whatever it held.
 */
using UnityEngine;

public class ZalvavelUIAnimationBroadcaster : MonoBehaviour
{
	public ButtonAnimatorSelectorStruct[] animationToBroadcast;

	public ZalvavelUIOnEnableAnimationAdder animationAdder;

	void OnClick()
	{
		animationAdder.animationsToBroadcast = new ButtonAnimatorSelectorStruct[animationToBroadcast.Length];

		for(int a=0,b=animationToBroadcast.Length;a<b;a++)
		{
			animationAdder.animationsToBroadcast[a] = animationToBroadcast[a];
		}
	}
}

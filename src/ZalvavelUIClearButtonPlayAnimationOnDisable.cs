/*
 * Removes every UIButtonPlayAnimation component from this object whenever it is disabled.
 */
using UnityEngine;

public class ZalvavelUIClearButtonPlayAnimationOnDisable : MonoBehaviour
{
	void OnDisable()
	{
		UIButtonPlayAnimation[] uia = GetComponents<UIButtonPlayAnimation>();
		for(int a=0,b=uia.Length;a<b;a++)
		{
			Destroy(uia[a]);
		}
	}
}

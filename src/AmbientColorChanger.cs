/*
 * Passes its colour to the game director as the new ambient target when called.
 */
using UnityEngine;

public class AmbientColorChanger : MonoBehaviour
{
	public Color ambientTargetColor;
	
	public void CollidedWithDink()
	{
		GameDirector.instance.targetAmbientColor = ambientTargetColor;
	}
}

/*
 * Adds increment to value and returns target whenever the sum passes it; for example, Lerp(9, 10,
 * 2) gives 10.
 */
using UnityEngine;

public static class NumberLerper
{
	public static float Lerp (float value, float target, float increment)
	{
		float toReturn = value + increment;
		return (toReturn > target)? target : toReturn;
	}
}

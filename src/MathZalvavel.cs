/*
 * Compares floats with a tolerance: true when the absolute difference is strictly below the
 * threshold, which defaults to 0.00001.
 */
using UnityEngine;

public static class MathZalvavel
{
	public static bool RoughlyEqual (float a, float b, float treshold = 0.00001f)
	{
		return Mathf.Abs (a - b) < treshold;
	}
}

/*
 * Internal enums classifying obstacles by kind and by width; only the width values are numbered
 * explicitly.
 */
using UnityEngine;

internal enum ObstacleType {
	LOW, HIGH, BURNABLE
}

internal enum ObstacleWidth
{
	FULL = 0,
	NARROW = 1,
	MEDIUM = 2
}

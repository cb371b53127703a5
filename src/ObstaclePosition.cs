/*
 * Lane an obstacle occupies: left, right or middle.
 */
using UnityEngine;

internal enum ObstaclePosition
{
	LEFT, RIGHT, MIDDLE
}

/*
 * Serializable set of segment and obstacle prefabs for one environment, filled in through the
 * Inspector. The obstacle arrays are split by width (narrow, medium left, medium right, full) and
 * by kind (low, high, burnable).
 */
using UnityEngine;

[System.Serializable]
public class Environment {

	public SegmentGroup[] groups;
	
	public GameObject fromBaseEnvironmentSegment;
	public GameObject toBaseEnvironmentSegment;
	
	public GameObject[] lowNarrowObstacles;
	public GameObject[] highNarrowObstacles;
	public GameObject[] burnableNarrowObstacles;

	public GameObject[] lowMediumLeftObstacles;
	public GameObject[] highMediumLeftObstacles;
	public GameObject[] burnableMediumLeftObstacles;

	public GameObject[] lowMediumRightObstacles;
	public GameObject[] highMediumRightObstacles;
	public GameObject[] burnableMediumRightObstacles;

	public GameObject[] lowFullObstacles;
	public GameObject[] highFullObstacles;
	public GameObject[] burnableFullObstacles;
	
	public GameObject[] obstacleToSpawn;
	public int[] powerupsProbability;
	
	/// <summary>
	/// Both weights default to 40.
	/// </summary>
	public int probability_obstacleType_Low 	= 40;
	public int probability_obstacleType_High 	= 40;
}

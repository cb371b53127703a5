/*
 * Serializable pairing of a prefab with an allocation count, set in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class PoolElement {
	public GameObject prefab;
	public int allocCount;
}

/*
 * Serializable holder for segment prefabs and their from and to base segments.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SegmentGroup {
	
	public GameObject[] segments;
	
	public GameObject fromBaseSegment;
	
	public GameObject toBaseSegment;
	
	public SegmentGroup ()
	{
	}
	
	void Start () {
	}
	
	void Update () {
	}
}

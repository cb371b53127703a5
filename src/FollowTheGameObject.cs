/*
 * Keeps the object at the offset from its target measured at Start, reapplied each physics step
 * without following rotation.
 */
using UnityEngine;

public class FollowTheGameObject : MonoBehaviour {
	public GameObject goToFollow;
	private Vector3 _offset;
	private Transform _transformToFollow;
	
	// Use this for initialization
	void Start () {
		
		_transformToFollow = goToFollow.transform;
		_offset = transform.position - _transformToFollow.position;
	}
	
	void FixedUpdate()
	{
		transform.position = _transformToFollow.position + _offset;
	}
}

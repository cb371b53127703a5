/*
 * Keeps a shadow under a target's x and z at height 0.01, scaled 1.2 minus target height over
 * scaleFactor; height 1, factor 2 gives 0.7.
 */
using UnityEngine;

public class ShadowDecal : MonoBehaviour 
{
	public GameObject 	goToFollow;
	public float		scaleFactor = 2f;
	
	Vector3 _pos;
	float 	_scale;
	
    // Use this for initialization
    void Start() 
	{
		_pos = Vector3.zero;
		_pos.y = 0.01f;
    }
    
	void LateUpdate()
	{
		_pos.x = goToFollow.transform.position.x;
		_pos.z = goToFollow.transform.position.z;
		transform.position = _pos;
		_scale = 1.2f-(goToFollow.transform.position.y/scaleFactor);
		transform.localScale = (Vector3.one * _scale) ;
	}
}

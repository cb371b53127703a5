/*
 * Moves the object along world +z at a constant speed.
 */
using UnityEngine;

public class FixedSpeedMovement : MonoBehaviour
{
	public float speed = 3;
	
	void Update()
	{
		transform.position += Vector3.forward * speed * Time.deltaTime;
	}
}

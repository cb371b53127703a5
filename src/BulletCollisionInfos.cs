/*
 * Value-type pair holding the collider that was hit and the collision point.
 */
using UnityEngine;

public struct BulletCollisionInfos {
	
	public Collider collider;
	public Vector3 collisionPoint;
	
}

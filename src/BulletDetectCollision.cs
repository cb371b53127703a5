/*
 * Catches hits that a fast rigidbody would pass through between physics steps. Each FixedUpdate,
 * if the move exceeds the collider's smallest half-size, it raycasts from the last position to the
 * current one. On a hit it sends the named message with the hit collider and a pulled-back contact
 * point.
 */
using UnityEngine;

public class BulletDetectCollision : MonoBehaviour
{
	public LayerMask layerMask;
	public string messageToSendWhenCollisionDetected;
	public float skinWidth = 0.1f;
    public Vector3 offset = Vector3.zero;
	 
	private float minimumExtent;
    private float partialExtent;
    private float sqrMinimumExtent;
    private Vector3 previousPosition;
    private Rigidbody myRigidbody;
	 
	void Start()
    {
        myRigidbody = rigidbody;
        previousPosition = myRigidbody.position + offset;
		
        minimumExtent = Mathf.Min(Mathf.Min(collider.bounds.extents.x, collider.bounds.extents.y), collider.bounds.extents.z);
        partialExtent = minimumExtent * (1.0f - skinWidth);
        sqrMinimumExtent = minimumExtent * minimumExtent;
    }
	 
    void FixedUpdate()
    {
        Vector3 distanceVector = myRigidbody.position + offset - previousPosition;
        float sqrDistance = distanceVector.sqrMagnitude;
        // Only moves longer than the smallest extent can skip past a collider, so shorter steps
        // skip the raycast.
        if (sqrDistance > sqrMinimumExtent)
        {
            float distance = Mathf.Sqrt(sqrDistance);
            RaycastHit fastHit;
            if (Physics.Raycast(previousPosition, distanceVector, out fastHit, distance, layerMask.value))
            {
                BulletCollisionInfos bulletCollisionInfos;
                bulletCollisionInfos.collider = fastHit.collider;
                // Moves the point back along the travel direction by most of the extent; with
                // skinWidth 0.1 and extent 0.5 it moves back 0.45.
                bulletCollisionInfos.collisionPoint = fastHit.point - (distanceVector / distance * partialExtent);
				
                SendMessage(messageToSendWhenCollisionDetected,
                    bulletCollisionInfos,
                    SendMessageOptions.DontRequireReceiver);
            }
        }
		 
        previousPosition = myRigidbody.position + offset;
    }
}

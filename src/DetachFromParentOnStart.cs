using UnityEngine;

public class DetachFromParentOnStart : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Moves the object to the scene root, so it stops following its former parent's transform.
		transform.parent = null;
	}
}

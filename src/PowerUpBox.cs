/*
 * A spinning pickup that, when collected, records its power-up type as equipped in GameData and
 * despawns itself to the pool.
 */
using UnityEngine;

public class PowerUpBox : MonoBehaviour 
{
	public PowerUpType powerUpType;
	public Transform meshTransform;
	public float rotationSpeed = 20f;
	
	public void Collected()
	{
		GameData.instance.equippedPowerUpType = powerUpType;
		GameObjectPool.DeSpawnObject(this.gameObject);
	}
	    
	void Update() 
	{
		meshTransform.Rotate( Vector3.up, rotationSpeed * Time.deltaTime, Space.World );
	}
}

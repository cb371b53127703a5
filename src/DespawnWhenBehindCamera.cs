/*
 * Returns the object to the pool once its z falls below the game camera's. The camera is fetched
 * when the pool spawns the object.
 */
using UnityEngine;

public class DespawnWhenBehindCamera : MonoBehaviour {

	private Camera _gameCamera;
	private WorldDirector _director;
	
	public DespawnWhenBehindCamera(){
	}
	
	void OnSpawn(){
		
		_gameCamera = WorldDirector.instance.gameCamera;
	}
	
	// Update is called once per frame
	void Update () {
	
		if((transform.position.z < _gameCamera.transform.position.z)){
			
			GameObjectPool.DeSpawnObject(gameObject);
		}
	}
	
}

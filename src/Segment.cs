/*
 * Pooled track piece that, once behind the game camera on z, despawns itself and asks the director
 * to spawn another segment.
 */
using UnityEngine;

public class Segment : MonoBehaviour
{
	Camera 				_gameCamera;
	WorldDirector 		_director;
	
	void OnSpawn()
	{
		_director = WorldDirector.instance;
		_gameCamera = _director.gameCamera;
	}

	// Update is called once per frame
	void Update ()
	{
		if (transform.position.z < _gameCamera.transform.position.z )
		{
			GameObjectPool.DeSpawnObject(this.gameObject);
			_director.SpawnSegment();
		}
	}
}

/*
 * Destroys the object once its z is less than the game camera's; the camera is taken from the
 * world director at Start.
 */
using UnityEngine;

public class DestroyWhenBehindCamera : MonoBehaviour {

	private Camera _gameCamera;
	private WorldDirector _director;
	
	public DestroyWhenBehindCamera(){
	}
	
	void Start(){
		
		_gameCamera = WorldDirector.instance.gameCamera;
	}
	
	// Update is called once per frame
	void Update () {
	
		if((transform.position.z < _gameCamera.transform.position.z)){
			
			Destroy(gameObject);
		}
	}
	
}

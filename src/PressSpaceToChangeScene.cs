using UnityEngine;

public class PressSpaceToChangeScene : MonoBehaviour
{
	public string levelToLoad;

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Space))
		{
			// The scene is loaded by the name set in the inspector.
			Application.LoadLevel (levelToLoad);
		}
	}
}

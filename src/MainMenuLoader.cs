/*
 * Loads the menu scene additively on the first Start in a run. Any later loader object destroys
 * itself.
 */
using UnityEngine;

public class MainMenuLoader: MonoBehaviour
{
	private static bool _loaded = false;
	private void Start()
	{
		if (!_loaded)
		{
			_loaded = true;
			Application.LoadLevelAdditive("menuScene");
		}
		else
		{
			Destroy(this.gameObject);
		}
	}
}

/*
 * The play button starts a coroutine that unloads the GUI atlases, then loads the configured level
 * asynchronously, yielding each frame until the load completes.
 */
using UnityEngine;
using System.Collections;

public class MainMenuUIManager: MonoBehaviour
{
	public GUIAtlasManager atlasManager;
	public string levelName;
	public void OnPlayButtonClick()
	{
		StartCoroutine(LoadLevel());
	}

	IEnumerator LoadLevel()
	{
		atlasManager.UnloadAtlases();
		AsyncOperation asyncLoad = Application.LoadLevelAsync(levelName);
		// attendi che il caricamento asincorno sia finito
		while (!asyncLoad.isDone)
		{
			yield return 0;
		}
	}
}

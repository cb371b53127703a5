/*
 * Draws two debug buttons with immediate-mode GUI. One clears all GameData, re-dresses the
 * main-menu character if that object exists, and locks all achievements; the other adds 1000 gems.
 */
using UnityEngine;

public class DebugResetButton : MonoBehaviour
{
	void OnGUI ()
	{
		if (GUI.Button (new Rect (5, 5, 140, 50), "RESET"))
		{
			GameData.instance.ClearAll ();
			GameObject go = GameObject.Find ("MainMenuDinkDresser");
			if (go != null)
			{
				go.GetComponent<OutfitDresser>().RefreshDress();
			}
			SocialManager.instance.LockAllAchievement();
		}

		if (GUI.Button (new Rect (150, 5, 140, 50), "1K GEMS"))
		{
			GameData.instance.gems += 1000;
		}
	}
}

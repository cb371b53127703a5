/*
 * Freezes game time while the pause screen is enabled and restores the game director's time scale
 * on resume. Giving up asks for confirmation. On OK, if a level name is set, it resets time to
 * normal speed, chooses the main menu as the initial menu and loads that level.
 */
using UnityEngine;

public class PauseUIManager: MonoBehaviour
{
	public ZalvavelUIYesNoWindow pupupWindow;
	public string levelName;
	public string mainMenuAnimationName;
	
	void OnEnable()
	{
		Time.timeScale = 0.0f;
	}	
	
	public void OnResume(GameObject sender)
	{
		Time.timeScale = GameDirector.instance.gameTimeScale;
	}
	
	public void OnGiveUp()
	{
		pupupWindow.Show(this.gameObject, "OnGiveUpWindowClose");
		pupupWindow.title.text = Localization.instance.Get("GiveUpPopupTitle");	
		pupupWindow.message.text = Localization.instance.Get("GiveUpPopupMessage");
	}
	
	private void OnGiveUpWindowClose(ZalvavelUIYesNoWindow.Result result)
	{
		switch(result)
		{
			case ZalvavelUIYesNoWindow.Result.OK:
				if (!string.IsNullOrEmpty(levelName))
				{
					Time.timeScale = 1.0f;
					GameData.instance.initialMenu = GameData.InitialMenu.MAIN;
					Application.LoadLevel(levelName);
				}
				break;
			default:
				break;
		}
	}
}

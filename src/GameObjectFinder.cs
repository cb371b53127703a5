/*
 * Component holding inspector-assigned references to the game-over panel, fire and power-up
 * buttons, tutorial and HUD panels, and the countdown, collected in one place.
 */
using UnityEngine;

public class GameObjectFinder : MonoBehaviour
{
	public GameObject gameOverPanel;
	public GameObject[] fireButtons;
	public GameObject[] powerupButtons;

	public UIPanel tutorialPanel;
	public UIPanel ingameBottomLeftPanel;
	
	public ZalvavelUITutorialMessage tutorialMessage;
	public InGameHudUIManager hudManager;

	public GameObject countdown;
}

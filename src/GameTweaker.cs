/*
 * Debug tuning window opened by a bottom-right toggle, with GameDirector god mode on while it is
 * open. The speed, environment-length and obstacle sliders edit local copies that start from this
 * component's inspector values, and these are pushed to the controller and WorldDirector only on
 * GUI passes where some control changed. The spawn probability sliders instead read and write
 * WorldDirector fields directly on every pass.
 */
using UnityEngine;

public class GameTweaker : MonoBehaviour
{
	public DinkPlayerController controller;
	public WorldDirector worldDirector;

	/// <summary>
	/// Evaluated when the component is created, so it uses the screen size at that moment; on a
	/// 1280x720 screen this gives 10,10,1260,620.
	/// </summary>
	private Rect _windowRect = new Rect(10f, 10f, Screen.width - 20, Screen.height - 100);
	private bool _toggled;

	public float startSpeed = 25;
	public float startSpeed_minValue = 1;
	public float startSpeed_maxValue = 400;

	public float maxSpeed = 200;
	public float maxSpeed_minValue = 1;
	public float maxSpeed_maxValue = 400;

	public float speedChangePerSecond = .1f;
	public float speedChangePerSecond_minValue = 0;
	public float speedChangePerSecond_maxValue = 3;

	public float environmentSetLenghtMin = 500;
	public float environmentSetLenghtMax = 500;
	public float environmentSetLenght_minValue = 100;
	public float environmentSetLenght_maxValue = 10000;

	public int obstaclePerSegment = 1;
	public int obstaclePerSegment_minValue = 1;
	public int obstaclePerSegment_maxValue = 10;

	private int _currentY;
	
	void OnGUI()
	{
		// godMode is rewritten on every OnGUI call: true while toggled and false otherwise. Any
		// other setting of it is therefore overridden while this script runs.
		_toggled = GUI.Toggle(new Rect(Screen.width - 80, Screen.height - 45, 100, 30), _toggled, "Tweaks");
		if (_toggled)
		{
			GameDirector.instance.godMode = true;
			// GUI.Window returns the rect after any drag, and storing it keeps the window where
			// the user left it.
			_windowRect = GUI.Window(0, _windowRect, TweakWindowFunction, "Gameplay value changer");
		}
		else
			GameDirector.instance.godMode = false;
	}
	
	void TweakWindowFunction (int windowID)
	{
		// Reset because OnGUI, and this window function with it, runs several times per frame.
		// Each row puts a label at +20 and a slider at +40, then advances, usually by 45.
		_currentY = 0;

		GUI.Label (new Rect (5, _currentY+20, _windowRect.width-10, 30), "start Speed [ "+startSpeed+" ]   This will change the current speed, too");
		// Rounded to whole numbers; the speed-change slider below is left unrounded over its 0 to
		// 3 range.
		startSpeed = Mathf.Round (GUI.HorizontalSlider(new Rect (5, _currentY+40, _windowRect.width-10, 30),
		                                         startSpeed, startSpeed_minValue, startSpeed_maxValue));
		_currentY += 45;

		GUI.Label (new Rect (5, _currentY+20, _windowRect.width-10, 30), "Max Speed [ "+maxSpeed+" ]");
		maxSpeed = Mathf.Round (GUI.HorizontalSlider(new Rect (5, _currentY+40, _windowRect.width-10, 30),
		                                         maxSpeed, maxSpeed_minValue, maxSpeed_maxValue));
		_currentY += 45;

		GUI.Label (new Rect (5, _currentY+20, _windowRect.width-10, 30), "Speed Change (per Second) [ "+speedChangePerSecond+" ]");
		speedChangePerSecond = GUI.HorizontalSlider(new Rect (5, _currentY+40, _windowRect.width-10, 30),
		                                            speedChangePerSecond, speedChangePerSecond_minValue, speedChangePerSecond_maxValue);
		_currentY += 60;

		GUI.Label (new Rect (5, _currentY+20, _windowRect.width-10, 30), "environmentSetLenght Min [ "+environmentSetLenghtMin+" ]  After this distance there will be environment change");
		environmentSetLenghtMin = Mathf.Round (GUI.HorizontalSlider(new Rect (5, _currentY+40, _windowRect.width-10, 30),
		                                                            environmentSetLenghtMin, environmentSetLenght_minValue, environmentSetLenght_maxValue));
		_currentY += 45;

		GUI.Label (new Rect (5, _currentY+20, _windowRect.width-10, 30), "environmentSetLenght Max [ "+environmentSetLenghtMax+" ]");
		environmentSetLenghtMax = Mathf.Round (GUI.HorizontalSlider(new Rect (5, _currentY+40, _windowRect.width-10, 30),
		                                                            environmentSetLenghtMax, environmentSetLenght_minValue, environmentSetLenght_maxValue));
		_currentY += 45;

		GUI.Label (new Rect (5, _currentY+20, _windowRect.width-10, 30), "obstacle per segment [ "+obstaclePerSegment+" ] How many obstacle are spawn in 80 mt");
		obstaclePerSegment = Mathf.RoundToInt (GUI.HorizontalSlider(new Rect (5, _currentY+40, _windowRect.width-10, 30),
		                                                            obstaclePerSegment, obstaclePerSegment_minValue, obstaclePerSegment_maxValue));
		
		// Only 20 here because ProbabilitySliderControl adds 45 before drawing, which puts the
		// first probability row 65 below the obstacle row.
		_currentY += 20;
		worldDirector.terrainType_Open_Probability = ProbabilitySliderControl("terrainType_Open_Probability", worldDirector.terrainType_Open_Probability);
		worldDirector.collectableOnOpen_Probability = ProbabilitySliderControl("collectableOnOpen_Probability", worldDirector.collectableOnOpen_Probability);
		worldDirector.powerUpOnOpen_Probability = ProbabilitySliderControl("powerUpOnOpen_Probability", worldDirector.powerUpOnOpen_Probability);
		worldDirector.collectableOnObstacle_Probability = ProbabilitySliderControl("collectableOnObstacle_Probability", worldDirector.collectableOnObstacle_Probability);
		worldDirector.powerUpOnObstacle_Probability = ProbabilitySliderControl("powerUpOnObstacle_Probability", worldDirector.powerUpOnObstacle_Probability);

		if (GUI.changed)
		{
			//controller
			if (startSpeed != controller.startSpeed){
				// Runs only when the slider differs from the controller's value, so moving another
				// slider does not reset the running speed through effectiveSpeed.
				controller.startSpeed = startSpeed;
				controller.effectiveSpeed = startSpeed; // this will change the speed 
			}
			controller.maxSpeed = maxSpeed;
			controller.speedIncrease = speedChangePerSecond;
			
			//worldDirector
			worldDirector.minEnvironmentMeters = environmentSetLenghtMin;
			worldDirector.maxEnvironmentMeters = environmentSetLenghtMax;
			
			worldDirector.obstaclesPerSegment = obstaclePerSegment;
			// Called on every change pass, even when another slider moved and the obstacle count
			// is unchanged.
			worldDirector.ObstaclePerSegmentChanged();
		}
	}
	
	/// <summary>
	/// Advances the row before drawing, shows the current value in the label and returns the 0 to
	/// 100 slider position rounded to an int; for example, a drag to 52.6 returns 53.
	/// </summary>
	private int ProbabilitySliderControl(string label, int currentValue)
	{
		_currentY += 45;
		GUI.Label (new Rect (5, _currentY+20, _windowRect.width-10, 30), label+" [ "+currentValue+" ]");
		return Mathf.RoundToInt (GUI.HorizontalSlider(new Rect (5, _currentY+40, _windowRect.width-10, 30),
		                                              currentValue, 0, 100));
	}
}

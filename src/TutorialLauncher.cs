using UnityEngine;


public class TutorialLauncher : MonoBehaviour 
{
	public string 	tutorialStringID;
	public bool		skipTutorialAfterThisOne; 	// flags off the tutorials so they won't play anymore
	
	// some interfaces don't have movement, so we need to toggle time scale off
	public bool		slowDown = true;
	
	/// <summary>
	/// Plays the tutorial and, after the last one, makes sure the skip flag is stored in PlayerPrefs.
	/// </summary>
	public void CollidedWithDink()
	{	
		// play tutorial, force enable if from a level
		GameDirector.instance.PlayTutorial( tutorialStringID, slowDown );
		
		// flag to not pop another tutorial again
		if (skipTutorialAfterThisOne)
		{
			GameData.instance.skipTutorial = true;
			PlayerPrefs.DeleteKey("skipTutorial");			
			PlayerPrefs.SetInt("skipTutorial", 1 );			
		}
		
		// this should never ever happen, but I feel safe forcing it
		if ( skipTutorialAfterThisOne && (!PlayerPrefs.HasKey("skipTutorial") || PlayerPrefs.GetInt("skipTutorial") != 1) )
		{
			GameData.instance.skipTutorial = true;
			PlayerPrefs.SetInt("skipTutorial", 1 );
			PlayerPrefs.Save();
		}
	}
}

using UnityEngine;

/// <summary>
/// Tutorial animations.cs
/// this freaking class had to use a very ugly non platform independent method of getting smooth animations on iOS 6
/// if you find a 'cleaner' way or have suggestions, we'll be more than happy to improve it
/// </summary>
public class TutorialAnimations : MonoBehaviour 
{
    public Animation 		swipeLeftRightTutorial;
    public Animation 		swipeUpTutorial;				 
    public Animation 		swipeDownTutorial;				 
    public Animation 		pressFireTutorialLeft;	
    public Animation 		pressFireTutorialRight;	
    
	Animation 				_currentAnimation;
	AnimationState 			_currentAnimationState;
	
	public float 			animationTimer = 1f;								// sets overall time to animate
	float 					_animationTimer;
	
	float 					_lastFrameTime;
	float 					delta = 0f;
	
	public Transform 		leftFireButton;
	public Transform 		rightFireButton;	// set fire button positions so animation can overlay onto real touch map
	
	void Start()
	{
		_lastFrameTime = Time.realtimeSinceStartup;
	}

    public void PlayAnimation( string tutorialID ) 
	{
		// Any unknown id clears the current animation and shows nothing; one still showing is put away.
		if (_currentAnimation)
			_currentAnimation.transform.parent.gameObject.SetActiveRecursively( false );
		switch(tutorialID)
		{
			case "tutorial_02": 
							_currentAnimation = swipeLeftRightTutorial;
							break;
			case "tutorial_03": 
							_currentAnimation = swipeUpTutorial;
							break;
			case "tutorial_04": 
							_currentAnimation = swipeDownTutorial;
							break;
			case "tutorial_05": 
							// handle swapping left/right playback
							if (GameData.instance.mirrorInterface)
							{
								_currentAnimation = pressFireTutorialLeft;
								_currentAnimation.transform.parent.position = leftFireButton.position;
							}
							else
							{
								_currentAnimation = pressFireTutorialRight;
								_currentAnimation.transform.parent.position = rightFireButton.position;
							}
							break;
			default:
							_currentAnimation = null;
							break;
		}
		
		// inefficient but I can spot check animations during testing
		if (_currentAnimation)
		{
			// we're going to manually play the clip to get around iOS limitations
			// our animated character group parent holders are set inactive so we need to turn them on
			_currentAnimation.transform.parent.gameObject.SetActiveRecursively( true );
			
			// Playing and sampling while enabled only for an instant puts the first frame in
			// place; turning it off again stops Unity from advancing the clip.
			_currentAnimation.enabled = false;			// disable animation component so we can set it in update
			_currentAnimation.Play();
			_currentAnimation.enabled = true;
			_currentAnimation.Sample();	
			_currentAnimation.enabled = false;
			// Each tutorial clip must be named "Take 001" or the state lookup comes back null.
			_currentAnimationState = _currentAnimation["Take 001"];
			_currentAnimationState.time = 0f;
			_currentAnimationState.speed = 0f;
      		_currentAnimationState.normalizedTime = 0f;
			_animationTimer = animationTimer;
			_lastFrameTime = Time.realtimeSinceStartup;
			delta = 0f;
		}
    }
	
	public void Update()
	{	
		// ok, let's stop it, then animate it on its own time, 
		// speed  doesn't matter, all that matters is the time
		delta = ( Time.realtimeSinceStartup - _lastFrameTime );
		_lastFrameTime = Time.realtimeSinceStartup;
		
		if (_currentAnimation && _animationTimer > 0 )
		{
			_animationTimer -= delta;
			
			// out of time, sleep the parent for performance reasons
			if (_animationTimer < 0)
			{
				_currentAnimation.transform.parent.gameObject.SetActiveRecursively( false );
				_currentAnimation = null;
			}
			else if (_animationTimer < ( animationTimer - 0.1f))
			{		
				_currentAnimationState.time += delta;
				_currentAnimation.enabled = true;
				_currentAnimation.Sample();
				_currentAnimation.enabled = false;			
			}
		}
	}
}

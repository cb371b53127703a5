/*
 * Starts one randomly chosen legacy animation at a random point in its clip and at a random speed.
 * Unless dontChangeAnimation is set, it then counts a random 5 to 10 second interval down each
 * frame and cross-fades over 0.3 seconds to another random pick when the interval runs out.
 */
using UnityEngine;

public class AnimationOffsetStart : MonoBehaviour
{
	public string[] animationNames;
	public bool dontChangeAnimation;

	public float minChangeAnimationTime = 5f;
	public float maxChangeAnimationTime = 10f;
	private float _timer;
	public float minAnimSpeed = 0.7f;
	public float maxAnimSpeed = 1.3f;

	// Use this for initialization
	void Start ()
	{
		_timer = Random.Range (minChangeAnimationTime, maxChangeAnimationTime);
		animation.Stop ();
		AnimationState anim = animation.PlayQueued (
			animationNames [Random.Range (0, animationNames.Length)], 
			QueueMode.PlayNow);
		
		// Jumping to a random time within the clip's length makes identical objects begin on
		// different frames rather than in step.
		anim.time = Random.Range (0f, anim.length);
		anim.speed = Random.Range (minAnimSpeed, maxAnimSpeed);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (dontChangeAnimation)
			return;

		_timer -= Time.deltaTime;

		if (_timer <= 0f)
		{
			AnimationState anim = animation.CrossFadeQueued (
				animationNames [Random.Range (0, animationNames.Length)], 
				0.3f, 
				QueueMode.PlayNow);
			anim.speed = Random.Range (minAnimSpeed, maxAnimSpeed);

			_timer = Random.Range (minChangeAnimationTime, maxChangeAnimationTime);
		}
	}
}

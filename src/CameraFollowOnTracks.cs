/*
 * Keeps the camera behind the runner along z and eases it sideways toward the x of the runner's
 * current track; y stays at the starting height. For the first startTime seconds the z offset
 * grows from zero to the starting offset. Shake sets up a sine yaw wobble that ShakeUpdate
 * applies, and SmoothStopShaking lets it fade out.
 */
using UnityEngine;

public class CameraFollowOnTracks : MonoBehaviour {

	public DinkPlayerController dink;
	public float lateralLerpSpeed = 0.2f;
	public float[] tracksCoordinates;

	public float startTime = 5.0f;
	
	private Vector3 _startingOffset;
	private Vector3 _tempVec;
	
	private Quaternion _startingRotation;
	
	private bool _shaking;
	private float _shakingDuration;
	private float _shakingValue;
	private float _shakingIntensity;
	private float _shakingFrequency;
	
	public float _startTimer;
	
	void Start()
	{
		_tempVec = Vector3.zero;
		_startingOffset = transform.position - dink.transform.position;
		_tempVec.x = 0;
		_tempVec.y = transform.position.y;
		
		_shaking = false;
		
		_startingRotation = transform.localRotation;
		
		_startTimer = 0;
	}
	
	void LateUpdate()
	{
		if(_startTimer < startTime)
		{
			_startTimer+=Time.deltaTime;
			// E.g. with a z offset of -10 and startTime 5, the camera sits 5 units behind after
			// 2.5 s.
			_tempVec.z = dink.transform.position.z+ Mathf.Lerp(0,_startingOffset.z,_startTimer/startTime);
			_tempVec.x =  Mathf.Lerp(_tempVec.x,tracksCoordinates[dink.currentTrack],lateralLerpSpeed*Time.deltaTime);
			transform.position = _tempVec;
		}else
		{
			_tempVec.z = dink.transform.position.z + _startingOffset.z;
			_tempVec.x = Mathf.Lerp(_tempVec.x,tracksCoordinates[dink.currentTrack],lateralLerpSpeed*Time.deltaTime);
			transform.position = _tempVec;
		}
		ShakeUpdate();
	}
	
	private void ShakeUpdate()
	{
		if(_shaking)
		{
			if(_shakingDuration > 0)
			{
				_shakingDuration-=Time.deltaTime;
				_shakingValue = Mathf.Sin(Time.time*_shakingFrequency)*_shakingIntensity;
			}
			else
			{
				// The shake moves a tenth of the way toward zero each frame and ends only once the
				// value reaches zero exactly.
				_shakingValue = Mathf.Lerp(_shakingValue,0,0.1f);
				if(_shakingValue == 0)
				{
					_shaking = false;
				}
			}
			// Resetting to the starting rotation before adding the yaw keeps offsets from building
			// up across frames.
			transform.localRotation = _startingRotation;
			transform.Rotate(0,_shakingValue,0);
		}
	}
	
	public void Shake(float intensity, float frequency, float duration)
	{
		_shakingIntensity = intensity;
		_shakingFrequency = frequency;
		_shakingDuration = duration;
		_shakingValue = 0;
		_shaking = true;
	}
	
	public void SmoothStopShaking()
	{
		_shakingDuration = 0;
	}
}

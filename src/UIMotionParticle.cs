/*
 * Moves a particle-system object in local space toward a target by up to _speed per frame, not per
 * second. It stops emission once close, and destroys the object after the system has stopped and
 * has no particles left. Init sets the path; UIParticleEffect calls it right after adding the
 * component, before Start plays the system.
 */
using UnityEngine;

public class UIMotionParticle : MonoBehaviour
{
	private Vector3 _startPos;
	private Vector3 _targetPos;
	private float _speed;
	private ParticleSystem _particleSystem;
	private bool _started;

	// Use this for initialization
	void Start ()
	{
		_particleSystem = particleSystem;
		_particleSystem.Play ();
		_started = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!_started)
			return;

		// Squared distance under 10 means within about 3.16 units of the target.
		if (Vector3.SqrMagnitude (transform.localPosition - _targetPos) < 10f)
		{
			if (_particleSystem.isPlaying)
				_particleSystem.Stop ();
		}
		else
			transform.localPosition = Vector3.MoveTowards (transform.localPosition, _targetPos, _speed);

		if (_particleSystem != null && !_particleSystem.isPlaying && _particleSystem.particleCount <= 0)
		{
			Destroy (gameObject);
		}
	}

	public void Init (Vector3 startPos, Vector3 targetPos, float speed)
	{
		_startPos = startPos;
		_targetPos = targetPos;
		_speed = speed;
		transform.localPosition = _startPos;
	}
}

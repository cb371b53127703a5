/*
 * Shows a pre-round countdown that runs on real time, so it advances whatever Time.timeScale is.
 * StartCountdown or StartCountdownAfterPause arms it, and Update plays a tick sound each whole
 * second. At zero it plays the go sound, restores the game's time scale, shows "GO!" with goTween,
 * and deactivates the object one second later.
 */
using UnityEngine;

public class CountdownUIManager : MonoBehaviour
{
	public UILabel timeLabel;
	public UILabel titleLabel;
	
	private float _deltaTime = 0f,_prevTime = 0f;
	private bool _timerStarted = false;
	private float _timer;
	public float timer = 5f;
	
	private bool _startMode = false;
	
	private float _lastTime;
		
	public AudioSource audioSource;
	public AudioClip threeTowOneSound;
	public AudioClip goSound;
	
	private GameData _gd;
	private float _destroyTimer;
	private bool toHide = false;
	
	public TweenScale goTween;
	
	
	void Awake(){
		_gd = GameData.instance;
	}

	// Use this for initialization
	void OnEnable ()
	{
		// Resetting the real-time reference here stops time spent while disabled from being
		// subtracted on the first Update.
		_prevTime=Time.realtimeSinceStartup;
		_timerStarted = false;
		_timer = timer;
		timeLabel.text = Mathf.Ceil(_timer).ToString();
		
		toHide = false;
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	    // Real-time delta rather than Time.deltaTime, since game time may be stopped during the
	    // countdown.
	    _deltaTime=Time.realtimeSinceStartup-_prevTime;
		_prevTime=Time.realtimeSinceStartup;
		if(_timerStarted){
			_timer -= _deltaTime;
			if(toHide){
				
				// Scaled time, which the zero branch has already restored.
				_destroyTimer -= Time.deltaTime;
				
				if(_destroyTimer <= 0f){
					gameObject.SetActiveRecursively(false);
				}
			}
			else if(_timer <= 0f){
				
				audioSource.PlayOneShot(goSound, _gd.soundVolume );
				_startMode = false;
				Time.timeScale = GameDirector.instance.gameTimeScale;
				titleLabel.text = string.Empty;
				timeLabel.text = "GO!";
				toHide = true;
				_destroyTimer = 1f;
				goTween.enabled = true;
			}
			else{
				timeLabel.text = Mathf.Ceil(_timer).ToString();
				
				// The label shows the ceiling, so with timer 5 the tick sounds at start, then as
				// _timer drops below 4, 3, 2 and 1.
				if(_lastTime != Mathf.Ceil(_timer))
				{
					_lastTime = Mathf.Ceil(_timer);
					audioSource.PlayOneShot(threeTowOneSound, _gd.soundVolume );
				}
			}
			
			
		}
		
		if(_startMode){
			Time.timeScale = Mathf.Lerp(0f, 1f, (timer - _timer)/timer );
		}
	}
	
	public void StartCountdown()
	{
		_startMode = false;
		_timerStarted = true;
		_timer = timer;
		_lastTime = Mathf.Ceil(_timer);
		audioSource.PlayOneShot(threeTowOneSound, _gd.soundVolume );
		
	}	
	
	public void StartCountdownAfterPause(){
		_startMode = false;
		_timerStarted = true;
		_timer = timer;
		_lastTime = Mathf.Ceil(_timer);
		audioSource.PlayOneShot(threeTowOneSound, _gd.soundVolume );
	}
	
	public void OnEndPingPong() {
		Debug.Log("Chiamata");
		
		goTween.enabled = false;
	}
}

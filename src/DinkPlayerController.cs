/*
 * Runs the player character of a lane-based runner. Each unpaused frame it counts down the burn,
 * fire-cooldown and invincibility timers. While alive it then moves the character forward at a
 * speed that ramps up, applies gravity, slides toward the chosen track, publishes distance and
 * reads input. While dead it applies only gravity. Collisions come in through OnCollisionDetected,
 * which picks an outcome from the collider's tag or layer and the active power-up. Sound and other
 * effects are driven by SendMessage events, and the public callbacks return the character to its
 * run or fly loop.
 */
using UnityEngine;

public class DinkPlayerController : MonoBehaviour
{
	private SwipeDetector _swipeDetector;
	private PowerUpEffects _powerUps;

	/// <summary>
	/// Once set by Die, Update stops movement and input and switches to EvaluateDeadPosition; only
	/// ResetVars clears it.
	/// </summary>
	private bool _dead;
	public Renderer skinRenderer;
	public GameObject stunnedEffect;
	public OutfitDresser dresser;
	public ParticleSystem pickedUpParticles;
	
	public bool editorInvincibleMode;
	public float invincibilityTime = 2;
	/// <summary>
	/// This initial value is overwritten by ResetVars in Awake, so a run starts without
	/// invincibility.
	/// </summary>
	private float _invincibilityTimer = 4;
	public float blinkSpeed = 1;
	public float blinkTransparencyValue = 0.6f;
	
	public float startSpeed = 2;
	public float maxSpeed = 2;
	public float speedIncrease = 0.2f;
	public float speedMultiplierAfterCrash = 0.6f;
	private float _effectiveSpeed;
	private float _effectiveSpeedWithBonuses; //This speed is used to move the player, it is higher than the effective speed when a speed boost is active
	public float effectiveSpeed{get{return _effectiveSpeed;} set{_effectiveSpeed = value;}}
	/// <summary>
	/// This is the looping state whose playback speed EvaluatePosition scales to movement speed; it
	/// is replaced whenever a CrossFadeQueued call returns a new run or fly state.
	/// </summary>
	private AnimationState _activeRunAnimation;

	public float gravity = 9.8f;
	public float deadGravity = 9.8f;
	public float jumpSpeed = 20;
	public float fallDownWhenRolling = -30;
	private bool _grounded = true;
	private float _verticalSpeed;
	
	public float lateralSlideSpeed = 4;
	/// <summary>
	/// This indexes WorldDirector.instance.tracksXCoordinate, and ManageInput keeps it within 0 to
	/// 2.
	/// </summary>
	private int _currentTrack = 1;
	/// <summary>
	/// This is the x position that EvaluatePosition slides toward; it stays 0 until the first
	/// lateral swipe.
	/// </summary>
	private float _targetX;
	private bool _doingLateralSlide;
	
	private bool _doingRolling;
	
	private Vector3 _tempVec = new Vector3();
	
	public float burningTime = 0.5f;
	public Transform burnMixingTransform;
	public float burningParticleEarlyEnd = .2f;
	public AnimationState _burningAnimation;
	public GameObject fireCollider;
	public ParticleSystem[] fireParticles;
	private float _burningTimer;
	
	private bool _fireButtonPressed;
	private bool _powerUpButtonPressed;
	public float fireCooldownTime;
	private float _fireCooldownTimer;
	public float gemCoolDownValue = 0.2f; //Amount of seconds to disminish fire CD when collecting a gem
	public bool canFire{get{return _fireCooldownTimer<=0 && !_dead;}}
	/// <summary>
	/// This gives the fraction of the cooldown already elapsed, for example 0.75 with a 2 s
	/// cooldown and 0.5 s left; the clamp keeps it at 1 once the timer goes below zero.
	/// </summary>
	public float canFirePercentage{get{return Mathf.Clamp((fireCooldownTime - _fireCooldownTimer)/fireCooldownTime, 0, 1);}}
	public bool canUsePowerUp{get{return GameData.instance.equippedPowerUpType != PowerUpType.NONE && !_dead;}}
	
	private float _fireParticlesCount;
	private float _fireParticlesIndex;
	private float _startFireSpeed;
	
	public int currentTrack{get{return _currentTrack;}}
	
	/// <summary>
	/// This is the distance in meters the run must pass before achievements get the next distance
	/// update.
	/// </summary>
	private float _nextDistanceUpdate;
	public float updateAchievementsDistanceFrequency = 50;
	private int _distanceInt;
	
	void Awake()
	{
		// At this point _fireParticlesCount is still 0, so SetFireParticleEnabled loops over
		// nothing; the particles are switched off by the second ResetVars in Start.
		ResetVars();
		
		_fireParticlesCount = fireParticles.Length;
		
		_swipeDetector = GetComponent<SwipeDetector>();
		
		_powerUps = GetComponent<PowerUpEffects>();
		
		// The base speed is stored once so that SetFireParticleEnabled adds the current speed to
		// it instead of compounding onto earlier values.
		_startFireSpeed = fireParticles[0].startSpeed; //assuming all the fire particles are the same
	}

	// Use this for initialization
	void Start ()
	{
		// Burn plays on layer 2 with Blend mode and is limited to the burnMixingTransform
		// hierarchy, so it overlays the run on layer 0 instead of replacing it. ClampForever holds
		// its last pose while ManageInput fades the weight.
		_burningAnimation = animation["burn"];
		_burningAnimation.blendMode = AnimationBlendMode.Blend;
		_burningAnimation.wrapMode = WrapMode.ClampForever;
		_burningAnimation.enabled = false;
		_burningAnimation.weight = 1;
		_burningAnimation.layer = 2;
		animation["burn"].AddMixingTransform(burnMixingTransform);
		
		animation["run"].layer = 0;
		animation["run"].weight = 0.1f;
		_activeRunAnimation = animation["run"];
		
		ResetVars();
	}
	
	/// <summary>
	/// This restores per-run state, but it leaves _currentTrack and _targetX unchanged.
	/// </summary>
	private void ResetVars()
	{
		_invincibilityTimer = 0;
		_nextDistanceUpdate = 0;
		
		_dead = false;		
				
		_effectiveSpeed = startSpeed;
		_doingLateralSlide = false;
		_doingRolling = false;
		_grounded = true;
		_verticalSpeed = 0;
		
		_burningTimer = 0;
		fireCollider.active = false;
		SetFireParticleEnabled(false);
		_fireButtonPressed = false;
		_powerUpButtonPressed = false;
		
		_distanceInt = 0;
		
		_fireCooldownTimer = 0;
		
		// The boosted speed is kept in step with the base speed so that fire particle speeds never
		// use a stale value.
		_effectiveSpeedWithBonuses = _effectiveSpeed;
		
		stunnedEffect.SetActiveRecursively(false);
	}
	
	private void SetFireParticleEnabled(bool enabled)
	{
		for(int a=0; a<_fireParticlesCount; a++){
			fireParticles[a].enableEmission = enabled;
			if(enabled){
				// Flames launch faster as the character runs faster; for example, a base speed of
				// 5 at a run speed of 4 gives 9.
				fireParticles[a].startSpeed = _startFireSpeed + _effectiveSpeedWithBonuses;
			}
		}
	}
	
	/// <summary>
	/// The character snaps to the hit point and stops all power-ups. The OnDeath message uses the
	/// default options, so Unity logs an error if no component handles it.
	/// </summary>
	public void Die(Vector3 collisionPoint)
	{
		transform.position = collisionPoint;
		
		_powerUps.DeactivateAll();
		
		_dead = true;
		animation.Play("death");
		SendMessage("OnDeath");
	}
	
	public void ShowStunnedEffect(){
		stunnedEffect.SetActiveRecursively(true);
	}
	
	public void HitSomething(Vector3 collisionPoint)
	{
		// Hits during the post-crash invincibility window are ignored entirely.
		if(_invincibilityTimer <= 0)
		{
			SendMessage("OnHitSomething", SendMessageOptions.DontRequireReceiver);
			
			// GameDirector decides whether the hit is survivable. If so, speed drops but never
			// below startSpeed: with a factor of 0.6, a speed of 10 becomes 6, and 3 becomes
			// startSpeed.
			if(GameDirector.instance.HitAnObstacle()){
				_effectiveSpeed = _effectiveSpeed * speedMultiplierAfterCrash;
				
				if(_effectiveSpeed < startSpeed){
					_effectiveSpeed = startSpeed;
				}
				
				
				_invincibilityTimer = invincibilityTime;
				
				
				// A survivable hit while RANFASTIUM is active also shortens that power-up.
				if(_powerUps.activePowerUp == PowerUpType.RANFASTIUM){
					_powerUps.SubtractPowerUpTime();
				}
			}else{
				Die(collisionPoint);
			}
		}
	}
	
	public void OnCollisionDetected(BulletCollisionInfos bci)
	{
		Collider collider = bci.collider;
		// The first matching tag or layer wins. Obstacle tags are checked before the Gems,
		// PowerUps and CollidedEventLauncher layers.
		if(!_dead){
		if(collider.gameObject.CompareTag("High")){
			if(_powerUps.activePowerUp == PowerUpType.HARDSHIELD || _powerUps.activePowerUp == PowerUpType.SLIDEGRIND || _powerUps.activePowerUp == PowerUpType.RANFASTIUM){
				_powerUps.SubtractPowerUpTime();
			}else{
				// While rolling, a High obstacle counts as passed under instead of as a hit.
				if(_doingRolling){
					GameDirector.instance.RollUnderObstacle();
				}else{
					HitSomething(bci.collisionPoint);
				}
			}
		}else if(collider.gameObject.CompareTag("Low")){
			if(_powerUps.activePowerUp == PowerUpType.HARDSHIELD || _powerUps.activePowerUp == PowerUpType.SKYWIND || _powerUps.activePowerUp == PowerUpType.RANFASTIUM){
				_powerUps.SubtractPowerUpTime();
			}else{
				// Any height above 0.1 counts as clearing a Low obstacle, so a jump at any point
				// in its arc avoids it.
				if(transform.position.y > 0.1f){
					GameDirector.instance.JumpOverObstacle();
				}else{
					HitSomething(bci.collisionPoint);
				}
			}
		}else if(collider.gameObject.CompareTag("Burnable")){
			// Each listed power-up absorbs the hit at the cost of power-up time; only HEARTFIRE
			// also burns the obstacle.
			if(_powerUps.activePowerUp == PowerUpType.HARDSHIELD || _powerUps.activePowerUp == PowerUpType.HEARTFIRE || _powerUps.activePowerUp == PowerUpType.RANFASTIUM){
				_powerUps.SubtractPowerUpTime();
				if(_powerUps.activePowerUp == PowerUpType.HEARTFIRE) collider.gameObject.SendMessage("Burn"); //Burn/vanish
			}else{
				// An obstacle that is already burning is harmless; this relies on the collider
				// having a BurnableObstacle component.
				if(!collider.gameObject.GetComponent<BurnableObstacle>().burn){
					HitSomething(bci.collisionPoint);
				}
			}
		}else if(collider.gameObject.CompareTag("Avoided")){
			GameDirector.instance.AvoidObstacle();
		}else if(collider.gameObject.layer == LayerMask.NameToLayer("Gems")){
			collider.gameObject.SendMessage("Collected", SendMessageOptions.DontRequireReceiver);
			SendMessage("OnCollectGem", SendMessageOptions.DontRequireReceiver);
			pickedUpParticles.Emit(5);
		}else if(collider.gameObject.layer == LayerMask.NameToLayer("PowerUps")){
			// A power-up is picked up only when the slot is empty; otherwise the character passes
			// through it and leaves it in place.
			if(GameData.instance.equippedPowerUpType == PowerUpType.NONE){
				collider.gameObject.SendMessage("Collected", SendMessageOptions.DontRequireReceiver);
				SendMessage("OnCollectPowerUp", SendMessageOptions.DontRequireReceiver);
				GameDirector.instance.PowerUpCollected();
				pickedUpParticles.Emit(5);
			}
		}else if(collider.gameObject.layer == LayerMask.NameToLayer("CollidedEventLauncher")){
			collider.gameObject.SendMessage("CollidedWithDink");
		}
		}
	}
	
	//// ASYNC METHODS ////
	
	public void LateralSlideEnded()
	{
		// After a lateral slide, the character returns to fly under SKYWIND or to run otherwise,
		// but only when on the ground and not rolling.
		if(_grounded && !_doingRolling){
			if(_powerUps.activePowerUp == PowerUpType.SKYWIND){
				_activeRunAnimation = animation.CrossFadeQueued("fly", 0.3f, QueueMode.PlayNow);
			}else{
				_activeRunAnimation = animation.CrossFadeQueued("run", 0.3f, QueueMode.PlayNow);
			}
		}
	}
	
	public void RollEnded()
	{
		// The guard makes this a no-op unless a roll is in progress; ManageInput also calls it to
		// cancel a roll before firing.
		if(_doingRolling){
			_doingRolling = false;
			if(_powerUps.activePowerUp == PowerUpType.SKYWIND){
				_activeRunAnimation = animation.CrossFadeQueued("fly", 0.3f, QueueMode.PlayNow);
			}else{
				_activeRunAnimation = animation.CrossFadeQueued("run", 0.05f, QueueMode.PlayNow);
			}
		}
	}
	
	public void JumpLandEnded()
	{
		if(_grounded && !_doingRolling){
			if(_powerUps.activePowerUp == PowerUpType.SKYWIND){
				_activeRunAnimation = animation.CrossFadeQueued("fly", 0.05f, QueueMode.PlayNow);
			}else{
				_activeRunAnimation = animation.CrossFadeQueued("run", 0.05f, QueueMode.PlayNow);
			}
		}
	}
	
	public void BurnEnded()
	{
	}
	
	public void FireButtonPressed()
	{
		// The press is recorded only if firing is possible right now; ManageInput consumes the
		// flag.
		if(canFire){
			_fireButtonPressed = true;
		}
	}
	
	public void PowerUpPressed()
	{
		_powerUpButtonPressed = true;
	}
	
	public void StartFlyAnimation(){
		if(animation.IsPlaying("run")){
			_activeRunAnimation = animation.CrossFadeQueued("fly", 0.05f, QueueMode.PlayNow);
		}
	}
	
	public void StopFlyAnimation(){
		if(animation.IsPlaying("fly")){
			_activeRunAnimation = animation.CrossFadeQueued("run", 0.05f, QueueMode.PlayNow);
		}
	}
	
	//// /ASYNC METHODS ////
	
	void Update()
	{
		// A zero time scale means the game is paused, so timers, movement and input all freeze.
		if(Time.timeScale == 0) return;
	
		ManageFire();
		ManageInvincibility();
			
		if(!_dead){
			EvaluatePosition();
			_distanceInt = Mathf.FloorToInt(transform.position.z);
			GameData.instance.metersRun = _distanceInt;
			
			// The threshold advances once per frame. With a frequency of 50, updates fire at 1 m,
			// then 51 m, then 101 m, and so on.
			if(_distanceInt > _nextDistanceUpdate){
				_nextDistanceUpdate += updateAchievementsDistanceFrequency;
				if(AchievementsManager.ThereIsAnActiveInstance()) AchievementsManager.instance.data.UpdateDistance(_distanceInt);
			}
			ManageInput();
		}else{
			EvaluateDeadPosition();
		}
	}
	
	private void ManageFire()
	{
		// Flames stop emitting burningParticleEarlyEnd before the collider turns off. With 0.5 s
		// and 0.2 s, particles emit for about 0.3 s while the collider stays active for 0.5 s.
		if(_burningTimer > 0)
			{
				_burningTimer -= Time.deltaTime;
				if(_burningTimer <= 0){
					fireCollider.active = false;
					SetFireParticleEnabled(false);
				}else if(_burningTimer <= burningParticleEarlyEnd){
					SetFireParticleEnabled(false);
				}
			}
		
		
		if(_fireCooldownTimer > 0){
			// The timer can end slightly below zero; canFire only tests for a value of zero or
			// less.
			_fireCooldownTimer -= Time.deltaTime;
		}
	}
	
	/// <summary>
	/// This shortens only a cooldown that is still running. For example, a gem value of 3 at 0.2 s
	/// each removes 0.6 s.
	/// </summary>
	public void GemCollected(int gemValue)
	{
		if(_fireCooldownTimer > 0){
			_fireCooldownTimer -= gemValue * gemCoolDownValue;	
		}
	}
	
	private void ManageInvincibility()
	{
		if(_invincibilityTimer > 0){
		_invincibilityTimer -= Time.deltaTime;
		
		// The renderer is visible only while the sine exceeds 0.5, about one third of each cycle
		// of length 2π/blinkSpeed. Worn outfit objects follow the same visibility.
		skinRenderer.enabled = Mathf.Sin(Time.time * blinkSpeed) > 0.5f;
		if(dresser) dresser.SetWornObjectsAsVisible(skinRenderer.enabled);
		
		if(_invincibilityTimer <= 0){
			_invincibilityTimer = 0;
		}
		}else{
			// This makes sure the character is visible again after blinking stops on an invisible
			// phase.
			if(!skinRenderer.enabled){
				skinRenderer.enabled = true;
				if(dresser) dresser.SetWornObjectsAsVisible(true);
			}
		}
	}
	
	private void EvaluateDeadPosition()
	{
		_verticalSpeed -= deadGravity * Time.deltaTime;
		// Upward speed is removed at death, so a character killed mid-jump starts falling at once.
		if(_verticalSpeed > 0) {
			_verticalSpeed = 0;	
		}
		
		_tempVec.x = transform.position.x;
		_tempVec.y = transform.position.y + _verticalSpeed * Time.deltaTime;
		_tempVec.z = transform.position.z;
		
		if(_verticalSpeed < 0 && _tempVec.y <= 0){
			_tempVec.y = 0;
		}
		
		transform.position = _tempVec;
	}
	
	private void EvaluatePosition()
	{
		// Speed grows by speedIncrease each second, for example 0.2 per second. The clamp also
		// lifts any lower value, such as one set through effectiveSpeed, back to startSpeed.
		_effectiveSpeed += speedIncrease * Time.deltaTime;
		_effectiveSpeed = Mathf.Clamp(_effectiveSpeed, startSpeed, maxSpeed);
		
		if(_powerUps.activePowerUp == PowerUpType.RANFASTIUM){
			_effectiveSpeedWithBonuses = _effectiveSpeed * 2;
		}else{
			_effectiveSpeedWithBonuses = _effectiveSpeed;	
		}
		
		// Animation speed follows the speed ratio; with startSpeed 2 and a boosted speed of 4, the
		// animations play twice as fast.
		if(_activeRunAnimation != null) _activeRunAnimation.speed = _effectiveSpeedWithBonuses / startSpeed;
		animation["jump_land"].speed = _effectiveSpeedWithBonuses / startSpeed;
		
		_verticalSpeed -= gravity * Time.deltaTime;
		
		_tempVec.x = transform.position.x;
		_tempVec.y = transform.position.y + _verticalSpeed * Time.deltaTime;
		_tempVec.z = transform.position.z + _effectiveSpeedWithBonuses * Time.deltaTime;
		
		
		
		// Landing is detected only while falling, so the frame a jump starts at y 0 is not taken
		// as a landing. jump_land plays only after being airborne and not rolling.
		if(_verticalSpeed < 0 && _tempVec.y <= 0){
			_tempVec.y = 0;
			
			if(!_grounded && !_doingRolling){
				animation.Play("jump_land");
			}
			_grounded = true;
		}
		
		// The character steps toward _targetX by lateralSlideSpeed per second, for example 0.08
		// per frame at speed 4 and a 0.02 s frame. It snaps to the target and ends the slide once
		// it reaches or passes it.
		if(_tempVec.x > _targetX) //Is at right
		{
			_tempVec.x -= lateralSlideSpeed * Time.deltaTime;
			
			if(_tempVec.x <= _targetX){
				_tempVec.x = _targetX;
				_doingLateralSlide = false;
			}
		}
		
		if(_tempVec.x < _targetX) //Is at left
		{
			_tempVec.x += lateralSlideSpeed * Time.deltaTime;
			
			if(_tempVec.x >= _targetX){
				_tempVec.x = _targetX;
				_doingLateralSlide = false;
			}
		}
		
		transform.position = _tempVec;
	}
	
	private void ManageInput()
	{
		// Space, Z or the UI flag can fire. Firing ends any roll first, then starts the burn
		// animation, the flame collider and the cooldown.
		if(canFire && (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Z) || _fireButtonPressed) ){
			GameDirector.instance.OnFireDebug();
			
			if(_doingRolling){
				RollEnded();
			}
			animation.CrossFade("burn", 0.1f);
			
			_burningAnimation.weight = 1;
			_burningAnimation.normalizedTime = 0;
			_burningAnimation.enabled = true;
			
			_burningTimer = burningTime;
			fireCollider.active = true;
			SetFireParticleEnabled(true);
			_fireButtonPressed = false;
			
			_fireCooldownTimer = fireCooldownTime;
			
			SendMessage("OnFire", SendMessageOptions.DontRequireReceiver);
		}else if(_burningAnimation!= null){
			if(_burningAnimation.weight > 0){
				_burningAnimation.weight -= 0.3f * Time.deltaTime;
			}
			
			if(_burningAnimation.weight < 0){
				_burningAnimation.weight = 0;
				_burningAnimation.enabled = false;
			}
		}
		
		if(_swipeDetector.Swiped("Left") || Input.GetKeyDown(KeyCode.LeftArrow)){
			// A new lane change is refused until the current slide reaches its target. Changing
			// lanes cancels a roll.
			if(_currentTrack > 0 && !_doingLateralSlide){
				_doingRolling = false;
				_currentTrack -= 1;
				_targetX = WorldDirector.instance.tracksXCoordinate[_currentTrack];
				// Under SKYWIND the fly loop is kept instead of the ground or air slide
				// animations.
				if(_powerUps.activePowerUp != PowerUpType.SKYWIND){
					if(_grounded){
						animation.CrossFadeQueued("slide_sx", 0.2f, QueueMode.PlayNow);
					}else{
						animation.CrossFadeQueued("slide_jump_sx", 0.2f, QueueMode.PlayNow);
					}
				}else{
					_activeRunAnimation = animation.CrossFadeQueued("fly", 0.2f, QueueMode.PlayNow);
				}
				_doingLateralSlide = true;
				
				SendMessage("OnStartLateralSwipe", SendMessageOptions.DontRequireReceiver);
			}
		}else if(_swipeDetector.Swiped("Right") || Input.GetKeyDown(KeyCode.RightArrow)){
			if(_currentTrack < 2 && !_doingLateralSlide){
				_doingRolling = false;
				_currentTrack += 1;
				_targetX = WorldDirector.instance.tracksXCoordinate[_currentTrack];
				if(_powerUps.activePowerUp != PowerUpType.SKYWIND){
					if(_grounded){
						animation.CrossFadeQueued("slide_dx", 0.2f, QueueMode.PlayNow);
					}else{
						animation.CrossFadeQueued("slide_jump_dx", 0.2f, QueueMode.PlayNow);
					}
				}else{
					_activeRunAnimation = animation.CrossFadeQueued("fly", 0.2f, QueueMode.PlayNow);
				}
				_doingLateralSlide = true;
				
				SendMessage("OnStartLateralSwipe", SendMessageOptions.DontRequireReceiver);
			}
		}
		
		if(_swipeDetector.Swiped("Down") || Input.GetKeyDown(KeyCode.DownArrow)){
			// Rolling is blocked during SLIDEGRIND. An airborne roll replaces the vertical speed
			// with fallDownWhenRolling to force a fast drop.
			if(!_doingRolling && _powerUps.activePowerUp != PowerUpType.SLIDEGRIND){
				_doingRolling = true;
				
				animation.CrossFadeQueued("roll", 0.1f, QueueMode.PlayNow);
				
				if(!_grounded){
					_verticalSpeed = fallDownWhenRolling;
				}
				
				SendMessage("OnStartRoll", SendMessageOptions.DontRequireReceiver);
			}
		}
		
		if(_swipeDetector.Swiped("Up") || Input.GetKeyDown(KeyCode.UpArrow)){
			if(_grounded && _powerUps.activePowerUp != PowerUpType.SKYWIND){
				_doingRolling = false;
				// The integer Random.Range returns 0 to 99, so the spin variant plays 25 times in
				// 100.
				if(Random.Range(0, 100) < 25){
					animation.CrossFadeQueued("jump_spin", 0.1f, QueueMode.PlayNow);
				}else{
					animation.CrossFadeQueued("jump", 0.1f, QueueMode.PlayNow);
				}							
				
				_verticalSpeed = jumpSpeed;
				_grounded = false;
				
				SendMessage("OnStartJump", SendMessageOptions.DontRequireReceiver);
			}
		}
		
		// The equipped type is sent to ActivatePowerUp before the slot is cleared. The flag is
		// cleared whether or not a power-up was equipped.
		if(_powerUpButtonPressed){
			if(GameData.instance.equippedPowerUpType != PowerUpType.NONE){
				SendMessage("ActivatePowerUp", GameData.instance.equippedPowerUpType);
				GameData.instance.equippedPowerUpType = PowerUpType.NONE;
			}
			_powerUpButtonPressed = false;
		}
		
		if(Input.GetKeyDown(KeyCode.Alpha0)){ //Set lives to 1
				GameData.instance.lives = 1;
		}
	}
	
}

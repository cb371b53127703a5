/*
 * Runs the player's timed power-ups. ActivatePowerUp ends any current one, then sets its material,
 * particle and object effects, collider or scale by type and starts a countdown. Update counts it
 * down, blinks the material and sends a warning message near the end, and on expiry calls
 * DisableCurrentPowerUpIfAny, which undoes those effects.
 */
using UnityEngine;

public class PowerUpEffects : MonoBehaviour 
{
    [HideInInspector]
    public PowerUpType activePowerUp;
    
    /// <summary>
    /// Seconds left on the active power-up, counted down by frame time.
    /// </summary>
    private float _activePowerUpTimer;
    
	public Collider magniteAreaCollider;

    public ParticleSystem particleSystemActivateFX;
    public ParticleSystem[] particleSystemFX;
	public GameObject[] gameObjectFX;
    private ParticleSystem _currentParticleSystemFX;
    private GameObject _currentGameObjectFX;

    /// <summary>
    /// Indexed by (int)PowerUpType, like the material and effect arrays; the bonus array below is
    /// indexed by (int)UpgradeType.
    /// </summary>
    public float[] durationTimes;
    public float[] upgradeDurationTimeBonuses;

	public Renderer characterRenderer;
	
	public Material[] powerUpMaterials;
	Material _defaultMaterial;
	Material _currentPowerUpMaterial;
	
	GameData _gd;
	
	public float warningTime = 2f;
	public float warningBlinkSpeed = 20f;
	
	float _targetScale;
	float _currentScale;
	
	public float slideGrindScale = 0.4f;
	
	bool _tempBool;
    // Use this for initialization
    void Start() 
	{
        _activePowerUpTimer	= 0f;
        activePowerUp		= PowerUpType.NONE;
        
		_currentGameObjectFX = null;
		_currentParticleSystemFX = null;
		
		// grab a reference to our renderer material so we can swap back later
		_defaultMaterial 	= characterRenderer.material;
		_gd					= GameData.instance;
		
		_currentScale = 1f;
		_targetScale = 1f;
    }
    
	void Update() 
	{
		KeyCheats();

        if (activePowerUp != PowerUpType.NONE) 
		{
			
			// Sampled before the decrement so the warning message fires only on the frame the
			// timer crosses warningTime; e.g. warningTime 2 and a timer going from 2.01 to 1.99
			// fires it once.
			_tempBool = _activePowerUpTimer > warningTime;
			_activePowerUpTimer -= Time.deltaTime;
			
			// start the timer warning
			if (_tempBool && _activePowerUpTimer < warningTime)
			{
				SendMessage("OnStartWarningPowerUpEffect");
			}
			
			// flicker the power up material right before they expire
			if (_activePowerUpTimer > 0f && _activePowerUpTimer < warningTime)
			{
				// The sine of time times warningBlinkSpeed swaps materials each half period; at
				// speed 20 that is about every 0.157 seconds.
				if (Mathf.Sin(Time.time * warningBlinkSpeed) < 0f)
				{
					characterRenderer.material = _defaultMaterial;
				}
				else
				{
					characterRenderer.material = _currentPowerUpMaterial;
				}
			}
			
			// run out of time? kill them off
            if (_activePowerUpTimer <= 0f) 
			{
                DisableCurrentPowerUpIfAny();
                activePowerUp = PowerUpType.NONE;
				magniteAreaCollider.enabled = false;
			}
		}
		
		if (_currentScale != _targetScale)
		{
			// Closes a fraction 3*deltaTime of the remaining gap each frame, about 5% at 60 fps,
			// so the scale eases rather than snaps.
			_currentScale = Mathf.Lerp( _currentScale, _targetScale, 3f * Time.deltaTime);
			transform.localScale = (Vector3.one * _currentScale);
		}
	}
    
	void DisableCurrentPowerUpIfAny()
	{
        // Checked before activePowerUp is reset below, since after that the type is lost.
        if (activePowerUp == PowerUpType.SKYWIND)
		{
            SendMessage("StopFlyAnimation",SendMessageOptions.DontRequireReceiver);
        }
        
		activePowerUp = PowerUpType.NONE;
		magniteAreaCollider.enabled = false;
		
		if (_currentParticleSystemFX != null)
		{
			_currentParticleSystemFX.enableEmission = false;
		}
		if (_currentGameObjectFX != null)
		{
			_currentGameObjectFX.SetActiveRecursively(false);
		}
		_currentParticleSystemFX = null;
		_currentGameObjectFX = null;
		
		characterRenderer.material = _defaultMaterial;
		_targetScale = 1f;
	}
    
	public void ActivatePowerUp( PowerUpType type ) 
	{
		// count up how often we have used this power up, to later award bonus points when level is passed
		_gd.GetShopItem( ShopItemDescriptor.ShopCategories.POWER_UPS, (int)type-1 ).useCount++;
		
		DisableCurrentPowerUpIfAny();
		
		particleSystemActivateFX.Emit(30);
		
		// STAMANITE is instant: it adds a life, capped at 9, and starts no countdown.
		if (type == PowerUpType.STAMANITE)
		{
			activePowerUp = PowerUpType.NONE;
			if (GameData.instance.lives < 9)
			{
				GameData.instance.lives++;
			}
		}
		else
		{
			if (type == PowerUpType.MAGNITE) 
			{
				magniteAreaCollider.enabled = true;
			}
			if (type == PowerUpType.SLIDEGRIND)
			{
				_targetScale = slideGrindScale;
			}
			
			if (type == PowerUpType.SKYWIND)
	        {
	            SendMessage("StartFlyAnimation",SendMessageOptions.DontRequireReceiver);
	        }
			activePowerUp = type;
			// activePowerUp is set first because UpgradeTimeBonusIfEquipped switches on it; e.g. a
			// duration of 10 plus a bonus of 5 gives 15 seconds.
			_activePowerUpTimer = (durationTimes[(int)type] + UpgradeTimeBonusIfEquipped());
		}
		
		// if we want to swap for a double regenerating layer, do it
		if (powerUpMaterials[(int)type] != null)
		{
			_currentPowerUpMaterial = powerUpMaterials[(int)type];
		}
		else
		{
			_currentPowerUpMaterial = _defaultMaterial;
		}
		characterRenderer.material = _currentPowerUpMaterial;
		
		// A null entry means the type has no particle effect; the null checks skip it here and in
		// DisableCurrentPowerUpIfAny.
		_currentParticleSystemFX = particleSystemFX[(int)type];
		
		if (_currentParticleSystemFX != null)
		{
			_currentParticleSystemFX.enableEmission = true;
		}
		
		_currentGameObjectFX = gameObjectFX[(int)type];
		if (_currentGameObjectFX != null)
		{
			_currentGameObjectFX.SetActiveRecursively(true);
		}
		SendMessage("OnActivatePowerUp");
    }
    
	public void DeactivateAll() 
	{
        DisableCurrentPowerUpIfAny();		
	}
	
	public void SubtractPowerUpTime()
	{
		// If a power-up is active, a timer at or below zero ends it on the next Update.
		_activePowerUpTimer -= 1f;
	}
	
	public void OnHitSomething()
	{
		// kill of power up when player hits an obstacle
        DisableCurrentPowerUpIfAny();
	}
	
	public void KeyCheats()
	{
	}

	/// <summary>
	/// Returns the bonus seconds of the upgrade paired with the active power-up if that upgrade is
	/// equipped, otherwise 0; unpaired types get 0.
	/// </summary>
	float UpgradeTimeBonusIfEquipped()
	{
		switch (activePowerUp)
		{
			case PowerUpType.HARDSHIELD:
				if (_gd.equippedUpgradeTypes[(int)UpgradeType.ARMADILLO_BACON]) return upgradeDurationTimeBonuses[(int)UpgradeType.ARMADILLO_BACON];
				break;
			case PowerUpType.HEARTFIRE:
				if (_gd.equippedUpgradeTypes[(int)UpgradeType.VOLCANITE_CHILI]) return upgradeDurationTimeBonuses[(int)UpgradeType.VOLCANITE_CHILI];
				break;
			case PowerUpType.SKYWIND:
				if (_gd.equippedUpgradeTypes[(int)UpgradeType.CLOUD_BERRIES]) return upgradeDurationTimeBonuses[(int)UpgradeType.CLOUD_BERRIES];
				break;
			case PowerUpType.SLIDEGRIND:
				if (_gd.equippedUpgradeTypes[(int)UpgradeType.DUST_TRUFFLES]) return upgradeDurationTimeBonuses[(int)UpgradeType.DUST_TRUFFLES];
				break;
			case PowerUpType.MAGNITE:
				if (_gd.equippedUpgradeTypes[(int)UpgradeType.MAGNITE_MARMELADE]) return upgradeDurationTimeBonuses[(int)UpgradeType.MAGNITE_MARMELADE];
				break;
		}
		return 0f;
	}
}

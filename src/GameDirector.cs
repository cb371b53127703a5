/*
 * Runs one race scene. Awake wires the scene UI through a GameObjectFinder, and each frame the
 * director blends the ambient light, eases Time.timeScale for tutorial slow motion and counts down
 * to the game-over clip. It also turns gameplay events such as meters run, obstacles passed, gems
 * and hits into points, lives and counters on the shared GameData. The static instance is set in
 * Awake and cleared in OnDestroy. Update and LateUpdate read the button arrays that
 * ConnectGameObjects fills, and they skip them while those arrays stay null.
 */
using UnityEngine;

public class GameDirector : MonoBehaviour
{
    private static GameDirector _instance = null;
    /// <summary>
    /// Resolves lazily: it uses the cached reference first, then searches the scene, and only if
    /// both fail does it create a new GameObject carrying a fresh component.
    /// </summary>
    public static GameDirector instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GameDirector)) as GameDirector;
            }

            if (_instance == null)
            {
                GameObject _drGO = new GameObject("GameDirector");
                _instance = _drGO.AddComponent(typeof(GameDirector)) as GameDirector;
                Debug.Log("Could not locate an GameDirector object.\n GameDirector was Generated Automaticly.");
            }

            return _instance;
        }
    }

    /// <summary>
    /// Unlike instance, this never searches or creates, so callers can test for a director without
    /// the side effect of spawning one.
    /// </summary>
    public static bool ThereIsAnActiveInstance()
    {
        if (_instance != null && _instance.gameObject != null) return true;

        return false;
    }

    [HideInInspector]
    public Color targetAmbientColor
    {
        set
        {
            _startingAmbientColor = RenderSettings.ambientLight;
            _targetAmbientColor = value;

            _switchAmbientColorTimer = 0;
        }
    }

    private Color _targetAmbientColor;
    private Color _startingAmbientColor;
    /// <summary>
    /// Blend progress from 0 to 1, which ManageAmbientColor advances by deltaTime /
    /// switchAmbientColorTime.
    /// </summary>
    private float _switchAmbientColorTimer = 0;
    /// <summary>
    /// Seconds for a full blend. With 0 the step becomes infinite, Color.Lerp clamps it, and the
    /// color jumps at once.
    /// </summary>
    public float switchAmbientColorTime = 1;

    public TutorialAnimations tutorialAnimations;
	/// <summary>
	/// Current eased scale written to Time.timeScale; targetTimeScale is what it eases toward, and
	/// timeScaleLerp is the fraction of the remaining gap closed each frame.
	/// </summary>
	public float gameTimeScale = 1;
    public float targetTimeScale = 1;
    public float timeScaleLerp = .5f;
    /// <summary>
    /// Drained by scaled Time.deltaTime, so with the defaults of .3 seconds at scale .3 it lasts
    /// about one real second once the scale has settled.
    /// </summary>
    private float _tutorialSlowMoTimer = 0;

    public Animation distancePanel;
    public UILabel distancePanelLabel;
    /// <summary>
    /// Meters at which the distance panel last appeared; the panel shows again once metersRun is at
    /// least distancePanelFrequency past this.
    /// </summary>
    private int _lastDistancePanelMeters = 0;

    private bool _gameOver = false;
    /// <summary>
    /// Seconds left before the game-over clip plays; after the clip starts it is parked at
    /// float.MaxValue so the clip plays only once.
    /// </summary>
    private float _gameOverTimer = 0;
    public GameObject mainCharacter;
    public DinkPlayerController mainCharacterController;
    public string finderName;
    private DinkPlayerController _playerController;
    /// <summary>
    /// Stays null when no finder is found, and Update and LateUpdate check for that.
    /// </summary>
    private UISlider[] _fireUIButtons;
    private UIImageButton[] powerUPUIButtons;
    public CameraFollowOnTracks gameCamera;

    public string gameOverClipName;
    public AnimationOrTween.Direction gameOverClipDirection = AnimationOrTween.Direction.Forward;
    public AnimationOrTween.EnableCondition gameOverIfDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
    public AnimationOrTween.DisableCondition gameOverDisableWhenFinish = AnimationOrTween.DisableCondition.DoNotDisable;
    private Animation _gameOverAnim;

    public int pointsPerMeter = 1;
    public int pointsPerPassedObstacle = 10;
    public int pointsPerGemCollection = 5;

    public bool tutorialEnabled = true;
    public float tutorialSlowMoTime = .3f;
    public float tutorialTimeScale = .3f;

    public int distancePanelFrequency = 1000;
    public float timeBeforeGameover = 3;

    public bool godMode = false;

    private GameData _gd;

    private UIPanel _tutorialPanel;
    private ZalvavelUITutorialMessage _tutorialMessage;
    private UILabel _tutorialLabel;
    private GameObject _countdown;

    public GameObject[] lightsInGame;
    public bool disableLightWhenFire = true;
    /// <summary>
    /// How many leading entries of lightsInGame the debug toggle keeps off, from 0 up to
    /// lightsInGame.Length.
    /// </summary>
    private int _disabledLightCount = 0;

	void Awake ()
    {
        // Set unconditionally, so if several directors exist, the last one to wake wins.
        _instance = this;
        _playerController = null;
        ConnectGameObjects();
	}

    void OnDestroy()
    {
        _instance = null;
    }

    /// <summary>
    /// Advances only while the color differs from the target; at t = 1 Lerp returns the target
    /// exactly and the blend stops. At 60 fps with switchAmbientColorTime 1, each frame adds about
    /// 0.0167, so it finishes in about 60 frames.
    /// </summary>
    private void ManageAmbientColor()
    {
        if (InGameQualityManager.instance.useVariableAmbientColor)
        {
            if (!RenderSettings.ambientLight.Equals(_targetAmbientColor))
            {
                _switchAmbientColorTimer += (Time.deltaTime / switchAmbientColorTime);

                RenderSettings.ambientLight = Color.Lerp(_startingAmbientColor, _targetAmbientColor, _switchAmbientColorTimer);
            }
        }
    }

    /// <summary>
    /// When variable ambient color is off, the ambient light is left as the scene set it.
    /// </summary>
    private void StartAmbientColor()
    {
        if (InGameQualityManager.instance.useVariableAmbientColor)
        {
            targetAmbientColor = InGameQualityManager.instance.ambientColorWithLights;
        }
    }

    public void ShowDistancePanel(string text)
    {
        distancePanelLabel.text = text;
        distancePanel.Play("DistancePanelIn");
    }

    public void ResetTutorialValues()
    {
        _tutorialSlowMoTimer = 0;
    }

    /// <summary>
    /// First counts the slow-motion timer down and returns the target to 1 when it expires, then
    /// eases toward the target. With gameTimeScale 1, target .3 and lerp .5, successive frames give
    /// .65 and then .475. A time scale of zero set elsewhere is left alone.
    /// </summary>
    public void UpdateTutorials()
    {
        if (_tutorialSlowMoTimer > 0)
        {
            _tutorialSlowMoTimer -= Time.deltaTime;

            if (_tutorialSlowMoTimer <= 0)
            {
                _tutorialSlowMoTimer = 0;
                targetTimeScale = 1;
            }
        }

        if (Time.timeScale > 0)
        {
            if (targetTimeScale != gameTimeScale)
            {
                gameTimeScale = Mathf.Lerp(gameTimeScale, targetTimeScale, timeScaleLerp);

                Time.timeScale = gameTimeScale;
            }
        }
    }

    /// <summary>
    /// slowDown restarts slow motion even when no message is shown. tutorialString serves both as
    /// the localization key and as the animation name, and an empty string or a missing panel shows
    /// nothing.
    /// </summary>
    public void PlayTutorial(string tutorialString, bool slowDown)
    {
        if (slowDown)
        {
            _tutorialSlowMoTimer = tutorialSlowMoTime;
            targetTimeScale = tutorialTimeScale;
        }

        if (_tutorialPanel && tutorialString != string.Empty)
        {
            _tutorialPanel.gameObject.active = true;

            _tutorialMessage.Show();
            _tutorialLabel.text = Localization.instance.Get(tutorialString);

            tutorialAnimations.PlayAnimation(tutorialString);
        }
    }

    void Start()
    {
        _gd = GameData.instance;

        _gameOver = false;

        // Resets the race state in GameData before the countdown starts.
        _gd.OnStartToNewRace();

        _lastDistancePanelMeters = 0;

        if (tutorialEnabled)
        {
            // With tutorials on, the first distance panel is pushed back, so with the default
            // frequency it first appears at 2000 meters.
            _lastDistancePanelMeters = 1000;
        }

        if (_countdown)
        {
            // When the panel animation ends, the countdown object receives "StartCountdown".
            // Time.timeScale persists across scenes, so it is set back to 1 here.
            var anim = ActiveAnimation.Play(_countdown.animation, "PanelOutToDownAnimation", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
            anim.eventReceiver = _countdown;
            anim.callWhenFinished = "StartCountdown";

            Time.timeScale = 1;
        }

        StartAmbientColor();
        StartDebug();
    }

    void Update ()
    {
        ManageAmbientColor();

        if (_gameOver)
        {
            // While counting down, the time scale is forced to 1, undoing any tutorial slow motion
            // because UpdateTutorials no longer runs.
            _gameOverTimer -= Time.deltaTime;
            if (_gameOverTimer < 0)
            {
                // Without a game-over animation the timer stays negative and this check repeats
                // every frame.
                if (_gameOverAnim != null)
                {
                    ActiveAnimation.Play(_gameOverAnim, gameOverClipName, gameOverClipDirection, gameOverIfDisabledOnPlay, gameOverDisableWhenFinish);
                    _gameOverTimer = float.MaxValue;
                }
            }
            else
            {
                Time.timeScale = 1;
            }
        }
        else
        {
            UpdateTutorials();
        }

        // Every power-up button mirrors canUsePowerUp each frame.
        if (powerUPUIButtons != null)
        {
            if (_playerController.canUsePowerUp)
            {
                for (int i = 0; i < powerUPUIButtons.Length; i++)
                {
                    powerUPUIButtons[i].isEnabled = true;
                }
            }
            else
            {
                for (int i = 0; i < powerUPUIButtons.Length; i++)
                {
                    powerUPUIButtons[i].isEnabled = false;
                }
            }
        }
	}

    void LateUpdate()
    {
        if (_fireUIButtons != null)
        {
            for (int i = 0; i < _fireUIButtons.Length; i++)
            {
                float old = _fireUIButtons[i].sliderValue;
                // The slider shows how charged firing is. The bounce plays only on the frame it
                // crosses into full: .8 to 1 bounces, while 1 to 1 does not.
                _fireUIButtons[i].sliderValue = mainCharacterController.canFirePercentage;

                if (old < 1 && mainCharacterController.canFirePercentage >= 1)
                {
                    _fireUIButtons[i].animation.Play("PowerUpButtonBounceAnimation");
                }
            }
        }
    }


    /// <summary>
    /// Looks up the finder by name and points each fire and power-up button's UIButtonMessage at
    /// mainCharacter. Each button needs that component, and tutorialMessage must be non-null for
    /// the GetComponent call. _playerController is set even when no finder exists.
    /// </summary>
    private void ConnectGameObjects()
    {
        GameObject finder = GameObject.Find(finderName);

        if (finder)
        {
            GameObjectFinder gameObjectFinder = finder.GetComponent<GameObjectFinder>();

            if (gameObjectFinder != null)
            {
                GameObject[] fb = gameObjectFinder.fireButtons;
                GameObject[] pb = gameObjectFinder.powerupButtons;

                _fireUIButtons = new UISlider[fb.Length];
                for (int i = 0; i < fb.Length; i++)
                {
                    fb[i].GetComponent<UIButtonMessage>().target = mainCharacter;
                    _fireUIButtons[i] = fb[i].GetComponent<UISlider>();
                }

                powerUPUIButtons = new UIImageButton[pb.Length];
                for (int i = 0; i < pb.Length; i++)
                {
                    pb[i].GetComponent<UIButtonMessage>().target = mainCharacter;
                    powerUPUIButtons[i] = pb[i].GetComponent<UIImageButton>();
                }

                GameObject go = gameObjectFinder.gameOverPanel;
                if (go != null) _gameOverAnim = go.GetComponent<Animation>();
                else _gameOverAnim = null;

                _tutorialPanel = gameObjectFinder.tutorialPanel;
                _tutorialMessage = gameObjectFinder.tutorialMessage;
                _tutorialLabel = _tutorialMessage.GetComponent<UILabel>();

                _countdown = gameObjectFinder.countdown;
            }
        }

        _playerController = mainCharacter.GetComponent<DinkPlayerController>();
    }

    #region Debug On Editor

    private void StartDebug()
    {
        if (disableLightWhenFire)
        {
            _disabledLightCount = 0;

            RefreshLightsDebug();
        }
    }

    /// <summary>
    /// Turns off the first _disabledLightCount lights and turns the rest on; with 3 lights and a
    /// count of 2, lights 0 and 1 are off and light 2 is on.
    /// </summary>
    private void RefreshLightsDebug()
    {
        for (int i = _disabledLightCount; i < lightsInGame.Length; i++)
        {
            lightsInGame[i].active = true;
        }

        for (int i = 0; i < _disabledLightCount; i++)
        {
            lightsInGame[i].active = false;
        }
    }

    public void OnFireDebug()
    {
        if (disableLightWhenFire)
        {
            _disabledLightCount++;
            // The modulo cycles the count through 0..Length; with 3 lights it goes 1, 2, 3, 0, so
            // the fire after all lights are off turns them all back on.
            _disabledLightCount = _disabledLightCount % (lightsInGame.Length + 1);

            RefreshLightsDebug();
        }
    }

    #endregion

    #region Player Interactions

    /// <summary>
    /// Returns whether the player survives. God mode skips lives and the multiplier entirely. Any
    /// hit resets the evasion multiplier to 1.
    /// </summary>
    public bool HitAnObstacle()
    {
        if (godMode) return true;

        GameData.instance.lives--;
        _gd.evasionMultiplier = 1;

        // Either upgrade grants one restore of lives, guarded by phoenixPearUsed.
        if (_gd.equippedUpgradeTypes[(int)UpgradeType.PHOENIX_PEAR] || _gd.equippedUpgradeTypes[(int)UpgradeType.THE_MIGHTY_MEAL])
        {
            if (_gd.lives <= 0)
            {
                if (_gd.phoenixPearUsed == false)
                {
                    _gd.phoenixPearUsed = true;
                    _gd.lives = GameData.PHOENIX_PEARL_LIVES_RESTORE;
                }
            }
        }

        if (_gd.lives > 0)
        {
            OnNotDeadlyHit();

            return true;
        }
        else
        {
            OnDeadlyHit();

            return false;
        }
    }

    #endregion

    #region Obstacles Events

    /// <summary>
    /// Points scale with the current evasion multiplier. The panel label rounds down to thousands,
    /// so metersRun 2350 shows 2000.
    /// </summary>
    public void OneMeterRun()
    {
        _gd.points += pointsPerMeter * _gd.evasionMultiplier;
        _gd.pointsPerDistance += pointsPerMeter * _gd.evasionMultiplier;

        if (_gd.metersRun - _lastDistancePanelMeters >= distancePanelFrequency)
        {
            _lastDistancePanelMeters = _gd.metersRun;

            ShowDistancePanel((_gd.metersRun - (_gd.metersRun % 1000)).ToString() + " " + Localization.instance.Get("Meters"));
        }
    }

    /// <summary>
    /// Points use the multiplier before it grows, so consecutive evasions earn 10, 20, 30, or 10,
    /// 30, 50 with RAINBOW_SUGAR, until a hit resets the multiplier.
    /// </summary>
    private void ObstacleSucceded()
    {
        _gd.points += (pointsPerPassedObstacle * _gd.evasionMultiplier);
        _gd.pointsPerEvasion += (pointsPerPassedObstacle * _gd.evasionMultiplier);

        if (_gd.equippedUpgradeTypes[(int)UpgradeType.RAINBOW_SUGAR])
        {
            _gd.evasionMultiplier += 2;
        }
        else
        {
            _gd.evasionMultiplier += 1;
        }
    }

    /// <summary>
    /// Each obstacle handler bumps its own counter, scores through ObstacleSucceded and notifies
    /// achievements only if a manager exists.
    /// </summary>
    public void RollUnderObstacle()
    {
        _gd.slidesMode++;
        
        ObstacleSucceded();

        if (AchievementsManager.ThereIsAnActiveInstance())        
            AchievementsManager.instance.data.SlidesDone();
        
    }

    public void JumpOverObstacle()
    {
        _gd.jumpsMode++;

        ObstacleSucceded();

        if (AchievementsManager.ThereIsAnActiveInstance())
            AchievementsManager.instance.data.JumpsDone();
    }

    public void BurnObstacle()
    {
        _gd.burnsMode++;

        ObstacleSucceded();

        if (AchievementsManager.ThereIsAnActiveInstance())
            AchievementsManager.instance.data.BurnsDone();
    }

    public void AvoidObstacle()
    {
        _gd.obstacleAvoided++;

        ObstacleSucceded();

        if (AchievementsManager.ThereIsAnActiveInstance())
            AchievementsManager.instance.data.EvasionDone();
    }

    #endregion

    private void OnNotDeadlyHit()
    {
        gameCamera.Shake(1f, 50f, 0.5f);
    }

    private void OnDeadlyHit()
    {
        // The guard keeps later hits from restarting the timer or saving again.
        if (!_gameOver)
        {
            //on game over
            gameCamera.Shake(1f, 50f, 0.5f);

            _gameOverTimer = timeBeforeGameover;
            _gameOver = true;

            if (AchievementsManager.instance.data != null)
            {
                AchievementsManager.instance.data.CommitDirtyAchievements();
            }

            _gd.Save();
        }
    }

    #region Gems and PowerUP Colletion

    /// <summary>
    /// gemValue feeds the gem totals, but the points are a flat amount per pickup: with multiplier
    /// 3, a pickup earns 15 points whatever gemValue is.
    /// </summary>
    private void GemCollected(int gemValue)
    {
        GameData.instance.gems += gemValue;
        _gd.AddGemInaSingleRun(gemValue);

        _gd.points += pointsPerGemCollection * _gd.evasionMultiplier;
        _gd.pointsPerGemsCollection += pointsPerGemCollection * _gd.evasionMultiplier;
        mainCharacterController.GemCollected(gemValue);
    }

    public void RubyCollected(int gemValue)
    {
        GemCollected(gemValue);

        if (AchievementsManager.ThereIsAnActiveInstance())
            AchievementsManager.instance.data.RubyCollected();
    }

    public void SapphireCollected(int gemValue)
    {
        GemCollected(gemValue);

        if (AchievementsManager.ThereIsAnActiveInstance())
            AchievementsManager.instance.data.SapphireCollected();
    }

    public void EmeraldCollected(int gemValue)
    {
        GemCollected(gemValue);

        if (AchievementsManager.ThereIsAnActiveInstance())
            AchievementsManager.instance.data.EmeraldCollected();
    }

    public void OnyxCollected(int gemValue)
    {
        GemCollected(gemValue);

        if (AchievementsManager.ThereIsAnActiveInstance())
            AchievementsManager.instance.data.OnyxCollected();
    }

    public void DiamondCollected(int gemValue)
    {
        GemCollected(gemValue);

        if (AchievementsManager.ThereIsAnActiveInstance())
            AchievementsManager.instance.data.DiamondCollected();
    }

    /// <summary>
    /// Adds to total points only, with no category subtotal.
    /// </summary>
    public void PowerUpCollected()
    {
        _gd.powerUpsCollected++;
        _gd.points += pointsPerGemCollection * _gd.evasionMultiplier;
    }

    #endregion
}

/*
 * Runs the game-over screen. It counts distance, gems, evasion points and total up from zero over
 * pointsScrollTime seconds of unscaled time, and shows a delayed new-record effect when the run
 * ties or beats the best score. FillValues reports the score and posts social messages each time
 * the screen opens: from Start the first time and from OnEnable after that, since Unity calls the
 * first OnEnable before Start. The two completion handlers set which menu opens first and reload
 * the named level.
 */
using UnityEngine;

public class GameOverUIManager : IgnoreTimeScale
{
    public string levelName;

    public UILabel distanceReachedLabel;
    public UILabel distanceReachedValue;

    public UILabel gemsCollectedLabel;
    public UILabel gemsCollectedValue;

    public UILabel maxEvasionLabel;
    public UILabel maxEvasionValue;

    public UILabel totalLabel;
    public UILabel totalValue;

    public UIPanel topLeftHudPanel;
    public UIPanel topRightHudPanel;
    public UIPanel bottomLeftHudPanel;
    public UIPanel bottomRightHudPanel;

    public UIPanel leftHudPanel;
    public UIPanel rightHudPanel;
    public UIPanel tutorialHudPanel;

    public GameObject topLeftMenuPanel;
    public string topLeftPanelAnimationName;

    public GameObject topRightMenuPanel;
    public string topRightPanelAnimationName;

    public GameObject bottomMenuPanel;
    public string bottomPanelAnimationName;

    public UILabel newRecordLabel;
    public float newRecordDelay = 1.5f;
    public ParticleSystem newRecordParticles;

    bool _started = false;
    GameData _gd;

    float _distReached;
    float _gemColl;
    float _maxEvasion;
    float _totVal;
    float _newRecordTimer;

    public AudioSource audioSource;
    public AudioSource audioSourceHighScore;

    public AudioClip pointsSound;
    public AudioClip newHighScoreSound;

    public float pointsScrollTime;
    float _pointScrollTimer;

    void Start()
    {
        newRecordLabel.enabled = false;
        newRecordLabel.GetComponent<TweenScale>().enabled = false;

        _gd = GameData.instance;

        FillValues();

        _started = true;
    }

    void OnEnable()
    {
        _pointScrollTimer = 0;

        newRecordLabel.enabled = false;
        newRecordLabel.GetComponent<TweenScale>().enabled = false;
        _newRecordTimer = newRecordDelay;

        // The tally sound plays on every enable, including the first one, before Start has run.
        audioSource.PlayOneShot(pointsSound, GameData.instance.soundVolume);

        if (_started)
            FillValues();

    }

    void Update()
    {
        UpdateRealTimeDelta();

        // realTimeDelta comes from NGUI's IgnoreTimeScale base, so the counts still advance while
        // the time scale is zero.
        _pointScrollTimer += realTimeDelta;

        // A tie counts as a record; frames of 0.5 s or longer, such as a load hitch, do not
        // advance the delay.
        if (_gd.bestPoints <= _gd.points && realTimeDelta < 0.5f)
        {
            _newRecordTimer -= realTimeDelta;
            if (_newRecordTimer < 0)
            {
                newRecordLabel.enabled = true;
                newRecordLabel.GetComponent<TweenScale>().Reset();
                newRecordLabel.GetComponent<TweenScale>().Play(true);
                newRecordParticles.Play();
                // MaxValue keeps the timer from dropping below zero again, so the effect plays
                // once per enable; OnEnable restores newRecordDelay.
                _newRecordTimer = float.MaxValue;
                audioSourceHighScore.PlayOneShot(newHighScoreSound, GameData.instance.soundVolume);
            }
        }

        // Mathf.Lerp clamps this to 0..1, so values stop at their totals: with pointsScrollTime 2
        // and 1000 metersRun, 0.5 s shows 250 and 3 s shows 1000.
        float percentComplete = _pointScrollTimer / pointsScrollTime;

        _distReached = Mathf.Lerp(0, _gd.metersRun, percentComplete);
        _gemColl = Mathf.Lerp(0, _gd.GetGemsInASingleRun(), percentComplete);
        _maxEvasion = Mathf.Lerp(0, _gd.pointsPerEvasion, percentComplete);
        _totVal = Mathf.Lerp(0, _gd.points, percentComplete);

        Localization l = Localization.instance;

        // N0 rounds to a whole number with the group separators of the localization culture, for
        // example 1234.6 as 1,235 in an English culture.
        distanceReachedValue.text = _distReached.ToString("N0", Localization.instance.cultureInfo) + " " + l.Get("Meters");
        gemsCollectedValue.text = _gemColl.ToString("N0", Localization.instance.cultureInfo) + " " + l.Get("Gems");
        maxEvasionValue.text = _maxEvasion.ToString("N0", Localization.instance.cultureInfo) + " " + l.Get("Points");

        totalValue.text = _totVal.ToString("N0", Localization.instance.cultureInfo) + " " + l.Get("Points");
    }

    public void OnBackComplete()
    {
        // initialMenu tells the reloaded level which menu to open; Back leads to the main menu,
        // Play Again to the pregame menu.
        _gd.initialMenu = GameData.InitialMenu.MAIN;
        Application.LoadLevel(levelName);
    }

    public void OnPlayAgainComplete()
    {
        _gd.initialMenu = GameData.InitialMenu.PREGAME;
        Application.LoadLevel(levelName);
    }

    void FillValues()
    {
        // Update recomputes these from the timer each frame, so this reset only matters until the
        // next Update.
        _distReached = 0;
        _gemColl = 0;
        _maxEvasion = 0;
        _totVal = 0;

        SocialManager.instance.ReportScore(_gd.points);

        // Same tie rule as the record effect in Update.
        if (_gd.bestPoints <= _gd.points)
        {
            SocialManager.instance.FBPostMessage(
                Localization.instance.Get("SocialHighscoreMessage").Replace("%amount%", _gd.points.ToString()), FacebookCallback);

            SocialManager.instance.TWPostMessage(
                Localization.instance.Get("SocialHighscoreMessage").Replace("%amount%", _gd.points.ToString()));
        }

        // No achievement posts nothing, one posts the singular message, and more than one posts
        // the plural message with %amount% set to the count.
        if (AchievementsManager.instance.achievementsUnlockedLastPlay == 1)
        {
            SocialManager.instance.FBPostMessage(
                Localization.instance.Get("SocialOneAchievementUnlockedMessage"), FacebookCallback);

            SocialManager.instance.TWPostMessage(
                Localization.instance.Get("SocialOneAchievementUnlockedMessage"));
        }
        else if (AchievementsManager.instance.achievementsUnlockedLastPlay > 1)
        {
            SocialManager.instance.FBPostMessage(
                Localization.instance.Get("SocialMoreThanOneAchievementUnlockedMessage").Replace("%amount%", AchievementsManager.instance.achievementsUnlockedLastPlay.ToString()), FacebookCallback);

            SocialManager.instance.TWPostMessage(
                Localization.instance.Get("SocialMoreThanOneAchievementUnlockedMessage").Replace("%amount%", AchievementsManager.instance.achievementsUnlockedLastPlay.ToString()));


        }
    }

    void FacebookCallback(string str, object obj)
    {

    }
}

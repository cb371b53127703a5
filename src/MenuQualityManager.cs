/*
 * Menu counterpart of the in-game quality switcher: each preset sets the engine quality level and
 * a target frame rate, 30 for levels 0 and 1 and 60 for levels 2 and 3, and records the level.
 * Instance lookup follows the same cache, search, create order. Awake only registers the component
 * and applies no preset, so currentQuality reads 0 until a preset runs. No OnDestroy clears the
 * field, but Unity's comparison treats a destroyed component as null, so the getter then searches
 * again.
 */
using UnityEngine;

public class MenuQualityManager : MonoBehaviour
{
    private static MenuQualityManager _instance = null;
    public static MenuQualityManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(MenuQualityManager)) as MenuQualityManager;
            }
            if (_instance == null)
            {
                var go = new GameObject("MenuQualityManager");
                _instance = go.AddComponent(typeof(MenuQualityManager)) as MenuQualityManager;
                Debug.Log("Could not locate an MenuQualityManager object.\n MenuQualityManager was Generated Automaticly.");
            }
            return _instance;
        }
    }
    public static bool ThereIsAnActiveInstance()
    {
        return _instance != null && _instance.gameObject!=null;
    }

    private int _currentQuality;
    public int currentQuality{ get { return _currentQuality; } }

    void Awake()
    {
        _instance = this;
    }

    void ReallySlowDeviceSettings()
    {
        _currentQuality = 0;

        QualitySettings.SetQualityLevel(0);
        Application.targetFrameRate = 30;
    }

    void SlowDeviceSettings()
    {
        _currentQuality = 1;

        QualitySettings.SetQualityLevel(1);
        Application.targetFrameRate = 30;
    }

    void FastDeviceSettings()
    {
        _currentQuality = 2;

        QualitySettings.SetQualityLevel(2);
        Application.targetFrameRate = 60;
    }

    void NextGenDeviceSettings()
    {
        _currentQuality = 3;
        QualitySettings.SetQualityLevel(3);
        Application.targetFrameRate = 60;
    }
}

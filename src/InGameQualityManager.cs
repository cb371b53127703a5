/*
 * Applies one of four rendering presets to the running game and records which one is in effect;
 * each preset sets the engine quality level, which scene lights are active, the ambient colour,
 * the camera far plane and the fog end distance. A static instance is resolved lazily: first the
 * cached field, then a scene search, then a new GameObject with the component added. Awake
 * registers the component and applies the level-1 preset as the starting state, and OnDestroy
 * clears the cached reference.
 */
using UnityEngine;

public class InGameQualityManager : MonoBehaviour
{
    private static InGameQualityManager _instance = null;
    /// <summary>
    /// Adding the component on the created GameObject runs its Awake, which stores it in _instance
    /// and applies the level-1 preset.
    /// </summary>
    public static InGameQualityManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(InGameQualityManager)) as InGameQualityManager;
            }
            if (_instance == null)
            {
                var go = new GameObject("InGameQualityManager");
                _instance = go.AddComponent(typeof(InGameQualityManager)) as InGameQualityManager;
                Debug.Log("Could not locate an InGameQualityManager object.\n InGameQualityManager was Generated Automaticly.");
            }
            return _instance;
        }
    }
    /// <summary>
    /// Only inspects the cached field, so unlike the property it never searches the scene or
    /// creates an object; Unity's overloaded comparison treats a destroyed component as null.
    /// </summary>
    public static bool ThereIsAnActiveInstance()
    {
        return _instance != null && _instance.gameObject!=null;
    }

    public Color ambientColorNoLights;
    public Color ambientColorWithLights;
    public GameObject directionalLight;
    public GameObject omniLight;
    public Camera gameCamera;

    /// <summary>
    /// Always one of 0 to 3, equal to the QualitySettings index the last preset passed.
    /// </summary>
    private int _currentQuality;
    public int currentQuality{ get { return _currentQuality; } }
    public float farPlaneReallySlowDevices = 120.0f;
    public float farPlaneDefault = 200.0f;

    public float fogEndReallySlowDevices = 80.0f;
    public float fogEndDefault = 150.0f;

    /// <summary>
    /// Although this field is serialized, every preset overwrites it, and only the level-0 preset
    /// sets it to false.
    /// </summary>
    public bool _useVariableAmbientColor = true;
    public bool useVariableAmbientColor { get { return _useVariableAmbientColor; } }

    void Awake()
    {
        _instance = this;

        // No higher preset is applied here, so a device starts on level 1 until another preset
        // method runs.
        SlowDeviceSettings();
    }

    void OnDestroy()
    {
        _instance = null;
    }

    /// <summary>
    /// The only preset that turns both lights off and shortens the view: fog ends at 80 and the far
    /// plane sits at 120, against the defaults of 150 and 200.
    /// </summary>
    void ReallySlowDeviceSettings()
    {
        _currentQuality = 0;
        _useVariableAmbientColor = false;

        QualitySettings.SetQualityLevel(0);

        omniLight.active = false;
        directionalLight.active = false;
        RenderSettings.ambientLight = ambientColorNoLights;

        gameCamera.far = farPlaneReallySlowDevices;
        RenderSettings.fogEndDistance = fogEndReallySlowDevices;
    }

    /// <summary>
    /// Keeps the directional light but leaves the omni light off, so it still uses the ambient
    /// colour meant for no lights.
    /// </summary>
    void SlowDeviceSettings()
    {
        _currentQuality = 1;
        _useVariableAmbientColor = true;

        QualitySettings.SetQualityLevel(1);

        // A manager created by code has no lights or camera of its own to set.
        if (omniLight != null) omniLight.active = false;
        if (directionalLight != null) directionalLight.active = true;
        RenderSettings.ambientLight = ambientColorNoLights;

        if (gameCamera != null) gameCamera.far = farPlaneDefault;
        RenderSettings.fogEndDistance = fogEndDefault;
    }

    void FastDeviceSettings()
    {
        _currentQuality = 2;
        _useVariableAmbientColor = true;

        QualitySettings.SetQualityLevel(2);

        omniLight.active = true;
        directionalLight.active = true;
        RenderSettings.ambientLight = ambientColorWithLights;

        gameCamera.far = farPlaneDefault;
        RenderSettings.fogEndDistance = fogEndDefault;
    }

    /// <summary>
    /// Matches the level-2 preset in every setting except the quality index.
    /// </summary>
    void NextGenDeviceSettings()
    {
        _currentQuality = 3;
        _useVariableAmbientColor = true;

        QualitySettings.SetQualityLevel(3);

        omniLight.active = true;
        directionalLight.active = true;
        RenderSettings.ambientLight = ambientColorWithLights;

        gameCamera.far = farPlaneDefault;
        RenderSettings.fogEndDistance = fogEndDefault;
    }
}

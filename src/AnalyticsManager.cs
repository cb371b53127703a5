/*
 * Sends shop and purchase events to Flurry Analytics and keeps its session in step with the app
 * lifecycle. Start creates one FlurryAgent shared by all instances, opens a session and logs a
 * page view. Pausing or quitting ends the session, and resuming opens a new one. ReportEvent wraps
 * a single name-value parameter into a dictionary for logEvent. A persistent singleton is found or
 * created through instance, and Awake destroys duplicates.
 */
using UnityEngine;

public class AnalyticsManager : MonoBehaviour {

    /// <summary>
    /// Event IDs and parameter names are serialized fields, so the Inspector can override these
    /// defaults.
    /// </summary>
    public string ConsumablePackagePurchasedEventID = "ConsumablePackagePurchased";
    public string GemsSpentEventID = "GemsSpent";
    public string ItemBoughtEventID = "ItemBought";

    public string ConsumablePackagePurchasedEventName = "Package";
    public string GemsSpentEventName = "Gems";
    public string ItemBoughtEventName = "Items";

    public string FlurryAndroidAppID = "<FLURRY_APP_ID>";

    /// <summary>
    /// Static, so the agent outlives any single component and is created at most once.
    /// </summary>
    static FlurryAgent flurry = null;

	void Start () {
        if (flurry == null)
            flurry = new FlurryAgent();

        flurry.onStartSession(FlurryAndroidAppID);
        flurry.onPageView();
	}

	/// <summary>
	/// Uses the agent created in Start.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
        if (pause)
            flurry.onEndSession();
        else
            flurry.onStartSession(FlurryAndroidAppID);
	}

    void OnApplicationQuit()
    {
        flurry.onEndSession();
    }

    /// <summary>
    /// Builds a new one-entry dictionary on each call, so every event carries exactly one
    /// parameter.
    /// </summary>
    void _ReportEvent(string eventID, string parameterName, string parameterValue)
    {
        System.Collections.Generic.Dictionary<string, string> tempDict = new System.Collections.Generic.Dictionary<string, string>();
        tempDict.Add(parameterName, parameterValue);
        flurry.logEvent(eventID, tempDict);        
    }

    private static AnalyticsManager _instance;

    public static AnalyticsManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(AnalyticsManager)) as AnalyticsManager;
            }

            if (_instance == null)
            {
                var singletonObject = new GameObject("AnalyticsManager");
                _instance = singletonObject.AddComponent(typeof(AnalyticsManager)) as AnalyticsManager;
                Debug.Log("Could not locate an AnalyticsManager object.\n AnalyticsManager was Generated Automaticly.");
            }

            return _instance;
        }
    }

    public static bool ThereIsAnActiveInstance()
    {
        return (_instance != null) && (_instance.gameObject != null);
    }

    void Awake()
    {
        // destroy all new managers (this is the old rule :) )
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
            if (_instance != this)
                Destroy(gameObject);
    }

    public void ReportEvent(string eventID, string parameterName, string parameterValue)
    {
        _ReportEvent( eventID, parameterName, parameterValue);
    }
}

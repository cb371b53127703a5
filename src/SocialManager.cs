using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Gree;
using UnityEngine.SocialPlatforms;


/// <summary>
/// Social manager.
/// 
/// This class serve as an abstract layer between the Social API and the game, it is simpler than GREE API,
/// so, no need to handle delegates :)
/// </summary>
public class SocialManager : MonoBehaviour
{
	public const int SOCIAL_NONE = 0;
	public const int SOCIAL_GREE = 1;
	public const int SOCIAL_APPLE = 2;

	public enum SocialRegistered { GREE_PLATFORM = SOCIAL_GREE, GAME_CENTER = SOCIAL_APPLE }

	static bool _initialized = false;
	bool _started = false;
	
	int _socialSelected = SOCIAL_NONE;

	IAchievement[] _achievements;
	bool _debugStringDirty = true;
	string _debugString = "";

	// GREE Variables
	public string LEADERBOARD_ID = "";
	
	// Apple Game Center IDs.
	public string PrettyStoneSocialPlatformID = "0";
	public string ShinyStonesSocialPlatformID = "0";
	public string SparklyStonesSocialPlatformID = "0";
	public string GemRookieSocialPlatformID = "0";
	public string GemFinderSocialPlatformID = "0";
	public string GemSeekerSocialPlatformID = "0";
	public string GemHunterSocialPlatformID = "0";
	public string AllMineSocialPlatformID = "0";
	public string GreedyDragonSocialPlatformID = "0";
	public string TreasureMasterSocialPlatformID = "0";
	public string LittleLegsSocialPlatformID = "0";
	public string RunDinkRunSocialPlatformID = "0";
	public string KeepOnRunninSocialPlatformID = "0";
	public string UnstoppableSocialPlatformID = "0";
	public string MarathonMasterSocialPlatformID = "0";
	public string HopperSocialPlatformID = "0";
	public string JumperSocialPlatformID = "0";
	public string OnAPogoStickSocialPlatformID = "0";
	public string KangarooSocialPlatformID = "0";
	public string IsItABirdSocialPlatformID = "0";
	public string DuckSocialPlatformID = "0";
	public string SlideTackleSocialPlatformID = "0";
	public string UnderCoverSocialPlatformID = "0";
	public string MudSlideSocialPlatformID = "0";
	public string DrifterSocialPlatformID = "0";
	public string SparkSpitterSocialPlatformID = "0";
	public string LittleFlameSocialPlatformID = "0";
	public string BurningBreathSocialPlatformID = "0";
	public string FurnaceFaceSocialPlatformID = "0";
	public string InfernoSocialPlatformID = "0";
	public string LittleRedGemsSocialPlatformID = "0";
	public string CrismonCollectionSocialPlatformID = "0";
	public string EssenceOfFlameSocialPlatformID = "0";
	public string DragonTongueSocialPlatformID = "0";
	public string GiltRubySocialPlatformID = "0";
	public string LittleBlueGemsSocialPlatformID = "0";
	public string AzureCollectionSocialPlatformID = "0";
	public string OceanHeartSocialPlatformID = "0";
	public string DeepBlueSocialPlatformID = "0";
	public string GiltSapphireSocialPlatformID = "0";
	public string LittleGreenGemsSocialPlatformID = "0";
	public string VerdantCollectionSocialPlatformID = "0";
	public string ShamrockSocialPlatformID = "0";
	public string GreenEyedMonsterSocialPlatformID = "0";
	public string GiltEmeraldSocialPlatformID = "0";
	public string LittleBlackGemsSocialPlatformID = "0";
	public string EbonCollectionSocialPlatformID = "0";
	public string BlackMoonSocialPlatformID = "0";
	public string TotalEclipseSocialPlatformID = "0";
	public string GiltOnyxSocialPlatformID = "0";
	public string LittleWhiteGemsSocialPlatformID = "0";
	public string AlabasterCollectionSocialPlatformID = "0";
	public string LittleStarsSocialPlatformID = "0";
	public string AGirlBestFriendSocialPlatformID = "0";
	public string GiltDiamondSocialPlatformID = "0";
	public string SidestepSocialPlatformID = "0";
	public string SlalomSocialPlatformID = "0";
	public string CantTouchThisSocialPlatformID = "0";
	public string BulletTimeSocialPlatformID = "0";


	private static SocialManager _instance = null;


	/// <summary>
	/// Through this object you access all the properties and methods of the SocialManager class, as follows:
	/// 
	/// SocialManager.instance.zalvavelMethod()
	/// </summary>
	public static SocialManager instance
	{
		get
		{
			if(_instance == null)
			{	
				// If there is no SocialManager object, look for one in the scene!
				_instance = FindObjectOfType(typeof(SocialManager)) as SocialManager;
			}
			
			// If there is no SocialManager in the Scene, we're stucked!
			if(_instance == null)
			{
				Debug.Log("Could not locate an SocialManager object!!! Add a SocialManager to the root");
			}
			
			return _instance;
		}
	}
	
	public static bool ThereIsAnActiveInstance()
	{
		// Unlike instance, this never searches the scene, so it is false until Awake or instance
		// has set the singleton.
		return (_instance != null && _instance.gameObject != null);
	}


	void Awake()
	{
		// The first instance survives scene loads. Later copies destroy their own GameObject.
		if(_instance == null)
		{
			//If I am the first instance, make me the Singleton
			_instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else if(_instance != null && _instance != this)
		{ 
			//If a Singleton already exists and you find
			//another reference in scene, destroy it!
			Destroy(this.gameObject);
		}
		
		if(!_initialized)
		{
			FBInit();
			TWInit();
		}
	}
	
	void OnApplicationPause()
	{	
		// Only sync on pause after Start has run, so the achievements data is not touched during
		// startup.
		if(!_started)
		{
			return;
		}
		
		// Sync achievements
		if(AchievementsManager.instance.data != null)
		{
			AchievementsManager.instance.data.CommitDirtyAchievements();
			AchievementsManager.instance.Save();
		}
	}

	void OnApplicationQuit()
	{
		// Log out on quit only when authorized, dismissing the widget first.
		if( Authorizer.IsAuthorized() )
		{	
			Widget.Dismiss();
			Authorizer.DirectLogout(OnGreeLoggedOut, OnGreeLoggedOutError);
		}
	}
	
	void Start()
	{
		_started = true;
	}
	
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}
	
	/// <summary>
	/// This method sets the Local (offline) social
	/// </summary>
	public void SetLocalSocial()
	{
		_socialSelected = SOCIAL_NONE;
	}

	/// <summary>
	/// This method logs out of the GREE platform and keeps the local social.
	/// </summary>
	public void SetAppleGameCenter()
	{
		// Do we have anything else?
		if(Authorizer.IsAuthorized())
		{
			Authorizer.DirectLogout(OnGreeLoggedOut, OnGreeLoggedOutError);
		}
		
		_socialSelected = SOCIAL_NONE;
	}

	/// <summary>
	/// This method enables the GREE Social platform.
	/// </summary>
	public void SetGREEPlatform()
	{
		// Acts as a toggle: calling it while GREE is selected logs out and falls back to local.
		if(_socialSelected == SOCIAL_GREE)
		{	
			// Simply logs out, user is now using the local social platform
			Authorizer.DirectLogout(OnGreeLoggedOut, OnGreeLoggedOutError);	
			_socialSelected = SOCIAL_NONE;
		}
		else
		{
			Social.Active = null;
	
			_socialSelected = SOCIAL_GREE;
			Social.Active = null;
			
			// This method will handle the signup if not already
			Authorizer.DirectLogin( OnGreeLoggedIn, OnGreeLoggedInError, Gree.User.UserGrade.AUTHORIZED );
		}
	}
	
	/// <summary>
	/// This method handles the Gree platform logout
	/// </summary>
	public void SocialGreeLogout()
	{
		// IF the player is still authenticated from Gree, logout of Gree platform
		if( Authorizer.IsAuthorized() )
		{
			Authorizer.DirectLogout(OnGreeLoggedOut, OnGreeLoggedOutError);
		}
		
		if(_socialSelected == SOCIAL_GREE)
		{
			_socialSelected = SOCIAL_NONE;
		}
	}


	public bool IsAppleGameCentersAvailable()
	{
		return false;
	}

	public bool IsGreeAvailable()
	{
		return true; // We assume that the device is always registered.
	}
	
	public bool IsGreeAuthorized()
	{
		return Authorizer.IsAuthorized();
	}
	
	/// <summary>
	/// This method returns a list of "IUserProfile" from selected social platform, ordered by the given PlayerID list.
	/// </summary>
	/// <param name="usersID">
	/// List of "PlayerID".
	/// </param>
	/// <param name="callback">
	/// Callback that carries an array of "IUserProfile" object.
	/// </param>
	public void GetUsersDescription(string[] usersID, Action<IUserProfile[]> callback)
	{
		if(_socialSelected == SOCIAL_APPLE)
		{
			GetAppleUsersDescription(usersID, callback);
		}
		else if(_socialSelected == SOCIAL_GREE)
		{
			GetGreeUsersDescription(usersID, callback);
		}
		else
		{
			callback(null);
		}
	}
	
	/// <summary>
	/// Gets the achievements information as array of "IAchievement".
	/// </summary>
	/// <param name="callback">
	/// Callback that carries an array of "IAchievements".
	/// </param>
	public void GetAchievementProgress(Action<IAchievement[]> callback)
	{
		if(_socialSelected == SOCIAL_APPLE)
		{
			GetAppleAchievementProgress(delegate(IAchievement[] remoteAch) {
				IAchievement[] localAch = AchievementsManager.instance.data.GetAsLocalAchievements();
				
				// Update local
				if(localAch.Length > remoteAch.Length)
				{	
					foreach (var remoteAchiv in remoteAch)
					{
						foreach (var localAchiv in localAch)
						{
							if(remoteAchiv.id == localAchiv.id)
							{
								localAchiv.percentCompleted = remoteAchiv.percentCompleted;
							}
						}
					}
					callback(localAch);
				}
				else
				{
					callback(remoteAch);
				}
				
			});
		}
		else if(_socialSelected == SOCIAL_GREE)
		{
			GetGreeAchievementProgress(delegate(IAchievement[] remoteAch) {
				IAchievement[] localAch = AchievementsManager.instance.data.GetAsLocalAchievements();
				
				// Update local
				if(localAch.Length > remoteAch.Length)
				{	
					foreach (var remoteAchiv in remoteAch)
					{
						foreach (var localAchiv in localAch)
						{
							if(remoteAchiv.id == localAchiv.id)
							{
								localAchiv.percentCompleted = remoteAchiv.percentCompleted;
							}
						}
					}
					callback(localAch);
				}
				else
				{
					callback(remoteAch);
				}
				
			});
		}
		else
		{
			callback(AchievementsManager.instance.data.GetAsLocalAchievements());
		}
	}
	
	/// <summary>
	/// Reports the achievement with ID to follow current social platform length.
	/// </summary>
	/// <param name="achievementID">
	/// Achievement "ID". If social is Game Center, please consider it includes the game prefix,
	/// i.e: "myAwesomeGame.achivementID", this is due historical reasons and is subject to be removed in future revissions.
	/// </param>
	/// <param name="progress">
	/// Percent of completed, double value between 0.0 and 100.0.
	/// </param>
	public void ReportAchievementProgress(string achievementID, double progress)
	{
		// Clamp to 0..100. For example, 150 becomes 100 and -5 becomes 0.
		if(progress > 100.0)
		{
			progress = 100.0f;
		}
		else if(progress < 0.0)
		{
			progress = 0.0f;
		}
		
		// If social is not "NONE", achievementID will be mapped (if possible) to social platform ID.
		if(_socialSelected != SOCIAL_NONE)
		{
			// After mapping, an unmapped key becomes "", and the cached-list lookup then treats it
			// as unknown.
			achievementID = instance.GetSocialPlatformID(achievementID);
		}
		
		// Only report while progress is greater than current.
		if(!IsBestAchievementProgress(achievementID, progress))
		{
			return;
		}
		
		if(_socialSelected == SOCIAL_APPLE)
		{
			ReportAppleAchievementProgress(achievementID, progress);
		}
		else if(_socialSelected == SOCIAL_GREE)
		{
			ReportGreeAchievementProgress(achievementID, progress);
		}
	}
	
	/// <summary>
	/// Returns true when the progress should be sent and, on success, raises the cached percent so
	/// the same value is sent only once. For example, with 50 cached, 60 returns true and caches
	/// 60, and a second 60 returns false. Before any achievement list has arrived it always returns
	/// false, so nothing is reported until then. An ID that is not in the cached list returns true.
	/// </summary>
	bool IsBestAchievementProgress(string achievementID, double progress)
	{
		if(_achievements == null) return false;
		
		foreach (var ach in _achievements)
		{
			if(ach.id == achievementID)
			{
				if(progress > ach.percentCompleted)
				{
					ach.percentCompleted	 = progress;
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		// No achievement found, update.
		return true;
	}

	/// <summary>
	/// This method unlocks the Test achievement so we can debug when they happen requires setting up
	/// first a valid achievement ID in the instance inspector panel (Gree Social). This method is
	/// provided so we can fastly check if the Achivements are correctly been send / shown into the Leaderboards
	/// </summary>
	public void UnlockTestAchievement(string id)
	{
		ReportAchievementProgress(id, 100);
	}


	public void ResetAchievementProgress(string id)
	{
		// Platform reset works on platform IDs, so the local key is mapped first. In local mode
		// nothing is reset.
		if(_socialSelected != SOCIAL_NONE)
		{
			id = GetSocialPlatformID(id);
		}
		
		if(_socialSelected == SOCIAL_APPLE)
		{
			ResetAppleAchievementProgress(id);
		}
		else if(_socialSelected == SOCIAL_GREE)
		{
			ResetGreeAchievementProgress(id);
		}
	}
	
	public void LockAchievement(string id)
	{
		ResetAchievementProgress(id);
	}


	public void LockAllAchievement()
	{
		string localID;
		
		// Each platform ID is mapped to its local key, and LockAchievement maps it back. Duplicate
		// IDs therefore collapse onto the earliest key.
		foreach (var socialID in GetSocialPlatformIDList())
		{
			localID = GetAchievementStringID(socialID);
			LockAchievement(localID);
			AchievementsManager.instance.SetAsUnDone(localID);
		}
	}


	/// Score Section


	/// <summary>
	/// Reports the score for current social platform.
	/// </summary>
	/// <param name="score">
	/// Long value representing the score for "my" user
	/// </param>
	public void ReportScore(long score)
	{
		// If social is active (different than "NONE") report score to current social platform
		if(_socialSelected == SOCIAL_APPLE)
		{
			ReportAppleScore(score);
		}
		else if(_socialSelected == SOCIAL_GREE)
		{
			ReportGreeScore(score);
		}
	}
	
	public void SendTestScore()
	{
		ReportScore(100L);
	}
	
	/// <summary>
	/// Loads the scores for given parameters. 
	/// </summary>
	/// <param name="timescope">
	/// A value of "TimeScope" enumeratio that indicates the time span to be considered,
	/// valid values are: "Today", "Week" and "AllTime".
	/// </param>
	/// <param name="userscope">
	/// A value of "UserScope" enumeration that indicates the range of people to be considered,
	/// valid values are: "Global" and "FriendsOnly".
	/// </param>
	/// <param name="range">
	/// A "Range" struct containing the start point and the amount of records to fetch, currently the service
	/// has a limited range of 20 records each (1-20).
	/// </param>
	/// <param name="callback">
	/// A callback to handle a list of "IScore" and "My" score.
	/// </param>
	public void LoadScoreWithMy(TimeScope timescope, UserScope userscope, Range range, Action<IScore[], IScore> callback)
	{
		// If social is active (different than "NONE") report score to current social platform
		if(_socialSelected == SOCIAL_APPLE)
		{
			LoadAppleScoreWithMy(timescope, userscope, range, callback);
		}
		else if(_socialSelected == SOCIAL_GREE)
		{
			LoadGreeScoreWithMy(timescope, userscope, range, callback);
		}
		else
		{
			// No social
			LocalScore[] scores = new LocalScore[0];
			callback(scores, new LocalScore("", 0L, "", 0));
		}
	}

	/// <summary>
	/// Shows the dash board for current social platform.
	/// </summary>
	public void ShowDashBoard()
	{
		if(_socialSelected == SOCIAL_APPLE)
		{
			// NONE, 
		}
		else if(_socialSelected == SOCIAL_GREE)
		{
			ShowGreeDashBoard();
		}
	}


	//Facebook and Twitter
	public bool FBIsSessionActive 
	{
		get { return false;}
	}

	public void FBInit()
	{
		
	}
	
	public void FBLogIn()
	{
		
	}

	public void FBLogOut()
	{
		
	}

	public void FBPostMessage(string message, Action<string, object> completionHandler)
	{
		
	}

	

	// Facebook / Twitter delegates.
	public void LoggedinFacebook()
	{
		Debug.Log("SocialManager.LoggedinFacebook");
	}

	bool HaveIPublishPermission()
	{
		List<object> permissions = null; 
		
		bool havePublicActions = false;
		bool havePublicStream = false;

		if (permissions != null) 
		{
			// Look for the new Facebook permission
			foreach(object old_perm in permissions)
			{
				if(old_perm.ToString() == "publish_actions")
				{
					havePublicActions = true;
				}
				else if(old_perm.ToString() == "publish_stream")
				{
					havePublicStream = true;
				}
			}
			
		} // end if
		
		return (havePublicActions && havePublicStream);
	}

	
	public void reauthorizationSucceededEvent()
	{
		Debug.Log("SocialManager.reauthorizationSucceededEvent");
	}
	
	private void reauthorizationFailedEvent(string error)
	{
		Debug.Log("SocialManager.ReauthorizationFailedEvent: " + error);
	}

	public void LoggedinFacebookError( string error )
	{
		Debug.Log("SocialManager.LoggedinFacebookError ERROR! - " + error);
	}

	//Twitter
	public bool TWIsSessionActive
	{		
		get { return false;}
	}

	public void TWInit()
	{
		
	}
	
	public void TWLogIn()
	{
		
	}
	
	public void TWLogOut()
	{
		
	}
	
	public void TWPostMessage(string message)
	{
		
	}

	
	public void LoggedinTwitter()
	{
		
	}

	public void LoggedoutTwitter()
	{
		
	}

	public void LoggedinTwitterError(string msg)
	{
		Debug.Log("SocialManager.LoggedinTwitterError ERROR! - msg");
	}

	public void PostStatusTwitterError(string msg)
	{
		Debug.Log("SocialManager.PostStatusTwitterError ERROR! - msg");
	}




	/// <summary>
	/// Returns current social.
	/// </summary>
	/// <value>
	/// The type of the social selected, if vale is zero, there's no social mode enabled (local).
	/// </value>
	public int socialSelected
	{
		get { return _socialSelected;}
	}
	
	// Achievement list received callback.
	void OnAchievementsListReceived(IAchievement[] achievements) 
	{
		_achievements = achievements;
		
		SyncAchievements();
	}
	
	// Score submitted callback for Game Center. 
	void OnScoreSent(bool success) 
	{
		// Nothing for now.
	}
	
	/// <summary>
	/// Syncs local achievements with social to avoid achievement notification again.
	/// </summary>
	void SyncAchievements()
	{

		string	achievementStringID;
		foreach(IAchievement a in _achievements)
		{
			achievementStringID = GetAchievementStringID(a.id);
			
			if(a.completed)
			{
				if(!AchievementsManager.instance.IsDone(achievementStringID))
				{	
					AchievementsManager.instance.SetAsDone(achievementStringID);
				}
			}
			else
			{	
				// Check if local is already has the achievements set and remote no
				if(AchievementsManager.instance.IsDone(achievementStringID))
				{
					// Local says done but the platform does not, so push 100 to bring the platform
					// up to date.
					ReportAchievementProgress(achievementStringID, 100);
				}
			}
		}
		
		// Check if local has completed achievements that remote lacks, if so we need to update social.
		IAchievement[] localAchievements = AchievementsManager.instance.data.GetAsLocalAchievements();
		
		// Reset at the end of each pass, so each local achievement is checked against the remote
		// list on its own.
		bool remoteHasMore = true;
		foreach (IAchievement locAch in localAchievements)
		{
			if(locAch.completed)
			{ 	
				foreach (var ach in _achievements)
				{
					if(ach.id == locAch.id)
					{
						remoteHasMore = false;
						break;
					}
				}
				
				if(remoteHasMore)
				{
					achievementStringID = GetAchievementStringID(locAch.id);
					// Passes the local key, which ReportAchievementProgress maps back to the
					// platform ID.
					ReportAchievementProgress(achievementStringID, 100);
				}
			}
			
			remoteHasMore = true;
		}	
	}
	
	/// <summary>
	/// Syncs user score with social.
	/// </summary>
	void SyncScore()
	{	
		// Only the player's own score is needed here, so a one-record range is enough.
		LoadScoreWithMy(TimeScope.AllTime, UserScope.Global, new Range(1, 1), ScoreSyncReceived);
	}
	
	void ScoreSyncReceived(IScore[] scores, IScore myscore)
	{
		// The higher of the local and remote best wins. Local is pushed up, and remote is copied
		// down, narrowed to int.
		if(GameData.instance.bestPoints > myscore.value)
		{
			// Send local score, local is greater.
			ReportScore(GameData.instance.bestPoints);
		}
		else if(GameData.instance.bestPoints < myscore.value)
		{
			GameData.instance.bestPoints = (int)myscore.value;
		}
	}
	
	
	// Debug Helpers.
	public bool IsDebugStringDirty()
	{
		return _debugStringDirty;
	}
	
	public string DebugString()
	{
		return _debugString;
	}
	
	public void ResetDebugStringDirty()
	{
		_debugStringDirty = false;
	}
	
	void SetDebugString(string s)
	{
		_debugString = s;
		_debugStringDirty = true;
	}

	void OnAppleLoggedIn(bool success)
	{

	}

	void RefreshAppleAchievements()
	{

	}

	public void GetAppleUsersDescription(string[] usersID, Action<IUserProfile[]> callback)
	{

		// The caller gets the first result. A second load with no IDs follows, and its result is
		// ignored.
		Social.LoadUsers(usersID, delegate(IUserProfile[] users) {
			callback(users);
			Social.LoadUsers( new string[0], delegate(IUserProfile[] users2) {
				
			});
		});
	}
	
	void GetAppleAchievementProgress(Action<IAchievement[]> callback)
	{

	}

	void ReportAppleAchievementProgress(string achievementID, double progress)
	{
	}

	void ResetAppleAchievementProgress(string achievementID)
	{
		
	}

	void OnAppleProgressReported(bool success)
	{
		
	}

	void ReportAppleScore(long score)
	{
		
	}
	
	void OnApplescoreReported(bool success)
	{
		
	}

	public void LoadAppleScoreWithMy(TimeScope timescope, UserScope userscope, Range range, Action<IScore[], IScore> callback)
	{

	}


	void OnGreeLoggedIn(User usr)
	{
		// On a callback without authorization, fall back to local mode instead of leaving GREE
		// selected.
		if( Authorizer.IsAuthorized() )
		{
			Widget.Show( WidgetPosition.TOP_LEFT, true, true );
		
			// The loaded list feeds _achievements, which both reporting and the best-progress
			// check depend on.
			RefreshGreeAchievements();
			SyncScore();
		}
		else
		{
			SetLocalSocial();
		}
	}
	
	void OnGreeLoggedInError(string message)
	{
		Debug.Log("SocialManager.OnGreeLoggedInError - Error: " + message);
	}

	void RefreshGreeAchievements()
	{
		Achievement.LoadAchievements(OnAchievementsListReceived);
	}

	// Logout callback for Gree platform.
	void OnGreeLoggedOut(bool message)
	{
		Widget.Dismiss();
		
		Debug.Log("SocialManager.Logout - " + message);		
	}
	
	// Logout error callback for Gree platform.
	void OnGreeLoggedOutError(string message)
	{
		Debug.Log("SocialManager.OnGreeLoggedOutError - Error: " + message);
	}

	/// <summary>
	/// One load per user. The callback fires only after every load has succeeded. A failed load
	/// never increments the counter, so one failure means the callback never fires. An empty array
	/// also never fires it, because the loop does not run.
	/// </summary>
	public void GetGreeUsersDescription(string[] usersID, Action<IUserProfile[]> callback)
	{
		LocalUserProfile[] userList = new LocalUserProfile[usersID.Length];
		
		int counter = 0;
		
		// Due the nature of the Gree API, there's no method to fetch multiple users, this can be time consuming!.
		for (int i = 0; i < usersID.Length; i++)
		{
			User.LoadUser(usersID[i], delegate(User guser) {
				LocalUserProfile up = new LocalUserProfile(guser.id, guser.nickname);
				
				// Ordered...
				for (int j = 0; j < usersID.Length; j++) {
					if(usersID[j] == guser.id)
					{
						userList[j] = up;
						break;
					}
				}
				
				counter++;
				if(counter == usersID.Length)
				{
					callback(userList);
				}
			},
			delegate(string error) {
				Debug.Log("SocialManager.OnGreeLoggedOutError - Error: Couldn't fetch user: " + error);
			});
		}
	}
	
	void GetGreeAchievementProgress(Action<IAchievement[]> callback)
	{
		Achievement.LoadAchievements(callback);
	}
	
	void ReportGreeAchievementProgress(string achievementID, double progress)
	{
		if( Authorizer.IsAuthorized() )
		{
			
			// Need to find the right achievement from the list
			foreach (IAchievement a in _achievements)
			{
				Achievement ach = (Achievement)a;
				
				if( achievementID.Equals(ach.id) )
				{
					ach.percentCompleted = progress;
					ach.ReportProgress(delegate(bool success) {
					});
					break;
				}
			}

		}
	}
	
	void ResetGreeAchievementProgress(string achievementID)
	{
		// No neeeded as long as we are not allowing LockAchievement
		if( Authorizer.IsAuthorized() && _achievements != null )
		{
			// Need to find the right achievement from the list
			foreach (IAchievement a in _achievements)
			{	
				Achievement ach = (Achievement)a;
				
				if( achievementID.Equals(ach.id) )
				{
					// Reports zero progress for the matching entry only. No match sends nothing.
					ach.percentCompleted = 0;
					ach.ReportProgress(delegate(bool success) {
					});
					break;
				}
			}
		}
	}
	
	void ReportGreeScore(long pt)
	{
		Score newScore = new Score(LEADERBOARD_ID, pt);
		
		newScore.ReportScore(OnGreeScoreReported);
	}
	
	void OnGreeScoreReported(bool success)
	{
		Debug.Log("SocialManager.OnGreeScoreReported - Result: " + success);
	}

	public void LoadGreeScoreWithMy(TimeScope timescope, UserScope userscope, Range range, Action<IScore[], IScore> callback)
	{
		// Fetches leaderboards 1 to 65535 and picks the one whose id equals LEADERBOARD_ID. If
		// none matches, the callback is never invoked.
		Leaderboard.LoadLeaderboards(1, 65535, delegate(ILeaderboard[] leaderboards) {
			
			if(leaderboards == null)
			{
				// 0 Leaderboards?
				callback(null, new LocalScore("", 0L, "", 0));
			}
			else
			{
				foreach (ILeaderboard ilead in leaderboards)
				{
					ILeaderboard leaderb = ilead;
					
					if(leaderb.id == LEADERBOARD_ID)
					{	
						leaderb.timeScope = timescope;
						leaderb.userScope = userscope;	// OPTIONAL ****
						leaderb.range = range;			// OPTIONAL ****
						
						leaderb.LoadScores( delegate(bool success) {
							callback(leaderb.scores, leaderb.localUserScore); 
						});
						
						break;
					}
				}
			}
		});
	}

	/// <summary>
	/// Sends a local "GREE" notification with the given message. Returns if the notif could be sent.
	/// </summary>
	private bool SendGreeLocalNotification(String message)
	{
		// Notification fields are passed by key. The result of Set is returned to the caller.
		Hashtable ht = new Hashtable();
		ht.Add("notifyId", 0);
		ht.Add("message", message);
		ht.Add("interval", 10);
		ht.Add("barTitle", "");
		ht.Add("callbackParam", "");
		ht.Add("title", "");
		return LocalNotification.Set(ht, OnSentGreeLocalNotification);
	}

	/// <summary>
	/// Callback that considers the message that was sent, and the result that was obtained.
	/// </summary>
	/// <param name="message">
	/// Parameters that were sent in the notification.
	/// </param>
	private void OnSentGreeLocalNotification(String message)
	{
		Debug.Log("SocialManager.SendGreeLocalNotification - Result : " + message);
	}
	
	void ShowGreeDashBoard()
	{
		Hashtable ht = new Hashtable();
		// Opens the dashboard for the local user on the configured leaderboard.
		ht.Add("user_id", Platform.GetLocalUser().id);
		ht.Add("KeyMode", "1");
		ht.Add("leaderboard_id", LEADERBOARD_ID);
		
		// Launch
		Dashboard.Launch(ht);
	}
	/// <summary>
	/// This method returns the Social platform associated achievement ID to the string ID passed, so it is needed a way
	/// to declare each achivement in both platforms.
	/// </summary>
	/// <param name="key">
	/// Local achivement ID as string.
	/// </param>
	/// <returns>
	/// Social platform ID as string. (If no match then an empty string is returned)
	/// </returns>
	public string GetSocialPlatformID(string key)
	{		
		if(key == AchievementsManager.PrettyStone) 				return PrettyStoneSocialPlatformID;
		if(key == AchievementsManager.ShinyStones) 				return ShinyStonesSocialPlatformID;
		if(key == AchievementsManager.SparklyStones) 			return SparklyStonesSocialPlatformID;
			
		if(key == AchievementsManager.GemRookie) 				return GemRookieSocialPlatformID;
		if(key == AchievementsManager.GemFinder) 				return GemFinderSocialPlatformID;
		if(key == AchievementsManager.GemSeeker) 				return GemSeekerSocialPlatformID;
		if(key == AchievementsManager.GemHunter) 				return GemHunterSocialPlatformID;
		if(key == AchievementsManager.AllMine) 					return AllMineSocialPlatformID;
		if(key == AchievementsManager.GreedyDragon) 			return GreedyDragonSocialPlatformID;
		if(key == AchievementsManager.TreasureMaster) 			return TreasureMasterSocialPlatformID;
			
		if(key == AchievementsManager.LittleLegs) 				return LittleLegsSocialPlatformID;
		if(key == AchievementsManager.RunDinkRun) 				return RunDinkRunSocialPlatformID;
		if(key == AchievementsManager.KeepOnRunnin) 			return KeepOnRunninSocialPlatformID;
		if(key == AchievementsManager.Unstoppable) 				return UnstoppableSocialPlatformID;
		if(key == AchievementsManager.MarathonMaster) 			return MarathonMasterSocialPlatformID;
		if(key == AchievementsManager.Hopper) 					return HopperSocialPlatformID;
		if(key == AchievementsManager.Jumper) 					return JumperSocialPlatformID;
		if(key == AchievementsManager.OnAPogoStick) 			return OnAPogoStickSocialPlatformID;
		if(key == AchievementsManager.Kangaroo) 				return KangarooSocialPlatformID;
		if(key == AchievementsManager.IsItABird) 				return IsItABirdSocialPlatformID;
		if(key == AchievementsManager.Duck) 					return DuckSocialPlatformID;
		if(key == AchievementsManager.SlideTackle) 				return SlideTackleSocialPlatformID;
		if(key == AchievementsManager.UnderCover) 				return UnderCoverSocialPlatformID;
		if(key == AchievementsManager.MudSlide) 				return MudSlideSocialPlatformID;
		if(key == AchievementsManager.Drifter) 					return DrifterSocialPlatformID;
			
		if(key == AchievementsManager.SparkSpitter) 			return SparkSpitterSocialPlatformID;
		if(key == AchievementsManager.LittleFlame) 				return LittleFlameSocialPlatformID;
		if(key == AchievementsManager.BurningBreath) 			return BurningBreathSocialPlatformID;
		if(key == AchievementsManager.FurnaceFace) 				return FurnaceFaceSocialPlatformID;
		if(key == AchievementsManager.Inferno) 					return InfernoSocialPlatformID;
		if(key == AchievementsManager.LittleRedGems) 			return LittleRedGemsSocialPlatformID;
		if(key == AchievementsManager.CrismonCollection) 		return CrismonCollectionSocialPlatformID;
		if(key == AchievementsManager.EssenceOfFlame) 			return EssenceOfFlameSocialPlatformID;
		if(key == AchievementsManager.DragonTongue) 			return DragonTongueSocialPlatformID;
		if(key == AchievementsManager.GiltRuby) 				return GiltRubySocialPlatformID;
		if(key == AchievementsManager.LittleBlueGems) 			return LittleBlueGemsSocialPlatformID;
		if(key == AchievementsManager.AzureCollection) 			return AzureCollectionSocialPlatformID;
		if(key == AchievementsManager.OceanHeart) 				return OceanHeartSocialPlatformID;
		if(key == AchievementsManager.DeepBlue) 				return DeepBlueSocialPlatformID;
		if(key == AchievementsManager.GiltSapphire) 			return GiltSapphireSocialPlatformID;
		if(key == AchievementsManager.LittleGreenGems) 			return LittleGreenGemsSocialPlatformID;
		if(key == AchievementsManager.VerdantCollection) 		return VerdantCollectionSocialPlatformID;
		if(key == AchievementsManager.Shamrock) 				return ShamrockSocialPlatformID;
		if(key == AchievementsManager.GreenEyedMonster) 		return GreenEyedMonsterSocialPlatformID;
		if(key == AchievementsManager.GiltEmerald) 				return GiltEmeraldSocialPlatformID;
		if(key == AchievementsManager.LittleBlackGems) 			return LittleBlackGemsSocialPlatformID;
		if(key == AchievementsManager.EbonCollection) 			return EbonCollectionSocialPlatformID;
		if(key == AchievementsManager.BlackMoon) 				return BlackMoonSocialPlatformID;
		if(key == AchievementsManager.TotalEclipse) 			return TotalEclipseSocialPlatformID;
		if(key == AchievementsManager.GiltOnyx) 				return GiltOnyxSocialPlatformID;
		if(key == AchievementsManager.LittleWhiteGems) 			return LittleWhiteGemsSocialPlatformID;
		if(key == AchievementsManager.AlabasterCollection) 		return AlabasterCollectionSocialPlatformID;
		if(key == AchievementsManager.LittleStars) 				return LittleStarsSocialPlatformID;
		if(key == AchievementsManager.AGirlBestFriend) 			return AGirlBestFriendSocialPlatformID;
		if(key == AchievementsManager.GiltDiamond) 				return GiltDiamondSocialPlatformID;
			
		if(key == AchievementsManager.Sidestep) 				return SidestepSocialPlatformID;
		if(key == AchievementsManager.Slalom) 					return SlalomSocialPlatformID;
		if(key == AchievementsManager.CantTouchThis) 			return CantTouchThisSocialPlatformID;
		if(key == AchievementsManager.BulletTime) 				return BulletTimeSocialPlatformID;
				
		return "";
	}

	/// <summary>
	/// Reverse lookup from a platform ID to the local key. The first matching field wins, so if
	/// several fields hold the same ID (they all start as "0") every one resolves to the earliest
	/// entry. An unknown ID returns "".
	/// </summary>
	public string GetAchievementStringID(string key)
	{
		#region Socials IDs

		if(key == PrettyStoneSocialPlatformID) 					return AchievementsManager.PrettyStone;
		if(key == ShinyStonesSocialPlatformID) 					return AchievementsManager.ShinyStones;
		if(key == SparklyStonesSocialPlatformID) 				return AchievementsManager.SparklyStones;
		if(key == GemRookieSocialPlatformID) 					return AchievementsManager.GemRookie;
		if(key == GemFinderSocialPlatformID) 					return AchievementsManager.GemFinder;
		if(key == GemSeekerSocialPlatformID) 					return AchievementsManager.GemSeeker;
		if(key == GemHunterSocialPlatformID) 					return AchievementsManager.GemHunter;
		if(key == AllMineSocialPlatformID) 						return AchievementsManager.AllMine;
		if(key == GreedyDragonSocialPlatformID) 				return AchievementsManager.GreedyDragon;
		if(key == TreasureMasterSocialPlatformID) 				return AchievementsManager.TreasureMaster;
		
		if(key == LittleLegsSocialPlatformID) 					return AchievementsManager.LittleLegs;
		if(key == RunDinkRunSocialPlatformID) 					return AchievementsManager.RunDinkRun;
		if(key == KeepOnRunninSocialPlatformID) 				return AchievementsManager.KeepOnRunnin;
		if(key == UnstoppableSocialPlatformID) 					return AchievementsManager.Unstoppable;
		if(key == MarathonMasterSocialPlatformID) 				return AchievementsManager.MarathonMaster;
		if(key == HopperSocialPlatformID) 						return AchievementsManager.Hopper;
		if(key == JumperSocialPlatformID) 						return AchievementsManager.Jumper;
		if(key == OnAPogoStickSocialPlatformID) 				return AchievementsManager.OnAPogoStick;
		if(key == KangarooSocialPlatformID) 					return AchievementsManager.Kangaroo;
		if(key == IsItABirdSocialPlatformID) 					return AchievementsManager.IsItABird;
		if(key == DuckSocialPlatformID) 						return AchievementsManager.Duck;
		if(key == SlideTackleSocialPlatformID) 					return AchievementsManager.SlideTackle;
		if(key == UnderCoverSocialPlatformID) 					return AchievementsManager.UnderCover;
		if(key == MudSlideSocialPlatformID) 					return AchievementsManager.MudSlide;
		if(key == DrifterSocialPlatformID) 						return AchievementsManager.Drifter;
		
		if(key == SparkSpitterSocialPlatformID) 				return AchievementsManager.SparkSpitter;
		if(key == LittleFlameSocialPlatformID) 					return AchievementsManager.LittleFlame;
		if(key == BurningBreathSocialPlatformID) 				return AchievementsManager.BurningBreath;
		if(key == FurnaceFaceSocialPlatformID) 					return AchievementsManager.FurnaceFace;
		if(key == InfernoSocialPlatformID) 						return AchievementsManager.Inferno;
		if(key == LittleRedGemsSocialPlatformID) 				return AchievementsManager.LittleRedGems;
		if(key == CrismonCollectionSocialPlatformID) 			return AchievementsManager.CrismonCollection;
		if(key == EssenceOfFlameSocialPlatformID) 				return AchievementsManager.EssenceOfFlame;
		if(key == DragonTongueSocialPlatformID) 				return AchievementsManager.DragonTongue;
		if(key == GiltRubySocialPlatformID) 					return AchievementsManager.GiltRuby;
		if(key == LittleBlueGemsSocialPlatformID) 				return AchievementsManager.LittleBlueGems;
		if(key == AzureCollectionSocialPlatformID) 				return AchievementsManager.AzureCollection;
		if(key == OceanHeartSocialPlatformID) 					return AchievementsManager.OceanHeart;
		if(key == DeepBlueSocialPlatformID) 					return AchievementsManager.DeepBlue;
		if(key == GiltSapphireSocialPlatformID) 				return AchievementsManager.GiltSapphire;
		if(key == LittleGreenGemsSocialPlatformID) 				return AchievementsManager.LittleGreenGems;
		if(key == VerdantCollectionSocialPlatformID) 			return AchievementsManager.VerdantCollection;
		if(key == ShamrockSocialPlatformID) 					return AchievementsManager.Shamrock;
		if(key == GreenEyedMonsterSocialPlatformID) 			return AchievementsManager.GreenEyedMonster;
		if(key == GiltEmeraldSocialPlatformID) 					return AchievementsManager.GiltEmerald;
		if(key == LittleBlackGemsSocialPlatformID) 				return AchievementsManager.LittleBlackGems;
		if(key == EbonCollectionSocialPlatformID) 				return AchievementsManager.EbonCollection;
		if(key == BlackMoonSocialPlatformID) 					return AchievementsManager.BlackMoon;
		if(key == TotalEclipseSocialPlatformID) 				return AchievementsManager.TotalEclipse;
		if(key == GiltOnyxSocialPlatformID) 					return AchievementsManager.GiltOnyx;
		if(key == LittleWhiteGemsSocialPlatformID) 				return AchievementsManager.LittleWhiteGems;
		if(key == AlabasterCollectionSocialPlatformID) 			return AchievementsManager.AlabasterCollection;
		if(key == LittleStarsSocialPlatformID) 					return AchievementsManager.LittleStars;
		if(key == AGirlBestFriendSocialPlatformID) 				return AchievementsManager.AGirlBestFriend;
		if(key == GiltDiamondSocialPlatformID) 					return AchievementsManager.GiltDiamond;
		
		if(key == SidestepSocialPlatformID) 					return AchievementsManager.Sidestep;
		if(key == SlalomSocialPlatformID) 						return AchievementsManager.Slalom;
		if(key == CantTouchThisSocialPlatformID) 				return AchievementsManager.CantTouchThis;
		if(key == BulletTimeSocialPlatformID) 					return AchievementsManager.BulletTime;
		
		#endregion

		return "";
	}

	/// <summary>
	/// Gets an array with all the social IDs.
	/// </summary>
	public string[] GetSocialPlatformIDList()
	{
		return new string[] 
		{
			PrettyStoneSocialPlatformID,
			ShinyStonesSocialPlatformID,
			SparklyStonesSocialPlatformID,
			GemRookieSocialPlatformID,
			GemFinderSocialPlatformID,
			GemSeekerSocialPlatformID,
			GemHunterSocialPlatformID,
			AllMineSocialPlatformID,
			GreedyDragonSocialPlatformID,
			TreasureMasterSocialPlatformID,
			LittleLegsSocialPlatformID,
			RunDinkRunSocialPlatformID,
			KeepOnRunninSocialPlatformID,
			UnstoppableSocialPlatformID,
			MarathonMasterSocialPlatformID,
			HopperSocialPlatformID,
			JumperSocialPlatformID,
			OnAPogoStickSocialPlatformID,
			KangarooSocialPlatformID,
			IsItABirdSocialPlatformID,
			DuckSocialPlatformID,
			SlideTackleSocialPlatformID,
			UnderCoverSocialPlatformID,
			MudSlideSocialPlatformID,
			DrifterSocialPlatformID,
			SparkSpitterSocialPlatformID,
			LittleFlameSocialPlatformID,
			BurningBreathSocialPlatformID,
			FurnaceFaceSocialPlatformID,
			InfernoSocialPlatformID,
			LittleRedGemsSocialPlatformID,
			CrismonCollectionSocialPlatformID,
			EssenceOfFlameSocialPlatformID,
			DragonTongueSocialPlatformID,
			GiltRubySocialPlatformID,
			LittleBlueGemsSocialPlatformID,
			AzureCollectionSocialPlatformID,
			OceanHeartSocialPlatformID,
			DeepBlueSocialPlatformID,
			GiltSapphireSocialPlatformID,
			LittleGreenGemsSocialPlatformID,
			VerdantCollectionSocialPlatformID,
			ShamrockSocialPlatformID,
			GreenEyedMonsterSocialPlatformID,
			GiltEmeraldSocialPlatformID,
			LittleBlackGemsSocialPlatformID,
			EbonCollectionSocialPlatformID,
			BlackMoonSocialPlatformID,
			TotalEclipseSocialPlatformID,
			GiltOnyxSocialPlatformID,
			LittleWhiteGemsSocialPlatformID,
			AlabasterCollectionSocialPlatformID,
			LittleStarsSocialPlatformID,
			AGirlBestFriendSocialPlatformID,
			GiltDiamondSocialPlatformID,
			SidestepSocialPlatformID,
			SlalomSocialPlatformID,
			CantTouchThisSocialPlatformID,
			BulletTimeSocialPlatformID,
		};
	}

}

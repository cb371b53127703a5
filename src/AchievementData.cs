public class AchievementData {

	#region Achievement state variabes
	
	/// <summary>
	/// Holds one entry for every achievement ID, all starting as false; Save, Load and
	/// GetAsLocalAchievements walk this dictionary.
	/// </summary>
	internal System.Collections.Generic.Dictionary<string, bool> _achievements; //main collection of achIevements

	//progress counters for the achievement lines, compared against each achievement's required value
	private int _gemstonesCollected;
	/// <summary>
	/// Holds the best single distance reached, as set by UpdateDistance, not a sum over runs.
	/// </summary>
	private int _distanceTraveled;
	private int _jumpsDone; 
	private int _slidesDone;
	private int _burnsDone;
	private int _rubyCollected;
	private int _sapphireCollected;
	private int _emeraldCollected;
	private int _onyxCollected;
	private int _diamondCollected;
	private int _evasionDone;

	//a set of cached achievements, used to fire the refreshing for different achievements lines
	private string[] _gemstoneAchievements;
	/// <summary>
	/// True when the gemstone line has progress that CommitDirtyAchievements has not yet reported.
	/// </summary>
	private bool _gemstoneDirty;

	private string[] _distanceAchievements;
	private bool _distanceDirty;

	private string[] _jumpAchievements;
	private bool _jumpDirty;

	private string[] _slideAchievements;
	private bool _slideDirty;

	private string[] _burnsAchievements;
	private bool _burnsDirty;

	private string[] _rubyAchievements;
	private bool _rubyDirty;

	private string[] _sapphireAchievements;
	private bool _sapphireDirty;

	private string[] _emeraldAchievements;
	private bool _emeraldDirty;

	private string[] _onyxAchievements;
	private bool _onyxDirty;

	private string[] _diamondAchievements;
	private bool _diamondDirty;

	private string[] _evasionAchievements;
	private bool _evasionDirty;

	#endregion

	/// <summary>
	/// Create a new instance of this class, initializing all the collections
	/// </summary>
	public AchievementData () {
		//create the list of achievements (dictionary)
		// we use a dictionary so we can track we have all the achievements and their states
		_achievements = new System.Collections.Generic.Dictionary <string, bool> ();
		// initilizing all ids as non achieved
		//tier 1
		_achievements.Add( AchievementsManager.PrettyStone, false );
		// Dictionary.Add throws on a duplicate key, so every ID constant must be distinct or the
		// constructor fails.
		_achievements.Add( AchievementsManager.ShinyStones, false );
		_achievements.Add( AchievementsManager.SparklyStones, false );
		//tier 2
		_achievements.Add( AchievementsManager.GemRookie, false );
		_achievements.Add( AchievementsManager.GemFinder, false );
		_achievements.Add( AchievementsManager.GemSeeker, false );
		_achievements.Add( AchievementsManager.GemHunter, false );
		//tier 3
		_achievements.Add( AchievementsManager.AllMine, false );
		_achievements.Add( AchievementsManager.GreedyDragon, false );
		_achievements.Add( AchievementsManager.TreasureMaster, false );
		//dist
		_achievements.Add( AchievementsManager.LittleLegs, false );
		_achievements.Add( AchievementsManager.RunDinkRun, false );
		_achievements.Add( AchievementsManager.KeepOnRunnin, false );
		_achievements.Add( AchievementsManager.Unstoppable, false );
		_achievements.Add( AchievementsManager.MarathonMaster, false );
		//jump
		_achievements.Add( AchievementsManager.Hopper, false );
		_achievements.Add( AchievementsManager.Jumper, false );
		_achievements.Add( AchievementsManager.OnAPogoStick, false );
		_achievements.Add( AchievementsManager.Kangaroo, false );
		_achievements.Add( AchievementsManager.IsItABird, false );
		//slide
		_achievements.Add( AchievementsManager.Duck, false );
		_achievements.Add( AchievementsManager.SlideTackle, false );
		_achievements.Add( AchievementsManager.UnderCover, false );
		_achievements.Add( AchievementsManager.MudSlide, false );
		_achievements.Add( AchievementsManager.Drifter, false );
		//burn
		_achievements.Add( AchievementsManager.SparkSpitter, false );
		_achievements.Add( AchievementsManager.LittleFlame, false );
		_achievements.Add( AchievementsManager.BurningBreath, false );
		_achievements.Add( AchievementsManager.FurnaceFace, false );
		_achievements.Add( AchievementsManager.Inferno, false );
		//Ruby
		_achievements.Add( AchievementsManager.LittleRedGems, false );
		_achievements.Add( AchievementsManager.CrismonCollection, false );
		_achievements.Add( AchievementsManager.EssenceOfFlame, false );
		_achievements.Add( AchievementsManager.DragonTongue, false );
		_achievements.Add( AchievementsManager.GiltRuby, false );
		//Sapphire
		_achievements.Add( AchievementsManager.LittleBlueGems, false );
		_achievements.Add( AchievementsManager.AzureCollection, false );
		_achievements.Add( AchievementsManager.OceanHeart, false );
		_achievements.Add( AchievementsManager.DeepBlue, false );
		_achievements.Add( AchievementsManager.GiltSapphire, false );
		//Emerald
		_achievements.Add( AchievementsManager.LittleGreenGems, false );
		_achievements.Add( AchievementsManager.VerdantCollection, false );
		_achievements.Add( AchievementsManager.Shamrock, false );
		_achievements.Add( AchievementsManager.GreenEyedMonster, false );
		_achievements.Add( AchievementsManager.GiltEmerald, false );
		//Onyx
		_achievements.Add( AchievementsManager.LittleBlackGems, false );
		_achievements.Add( AchievementsManager.EbonCollection, false );
		_achievements.Add( AchievementsManager.BlackMoon, false );
		_achievements.Add( AchievementsManager.TotalEclipse, false );
		_achievements.Add( AchievementsManager.GiltOnyx, false );
		//Diamond
		_achievements.Add( AchievementsManager.LittleWhiteGems, false );
		_achievements.Add( AchievementsManager.AlabasterCollection, false );
		_achievements.Add( AchievementsManager.LittleStars, false );
		_achievements.Add( AchievementsManager.AGirlBestFriend, false );
		_achievements.Add( AchievementsManager.GiltDiamond, false );
		//evasion
		_achievements.Add( AchievementsManager.Sidestep, false );
		_achievements.Add( AchievementsManager.Slalom, false );
		_achievements.Add( AchievementsManager.CantTouchThis, false );
		_achievements.Add( AchievementsManager.BulletTime, false);
		
		//gemstone achievements
		_gemstoneAchievements = new string[] {
			AchievementsManager.PrettyStone,
			AchievementsManager.ShinyStones,
			AchievementsManager.SparklyStones,
			AchievementsManager.GemRookie,
			AchievementsManager.GemFinder,
			AchievementsManager.GemSeeker,
			AchievementsManager.GemHunter,
			AchievementsManager.AllMine,
			AchievementsManager.GreedyDragon,
			AchievementsManager.TreasureMaster
		};
		//global dirty state
		_gemstoneDirty = false;
		
		
		
		//distance achievements
		_distanceAchievements = new string[] {
			AchievementsManager.LittleLegs,
			AchievementsManager.RunDinkRun,
			AchievementsManager.KeepOnRunnin,
			AchievementsManager.Unstoppable,
			AchievementsManager.MarathonMaster
		};
		//global dirty state
		_distanceDirty = false;
		
		
		//jump achievements
		_jumpAchievements = new string[] {
			AchievementsManager.Hopper,
			AchievementsManager.Jumper,
			AchievementsManager.OnAPogoStick,
			AchievementsManager.Kangaroo,
			AchievementsManager.IsItABird
		};
		//global dirty state
		_jumpDirty = false;
		
		
		//slide achievements
		_slideAchievements = new string[] {
			AchievementsManager.Duck,
			AchievementsManager.SlideTackle,
			AchievementsManager.UnderCover,
			AchievementsManager.MudSlide,
			AchievementsManager.Drifter
		};
		//global dirty state
		_slideDirty = false;
		
		//burn achievements
		_burnsAchievements = new string[] {
			AchievementsManager.SparkSpitter,
			AchievementsManager.LittleFlame,
			AchievementsManager.BurningBreath,
			AchievementsManager.FurnaceFace,
			AchievementsManager.Inferno
		};
		//global dirty state
		_burnsDirty = false;
		
		//ruby achievements
		_rubyAchievements = new string[] {
			AchievementsManager.LittleRedGems,
			AchievementsManager.CrismonCollection,
			AchievementsManager.EssenceOfFlame,
			AchievementsManager.DragonTongue,
			AchievementsManager.GiltRuby
		};
		//global dirty state
		_rubyDirty = false;
		
		//saphire achievements
		_sapphireAchievements = new string[] {
			AchievementsManager.LittleBlueGems,
			AchievementsManager.AzureCollection,
			AchievementsManager.OceanHeart,
			AchievementsManager.DeepBlue,
			AchievementsManager.GiltSapphire
		};
		//global dirty state
		_sapphireDirty = false;
		
		//emerald achievements
		_emeraldAchievements = new string[] {
			AchievementsManager.LittleGreenGems,
			AchievementsManager.VerdantCollection,
			AchievementsManager.Shamrock,
			AchievementsManager.GreenEyedMonster,
			AchievementsManager.GiltEmerald
		};
		//global dirty state
		_emeraldDirty = false;
		
		//onyx achievements
		_onyxAchievements = new string[] {
			AchievementsManager.LittleBlackGems,
			AchievementsManager.EbonCollection,
			AchievementsManager.BlackMoon,
			AchievementsManager.TotalEclipse,
			AchievementsManager.GiltOnyx
		};
		//global dirty state
		_onyxDirty = false;
		
		//diamond achievements
		_diamondAchievements = new string[] {
			AchievementsManager.LittleWhiteGems,
			AchievementsManager.AlabasterCollection,
			AchievementsManager.LittleStars,
			AchievementsManager.AGirlBestFriend,
			AchievementsManager.GiltDiamond
		};
		//global dirty state
		_diamondDirty = false;
		
		//evasion achievements
		_evasionAchievements = new string[] {
			AchievementsManager.Sidestep,
			AchievementsManager.Slalom,
			AchievementsManager.CantTouchThis,
			AchievementsManager.BulletTime
		};
		//global dirty state
		_evasionDirty = false;
		
		
	}	// end of AchievementData constructor
	
	
	#region Save and load

	/// <summary>
	/// Save this achievement data to device (counters and achievement states are stored as ints in PlayerPrefs)
	/// </summary>
	public void Save () {
		// Each key is deleted before it is written; the new SetInt value replaces any earlier one
		// under the same key.
		UnityEngine.PlayerPrefs.DeleteKey( "gemsCollected" );
		UnityEngine.PlayerPrefs.SetInt( "gemsCollected", _gemstonesCollected );

		UnityEngine.PlayerPrefs.DeleteKey( "bestDistance" );
		UnityEngine.PlayerPrefs.SetInt( "bestDistance", _distanceTraveled );

		UnityEngine.PlayerPrefs.DeleteKey( "jumpsDone" );
		UnityEngine.PlayerPrefs.SetInt( "jumpsDone", _jumpsDone );

		UnityEngine.PlayerPrefs.DeleteKey( "slidesDone" );
		UnityEngine.PlayerPrefs.SetInt( "slidesDone", _slidesDone );

		UnityEngine.PlayerPrefs.DeleteKey( "burnsDone" );
		UnityEngine.PlayerPrefs.SetInt( "burnsDone", _burnsDone );
		
		UnityEngine.PlayerPrefs.DeleteKey ( "rubyCollected" );
		UnityEngine.PlayerPrefs.SetInt ( "rubyCollected", _rubyCollected );
		
		UnityEngine.PlayerPrefs.DeleteKey ( "sapphireCollected" );
		UnityEngine.PlayerPrefs.SetInt ( "sapphireCollected", _sapphireCollected );
		
		// The key spelling must match the one in Load exactly, or the stored count is not read
		// back.
		UnityEngine.PlayerPrefs.DeleteKey ( "emerdaldCollected" );
		UnityEngine.PlayerPrefs.SetInt ( "emerdaldCollected", _emeraldCollected );
		
		UnityEngine.PlayerPrefs.DeleteKey ( "onyxCollected" );
		UnityEngine.PlayerPrefs.SetInt ( "onyxCollected", _onyxCollected );
		
		UnityEngine.PlayerPrefs.DeleteKey ( "diamondCollected" );
		UnityEngine.PlayerPrefs.SetInt ( "diamondCollected", _diamondCollected );
		
		UnityEngine.PlayerPrefs.DeleteKey ( "evasionDone" );
		UnityEngine.PlayerPrefs.SetInt ( "evasionDone", _evasionDone );
		
		
		
		//go over all the achievements in the dictionary and save them too
		foreach ( System.Collections.Generic.KeyValuePair<string, bool> pair in _achievements ) {
			// Achievement states are stored under their own IDs, so those IDs share one
			// PlayerPrefs namespace with the counter keys above.
			UnityEngine.PlayerPrefs.DeleteKey( pair.Key );
			// Stored as 1 for done and 0 for not done; Load treats only 1 as done.
			UnityEngine.PlayerPrefs.SetInt( pair.Key, _achievements[ pair.Key ] ? 1 : 0 );
		}
	}	// end of Save function
	
	
	/// <summary>
	/// Load this achievement data from the device
	/// </summary>
	public void Load () {
		// A missing key means a first run or cleared data, and the counter starts again from zero.
		if( UnityEngine.PlayerPrefs.HasKey( "gemsCollected" ) ) {
			_gemstonesCollected = UnityEngine.PlayerPrefs.GetInt( "gemsCollected" );
		}
		else {
			_gemstonesCollected = 0;
		}
		
		if( UnityEngine.PlayerPrefs.HasKey( "bestDistance" ) ) {
			_distanceTraveled = UnityEngine.PlayerPrefs.GetInt( "bestDistance" );
		}
		else {
			_distanceTraveled = 0;
		}
		
		if( UnityEngine.PlayerPrefs.HasKey( "jumpsDone" ) ) {
			_jumpsDone = UnityEngine.PlayerPrefs.GetInt( "jumpsDone" );
		}
		else {
			_jumpsDone = 0;
		}
		
		if( UnityEngine.PlayerPrefs.HasKey( "slidesDone" ) ) {
			_slidesDone = UnityEngine.PlayerPrefs.GetInt( "slidesDone" );
		}
		else {
			_slidesDone = 0;
		}
		
		if( UnityEngine.PlayerPrefs.HasKey( "burnsDone" ) ) {
			_burnsDone = UnityEngine.PlayerPrefs.GetInt( "burnsDone" );
		}
		else {
			_burnsDone = 0;
		}
		
		if ( UnityEngine.PlayerPrefs.HasKey ( "rubyCollected" ) ) {
			_rubyCollected = UnityEngine.PlayerPrefs.GetInt ( "rubyCollected" );
		}
		else {
			_rubyCollected = 0;
		}
		
		if ( UnityEngine.PlayerPrefs.HasKey ( "sapphireCollected" ) ) {
			_sapphireCollected = UnityEngine.PlayerPrefs.GetInt ( "sapphireCollected" );
		}
		else {
			_sapphireCollected = 0;
		}
		
		// Uses the same key spelling as Save; both must be kept in step.
		if ( UnityEngine.PlayerPrefs.HasKey ( "emerdaldCollected" ) ) {
			_emeraldCollected = UnityEngine.PlayerPrefs.GetInt ( "emerdaldCollected" );
		}
		else {
			_emeraldCollected = 0;
		}
		
		if ( UnityEngine.PlayerPrefs.HasKey ( "onyxCollected" ) ) {
			_onyxCollected = UnityEngine.PlayerPrefs.GetInt ( "onyxCollected" );
		}
		else {
			_onyxCollected = 0;
		}
		
		if ( UnityEngine.PlayerPrefs.HasKey ( "diamondCollected" ) ) {
			_diamondCollected = UnityEngine.PlayerPrefs.GetInt ( "diamondCollected" );
		}
		else {
			_diamondCollected = 0;
		}
		
		if ( UnityEngine.PlayerPrefs.HasKey ( "evasionDone" ) ) {
			_evasionDone = UnityEngine.PlayerPrefs.GetInt ( "evasionDone" );
		}
		else {
			_evasionDone = 0;
		}
		
		
		
		//recover all the achievements in the dictionary
		System.Collections.Generic.List<string> _achievementKeys = new System.Collections.Generic.List<string>( _achievements.Keys );
		// Iterates over a copy of the keys because writing to the dictionary while enumerating its
		// Keys would throw.
		foreach ( string key in _achievementKeys ) {
			// Only IDs added in the constructor are restored; stored keys for IDs not in the
			// dictionary are ignored.
			if( UnityEngine.PlayerPrefs.HasKey( key ) ) {
				// Any stored value other than 1 reads back as not done.
				_achievements[ key ] = UnityEngine.PlayerPrefs.GetInt( key ) == 1;
			}
			else {
				// An ID with no stored value is reset to not done, overwriting any state set
				// before Load.
				_achievements[ key ] = false;
			}
		}
	}	//end of Load function
	#endregion
	
	/// <summary>
	/// Use to submit offline achievements, builds an array of local achieves based on current achieved
	/// and submit them to Game Center or others
	/// </summary>
	/// <returns> An array of local achieves </returns>
	public UnityEngine.SocialPlatforms.IAchievement[] GetAsLocalAchievements(){
		
		//construct the array of achievements
		UnityEngine.SocialPlatforms.IAchievement[] _achievementList= new UnityEngine.SocialPlatforms.IAchievement[ _achievements.Count ];
		// Index into the result array; the array is sized to the dictionary's count, so one slot
		// is filled for each pair.
		int index = 0;
		//foreach achievement create a local achievement
		foreach ( System.Collections.Generic.KeyValuePair<string, bool> pair in _achievements ) {
			// Each entry is reported as either fully complete (100) or not started (0); partial
			// progress from the counters is not included here.
			_achievementList[ index ] = new LocalAchievement( SocialManager.instance.GetSocialPlatformID(pair.Key), pair.Value == true ? 100f : 0f, false );
			index ++;
		}
		
		// Returns a new array on each call, in the dictionary's enumeration order.
		return _achievementList;
	}	// end of GetAsLocalAchievement
	
	/// <summary>
	/// Reports the progress of every achievement line marked as dirty
	/// </summary>
	public void CommitDirtyAchievements() {
		
		// These locals are shared by every line below and are overwritten before each use.
		double completed = 0d;
		int achieveMaxValue = 0;
		int i = 0;
		
		if ( _gemstoneDirty ) {
			//submit the missing achievements
			for( i=0; i<_gemstoneAchievements.Length; i++ ) {
				// The required count is looked up again on each commit rather than cached, so it
				// follows whatever AchievementsManager currently returns.
				achieveMaxValue = AchievementsManager.instance.GetAchieveValue( _gemstoneAchievements[i] );
				//calc the completed percent for the message
				completed = (double) _gemstonesCollected / achieveMaxValue * 100d;
				
				//this is were your company versions communicate with library versions
				SocialManager.instance.ReportAchievementProgress( _gemstoneAchievements[i], completed );
			}
			
			// Cleared only after every entry in the line has been reported; the refresh methods
			// set it again on the next counter change.
			_gemstoneDirty = false;
		}
		
		//distance achievements
		if ( _distanceDirty ) {
			//submit the missing achievements
			for( i=0; i<_distanceAchievements.Length; i++ ) {
				achieveMaxValue = AchievementsManager.instance.GetAchieveValue( _distanceAchievements[i] );
				//calc the completed percent for the message
				completed = (double) _distanceTraveled / achieveMaxValue * 100d;
				//this is were your company versions communicate with library versions
				SocialManager.instance.ReportAchievementProgress( _distanceAchievements[i], completed );
			}
			
			_distanceDirty = false;
		}
		
		//jump achievements
		if ( _jumpDirty ) {
			//submit the missing achievements
			for( i=0; i<_jumpAchievements.Length; i++ ) {
				achieveMaxValue = AchievementsManager.instance.GetAchieveValue( _jumpAchievements[i] );
				//calc the completed percent for the message
				completed = (double) _jumpsDone / achieveMaxValue * 100d;
				//this is were your company versions communicate with library versions
				SocialManager.instance.ReportAchievementProgress( _jumpAchievements[i], completed );
			}
			
			_jumpDirty = false;
		}
		
		//slide achievements
		if ( _slideDirty ) {
			//submit the missing achievements
			for( i=0; i<_slideAchievements.Length; i++ ) {
				achieveMaxValue = AchievementsManager.instance.GetAchieveValue( _slideAchievements[i] );
				//calc the completed percent for the message
				completed = (double) _slidesDone / achieveMaxValue * 100d; 
				//this is were your company versions communicate with library versions
				SocialManager.instance.ReportAchievementProgress( _slideAchievements[i], completed );
			}
			
			_slideDirty = false;
		}
		
		//burn achievements
		if ( _burnsDirty ) {
			//submit the missing achievements
			for( i=0; i<_burnsAchievements.Length; i++ ) {
				achieveMaxValue = AchievementsManager.instance.GetAchieveValue( _burnsAchievements[i] );
				//calc the completed percent for the message
				completed = (double) _burnsDone / achieveMaxValue * 100d;
				//this is were your company versions communicate with library versions
				SocialManager.instance.ReportAchievementProgress( _burnsAchievements[i], completed );
			}
			
			_burnsDirty = false;
		}
		
		//ruby achievements
		if ( _rubyDirty ) {
			//submit the missing achievements
			for( i=0; i<_rubyAchievements.Length; i++ ) {
				achieveMaxValue = AchievementsManager.instance.GetAchieveValue( _rubyAchievements[i] );
				//calc the completed percent for the message
				completed = (double) _rubyCollected / achieveMaxValue * 100d;
				
				//this is were your company versions communicate with library versions
				SocialManager.instance.ReportAchievementProgress( _rubyAchievements[i], completed );
			}
			
			_rubyDirty = false;
		}
		
		
		//saphire achievements
		if ( _sapphireDirty ) {
			//submit the missing achievements
			for( i=0; i<_sapphireAchievements.Length; i++ ) {
				achieveMaxValue = AchievementsManager.instance.GetAchieveValue( _sapphireAchievements[i] );
				//calc the completed percent for the message
				completed = (double) _sapphireCollected / achieveMaxValue * 100d;
				
				//this is were your company versions communicate with library versions
				SocialManager.instance.ReportAchievementProgress( _sapphireAchievements[i], completed );
			}
			
			_sapphireDirty = false;
		}
		
		
		//emerald achievements
		if ( _emeraldDirty ) {
			//submit the missing achievements
			for( i=0; i<_emeraldAchievements.Length; i++ ) {
				achieveMaxValue = AchievementsManager.instance.GetAchieveValue( _emeraldAchievements[i] );
				//calc the completed percent for the message
				completed = (double) _emeraldCollected / achieveMaxValue * 100d;
				
				//this is were your company versions communicate with library versions
				SocialManager.instance.ReportAchievementProgress( _emeraldAchievements[i], completed );
			}
			
			_emeraldDirty = false;
		}
		
		//onyx achievements
		if ( _onyxDirty ) {
			//submit the missing achievements
			for( i=0; i<_onyxAchievements.Length; i++ ) {
				achieveMaxValue = AchievementsManager.instance.GetAchieveValue( _onyxAchievements[i] );
				//calc the completed percent for the message
				completed = (double) _onyxCollected / achieveMaxValue * 100d;
				
				//this is were your company versions communicate with library versions
				SocialManager.instance.ReportAchievementProgress( _onyxAchievements[i], completed );
			}
			
			_onyxDirty = false;
		}
		
		//diamond achievements
		if ( _diamondDirty ) {
			//submit the missing achievements
			for( i=0; i<_diamondAchievements.Length; i++ ) {
				achieveMaxValue = AchievementsManager.instance.GetAchieveValue( _diamondAchievements[i] );
				//calc the completed percent for the message
				completed = (double) _diamondCollected / achieveMaxValue * 100d;
				
				//this is were your company versions communicate with library versions
				SocialManager.instance.ReportAchievementProgress( _diamondAchievements[i], completed );
			}
			
			_diamondDirty = false;
		}
		
		//evasion achievements
		if ( _evasionDirty ) {
			//submit the missing achievements
			for( i=0; i<_evasionAchievements.Length; i++ ) {
				achieveMaxValue = AchievementsManager.instance.GetAchieveValue( _evasionAchievements[i] );
				//calc the completed percent for the message
				completed = (double) _evasionDone / achieveMaxValue * 100d;
				
				//this is were your company versions communicate with library versions
				SocialManager.instance.ReportAchievementProgress( _evasionAchievements[i], completed );
			}
			
			_evasionDirty = false;
		}
		
		
	}	// end of CommitDirtyAchievements
	
	
	
	#region Real time data updates
	
	/// <summary>
	/// Re-runs the award check on every line without changing any counter, for example after Load
	/// has restored the counts.
	/// </summary>
	public void RefreshAchievements() {
		//refresh the state of all achievements
		RefreshGemstoneCollectedAchievement ();
		// Runs the distance check against the distance value currently held in memory.
		RefreshDistanceAchievement ();
		RefreshJumpsDoneAchievement ();
		RefreshSlidesDoneAchievement ();
		RefreshBurnsDoneAchievement ();
		RefreshRubyCollectedAchievement ();
		RefreshSapphireCollectedAchievement ();
		RefreshEmeraldCollectedAchievement ();
		RefreshOnyxCollectedAchievement ();
		RefreshDiamondCollectedAchievement ();
		RefreshEvasionDoneAchievement ();
	}	// end of RefreshAchievements
	
	
	/// <summary>
	/// Call to add to the gem collected this time and refresh achievemnt states
	/// </summary>
	public void GemstoneCollected() {
		// Every colored gem also passes through here, so this counter is the total of all gem
		// types plus any plain gems.
		_gemstonesCollected ++;
		RefreshGemstoneCollectedAchievement ();
	}	//end of GemstoneCollected	
	
	private void RefreshGemstoneCollectedAchievement() {
		//we assure this dirty state is true in the class so any network submit triggered
		//will propertly update achievement state
		_gemstoneDirty = true;
		//state achievements
		int achieveValue = 0;
		bool awardAchieve = false;
		double completed = 0d;
		//check all achievements associated to the items for completion
		//the cached achievements array X the dictionary
		for( int i=0; i<_gemstoneAchievements.Length; i++ ) {
			
			// The required count for this entry; the entry is awarded once the counter reaches it.
			achieveValue = AchievementsManager.instance.GetAchieveValue( _gemstoneAchievements[i] );
			
			//if the achieve is not done and the vakue requirement is met, we award it
			if ( !AchievementsManager.instance.IsDone( _gemstoneAchievements[i] ) &&
			    _gemstonesCollected >= achieveValue ) {
				// Once any entry in this loop is awarded, this stays true for the rest of the
				// loop, so that entry and every later entry in the line is reported with its
				// current percentage.
				awardAchieve = true;
				//cancel any pending due network operations
				_gemstoneDirty = false;
				//mark the achievement as done
				AchievementsManager.instance.SetAsDone( _gemstoneAchievements[i] );
			}
			
			//network reporting
			//submit the changed value
			if ( awardAchieve == true ) {
				//calc the completed percent for the message
				completed = (double) _gemstonesCollected / achieveValue * 100d;
				//this is were your company versions communicate with library versions
				SocialManager.instance.ReportAchievementProgress( _gemstoneAchievements[i], completed );
			}
		}
	}	//end of RefreshGemstoneCollectedAchievement
			
	
	/// <summary>
	/// Updates the distance.
	/// </summary>
	/// <param name="distance">Distance.</param> 
	public void UpdateDistance( int distance ) {
		// Distance only moves forward: a value equal to or below the best so far is ignored, and
		// no refresh or dirty flag is triggered.
		if ( _distanceTraveled >= distance ) {
			return;
		}
		// Stores the furthest distance reached, not a running sum, so the distance line compares
		// against the single best value.
		_distanceTraveled = distance;
		RefreshDistanceAchievement ();
	}	//end of UpdateDistance
	
	private void RefreshDistanceAchievement() {
		//we assure this dirty state is true in the class so any network submit triggered
		//will propertly update achievement state
		_distanceDirty = true;
		//state achievements
		int achieveValue = 0;
		bool awardAchieve = false;
		double completed = 0d;
		//check all achievements associated to the items for completion
		//the cached achievements array X the dictionary
		for( int i=0; i<_distanceAchievements.Length; i++ ) {
			
			// Looked up per entry, so each distance achievement keeps its own target.
			achieveValue = AchievementsManager.instance.GetAchieveValue( _distanceAchievements[i] );
			
			//if the achieve is not done and the vakue requirement is met, we award it
			if ( !AchievementsManager.instance.IsDone( _distanceAchievements[i] ) &&
			    _distanceTraveled >= achieveValue ) {
				// From this entry on, every later distance entry is reported in this pass.
				awardAchieve = true;
				
				//cancel any pending due network operations
				_distanceDirty = false;
				//mark the achievement as done
				AchievementsManager.instance.SetAsDone( _distanceAchievements[i] );
			}
			
			//network reporting
			//submit the changed value
			if ( awardAchieve == true ) {
				//calc the completed percent for the message
				completed = (double) _distanceTraveled / achieveValue * 100d;
				//this is were your company versions communicate with library versions
				SocialManager.instance.ReportAchievementProgress( _distanceAchievements[i], completed );
			}
		}
	}	//end of RefreshDistanceAchievement
	
	
	
	#region BadAss Achievements
	
	/// <summary>
	/// Increases the number of jumps done and refresh related achievements
	/// </summary>
	public void JumpsDone() {
		//increase the jumps count
		_jumpsDone ++;		
		//if needed issue network changes to achievements
		RefreshJumpsDoneAchievement ();
	}
	
	// use to update the state of the dependant achievement
	private void RefreshJumpsDoneAchievement() {
		//we assure this dirty state is true in the class so any network submit triggered
		//will propertly update achievement state
		_jumpDirty = true;
		//state achievement
		int achieveValue = 0;
		bool awardAchieve = false;
		double completed = 0d;
		//check all achievements associated to the items for completion
		//the cached achievements array X the dictionary
		for( int i=0; i<_jumpAchievements.Length; i++ ) {
			
			achieveValue = AchievementsManager.instance.GetAchieveValue( _jumpAchievements[i] );
			
			//if the achieve is not done and the vakue requirement is met, we award it
			if ( !AchievementsManager.instance.IsDone( _jumpAchievements[i] ) &&
			    _jumpsDone >= achieveValue ) {
				// From here on, every later jump entry is also reported during this pass.
				awardAchieve = true;
				
				//cancel any pending due network operations
				_jumpDirty = false;
				//mark the achievement as done
				AchievementsManager.instance.SetAsDone( _jumpAchievements[i] );
			}
			
			//network reporting
			//submit the changed value
			if ( awardAchieve == true ) {
				//calc the completed percent for the message
				completed = (double) _jumpsDone / achieveValue * 100d;
				//this is were your company versions communicate with library versions
				SocialManager.instance.ReportAchievementProgress( _jumpAchievements[i], completed );
			}
		}
	}	//end of RefreshJumpAchievements

	/// <summary>
	/// Call to add to the slide count this time and refresh achievements
	/// </summary>
	public void SlidesDone() {
		//increase the count
		_slidesDone ++;
		
		//if needed issue network changes to achievements
		RefreshSlidesDoneAchievement ();
	}
	
	// use to update the state of the dependant achievement
	private void RefreshSlidesDoneAchievement() {
		//we assure this dirty state is true in the class so any network submit triggered
		//will propertly update achievement state
		_slideDirty = true;
		//state achievement
		int achieveValue = 0;
		// Same reporting rule as the other lines: it stays true after the first award in the loop.
		bool awardAchieve = false;
		double completed = 0d;
		//check all achievements associated to the items for completion
		//the cached achievements array X the dictionary
		for( int i=0; i<_slideAchievements.Length; i++ ) {
			
			achieveValue = AchievementsManager.instance.GetAchieveValue( _slideAchievements[i] );
			
			//if the achieve is not done and the vakue requirement is met, we award it
			if ( !AchievementsManager.instance.IsDone( _slideAchievements[i] ) &&
			    _slidesDone >= achieveValue ) {
				awardAchieve = true;
				
				//cancel any pending due network operations
				_slideDirty = false;
				//mark the achievement as done
				AchievementsManager.instance.SetAsDone( _slideAchievements[i] );
			}
			
			//network reporting
			//submit the changed value
			if ( awardAchieve == true ) {
				//calc the completed percent for the message
				completed = (double) _slidesDone / achieveValue * 100d;
				//this is were your company versions communicate with library versions
				SocialManager.instance.ReportAchievementProgress( _slideAchievements[i], completed );
			}
		}
	}	//end of RefreshSlidesDoneAchievement
		

	/// <summary>
	/// Call to add to the burn done this time and refresh achievemnt states
	/// </summary>
	public void BurnsDone() {
		//increase the count
		_burnsDone ++;
		//if needed issue network changes to achievements
		RefreshBurnsDoneAchievement ();
	}
	
	// use to update the state of the dependant achievement
	private void RefreshBurnsDoneAchievement() {
		//we assure this dirty state is true in the class so any network submit triggered
		//will propertly update achievement state
		_burnsDirty = true;
		//state achievement
		int achieveValue = 0;
		// Same reporting rule as the other lines: it stays true after the first award in the loop.
		bool awardAchieve = false;
		double completed = 0d;
		//check all achievements associated to the items for completion
		//the cached achievements array X the dictionary
		for( int i=0; i<_burnsAchievements.Length; i++ ) {
			
			achieveValue = AchievementsManager.instance.GetAchieveValue( _burnsAchievements[i] );
			
			//if the achieve is not done and the vakue requirement is met, we award it
			if ( !AchievementsManager.instance.IsDone( _burnsAchievements[i] ) &&
			    _burnsDone >= achieveValue ) {
				awardAchieve = true;
				
				//cancel any pending due network operations
				_burnsDirty = false;
				//mark the achievement as done
				AchievementsManager.instance.SetAsDone( _burnsAchievements[i] );
			}
			
			//network reporting
			//submit the changed value
			if ( awardAchieve == true ) {
				//calc the completed percent for the message
				completed = (double) _burnsDone / achieveValue * 100d;
				//this is were your company versions communicate with library versions
				SocialManager.instance.ReportAchievementProgress( _burnsAchievements[i], completed );
			}
		}
	}	//end of RefreshBurnsDoneAchievement
	
	#endregion
	#region Ruby Achievements
	
	/// <summary>
	/// Call to add to the ruby collected this time and refresh achievemnt states
	/// </summary>
	public void RubyCollected() {
		//update gems count
		GemstoneCollected ();
		// The total gem count is raised first, so the gemstone line is checked before the ruby
		// line.
		_rubyCollected ++;
		//if needed issue network changes to achievements
		RefreshRubyCollectedAchievement ();
	}
	
	private void RefreshRubyCollectedAchievement() {
		//we assure this dirty state is true in the class so any network submit triggered
		//will propertly update achievement state
		_rubyDirty = true;
		//state achievement
		int achieveValue = 0;
		// Same reporting rule as the other lines: it stays true after the first award in the loop.
		bool awardAchieve = false;
		double completed = 0d;
		//check all achievements associated to the items for completion
		//the cached achievements array X the dictionary
		for( int i=0; i<_rubyAchievements.Length; i++ ) {
			
			achieveValue = AchievementsManager.instance.GetAchieveValue( _rubyAchievements[i] );
			
			//if the achieve is not done and the vakue requirement is met, we award it
			if ( !AchievementsManager.instance.IsDone( _rubyAchievements[i] ) &&
			    _rubyCollected >= achieveValue ) {
				awardAchieve = true;
				//cancel any pending due network operations
				_rubyDirty = false;
				//mark the achievement as done
				AchievementsManager.instance.SetAsDone( _rubyAchievements[i] );
			}
			
			//network reporting
			//submit the changed value
			if ( awardAchieve == true ) {
				//calc the completed percent for the message
				completed = (double) _rubyCollected / achieveValue * 100d;
				
				//this is were your company versions communicate with library versions
				SocialManager.instance.ReportAchievementProgress( _rubyAchievements[i], completed );
			}
		}
	}	//end of RefreshRubyCollectedAchievement
		
	#endregion
	#region saphire Achievements
	
	/// <summary>
	/// Call to add to the sapphire collected this time and refresh achievemnt states
	/// </summary>
	public void SapphireCollected() {
		//update gems count
		GemstoneCollected ();
		// The total gem count is raised first, so the gemstone line is checked before the sapphire
		// line.
		_sapphireCollected ++;
		//if needed issue network changes to achievements
		RefreshSapphireCollectedAchievement ();
	}
	
	private void RefreshSapphireCollectedAchievement() {
		//we assure this dirty state is true in the class so any network submit triggered
		//will propertly update achievement state
		_sapphireDirty = true;
		//state achievement
		int achieveValue = 0;
		// Same reporting rule as the other lines: it stays true after the first award in the loop.
		bool awardAchieve = false;
		double completed = 0d;
		//check all achievements associated to the items for completion
		//the cached achievements array X the dictionary
		for( int i=0; i<_sapphireAchievements.Length; i++ ) {
			
			achieveValue = AchievementsManager.instance.GetAchieveValue( _sapphireAchievements[i] );
			
			//if the achieve is not done and the vakue requirement is met, we award it
			if ( !AchievementsManager.instance.IsDone( _sapphireAchievements[i] ) &&
			    _sapphireCollected >= achieveValue ) {
				awardAchieve = true;
				
				//cancel any pending due network operations
				_sapphireDirty = false;
				//mark the achievement as done
				AchievementsManager.instance.SetAsDone( _sapphireAchievements[i] );
			}
			
			//network reporting
			//submit the changed value
			if ( awardAchieve == true ) {
				//calc the completed percent for the message
				completed = (double) _sapphireCollected / achieveValue * 100d;
				
				//this is were your company versions communicate with library versions
				SocialManager.instance.ReportAchievementProgress( _sapphireAchievements[i], completed );
			}
		}
	}	//end of RefreshSapphireAchievement
		
	#endregion
	#region emerald Achievements
	
	/// <summary>
	/// Call to add to the emerald collected this time and refresh achievemnt states
	/// </summary>
	public void EmeraldCollected() {
		//update gems count
		GemstoneCollected ();
		// The total gem count is raised first, so the gemstone line is checked before the emerald
		// line.
		_emeraldCollected ++;
		//if needed issue network changes to achievements
		RefreshEmeraldCollectedAchievement ();
	}
	
	private void RefreshEmeraldCollectedAchievement() {
		//we assure this dirty state is true in the class so any network submit triggered
		//will propertly update achievement state
		_emeraldDirty = true;
		//state achievement
		int achieveValue = 0;
		// Same reporting rule as the other lines: it stays true after the first award in the loop.
		bool awardAchieve = false;
		double completed = 0d;
		//check all achievements associated to the items for completion
		//the cached achievements array X the dictionary
		for( int i=0; i<_emeraldAchievements.Length; i++ ) {
			
			achieveValue = AchievementsManager.instance.GetAchieveValue( _emeraldAchievements[i] );
			
			//if the achieve is not done and the vakue requirement is met, we award it
			if ( !AchievementsManager.instance.IsDone( _emeraldAchievements[i] ) &&
			    _emeraldCollected >= achieveValue ) {
				awardAchieve = true;
				
				//cancel any pending due network operations
				_emeraldDirty = false;
				//mark the achievement as done
				AchievementsManager.instance.SetAsDone( _emeraldAchievements[i] );
			}
			
			//network reporting
			//submit the changed value
			if ( awardAchieve == true ) {
				//calc the completed percent for the message
				completed = (double) _emeraldCollected / achieveValue * 100d;
				
				//this is were your company versions communicate with library versions
				SocialManager.instance.ReportAchievementProgress( _emeraldAchievements[i], completed );
			}
		}
	}	//end of RefreshEmerdoldAchievement
		
	#endregion
	#region onyx Achievements
	
	/// <summary>
	/// Call to add to the onyx collected this time and refresh achievemnt states
	/// </summary>
	public void OnyxCollected() {
		//update gems count
		GemstoneCollected ();
		// The total gem count is raised first, so the gemstone line is checked before the onyx
		// line.
		_onyxCollected ++;
		//if needed issue network changes to achievements
		RefreshOnyxCollectedAchievement ();
	}
	
	private void RefreshOnyxCollectedAchievement() {
		//we assure this dirty state is true in the class so any network submit triggered
		//will propertly update achievement state
		_onyxDirty = true;
		//state achievement
		int achieveValue = 0;
		// Same reporting rule as the other lines: it stays true after the first award in the loop.
		bool awardAchieve = false;
		double completed = 0d;
		//check all achievements associated to the items for completion
		//the cached achievements array X the dictionary
		for( int i=0; i<_onyxAchievements.Length; i++ ) {
			
			achieveValue = AchievementsManager.instance.GetAchieveValue( _onyxAchievements[i] );
			
			//if the achieve is not done and the vakue requirement is met, we award it
			if ( !AchievementsManager.instance.IsDone( _onyxAchievements[i] ) &&
			    _onyxCollected >= achieveValue ) {
				awardAchieve = true;
				
				//cancel any pending due network operations
				_onyxDirty = false;
				//mark the achievement as done
				AchievementsManager.instance.SetAsDone( _onyxAchievements[i] );
			}
			
			//network reporting
			//submit the changed value
			if ( awardAchieve == true ) {
				//calc the completed percent for the message
				completed = (double) _onyxCollected / achieveValue * 100d;
				
				//this is were your company versions communicate with library versions
				SocialManager.instance.ReportAchievementProgress( _onyxAchievements[i], completed );
			}
		}
	}	//end of RefreshOnyxAchievement
		
		#endregion
		#region diamond Achievements
	
	/// <summary>
	/// Call to add to the diomond collected this time and refresh achievemnt states
	/// </summary>
	public void DiamondCollected() {
		//update gems count
		GemstoneCollected ();
		// The total gem count is raised first, so the gemstone line is checked before the diamond
		// line.
		_diamondCollected ++;
		//if needed issue network changes to achievements
		RefreshDiamondCollectedAchievement ();
	}
	
	private void RefreshDiamondCollectedAchievement() {
		//we assure this dirty state is true in the class so any network submit triggered
		//will propertly update achievement state
		_diamondDirty = true;
		//state achievement
		int achieveValue = 0;
		// Same reporting rule as the other lines: it stays true after the first award in the loop.
		bool awardAchieve = false;
		double completed = 0d;
		//check all achievements associated to the items for completion
		//the cached achievements array X the dictionary
		for( int i=0; i<_diamondAchievements.Length; i++ ) {
			
			achieveValue = AchievementsManager.instance.GetAchieveValue( _diamondAchievements[i] );
			
			//if the achieve is not done and the vakue requirement is met, we award it
			if ( !AchievementsManager.instance.IsDone( _diamondAchievements[i] ) &&
			    _diamondCollected >= achieveValue ) {
				awardAchieve = true;
				
				//cancel any pending due network operations
				_diamondDirty = false;
				//mark the achievement as done
				AchievementsManager.instance.SetAsDone( _diamondAchievements[i] );
			}
			
			//network reporting
			//submit the changed value
			if ( awardAchieve == true ) {
				//calc the completed percent for the message
				completed = (double) _diamondCollected / achieveValue * 100d;
				
				//this is were your company versions communicate with library versions
				SocialManager.instance.ReportAchievementProgress( _diamondAchievements[i], completed );
			}
		}
	}	//end of RefreshDiamondAchievement
		
		#endregion
		#region evasion Achievements

	/// <summary>
	/// Call to add to the evasion done this time and refresh achievements
	/// </summary>
	public void EvasionDone() {
		//increase the count
		_evasionDone ++;
		//if needed issue network changes to achievements
		RefreshEvasionDoneAchievement ();
	}
	
	/// <summary>
	/// Evasions are counted on their own and do not touch the gem total.
	/// </summary>
	private void RefreshEvasionDoneAchievement() {
		//we assure this dirty state is true in the class so any network submit triggered
		//will propertly update achievement state
		_evasionDirty = true;
		//state achievement
		int achieveValue = 0;
		// Same reporting rule as the other lines: it stays true after the first award in the loop.
		bool awardAchieve = false;
		double completed = 0d;
		//check all achievements associated to the items for completion
		//the cached achievements array X the dictionary
		for( int i=0; i<_evasionAchievements.Length; i++ ) {
			
			achieveValue = AchievementsManager.instance.GetAchieveValue( _evasionAchievements[i] );
			
			//if the achieve is not done and the vakue requirement is met, we award it
			if ( !AchievementsManager.instance.IsDone( _evasionAchievements[i] ) &&
			    _evasionDone >= achieveValue ) {
				awardAchieve = true;
				
				//cancel any pending due network operations
				_evasionDirty = false;
				//mark the achievement as done
				AchievementsManager.instance.SetAsDone( _evasionAchievements[i] );
			}
			
			//network reporting
			//submit the changed value
			if ( awardAchieve == true ) {
				//calc the completed percent for the message
				completed = (double) _evasionDone / achieveValue * 100d;
				
				//this is were your company versions communicate with library versions
				SocialManager.instance.ReportAchievementProgress( _evasionAchievements[i], completed );
			}
		}
	}	//end of RefreshEvasionAchievement
		
	#endregion
	#endregion
}

/*
 * Tracks which named achievements are unlocked and turns their keys into display text. One
 * persistent component is found or created through instance, and Awake removes any duplicates.
 * Unlock state lives in an AchievementData object that SetData must supply before IsDone,
 * SetAsDone, SetAsUnDone, Save or Load are used. SetAsDone also counts new unlocks until
 * ResetAchievementsUnlockedLastPlay clears the count. Titles come from Localization by key.
 * Descriptions pick a group template and fill %amount% with the target number that GetAchieveValue
 * maps from the per-key Inspector fields.
 */
using UnityEngine;
using System;

public class AchievementsManager : MonoBehaviour {
	
	/// <summary>
	/// Shared by instance, Awake and ThereIsAnActiveInstance. Unity's overloaded null check also
	/// treats a destroyed component as null, so after the object is destroyed the next read of
	/// instance looks it up or creates it again.
	/// </summary>
	private static AchievementsManager _instance;
	
	/// <summary>
	/// Private, so other code cannot construct the component with new; Unity still creates it
	/// through AddComponent or when a scene loads.
	/// </summary>
	private AchievementsManager() {
	}
	
	/// <summary>
	/// Resolves the singleton lazily. It reuses the cached reference, then searches the loaded
	/// scenes, and only if both fail builds a new GameObject with the component attached. Reading
	/// this property can therefore create an object; use ThereIsAnActiveInstance to check without
	/// that side effect.
	/// </summary>
	public static AchievementsManager instance {
		get {
			if ( _instance == null ) {
				// FindObjectOfType only returns active objects, so a manager on an inactive
				// GameObject is not found here and a new one is made below.
				_instance = FindObjectOfType( typeof( AchievementsManager ) ) as AchievementsManager;
			}
			
			// Reached when no AchievementsManager exists in any loaded scene. AddComponent runs
			// Awake on the new active component, which stores it in _instance and marks it to
			// survive scene loads before the assignment repeats the same reference.
			if ( _instance == null ) {
				var singletonObject = new GameObject( "AchievementsManager" );
				_instance = singletonObject.AddComponent( typeof( AchievementsManager ) ) as AchievementsManager;
				Debug.Log( "Could not locate an AchievementsManager object.\n AchievementsManager was Generated Automaticaly." );
			}
			
			return _instance;
		}
	}
	
	/// <summary>
	/// Checks for a live instance without ever creating one, unlike the instance property.
	/// </summary>
	public static bool ThereIsAnActiveInstance(){
		return _instance != null && _instance.gameObject != null;
	}
	
	#region Action ID

	/// <summary>
	/// Achievement keys, each equal to its field name. The same strings serve as the lookup keys
	/// for Localization, for _data._achievements and for GetAchieveValue, and the if-chains below
	/// compare arguments against these fields' current values by string equality.
	/// </summary>
	public static string PrettyStone					= "PrettyStone";
	public static string ShinyStones					= "ShinyStones";
	public static string SparklyStones					= "SparklyStones";
	public static string GemRookie						= "GemRookie";
	public static string GemFinder						= "GemFinder";
	public static string GemSeeker						= "GemSeeker";
	public static string GemHunter						= "GemHunter";
	public static string AllMine						= "AllMine";
	public static string GreedyDragon					= "GreedyDragon";
	public static string TreasureMaster					= "TreasureMaster";
	public static string LittleLegs						= "LittleLegs";
	public static string RunDinkRun						= "RunDinkRun";
	public static string KeepOnRunnin					= "KeepOnRunnin";
	public static string Unstoppable					= "Unstoppable";
	public static string MarathonMaster					= "MarathonMaster";
	public static string Hopper							= "Hopper";
	public static string Jumper							= "Jumper";
	public static string OnAPogoStick					= "OnAPogoStick";
	public static string Kangaroo						= "Kangaroo";
	public static string IsItABird						= "IsItABird";
	public static string Duck							= "Duck";
	public static string SlideTackle					= "SlideTackle";
	public static string UnderCover						= "UnderCover";
	public static string MudSlide						= "MudSlide";
	public static string Drifter						= "Drifter";
	public static string SparkSpitter					= "SparkSpitter";
	public static string LittleFlame					= "LittleFlame";
	public static string BurningBreath					= "BurningBreath";
	public static string FurnaceFace					= "FurnaceFace";
	public static string Inferno						= "Inferno";
	public static string LittleRedGems					= "LittleRedGems";
	public static string CrismonCollection				= "CrismonCollection";
	public static string EssenceOfFlame					= "EssenceOfFlame";
	public static string DragonTongue					= "DragonTongue";
	public static string GiltRuby						= "GiltRuby";
	public static string LittleBlueGems					= "LittleBlueGems";
	public static string AzureCollection				= "AzureCollection";
	public static string OceanHeart						= "OceanHeart";
	public static string DeepBlue						= "DeepBlue";
	public static string GiltSapphire					= "GiltSapphire";
	public static string LittleGreenGems				= "LittleGreenGems";
	public static string VerdantCollection				= "VerdantCollection";
	public static string Shamrock						= "Shamrock";
	public static string GreenEyedMonster				= "GreenEyedMonster";
	public static string GiltEmerald					= "GiltEmerald";
	public static string LittleBlackGems				= "LittleBlackGems";
	public static string EbonCollection					= "EbonCollection";
	public static string BlackMoon						= "BlackMoon";
	public static string TotalEclipse					= "TotalEclipse";
	public static string GiltOnyx						= "GiltOnyx";
	public static string LittleWhiteGems				= "LittleWhiteGems";
	public static string AlabasterCollection			= "AlabasterCollection";
	public static string LittleStars					= "LittleStars";
	public static string AGirlBestFriend				= "AGirlBestFriend";
	public static string GiltDiamond					= "GiltDiamond";
	public static string Sidestep						= "Sidestep";
	public static string Slalom							= "Slalom";
	public static string CantTouchThis					= "CantTouchThis";
	public static string BulletTime						= "BulletTime";
	public static string ArtfueDodger					= "ArtfueDodger";
	#endregion
	
	/// <summary>
	/// The first instance to wake claims _instance. Any later one destroys its whole GameObject,
	/// which also removes every other component on that object.
	/// </summary>
	void Awake() 
	{
		// destroy all new managers (this is the old rule :) )
		if (_instance == null)
		{
			_instance = this;
			// Keeps the object through scene changes, so _data and the unlock counter persist from
			// one scene to the next.
			DontDestroyOnLoad(gameObject);
		}
		else
		if (_instance != this)
			Destroy(gameObject);
	}
	
	/// <summary>
	/// Unlock flags keyed by achievement name. Stays null until SetData is called.
	/// </summary>
	private AchievementData _data;
	
	/// <summary>
	/// Read-only view of the data; the reference can only be replaced through SetData.
	/// </summary>
	public AchievementData data
	{
		get
		{
			return _data;
		}
	}
	
	/// <summary>
	/// Number of false-to-true changes made by SetAsDone since the last
	/// ResetAchievementsUnlockedLastPlay.
	/// </summary>
	private int _achievementsUnlockedLastPlay = 0;
	
	public int achievementsUnlockedLastPlay
	{
		get
		{
			return _achievementsUnlockedLastPlay;
		}
	}
	
	/// <summary>
	/// Replaces the reference only. Nothing from the previous object is merged in, and the unlock
	/// counter is left unchanged.
	/// </summary>
	public void SetData( AchievementData data){
		this._data = data;
	}
	
	
	/// <summary>
	/// Reads _data directly, so SetData must have run first.
	/// </summary>
	public bool IsDone( string name ){
		return _data._achievements[name];
	}

	/// <summary>
	/// Names missing from _achievements are ignored, so a new key also needs a matching entry in
	/// the data. The counter rises only when the stored flag was false. For example, calling
	/// SetAsDone(Hopper) twice raises it by one, but SetAsUnDone followed by SetAsDone counts
	/// again, because un-marking never lowers it.
	/// </summary>
	public void SetAsDone( string name ){
		if( _data._achievements.ContainsKey( name ) ){
			if( _data._achievements[name] == false ){
				_achievementsUnlockedLastPlay++;
			}
			_data._achievements[name] = true;
		}
	}

	/// <summary>
	/// Clears the flag for known names only and leaves the unlock counter as it is.
	/// </summary>
	public void SetAsUnDone( string name ){
		if( _data._achievements.ContainsKey( name ) ){
			_data._achievements[name] = false;
		}
	}

	/// <summary>
	/// Starts a fresh count of new unlocks.
	/// </summary>
	public void ResetAchievementsUnlockedLastPlay(){
		_achievementsUnlockedLastPlay = 0;
	}
	
	/// <summary>
	/// Save and Load both delegate to _data and throw InvalidOperationException if SetData has not
	/// supplied it.
	/// </summary>
	public void Save(){
		if( _data == null ){
			throw new InvalidOperationException( "Impossibile salvare gli achievement in quanto non sono stati definiti" );
		}
		_data.Save();
	}
	
	public void Load(){
		if( _data == null ){
			throw new InvalidOperationException( "Impossibile salvare gli achievement in quanto non sono stati definiti" );
		}
		_data.Load();
	}

	/// <summary>
	/// Maps a known key to its localized title, using the key itself as the Localization key. Any
	/// other string, including null, never reaches Localization and gives string.Empty.
	/// </summary>
	public string GetLocalizedString(string key){
		if(key == PrettyStone){
			return Localization.instance.Get(PrettyStone);
		}else if(key == ShinyStones){
			return Localization.instance.Get(ShinyStones);
		}else if(key == SparklyStones){
			return Localization.instance.Get(SparklyStones);
		}else if(key == GemRookie){
			return Localization.instance.Get(GemRookie);
		}else if(key == GemFinder){
			return Localization.instance.Get(GemFinder);
		}else if(key == GemSeeker){
			return Localization.instance.Get(GemSeeker);
		}else if(key == GemHunter){
			return Localization.instance.Get(GemHunter);
		}else if(key == AllMine){
			return Localization.instance.Get(AllMine);
		}else if(key == GreedyDragon){
			return Localization.instance.Get(GreedyDragon);
		}else if(key == TreasureMaster){
			return Localization.instance.Get(TreasureMaster);
		}else if(key == LittleLegs){
			return Localization.instance.Get(LittleLegs);
		}else if(key == RunDinkRun){
			return Localization.instance.Get(RunDinkRun);
		}else if(key == KeepOnRunnin){
			return Localization.instance.Get(KeepOnRunnin);
		}else if(key == Unstoppable){
			return Localization.instance.Get(Unstoppable);
		}else if(key == MarathonMaster){
			return Localization.instance.Get(MarathonMaster);
		}else if(key == Hopper){
			return Localization.instance.Get(Hopper);
		}else if(key == Jumper){
			return Localization.instance.Get(Jumper);
		}else if(key == OnAPogoStick){
			return Localization.instance.Get(OnAPogoStick);
		}else if(key == Kangaroo){
			return Localization.instance.Get(Kangaroo);
		}else if(key == IsItABird){
			return Localization.instance.Get(IsItABird);
		}else if(key == Duck){
			return Localization.instance.Get(Duck);
		}else if(key == SlideTackle){
			return Localization.instance.Get(SlideTackle);
		}else if(key == UnderCover){
			return Localization.instance.Get(UnderCover);
		}else if(key == MudSlide){
			return Localization.instance.Get(MudSlide);
		}else if(key == Drifter){
			return Localization.instance.Get(Drifter);
		}else if(key == SparkSpitter){
			return Localization.instance.Get(SparkSpitter);
		}else if(key == LittleFlame){
			return Localization.instance.Get(LittleFlame);
		}else if(key == BurningBreath){
			return Localization.instance.Get(BurningBreath);
		}else if(key == FurnaceFace){
			return Localization.instance.Get(FurnaceFace);
		}else if(key == Inferno){
			return Localization.instance.Get(Inferno);
		}else if(key == LittleRedGems){
			return Localization.instance.Get(LittleRedGems);
		}else if(key == CrismonCollection){
			return Localization.instance.Get(CrismonCollection);
		}else if(key == EssenceOfFlame){
			return Localization.instance.Get(EssenceOfFlame);
		}else if(key == DragonTongue){
			return Localization.instance.Get(DragonTongue);
		}else if(key == GiltRuby){
			return Localization.instance.Get(GiltRuby);
		}else if(key == LittleBlueGems){
			return Localization.instance.Get(LittleBlueGems);
		}else if(key == AzureCollection){
			return Localization.instance.Get(AzureCollection);
		}else if(key == OceanHeart){
			return Localization.instance.Get(OceanHeart);
		}else if(key == DeepBlue){
			return Localization.instance.Get(DeepBlue);
		}else if(key == GiltSapphire){
			return Localization.instance.Get(GiltSapphire);
		}else if(key == LittleGreenGems){
			return Localization.instance.Get(LittleGreenGems);
		}else if(key == VerdantCollection){
			return Localization.instance.Get(VerdantCollection);
		}else if(key == Shamrock){
			return Localization.instance.Get(Shamrock);
		}else if(key == GreenEyedMonster){
			return Localization.instance.Get(GreenEyedMonster);
		}else if(key == GiltEmerald){
			return Localization.instance.Get(GiltEmerald);
		}else if(key == LittleBlackGems){
			return Localization.instance.Get(LittleBlackGems);
		}else if(key == EbonCollection){
			return Localization.instance.Get(EbonCollection);
		}else if(key == BlackMoon){
			return Localization.instance.Get(BlackMoon);
		}else if(key == TotalEclipse){
			return Localization.instance.Get(TotalEclipse);
		}else if(key == GiltOnyx){
			return Localization.instance.Get(GiltOnyx);
		}else if(key == LittleWhiteGems){
			return Localization.instance.Get(LittleWhiteGems);
		}else if(key == AlabasterCollection){
			return Localization.instance.Get(AlabasterCollection);
		}else if(key == LittleStars){
			return Localization.instance.Get(LittleStars);
		}else if(key == AGirlBestFriend){
			return Localization.instance.Get(AGirlBestFriend);
		}else if(key == GiltDiamond){
			return Localization.instance.Get(GiltDiamond);
		}else if(key == Sidestep){
			return Localization.instance.Get(Sidestep);
		}else if(key == Slalom){
			return Localization.instance.Get(Slalom);
		}else if(key == CantTouchThis){
			return Localization.instance.Get(CantTouchThis);
		}else if(key == BulletTime){
			return Localization.instance.Get(BulletTime);
		}else if(key == ArtfueDodger){
			return Localization.instance.Get(ArtfueDodger);
		}
		return string.Empty;
	}

	/// <summary>
	/// Chooses one of eleven group templates by the set the key belongs to, and takes its
	/// _Completed variant when completed is true. It then replaces every %amount% with
	/// GetAchieveValue(key). For example, Jumper with JumperAchieveValue 100 and completed false
	/// yields the JumpsGroup text with each %amount% replaced by 100. Keys in no group return
	/// string.Empty.
	/// </summary>
	public string GetLocalizedDescriptionString(string key, bool completed){
		if( key == PrettyStone || key == ShinyStones || key == SparklyStones || key == GemRookie || key == GemFinder || key == GemSeeker || key == GemHunter || 
		   key == AllMine || key == GreedyDragon || key == TreasureMaster ){
			// The gemstone group covers ten keys; each of the other ten groups covers five, so all
			// sixty keys are handled. A template without %amount% comes back unchanged.
			return (completed ? Localization.instance.Get("GemstonesGroup_Completed") : Localization.instance.Get("GemstonesGroup")).Replace("%amount%", GetAchieveValue(key).ToString());
        }else
        if( key == LittleLegs || key == RunDinkRun || key == KeepOnRunnin || key == Unstoppable || key == MarathonMaster){
            return (completed ? Localization.instance.Get("DistanceGroup_Completed") : Localization.instance.Get("DistanceGroup")).Replace("%amount%", GetAchieveValue(key).ToString());
        }else
        if( key == Hopper || key == Jumper || key == OnAPogoStick || key == Kangaroo || key == IsItABird){
            return (completed ? Localization.instance.Get("JumpsGroup_Completed") : Localization.instance.Get("JumpsGroup")).Replace("%amount%", GetAchieveValue(key).ToString());
        }else
        if( key == Duck || key == SlideTackle || key == UnderCover || key == MudSlide || key == Drifter){
            return (completed ? Localization.instance.Get("RollsGroup_Completed") : Localization.instance.Get("RollsGroup")).Replace("%amount%", GetAchieveValue(key).ToString());
        }else
        if( key == SparkSpitter || key == LittleFlame || key == BurningBreath || key == FurnaceFace || key == Inferno){
            return (completed ? Localization.instance.Get("BurnsGroup_Completed") : Localization.instance.Get("BurnsGroup")).Replace("%amount%", GetAchieveValue(key).ToString());
        }else
        if( key == LittleRedGems || key == CrismonCollection || key == EssenceOfFlame || key == DragonTongue || key == GiltRuby){
            return (completed ? Localization.instance.Get("RubyGroup_Completed") : Localization.instance.Get("RubyGroup")).Replace("%amount%", GetAchieveValue(key).ToString());
        }else
        if( key == LittleBlueGems || key == AzureCollection || key == OceanHeart || key == DeepBlue || key == GiltSapphire){
            return (completed ? Localization.instance.Get("SapphireGroup_Completed") : Localization.instance.Get("SapphireGroup")).Replace("%amount%", GetAchieveValue(key).ToString());
        }else
        if( key == LittleGreenGems || key == VerdantCollection || key == Shamrock || key == GreenEyedMonster || key == GiltEmerald){
            return (completed ? Localization.instance.Get("EmeraldGroup_Completed") : Localization.instance.Get("EmeraldGroup")).Replace("%amount%", GetAchieveValue(key).ToString());
        }else
        if( key == LittleBlackGems || key == EbonCollection || key == BlackMoon || key == TotalEclipse || key == GiltOnyx){
            return (completed ? Localization.instance.Get("OnyxGroup_Completed") : Localization.instance.Get("OnyxGroup")).Replace("%amount%", GetAchieveValue(key).ToString());
        }else
        if( key == LittleWhiteGems || key == AlabasterCollection || key == LittleStars || key == AGirlBestFriend || key == GiltDiamond){
            return (completed ? Localization.instance.Get("DiamondGroup_Completed") : Localization.instance.Get("DiamondGroup")).Replace("%amount%", GetAchieveValue(key).ToString());
        }else
        if( key == Sidestep || key == Slalom || key == CantTouchThis || key == BulletTime || key == ArtfueDodger){
            return (completed ? Localization.instance.Get("EvasionGroup_Completed") : Localization.instance.Get("EvasionGroup")).Replace("%amount%", GetAchieveValue(key).ToString());
        }
        return string.Empty;
	}
	
	/// <summary>
	/// Target amounts shown in descriptions, one per key and grouped as in
	/// GetLocalizedDescriptionString. Unity serializes these public fields, so they are set in the
	/// Inspector and stay 0 unless given a value.
	/// </summary>
	public int PrettyStoneAchieveValue;
	public int ShinyStonesAchieveValue;
	public int SparklyStonesAchieveValue;
	public int GemRookieAchieveValue;
	public int GemFinderAchieveValue;
	public int GemSeekerAchieveValue;
	public int GemHunterAchieveValue;
	public int AllMineAchieveValue;
	public int GreedyDragonAchieveValue;
	public int TreasureMasterAchieveValue;
	
	public int LittleLegsAchieveValue;
	public int RunDinkRunAchieveValue;
	public int KeepOnRunninAchieveValue;
	public int UnstoppableAchieveValue;
	public int MarathonMasterAchieveValue;

	public int HopperAchieveValue;
	public int JumperAchieveValue;
	public int OnAPogoStickAchieveValue;
	public int KangarooAchieveValue;
	public int IsItABirdAchieveValue;
	
	public int DuckAchieveValue;
	public int SlideTackleAchieveValue;
	public int UnderCoverAchieveValue;
	public int MudSlideAchieveValue;
	public int DrifterAchieveValue;
	
	public int SparkSpitterAchieveValue;
	public int LittleFlameAchieveValue;
	public int BurningBreathAchieveValue;
	public int FurnaceFaceAchieveValue;
	public int InfernoAchieveValue;
	
	public int LittleRedGemsAchieveValue;
	public int CrismonCollectionAchieveValue;
	public int EssenceOfFlameAchieveValue;
	public int DragonTongueAchieveValue;
	public int GiltRubyAchieveValue;

	public int LittleBlueGemsAchieveValue;
	public int AzureCollectionAchieveValue;
	public int OceanHeartAchieveValue;
	public int DeepBlueAchieveValue;
	public int GiltSapphireAchieveValue;

	public int LittleGreenGemsAchieveValue;
	public int VerdantCollectionAchieveValue;
	public int ShamrockAchieveValue;
	public int GreenEyedMonsterAchieveValue;
	public int GiltEmeraldAchieveValue;
	
	public int LittleBlackGemsAchieveValue;
	public int EbonCollectionAchieveValue;
	public int BlackMoonAchieveValue;
	public int TotalEclipseAchieveValue;
	public int GiltOnyxAchieveValue;
	
	public int LittleWhiteGemsAchieveValue;
	public int AlabasterCollectionAchieveValue;
	public int LittleStarsAchieveValue;
	public int AGirlBestFriendAchieveValue;
	public int GiltDiamondAchieveValue;
	
	public int SidestepAchieveValue;
	public int SlalomAchieveValue;
	public int CantTouchThisAchieveValue;
	public int BulletTimeAchieveValue;
	public int ArtfueDodgerAchieveValue;
	
	/// <summary>
	/// Returns the target field for key through the same chain of string comparisons as
	/// GetLocalizedString. An unknown key yields int.MaxValue rather than 0.
	/// GetLocalizedDescriptionString only calls this for keys it has already matched to a group.
	/// </summary>
	public int GetAchieveValue(string key){
		if(key == PrettyStone){
			return PrettyStoneAchieveValue;
		}else if(key == ShinyStones){
			return ShinyStonesAchieveValue;
		}else if(key == SparklyStones){
			return SparklyStonesAchieveValue;
		}else if(key == GemRookie){
			return GemRookieAchieveValue;
		}else if(key == GemFinder){
			return GemFinderAchieveValue;
		}else if(key == GemSeeker){
			return GemSeekerAchieveValue;
		}else if(key == GemHunter){
			return GemHunterAchieveValue;
		}else if(key == AllMine){
			return AllMineAchieveValue;
		}else if(key == GreedyDragon){
			return GreedyDragonAchieveValue;
		}else if(key == TreasureMaster){
			return TreasureMasterAchieveValue;
		}else if(key == LittleLegs){
			return LittleLegsAchieveValue;
		}else if(key == RunDinkRun){
			return RunDinkRunAchieveValue;
		}else if(key == KeepOnRunnin){
			return KeepOnRunninAchieveValue;
		}else if(key == Unstoppable){
			return UnstoppableAchieveValue;
		}else if(key == MarathonMaster){
			return MarathonMasterAchieveValue;
		}else if(key == Hopper){
			return HopperAchieveValue;
		}else if(key == Jumper){
			return JumperAchieveValue;
		}else if(key == OnAPogoStick){
			return OnAPogoStickAchieveValue;
		}else if(key == Kangaroo){
			return KangarooAchieveValue;
		}else if(key == IsItABird){
			return IsItABirdAchieveValue;
		}else if(key == Duck){
			return DuckAchieveValue;
		}else if(key == SlideTackle){
			return SlideTackleAchieveValue;
		}else if(key == UnderCover){
			return UnderCoverAchieveValue;
		}else if(key == MudSlide){
			return MudSlideAchieveValue;
		}else if(key == Drifter){
			return DrifterAchieveValue;
		}else if(key == SparkSpitter){
			return SparkSpitterAchieveValue;
		}else if(key == LittleFlame){
			return LittleFlameAchieveValue;
		}else if(key == BurningBreath){
			return BurningBreathAchieveValue;
		}else if(key == FurnaceFace){
			return FurnaceFaceAchieveValue;
		}else if(key == Inferno){
			return InfernoAchieveValue;
		}else if(key == LittleRedGems){
			return LittleRedGemsAchieveValue;
		}else if(key == CrismonCollection){
			return CrismonCollectionAchieveValue;
		}else if(key == EssenceOfFlame){
			return EssenceOfFlameAchieveValue;
		}else if(key == DragonTongue){
			return DragonTongueAchieveValue;
		}else if(key == GiltRuby){
			return GiltRubyAchieveValue;
		}else if(key == LittleBlueGems){
			return LittleBlueGemsAchieveValue;
		}else if(key == AzureCollection){
			return AzureCollectionAchieveValue;
		}else if(key == OceanHeart){
			return OceanHeartAchieveValue;
		}else if(key == DeepBlue){
			return DeepBlueAchieveValue;
		}else if(key == GiltSapphire){
			return GiltSapphireAchieveValue;
		}else if(key == LittleGreenGems){
			return LittleGreenGemsAchieveValue;
		}else if(key == VerdantCollection){
			return VerdantCollectionAchieveValue;
		}else if(key == Shamrock){
			return ShamrockAchieveValue;
		}else if(key == GreenEyedMonster){
			return GreenEyedMonsterAchieveValue;
		}else if(key == GiltEmerald){
			return GiltEmeraldAchieveValue;
		}else if(key == LittleBlackGems){
			return LittleBlackGemsAchieveValue;
		}else if(key == EbonCollection){
			return EbonCollectionAchieveValue;
		}else if(key == BlackMoon){
			return BlackMoonAchieveValue;
		}else if(key == TotalEclipse){
			return TotalEclipseAchieveValue;
		}else if(key == GiltOnyx){
			return GiltOnyxAchieveValue;
		}else if(key == LittleWhiteGems){
			return LittleWhiteGemsAchieveValue;
		}else if(key == AlabasterCollection){
			return AlabasterCollectionAchieveValue;
		}else if(key == LittleStars){
			return LittleStarsAchieveValue;
		}else if(key == AGirlBestFriend){
			return AGirlBestFriendAchieveValue;
		}else if(key == GiltDiamond){
			return GiltDiamondAchieveValue;
		}else if(key == Sidestep){
			return SidestepAchieveValue;
		}else if(key == Slalom){
			return SlalomAchieveValue;
		}else if(key == CantTouchThis){
			return CantTouchThisAchieveValue;
		}else if(key == BulletTime){
			return BulletTimeAchieveValue;
		}else if(key == ArtfueDodger){
			return ArtfueDodgerAchieveValue;
		}
		// Value for any key outside the list, including null.
		return int.MaxValue;
	}
}

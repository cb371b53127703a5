/*
 * Holds the player's saved progress and the state of the current run behind a single lazily
 * created instance, and stores it in Unity PlayerPrefs. The constructor builds the fixed shop and
 * outfit catalogs. Their slot positions double as the suffixes of the save keys, so Save and Load
 * only work after CreateShop has run. OnStartToNewRace starts each race: it resets the run
 * counters, spends the equipped power-up and upgrades from the shop counts, and saves. During play
 * the properties add up meters, points and gems and refresh the HUD managers when they are set.
 * Purchases are split into Can… checks and Buy… calls that only change counts and the gem balance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameData
{
	public enum InitialMenu
	{
		MAIN = 0,
		PREGAME = 1
	}
	
	/// <summary>
	/// Lives given at the start of every race by OnStartToNewRace, and used by Reset and Load when
	/// no saved value exists.
	/// </summary>
	public const int START_LIVES_COUNT = 3;
	/// <summary>
	/// Extra lives added on top of the starting count when THE_MIGHTY_MEAL is equipped, giving 3 +
	/// 2 = 5 lives for that race.
	/// </summary>
	public const int MIGHTY_MEAL_LIVES_BONUS = 2;
	public const int PHOENIX_PEARL_LIVES_RESTORE = 3;
	/// <summary>
	/// Size of both the upgrades shop array and equippedUpgradeTypes; the upgrade enum values are
	/// used directly as indexes into both, so they must stay below this count.
	/// </summary>
	public const int UPGRADE_COUNT = 8;
	
	#region Public and Static Member Variables
	public static string iconBackgroundPath = "ShopItems/Icons/ShopItemIcon";
	/// <summary>
	/// Marked volatile so the double-checked lock in the instance getter never hands another thread
	/// a reference before the constructor has finished.
	/// </summary>
	private static volatile GameData _instance = null;
	private static object _syncRoot = new object();
	#endregion

	#region Private Member Variables
	float _soundVolume;
	float _musicVolume;
	bool _mirrorInterface;
	
	/// <summary>
	/// Each category maps to a fixed-size array whose slot index is also the number appended to
	/// that category's save keys, so slots must not be reordered once players have saved data.
	/// </summary>
	Dictionary<ShopItemDescriptor.ShopCategories, ShopItemDescriptor[]> _shop;
	/// <summary>
	/// The list order defines the Outfit_i save keys, so inserting or reordering entries would
	/// shift saved ownership onto other outfits.
	/// </summary>
	List<OutfitItemDescriptor> _outfits;

	/// <summary>
	/// Spendable gem balance; it is kept separate from the lifetime gemsCollected stat and from the
	/// per-run counter.
	/// </summary>
	int _gems;
	int _lives;
	#endregion

	#region Public Member Variables
	/// <summary>
	/// One slot per outfit category; -1 means nothing is equipped in that slot, and the value is
	/// saved and loaded as EquippedOutfit_i.
	/// </summary>
	public int[] equippedOutfits;

	/// <summary>
	/// Holds the name of a PowerUpType; it is parsed case-insensitively at race start, and an empty
	/// string means no power-up.
	/// </summary>
	public string equippedPowerUp = string.Empty;
	public PowerUpType equippedPowerUpType;
	/// <summary>
	/// Upgrade names parsed into UpgradeType at race start; entries are dropped once their owned
	/// count runs out.
	/// </summary>
	public List<string> equippedUpgrades = new List<string>();
	/// <summary>
	/// Flags indexed by UpgradeType value that mark which upgrades are active in the current race;
	/// PowerupIsUpgraded reads them.
	/// </summary>
	public bool[] equippedUpgradeTypes;
	
	/// <summary>
	/// Optional; every caller checks it for null, so the data also works outside a scene that has a
	/// HUD.
	/// </summary>
	public InGameHudUIManager hudManager = null;
	
	public BottomHudUIManager hudBottomManager = null;
	
	public bool skipTutorial = false;
	public InitialMenu initialMenu = InitialMenu.MAIN;
	
	public int pointsPerGemsCollection;
	public int pointsPerEvasion;
	public int pointsPerDistance;
	#endregion

	#region Private Member Variables
	/// <summary>
	/// Per-run counter cleared by ResetGameplayAndScoreValues, unlike the stat fields below, which
	/// persist across races and are saved.
	/// </summary>
	int _gemsInASingleRun;
	int _burnsMode;
	int _distanceTraveled;
	int _gemsCollected;
	int _jumpsMode;
	int _obstacleAvoided;
	int _powerUpsCollected;
	int _slidesMode;
	
	int _metersRun;
	int _bestMeterRun;
	int _points;
	int _bestPoints;
	#endregion
	
	#region Public Member Variables
	public bool phoenixPearUsed = false;
	
	public int evasionMultiplier;
	
	#endregion

	/// <summary>
	/// The outfit array is created before Reset because Reset loops over it. CreateShop runs last
	/// and needs StoreManager.instance to be available for the pack IDs. No saved data is read
	/// here; Load and LoadOptions must be called separately.
	/// </summary>
	GameData()
	{
		equippedOutfits = new int[5];
		for (int i = 0; i < equippedOutfits.Length; i++)
			equippedOutfits [i] = -1;

		Reset();
		CreateShop();
	}

	public static GameData instance
	{
		get 
		{
			// The first check skips the lock once the instance exists; the second, inside the
			// lock, stops two threads that both saw null from each building an instance.
			if (_instance == null) 
			{
				lock (_syncRoot) 
				{
					if (_instance == null) 
						_instance = new GameData();
				}
			}
			
			return _instance;
		}
	}

	/// <summary>
	/// Spends one unit of a single equipped upgrade and activates it for this race. An empty string
	/// counts as no upgrade. The enum value is used as the slot in the upgrades array, so
	/// ARMADILLO_BACON uses slot 0 and THE_MIGHTY_MEAL slot 7.
	/// </summary>
	void EvaluateUpgradeString(string equippedUpgrade)
	{
		UpgradeType upgradeType;
		if (equippedUpgrade != string.Empty)
			upgradeType = (UpgradeType)Enum.Parse (typeof(UpgradeType), equippedUpgrade, true);
		else
			upgradeType = UpgradeType.NONE;

		if (upgradeType != UpgradeType.NONE) 
		{
			int upgradeIndex = (int)upgradeType;
				
			_shop [ShopItemDescriptor.ShopCategories.UPGRADES] [upgradeIndex].owned--;
			_shop [ShopItemDescriptor.ShopCategories.UPGRADES] [upgradeIndex].useCount++;
			// If more upgrades were equipped than owned, the count is clamped back to zero and an
			// error is logged, but the upgrade is still activated for this race.
			if (_shop [ShopItemDescriptor.ShopCategories.UPGRADES] [upgradeIndex].owned < 0) 
			{
				_shop [ShopItemDescriptor.ShopCategories.UPGRADES] [upgradeIndex].owned = 0;
				UnityEngine.Debug.LogError ("Shop item counting error");
			}

			if (upgradeType == UpgradeType.THE_MIGHTY_MEAL) 
			{
				// Writes the field directly rather than through the lives property, so no HUD
				// refresh happens here; OnStartToNewRace refreshes the lives display once at the
				// end.
				_lives += GameData.MIGHTY_MEAL_LIVES_BONUS;
			}
			
			equippedUpgradeTypes[upgradeIndex] = true;
		}
	}

	/// <summary>
	/// Each of the five power-ups listed has its own matching upgrade, and THE_MIGHTY_MEAL upgrades
	/// all five of them. Any other power-up type, such as RANFASTIUM or STAMANITE, returns false.
	/// Only the flags set by OnStartToNewRace for the current race are read.
	/// </summary>
	public bool PowerupIsUpgraded(PowerUpType powerupType)
	{
		switch(powerupType)
		{
		case PowerUpType.HARDSHIELD:
			return equippedUpgradeTypes[(int)UpgradeType.ARMADILLO_BACON] || equippedUpgradeTypes[(int)UpgradeType.THE_MIGHTY_MEAL];
		case PowerUpType.HEARTFIRE:
			return equippedUpgradeTypes[(int)UpgradeType.VOLCANITE_CHILI] || equippedUpgradeTypes[(int)UpgradeType.THE_MIGHTY_MEAL]; 
		case PowerUpType.SKYWIND:
			return equippedUpgradeTypes[(int)UpgradeType.CLOUD_BERRIES] || equippedUpgradeTypes[(int)UpgradeType.THE_MIGHTY_MEAL]; 
		case PowerUpType.SLIDEGRIND:
			return equippedUpgradeTypes[(int)UpgradeType.DUST_TRUFFLES] || equippedUpgradeTypes[(int)UpgradeType.THE_MIGHTY_MEAL]; 
		case PowerUpType.MAGNITE:
			return equippedUpgradeTypes[(int)UpgradeType.MAGNITE_MARMELADE] || equippedUpgradeTypes[(int)UpgradeType.THE_MIGHTY_MEAL]; 
		}
		return false;
	}

	/// <summary>
	/// Evaluates the use of the equipped power-ups and upgrades
	/// </summary>
	public void OnStartToNewRace()
	{
		int i = 0;
		
		// Per-run values must be cleared before anything else so the HUD refresh at the end shows
		// zero points.
		ResetGameplayAndScoreValues ();
		
		// Reset the achievements that are unlocked last play. 
		if (AchievementsManager.ThereIsAnActiveInstance())
		{
			AchievementsManager.instance.ResetAchievementsUnlockedLastPlay();
		}
		
		// Lives are set before the upgrades are evaluated, so the Mighty Meal bonus adds to a
		// fresh count of 3 rather than to lives left over from the last race.
		_lives = START_LIVES_COUNT;
		if (equippedPowerUp != string.Empty)
		{
			equippedPowerUpType = (PowerUpType)Enum.Parse (typeof(PowerUpType), equippedPowerUp, true);
			// Power-up enum values are one above their shop slot: HARDSHIELD must map to slot 0
			// and MAGNITE to slot 6.
			int powerUpIndex = (int)equippedPowerUpType - 1;
			_shop [ShopItemDescriptor.ShopCategories.POWER_UPS] [powerUpIndex].owned--;
			// When the last unit is used it is unequipped for later races, but equippedPowerUpType
			// stays set, so this race still gets the power-up.
			if (_shop [ShopItemDescriptor.ShopCategories.POWER_UPS] [powerUpIndex].owned == 0)
			{
				equippedPowerUp = string.Empty;
			}
		}
		else
		{
			equippedPowerUpType = PowerUpType.NONE;
		}
		
		// The flags are cleared before evaluation so that upgrades from the previous race do not
		// carry over.
		for (i = 0; i < equippedUpgradeTypes.Length; i++)
		{
			equippedUpgradeTypes [i] = false;
		}
		
		for (i = 0; i < equippedUpgrades.Count; i++)
		{
			this.EvaluateUpgradeString(equippedUpgrades[i]);
		}
		
		// Runs after every upgrade has been spent, so an upgrade whose last unit was used this
		// race is still active now but is removed from the list for the next race.
		for (i = 0; i < equippedUpgrades.Count; i++)
		{
			UpgradeType upgradeType = (UpgradeType)Enum.Parse (typeof(UpgradeType), equippedUpgrades[i], true);
			if (_shop [ShopItemDescriptor.ShopCategories.UPGRADES] [(int)upgradeType].owned <= 0) 
			{ // Avoid using upgrades that have been purchased while the player was on a run
				equippedUpgrades.RemoveAt(i); 
				// Steps back after RemoveAt so the element that moved into the freed index is
				// checked rather than skipped.
				i--;
			}
		}
		
		// Saving right away stores the spent power-up and upgrade counts, even if the race is then
		// abandoned.
		Save ();

		if (hudManager != null) 
		{
			hudManager.RefreshGems ();
			hudManager.RefreshLives ();
		}
		if (hudBottomManager != null) 
		{
			hudBottomManager.RefreshPoints();
		}
	}

	/// <summary>
	/// Clears only the equipment, the gem balance and the lives. Shop owned counts, outfit
	/// ownership, scores and stats are left as they are. Nothing is written to PlayerPrefs until
	/// Save is called.
	/// </summary>
	public void Reset()
	{
		for (int i = 0; i < equippedOutfits.Length; i++)
			equippedOutfits [i] = -1;

		_gems = 0;
		_lives = START_LIVES_COUNT;

		equippedPowerUp = string.Empty;
		
		equippedUpgradeTypes = new bool[UPGRADE_COUNT];
		equippedUpgrades.Clear ();

		for (int i = 0; i < equippedUpgradeTypes.Length; i++)
		{
			equippedUpgradeTypes [i] = false;
		}
		
		if (hudManager != null) 
		{
			hudManager.RefreshGems ();
			hudManager.RefreshLives ();
		}
		if (hudBottomManager != null) 
		{
			hudBottomManager.RefreshPoints();
		}
	}

	/// <summary>
	/// Every value is written under a fixed key, and catalog entries use a category prefix plus
	/// their slot index, for example PowerUpsOwned_0 for the HARDSHIELD slot. PlayerPrefs.Save at
	/// the end writes all pending changes to storage at once. Options live under separate keys and
	/// are written by SaveOptions.
	/// </summary>
	public void Save()
	{
		PlayerPrefs.DeleteKey ("skipTutorial");
		PlayerPrefs.SetInt ("skipTutorial", skipTutorial ? 1 : 0);
		
		PlayerPrefs.DeleteKey ("points");
		PlayerPrefs.SetInt ("points", _points);
		
		PlayerPrefs.DeleteKey ("bestPoints");
		PlayerPrefs.SetInt ("bestPoints", _bestPoints);
		
		PlayerPrefs.DeleteKey ("gems");
		PlayerPrefs.SetInt ("gems", _gems);
		
		PlayerPrefs.DeleteKey ("lives");
		PlayerPrefs.SetInt ("lives", _lives);
		
		// Power-ups and upgrades store both the owned count and the use count; purchase packs
		// store only the owned count.
		ShopItemDescriptor[] temp = _shop [ShopItemDescriptor.ShopCategories.POWER_UPS];

		for (int i = 0, l = temp.Length; i < l; i++)
		{
			PlayerPrefs.DeleteKey ("PowerUpsOwned_" + i);
			PlayerPrefs.SetInt ("PowerUpsOwned_" + i, temp [i].owned);
						
			PlayerPrefs.DeleteKey ("PowerUpsUseCount_" + i);
			PlayerPrefs.SetInt ("PowerUpsUseCount_" + i, temp [i].useCount);
		}

		temp = _shop [ShopItemDescriptor.ShopCategories.UPGRADES];
		
		for (int i = 0, l = temp.Length; i < l; i++) 
		{
			PlayerPrefs.DeleteKey ("UpgradesOwned_" + i);
			PlayerPrefs.SetInt ("UpgradesOwned_" + i, temp [i].owned);
						
			PlayerPrefs.DeleteKey ("UpgradesUseCount_" + i);
			PlayerPrefs.SetInt ("UpgradesUseCount_" + i, temp [i].useCount);
		}

		temp = _shop [ShopItemDescriptor.ShopCategories.PURCHASE_PACKS];
		for (int i = 0, l = temp.Length; i < l; i++) 
		{
			PlayerPrefs.DeleteKey ("PurchPacks_" + i);
			PlayerPrefs.SetInt ("PurchPacks_" + i, temp [i].owned);
		}
		
		for (int i = 0, l = _outfits.Count; i < l; i++) 
		{
			PlayerPrefs.DeleteKey ("Outfit_" + i);
			// Ownership is stored as 1 or 0 because PlayerPrefs has no bool type; Load reads back
			// any value other than 1 as not owned.
			PlayerPrefs.SetInt ("Outfit_" + i, _outfits[i].owned ? 1 : 0);
		}
		
		for (int i = 0, l = this.equippedOutfits.Length; i < l; i++) 
		{	
			PlayerPrefs.DeleteKey ("EquippedOutfit_" + i);
			PlayerPrefs.SetInt ("EquippedOutfit_" + i, this.equippedOutfits[i]);
		}
		
		// Game Stats
		PlayerPrefs.DeleteKey("burnsMode");
		PlayerPrefs.SetInt ("burnsMode", _burnsMode);
		
		PlayerPrefs.DeleteKey("distanceTraveled");
		PlayerPrefs.SetInt ("distanceTraveled", _distanceTraveled);
		
		PlayerPrefs.DeleteKey("gemsCollected");
		PlayerPrefs.SetInt ("gemsCollected", _gemsCollected);
		
		PlayerPrefs.DeleteKey("jumpsMode");
		PlayerPrefs.SetInt ("jumpsMode", _jumpsMode);
		
		PlayerPrefs.DeleteKey("obstacleAvoided");
		PlayerPrefs.SetInt ("obstacleAvoided", _obstacleAvoided);
		
		PlayerPrefs.DeleteKey("powerUpsCollected");
		PlayerPrefs.SetInt ("powerUpsCollected", _powerUpsCollected);
		
		PlayerPrefs.DeleteKey("slidesMode");
		PlayerPrefs.SetInt ("slidesMode", _slidesMode);
		
		PlayerPrefs.Save ();		
	}

	/// <summary>
	/// Reads every value written by Save and falls back to defaults for missing keys: zero for
	/// counters, 3 for lives, false for flags and -1 for outfit slots. The shop must already exist,
	/// because the catalog arrays set how many indexed keys are read.
	/// </summary>
	public void Load()
	{
		if (PlayerPrefs.HasKey ("skipTutorial"))
		{		
			skipTutorial = PlayerPrefs.GetInt ("skipTutorial") == 1 ? true : false;
		}
		else
		{
			skipTutorial = false;
		}
		
		if (PlayerPrefs.HasKey ("points")) 
		{
			_points = PlayerPrefs.GetInt ("points");
		}
		else
		{
			_points = 0;
		}
		
		if (PlayerPrefs.HasKey ("bestPoints")) 
		{
			_bestPoints = PlayerPrefs.GetInt ("bestPoints");
		}
		else
		{
			_bestPoints = 0;
		}
		
		if (PlayerPrefs.HasKey ("gems")) 
		{
			_gems = PlayerPrefs.GetInt ("gems");
		}
		else
		{
			_gems = 0;
		}
		
		if (PlayerPrefs.HasKey ("lives")) 
		{
			// A saved lives value is restored as it was stored, with no clamping.
			_lives = PlayerPrefs.GetInt ("lives");
		}
		else
		{
			_lives = START_LIVES_COUNT;
		}
		
		ShopItemDescriptor[] temp = _shop [ShopItemDescriptor.ShopCategories.POWER_UPS];

		for (int i = 0, l = temp.Length; i < l; i++)
		{
			if (PlayerPrefs.HasKey ("PowerUpsOwned_" + i))
			{
				temp [i].owned = PlayerPrefs.GetInt ("PowerUpsOwned_" + i);
			}
			else 
			{
				temp [i].owned = 0;
			}
			
			if (PlayerPrefs.HasKey ("PowerUpsUseCount_" + i)) 
			{
				temp [i].useCount = PlayerPrefs.GetInt ("PowerUpsUseCount_" + i);
			}
			else 
			{
				temp [i].useCount = 0;
			}
		}

		temp = _shop [ShopItemDescriptor.ShopCategories.UPGRADES];

		for (int i = 0, l = temp.Length; i < l; i++)
		{
			if (PlayerPrefs.HasKey ("UpgradesOwned_" + i))
			{
				temp [i].owned = PlayerPrefs.GetInt ("UpgradesOwned_" + i);
			}
			else
			{
				temp [i].owned = 0;
			}
			
			if (PlayerPrefs.HasKey ("UpgradesUseCount_" + i)) 
			{
				temp [i].useCount = PlayerPrefs.GetInt ("UpgradesUseCount_" + i);
			}
			else 
			{
				temp [i].useCount = 0;
			}
		}

		temp = _shop [ShopItemDescriptor.ShopCategories.PURCHASE_PACKS];
		for (int i = 0, l = temp.Length; i < l; i ++)
		{
			if (PlayerPrefs.HasKey ("PurchPacks_" + i))
			{
				temp [i].owned = PlayerPrefs.GetInt ("PurchPacks_" + i);
			}
			else 
			{
				temp [i].owned = 0;
			}
		}
		
		
		// Only as many Outfit_i keys are read as the catalog has entries; keys beyond that count
		// are ignored.
		for (int i = 0, l = _outfits.Count; i < l; i++) 
		{
			if (PlayerPrefs.HasKey ("Outfit_" + i))
			{
				_outfits[i].owned = PlayerPrefs.GetInt ("Outfit_" + i) == 1 ? true : false;
			}
			else 
			{
				_outfits[i].owned = false;
			}
		}
		
		for (int i = 0, l = this.equippedOutfits.Length; i < l; i++) 
		{	
			if (PlayerPrefs.HasKey ("EquippedOutfit_" + i))
			{
				this.equippedOutfits[i] = PlayerPrefs.GetInt ("EquippedOutfit_" + i);
			}
			else 
			{
				this.equippedOutfits[i] = -1;
			}
		}
		
		// Game Stats
		if (PlayerPrefs.HasKey ("burnsMode")) 
		{
			_burnsMode = PlayerPrefs.GetInt ("burnsMode");
		}
		else
		{
			_burnsMode = 0;
		}
		
		if (PlayerPrefs.HasKey ("distanceTraveled")) 
		{
			_distanceTraveled = PlayerPrefs.GetInt ("distanceTraveled");
		}
		else 
		{
			_distanceTraveled = 0;
		}
		
		if (PlayerPrefs.HasKey ("gemsCollected"))
		{
			_gemsCollected = PlayerPrefs.GetInt ("gemsCollected");
		}
		else 
		{
			_gemsCollected = 0;
		}
		
		if (PlayerPrefs.HasKey ("jumpsMode")) 
		{
			_jumpsMode = PlayerPrefs.GetInt ("jumpsMode");
		}
		else 
		{
			_jumpsMode = 0;
		}
		
		if (PlayerPrefs.HasKey ("obstacleAvoided")) 
		{
			_obstacleAvoided = PlayerPrefs.GetInt ("obstacleAvoided");
		}
		else 
		{
			_obstacleAvoided = 0;
		}
		
		if (PlayerPrefs.HasKey ("powerUpsCollected")) 
		{
			_powerUpsCollected = PlayerPrefs.GetInt ("powerUpsCollected");
		}
		else 
		{
			_powerUpsCollected = 0;
		}
		
		if (PlayerPrefs.HasKey ("slidesMode")) 
		{
			_slidesMode = PlayerPrefs.GetInt ("slidesMode");
		}
		else 
		{
			_slidesMode = 0;
		}
	}

	/// <summary>
	/// The social platform is stored as the integer that SocialManager.instance.socialSelected
	/// holds, so SocialManager must exist whenever options are saved.
	/// </summary>
	public void SaveOptions()
	{
		PlayerPrefs.DeleteKey ("musicVolume");
		PlayerPrefs.SetFloat ("musicVolume", _musicVolume);
		
		PlayerPrefs.DeleteKey ("soundVolume");
		PlayerPrefs.SetFloat ("soundVolume", _soundVolume);
		
		PlayerPrefs.DeleteKey ("mirrorInterface");
		PlayerPrefs.SetInt ("mirrorInterface", _mirrorInterface ? 1 : 0);
		
		PlayerPrefs.DeleteKey ("socialPlatform");
		PlayerPrefs.SetInt ("socialPlatform", SocialManager.instance.socialSelected);

		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Both volumes default to 1.0 when no value is stored. The volumes are written to the fields
	/// directly, so Jukebox gets the music volume only when the musicVolume property is set later.
	/// Every path ends by choosing a social platform.
	/// </summary>
	public void LoadOptions()
	{
		if (PlayerPrefs.HasKey ("musicVolume")) 
		{
			_musicVolume = PlayerPrefs.GetFloat ("musicVolume");
		}
		else
		{
			_musicVolume = 1.0f;
		}
		
		if (PlayerPrefs.HasKey ("soundVolume")) 
		{
			_soundVolume = PlayerPrefs.GetFloat ("soundVolume");
		}
		else
		{
			_soundVolume = 1.0f;
		}
		
		if (PlayerPrefs.HasKey ("mirrorInterface"))
		{		
			_mirrorInterface = PlayerPrefs.GetInt ("mirrorInterface") == 1 ? true : false;
		}
		else
		{
			_mirrorInterface = false;
		}
		
		if (PlayerPrefs.HasKey ("socialPlatform"))
		{		
			int socialPlatform = PlayerPrefs.GetInt ("socialPlatform");
			switch (socialPlatform) 
			{
				case (int)SocialManager.SocialRegistered.GREE_PLATFORM:
					SocialManager.instance.SetGREEPlatform();
					break;
				case (int)SocialManager.SocialRegistered.GAME_CENTER:
					SocialManager.instance.SetAppleGameCenter();
					break;
				// Any stored value that matches neither registered platform, including a value
				// from an unknown platform, falls back to the local social setup.
				default:
					SocialManager.instance.SetLocalSocial();
					break;
			}
		}
		else
		{
			SocialManager.instance.SetLocalSocial();
		}
	}

	/// <summary>
	/// After DeleteAll no keys remain, so Load sets every value to its default: no items owned, no
	/// stats and 3 lives. The option keys are deleted too, but the option fields in memory keep
	/// their values until LoadOptions runs.
	/// </summary>
	public void ClearAll()
	{
		PlayerPrefs.DeleteAll ();
		Reset();
		Load ();
	}

	/// <summary>
	/// Called only at race start. It clears the run's distance, score, point breakdown and gem
	/// counter, and sets the evasion multiplier back to 1. Best scores and lifetime stats are left
	/// unchanged.
	/// </summary>
	void ResetGameplayAndScoreValues()
	{
		_metersRun = 0;
		_points = 0;
		evasionMultiplier = 1;
		phoenixPearUsed = false;
		
		pointsPerGemsCollection = 0;
		pointsPerEvasion = 0;
		pointsPerDistance = 0;
		
		_gemsInASingleRun = 0;
	}
	
	public int metersRun
	{
		get
		{
			return _metersRun;
		}
		// Each whole meter gained calls GameDirector once and adds one to the lifetime distance.
		// For example, going from 10 to 13 makes three calls and adds 3. A lower value is stored
		// without any calls, and the best distance only ever rises.
		set
		{
			if (value > _metersRun) // Negative increments are not counted
			{
				for (int i = 0; i < (value - _metersRun); i ++)
				{
					GameDirector.instance.OneMeterRun();
					this._distanceTraveled ++;
				}
			}
			
			_metersRun = value;
			if (_metersRun > _bestMeterRun)
			{
				_bestMeterRun = _metersRun;	
			}
		}
	}

	public int points
	{
		get
		{
			return _points;
		}
		set
		{
			// The HUD is refreshed only when the score actually changes and a bottom HUD exists;
			// in every case the value is stored and the best score is updated.
			if (value != _points && hudBottomManager != null)
			{
				this._points = value;
				hudBottomManager.RefreshPoints();
			}
			else
			{
				this._points = value;
			}
			
			if (this._points > this._bestPoints)
			{
				this._bestPoints = this._points;
			}
		}
	}
	
	public int bestPoints
	{
		get
		{
			return this._bestPoints;
		}
		set
		{
			// Writes the best score directly, without comparing it to the current points.
			this._bestPoints = value;
		}
	}

	/// <summary>
	/// Setting this does not refresh the HUD; callers such as OnStartToNewRace refresh the gem
	/// display themselves.
	/// </summary>
	public int gems
	{
		get
		{
			return _gems;
		}
		set
		{
			_gems = value;
		}
	}
	
	/// <summary>
	/// Adds to the lifetime stat and to the per-run counter, but not to the spendable balance; the
	/// HUD receives the amount added rather than a total.
	/// </summary>
	public void AddGemInaSingleRun(int value)
	{		
		this._gemsCollected += value;
		this._gemsInASingleRun += value;
		
		if (hudManager != null) 
		{
			hudManager.RefreshGems(value);
		}
	}
	
	public int GetGemsInASingleRun()
	{
		return this._gemsInASingleRun;
	}

	public int lives
	{
		get
		{
			return _lives;
		}
		// Every change redraws the lives display when an in-game HUD is attached.
		set
		{
			_lives = value;
			if (hudManager != null)
			{
				hudManager.RefreshLives();
			}
		}
	}

	public float soundVolume
	{
		get
		{
			return _soundVolume; 
		}
		set
		{
			_soundVolume = value;
		}
	}

	public float musicVolume
	{
		get
		{
			return _musicVolume; 
		}
		// Unlike soundVolume, each change is pushed to Jukebox at once, so music volume takes
		// effect without reloading the options.
		set
		{
			_musicVolume = value;
			Jukebox.SetVolume(_musicVolume);
		}
	}

	public bool mirrorInterface
	{
		get
		{
			return _mirrorInterface;
		}
		set
		{
			_mirrorInterface = value;
		}
	}
	
	public int burnsMode
	{
		get
		{
			return this._burnsMode;
		}
		set
		{
			this._burnsMode = value;
		}
	}

	public int distanceTraveled
	{
		get
		{
			return this._distanceTraveled;
		}
		set
		{
			this._distanceTraveled = value;
		}
	}

	public int gemsCollected
	{
		get
		{
			return this._gemsCollected;
		}
		set
		{
			this._gemsCollected = value;
		}
	}

	public int jumpsMode
	{
		get
		{
			return this._jumpsMode;
		}
		set
		{
			this._jumpsMode = value;
		}
	}

	public int obstacleAvoided
	{
		get
		{
			return this._obstacleAvoided;
		}
		set
		{
			this._obstacleAvoided = value;
		}
	}
	
	public int powerUpsCollected
	{
		get
		{
			return this._powerUpsCollected;
		}
		set
		{
			this._powerUpsCollected = value;
		}
	}
	
	public int slidesMode
	{
		get
		{
			return this._slidesMode;
		}
		set
		{
			this._slidesMode = value;
		}
	}

	/// <summary>
	/// Builds 7 power-ups, 8 upgrades, up to 5 purchase packs and 20 outfits. Power-ups and
	/// upgrades have a stock cap of 99, and packs have a cap of 1 and a price of zero.
	/// </summary>
	void CreateShop()
	{
		this._shop = new Dictionary<ShopItemDescriptor.ShopCategories, ShopItemDescriptor[]>();
		
		#region Power ups
		this._shop.Add (ShopItemDescriptor.ShopCategories.POWER_UPS, new ShopItemDescriptor[7]);
		this._shop [ShopItemDescriptor.ShopCategories.POWER_UPS] [0] = new ShopItemDescriptor ("powerup_gem_hardshield_hd", "powerup_gem_hardshield", "", PowerUpType.HARDSHIELD.ToString (), "", 120, ShopItemDescriptor.ShopCategories.POWER_UPS, 99, "powerup_gem_hardshield");
		this._shop [ShopItemDescriptor.ShopCategories.POWER_UPS] [1] = new ShopItemDescriptor ("powerup_gem_ranfastium_hd", "powerup_gem_ranfastium", "", PowerUpType.RANFASTIUM.ToString (), "", 180, ShopItemDescriptor.ShopCategories.POWER_UPS, 99, "powerup_gem_ranfastium");
		this._shop [ShopItemDescriptor.ShopCategories.POWER_UPS] [2] = new ShopItemDescriptor ("powerup_gem_stamanite_hd", "powerup_gem_stamanite", "", PowerUpType.STAMANITE.ToString (), "", 240, ShopItemDescriptor.ShopCategories.POWER_UPS, 99, "powerup_gem_stamanite");
		this._shop [ShopItemDescriptor.ShopCategories.POWER_UPS] [3] = new ShopItemDescriptor ("powerup_gem_heartfire_hd", "powerup_gem_heartfire", "", PowerUpType.HEARTFIRE.ToString (), "", 240, ShopItemDescriptor.ShopCategories.POWER_UPS, 99, "powerup_gem_heartfire");
		this._shop [ShopItemDescriptor.ShopCategories.POWER_UPS] [4] = new ShopItemDescriptor ("powerup_gem_skywind_hd", "powerup_gem_skywind", "", PowerUpType.SKYWIND.ToString (), "", 240, ShopItemDescriptor.ShopCategories.POWER_UPS, 99, "powerup_gem_skywind");
		this._shop [ShopItemDescriptor.ShopCategories.POWER_UPS] [5] = new ShopItemDescriptor ("powerup_gem_slidegrind_hd", "powerup_gem_slidegrind", "", PowerUpType.SLIDEGRIND.ToString (), "", 360, ShopItemDescriptor.ShopCategories.POWER_UPS, 99, "powerup_gem_slidegrind");
		this._shop [ShopItemDescriptor.ShopCategories.POWER_UPS] [6] = new ShopItemDescriptor ("powerup_gem_magnite_hd", "powerup_gem_magnite", "", PowerUpType.MAGNITE.ToString (), "", 600, ShopItemDescriptor.ShopCategories.POWER_UPS, 99, "powerup_gem_magnite");
		#endregion
		#region Upgrades
		this._shop.Add (ShopItemDescriptor.ShopCategories.UPGRADES, new ShopItemDescriptor[UPGRADE_COUNT]);
		this._shop [ShopItemDescriptor.ShopCategories.UPGRADES] [0] = new ShopItemDescriptor ("ico_armadillo_bacon", "", "", UpgradeType.ARMADILLO_BACON.ToString (), "", 120, ShopItemDescriptor.ShopCategories.UPGRADES, 99, "armadillo_bacon");
		this._shop [ShopItemDescriptor.ShopCategories.UPGRADES] [1] = new ShopItemDescriptor ("ico_volcanite_chili", "", "", UpgradeType.VOLCANITE_CHILI.ToString (), "", 240, ShopItemDescriptor.ShopCategories.UPGRADES, 99, "volcanite_chili");
		this._shop [ShopItemDescriptor.ShopCategories.UPGRADES] [2] = new ShopItemDescriptor ("ico_cloud_berries", "", "", UpgradeType.CLOUD_BERRIES.ToString (), "", 240, ShopItemDescriptor.ShopCategories.UPGRADES, 99, "cloud_berries");
		this._shop [ShopItemDescriptor.ShopCategories.UPGRADES] [3] = new ShopItemDescriptor ("ico_dust_truffles", "", "", UpgradeType.DUST_TRUFFLES.ToString (), "", 240, ShopItemDescriptor.ShopCategories.UPGRADES, 99, "dust_truffles");
		this._shop [ShopItemDescriptor.ShopCategories.UPGRADES] [4] = new ShopItemDescriptor ("ico_magnite_marmelade", "", "", UpgradeType.MAGNITE_MARMELADE.ToString (), "", 600, ShopItemDescriptor.ShopCategories.UPGRADES, 99, "magnite_marmelade");
		this._shop [ShopItemDescriptor.ShopCategories.UPGRADES] [5] = new ShopItemDescriptor ("ico_rainbow_sugar", "", "", UpgradeType.RAINBOW_SUGAR.ToString (), "", 800, ShopItemDescriptor.ShopCategories.UPGRADES, 99, "rainbow_sugar");
		this._shop [ShopItemDescriptor.ShopCategories.UPGRADES] [6] = new ShopItemDescriptor ("ico_phoenix_pear", "", "", UpgradeType.PHOENIX_PEAR.ToString(), "", 1000, ShopItemDescriptor.ShopCategories.UPGRADES, 99, "phoenix_pear");
		this._shop [ShopItemDescriptor.ShopCategories.UPGRADES] [7] = new ShopItemDescriptor ("ico_mighty_meal", "", "", UpgradeType.THE_MIGHTY_MEAL.ToString (), "", 2400, ShopItemDescriptor.ShopCategories.UPGRADES, 99, "mighty_meal");
		#endregion

		#region Packs
		// The pack array has five slots, filled from StoreManager's package IDs, so there must be
		// no more than five IDs; slots past the end of the ID list stay null.
		this._shop.Add (ShopItemDescriptor.ShopCategories.PURCHASE_PACKS, new ShopItemDescriptor[5]);
		for (int i = 0; i < StoreManager.instance.PackagesId.Length; i++)
		{
			string packID = StoreManager.instance.PackagesId [i];
			this._shop [ShopItemDescriptor.ShopCategories.PURCHASE_PACKS] [i] = new ShopItemDescriptor ("ico_pack_" + (i + 1), "", "", "gemspacket" + (i + 1), "", 0, ShopItemDescriptor.ShopCategories.PURCHASE_PACKS, 1, packID);
		}
		#endregion
		
		#region OutfitManager
		
		this._outfits = new List<OutfitItemDescriptor>();
		
		// Four outfits in each of five categories, with an internal index from 0 to 3 inside its
		// category; GetOutfit(category, index) relies on each pair being unique.
		this._outfits.Add( new OutfitItemDescriptor ("ico_outfits_cowboy_hat",   	OutfitItemDescriptor.Categories.HAT,		"cowboyHat",  "hatDesc1",     2000.0f,       0, "outfits_cowboy_hat" ) );
		this._outfits.Add( new OutfitItemDescriptor ("ico_outfits_pirate_hat",   	OutfitItemDescriptor.Categories.HAT,		"pirateHat",  "hatDesc3",     2000.0f,       1, "outfits_pirate_hat" ) );
		this._outfits.Add( new OutfitItemDescriptor ("ico_outfits_tourist_hat",  	OutfitItemDescriptor.Categories.HAT,		"touristHat", "hatDesc4",     2000.0f,       2, "outfits_tourist_hat" ) );
		this._outfits.Add( new OutfitItemDescriptor ("ico_outfits_wizard_hat",   	OutfitItemDescriptor.Categories.HAT,		"wizardHat",  "hatDesc5",     2000.0f,       3, "outfits_wizard_hat" ) );
		
		this._outfits.Add( new OutfitItemDescriptor ("ico_outfits_cowboy_mustaches", OutfitItemDescriptor.Categories.MASK,		"cowboyMask", "maskDesc1",     200.0f,      0, "outfits_cowboy_mustaches" ) );
		this._outfits.Add( new OutfitItemDescriptor ("ico_outfits_pirate_patch",     OutfitItemDescriptor.Categories.MASK,		"pirateMask", "maskDesc3",     200.0f,      1, "outfits_pirate_patch" ) );
		this._outfits.Add( new OutfitItemDescriptor ("ico_outfits_tourist_eyeglasses",  OutfitItemDescriptor.Categories.MASK,		"touristMask","maskDesc4",     200.0f,      2, "outfits_tourist_eyeglasses" ) );
		this._outfits.Add( new OutfitItemDescriptor ("ico_outfits_wizard_beard",     OutfitItemDescriptor.Categories.MASK,		"wizardMask", "maskDesc5",     200.0f,      3, "outfits_wizard_beard" ) );
		
		this._outfits.Add( new OutfitItemDescriptor ("ico_outfits_cowboy_revolver",  OutfitItemDescriptor.Categories.PROP,		"cowboyProp",  "propDesc1",     500.0f,      0, "outfits_cowboy_revolver" ) );
		this._outfits.Add( new OutfitItemDescriptor ("ico_outfits_pirate_hook",      OutfitItemDescriptor.Categories.PROP,		"pirateProp",  "propDesc3",     500.0f,      1, "outfits_pirate_hook" ) );
		this._outfits.Add( new OutfitItemDescriptor ("ico_outfits_tourist_luggage",  OutfitItemDescriptor.Categories.PROP,		"touristProp", "propDesc4",     500.0f,      2, "outfits_tourist_luggage" ) );
		this._outfits.Add( new OutfitItemDescriptor ("ico_outfits_wizard_wand",      OutfitItemDescriptor.Categories.PROP,		"wizardProp",  "propDesc5",     500.0f,      3, "outfits_wizard_wand" ) );
		
		this._outfits.Add( new OutfitItemDescriptor ("ico_outfits_cowboy_boots",   OutfitItemDescriptor.Categories.BOOT,  "cowboyBoot", "bootDesc1",    1000.0f,       0, "outfits_cowboy_boots") );
		this._outfits.Add( new OutfitItemDescriptor ("ico_outfits_pirate_boots",   OutfitItemDescriptor.Categories.BOOT,	 "pirateBoot", "bootDesc3",    1000.0f,       1, "outfits_pirate_boots") );
		this._outfits.Add( new OutfitItemDescriptor ("ico_outfits_tourist_flipflops", OutfitItemDescriptor.Categories.BOOT,  "touristBoot","bootDesc4",    1000.0f,       2, "outfits_tourist_flipflops") );
		this._outfits.Add( new OutfitItemDescriptor ("ico_outfits_wizard_shoes",   OutfitItemDescriptor.Categories.BOOT,  "wizardBoot", "bootDesc5",    1000.0f,       3, "outfits_wizard_shoes") );
		
		this._outfits.Add( new OutfitItemDescriptor ("ico_outfits_blue_skin",   OutfitItemDescriptor.Categories.SKIN,  "blueSkin", "skinDesc2",       750.0f,       0, "outfits_blue_skin"    ) );
		this._outfits.Add( new OutfitItemDescriptor ("ico_outfits_green_skin",  OutfitItemDescriptor.Categories.SKIN,  "greenSkin", "skinDesc3",     1500.0f,       1, "outfits_green_skin"   ) );
		this._outfits.Add( new OutfitItemDescriptor ("ico_outfits_yellow_skin", OutfitItemDescriptor.Categories.SKIN,  "yellowSkin", "skinDesc4",    2500.0f,       2, "outfits_yellow_skin"  ) );
		this._outfits.Add( new OutfitItemDescriptor ("ico_outfits_pink_skin",   OutfitItemDescriptor.Categories.SKIN,  "pinkSkin", "skinDesc5",      5000.0f,       3, "outfits_pink_skin"    ) );
		
		#endregion
	}

	void ResetShop()
	{
		
	}

	public int GetNumberOfItemInTheCategory(ShopItemDescriptor.ShopCategories category)
	{
		
		// Returns the size of the fixed array, which counts empty pack slots as well; an unknown
		// category throws because the dictionary lookup fails.
		return this._shop [category].Length;
	}

	public ShopItemDescriptor GetShopItem(ShopItemDescriptor.ShopCategories category, int index)
	{
		return this._shop [category] [index];
	}
	
	public int GetNumberOfOutfits()
	{
		return this._outfits.Count;
	}
	
	/// <summary>
	/// Linear count over the catalog; each category built by CreateShop yields 4.
	/// </summary>
	public int GetNumberOfOutfitPerCategory(OutfitItemDescriptor.Categories category)
	{
		int response = 0;
		for (int i = 0, l = _outfits.Count; i < l; i ++)
		{
			if (_outfits[i].category == category)
			{
				response ++;
			}
		}
		
		return response;
	}

	public OutfitItemDescriptor GetOutfit(int index)
	{
		return this._outfits [index];
	}
	
	/// <summary>
	/// Linear search for the first entry whose category and index both match; returns null when
	/// none does, which CanBuyOutfit treats as not buyable.
	/// </summary>
	public OutfitItemDescriptor GetOutfit(OutfitItemDescriptor.Categories categoty, int internalIndex)
	{
		for (int i = 0, l = _outfits.Count; i < l; i++)
		{
			if (_outfits[i].category == categoty && _outfits[i].internalIndex == internalIndex)
			{
				return _outfits[i];
			}
		}
		
		return null;
	}

	public bool CanBuyShopItem(ShopItemDescriptor.ShopCategories category, int index)
	{
		// A null slot, such as an unused pack slot, is reported as not buyable rather than
		// throwing.
		ShopItemDescriptor item = this._shop [category] [index];
		if (item != null)
		{
			// A balance equal to the price is enough: with 120 gems, a 120-gem item can be bought.
			if (this.gems < item.price)
			{
				return false;
			}
			return true;
		}
		return false;
	}
	
	public bool CanBuyShopItem(ShopItemDescriptor desc)
	{
		if (this.gems < desc.price)
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Performs no balance or stock check, so it must follow a successful CanBuyShopItem; called
	/// alone, the balance would go below zero. Nothing is saved here.
	/// </summary>
	public void BuyShopItem(ShopItemDescriptor desc)
	{
		desc.owned ++;
		this.gems -= desc.price;
	}
	
	public bool CanBuyOutfit(OutfitItemDescriptor.Categories categoty, int internalIndex)
	{
		OutfitItemDescriptor outfit = this.GetOutfit(categoty, internalIndex);
		if (outfit != null) 
		{
			if (this.gems < outfit.price) 
			{
				return false;
			} 
			else 
			{
				return true;
			}
		} 
		return false;
	}
	
	public bool CanBuyOutfit(OutfitItemDescriptor desc)
	{
		if (this.gems < desc.price)
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Like BuyShopItem, this assumes CanBuyOutfit has passed. The float price is rounded to whole
	/// gems, so the 750.0 blue skin costs 750. A second purchase still takes gems even though
	/// ownership is already true.
	/// </summary>
	public void BuyOutfit(OutfitItemDescriptor item)
	{
		item.owned = true;
		this.gems -= Mathf.RoundToInt(item.price);
	}
}

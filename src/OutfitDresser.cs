using UnityEngine;

/// <summary>
/// Dresses the character from the equipped outfit indices in GameData, spawning each outfit piece
/// under its bone and swapping the skin material.
/// </summary>
public class OutfitDresser : MonoBehaviour
{
	// will be static to save skin changes on game scene
	static Material _selectedSkin;
	public bool inGameDresser;
	public Renderer characterRenderer;
	public OutfitSet bones;				// parent objects for each set component
	public OutfitSet[] outfitSets;		// a collection of sets of outfit components
	/// <summary>
	/// Holds the spawned instances, not prefabs; it exists only after Awake, so the index setters
	/// must not run earlier.
	/// </summary>
	OutfitSet _wornOutfitObjects;		// used to store instances of applied outfits components
	Material _wornSkin;
	public Material[] skins;
	
	int _currentHatIndex;
	int _currentMaskIndex;
	int _currentHandIndex;
	int _currentBootIndex;
	int _currentSkinIndex;
	
	// each set of outfit components can have multiple different outfits which can be selected to apply
	public int currentHatIndex
	{
		get { return _currentHatIndex; }
		set
		{
			// Cleared before the destroy so SetWornObjectsAsVisible never touches a renderer on a
			// destroyed hat.
			_wornOutfitObjects.hat_Render = null;
			_currentHatIndex = value;
			if (_wornOutfitObjects.hat != null)
			{
				Destroy(_wornOutfitObjects.hat);
			}
			
			if (_currentHatIndex >= 0)
			{
				// instantiate our object
				_wornOutfitObjects.hat = Instantiate(outfitSets[_currentHatIndex].hat) as GameObject;
				
				// parent it to the correct location
				_wornOutfitObjects.hat.transform.parent = bones.hat.transform;
				
				// set the outfit component to be 0 based on its parent
				_wornOutfitObjects.hat.transform.localPosition = Vector3.zero;
				_wornOutfitObjects.hat.transform.localRotation = Quaternion.identity;
				
				// create a reference to the component objects renderer so we can hide and show it as needed
				_wornOutfitObjects.hat_Render = _wornOutfitObjects.hat.GetComponentInChildren<MeshRenderer>();
			}
		}
	}

	/// <summary>
	/// Same rules as the hat: negative means none, otherwise the index must fall inside outfitSets.
	/// </summary>
	public int currentMaskIndex
	{
		get { return _currentMaskIndex; }
		set
		{
			_wornOutfitObjects.mask_Render = null;
			_currentMaskIndex = value;
			if (_wornOutfitObjects.mask != null)
			{
				Destroy(_wornOutfitObjects.mask);
			}
			
			if (_currentMaskIndex >= 0)
			{
				// instantiate our object
				_wornOutfitObjects.mask = Instantiate(outfitSets[_currentMaskIndex].mask) as GameObject;
				
				// parent it to the correct location
				_wornOutfitObjects.mask.transform.parent = bones.mask.transform;
				
				// set the outfit component to be 0 based on its parent
				_wornOutfitObjects.mask.transform.localPosition = Vector3.zero;
				_wornOutfitObjects.mask.transform.localRotation = Quaternion.identity;
				
				// create a reference to the component objects renderer so we can hide and show it as needed
				_wornOutfitObjects.mask_Render = _wornOutfitObjects.mask.GetComponentInChildren<MeshRenderer>();
			}
		}
	}

	/// <summary>
	/// Same rules as the hat, applied to the right-hand piece.
	/// </summary>
	public int currentHandIndex
	{
		get { return _currentHandIndex; }
		set
		{
			_wornOutfitObjects.right_hand_Render = null;
			_currentHandIndex = value;
			if (_wornOutfitObjects.right_hand != null)
			{
				Destroy(_wornOutfitObjects.right_hand);
			}
			
			if (_currentHandIndex >= 0)
			{
				// instantiate our object
				_wornOutfitObjects.right_hand = Instantiate(outfitSets[_currentHandIndex].right_hand) as GameObject;
				
				// parent it to the correct location
				_wornOutfitObjects.right_hand.transform.parent = bones.right_hand.transform;
				
				// set the outfit component to be 0 based on its parent
				_wornOutfitObjects.right_hand.transform.localPosition = Vector3.zero;
				_wornOutfitObjects.right_hand.transform.localRotation = Quaternion.identity;
				
				// create a reference to the component objects renderer so we can hide and show it as needed
				_wornOutfitObjects.right_hand_Render = _wornOutfitObjects.right_hand.GetComponentInChildren<MeshRenderer>();
			}
		}
	}

	/// <summary>
	/// One index drives all six boot pieces, so every outfit set must fill all six slots or
	/// Instantiate fails on a missing prefab.
	/// </summary>
	public int currentBootIndex
	{
		get { return _currentBootIndex; }
		set
		{
			_currentBootIndex = value;
			if (_wornOutfitObjects.boot_left_foot != null)
			{
				Destroy(_wornOutfitObjects.boot_left_foot);
			}
			if (_wornOutfitObjects.boot_left_leg != null)
			{
				Destroy(_wornOutfitObjects.boot_left_leg);
			}
			if (_wornOutfitObjects.boot_left_tip != null)
			{
				Destroy(_wornOutfitObjects.boot_left_tip);
			}
			if (_wornOutfitObjects.boot_right_foot != null)
			{
				Destroy(_wornOutfitObjects.boot_right_foot);
			}
			if (_wornOutfitObjects.boot_right_leg != null)
			{
				Destroy(_wornOutfitObjects.boot_right_leg);
			}
			if (_wornOutfitObjects.boot_right_tip != null)
			{
				Destroy(_wornOutfitObjects.boot_right_tip);
			}
			
			// Cleared after the destroys so a negative index leaves no stale renderers for
			// SetWornObjectsAsVisible.
			_wornOutfitObjects.boot_left_foot_Render = null;
			_wornOutfitObjects.boot_left_leg_Render = null;
			_wornOutfitObjects.boot_left_tip_Render = null;			
			_wornOutfitObjects.boot_right_foot_Render = null;
			_wornOutfitObjects.boot_right_leg_Render = null;
			_wornOutfitObjects.boot_right_tip_Render = null;
			
			if (_currentBootIndex >= 0)
			{
				// instantiate our object
				_wornOutfitObjects.boot_left_foot = Instantiate(outfitSets[_currentBootIndex].boot_left_foot) as GameObject;
				_wornOutfitObjects.boot_left_leg = Instantiate(outfitSets[_currentBootIndex].boot_left_leg) as GameObject;
				_wornOutfitObjects.boot_left_tip = Instantiate(outfitSets[_currentBootIndex].boot_left_tip) as GameObject;
				_wornOutfitObjects.boot_right_foot = Instantiate(outfitSets[_currentBootIndex].boot_right_foot) as GameObject;
				_wornOutfitObjects.boot_right_leg = Instantiate(outfitSets[_currentBootIndex].boot_right_leg) as GameObject;
				_wornOutfitObjects.boot_right_tip = Instantiate(outfitSets[_currentBootIndex].boot_right_tip) as GameObject;
				
				// parent it to the correct location
				_wornOutfitObjects.boot_left_foot.transform.parent = bones.boot_left_foot.transform;
				_wornOutfitObjects.boot_left_leg.transform.parent = bones.boot_left_leg.transform;
				_wornOutfitObjects.boot_left_tip.transform.parent = bones.boot_left_tip.transform;
				_wornOutfitObjects.boot_right_foot.transform.parent = bones.boot_right_foot.transform;
				_wornOutfitObjects.boot_right_leg.transform.parent = bones.boot_right_leg.transform;
				_wornOutfitObjects.boot_right_tip.transform.parent = bones.boot_right_tip.transform;
				
				// set the outfit component to be 0 based on its parent
				_wornOutfitObjects.boot_left_foot.transform.localPosition = Vector3.zero;
				_wornOutfitObjects.boot_left_foot.transform.localRotation = Quaternion.identity;
				_wornOutfitObjects.boot_left_leg.transform.localPosition = Vector3.zero;
				_wornOutfitObjects.boot_left_leg.transform.localRotation = Quaternion.identity;
				_wornOutfitObjects.boot_left_tip.transform.localPosition = Vector3.zero;
				_wornOutfitObjects.boot_left_tip.transform.localRotation = Quaternion.identity;
				_wornOutfitObjects.boot_right_foot.transform.localPosition = Vector3.zero;
				_wornOutfitObjects.boot_right_foot.transform.localRotation = Quaternion.identity;
				_wornOutfitObjects.boot_right_leg.transform.localPosition = Vector3.zero;
				_wornOutfitObjects.boot_right_leg.transform.localRotation = Quaternion.identity;
				_wornOutfitObjects.boot_right_tip.transform.localPosition = Vector3.zero;
				_wornOutfitObjects.boot_right_tip.transform.localRotation = Quaternion.identity;
				
				// create a reference to the component objects renderer so we can hide and show it as needed
				_wornOutfitObjects.boot_left_foot_Render	= _wornOutfitObjects.boot_left_foot.GetComponentInChildren<MeshRenderer>();
				_wornOutfitObjects.boot_left_leg_Render 	= _wornOutfitObjects.boot_left_leg.GetComponentInChildren<MeshRenderer>();
				_wornOutfitObjects.boot_left_tip_Render 	= _wornOutfitObjects.boot_left_tip.GetComponentInChildren<MeshRenderer>();			
				_wornOutfitObjects.boot_right_foot_Render 	= _wornOutfitObjects.boot_right_foot.GetComponentInChildren<MeshRenderer>();
				_wornOutfitObjects.boot_right_leg_Render 	= _wornOutfitObjects.boot_right_leg.GetComponentInChildren<MeshRenderer>();
				_wornOutfitObjects.boot_right_tip_Render	= _wornOutfitObjects.boot_right_tip.GetComponentInChildren<MeshRenderer>();
			}
		}
	}

	/// <summary>
	/// Skins are read one slot higher than the index, so index -1 picks skins[0] and index 2 picks
	/// skins[3]; skins needs one more entry than the highest index.
	/// </summary>
	public int currentSkinIndex
	{
		get { return _currentSkinIndex; }
		set
		{
			// hacky fix to skin persistency between model and game scenes
			if (inGameDresser)
			{
				_wornSkin = _selectedSkin;
			}
			else
			{
				_currentSkinIndex = value;
				_wornSkin = skins[_currentSkinIndex + 1];
				_selectedSkin = _wornSkin;
			}
			characterRenderer.material = _wornSkin;
		}
	}

	void Awake()
	{
		_wornOutfitObjects = new OutfitSet();
	}
	
	void OnEnable()
	{
		// Runs on every enable, so re-enabling rebuilds all pieces from GameData; this needs Awake
		// to have already created _wornOutfitObjects.
		RefreshDress();
	}

	public void RefreshDress()
	{
		GameData gd = GameData.instance;
		// The slots are fixed: 0 hat, 1 mask, 2 hand, 3 boots, 4 skin.
		currentHatIndex	 = gd.equippedOutfits[0];
		currentMaskIndex = gd.equippedOutfits[1];
		currentHandIndex = gd.equippedOutfits[2];
		currentBootIndex = gd.equippedOutfits[3];
		currentSkinIndex = gd.equippedOutfits[4];
	}
	
	public void CollapseOutfit()
	{
	}
	
	/// <summary>
	/// Null checks skip slots with nothing worn or pieces without a MeshRenderer.
	/// </summary>
	public void SetWornObjectsAsVisible( bool visible )
	{		
		if (_wornOutfitObjects.boot_left_foot_Render != null)
		{
			_wornOutfitObjects.boot_left_foot_Render.enabled = visible;
		}
		if (_wornOutfitObjects.boot_left_leg_Render != null)
		{
			_wornOutfitObjects.boot_left_leg_Render.enabled = visible;
		}
		if (_wornOutfitObjects.boot_left_tip_Render != null)
		{
			_wornOutfitObjects.boot_left_tip_Render.enabled = visible;
		}
		if (_wornOutfitObjects.boot_right_foot_Render != null)
		{
			_wornOutfitObjects.boot_right_foot_Render.enabled = visible;
		}
		if (_wornOutfitObjects.boot_right_leg_Render != null)
		{
			_wornOutfitObjects.boot_right_leg_Render.enabled = visible;
		}
		if (_wornOutfitObjects.boot_right_tip_Render != null)
		{
			_wornOutfitObjects.boot_right_tip_Render.enabled = visible;
		}
		if (_wornOutfitObjects.hat_Render != null)
		{
			_wornOutfitObjects.hat_Render.enabled = visible;
		}
		if (_wornOutfitObjects.mask_Render != null)
		{
			_wornOutfitObjects.mask_Render.enabled = visible;
		}
		if (_wornOutfitObjects.right_hand_Render != null)
		{
			_wornOutfitObjects.right_hand_Render.enabled = visible;
		}
	}

}

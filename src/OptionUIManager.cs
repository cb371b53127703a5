/*
 * Keeps the option controls in step with GameData. Start and later enables copy the saved values
 * onto the sliders and checkboxes, and Update polls the controls each frame, writing back and
 * saving any value that differs. Update also sets the social buttons' state every frame from
 * SocialManager queries. Social platform choices go through SocialManager, either directly or
 * through a yes/no popup whose two answers pick two platforms, and each choice is followed by an
 * options save.
 */
using UnityEngine;

public class OptionUIManager : MonoBehaviour 
{
	public ZalvavelUIYesNoWindow pupupWindow;
	public UISlider musicSlider;
	public UISlider soundSlider;
	public UICheckbox leftInterfaceCheckbox;
	public UICheckbox rightInterfaceCheckbox;
	public UIImageButton iOSSocialSwitchButton;
	public ZalvavelUIToggleImageButton androidSocialSwitchButton;
	public ZalvavelUIToggleImageButton facebookButton;
	public UILabel debugLabelForAchievements;
	
	private GameData _gamedata;
	/// <summary>
	/// Lets OnEnable skip its refresh on first activation, where Start already does it.
	/// </summary>
	private bool _started;
	
	private SocialManager _sm;
	
	void Awake()
	{
		_gamedata = GameData.instance;
		_started = false;

		_sm = SocialManager.instance;
	}
	
	void Start()
	{
		_started = true;
		
		musicSlider.sliderValue = _gamedata.musicVolume;
		soundSlider.sliderValue = _gamedata.soundVolume;
		
		leftInterfaceCheckbox.isChecked = _gamedata.mirrorInterface;
		// Only the left checkbox is read back in Update. The right one just starts as its
		// opposite.
		rightInterfaceCheckbox.isChecked = !_gamedata.mirrorInterface;
	}
	
	void OnEnable()
	{
		if (_started == true)
		{
			musicSlider.sliderValue = _gamedata.musicVolume;
			soundSlider.sliderValue = _gamedata.soundVolume;
			
			leftInterfaceCheckbox.isChecked = _gamedata.mirrorInterface;
			rightInterfaceCheckbox.isChecked = !_gamedata.mirrorInterface;
		}
	}
	
	void Update()
	{
		// A save happens only on a frame where a control differs from GameData, so idle frames
		// write nothing.
		if (musicSlider.sliderValue != _gamedata.musicVolume)
		{
			_gamedata.musicVolume = musicSlider.sliderValue;
			_gamedata.SaveOptions();
		}
		
		if (soundSlider.sliderValue != _gamedata.soundVolume)
		{
			_gamedata.soundVolume = soundSlider.sliderValue;
			_gamedata.SaveOptions();
		}
		
		if (leftInterfaceCheckbox.isChecked != _gamedata.mirrorInterface)
		{
			_gamedata.mirrorInterface = leftInterfaceCheckbox.isChecked;
			_gamedata.SaveOptions();
		}
		
		// These buttons are forced hidden every frame, so enabling them elsewhere has no lasting
		// effect.
		this.iOSSocialSwitchButton.isEnabled = false;
		this.iOSSocialSwitchButton.gameObject.SetActiveRecursively(false);
		
		if (!_sm.IsGreeAvailable())
		{
			this.androidSocialSwitchButton.isEnabled = false;
		}
		else
		{
			this.androidSocialSwitchButton.isEnabled = true;
		}
		// The toggle mirrors the current authorization every frame, so it follows the login and
		// logout done by OnAndroidSocialPlatformSwitchButtonClick.
		this.androidSocialSwitchButton.toggled = this._sm.IsGreeAuthorized();
		this.facebookButton.isEnabled = false;
		this.facebookButton.gameObject.SetActiveRecursively(false);

	}
	
	public void OnSocialPlatformSwitchButtonClick()
	{
		// In the popup, OK is usable only when IsAppleGameCentersAvailable holds and Cancel only
		// when IsGreeAvailable holds. OnChangeSocialPlatformClick maps OK and CANCEL to those two
		// platforms.
		if (_sm.IsAppleGameCentersAvailable())
		{
			pupupWindow.okButton.isEnabled = true;
		}
		else
		{
			pupupWindow.okButton.isEnabled = false;
		}
		
		if (_sm.IsGreeAvailable())
		{
			pupupWindow.cancelButton.isEnabled = true;
		}
		else
		{
			pupupWindow.cancelButton.isEnabled = false;
		}
		
		pupupWindow.Show(this.gameObject, "OnChangeSocialPlatformClick");
	}

	public void OnAndroidSocialPlatformSwitchButtonClick()
	{
		UnityEngine.Debug.Log("OptionUIManager.OnAndroidSocialPlatformSwitchButtonClick - isAuthorized: " + this._sm.IsGreeAuthorized());
		// Acts as a toggle: it logs in when not authorized and logs out otherwise.
		if (!_sm.IsGreeAuthorized())
		{
			_sm.SetGREEPlatform();
		}
		else
		{
			_sm.SocialGreeLogout();
		}
		_gamedata.SaveOptions();
	}

	private void OnChangeSocialPlatformClick(ZalvavelUIYesNoWindow.Result result)
	{
		switch (result)
		{
		case ZalvavelUIYesNoWindow.Result.OK:
			SocialManager.instance.SetAppleGameCenter();
			break;
		case ZalvavelUIYesNoWindow.Result.CANCEL:
			SocialManager.instance.SetGREEPlatform();
			break;
		}
		
		// Saves for any result, including results that match neither case.
		_gamedata.SaveOptions();
		
	}

	public void OnFacebookButtonClick()
	{
		if (_sm.FBIsSessionActive)
		{
			_sm.FBLogOut();
		}
		else
		{
			_sm.FBLogIn();
		}
	}

	public void OnTwitterButtonClick()
	{
		if (_sm.TWIsSessionActive)
		{
			_sm.TWLogOut();
		}
		else
		{
			_sm.TWLogIn();
		}
	}

	public void FBMessagePosted(string message, object obj)
	{
		Debug.Log("FBMessagePosted: " + message);
	}

}

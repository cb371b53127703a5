/*
 * Drives HUD feedback for the runner: floating "+value" labels and the power-up buttons. Start
 * finds the scene's finder object, caches the bottom-left panel, the button list and the UI root
 * resizer, and registers itself with the HUD manager. A button is only changed while its parent is
 * active.
 */
using UnityEngine;

public class DinkHudEffects : MonoBehaviour 
{
	public Camera gameCamera;
	public ParticleSystem hudParticleSystem;
	
	public UILabel gemValueLabelPrefab;
	
	private Transform _particlePanel;
	private ZalvavelUIRootRatioResizer _resizer;
	
	private GameObject[] _powerUpButtons;
	private Transform _gemsCounter;

	// Use this for initialization
	void Start () 
	{
		GameObject go = GameObject.Find("GameObjectFinder");
		if((bool)go)
		{
			GameObjectFinder finder = go.GetComponent<GameObjectFinder>();
			_particlePanel = finder.ingameBottomLeftPanel.transform;
			_powerUpButtons = finder.powerupButtons;
			_resizer = GameObject.Find("UIRoot").GetComponent<ZalvavelUIRootRatioResizer>();
			finder.hudManager.hudEffects = this;
			_gemsCounter = finder.hudManager.gemsLabel.transform;
			
			// At start the buttons are shown only when a power-up is equipped.
			for (int i = 0, iMax = _powerUpButtons.Length; i < iMax; i ++)
			{
				if(_powerUpButtons[i].transform.parent.gameObject.active)
				{
					if(GameData.instance.equippedPowerUpType != PowerUpType.NONE)
					{
						_powerUpButtons[i].SetActiveRecursively(true);
					}
					else
					{
						_powerUpButtons[i].SetActiveRecursively(false);
					}
				}
			}
		}
	}
	
	public void CreateGemValueLabel(int value)
	{
		if(value < 0) return;
		GameObject go = Instantiate(gemValueLabelPrefab.gameObject) as GameObject;
		UILabel gemValueLabel = go.GetComponent<UILabel>();
		gemValueLabel.text = "+" + value.ToString();
		Vector3 screenPos = gameCamera.WorldToScreenPoint(transform.position);
		screenPos.z = -30;
		
		
		// Maps screen pixels into the resizer's reference resolution; e.g. x 540 on a 1080-wide
		// screen with refWidth 960 gives 480. The +150 raises the label above the runner before
		// scaling.
		screenPos.x = (screenPos.x*_resizer.refWidth)/Screen.width;
		screenPos.y = ((screenPos.y+150)*_resizer.refHeight)/Screen.height;
		
		
		go.transform.parent = _particlePanel.transform;
		go.transform.localScale = gemValueLabelPrefab.transform.localScale;
		go.transform.localPosition = new Vector3 (screenPos.x,screenPos.y,screenPos.z);
		
		// The HUD particle flies from the label to the gem counter.
		UIParticleEffect.CreateParticleSystem(hudParticleSystem, _particlePanel, go.transform.localPosition, _particlePanel.InverseTransformPoint(_gemsCounter.position), 20f);
		Destroy(go,1.5f);
	}
	
	public void OnCollectPowerUp()
	{
		// Shows the buttons and plays their bounce animation when a power-up is picked up;
		// OnActivatePowerUp hides them again.
		for (int i = 0, iMax = _powerUpButtons.Length; i < iMax; i ++)
		{
			if(_powerUpButtons[i].transform.parent.gameObject.active)
			{
				_powerUpButtons[i].SetActiveRecursively(true);
				_powerUpButtons[i].animation.Play("PowerUpButtonBounceAnimation");
			}	
		}
	}
	
	public void OnActivatePowerUp()
	{
		for (int i = 0, iMax = _powerUpButtons.Length; i < iMax; i ++)
		{
			if(_powerUpButtons[i].transform.parent.gameObject.active)
			{
				_powerUpButtons[i].SetActiveRecursively(false);
			}	
		}
	}
}

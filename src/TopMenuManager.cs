using UnityEngine;

public class TopMenuManager : MonoBehaviour
{
	public UILabel gemLabel;

	private GameData _gd;

	// Use this for initialization
	void Start ()
	{
		_gd = GameData.instance;
		gemLabel.text = "0";
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Runs every frame, so the gem count shows with the thousands separators of the current
		// localization culture, for example 12345 as "12,345".
		gemLabel.text = _gd.gems.ToString ("N0", Localization.instance.cultureInfo);
	}
}

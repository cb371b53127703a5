using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The game's text lookup: the language file in Resources, read once through XMLReader. Get answers
/// the item's text, or the key itself when the file has none; cultureInfo formats numbers for the
/// language.
/// </summary>
public class Localization
{
	public const string languageFile = "English";

	private static Localization _instance = null;

	private Dictionary<string, string> _texts;
	private CultureInfo _cultureInfo = new CultureInfo("en-US");

	public static Localization instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new Localization();
			}
			return _instance;
		}
	}

	Localization()
	{
		XMLReader reader = new XMLReader(Resources.Load(languageFile) as TextAsset);
		_texts = reader.ReadDictionary();
	}

	public CultureInfo cultureInfo
	{
		get { return _cultureInfo; }
	}

	public string Get(string key)
	{
		string text;
		if (key != null && _texts.TryGetValue(key, out text))
		{
			return text;
		}
		return key;
	}
}

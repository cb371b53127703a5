/*
 * Parses a language XML asset into a name-to-text dictionary and can log word statistics for it.
 * ReadDictionary takes the first language element and maps each item's name attribute to its text.
 * CountWord splits each value on spaces and keeps the tokens that neither start with % nor parse
 * as integers.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class XMLReader 
{
	public TextAsset _langXML; 
	
	public XMLReader(TextAsset asset)
	{
		_langXML = asset; 
	}
	 
	public Dictionary<string,string> ReadDictionary()
	{
		Dictionary<string, string> _tempDictionary = new Dictionary<string, string>();
		
		XmlDocument xmldoc = new XmlDocument();
		// A null resolver stops external DTDs and entities from being fetched while the text
		// loads.
		xmldoc.XmlResolver = null;
		xmldoc.LoadXml(_langXML.text);
		
		XmlNodeList node = xmldoc.GetElementsByTagName("language");
		XmlNode element = node[0]; 
		XmlElement language = element as XmlElement;
		
		XmlNodeList items = language.GetElementsByTagName("item");
		
		
		foreach	(XmlNode item in items)
		{			
			// Dictionary.Add throws if two items share a name, and a missing name attribute fails
			// here too.
			_tempDictionary.Add(item.Attributes["name"].InnerText, item.InnerText);
		}
		
		return _tempDictionary;
	}
	
	public void CountWord()
	{
		int wordCount = 0; 
		Dictionary<string, string> baseDict = ReadDictionary();
		
		//extract the values
		List<string> valueList = new List<string>(baseDict.Values);
		List<string> noNumberList = new List<string>();

		for (int l = 0; l < valueList.Count; l++)
		{
			char[] separators = new char[] {' '};
			string[] components = valueList[l].Split (separators, System.StringSplitOptions.RemoveEmptyEntries);

			for (int c = 0; c < components.Length; c++)
			{
				int temp;
				if (components[c].StartsWith("%") ||
				    int.TryParse (components[c], out temp))
				{
					Debug.Log ("EXLUDED "+components[c]);
					continue;
				}

			    Debug.Log (noNumberList.Count+" >"+components[c]);
				noNumberList.Add (components[c]);
			}
			
			//counting
			wordCount += components.Length;
		}
		
		Debug.Log ("count = "+wordCount);
		Debug.Log ("worlds count = "+noNumberList.Count);
	}
}

using UnityEngine;

public class XMLWordCounter : MonoBehaviour
{
	public TextAsset languageFile;

	// Use this for initialization
	void Start ()
	{
		new XMLReader(languageFile).CountWord();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}

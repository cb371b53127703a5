/*
 * Waits timeToWait seconds of real time, unaffected by timeScale, after Start. It then loads
 * levelName asynchronously in a coroutine and logs once loading is done.
 */
using UnityEngine;
using System.Collections;

public class WaitSecondsAndLoadScene : MonoBehaviour
{
	public float timeToWait = 5f;
	public string levelName;

	private float _timeAtStart;

	private bool _loading;

	// Use this for initialization
	void Start ()
	{
		_timeAtStart = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (_loading)
			return;

		if(Time.realtimeSinceStartup - _timeAtStart > timeToWait)
		{
			StartCoroutine(LoadLevel());
		}
	}

	IEnumerator LoadLevel ()
	{
	    // Set before the first yield, so Update returns early on later frames and no second load
	    // is started.
	    _loading = true;
		AsyncOperation asyncLoad = Application.LoadLevelAsync(levelName);
		while (!asyncLoad.isDone)
		{
			yield return 0;
		}

		Debug.Log ("CARICAMENTO COMPLETO");
	}
}

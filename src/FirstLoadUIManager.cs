/*
 * Shows a logo sprite for solmevikLogoTime seconds, then swaps to the loading sprite and icon and
 * loads levelName asynchronously in a coroutine.
 */
using UnityEngine;
using System.Collections;

public class FirstLoadUIManager : MonoBehaviour {
	
	public string levelName;
	
	
	public UISprite solmevikLogo;
	public UISprite dinkyLoadingSprite;
	
	public GameObject loadingIco;
	
	
	public float solmevikLogoTime = 2f;
	
	// Use this for initialization
	void Start () {
		
		solmevikLogo.gameObject.active = true;
		dinkyLoadingSprite.gameObject.active = false;
		loadingIco.SetActiveRecursively(false);
		
	}
	
	// Update is called once per frame
	void Update () {
		
		solmevikLogoTime -= Time.deltaTime;
		
		if(solmevikLogoTime <= 0f){
			// A huge value stops this branch from firing again, so the load starts only once.
			solmevikLogoTime = 100000000f;
			solmevikLogo.gameObject.active = false;
			dinkyLoadingSprite.gameObject.active = true;
			loadingIco.SetActiveRecursively(true);
			StartCoroutine(LoadLevel());
		}
	}
		
	IEnumerator LoadLevel(){
		AsyncOperation asyncLoad = Application.LoadLevelAsync(levelName);
              while (!asyncLoad.isDone)
              {
                  // Yields one frame at a time until the scene has finished loading.
                  yield return 0;
              }
        
	}
	
}

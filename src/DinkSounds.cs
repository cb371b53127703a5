/*
 * Plays a randomly chosen clip for each player event. The handler names match the messages that
 * DinkPlayerController and Gem send with SendMessage, so they run on the same GameObject. The
 * volume is read from GameData on every play, so a volume change applies to the next sound.
 */
using UnityEngine;

public class DinkSounds : MonoBehaviour {
	public AudioSource audioSource;
	public AudioClip[] jump;
	public AudioClip[] slide;
	public AudioClip[] changeRow;
	public AudioClip[] fire;
	
	public AudioClip[] crash;
	
	public AudioClip[] collectGem;
	public AudioClip[] collectPowerUp;
	public AudioClip[] activatePowerUp;
	public AudioClip[] startWarningPowerUpEffect;
	
	public AudioClip[] onDeath;
	
	private GameData _gd;
	
	private void Awake(){
		_gd = GameData.instance; //Save in a private variable, GameData.instance checking may be cpu expensive
	}
	
	public void OnStartJump(){
		// The integer Random.Range excludes its upper bound, so every index in the array can be
		// picked; three clips give 0, 1 or 2.
		audioSource.PlayOneShot(jump[Random.Range(0, jump.Length)], _gd.soundVolume);
	}
	
	public void OnStartRoll(){
		audioSource.PlayOneShot(slide[Random.Range(0, slide.Length)], _gd.soundVolume);
	}
	
	public void OnStartLateralSwipe(){
		audioSource.PlayOneShot(changeRow[Random.Range(0, changeRow.Length)], _gd.soundVolume);
	}
	
	public void OnFire(){
		audioSource.PlayOneShot(fire[Random.Range(0, fire.Length)], _gd.soundVolume);
	}
	
	public void OnHitSomething(){
		audioSource.PlayOneShot(crash[Random.Range(0, crash.Length)], _gd.soundVolume);
	}
	
	public void OnCollectGem(){
		audioSource.PlayOneShot(collectGem[Random.Range(0, collectGem.Length)], _gd.soundVolume);
	}
	
	public void OnCollectPowerUp(){
		audioSource.PlayOneShot(collectPowerUp[Random.Range(0, collectPowerUp.Length)], _gd.soundVolume);
	}
	
	public void OnActivatePowerUp(){
		audioSource.PlayOneShot(activatePowerUp[Random.Range(0, activatePowerUp.Length)], _gd.soundVolume);
	}
	
	public void OnStartWarningPowerUpEffect(){
		audioSource.PlayOneShot(startWarningPowerUpEffect[Random.Range(0, startWarningPowerUpEffect.Length)], _gd.soundVolume);
	}
	
	public void OnDeath(){
		audioSource.PlayOneShot(onDeath[Random.Range(0, onDeath.Length)], _gd.soundVolume);
	}
}

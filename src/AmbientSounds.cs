/*
 * Starts the assigned audio source at the shared sound volume and keeps its volume matched to that
 * setting every frame.
 */
using UnityEngine;

public class AmbientSounds : MonoBehaviour
{
	public AudioSource audioSource;
	
	private GameData _gd;
	
	void Start()
	{
		_gd = GameData.instance;
		audioSource.volume = _gd.soundVolume;
		audioSource.Play();
	}
	
	void Update()
	{
		if(audioSource.volume != _gd.soundVolume)
		{
			audioSource.volume = _gd.soundVolume;
		}
	}
}

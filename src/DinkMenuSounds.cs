/*
 * Plays a random clip from the matching array at the shared sound volume when the menu controller
 * sends a feet, hand or head tap.
 */
using UnityEngine;

public class DinkMenuSounds : MonoBehaviour {

    public AudioSource audioSource;
    public AudioClip[] feetSounds;
    public AudioClip[] handSounds;
    public AudioClip[] headSounds;

    private GameData _gd;

    void Awake()
    {
        _gd = GameData.instance;
    }

    public void OnFeetTap()
    {

       // Integer Random.Range excludes its upper bound, so it picks from 0 to Length-1; each array
       // needs at least one clip.
       audioSource.PlayOneShot(feetSounds[Random.Range(0, feetSounds.Length)],_gd.soundVolume);
    }

    public void OnHandTap()
    {
        audioSource.PlayOneShot(handSounds[Random.Range(0, handSounds.Length)],_gd.soundVolume);
    }

    public void OnHeadTap()
    {
        audioSource.PlayOneShot(headSounds[Random.Range(0, headSounds.Length)],_gd.soundVolume);
    }



}

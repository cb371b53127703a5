using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's music player: named clips played one at a time on a single looping AudioSource that
/// survives scene loads. The volume may be set before Init and is applied when the source exists.
/// </summary>
public static class Jukebox
{
	private static AudioSource _source = null;
	private static readonly Dictionary<string, AudioClip> _clips = new Dictionary<string, AudioClip>();
	private static float _volume = 1.0f;

	public static void Init()
	{
		if (_source != null) return;

		GameObject go = new GameObject("Jukebox");
		Object.DontDestroyOnLoad(go);
		_source = go.AddComponent<AudioSource>();
		_source.loop = true;
		_source.volume = _volume;
	}

	public static void AddClip(string name, AudioClip clip)
	{
		_clips[name] = clip;
	}

	public static void SetVolume(float volume)
	{
		_volume = volume;
		if (_source != null) _source.volume = volume;
	}

	public static void Play(string name)
	{
		AudioClip clip;
		if (_source == null || !_clips.TryGetValue(name, out clip)) return;
		if (_source.clip == clip && _source.isPlaying) return;

		_source.clip = clip;
		_source.Play();
	}
}

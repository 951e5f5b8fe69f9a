// Stand-in for Audio Toolkit's AudioController and AudioObject: items play as objects that the
// host can see, and stop, pause and resume; no sound is made.
using System.Collections.Generic;
using UnityEngine;

public class AudioObject : MonoBehaviour
{
	public delegate void AudioEventDelegate(AudioObject audioObject);

	public string audioID;
	public AudioSource audio = new AudioSource();
	public float volume;
	public float delay;
	public float startTime;
	public bool isPlaying;
	public bool isPaused;
	public AudioEventDelegate completelyPlayedDelegate;
}

public static class AudioController
{
	/// <summary>
	/// The items playing or paused, for the host to read.
	/// </summary>
	public static readonly List<AudioObject> playing = new List<AudioObject>();
	static AudioObject music;
	static float globalVolume = 1;

	public static AudioObject Play(string audioID, Vector3 worldPosition, Transform parentObj, float volume, float delay, float startTime)
	{
		AudioObject audioObject = new GameObject(audioID).AddComponent<AudioObject>();
		audioObject.transform.parent = parentObj;
		audioObject.transform.position = worldPosition;
		audioObject.audioID = audioID;
		audioObject.audio.clip = new AudioClip { name = audioID };
		audioObject.volume = volume;
		audioObject.delay = delay;
		audioObject.startTime = startTime;
		audioObject.isPlaying = true;
		playing.Add(audioObject);
		return audioObject;
	}

	public static AudioObject PlayMusic(string audioID, Vector3 worldPosition, Transform parentObj, float volume, float delay, float startTime)
	{
		StopMusic();
		music = Play(audioID, worldPosition, parentObj, volume, delay, startTime);
		return music;
	}

	/// <summary>
	/// fadeOut is ignored and matching items end at once, where Audio Toolkit fades them out first.
	/// </summary>
	public static void Stop(string audioID, float fadeOut)
	{
		foreach (AudioObject audioObject in playing.FindAll(item => item.audioID == audioID))
			End(audioObject);
	}

	public static void StopMusic(float fadeOut)
	{
		StopMusic();
	}

	public static void StopMusic()
	{
		if (music != null) End(music);
	}

	static void End(AudioObject audioObject)
	{
		playing.Remove(audioObject);
		if (audioObject == music) music = null;
		audioObject.isPlaying = false;
		audioObject.isPaused = false;
		if (audioObject.completelyPlayedDelegate != null) audioObject.completelyPlayedDelegate(audioObject);
	}

	/// <summary>
	/// No fade happens here: the fade length is ignored and each item's flag is set at once.
	/// </summary>
	public static void PauseAll(float fadeOut)
	{
		foreach (AudioObject audioObject in playing) audioObject.isPaused = true;
	}

	public static void UnpauseAll(float fadeIn)
	{
		foreach (AudioObject audioObject in playing) audioObject.isPaused = false;
	}

	public static void SetGlobalVolume(float volume) { globalVolume = volume; }

	public static float GetGlobalVolume() { return globalVolume; }
}

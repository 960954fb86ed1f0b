/*
 * Holds one persistent background-music AudioSource and exposes static calls to play, pause, swap
 * clips and set volume. Awake keeps the first instance and its AudioSource; Start copies the
 * inspector clip list into a static list alongside three fixed volumes, which the index-based
 * methods read in pairs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class Jukebox : MonoBehaviour
{
	[NonSerialized]
	public static Jukebox Instance;
	[NonSerialized]
	public static AudioSource AudioSourceMenuBackgroundMusic;
	[NonSerialized]
	public static float MaxBackgroundMusicVolume;
	public List<AudioClip> listBackgroundMusicClips;
	[NonSerialized]
	public static List<AudioClip> staticListBackgroundMusicClips;
	[NonSerialized]
	public static List<float> staticListMusicVolumes;
	public virtual void Awake()
	{
		if (Instance)
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
		else
		{
			Instance = this;
			AudioSourceMenuBackgroundMusic = (AudioSource)GetComponent(typeof(AudioSource));
			UnityEngine.Object.DontDestroyOnLoad(this);
			MaxBackgroundMusicVolume = 0.3f;
		}
	}
	public virtual void Start()
	{
		staticListBackgroundMusicClips = new List<AudioClip>(listBackgroundMusicClips);
		staticListMusicVolumes = new List<float>(new float[] { 0.15f, 0.25f, 0.35f });
	}
	public static void PlayMenuBackgroundMusic()
	{
		// Static calls do nothing until the first Awake has stored an AudioSource.
		if (AudioSourceMenuBackgroundMusic != null)
			if (!AudioSourceMenuBackgroundMusic.isPlaying)
				AudioSourceMenuBackgroundMusic.Play();
	}
	public static void PauseMenuBackgroundMusic()
	{
		if (AudioSourceMenuBackgroundMusic != null)
			AudioSourceMenuBackgroundMusic.Pause();
	}
	public static void ChangeClip(AudioClip clip)
	{
		if (AudioSourceMenuBackgroundMusic != null)
			AudioSourceMenuBackgroundMusic.clip = clip;
	}
	/// <summary>
	/// Needs Start to have run, and ind must index both lists; only 0 to 2 have a volume.
	/// </summary>
	public static void ChangeClipAndVolume(int ind)
	{
		if (AudioSourceMenuBackgroundMusic != null)
		{
			AudioSourceMenuBackgroundMusic.clip = staticListBackgroundMusicClips[ind];
			AudioSourceMenuBackgroundMusic.volume = staticListMusicVolumes[ind];
		}
	}
	public static void ChangeClipAndPlay(int ind)
	{
		if (AudioSourceMenuBackgroundMusic != null)
		{
			AudioSourceMenuBackgroundMusic.clip = staticListBackgroundMusicClips[ind];
			AudioSourceMenuBackgroundMusic.volume = staticListMusicVolumes[ind];
			// Play is skipped when already playing, so a running track is not restarted from here.
			if (!AudioSourceMenuBackgroundMusic.isPlaying)
				AudioSourceMenuBackgroundMusic.Play();
		}
	}
	public static void SetVolume(float vol)
	{
		if (AudioSourceMenuBackgroundMusic != null)
			AudioSourceMenuBackgroundMusic.volume = vol;
	}
}

/*
 * Keeps one menu music player alive across scene loads. Awake destroys any later copy, Play and
 * Pause drive the shared AudioSource, and FadeMenuBackgroundMusicIn is a coroutine that raises its
 * volume a step per frame.
 */
using UnityEngine;
using System.Collections;

public class JukeboxScript : MonoBehaviour
{

	public static JukeboxScript instance = null; //singleton
	public float MaxBackgroundMusicVolume;
	public AudioSource AudioSourceMenuBackgroundMusic;

	//singleton
	public static JukeboxScript GetInstance()
	{
		return instance;
	}
	
	public virtual void Awake()
	{
		//singleton
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		else
		{
			instance = this;	
			DontDestroyOnLoad(gameObject);
		}

		// Reached only by the kept instance, and it overrides any inspector value.
		MaxBackgroundMusicVolume = 0.2f;
	}
	
	public virtual void Play()
	{
		if (!AudioSourceMenuBackgroundMusic.isPlaying)
			AudioSourceMenuBackgroundMusic.Play();
	}
	
	public virtual void Pause()
	{	
		AudioSourceMenuBackgroundMusic.Pause();
	}
	
	public virtual IEnumerator FadeMenuBackgroundMusicIn()
	{
		var volume = instance.AudioSourceMenuBackgroundMusic.volume;
		var maxVolume = MaxBackgroundMusicVolume;
		var fadeSpeed = 0.001f;
	
		// At 0.001 per frame, a fade from 0 to 0.2 takes about 200 frames.
		while (instance.AudioSourceMenuBackgroundMusic.volume < maxVolume) 
		{
			instance.AudioSourceMenuBackgroundMusic.volume = volume;
			yield return null;
			volume += fadeSpeed;
		}
	}
	
}

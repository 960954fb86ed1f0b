/*
 * Menu scene handler that starts or pauses menu music from the saved "MusicOn" choice (on by
 * default). Its track buttons save ChosenTrack and load a scene whose name is that number, and
 * QuitGame exits.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class t : MonoBehaviour
{
	public t(){}
	public virtual void Awake()
	{
		if (PlayerPrefs.GetInt("MusicOn", 1) != 0 ) {
			
			Jukebox.PlayMenuBackgroundMusic();
		}
		else {
			Jukebox.PauseMenuBackgroundMusic();
		}
	}
	public virtual void Start()
	{
	}

	public virtual void Update()
	{}
	
	public virtual void Track0Pressed()
	{
		LoadingScreen.Show();
		PlayerPrefs.SetInt("ChosenTrack", 0);
		// Scene names are the track index as text, so ChosenTrack 0 pairs with scene "0".
		Application.LoadLevel("0");
	}
	
	public virtual void Track1Pressed()
	{
		LoadingScreen.Show();
		PlayerPrefs.SetInt("ChosenTrack", 1);
		Application.LoadLevel("1");
	}

	public virtual void Track2Pressed()
	{
		LoadingScreen.Show();
		PlayerPrefs.SetInt("ChosenTrack", 2);
		Application.LoadLevel("2");
	}
	
	public virtual void Track3Pressed()
	{
		LoadingScreen.Show();
		PlayerPrefs.SetInt("ChosenTrack", 3);
		Application.LoadLevel("3");
	}

	public virtual void QuitGame()
	{
		// Application.Quit has no effect inside the Unity editor.
		Application.Quit();
	}
	
	public virtual void Main()
	{}
}

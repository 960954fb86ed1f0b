/*
 * Holds the race screen's touch-button state and handles the pause, music, retry, rate and back
 * buttons. Brake, wheelie and jump handlers only set public boolean flags on press and clear them
 * on release. Pause toggles Time.timeScale between 0 and 1 and shows or hides the paused label.
 * The music choice is an int in PlayerPrefs under "MusicOn": Awake reads it, and BtnMusic flips
 * and saves it.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TouchManagerScript : MonoBehaviour
{
	public LapTimeManagerScript LapTimeManager;
	
	public Button BtnBrake;
	public Button BtnWheelie;
	public GameObject GOBtnTryAgain;
	public GameObject GOTxtPaused;

	public bool BtnBrakeTouched;

	public bool BtnWheelieTouched;
	public bool BtnJumpTouched;

	public bool Paused;
	public bool LevelCompleted;

	public bool CarButtonsDisabled;
	public bool VehicleControlButtonsDisabled;
	public bool GameLogicButtonsDisabled;
	
	public int MusicOn;

	public TouchManagerScript(){}
	public virtual void Awake()
	{			
		// Needs a scene object named "LapTimeManager"; if there is none, GameObject.Find returns
		// null and the GetComponent call throws.
		LapTimeManager = GameObject.Find("LapTimeManager").GetComponent(typeof(LapTimeManagerScript)) as LapTimeManagerScript;
		
		GOBtnTryAgain.SetActive(false);
		
		// A default of 1 means music counts as on when no preference has been saved yet.
		MusicOn = PlayerPrefs.GetInt("MusicOn", 1);
			
		if(MusicOn != 0 )
		{
			Jukebox.PlayMenuBackgroundMusic();
		}
		else if (MusicOn == 0) {
			Jukebox.PauseMenuBackgroundMusic();
		}
		
		
	}
	public virtual void BtnBrakePressed()
	{
		// While VehicleControlButtonsDisabled is set, both press and release are ignored, so a
		// flag keeps whatever value it had when the buttons were disabled.
		if(!VehicleControlButtonsDisabled)
		{
			BtnBrakeTouched = true;
		}
		
	}
	
	public virtual void BtnBrakeReleased()
	{
		if(!VehicleControlButtonsDisabled)
		{
			BtnBrakeTouched = false;
		}
	}
	
	public virtual void BtnWheeliePressed()
	{
		
		if(!VehicleControlButtonsDisabled)
		{
			BtnWheelieTouched = true;
		}
	}
	
	public virtual void BtnWheelieReleased()
	{
		
		if(!VehicleControlButtonsDisabled)
		{
			BtnWheelieTouched = false;
		}
	}
	
	public virtual void BtnPause()
	{
		if(!Paused) 
		{
			Paused = true;
			GOTxtPaused.SetActive(true);

			// Music is only paused or resumed when it is enabled, so unpausing does not start
			// music the player switched off.
			if (MusicOn != 0) {
				Jukebox.PauseMenuBackgroundMusic();
			}
			// A timeScale of 0 also stops FixedUpdate, which freezes physics-driven movement until
			// the second call restores 1.
			Time.timeScale = 0;
		}
		else if(Paused)
		{	
			Paused = false;
			GOTxtPaused.SetActive(false);

			if (MusicOn != 0) {
				Jukebox.PlayMenuBackgroundMusic();
			}

			Time.timeScale = 1;
		}
	}

	public virtual void BtnBack()
	{
		LoadingScreen.Show();
		Application.LoadLevel("MenuSelectBike");	
	}
	
	public virtual void BtnRate()
	{
		InterstitialAndRating.RateTheGame();
	}

	public virtual void BtnMusic()
	{
		// Keeps MusicOn at exactly 0 or 1 and saves it right away, so the next scene's Awake reads
		// the new choice.
		if(MusicOn !=0) {
			Jukebox.PauseMenuBackgroundMusic();
			MusicOn = 0;
			PlayerPrefs.SetInt("MusicOn", 0);
		}
		else if (MusicOn ==0) {
			Jukebox.PlayMenuBackgroundMusic();
			MusicOn = 1;
			PlayerPrefs.SetInt("MusicOn", 1);
		}
		
	}
	
	public virtual void BtnTryAgain()
	{
		LoadingScreen.Show();
		// Reloads the current scene by its build index, which restarts the level from scratch.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public virtual void BtnJumpPressed()
	{
		if(!VehicleControlButtonsDisabled)
		{
			BtnJumpTouched = true;
		}
	}
	
	public virtual void BtnJumpReleased()
	{
		if(!VehicleControlButtonsDisabled)
		{
			BtnJumpTouched = false;
		}
	}

	
	public virtual void Main()
	{
		
	}

}

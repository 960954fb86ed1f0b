/*
 * Draws an immediate-mode upgrade shop for the chosen car and sells four stat upgrades, each with
 * levels 0 to 4. Awake reads the car index, money and per-car levels from PlayerPrefs and works
 * out each price as level*1200+1200. OnGUI redraws everything every frame. Each buy button checks
 * the money and the level cap, saves the new level, calls CalculateMoneyNow to deduct the old
 * price and rebuild the money digits, then reprices. One shared InfoTextureIndex selects the
 * message shown for a failed purchase, and the back button loads the race scene named by
 * "RaceType".
 */
using System.Collections.Generic;

using System;

using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class UpgradesScript : MonoBehaviour
{
	/// <summary>
	/// Screen size in pixels, re-read at the start of each OnGUI, so every layout fraction follows
	/// the current resolution.
	/// </summary>
	private float sw; 
	private float sh; 
	
	public GUITexture GUITextureBackgroundImage;
	
	public Texture TextureHeaderUpgradesImage;
	
	public GUIStyle StyleButtonBack;
	public GUIStyle StyleButtonBuy;
	public GUIStyle StyleButtonUpgradeCar;
	
	public Texture TextureMoney;
	
	public AudioSource ClickSoundAudioSource;
	public AudioSource BuySoundAudioSource;
	
	/// <summary>
	/// Set when the back button starts a scene load; while it is set, OnGUI draws the loading
	/// overlay.
	/// </summary>
	private bool LoadingScreenOn;
	public Texture TextureLoadingScreen;

	public GameObject[] ArrayOfCars;
	/// <summary>
	/// Indexes ArrayOfCars and also forms the PlayerPrefs keys, e.g. index 2 gives
	/// "Car2AccelerationUpgrade".
	/// </summary>
	public int ChosenCarIndex;
	
	/// <summary>
	/// Indexed by digit value, so it needs ten textures in order from 0 to 9.
	/// </summary>
	public List<Texture2D> ListOfNumberTextures;

	public int NumberOfDigitsInMoneyNow;
	/// <summary>
	/// Most significant digit first, e.g. money 3450 gives [3,4,5,0] and NumberOfDigitsInMoneyNow
	/// 4.
	/// </summary>
	public int[] ArrayOfDigitsInMoneyNow;
	public int Money;

	/// <summary>
	/// Each stat list is indexed by its current level; levels reached by buying run from 0 to 4, so
	/// each list needs five entries.
	/// </summary>
	public List<Texture2D> ListOfAccelerationTextures;
	public List<Texture2D> ListOfBoostDurationTextures;
	public List<Texture2D> ListOfHandlingTextures;
	public List<Texture2D> ListOfHighSpeedTextures;

	public int AccelerationCurrentUpgradeInt;
	public int BoostDurationCurrentUpgradeInt;
	public int HandlingCurrentUpgradeInt;
	public int HighSpeedCurrentUpgradeInt;
	
	/// <summary>
	/// Price for the next level; level 0 costs 1200, level 3 costs 4800.
	/// </summary>
	public int AccelerationUpgradeCurrentPrice;
	public int BoostDurationUpgradeCurrentPrice;
	public int HandlingUpgradeCurrentPrice;
	public int HighSpeedUpgradeCurrentPrice;
	
	public List<Texture2D> ListOfInfoTextures;
	/// <summary>
	/// Starts at 0; the buy buttons set it to 1 when the level is at maximum or 2 when money is
	/// short, and it stays until another failure changes it.
	/// </summary>
	public int InfoTextureIndex;
	
	public UpgradesScript()
	{
		ListOfNumberTextures = new List<Texture2D>();
		ListOfAccelerationTextures = new List<Texture2D>();
		ListOfBoostDurationTextures= new List<Texture2D>();
		ListOfHandlingTextures= new List<Texture2D>();
		ListOfHighSpeedTextures= new List<Texture2D>();
		ListOfInfoTextures = new List<Texture2D>();
	}
	
	public virtual void OnGUI()
	{	
		sw = Screen.width; 
		sh = Screen.height; 
		
		//background
		
		var tempInset = GUITextureBackgroundImage.pixelInset;
		// pixelInset is a Rect struct property, so it is read into a copy, changed and assigned
		// back; changing the returned value in place would have no effect.
		tempInset.width = (sw);
		GUITextureBackgroundImage.pixelInset = tempInset;
		
		var tempInset2 = GUITextureBackgroundImage.pixelInset;
		tempInset2.height = (sh);
		GUITextureBackgroundImage.pixelInset = tempInset2;
		
		//Header for upgrades
		GUI.DrawTexture(new Rect(sw*0.325f,sh*0,sw*0.36f,sh*0.17f),TextureHeaderUpgradesImage);
		
		//Money
		GUI.DrawTexture(new Rect(sw*0.7f,sh*0.11f,sw*0.32f,sh*0.07f),TextureMoney);

		// Digits start at 0.8 of screen width and step 0.014 each, so four digits begin at 0.800,
		// 0.814, 0.828 and 0.842.
		for(var j = 0; j < NumberOfDigitsInMoneyNow; j++)
		{
			GUI.DrawTexture(new Rect(sw*(0.8f+j*0.014f),sh*0.115f,sw*0.03f,sh*0.06f), ListOfNumberTextures[ArrayOfDigitsInMoneyNow[j]]);
		}
	
		//Always there "Info" text in one place to prevent flickering - displayed when buying upgrade occured - texture is changed
		GUI.DrawTexture(new Rect(sw*0.5f,sh*0.6f,sw*0.7f,sh*0.07f),ListOfInfoTextures[InfoTextureIndex]);
		
		
		//upgrade Stat Positions
		var xMargin = 0.05f;
		// Layout values are fractions of screen size; stat rows sit at heights 0.18, 0.34, 0.50
		// and 0.66, and each buy button sits 0.02 lower than its row.
		var statWidth = 0.26f;
		var statHeight = 0.16f;
		
		var rowDeltaPositionStat = 0.16f;
		var xMarginButton = 0.32f;
		
		var buttonWidth = 0.13f;
		var buttonHeight = 0.13f;
		
		//upgrade Stat HIGH SPEED
		GUI.DrawTexture(new Rect(sw*xMargin,sh*0.18f,sw*statWidth,sh*statHeight),ListOfHighSpeedTextures[HighSpeedCurrentUpgradeInt]);
		
		//upgrade Stat HIGH SPEED BUTTON
		if(GUI.Button(new Rect(sw*xMarginButton,sh*0.2f,sw*buttonWidth,sh*buttonHeight),"",StyleButtonBuy))
		{
			// Both conditions must hold; money equal to the price is enough, e.g. 1200 buys level
			// 0 to 1.
			if(Money >= HighSpeedUpgradeCurrentPrice && HighSpeedCurrentUpgradeInt < 4)
			{
				// An already playing buy sound is not restarted by a quick second purchase.
				if(!BuySoundAudioSource.isPlaying)
				{
					BuySoundAudioSource.Play();
				}
				// Saves the incremented level before the field changes, so the stored value and
				// the field end up equal.
				PlayerPrefs.SetInt("Car"+ ChosenCarIndex.ToString()+"HighSpeedUpgrade", HighSpeedCurrentUpgradeInt+1);
				HighSpeedCurrentUpgradeInt++;
				// Must run before the reprice line so that the price paid is the one for the level
				// just bought, e.g. level 1 costs 2400, then level 2 is priced at 3600.
				CalculateMoneyNow(HighSpeedUpgradeCurrentPrice);
				HighSpeedUpgradeCurrentPrice = HighSpeedCurrentUpgradeInt*1200+1200;
			}
			else
			{
				// When both checks fail, the level cap takes precedence, so a maxed stat shows the
				// max message even with too little money.
				if(HighSpeedCurrentUpgradeInt == 4)
				{
					// The click sound obeys the SfxOn setting; the buy sound above plays regardless.
					if(PlayerPrefs.GetInt("SfxOn",1) != 0)
					{
						if(!ClickSoundAudioSource.isPlaying)
						{
							ClickSoundAudioSource.Play();
						}
					}
					InfoTextureIndex = 1; // show Max Upgrade Reached
				}
				else if(Money < HighSpeedUpgradeCurrentPrice)
				{
					if(PlayerPrefs.GetInt("SfxOn",1) != 0)
					{
						if(!ClickSoundAudioSource.isPlaying)
						{
							ClickSoundAudioSource.Play();
						}
					}
					InfoTextureIndex = 2; // show not Enough Money
				}
			}
		}
		

		//upgrade Stat ACCELERATION
		GUI.DrawTexture(new Rect(sw*xMargin,sh*(0.18f+rowDeltaPositionStat),sw*statWidth,sh*statHeight),ListOfAccelerationTextures[AccelerationCurrentUpgradeInt]);
		
		//upgrade Stat ACCELERATION
		if(GUI.Button(new Rect(sw*xMarginButton,sh*(0.2f+rowDeltaPositionStat),sw*buttonWidth,sh*buttonHeight),"",StyleButtonBuy))
		{
			// Same purchase rules as the high speed row, applied to acceleration with its own key,
			// level and price.
			if(Money >= AccelerationUpgradeCurrentPrice && AccelerationCurrentUpgradeInt < 4)
			{
				if(!BuySoundAudioSource.isPlaying)
				{
					BuySoundAudioSource.Play();
				}
				PlayerPrefs.SetInt("Car"+ ChosenCarIndex.ToString()+"AccelerationUpgrade", AccelerationCurrentUpgradeInt+1);
				AccelerationCurrentUpgradeInt++;
				CalculateMoneyNow(AccelerationUpgradeCurrentPrice);
				AccelerationUpgradeCurrentPrice = AccelerationCurrentUpgradeInt*1200+1200;
			}
			else
			{
				if(AccelerationCurrentUpgradeInt == 4)
				{
					if(PlayerPrefs.GetInt("SfxOn",1) != 0)
					{
						if(!ClickSoundAudioSource.isPlaying)
						{
							ClickSoundAudioSource.Play();
						}
					}
					InfoTextureIndex = 1; // show Max Upgrade Reached
				}
				else if(Money < AccelerationUpgradeCurrentPrice)
				{
					if(PlayerPrefs.GetInt("SfxOn",1) != 0)
					{
						if(!ClickSoundAudioSource.isPlaying)
						{
							ClickSoundAudioSource.Play();
						}
					}
					InfoTextureIndex = 2; // show not Enough Money
				}
			}
		}
		
		
		//upgrade Stat HANDLING
		GUI.DrawTexture(new Rect(sw*xMargin,sh*(0.18f+2*rowDeltaPositionStat),sw*statWidth,sh*statHeight),ListOfHandlingTextures[HandlingCurrentUpgradeInt]);
		
		//upgrade Stat HANDLING
		if(GUI.Button(new Rect(sw*xMarginButton,sh*(0.2f+2*rowDeltaPositionStat),sw*buttonWidth,sh*buttonHeight),"",StyleButtonBuy))
		{
			// Same purchase rules, applied to handling.
			if(Money >= HandlingUpgradeCurrentPrice && HandlingCurrentUpgradeInt < 4)
			{
				if(!BuySoundAudioSource.isPlaying)
				{
					BuySoundAudioSource.Play();
				}
				PlayerPrefs.SetInt("Car"+ ChosenCarIndex.ToString()+"HandlingUpgrade", HandlingCurrentUpgradeInt+1);
				HandlingCurrentUpgradeInt++;
				CalculateMoneyNow(HandlingUpgradeCurrentPrice);
				HandlingUpgradeCurrentPrice = HandlingCurrentUpgradeInt*1200+1200;
			}
			else
			{
				if(HandlingCurrentUpgradeInt == 4)
				{
					if(PlayerPrefs.GetInt("SfxOn",1) != 0)
					{
						if(!ClickSoundAudioSource.isPlaying)
						{
							ClickSoundAudioSource.Play();
						}
					}
					InfoTextureIndex = 1; // show Max Upgrade Reached
				}
				else if(Money < HandlingUpgradeCurrentPrice)
				{
					if(PlayerPrefs.GetInt("SfxOn",1) != 0)
					{
						if(!ClickSoundAudioSource.isPlaying)
						{
							ClickSoundAudioSource.Play();
						}
					}
					InfoTextureIndex = 2; // show not Enough Money
				}
			}
		}
		
		
		//upgrade Stat BOOST
		GUI.DrawTexture(new Rect(sw*xMargin,sh*(0.18f+3*rowDeltaPositionStat),sw*statWidth,sh*statHeight),ListOfBoostDurationTextures[BoostDurationCurrentUpgradeInt]);
		
		//upgrade Stat BOOST
		if(GUI.Button(new Rect(sw*xMarginButton,sh*(0.2f+3*rowDeltaPositionStat),sw*buttonWidth,sh*buttonHeight),"",StyleButtonBuy))
		{
			// Same purchase rules, applied to boost duration.
			if(Money >= BoostDurationUpgradeCurrentPrice && BoostDurationCurrentUpgradeInt < 4)
			{
				if(!BuySoundAudioSource.isPlaying)
				{
					BuySoundAudioSource.Play();
				}
				PlayerPrefs.SetInt("Car"+ ChosenCarIndex.ToString()+"BoostDurationUpgrade", BoostDurationCurrentUpgradeInt+1);
				BoostDurationCurrentUpgradeInt++;
				CalculateMoneyNow(BoostDurationUpgradeCurrentPrice);
				BoostDurationUpgradeCurrentPrice = BoostDurationCurrentUpgradeInt*1200+1200;
			}
			else
			{
				if(BoostDurationCurrentUpgradeInt == 4)
				{
					if(PlayerPrefs.GetInt("SfxOn",1) != 0)
					{
						if(!ClickSoundAudioSource.isPlaying)
						{
							ClickSoundAudioSource.Play();
						}
					}
					InfoTextureIndex = 1; // show Max Upgrade Reached
				}
				else if(Money < BoostDurationUpgradeCurrentPrice)
				{
					if(PlayerPrefs.GetInt("SfxOn",1) != 0)
					{
						if(!ClickSoundAudioSource.isPlaying)
						{
							ClickSoundAudioSource.Play();
						}
					}				
					InfoTextureIndex = 2; // show not Enough Money
				}
			}
		}
		
		//Button GoBack
		if(GUI.Button(new Rect(sw*0.7f,sh*(0.18f+3*rowDeltaPositionStat),sw*statWidth,sh*statHeight),"",StyleButtonBack))
		{
			if(PlayerPrefs.GetInt("SfxOn",1) != 0)
			{
				if(!ClickSoundAudioSource.isPlaying)
				{
					ClickSoundAudioSource.Play();
				}
			}
			
			// RaceType defaults to "SingleRace"; any other stored value besides "Career" loads
			// nothing and shows no overlay.
			if(PlayerPrefs.GetString("RaceType","SingleRace")=="SingleRace"){
				LoadingScreenOn = true;
				Application.LoadLevel("SingleRace");
			}
			else if (PlayerPrefs.GetString("RaceType","SingleRace")=="Career"){
				LoadingScreenOn = true;
				Application.LoadLevel("Career");
			}
		}
		
		if(LoadingScreenOn)
		{
			// A lower GUI.depth draws this script's GUI above scripts that have a higher depth.
			GUI.depth = -10;
			// Centres the loading texture at its native pixel size, whatever the screen
			// resolution.
			GUI.Box (new Rect((Screen.width - TextureLoadingScreen.width)/2,(Screen.height - TextureLoadingScreen.height)/2,TextureLoadingScreen.width,TextureLoadingScreen.height), TextureLoadingScreen);
		}
		
		// Clears the flag on any frame where no level load is reported, so the overlay only stays
		// while a load is in progress.
		if(!Application.isLoadingLevel)
		{
			LoadingScreenOn = false;
		}

	}
	
	public virtual void Awake()
	{
		sw = Screen.width; 
		sh = Screen.height; 
		
		ChosenCarIndex = PlayerPrefs.GetInt("ChosenCar",0);
		// The stored car index must be within ArrayOfCars; only that car is activated, and the
		// others keep their scene state.
		ArrayOfCars[ChosenCarIndex].SetActive(true);

		var moneyToCountDigits = PlayerPrefs.GetInt("Money",0);
		Money = moneyToCountDigits;
		// Digit count comes from the decimal string length, so money 0 gives one digit and the
		// array [0].
		NumberOfDigitsInMoneyNow = moneyToCountDigits.ToString().Length; 
		
		ArrayOfDigitsInMoneyNow = new int[NumberOfDigitsInMoneyNow];
		// Fills from the last slot backward, taking the lowest digit each pass, e.g. 305 yields 5,
		// then 0, then 3.
		for(var k = NumberOfDigitsInMoneyNow-1; k >= 0; k--)
		{
			ArrayOfDigitsInMoneyNow[k] = moneyToCountDigits%10;
			moneyToCountDigits = moneyToCountDigits/10;
		}

		AccelerationCurrentUpgradeInt = PlayerPrefs.GetInt("Car"+ ChosenCarIndex.ToString()+"AccelerationUpgrade",0);
		BoostDurationCurrentUpgradeInt = PlayerPrefs.GetInt("Car"+ ChosenCarIndex.ToString()+"BoostDurationUpgrade",0);
		HandlingCurrentUpgradeInt = PlayerPrefs.GetInt("Car"+ ChosenCarIndex.ToString()+"HandlingUpgrade",0);
		HighSpeedCurrentUpgradeInt = PlayerPrefs.GetInt("Car"+ ChosenCarIndex.ToString()+"HighSpeedUpgrade",0);
		
		// Prices are derived from the stored levels with the same formula used after each
		// purchase.
		AccelerationUpgradeCurrentPrice = AccelerationCurrentUpgradeInt*1200+1200;
		BoostDurationUpgradeCurrentPrice = BoostDurationCurrentUpgradeInt*1200+1200;
		HandlingUpgradeCurrentPrice = HandlingCurrentUpgradeInt*1200+1200;
		HighSpeedUpgradeCurrentPrice = HighSpeedCurrentUpgradeInt*1200+1200;
		
	}
	
	/// <summary>
	/// Deducts the given amount, saves the balance and rebuilds the digit array the same way Awake
	/// does; callers only reach it after checking Money &gt;= price.
	/// </summary>
	public virtual void CalculateMoneyNow(int moneyToReduce)
	{
		var moneyToCountDigits = Money;
		moneyToCountDigits -= moneyToReduce;
		Money = moneyToCountDigits;
		// Saved immediately, so the balance survives leaving the scene.
		PlayerPrefs.SetInt("Money",Money);
		
		NumberOfDigitsInMoneyNow = moneyToCountDigits.ToString().Length; 
		
		ArrayOfDigitsInMoneyNow = new int[NumberOfDigitsInMoneyNow];
		for(var k = NumberOfDigitsInMoneyNow-1; k >= 0; k--)
		{
			ArrayOfDigitsInMoneyNow[k] = moneyToCountDigits%10;
			moneyToCountDigits = moneyToCountDigits/10;
		}
	}
	
	public virtual void Main()
	{}
}

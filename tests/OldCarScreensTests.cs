/*
 * Exercises the older car-game screens through their legacy GUI buttons, and the touch scripts
 * through touches and named handlers. Gui finds a control in the host's recorded list by its label
 * and clicks it by position. Audio reads a named object's AudioSource, and Info reads the name of
 * the info texture a script is currently showing. Each test saves money, chosen car, upgrade
 * levels and sound settings as prefs before Open. It then checks prefs, requested levels, money
 * digits, sounds and input flags after each click.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The older car-game screens (pre-select menu, buy a car, upgrades and their music) and its race
// control scripts.
public class OldCarScreensTests : GameTest
{
	// Clicks the nth legacy GUI button with this label (the four Buy buttons share one).
	static void Gui(string label, int nth = 0)
	{
		// Each control is paired with its index before filtering, so GuiClick gets the control's
		// place in the whole list. With nth set to 1 it clicks the second control with that label,
		// and ElementAt throws if there are fewer.
		Host.GuiClick(Host.Controls.Select((c, i) => (c, i)).Where(x => x.c.label == label).ElementAt(nth).i);
	}
	static AudioSource Audio(string name) { return Host.Find(name).GetComponent<AudioSource>(); }
	static string Info<T>() where T : MonoBehaviour
	{
		// dynamic lets one helper serve SelectCarScript and UpgradesScript, which both have these
		// two fields. A member that is missing fails only at run time.
		dynamic s = Host.Script<T>();
		return s.ListOfInfoTextures[s.InfoTextureIndex].name;
	}

	[Fact]
	public void PreSelectLevelButtonsAskForTheirScenesTheAdOpensItsStoreAndMusicFadesIn()
	{
		Open("PreSelectLevel");
		AudioSource music = JukeboxScript.instance.AudioSourceMenuBackgroundMusic;
		Assert.True(music.isPlaying);
		// Just after opening, the music is playing but nearly silent. After 250 frames its volume
		// has reached at least 0.2.
		Assert.True(music.volume < 0.01f);
		PreSelectLevelScript p = Host.Script<PreSelectLevelScript>();
		int ad = p.MyAdIndex;
		Host.Frames(250);
		Assert.True(music.volume >= 0.2f);
		// Within the same 250 frames the ad index moves on by one and wraps over three ads, so for
		// example 2 becomes 0.
		Assert.Equal((ad + 1) % 3, p.MyAdIndex);
		Gui("Ad");
		Assert.Equal(p.ListOfMyGameAddresses[p.MyAdIndex], Application.LastOpenedURL);
		foreach (var (button, scene) in new[] { ("Levels", "SelectLevel"), ("Options", "Options"), ("Back", "Main") })
		{
			Gui(button);
			Assert.Equal(scene, Engine.LastRequestedLevel);
			// Each button only requests its scene and the current scene stays PreSelectLevel, so
			// the next Gui call still finds this screen's buttons.
			Assert.Equal("PreSelectLevel", Host.Scene);
		}
		Assert.True(Audio("ClickSound").isPlaying);
		NoErrors();
	}

	[Fact]
	public void ClickSoundsFollowTheSfxOnSettingTheOptionsDialogWrites()
	{
		foreach (string scene in new[] { "PreSelectLevel", "SelectCar", "Upgrades" })
		{
			// Both keys are saved with opposite values. A silent click on all three screens shows
			// they follow SfxOn and not SFX.
			Open(scene, ("SfxOn", 0), ("SFX", 1));
			Gui("Back");
			Assert.False(Audio("ClickSound").isPlaying, scene);
		}
	}

	[Fact]
	public void SelectCarBuysTheChosenCarThenGoesOnToLevelSelect()
	{
		Open("SelectCar", ("Money", 1800));
		// Right moves from car 0 to car 1, saves the choice and shows only that car's object.
		Gui("Right");
		Assert.Equal(1, PlayerPrefs.GetInt("ChosenCar"));
		Assert.True(Host.Find("Car1").activeSelf);
		Assert.False(Host.Find("Car0").activeSelf);
		// Next on a car that is still locked shows the locked info and requests no level.
		Gui("Next");
		Assert.Equal("SelectCar/InfoCarLocked", Info<SelectCarScript>());
		Assert.NotEqual("SelectLevel", Engine.LastRequestedLevel);
		// Car 1 costs 1500: money goes from 1800 to 300, and the digit array holds one entry per
		// decimal digit, {3, 0, 0}.
		Gui("Buy");
		Assert.Equal(0, PlayerPrefs.GetInt("Car1Locked"));
		Assert.Equal(300, PlayerPrefs.GetInt("Money"));
		Assert.Equal(new[] { 3, 0, 0 }, Host.Script<SelectCarScript>().ArrayOfDigitsInMoneyNow);
		Assert.Equal("SelectCar/InfoBought", Info<SelectCarScript>());
		Assert.True(Audio("BuySound").isPlaying);
		Gui("Next");
		Assert.Equal("SelectLevel", Engine.LastRequestedLevel);
		Gui("Back");
		Assert.Equal("Main", Engine.LastRequestedLevel);
		NoErrors();
	}

	[Fact]
	public void SelectCarRefusesTooLittleMoneyAndAnOwnedCarAndWrapsAround()
	{
		// Car 3 is saved as unlocked, so Buy reports it as already owned.
		Open("SelectCar", ("Money", 1999), ("ChosenCar", 3), ("Car3Locked", 0));
		Gui("Buy");
		Assert.Equal("SelectCar/InfoAlreadyOwned", Info<SelectCarScript>());
		// The choice wraps around four cars: Right from 3 gives 0, and then two Lefts give 3 and
		// then 2.
		Gui("Right");
		Assert.Equal(0, PlayerPrefs.GetInt("ChosenCar"));
		Gui("Left");
		Gui("Left");
		Assert.Equal(2, PlayerPrefs.GetInt("ChosenCar"));
		Gui("Buy");
		Assert.Equal("SelectCar/InfoNotEnoughMoney", Info<SelectCarScript>());
		// A missing Car2Locked key reads as 1 here, so the assert holds only if the refused buy
		// left the car locked.
		Assert.Equal(1, PlayerPrefs.GetInt("Car2Locked", 1));
		Assert.Equal(1999, PlayerPrefs.GetInt("Money"));
		NoErrors();
	}

	[Fact]
	public void UpgradesRaiseEachStatOfTheChosenCarForItsPriceThenBackToTheRace()
	{
		Open("Upgrades", ("Money", 10000), ("ChosenCar", 2));
		// The four Buy buttons, in order, raise HighSpeed, Acceleration, Handling and
		// BoostDuration of the chosen car 2.
		for (int i = 0; i < 4; i++) Gui("Buy", i);
		foreach (string stat in new[] { "HighSpeed", "Acceleration", "Handling", "BoostDuration" })
			Assert.Equal(1, PlayerPrefs.GetInt("Car2" + stat + "Upgrade"));
		// Each first level costs 1200, so 10000 - 4800 = 5200 is left, shown as the digits {5, 2,
		// 0, 0}.
		Assert.Equal(10000 - 4 * 1200, PlayerPrefs.GetInt("Money"));
		Assert.Equal(new[] { 5, 2, 0, 0 }, Host.Script<UpgradesScript>().ArrayOfDigitsInMoneyNow);
		Gui("Back");
		Assert.Equal("SingleRace", Engine.LastRequestedLevel);
		NoErrors();
	}

	[Fact]
	public void UpgradePriceRisesWithEachLevelBoughtInOneVisitAndStopsAtFour()
	{
		// 7199 covers the first two HighSpeed levels at 1200 and 2400, leaving 3599. Acceleration
		// starts at the top level, 4.
		Open("Upgrades", ("Money", 1200 + 2400 + 3599), ("Car0AccelerationUpgrade", 4));
		Gui("Buy");
		Gui("Buy");
		Assert.Equal(2, PlayerPrefs.GetInt("Car0HighSpeedUpgrade"));
		Assert.Equal(3599, PlayerPrefs.GetInt("Money"));
		// The third HighSpeed level costs more than 3599, so it is refused and the level stays at
		// 2.
		Gui("Buy");
		Assert.Equal("Upgrades/InfoNotEnoughMoney", Info<UpgradesScript>());
		Assert.Equal(2, PlayerPrefs.GetInt("Car0HighSpeedUpgrade"));
		// The second Buy button is Acceleration, which is already at 4. It reports the maximum and
		// takes no money.
		Gui("Buy", 1);
		Assert.Equal("Upgrades/InfoMaxUpgradeReached", Info<UpgradesScript>());
		Assert.Equal(4, PlayerPrefs.GetInt("Car0AccelerationUpgrade"));
		Assert.Equal(3599, PlayerPrefs.GetInt("Money"));
	}

	[Fact]
	public void UpgradesBackFollowsRaceType()
	{
		PlayerPrefs.SetString("RaceType", "Other");
		Open("Upgrades");
		Gui("Back");
		Assert.DoesNotContain(Engine.LastRequestedLevel, new[] { "SingleRace", "Career" });
		// RaceType is changed after Open without a reload, so Back reads it at the time of the
		// click.
		PlayerPrefs.SetString("RaceType", "Career");
		Gui("Back");
		Assert.Equal("Career", Engine.LastRequestedLevel);
	}

	[Fact]
	public void TouchInputButtonsQuitToggleSoundAndTouchesSetTheDriveFlagsOnAndroid()
	{
		Open("TouchInput");
		TouchInputScript t = Host.Script<TouchInputScript>();
		Gui("ButtonPause");
		Gui("ButtonRate");
		// Pause and Rate do not quit; only ButtonBack further down sets QuitRequested.
		Assert.False(Application.QuitRequested);
		// The music button switches the global AudioListener.pause on and off and keeps the
		// script's MusicOn in step.
		Gui("ButtonMusic");
		Assert.True(AudioListener.pause);
		Assert.False(t.MusicOn);
		Gui("ButtonMusic");
		Assert.False(AudioListener.pause);
		Gui("ButtonBack");
		Assert.True(Application.QuitRequested);
		// Touches are handled only on Android, so the platform is set after the GUI clicks, before
		// the touches start.
		Engine.platform = RuntimePlatform.Android;
		foreach (string button in new[] { "ButtonBrake", "ButtonArrowLeft", "ButtonTryAgain" })
		{
			// The touch lands at the centre of the button's rectangle from GetScreenRect. After
			// each frame only the touched button's flag is set, and the flags of the earlier
			// buttons are cleared.
			Input.AddTouch(Host.Find(button).GetComponent<GUITexture>().GetScreenRect().center, TouchPhase.Began);
			Host.Frames(1);
			Assert.Equal(new[] { button == "ButtonBrake", button == "ButtonArrowLeft", button == "ButtonTryAgain" },
				new[] { t.BrakePedalTouched, t.ArrowLeftTouched, t.ButtonTryAgainTouched });
		}
		// One more frame with no new touch clears the try-again flag.
		Host.Frames(1);
		Assert.False(t.ButtonTryAgainTouched);
		NoErrors();
	}

	[Fact]
	public void TouchManagerButtonsPauseSetMusicRateGoBackAndTryAgain()
	{
		Open("TouchManager");
		TouchManagerScript t = Host.Script<TouchManagerScript>();
		AudioSource music = Host.Find("Jukebox").GetComponent<AudioSource>();
		Assert.False(Host.Find("BtnTryAgain").activeSelf);
		Assert.True(music.isPlaying);
		Host.Press("TouchManagerScript", "BtnPause");
		// Pausing stops time with a timeScale of 0, shows the paused text and silences the music.
		// A second press undoes all three.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Host.Find("TxtPaused").activeSelf);
		Assert.False(music.isPlaying);
		Host.Press("TouchManagerScript", "BtnPause");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Host.Find("TxtPaused").activeSelf);
		Assert.True(music.isPlaying);
		// BtnMusic switches the saved MusicOn pref and the jukebox together.
		Host.Press("TouchManagerScript", "BtnMusic");
		Assert.Equal(0, PlayerPrefs.GetInt("MusicOn"));
		Assert.False(music.isPlaying);
		Host.Press("TouchManagerScript", "BtnMusic");
		Assert.Equal(1, PlayerPrefs.GetInt("MusicOn"));
		Assert.True(music.isPlaying);
		Host.Press("TouchManagerScript", "BtnRate");
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerHasRated"));
		Assert.NotNull(Application.LastOpenedURL);
		Host.Press("TouchManagerScript", "BtnTryAgain");
		Assert.Equal("TouchManager", Host.Scene);
		// Try again reloads the same scene, which gives a new script instance.
		Assert.NotSame(t, Host.Script<TouchManagerScript>());
		Host.Press("TouchManagerScript", "BtnBack");
		Assert.Equal("MenuSelectBike", Host.Scene);
		NoErrors();
	}

	[Fact]
	public void TouchManagerDriveFlagsFollowPressAndReleaseUnlessDisabled()
	{
		Open("TouchManager", ("MusicOn", 0));
		TouchManagerScript t = Host.Script<TouchManagerScript>();
		Assert.False(Host.Find("Jukebox").GetComponent<AudioSource>().isPlaying);
		// The flags are read through lambdas, so each check sees the value at that moment. A
		// release is ignored while VehicleControlButtonsDisabled is set, and it clears the flag
		// once the buttons are enabled again.
		foreach (var (b, on) in new (string, System.Func<bool>)[] { ("Brake", () => t.BtnBrakeTouched), ("Wheelie", () => t.BtnWheelieTouched), ("Jump", () => t.BtnJumpTouched) })
		{
			Host.Press("TouchManagerScript", "Btn" + b + "Pressed");
			Assert.True(on());
			t.VehicleControlButtonsDisabled = true;
			Host.Press("TouchManagerScript", "Btn" + b + "Released");
			Assert.True(on());
			t.VehicleControlButtonsDisabled = false;
			Host.Press("TouchManagerScript", "Btn" + b + "Released");
			Assert.False(on());
		}
	}
}

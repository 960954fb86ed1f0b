using System;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class BootAndTrackSelectTests : GameTest
{
	/// <summary>
	/// Counts the live components of type T across the loaded objects, so a scene load that added a
	/// second copy of a persistent script would show up as a count above one.
	/// </summary>
	static int Count<T>() where T : Component { return Engine.LiveComponents().OfType<T>().Count(); }

	[Fact]
	public void BootReachesTrackSelectAndKeepsOneOfEachSingleton()
	{
		Assert.Equal("MenuSelectTrack", Host.Scene);
		// A round trip to page two and back loads MenuSelectTrack a second time, so the counts
		// below show the singletons were kept and not duplicated.
		Host.Press("MenuSelectTrack", "BtnNextPressed");
		Host.Press("MenuSelectTrack2", "BtnPrevPressed");
		Assert.Equal("MenuSelectTrack", Host.Scene);
		Assert.Equal(1, Count<LoadingScreen>());
		Assert.Equal(1, Count<Jukebox>());
		Assert.Equal(1, Count<InterstitialAndRating>());
		Assert.False(Host.Find("ImgLoadingScreen").activeSelf);
		NoErrors();
	}

	[Fact]
	public void SplashWaitsOneSecondThenLoadsTrackSelect()
	{
		// Loaded directly instead of through boot. After 40 frames the splash is still shown and
		// after 55 it has moved on, so the switch falls between those two frame counts.
		Engine.LoadScene("SplashScreen");
		Host.Frames(40);
		Assert.Equal("SplashScreen", Host.Scene);
		Host.Frames(15);
		Assert.Equal("MenuSelectTrack", Host.Scene);
	}

	[Fact]
	public void BestTimesShowAsMinutesSecondsTenthsOnBothPages()
	{
		// The text is minutes, two-digit seconds and one digit of tenths. For example 75.36 gives
		// 1 min 15.36 s, shown as "1 : 15 : 3", and 61.05 gives "1 : 01 : 0" because the tenths
		// digit is cut off and not rounded.
		PlayerPrefs.SetFloat("BestTime", 75.36f);
		PlayerPrefs.SetFloat("BestTime3", 9.9f);
		PlayerPrefs.SetFloat("BestTime8", 600f);
		PlayerPrefs.SetFloat("BestTime10", 61.05f);
		Open("MenuSelectTrack");
		Assert.Equal("1 : 15 : 3", Text("TxtBestTimeTrack1"));
		Assert.Equal("0 : 09 : 9", Text("TxtBestTimeTrack4"));
		Assert.Equal("10 : 00 : 0", Text("TxtBestTimeTrackTest"));
		// The BestTime10 label exists only on the second page, so it is read after switching
		// pages.
		Host.Press("MenuSelectTrack", "BtnNextPressed");
		Assert.Equal("1 : 01 : 0", Text("TxtBestTimeTrack10"));
		// Track 9 has no saved time, so the shown time is all zeros.
		Assert.Equal("0 : 00 : 0", Text("TxtBestTimeTrack9"));
	}

	[Fact]
	public void TrackPressedStoresTrackAndAsksForBikeSelect()
	{
		// The third argument reaches the handler as its parameter. LastRequestedLevel checks that
		// the bike screen was asked for, not that it finished loading.
		Host.Press("MenuSelectTrack", "TrackPressed", "5");
		Assert.Equal(5, PlayerPrefs.GetInt("ChosenTrack"));
		Assert.Equal("MenuSelectBike", Engine.LastRequestedLevel);
	}

	[Fact]
	public void NextAndPreviousPageSwitchTrackScreens()
	{
		Host.Press("MenuSelectTrack", "BtnNextPressed");
		Assert.Equal("MenuSelectTrack2", Host.Scene);
		// Page two is the last page, so its Next button is disabled.
		Assert.False(Host.Script<MenuSelectTrack2>().BtnNext.interactable);
		Host.Press("MenuSelectTrack2", "TrackPressed", "9");
		Assert.Equal(9, PlayerPrefs.GetInt("ChosenTrack"));
		Assert.Equal("MenuSelectBike", Engine.LastRequestedLevel);
	}

	[Fact]
	public void OptionsSaveSpeedometerSfxAndUnitWithOneDialogAtATime()
	{
		MenuSelectTrack m = Host.Script<MenuSelectTrack>();
		Host.Press("MenuSelectTrack", "BtnOptionsPressed");
		Assert.True(m.toggleKmh.isOn && m.toggleSpeedometer.isOn && m.toggleSfx.isOn);
		// Opening credits or music while the options dialog is up leaves both closed, because only
		// one dialog may be open at a time.
		Host.Press("MenuSelectTrack", "BtnCreditsPressed");
		Host.Press("MenuSelectTrack", "BtnMusicPressed");
		Assert.False(m.dlgCredits.gameObject.activeSelf || m.dlgMusic.gameObject.activeSelf);
		// Set changes the toggle's state first, and then Press runs the handler that reads it,
		// which is the order a real toggle click has.
		Host.Set("MenuSelectTrack", "toggleSpeedometer", "off");
		Host.Press("MenuSelectTrack", "ToggleSpeedometer");
		Host.Set("MenuSelectTrack", "toggleSfx", "off");
		Host.Press("MenuSelectTrack", "ToggleSfx");
		Host.Press("MenuSelectTrack", "ToggleMph");
		Host.Press("MenuSelectTrack", "BtnOKOptions");
		// After OK, the speedometer and sfx are saved as off, and choosing mph saves
		// SpeedometerType as 1.
		Assert.Equal(new[] { 0, 0, 1 }, new[] { PlayerPrefs.GetInt("SpeedometerOn"), PlayerPrefs.GetInt("SfxOn"), PlayerPrefs.GetInt("SpeedometerType") });
		Host.Press("MenuSelectTrack", "BtnOptionsPressed");
		// Reopening options rebuilds the toggles from the saved prefs.
		Assert.True(m.toggleMph.isOn && !m.toggleKmh.isOn && !m.toggleSfx.isOn && !m.toggleSpeedometer.isOn);
		Host.Press("MenuSelectTrack", "BtnOKOptions");
		Host.Press("MenuSelectTrack", "BtnCreditsPressed");
		Assert.True(m.dlgCredits.gameObject.activeSelf);
		Host.Press("MenuSelectTrack", "BtnOKCredits");
		Assert.False(m.dlgCredits.gameObject.activeSelf);
	}

	[Fact]
	public void MusicChoiceChangesJukeboxClipAndOnOffPausesIt()
	{
		MenuSelectTrack m = Host.Script<MenuSelectTrack>();
		AudioSource music = Host.Find("Jukebox").GetComponent<AudioSource>();
		Assert.Equal("Music/Music2", music.clip.name);
		Assert.True(music.isPlaying);
		Host.Press("MenuSelectTrack", "BtnMusicPressed");
		Assert.True(m.toggleMusic2.isOn);
		Host.Press("MenuSelectTrack", "ToggleMusic3");
		Assert.Equal("Music/Music3", music.clip.name);
		// The saved music index is zero-based: Music3 is stored as 2.
		Assert.Equal(2, PlayerPrefs.GetInt("BackgroundMusicInd"));
		Host.Press("MenuSelectTrack", "MusicOnOff");
		Assert.False(music.isPlaying);
		Assert.Equal("Menu/MusicOff", m.btnMusicOnOff.image.sprite.name);
		// Choosing another track while the music is off changes the clip but keeps it silent.
		Host.Press("MenuSelectTrack", "ToggleMusic1");
		Assert.Equal("Music/Music1", music.clip.name);
		Assert.False(music.isPlaying);
		Host.Press("MenuSelectTrack", "MusicOnOff");
		Assert.True(music.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("MusicOn"));
		Assert.Equal("Menu/MusicOn", m.btnMusicOnOff.image.sprite.name);
		Host.Press("MenuSelectTrack", "BtnNextPressed");
		// After a page change the jukebox is the same AudioSource instance, so the music object
		// lives across scene loads.
		Assert.Same(music, Host.Find("Jukebox").GetComponent<AudioSource>());
	}

	[Fact]
	public void SavedMusicOffStartsPausedWithCrossedButton()
	{
		// MusicOn is 0 before load, so the jukebox starts paused and the button shows the crossed
		// sprite.
		Open("MenuSelectTrack", ("MusicOn", 0));
		Assert.False(Host.Find("Jukebox").GetComponent<AudioSource>().isPlaying);
		Assert.Equal("Menu/MusicOff", Host.Script<MenuSelectTrack>().btnMusicOnOff.image.sprite.name);
	}

	[Fact]
	public void CookieNoticeShowsUntilCookieOkAndPrivacyPolicyOpensUrl()
	{
		// The plain device has no SIM or network country, so the time zone decides: a European
		// one shows the notice.
		string zone = Environment.GetEnvironmentVariable("TZ");
		// TZ is changed only for the length of Open. The cached zone data is cleared so
		// TimeZoneInfo.Local reads TZ again. It is restored straight after, because the notice is
		// decided during load and later tests must not see this zone.
		Environment.SetEnvironmentVariable("TZ", "Europe/Paris");
		TimeZoneInfo.ClearCachedData();
		Open("MenuSelectTrack");
		Environment.SetEnvironmentVariable("TZ", zone);
		TimeZoneInfo.ClearCachedData();
		Assert.True(Host.Find("DialogCookie").activeSelf);
		Host.Press("MenuSelectTrack", "BtnPrivacyPolicy");
		Assert.Contains("privacy", Application.LastOpenedURL);
		Host.Press("MenuSelectTrack", "CookieOk");
		Assert.False(Host.Find("DialogCookie").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("CookiesAccepted"));
		// CookieDetails brings the notice back even after it was accepted.
		Host.Press("MenuSelectTrack", "CookieDetails");
		Assert.True(Host.Find("DialogCookie").activeSelf);
		// A fresh load with CookiesAccepted saved as 1 keeps the notice hidden.
		Open("MenuSelectTrack");
		Assert.False(Host.Find("DialogCookie").activeSelf);
	}

	[Fact]
	public void BannerShowsOnTrackPagesAndRatingButtonsWork()
	{
		Assert.True(AdMobAndroid.bannerCreated);
		Assert.False(AdMobAndroid.bannerHidden);
		GameObject rating = Host.Find("ImgRatingScreen");
		// The rating screen is turned on by hand here, so both of its buttons can be pressed on a
		// screen that is showing.
		rating.SetActive(true);
		Host.Press("InterstitialAndRating", "BtnNotnowPressed");
		Assert.False(rating.activeSelf);
		rating.SetActive(true);
		Host.Press("InterstitialAndRating", "BtnRatePressed");
		Assert.False(rating.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerHasRated"));
		Assert.StartsWith("market://", Application.LastOpenedURL);
	}

	[Fact]
	public void InterstitialsDisplayOnTheCountsTheirCodeGives()
	{
		int shown = AdMobAndroid.interstitialsDisplayed;
		// While ShowInterstitialOnceAtStart is set, two requests of kind 1 display at most one ad.
		InterstitialAndRating.ShowInterstitial(1);
		InterstitialAndRating.ShowInterstitial(1);
		Assert.True(InterstitialAndRating.ShowInterstitialOnceAtStart && AdMobAndroid.interstitialsDisplayed - shown <= 1);
		shown = AdMobAndroid.interstitialsDisplayed;
		// This mirrors the counting rule: one ad for each call whose counter is a multiple of the
		// frequency, with the counter going up once per call. For example, a counter at 4 with
		// frequency 3 covers calls 4 to 9, which hit 6 and 9, so two ads are expected.
		int n = InterstitialAndRating.InterstitialCounter2, expected = 0;
		for (int i = 0; i < 6; i++, n++)
		{
			if (n % InterstitialAndRating.InterstitialPoppingFrequency2 == 0) expected++;
			InterstitialAndRating.ShowInterstitial(2);
		}
		Assert.Equal(expected, AdMobAndroid.interstitialsDisplayed - shown);
		// The test requires at least one expected ad, so that the comparison above checks a real
		// display and not just zero against zero.
		Assert.True(expected >= 1);
		int before = Interstitial.InterstitialCounter2;
		Interstitial.Show(2);
		// The separate Interstitial class marks kind 2 as shown exactly when its counter before
		// the call was a multiple of its frequency.
		Assert.Equal(before % Interstitial.InterstitialPoppingFrequency2 == 0, Interstitial.InterstitialShownInThisLoop2);
		Interstitial.Show(1);
		Assert.True(Interstitial.InterstitialShownInThisLoop1);
		shown = AdMobAndroid.interstitialsDisplayed;
		// This call with kind 1 displays exactly one interstitial.
		InterstitialAndRating.ShowInterstitialOrRatingScreen(1);
		Assert.Equal(1, AdMobAndroid.interstitialsDisplayed - shown);
	}

	[Fact]
	public void TestScreenButtonsStoreAndLoadTheirOwnTrack()
	{
		// The test screen "t" has four buttons, Track0 to Track3. Each one saves its own number
		// and requests the level named by that number.
		Engine.LoadScene("t");
		for (int track = 0; track < 4; track++)
		{
			Host.Press("t", "Track" + track + "Pressed");
			Assert.Equal(track, PlayerPrefs.GetInt("ChosenTrack"));
			Assert.Equal(track.ToString(), Engine.LastRequestedLevel);
			// The scene is reloaded only if the press actually left "t", so the next button is
			// pressed on the test screen.
			if (Host.Scene != "t") Engine.LoadScene("t");
		}
	}

	[Fact]
	public void EngineSoundPlayerBackReturnsToTrackSelect()
	{
		Engine.LoadScene("PlayEngineSound");
		Transform wheel = Host.Find("Wheel").transform;
		// Five frames are enough for the wheel's y rotation to move away from zero, which shows
		// the player is animating.
		Host.Frames(5);
		Assert.NotEqual(0f, wheel.eulerAngles.y);
		Host.Press("UIManagerPlayEngineSound", "BtnBack");
		Assert.Equal("MenuSelectTrack", Host.Scene);
	}
}

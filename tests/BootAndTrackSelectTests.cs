using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class BootAndTrackSelectTests : GameTest
{
	static int Count<T>() where T : Component { return Engine.LiveComponents().OfType<T>().Count(); }

	[Fact]
	public void BootReachesTrackSelectAndKeepsOneOfEachSingleton()
	{
		Host.Frames(1);
		Assert.Equal("MenuSelectTrack", Host.Scene);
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
		Engine.LoadScene("SplashScreen");
		Host.Frames(40);
		Assert.Equal("SplashScreen", Host.Scene);
		Host.Frames(15);
		Assert.Equal("MenuSelectTrack", Host.Scene);
	}

	[Fact]
	public void BestTimesShowAsMinutesSecondsTenthsOnBothPages()
	{
		PlayerPrefs.SetFloat("BestTime", 75.36f);
		PlayerPrefs.SetFloat("BestTime3", 9.9f);
		PlayerPrefs.SetFloat("BestTime8", 600f);
		PlayerPrefs.SetFloat("BestTime10", 61.05f);
		Open("MenuSelectTrack");
		Assert.Equal("1 : 15 : 3", Text("TxtBestTimeTrack1"));
		Assert.Equal("0 : 09 : 9", Text("TxtBestTimeTrack4"));
		Assert.Equal("10 : 00 : 0", Text("TxtBestTimeTrackTest"));
		Host.Press("MenuSelectTrack", "BtnNextPressed");
		Assert.Equal("1 : 01 : 0", Text("TxtBestTimeTrack10"));
		Assert.Equal("0 : 00 : 0", Text("TxtBestTimeTrack9"));
	}

	[Fact]
	public void TrackPressedStoresTrackAndAsksForBikeSelect()
	{
		Host.Frames(1);
		Host.Press("MenuSelectTrack", "TrackPressed", "5");
		Assert.Equal(5, PlayerPrefs.GetInt("ChosenTrack"));
		Assert.Equal("MenuSelectBike", Engine.LastRequestedLevel);
	}
}

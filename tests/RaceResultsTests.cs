/*
 * Plays runs on track scenes and checks the race clock, best-time storage, wheelie modes, crash
 * ragdolls and cries, pause and sound toggles, the speed gauge and the Android touch buttons. Each
 * test starts through Ride from RaceTest, then steers by holding keys or touching buttons for
 * counted frames. Results are read from the lap manager, car and touch manager scripts and from
 * PlayerPrefs, where the best-time key is BestTime followed by the track number, or plain BestTime
 * for track 0.
 */
using UnityEngine;
using Xunit;

public class RaceResultsTests : RaceTest
{
	/// <summary>
	/// Fetched on every access, so after a retry it reads the engine sound of the reloaded scene.
	/// </summary>
	static EnginePreviewer.EngineState Engine4Stroke { get { return Host.Find("Engine Previewer js").GetComponent<EnginePreviewer>().State("4stroke_Tomi"); } }

	// A normal-mode run: hold the wheelie until the timer starts, let go until the front wheel lands.
	static void WheelieRun()
	{
		// Forty frames of w lift the front wheel far enough to start the timer.
		Hold("w", 40);
		Assert.True(Lap.raceStartedForPlayer);
		// Waits up to 300 frames for the finish, so a run that never ends fails the assert below
		// instead of looping forever.
		for (int i = 0; i < 300 && !Lap.raceFinishedForPlayer; i++) Host.Frames(1);
		// A clean finish means the road was not hit and input is off.
		Assert.True(Lap.raceFinishedForPlayer && !Lap.playerHitRoad && !Car.inputEnabled);
		Host.Frames(5);
	}

	[Fact]
	public void NormalModeWheelieIsTimedAndALongerTimeBecomesTheBestTime()
	{
		// A saved 0.5 s is shorter than any run the range check below accepts, so this run must be
		// a new record.
		PlayerPrefs.SetFloat("BestTime3", 0.5f);
		Ride("3");
		Assert.Equal("0:00.0", Host.RaceTime());
		Assert.Equal("0:00.5", Host.BestTime());
		WheelieRun();
		float time = Lap.raceTime;
		Assert.InRange(time, 1f, 9.9f);
		// The clock shows minutes, seconds and truncated tenths; e.g. 3.47 s gives (int)34.7 % 10
		// = 4, so 0:03.4.
		Assert.Equal("0:0" + (int)time + "." + (int)(time * 10) % 10, Host.RaceTime());
		Assert.True(Touch.gtNewRecord.gameObject.activeSelf && Touch.gtBtnTryAgain.enabled);
		Host.Key("r");
		Assert.Equal(time, PlayerPrefs.GetFloat("BestTime3"));
		Assert.Equal("0:0" + (int)time + "." + (int)(time * 10) % 10, Host.BestTime());
		Open("MenuSelectTrack");
		// The track menu shows the same value as 0 : 03 : 4, and track 3 appears as
		// TxtBestTimeTrack4.
		Assert.Equal("0 : 0" + (int)time + " : " + (int)(time * 10) % 10, Text("TxtBestTimeTrack4"));
		NoErrors();
	}

	[Fact]
	public void AShorterRunKeepsTheSavedBestTime()
	{
		// Plain BestTime is the key for track 0, and 50 s is longer than a wheelie run lasts, so
		// the record stays.
		PlayerPrefs.SetFloat("BestTime", 50f);
		Ride("0");
		WheelieRun();
		Assert.False(Touch.gtNewRecord.gameObject.activeSelf);
		Assert.True(Touch.gtBtnTryAgain.enabled);
		Host.Key("r");
		Assert.Equal(50f, PlayerPrefs.GetFloat("BestTime"));
	}

	[Fact]
	public void FreeModeFinishesPastTheFinishAndBurnoutSpinsAndSmokes()
	{
		// WheelieMode 1 is free mode, whose clock shows X:XX.X.
		Ride("2", ("WheelieMode", 1));
		Assert.Equal("X:XX.X", Host.RaceTime());
		// Throttle and brake together burn the rear wheel: torque is multiplied and forward
		// friction drops to 1% of its default.
		Input.SetKey("w", true);
		Input.SetKey("a", true);
		Host.Frames(82);
		Assert.True(Car.isBurningWheelWheelie);
		Assert.Equal(Car.motorTorque * Car.wheelBurningMultiplier, Car.wheelColliderRear.motorTorque);
		Assert.Equal(0.01f * Car.wheelRearFwFrictionDft, Car.wheelColliderRear.forwardFriction.stiffness, 4);
		Assert.True(Car.wheelSmokeRear1.emit && Car.wheelSmokeRear2.emit);
		Input.SetKey("w", false);
		Input.SetKey("a", false);
		Host.Frames(2);
		Assert.False(Car.wheelSmokeRear1.emit);
		// Moving the bike to x 3115 lets 100 frames of q cross the finish, which ends a free run.
		Car.rigidbody.position = new Vector3(3115, Car.rigidbody.position.y, 0);
		Hold("q", 100);
		Assert.True(Lap.playerCrossedFinishLine && Lap.raceFinishedForPlayer && !Car.inputEnabled);
		Assert.True(Touch.gtBtnTryAgain.enabled && !Touch.gtBtnTrick1.enabled);
		NoErrors();
	}

	[Fact]
	public void ModeKeysAndButtonsSwitchTheModeBeforeTheRideAndTheModeIsSaved()
	{
		Ride("0");
		// Before the ride, the mode buttons show and the throttle button does not; f switches to
		// free, which brings in the throttle and the X clock.
		Assert.True(Host.Find("BtnModeFree").activeSelf && !Host.Find("BtnThrottle").activeSelf);
		Host.Key("f");
		Assert.Equal(Touch.wheelieModeFree, Touch.wheelieMode);
		Assert.Equal("X:XX.X", Host.RaceTime());
		Assert.True(Host.Find("BtnThrottle").activeSelf);
		Host.Key("n");
		Assert.Equal("0:00.0", Host.RaceTime());
		// Free mode, then retry: WheelieMode 1 is saved and the reloaded run stays in free mode.
		Host.Key("f");
		Host.Key("r");
		Assert.Equal(1, PlayerPrefs.GetInt("WheelieMode"));
		Host.Frames(55);
		Assert.Equal(Touch.wheelieModeFree, Touch.wheelieMode);
		Engine.platform = RuntimePlatform.Android;
		Host.Touch("BtnModeNormal");
		Assert.Equal(Touch.wheelieModeNormal, Touch.wheelieMode);
		// Once the wheelie button is touched the mode buttons hide and a further mode touch
		// changes nothing.
		Host.Touch("BtnWheelie");
		Assert.False(Host.Find("BtnModeFree").activeSelf);
		Host.Touch("BtnModeFree");
		Assert.Equal(Touch.wheelieModeNormal, Touch.wheelieMode);
		// On track 7 the saved free mode is not applied and the mode buttons stay hidden.
		Ride("7", ("WheelieMode", 1));
		Assert.Equal(Touch.wheelieModeNormal, Touch.wheelieMode);
		Assert.False(Host.Find("BtnModeFree").activeSelf);
		NoErrors();
	}

	[Fact]
	public void SparksThenHeadOnTheGroundTurnsBothRidersIntoRagdollsWithTheirCries()
	{
		// The rider's body 4 and passenger's body 1 select the female and the male cry
		// respectively.
		Ride("0", ("Heads", 2), ("ChosenBody", 4), ("ChosenPassengerBody", 1));
		Input.SetKey("w", true);
		Host.Frames(60);
		// Holding w scrapes the tail: sparks and the scrape loop start, but the head has not yet
		// hit the road.
		Assert.True(Car.kipinoi && Car.takaLokariKipina1.emit && Car.scrapeLoop1AS.isPlaying && !Lap.playerHitRoad);
		Hold("w", 190);
		// Holding on puts the head on the road: the rider pose hides and an unparented ragdoll
		// replaces it.
		Assert.True(Lap.playerHitRoad && Lap.raceFinishedForPlayer && !Car.inputEnabled);
		Assert.False(Host.Find("BikerPos0").activeSelf);
		GameObject doll = Host.Find("BikerRagdoll");
		Assert.True(doll.activeSelf && doll.transform.parent == null);
		Assert.Equal(1, Host.Find("arghFemale").GetComponent<AudioSource>().oneShots);
		// The passenger is thrown 150 frames later with its own ragdoll and one cry.
		Host.Frames(150);
		Assert.False(Host.Find("PassengerPos0").activeSelf);
		Assert.True(Host.Find("PassengerRagdoll").activeSelf);
		Assert.Equal(1, Host.Find("arghMale").GetComponent<AudioSource>().oneShots);
		NoErrors();
	}

	[Fact]
	public void ASharpDropInSpeedThrowsTheRiderOff()
	{
		Ride("1", ("WheelieMode", 1));
		Hold("q", 10);
		// Speed falls from 15 to 0 in one frame, which throws the rider and makes the camera
		// follow the ragdoll.
		Car.rigidbody.velocity = new Vector3(15, 0, 0);
		Host.Frames(1);
		Car.rigidbody.velocity = Vector3.zero;
		Host.Frames(2);
		Assert.True(Lap.playerHitRoad && Host.Find("BikerRagdoll").activeSelf);
		Assert.Same(Host.Find("BikerRagdoll").transform, Lap.scriptForCamera.target);
		Assert.Equal(1, Host.Find("arghMale").GetComponent<AudioSource>().oneShots);
		NoErrors();
	}

	[Fact]
	public void PauseSoundMusicBackAndTryAgainKeys()
	{
		Ride("0");
		AudioSource music = Host.Find("Jukebox").GetComponent<AudioSource>();
		Host.Key("p");
		// Pause stops time, silences the engine and the music, and the car stays still for 20
		// frames.
		Assert.True(Time.timeScale == 0 && Touch.gtPaused.enabled && Engine4Stroke.volume == 0 && !music.isPlaying);
		float x = Car.transform.position.x;
		Host.Frames(20);
		Assert.Equal(x, Car.transform.position.x);
		Host.Key("p");
		Assert.True(Time.timeScale == Lap.dftTimeScale && !Touch.gtPaused.enabled && Engine4Stroke.volume == 1 && music.isPlaying);
		Host.Key("s");
		Assert.True(PlayerPrefs.GetInt("SfxOn") == 0 && Engine4Stroke.volume == 0);
		Host.Key("s");
		// Sound back on sets the engine to 0.75, not the 1 seen after unpausing.
		Assert.True(PlayerPrefs.GetInt("SfxOn") == 1 && Engine4Stroke.volume == 0.75f);
		Host.Key("m");
		Assert.True(PlayerPrefs.GetInt("MusicOn") == 0 && !music.isPlaying);
		Host.Key("m");
		Assert.True(PlayerPrefs.GetInt("MusicOn") == 1 && music.isPlaying);
		// r reloads scene 0, so Lap returns a new lap manager.
		LapTimeManagerScript first = Lap;
		Host.Key("r");
		Assert.Equal("0", Host.Scene);
		Assert.NotSame(first, Lap);
		Host.Key("b");
		Assert.Equal("MenuSelectBike", Engine.LastRequestedLevel);
		NoErrors();
	}

	[Fact]
	public void MenuTouchButtonsOnAndroid()
	{
		Engine.platform = RuntimePlatform.Android;
		Ride("0");
		Host.Touch("BtnPause");
		Assert.Equal(0, Time.timeScale);
		Host.Touch("BtnPause");
		Host.Touch("BtnSfx");
		Host.Touch("BtnMusic");
		Assert.True(PlayerPrefs.GetInt("SfxOn") == 0 && PlayerPrefs.GetInt("MusicOn") == 0);
		Host.Touch("BtnRate");
		Assert.NotNull(Application.LastOpenedURL);
		// Touching try again mid-run does not request scene 0; after the finish it does.
		Host.Touch("BtnTryAgain");
		Assert.NotEqual("0", Engine.LastRequestedLevel);
		Host.Touch("BtnWheelie", 40);
		for (int i = 0; i < 300 && !Lap.raceFinishedForPlayer; i++) Host.Frames(1);
		Assert.True(Lap.raceFinishedForPlayer && Touch.gtBtnTryAgain.enabled);
		LapTimeManagerScript first = Lap;
		Host.Touch("BtnTryAgain");
		Assert.Equal("0", Engine.LastRequestedLevel);
		Assert.NotSame(first, Lap);
		Host.Touch("BtnBack");
		Assert.Equal("MenuSelectBike", Engine.LastRequestedLevel);
		NoErrors();
	}

	[Fact]
	public void SpeedGaugeShowsOnTheFirstPressInKmhUnlessTurnedOffOrSetToMph()
	{
		Ride("0");
		// The gauge stays hidden until the first w press.
		Assert.False(Touch.gtGaugeSpeed.gameObject.activeSelf);
		Hold("w", 2);
		Assert.True(Touch.gtGaugeSpeed.gameObject.activeSelf && Touch.gaugeSpeedVisibleGUI);
		Assert.Same(Touch.gaugeKmhTexture, Touch.gtGaugeSpeed.texture);
		// SpeedometerType 1 uses the mph texture; SpeedometerOn 0 keeps the gauge hidden even
		// after w.
		Ride("0", ("SpeedometerType", 1));
		Assert.Same(Touch.gaugeMphTexture, Touch.gtGaugeSpeed.texture);
		Ride("0", ("SpeedometerOn", 0));
		Hold("w", 2);
		Assert.False(Touch.gtGaugeSpeed.gameObject.activeSelf || Touch.gaugeSpeedVisibleGUI);
	}

	[Fact]
	public void EscapeAndAppPauseOnAndroidSaveTheRecord()
	{
		Engine.platform = RuntimePlatform.Android;
		Ride("5");
		// Both escape and an application pause write newRecordForThisTrack to BestTime5.
		Lap.newRecordForThisTrack = 4.5f;
		Host.Key("escape");
		Assert.Equal(4.5f, PlayerPrefs.GetFloat("BestTime5"));
		Lap.newRecordForThisTrack = 7f;
		Engine.Send("OnApplicationPause", true);
		Assert.Equal(7f, PlayerPrefs.GetFloat("BestTime5"));
	}

	[Fact]
	public void SoundEffectsAndPauseDuringABicycleRun()
	{
		// ChosenCar 28 with sound saved off; the later s press, after a pause and unpause, turns
		// it off again.
		Ride("0", ("ChosenCar", 28), ("SfxOn", 0));
		Host.Key("s");
		Assert.True(Touch.sfx && PlayerPrefs.GetInt("SfxOn") == 1);
		Host.Key("p");
		Host.Key("p");
		Host.Key("s");
		Assert.False(Touch.paused || Touch.sfx);
		NoErrors();
	}
}

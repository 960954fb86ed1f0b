/*
 * Gives the race tests a shared base and tests the run's start, driving by keys and touches, the
 * camera and effects, hidden trick and jump buttons, and arm sprite sorting. The base properties
 * look up the lap manager from Host on every access and reach the car and touch manager through
 * it, so they follow a reload.
 */
using UnityEngine;
using Xunit;

// A run on a track scene, played through the race scripts as the start program builds them.
public abstract class RaceTest : GameTest
{
	protected static LapTimeManagerScript Lap { get { return Host.Script<LapTimeManagerScript>(); } }
	protected static CarScript Car { get { return Lap.carScript; } }
	protected static TouchManager2Script Touch { get { return Lap.touchManager2; } }
	/// <summary>
	/// Splits a path such as BikerPos0/Head at its first slash: the root is found by name, the rest
	/// as a child path, and child i's SpriteRenderer is returned.
	/// </summary>
	protected static SpriteRenderer Rend(string path, int i) { return Host.Find(path.Split('/')[0]).transform.Find(path.Substring(path.IndexOf('/') + 1)).GetChild(i).GetComponent<SpriteRenderer>(); }

	// Opens a track as the menus choose it and waits past the second in which input is off.
	protected static void Ride(string track, params (string key, int value)[] prefs)
	{
		// ChosenTrack is set first, as the track menu would store it.
		PlayerPrefs.SetInt("ChosenTrack", int.Parse(track));
		Open(track, prefs);
		// The start test sees input still off 45 frames after arrival and on 10 frames later, so
		// 55 frames clears that window.
		Host.Frames(55);
	}

	protected static void Hold(string key, int frames)
	{
		Input.SetKey(key, true);
		Host.Frames(frames);
		Input.SetKey(key, false);
	}
}

public class RaceTests : RaceTest
{
	[Fact]
	public void RunStartsWithTheChosenBikeAndRidersInSavedColoursAndInputASecondLater()
	{
		// Saved colours for car index 5, rider head 0 and passenger head 1, each read back on the
		// matching renderers.
		PlayerPrefs.SetFloat("CarInd5ChassisPartInd0ColorComp:r", 0.25f);
		PlayerPrefs.SetFloat("HeadInd0HeadPartInd0ColorComp:g", 0.5f);
		PlayerPrefs.SetFloat("PassengerHeadInd1HeadPartInd0ColorComp:b", 0.75f);
		foreach (var p in new[] { ("ChosenCar", 5), ("Heads", 2), ("ChosenPassengerHead", 1) }) PlayerPrefs.SetInt(p.Item1, p.Item2);
		Host.Frames(1);
		// Picking track 3 and pressing Next on the bike menu loads scene 3, where car index 5
		// spawns as Car6.
		Host.Press("MenuSelectTrack", "TrackPressed", "3");
		Host.Press("MenuSelectBike", "Next");
		Host.Frames(2);
		Assert.Equal("3", Host.Scene);
		Assert.Equal("Car6(Clone)", Car.name);
		Assert.Equal(0.25f, Rend("Car6(Clone)/ChassisParts", 0).color.r);
		Assert.Equal(0.5f, Rend("BikerPos0/Head", 0).color.g);
		Assert.Equal(0.75f, Rend("PassengerPos0/Head", 0).color.b);
		Assert.True(Rend("PassengerPos0/Head", 0).gameObject.activeInHierarchy);
		// Only the chosen pose is active: BikerPos0 shows and BikerPos1 is hidden.
		Assert.False(Rend("BikerPos1/Head", 0).gameObject.activeInHierarchy);
		Host.Frames(45);
		Assert.False(Car.inputEnabled);
		Host.Frames(10);
		Assert.True(Car.inputEnabled);
		NoErrors();
	}

	[Fact]
	public void KeysDriveTheBikeThroughCarScript()
	{
		Ride("6", ("WheelieMode", 1));
		Hold("q", 60);
		Assert.True(Car.transform.position.x > 2 && Car.wheelColliderRear.motorTorque > 0);
		Input.SetKey("a", true);
		Host.Frames(2);
		// a applies a brake torque of 500 and plays the brake sound; space then jumps and stops
		// it.
		Assert.Equal(500, Car.wheelColliderRear.brakeTorque);
		Assert.True(Car.brakingAS.isPlaying);
		Input.SetKey("a", false);
		Host.Key("space");
		Assert.True(Car.jumping);
		Assert.False(Car.brakingAS.isPlaying);
		// Two l presses step the pose from 0 to 2; a third raises max angular velocity by 20% and
		// moves the centre of mass x by -0.15 from setting 8.
		Host.Key("l");
		Host.Key("l");
		Assert.Equal(2, Car.chosenBikerPosInd);
		Host.Key("l");
		Host.Frames(1);
		Assert.Equal(Car.carSettings[0][1] * 1.2f, Car.maxAngularVelocity);
		Assert.Equal(Car.carSettings[0][8] - 0.15f, Car.rigidbody.centerOfMass.x, 4);
		// k sets pose 4, which activates BikerPos4 and hides BikerPos2.
		Host.Key("k");
		Assert.Equal(4, Car.chosenBikerPosInd);
		Assert.True(Rend("BikerPos4/Head", 0).gameObject.activeInHierarchy);
		Assert.False(Rend("BikerPos2/Head", 0).gameObject.activeInHierarchy);
		Input.SetKey("w", true);
		Host.Frames(10);
		// Ten frames of w tilt the bike past 3 degrees with full motor torque on the rear wheel.
		Assert.True(Car.transform.eulerAngles.z > 3 && Car.wheelColliderRear.motorTorque == Car.motorTorque);
		NoErrors();
	}

	[Fact]
	public void TouchButtonsDriveTheBikeOnAndroid()
	{
		Engine.platform = RuntimePlatform.Android;
		Ride("1", ("WheelieMode", 1));
		Host.Touch("BtnThrottle", 60);
		Assert.True(Car.transform.position.x > 2);
		Host.Touch("BtnTrick1");
		Assert.Equal(1, Car.chosenBikerPosInd);
		Host.Touch("BtnJump");
		// On this bike the jump touch does not jump.
		Assert.False(Car.jumping);
		NoErrors();
	}

	[Fact]
	public void CameraBackgroundWheelsDustAndEngineSoundFollowTheRide()
	{
		Ride("1", ("WheelieMode", 1));
		EnginePreviewer.EngineState engine = Host.Find("Engine Previewer js").GetComponent<EnginePreviewer>().State("4stroke_Tomi");
		// The engine idles at 2500 rpm before throttle.
		Assert.Equal(2500, engine.rpm);
		Input.SetKey("q", true);
		Host.Frames(100);
		float x = Car.transform.position.x;
		Assert.True(x > 6);
		// The camera sits 3 units ahead of the bike.
		Assert.Equal(x + 3, Host.Find("Main Camera").transform.position.x, 1);
		Assert.True(Mathf.Abs(Host.Find("Panel1").transform.position.x - x) < 40);
		BackgroundScript back = Host.Script<BackgroundScript>();
		Assert.Equal(0, back.counter);
		Host.Frames(1);
		Assert.Equal(0, back.counter);
		Assert.Equal(Car.wheelColliderFront.transform.position.x, Host.Find("WheelFront").transform.position.x, 1);
		Assert.Equal(Host.Find("SpriteWheelRearA").transform.position, Host.Find("ShockRearBar").transform.position);
		Assert.True(Car.wheelDustRear.emit);
		Assert.True(engine.running && engine.rpm > 2600 && engine.volume == 0.75f);
		Rigidbody jumper = Host.Find("Jumper").GetComponent<Rigidbody>();
		// The jumper rests 0.5 above the ground and is thrown upward once the bike passes, with a
		// vertical speed between 0 and 25.
		Assert.Equal(Host.GroundTop + 0.5f, jumper.position.y, 2);
		Host.Frames(30);
		Assert.True(Car.transform.position.x > jumper.position.x && jumper.position.y > Host.GroundTop + 1);
		Assert.InRange(jumper.velocity.y, 0f, 25f);
		NoErrors();
	}

	[Fact]
	public void TrickAndJumpKeysDoNothingWhileTheirButtonsAreHidden()
	{
		Ride("0");
		Host.Key("space");
		Assert.False(Car.jumping);
		// The bicycle, car 28, jumps on space even after the l and k presses.
		Ride("0", ("ChosenCar", 28));
		Assert.Equal(VehicleType.Bicycle, Car.vehicleType);
		Host.Key("l");
		Host.Key("k");
		Host.Key("space");
		Assert.True(Car.jumping);
		NoErrors();
	}

	[Fact]
	public void Body3Arm2StaticSpriteDrawsAboveArm2OnRiderAndRagdoll()
	{
		// With body 3, Arm2's child 6 sorts at 5, one above child 0 at 4, while Arm1's child 6
		// sorts at 31; the ragdoll copy matches.
		Open("0", ("ChosenBody", 3));
		Assert.Equal(4, Rend("BikerPos0/Arm2", 0).sortingOrder);
		Assert.Equal(5, Rend("BikerPos0/Arm2", 6).sortingOrder);
		Assert.Equal(31, Rend("BikerPos0/Arm1", 6).sortingOrder);
		Assert.Equal(5, Rend("BikerRagdoll/Arm2", 6).sortingOrder);
	}
}

/*
 * Exercises the engine-sound, bike-select, second bike-select and bike-builder menus by key and by
 * touch, checking texts, PlayerPrefs, spawned bike clones and engine preview states. Eng looks up
 * a named sound's state on the EnginePreviewer each call, and Digits returns the enabled index and
 * total digit textures sorted by name, so a shown number can be compared as a fixed array. Tests
 * set Engine.platform to Android before the Host.Touch calls and back to WindowsPlayer before key
 * presses.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SelectBikeTests : GameTest
{
	static EnginePreviewer.EngineState Eng(string ev) { return Host.Find("EnginePreviewer").GetComponent<EnginePreviewer>().State(ev); }

	[Fact]
	public void EngineSoundUpAndDownWrapStoreAndRestartThePreviewHalfASecondLater()
	{
		// Car 3 starts on sound 2 of 4, Stroke 4, previewing at volume 0.75.
		Open("MenuEngineSound", ("ChosenCar", 3));
		Assert.Equal(new[] { "2/4", "Stroke 4" }, new[] { Text("TxtEngineSoundNumber"), Text("TxtEngineSound") });
		Assert.True(Eng("4stroke_Calvato").running);
		Assert.Equal(0.75f, Eng("4stroke_Calvato").volume);
		// up stops the preview at once, stores index 2 for car 3 and shows 3/4; the new sound is
		// still off after 20 frames and running after 26.
		Host.Key("up");
		Assert.False(Eng("4stroke_Calvato").running);
		Assert.Equal(2, PlayerPrefs.GetInt("ChosenEngineSoundForChosenCar3"));
		Assert.Equal(new[] { "3/4", "Sportbike" }, new[] { Text("TxtEngineSoundNumber"), Text("TxtEngineSound") });
		Host.Frames(20);
		Assert.False(Eng("Sportsbike1").running);
		Host.Frames(6);
		Assert.True(Eng("Sportsbike1").running);
		Assert.Equal(2100f, Eng("Sportsbike1").rpm, 0);
		// up reaches 4/4 and the touch up wraps to 1/4; down wraps back to 4/4, Chopper, stored as
		// index 3.
		Host.Key("up");
		Engine.platform = RuntimePlatform.Android;
		Host.Touch("GtBtnUp");
		Assert.Equal("1/4", Text("TxtEngineSoundNumber"));
		Host.Touch("GtBtnDown");
		Host.Frames(30);
		Assert.Equal("Chopper", Text("TxtEngineSound"));
		Assert.Equal(3, PlayerPrefs.GetInt("ChosenEngineSoundForChosenCar3"));
		Assert.True(Eng("Chopper").running && !Eng("2_Stroke_MX").running);
		NoErrors();
	}

	[Fact]
	public void RevSliderDrivesRpmAndLoadBetweenTheSoundsLimitsAndBackNextLeave()
	{
		Open("MenuEngineSound", ("ChosenTrack", 4));
		MenuEngineSound m = Host.Script<MenuEngineSound>();
		// The rev slider is the first GUI control of kind slider.
		int slider = Host.Controls.FindIndex(c => c.kind == "slider");
		// A slider value of 0.5 turns the needle to 77.5.
		Host.GuiClick(slider, 0.5f);
		Assert.Equal(0.5f, m.hSliderValue, 3);
		Assert.Equal(77.5f, m.rotationAngleNeedle, 1);
		Host.Frames(5);
		// Load stays high while rpm climbs, then rpm settles at 6500 with load 0.5.
		Assert.True(Eng("4stroke_Calvato").load > 0.9f && Eng("4stroke_Calvato").rpm < 6500f);
		Host.Frames(150);
		Assert.Equal(6500f, Eng("4stroke_Calvato").rpm, 0);
		Assert.Equal(0.5f, Eng("4stroke_Calvato").load, 2);
		// Setting 1.5, past the slider's reach, caps rpm at 10500.
		Host.Set("MenuEngineSound", "hSliderValue", "1.5");
		Host.Frames(150);
		Assert.Equal(10500f, Eng("4stroke_Calvato").rpm, 0);
		// down changes the sound and resets the slider to 0; 2_Stroke_MX idles at 3500.
		Host.Key("down");
		Host.Frames(30);
		Assert.Equal(0f, m.hSliderValue);
		Assert.Equal(3500f, Eng("2_Stroke_MX").rpm, 0);
		Host.Key("b");
		Assert.Equal("MenuSelectBike", Host.Scene);
		Open("MenuEngineSound");
		Host.Key("n");
		Assert.Equal("4", Engine.LastRequestedLevel);
		NoErrors();
	}

	static MenuSelectBike Select { get { return Host.Script<MenuSelectBike>(); } }
	// The digit GUITextures that are on, e.g. "IndexOnes7".
	static string[] Digits() { return Engine.LiveComponents().OfType<GUITexture>().Where(g => g.enabled && (g.name.StartsWith("Index") || g.name.StartsWith("Total"))).Select(g => g.name).OrderBy(n => n).ToArray(); }

	[Fact]
	public void NextAndPreviousBikeWrapStoreAndShowTheBikeInItsSavedColoursWithItsRiders()
	{
		PlayerPrefs.SetFloat("CarInd36ChassisPartInd0ColorComp:r", 0.3f);
		PlayerPrefs.SetFloat("HeadInd0HeadPartInd0ColorComp:g", 0.6f);
		PlayerPrefs.SetFloat("PassengerHeadInd0HeadPartInd0ColorComp:b", 0.2f);
		Open("MenuSelectBike");
		// Car 0 shows as 1 of 37: no tens digit for the index, tens 3 and ones 7 for the total.
		Assert.Equal(new[] { "IndexOnes1", "TotalOnes7", "TotalTens3" }, Digits());
		Assert.False(Select.passenger.activeSelf);
		// left wraps from car 0 to 36, which shows as Car37 under the single child of activeCar.
		Host.Key("left");
		Assert.Equal(36, PlayerPrefs.GetInt("ChosenCar"));
		Transform bike = Select.activeCar.transform;
		Assert.Equal(1, bike.childCount);
		Assert.Equal("Car37(Clone)", bike.GetChild(0).name);
		Assert.Equal(0.3f, Host.Script<BikeColorScript>().listRendChassis[0].color.r);
		Assert.Equal(50f, bike.GetChild(0).Find("WheelColliderFront").GetComponent<WheelCollider>().brakeTorque);
		Assert.Equal(new[] { "IndexOnes7", "IndexTens3", "TotalOnes7", "TotalTens3" }, Digits());
		// h sets two heads and swaps the heads button texture.
		Host.Key("h");
		Assert.Equal(2, PlayerPrefs.GetInt("Heads"));
		Assert.Equal("GUI/TwoHeads", Select.gtBtnHeads.texture.name);
		// right wraps 36 back to 0, and the passenger is parented to the new bike clone.
		Host.Key("right");
		Assert.Equal(0, PlayerPrefs.GetInt("ChosenCar"));
		Assert.True(Select.passenger.activeSelf && Select.passenger.transform.parent == bike.GetChild(0));
		Assert.Equal(0.6f, bike.GetChild(0).Find("BikerPos0/Head").GetChild(0).GetComponent<SpriteRenderer>().color.g);
		Assert.Equal(0.2f, Select.passenger.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color.b);
		Engine.platform = RuntimePlatform.Android;
		// Nine touches of three frames each step car 0 to 9, shown as 10.
		for (int i = 0; i < 9; i++) Host.Touch("GtBtnNextBike", 3);
		Assert.Equal(new[] { "IndexOnes0", "IndexTens1", "TotalOnes7", "TotalTens3" }, Digits());
		Host.Touch("GtBtnHeads");
		Assert.False(Select.passenger.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Heads"));
		Assert.Equal(9, PlayerPrefs.GetInt("ChosenCar"));
		NoErrors();
	}

	[Fact]
	public void SelectBikeButtonsLoadTheirScreensByKeyAndTouch()
	{
		// Each key and touch pair requests the scene at the same index; n requests track 5 from
		// ChosenTrack.
		string[] keys = { "b", "n", "c", "v", "e" }, touches = { "GtBtnBack", "GtBtnNext", "GtBtnPaintBike", "GtBtnPaintDriver", "GtBtnEngine" };
		string[] scenes = { "MenuSelectTrack", "5", "MenuPaintBike", "MenuPaintDriver", "MenuEngineSound" };
		for (int i = 0; i < keys.Length; i++)
		{
			Engine.platform = RuntimePlatform.WindowsPlayer;
			Open("MenuSelectBike", ("ChosenCar", 4 + i), ("ChosenTrack", 5));
			Host.Key(keys[i]);
			Assert.Equal(scenes[i], Engine.LastRequestedLevel);
			Assert.Equal(4 + i, PlayerPrefs.GetInt("ChosenCar"));
			Open("MenuSelectBike");
			Engine.platform = RuntimePlatform.Android;
			Host.Touch(touches[i]);
			Assert.Equal(scenes[i], Engine.LastRequestedLevel);
		}
		Assert.Equal("MenuEngineSound", Host.Scene);
		// The last round used ChosenCar 4 + 4, which the engine menu reads as car 8.
		Assert.Equal(8, Host.Script<MenuEngineSound>().chosenCarInd);
		NoErrors();
	}

	[Fact]
	public void SelectBike2StepsAndWrapsAndStoresTheBikeOnBackAndNext()
	{
		// Car 36 shows as 37/37; next wraps to 1/37 and leaves a single top-level clone.
		Open("MenuSelectBike2", ("ChosenCar", 36), ("ChosenTrack", 2));
		MenuSelectBike2 m = Host.Script<MenuSelectBike2>();
		Assert.Equal("37/37", Text("TxtBikeInd"));
		Engine.platform = RuntimePlatform.Android;
		Host.Touch("GtBtnNextBike");
		Assert.Equal("1/37", Text("TxtBikeInd"));
		Assert.Equal(new[] { "Car1(Clone)" }, Engine.LiveObjects().Where(o => o.name.EndsWith("(Clone)") && o.transform.parent == null).Select(o => o.name));
		// Two previous touches wrap back to car index 35, spawned as Car36, which back stores.
		Host.Touch("GtBtnPrevBike");
		Host.Touch("GtBtnPrevBike");
		Assert.Equal("Car36(Clone)", m.listInstantiatedCars.Single().name);
		Host.Touch("GtBtnBack");
		Assert.Equal("MenuSelectTrack", Host.Scene);
		Assert.Equal(35, PlayerPrefs.GetInt("ChosenCar"));
		Open("MenuSelectBike2");
		// One next step from 35 stores 36 and requests track 2.
		Host.Touch("GtBtnNextBike");
		Host.Touch("GtBtnNext");
		Assert.Equal("2", Engine.LastRequestedLevel);
		Assert.Equal(36, PlayerPrefs.GetInt("ChosenCar"));
		NoErrors();
	}

	[Fact]
	public void BuildBikeSwapsAndScalesTheFrontWheel()
	{
		Open("MenuBuildBike");
		MenuBuildBike m = Host.Script<MenuBuildBike>();
		Host.Key("right");
		// right swaps the front wheel sprites, putting WheelFront2 on A and WheelFront1 on B.
		Assert.Equal("Custom/Wheels/WheelFront2", m.wheelFrontA.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("Custom/Wheels/WheelFront1", m.wheelFrontB.GetComponent<SpriteRenderer>().sprite.name);
		Host.Key("left");
		Engine.platform = RuntimePlatform.Android;
		Host.Touch("GtBtnPrevBike");
		Assert.All(new[] { m.wheelFrontA, m.wheelFrontB, m.wheelFrontC }, w => Assert.Equal(new Vector3(1.21f, 1.21f, 1f), w.transform.localScale));
		WheelCollider wc = m.wheelColliderFront.GetComponent<WheelCollider>();
		// Radius 0.605 and suspension 0.363 are 1.21 × 0.5 and 1.21 × 0.3, matching the wheel
		// scale.
		Assert.Equal(0.605f, wc.radius, 4);
		Assert.Equal(0.363f, wc.suspensionDistance, 4);
		NoErrors();
	}

	[Fact]
	public void BuildBikeButtonsKeepTheChosenBikeAndLoadTheirScreens()
	{
		// Every button keeps ChosenCar 12, and n requests track 3.
		string[] keys = { "b", "n", "c", "v" }, touches = { "GtBtnBack", "GtBtnNext", "GtBtnPaintBike", "GtBtnPaintDriver" };
		string[] scenes = { "MenuSelectTrack", "3", "MenuPaintBike", "MenuPaintDriver" };
		for (int i = 0; i < keys.Length; i++)
		{
			Engine.platform = RuntimePlatform.WindowsPlayer;
			Open("MenuBuildBike", ("ChosenCar", 12), ("ChosenTrack", 3));
			Host.Key(keys[i]);
			Assert.Equal(scenes[i], Engine.LastRequestedLevel);
			Open("MenuBuildBike");
			Engine.platform = RuntimePlatform.Android;
			Host.Touch(touches[i]);
			Assert.Equal(scenes[i], Engine.LastRequestedLevel);
			Assert.Equal(12, PlayerPrefs.GetInt("ChosenCar"));
		}
		NoErrors();
	}
}

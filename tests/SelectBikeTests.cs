using System.Linq;
using UnityEngine;
using Xunit;

public class SelectBikeTests : GameTest
{
	static EnginePreviewer.EngineState Eng(string ev) { return Host.Find("EnginePreviewer").GetComponent<EnginePreviewer>().State(ev); }

	[Fact]
	public void EngineSoundUpAndDownWrapStoreAndRestartThePreviewHalfASecondLater()
	{
		Open("MenuEngineSound", ("ChosenCar", 3));
		Assert.Equal(new[] { "2/4", "Stroke 4" }, new[] { Text("TxtEngineSoundNumber"), Text("TxtEngineSound") });
		Assert.True(Eng("4stroke_Calvato").running);
		Assert.Equal(0.75f, Eng("4stroke_Calvato").volume);
		Host.Key("up");
		Assert.False(Eng("4stroke_Calvato").running);
		Assert.Equal(2, PlayerPrefs.GetInt("ChosenEngineSoundForChosenCar3"));
		Assert.Equal(new[] { "3/4", "Sportbike" }, new[] { Text("TxtEngineSoundNumber"), Text("TxtEngineSound") });
		Host.Frames(20);
		Assert.False(Eng("Sportsbike1").running);
		Host.Frames(6);
		Assert.True(Eng("Sportsbike1").running);
		Assert.Equal(2100f, Eng("Sportsbike1").rpm, 0);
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
		int slider = Host.Controls.FindIndex(c => c.kind == "slider");
		Host.GuiClick(slider, 0.5f);
		Assert.Equal(0.5f, m.hSliderValue, 3);
		Assert.Equal(77.5f, m.rotationAngleNeedle, 1);
		Host.Frames(5);
		Assert.True(Eng("4stroke_Calvato").load > 0.9f && Eng("4stroke_Calvato").rpm < 6500f);
		Host.Frames(150);
		Assert.Equal(6500f, Eng("4stroke_Calvato").rpm, 0);
		Assert.Equal(0.5f, Eng("4stroke_Calvato").load, 2);
		Host.Set("MenuEngineSound", "hSliderValue", "1.5");
		Host.Frames(150);
		Assert.Equal(10500f, Eng("4stroke_Calvato").rpm, 0);
		Host.Key("down");
		Host.Frames(30);
		Assert.Equal(0f, m.hSliderValue);
		Assert.Equal(3500f, Eng("2_Stroke_MX").rpm, 0);
		Host.Key("n");
		Assert.Equal("4", Engine.LastRequestedLevel);
		Host.Key("b");
		Assert.Equal("MenuSelectBike", Engine.LastRequestedLevel);
		NoErrors();
	}
}

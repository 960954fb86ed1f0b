using System.Linq;
using UnityEngine;
using Xunit;

public class PaintBikeTests : GameTest
{
	static BikeColorScript Bike { get { return Host.Script<BikeColorScript>(); } }
	static Color C(float r, float g, float b) { return new Color(r, g, b, 1f); }

	// Drags the red, green and blue sliders to r, g, b and lets Update paint the part.
	static void Sliders(float r, float g, float b)
	{
		Host.GuiClick(0, r); Host.GuiClick(1, g); Host.GuiClick(2, b);
		Host.Frames(1);
	}

	[Fact]
	public void SlidersRepaintTheChosenChassisWheelOrPipePart()
	{
		Open("MenuPaintBike", ("ChosenCar", 2));
		Host.Click("BtnPartNumber3");
		Sliders(0.25f, 0.5f, 0.75f);
		Assert.Equal(C(0.25f, 0.5f, 0.75f), Bike.listRendChassis[2].color);
		Assert.NotEqual(C(0.25f, 0.5f, 0.75f), Bike.listRendChassis[0].color);
		Host.Click("BtnWheels");
		Host.Click("BtnPartNumber2");
		Sliders(0.9f, 0f, 0.5f);
		Assert.Equal(C(0.9f, 0f, 0.5f), Bike.listRendWheels[1].color);
		Assert.Equal(C(0.9f, 0f, 0.5f), Bike.listRendWheels[4].color);
		Assert.Equal(C(0.25f, 0.5f, 0.75f), Bike.listRendChassis[2].color);
		Host.Click("BtnPipes");
		Assert.Equal(new[] { true, true, true, false }, Enumerable.Range(1, 4).Select(i => Host.Find("BtnPartNumber" + i).activeSelf));
		Host.Click("BtnPartNumber3");
		Sliders(0f, 0.8f, 0f);
		Assert.Equal(C(0f, 0.8f, 0f), Bike.listRendPipes[2].color);
		Assert.True(Bike.listRendPipes.All(r => r.enabled) && Bike.listRendPipes[0].transform.parent.name == "Pipe0");
		NoErrors();
	}

	[Fact]
	public void RimsWrapAndPipesStepKeepingTheirOwnColoursAndSide()
	{
		Open("MenuPaintBike");
		Host.Click("BtnWheels");
		Host.Click("BtnRimOrPipePrev");
		Assert.Equal(4, Bike.currentRimInd);
		Assert.Equal("Rims/Rim4", Bike.srRimRear.sprite.name);
		Host.Click("BtnRimOrPipeNext");
		Assert.Equal("TxtRimOrPipe: Rim 1", Host.Texts().Single());
		Host.Click("BtnPipes");
		Sliders(0.1f, 0.2f, 0.3f);
		Host.Click("BtnFlip");
		Assert.Equal(new[] { 18, 18, 18, 19 }, Bike.listRendPipes.Select(r => r.sortingOrder));
		Host.Click("BtnRimOrPipeNext");
		Assert.Equal("TxtRimOrPipe: Pipe 2", Host.Texts().Single());
		Assert.Equal(new[] { 8, 8, 8, 9 }, Bike.listRendPipes.Select(r => r.sortingOrder));
		Assert.Equal(C(0.75f, 0.75f, 0.75f), Bike.listRendPipes[0].color);
		Assert.Equal(2, Enumerable.Range(1, 4).Count(i => Host.Find("BtnPartNumber" + i).activeSelf));
		Host.Click("BtnRimOrPipePrev");
		Host.Click("BtnRimOrPipePrev");
		Assert.Equal(9, Bike.currentPipeInd);
		Assert.Equal(new[] { 18, 18, 18, 19 }, Bike.listRendPipes.Select(r => r.sortingOrder));
		Host.Click("BtnRimOrPipeNext");
		Assert.Equal(0, Bike.currentPipeInd);
		Assert.Equal(C(0.1f, 0.2f, 0.3f), Bike.listRendPipes[0].color);
		Assert.Equal(18, Bike.listRendPipes[0].sortingOrder);
		Assert.Equal(4, Host.Find("Pipes").GetComponentsInChildren<SpriteRenderer>().Count(r => r.enabled));
		NoErrors();
	}
}

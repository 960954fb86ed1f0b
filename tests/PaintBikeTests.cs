/*
 * Drives the bike paint screen with button clicks, legacy GUI slider values, keys and Android
 * touches. It checks the colours, sprites and sorting orders that BikeColorScript's renderer lists
 * hold afterwards. Bike fetches the script again on each use, so after an Open it follows the new
 * instance. Prefs choose the bike, track, heads and saved pipe indices, and a second Open of the
 * same scene shows what Back and Next saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PaintBikeTests : GameTest
{
	static BikeColorScript Bike { get { return Host.Script<BikeColorScript>(); } }
	/// <summary>
	/// Alpha is fixed at 1, so an expected colour compares equal to an opaque renderer colour.
	/// </summary>
	static Color C(float r, float g, float b) { return new Color(r, g, b, 1f); }

	// Drags the red, green and blue sliders to r, g, b and lets Update paint the part.
	static void Sliders(float r, float g, float b)
	{
		// Controls 0, 1 and 2 in the legacy GUI list are the three sliders, and the colour is
		// applied only in the frame that runs afterwards.
		Host.GuiClick(0, r); Host.GuiClick(1, g); Host.GuiClick(2, b);
		Host.Frames(1);
	}

	[Fact]
	public void SlidersRepaintTheChosenChassisWheelOrPipePart()
	{
		Open("MenuPaintBike", ("ChosenCar", 2));
		// Part button 3 maps to index 2 of the chassis list, and the other chassis parts keep
		// their colour.
		Host.Click("BtnPartNumber3");
		Sliders(0.25f, 0.5f, 0.75f);
		Assert.Equal(C(0.25f, 0.5f, 0.75f), Bike.listRendChassis[2].color);
		Assert.NotEqual(C(0.25f, 0.5f, 0.75f), Bike.listRendChassis[0].color);
		Host.Click("BtnWheels");
		Host.Click("BtnPartNumber2");
		Sliders(0.9f, 0f, 0.5f);
		// One wheel part number can paint more than one renderer: button 2 sets both index 1 and
		// index 4.
		Assert.Equal(C(0.9f, 0f, 0.5f), Bike.listRendWheels[1].color);
		Assert.Equal(C(0.9f, 0f, 0.5f), Bike.listRendWheels[4].color);
		Assert.Equal(C(0.25f, 0.5f, 0.75f), Bike.listRendChassis[2].color);
		Host.Click("BtnPipes");
		// The starting pipe has three paintable parts, so the fourth part button is hidden.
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
		// Prev from the first rim wraps round to the last one, index 4, which has five rims in
		// all.
		Assert.Equal(4, Bike.currentRimInd);
		Assert.Equal("Rims/Rim4", Bike.srRimRear.sprite.name);
		Host.Click("BtnRimOrPipeNext");
		// Next wraps back to index 0, and the label shows it counted from one, as "Rim 1".
		Assert.Equal("TxtRimOrPipe: Rim 1", Host.Texts().Single());
		Host.Click("BtnPipes");
		Sliders(0.1f, 0.2f, 0.3f);
		Host.Click("BtnFlip");
		// Flipping puts the pipe sprites at 18, 18, 18, 19. An unflipped pipe uses 8, 8, 8, 9,
		// which is ten lower.
		Assert.Equal(new[] { 18, 18, 18, 19 }, Bike.listRendPipes.Select(r => r.sortingOrder));
		Host.Click("BtnRimOrPipeNext");
		// Pipe index 1 is shown as "Pipe 2". It comes with its own grey colour, no flip and two
		// part buttons.
		Assert.Equal("TxtRimOrPipe: Pipe 2", Host.Texts().Single());
		Assert.Equal(new[] { 8, 8, 8, 9 }, Bike.listRendPipes.Select(r => r.sortingOrder));
		Assert.Equal(C(0.75f, 0.75f, 0.75f), Bike.listRendPipes[0].color);
		Assert.Equal(2, Enumerable.Range(1, 4).Count(i => Host.Find("BtnPartNumber" + i).activeSelf));
		Host.Click("BtnRimOrPipePrev");
		Host.Click("BtnRimOrPipePrev");
		// Two Prevs go 1 to 0 to 9, so there are ten pipes and the index wraps.
		Assert.Equal(9, Bike.currentPipeInd);
		Assert.Equal(new[] { 18, 18, 18, 19 }, Bike.listRendPipes.Select(r => r.sortingOrder));
		Host.Click("BtnRimOrPipeNext");
		Assert.Equal(0, Bike.currentPipeInd);
		// Going back to pipe 0 brings back the colour and flip set on it earlier. Only its four
		// renderers are enabled.
		Assert.Equal(C(0.1f, 0.2f, 0.3f), Bike.listRendPipes[0].color);
		Assert.Equal(18, Bike.listRendPipes[0].sortingOrder);
		Assert.Equal(4, Host.Find("Pipes").GetComponentsInChildren<SpriteRenderer>().Count(r => r.enabled));
		NoErrors();
	}

	[Fact]
	public void OriginalAndEx1PresetsRepaintChassisWheelsAndPipe()
	{
		Open("MenuPaintBike");
		Host.Click("BtnEx1");
		Assert.Equal(C(0.1f, 0.4f, 0.8f), Bike.listRendChassis[0].color);
		Assert.Equal(C(0.1f, 0.1f, 0.1f), Bike.listRendWheels[3].color);
		Assert.Equal(C(0.15f, 0.15f, 0.15f), Bike.listRendPipes[0].color);
		// A preset also moves the sliders, so the red slider reads the chassis red, 0.1.
		Assert.Equal(0.1f, Host.Script<MenuPaintBike>().hSliderValueRed);
		Host.Click("BtnOriginal");
		Assert.Equal(C(0.8f, 0.1f, 0.1f), Bike.listRendChassis[0].color);
		Assert.Equal(C(0.2f, 0.2f, 0.2f), Bike.listRendWheels[3].color);
		Assert.Equal(C(0.75f, 0.75f, 0.75f), Bike.listRendPipes[0].color);
		NoErrors();
	}

	[Fact]
	public void BackAndNextSaveAndComingBackShowsTheSavedBike()
	{
		Open("MenuPaintBike", ("ChosenCar", 5), ("ChosenTrack", 3));
		// The colour, rim 1, pipe 1 and the flip are set so that each one can be checked after the
		// reload.
		Sliders(0.2f, 0.4f, 0.6f);
		Host.Click("BtnWheels");
		Host.Click("BtnRimOrPipeNext");
		Host.Click("BtnPipes");
		Host.Click("BtnRimOrPipeNext");
		Host.Click("BtnFlip");
		// The n key is Next, which requests the level named by the chosen track, "3". The b key is
		// Back to bike select, and both keys save the bike.
		Host.Key("n");
		Assert.Equal("3", Engine.LastRequestedLevel);
		Host.Key("b");
		Assert.Equal("MenuSelectBike", Engine.LastRequestedLevel);
		Open("MenuPaintBike");
		Assert.Equal(C(0.2f, 0.4f, 0.6f), Bike.listRendChassis[0].color);
		// Rim, pipe and flip all come back as 1 from the saved prefs, and the flipped pipe is
		// drawn at 18 again.
		Assert.Equal(new[] { 1, 1, 1 }, new[] { Bike.currentRimInd, Bike.currentPipeInd, Bike.currentPipeOrient });
		Assert.Equal("Rims/Rim1", Bike.srRimFront.sprite.name);
		Assert.Equal(18, Bike.listRendPipes[0].sortingOrder);
		NoErrors();
	}

	[Fact]
	public void RiderAndPassengerStandOnTheBikeInTheirColoursAndABicycleHasNoPipes()
	{
		// Colour prefs are keyed by head index and part. Rider head 2 gets red 0.3 and passenger
		// head 1 gets green 0.7.
		PlayerPrefs.SetFloat("HeadInd2HeadPartInd0ColorComp:r", 0.3f);
		PlayerPrefs.SetFloat("PassengerHeadInd1HeadPartInd0ColorComp:g", 0.7f);
		Open("MenuPaintBike", ("ChosenCar", 28), ("Heads", 2), ("ChosenHead", 2), ("ChosenPassengerHead", 1));
		Transform bike = Host.Script<MenuPaintBike>().car.transform;
		Assert.Equal(0.3f, bike.Find("BikerPos0/Head").GetChild(0).GetComponent<SpriteRenderer>().color.r);
		// With Heads at 2 the passenger, the bike's second child, is shown in its saved colour.
		Assert.True(bike.GetChild(1).gameObject.activeSelf);
		Assert.Equal(0.7f, bike.GetChild(1).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color.g);
		// Bike 28 has no pipes button, and Back saves no pipe index for it.
		Assert.False(Host.Find("BtnPipes").activeSelf);
		Host.Key("b");
		Assert.False(PlayerPrefs.HasKey("CarInd28PipeInd"));
		// With Heads at 1 the passenger is hidden, and bike 3 shows the pipes button.
		Open("MenuPaintBike", ("ChosenCar", 3), ("Heads", 1));
		Assert.False(Host.Script<MenuPaintBike>().car.transform.GetChild(1).gameObject.activeSelf);
		Assert.True(Host.Find("BtnPipes").activeSelf);
		NoErrors();
	}

	// A pipe with variations on a bike that is not listed loads its own sprites, not the previous pipe's.
	[Fact]
	public void PipeSpritesComeFromTheVariationsFolderOnlyForListedBikes()
	{
		Open("MenuPaintBike", ("ChosenCar", 2), ("CarInd2PipeInd", 5), ("CarInd9PipeInd", 5));
		Host.Click("BtnPipes");
		Host.Click("BtnRimOrPipeNext");
		// Bike 2 steps from pipe 5 to 6 and takes that pipe's plain sprites.
		Assert.Equal("Pipes/Pipe6/colorPart0", Bike.listRendPipes[0].sprite.name);
		Open("MenuPaintBike", ("ChosenCar", 9));
		Host.Click("BtnPipes");
		Host.Click("BtnRimOrPipeNext");
		// Bike 9 takes pipe 6's sprites from its Variations/0 folder.
		Assert.Equal("Pipes/Pipe6/Variations/0/colorPart0", Bike.listRendPipes[0].sprite.name);
	}

	[Fact]
	public void AndroidPipesButtonWaitsForTheTouchToEnd()
	{
		Open("MenuPaintBike");
		Engine.platform = RuntimePlatform.Android;
		Vector2 at = Host.Find("BtnPipes").GetComponent<GUITexture>().GetScreenRect().center;
		Input.AddTouch(at, TouchPhase.Began);
		// A touch that has only begun does not switch part, so the index stays at 0 (chassis). The
		// switch to pipes, index 2, happens on the frame the touch ends.
		Host.Frames(1);
		Assert.Equal(0, Host.Script<MenuPaintBike>().currentMainPartInd);
		Input.AddTouch(at, TouchPhase.Ended);
		Host.Frames(1);
		Assert.Equal(2, Host.Script<MenuPaintBike>().currentMainPartInd);
	}
}

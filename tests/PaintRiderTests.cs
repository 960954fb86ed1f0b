/*
 * Drives the rider paint menu through its MenuPaintDriver handlers, GUI sliders and part buttons,
 * then checks the sprite colours on the rider and passenger scripts and the PlayerPrefs keys
 * written when switching away. The helper properties look up the live scripts from Host on every
 * access, so after a Press or Open they see the current objects. Saved keys combine the variant
 * and part indices with a channel, e.g. HeadInd0HeadPartInd0ColorComp:r for head 0, part 0, red.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PaintRiderTests : GameTest
{
	static MenuPaintDriver Menu { get { return Host.Script<MenuPaintDriver>(); } }
	static BikerColorMenuScript Rider { get { return Host.Script<BikerColorMenuScript>(); } }
	static PassengerColorMenuScript Passenger { get { return Host.Script<PassengerColorMenuScript>(); } }
	static Color C(float r, float g, float b) { return new Color(r, g, b, 1f); }
	static void Press(string handler) { Host.Press("MenuPaintDriver", handler); }
	/// <summary>
	/// Counts the active BtnPartNumber1 to 8 buttons; the tests expect 4 for the first head, 5 for
	/// the second head, 3 for body 1 and 8 for body 4.
	/// </summary>
	static int PartButtons() { return Enumerable.Range(1, 8).Count(i => Host.Find("BtnPartNumber" + i).activeSelf); }

	static void Sliders(float r, float g, float b)
	{
		// Controls 0, 1 and 2 are taken as the red, green and blue sliders, and the single frame
		// runs before any colour is read back.
		Host.GuiClick(0, r); Host.GuiClick(1, g); Host.GuiClick(2, b);
		Host.Frames(1);
	}

	[Fact]
	public void DriverAndPassengerButtonsSwitchWhoIsPaintedSavingTheOtherFirst()
	{
		// Two heads and passenger head 1 put a passenger in the menu, which the BtnPassenger press
		// needs.
		Open("MenuPaintDriver", ("Heads", 2), ("ChosenPassengerHead", 1));
		Sliders(0.2f, 0.3f, 0.4f);
		Assert.Equal(C(0.2f, 0.3f, 0.4f), Rider.listRendHead[0].color);
		// Switching to the passenger stores the rider's colours first, so the red of 0.2 appears
		// under the rider key, and the sliders take the passenger's current colour.
		Press("BtnPassenger");
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("HeadInd0HeadPartInd0ColorComp:r"));
		Assert.Equal(Passenger.listRendHead[0].color.g, Menu.hSliderValueGreen);
		Sliders(0.5f, 0.6f, 0.7f);
		Assert.Equal(C(0.5f, 0.6f, 0.7f), Passenger.listRendHead[0].color);
		Assert.Equal(C(0.2f, 0.3f, 0.4f), Rider.listRendHead[0].color);
		Assert.Equal("TxtHead: Head - 2 / 5", Host.Texts()[1]);
		Press("BtnDriver");
		// Passenger keys carry the Passenger prefix and the passenger's own head index, 1 here,
		// shown as variant 2 of 5.
		Assert.Equal(0.6f, PlayerPrefs.GetFloat("PassengerHeadInd1HeadPartInd0ColorComp:g"));
		Assert.Equal(0.2f, Menu.hSliderValueRed);
		NoErrors();
		// With one head the passenger button is disabled and the passenger object hidden.
		Open("MenuPaintDriver", ("Heads", 1));
		Assert.False(Menu.btnPassenger.interactable);
		Assert.False(Menu.passenger.activeSelf);
	}

	[Fact]
	public void HeadAndBodyButtonsSelectThenCycleVariantsAndPartButtonsPickWhatTheSlidersPaint()
	{
		Open("MenuPaintDriver");
		Assert.Equal(4, PartButtons());
		Host.Click("BtnPartNumber3");
		Sliders(0.1f, 0.9f, 0.1f);
		Assert.Equal(C(0.1f, 0.9f, 0.1f), Rider.listRendHead[2].color);
		// The head is already selected, so BtnHead steps to the next variant; the first BtnBody
		// press only selects the body, and later presses step it.
		Press("BtnHead");
		Assert.Equal("TxtHead: Head - 2 / 5", Host.Texts()[1]);
		Assert.Equal(5, PartButtons());
		Press("BtnBody");
		Assert.Equal("TxtBody: Body - 1 / 5", Host.Texts()[2]);
		Assert.Equal(3, PartButtons());
		Press("BtnBody"); Press("BtnBody"); Press("BtnBody");
		Assert.Equal("TxtBody: Body - 4 / 5", Host.Texts()[2]);
		Assert.Equal(8, PartButtons());
		Host.Click("BtnPartNumber8");
		Sliders(0.3f, 0.2f, 0.1f);
		Assert.True(Rider.listGroupsOfBodyRends[7].All(r => r.color == C(0.3f, 0.2f, 0.1f)));
		// Painting group index 7 leaves group 5 at its own colour, so a part button limits the
		// sliders to that group.
		Assert.Equal(C(0.52f, 0.33f, 0.19f), Rider.listGroupsOfBodyRends[5][0].color);
		// Two more presses go from 4 to 5 and wrap to 1, and leaving body index 3 (shown as 4)
		// saved its group 7 blue of 0.1.
		Press("BtnBody"); Press("BtnBody");
		Assert.Equal("TxtBody: Body - 1 / 5", Host.Texts()[2]);
		Assert.Equal(0.1f, PlayerPrefs.GetFloat("BodyInd3BodyGroupInd7ColorComp:b"));
		NoErrors();
	}

	[Fact]
	public void OriginalAndEx1PresetsRepaintTheCurrentHeadOrBody()
	{
		Open("MenuPaintDriver");
		Press("BtnBody");
		// Ex1 repaints only the selected category: on the body it leaves the head colour alone and
		// moves the sliders to the new body red of 0.8.
		Host.Click("BtnEx1");
		Assert.Equal(C(0.8f, 0.55f, 0.24f), Rider.listGroupsOfBodyRends[0][0].color);
		Assert.Equal(C(0.14f, 0.478f, 0.717f), Rider.listRendHead[0].color);
		Assert.Equal(0.8f, Menu.hSliderValueRed);
		Press("BtnHead");
		Host.Click("BtnEx1");
		Assert.Equal(C(0.95f, 0.5f, 0f), Rider.listRendHead[0].color);
		// Original restores the head colours only; the body keeps its Ex1 colour.
		Host.Click("BtnOriginal");
		Assert.Equal(C(0.14f, 0.478f, 0.717f), Rider.listRendHead[0].color);
		Assert.Equal(C(0.8f, 0.55f, 0.24f), Rider.listGroupsOfBodyRends[0][0].color);
		NoErrors();
	}

	[Fact]
	public void BackAndNextSaveEverythingAndComingBackShowsIt()
	{
		Open("MenuPaintDriver", ("Heads", 2), ("ChosenTrack", 4));
		Press("BtnHead");
		Sliders(0.25f, 0.5f, 0.75f);
		Press("BtnPassenger");
		Press("BtnBody"); Press("BtnBody");
		// n requests the level named by ChosenTrack, b the bike menu; both save, and the asserts
		// below read the result.
		Host.Key("n");
		Assert.Equal("4", Engine.LastRequestedLevel);
		Host.Key("b");
		Assert.Equal("MenuSelectBike", Engine.LastRequestedLevel);
		// Choices are saved zero-based: head variant 2 is stored as 1, and the passenger body
		// shown as 2 is stored as 1.
		Assert.Equal(new[] { 1, 0, 0, 1 }, new[] { "ChosenHead", "ChosenBody", "ChosenPassengerHead", "ChosenPassengerBody" }.Select(k => PlayerPrefs.GetInt(k, -1)));
		// These parts were never painted, e.g. part 4 of head 1, yet they have keys, so saving
		// writes every part of a variant.
		Assert.True(new[] { "HeadInd1HeadPartInd4", "BodyInd0BodyGroupInd2", "PassengerHeadInd0HeadPartInd3", "PassengerBodyInd1BodyGroupInd5" }.All(k => PlayerPrefs.HasKey(k + "ColorComp:b")));
		Open("MenuPaintDriver");
		Assert.Equal(C(0.25f, 0.5f, 0.75f), Rider.listRendHead[0].color);
		Assert.Equal("TxtBody: Body - 1 / 5", Host.Texts()[2]);
		Press("BtnPassenger");
		Assert.Equal("TxtBody: Body - 2 / 5", Host.Texts()[2]);
		NoErrors();
	}

	[Fact]
	public void Body4GivesRiderAndPassengerTheSwingingArmAndShadow()
	{
		Open("MenuPaintDriver", ("Heads", 2), ("ChosenBody", 4), ("ChosenPassengerBody", 4));
		// Renderer 3 of group 0 is the arm that body 4 gives a hinge joint and rigidbody.
		SpriteRenderer[] arms = { Rider.listGroupsOfBodyRends[0][3], Passenger.listGroupsOfBodyRends[0][3] };
		foreach (var arm in arms)
		{
			Assert.NotNull(arm.GetComponent<HingeJoint>());
			Assert.NotNull(arm.GetComponent<Rigidbody>());
		}
		Assert.NotNull(Rider.ShadowBikerGirl);
		Assert.NotNull(Passenger.ShadowPassengerGirl);
		Assert.Equal("Bodies/Body4/Extras/ShadowGirl", Rider.ShadowBikerGirl.GetComponent<SpriteRenderer>().sprite.name);
		Press("BtnBody"); Press("BtnBody");
		// Unity objects test false once destroyed, so this passes when the shadow has been
		// removed.
		Assert.False(Rider.ShadowBikerGirl);
		// The arm's renderer is reused by the other bodies, where it must not swing.
		Press("BtnPassenger"); Press("BtnBody");
		// Either no rigidbody or a kinematic one counts as not swinging.
		Assert.True(arms.All(a => !a.GetComponent<Rigidbody>() || a.GetComponent<Rigidbody>().isKinematic));
		// With the earlier press these make five, one full turn of the five bodies, which brings
		// the passenger back to body 4.
		Press("BtnBody"); Press("BtnBody"); Press("BtnBody"); Press("BtnBody");
		Assert.False(arms[1].GetComponent<Rigidbody>().isKinematic);
		NoErrors();
	}
}

// The boot scene and the track-select screens.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
	/// <summary>
	/// Host's static constructor runs this once, since it invokes every non-public static method
	/// whose name starts with "Add" and ends with "Scenes". Each entry stores a builder, and
	/// Engine.SceneBuilder returns that builder when a scene of that name loads.
	/// </summary>
	static void AddMenuScenes()
	{
		// Boot loads this scene first, and it holds nothing but its script's object.
		scenes[BootScene] = () => Add<EmptySceneScript>("EmptySceneScript");
		scenes["SplashScreen"] = () => Add<MenuSplashScreen>("MenuSplashScreen");

		// The builder fills the script's Inspector fields by hand. Each text, button, dialog and
		// toggle is also its own named object, so Find, Texts and Screen can report it by name.
		scenes["MenuSelectTrack"] = () =>
		{
			MenuSingletons();
			Transform canvas = Obj("Canvas").transform;
			MenuSelectTrack m = Add<MenuSelectTrack>("MenuSelectTrack");
			m.TxtBestTimeTrack1 = Txt("TxtBestTimeTrack1", canvas);
			m.TxtBestTimeTrack2 = Txt("TxtBestTimeTrack2", canvas);
			m.TxtBestTimeTrack3 = Txt("TxtBestTimeTrack3", canvas);
			m.TxtBestTimeTrack4 = Txt("TxtBestTimeTrack4", canvas);
			m.TxtBestTimeTrack5 = Txt("TxtBestTimeTrack5", canvas);
			m.TxtBestTimeTrack6 = Txt("TxtBestTimeTrack6", canvas);
			m.TxtBestTimeTrack7 = Txt("TxtBestTimeTrack7", canvas);
			m.TxtBestTimeTrackTest = Txt("TxtBestTimeTrackTest", canvas);
			// Press finds the control for a handler from these field names. BtnPrevPressed
			// resolves to BtnPrev, so a press on a greyed-out or hidden arrow is refused.
			m.BtnPrev = Btn("BtnPrev", canvas);
			m.BtnNext = Btn("BtnNext", canvas);
			m.dlgCredits = Add<Image>("DlgCredits", canvas);
			m.dlgMusic = Add<Image>("DlgMusic", canvas);
			m.dlgOptions = Add<Image>("DlgOptions", canvas);
			// The toggles are children of their dialog, so while the dialog is inactive they are
			// not shown, and Set refuses them.
			m.toggleMusic1 = Add<Toggle>("ToggleMusic1", m.dlgMusic.transform);
			m.toggleMusic2 = Add<Toggle>("ToggleMusic2", m.dlgMusic.transform);
			m.toggleMusic3 = Add<Toggle>("ToggleMusic3", m.dlgMusic.transform);
			m.toggleSpeedometer = Add<Toggle>("ToggleSpeedometer", m.dlgOptions.transform);
			m.toggleSfx = Add<Toggle>("ToggleSfx", m.dlgOptions.transform);
			m.toggleKmh = Add<Toggle>("ToggleKmh", m.dlgOptions.transform);
			m.toggleMph = Add<Toggle>("ToggleMph", m.dlgOptions.transform);
			m.btnMusicOnOff = Btn("BtnMusicOnOff", canvas);
			m.imgMusicBtnOn = Art("Menu/MusicOn");
			m.imgMusicBtnOff = Art("Menu/MusicOff");
			m.btnMusicOnOff.image.sprite = m.imgMusicBtnOn;
			// Built inactive, so the cookie dialog stays hidden until a script activates it.
			m.DialogCookie = Add<Image>("DialogCookie", canvas, false).gameObject;
			Add<InfoMenuSelectTrackScript>("InfoMenuSelectTrack", canvas);
		};

		// A test screen with one button per track.
		scenes["t"] = () =>
		{
			MenuSingletons();
			Add<t>("t");
		};

		// The engine-sound player screen: a back button and a spinning wheel.
		scenes["PlayEngineSound"] = () =>
		{
			MenuSingletons();
			Add<UIManagerPlayEngineSound>("UIManager");
			Add<RotatingScript>("Wheel");
		};

		// The second track page has the same BtnPrev and BtnNext pair, so the same press commands
		// move between pages.
		scenes["MenuSelectTrack2"] = () =>
		{
			MenuSingletons();
			Transform canvas = Obj("Canvas").transform;
			MenuSelectTrack2 m = Add<MenuSelectTrack2>("MenuSelectTrack2");
			m.TxtBestTimeTrack8 = Txt("TxtBestTimeTrack8", canvas);
			m.TxtBestTimeTrack9 = Txt("TxtBestTimeTrack9", canvas);
			m.TxtBestTimeTrack10 = Txt("TxtBestTimeTrack10", canvas);
			m.BtnPrev = Btn("BtnPrev", canvas);
			m.BtnNext = Btn("BtnNext", canvas);
		};
	}
}

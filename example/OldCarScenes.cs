// The screens of the older car game: the pre-select menu, buy a car and upgrades, each with the
// kept menu music player (JukeboxScript), and its two race control scripts, each on its own. The
// scenes they load ("SelectLevel", "Options", "Main", "SingleRace", "Career") have no script in
// src/ and stay unbuilt.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
	/// <summary>
	/// A style with only its name set; every other member keeps its default.
	/// </summary>
	static GUIStyle Style(string name) { return new GUIStyle { name = name }; }
	/// <summary>
	/// Each sound sits on its own top-level object, with a placeholder clip loaded from "Sounds/"
	/// plus the name.
	/// </summary>
	static AudioSource Sound(string name) { AudioSource a = Add<AudioSource>(name); a.clip = Clip("Sounds/" + name); return a; }
	/// <summary>
	/// The list follows the order of the names given, so for example index 0 of the lock list is
	/// "Unlocked" and index 1 is "Locked".
	/// </summary>
	static List<Texture2D> Texs(string path, params string[] names) { return names.Select(n => Tex(path + n)).ToList(); }
	/// <summary>
	/// Numbered textures from 0 to n - 1: Texs("Digits/", 10) gives Digits/0 to Digits/9, so list
	/// index i holds digit i.
	/// </summary>
	static List<Texture2D> Texs(string path, int n) { return Enumerable.Range(0, n).Select(i => Tex(path + i)).ToList(); }
	/// <summary>
	/// A full-screen background centred in the viewport. Gt turns the 800 by 480 size into the
	/// pixel inset (-400, -240, 800, 480).
	/// </summary>
	static GUITexture Background() { return Gt("Background", 0.5f, 0.5f, 800, 480); }

	/// <summary>
	/// Each older screen builds a fresh music player whose source carries the MenuMusic clip.
	/// </summary>
	static void OldJukebox()
	{
		JukeboxScript j = Add<JukeboxScript>("JukeboxScript");
		j.AudioSourceMenuBackgroundMusic = j.gameObject.AddComponent<AudioSource>();
		j.AudioSourceMenuBackgroundMusic.clip = Clip("Music/MenuMusic");
	}

	/// <summary>
	/// Four cars, Car0 to Car3, each without a parent and built inactive, so none shows until a
	/// script activates it. With rigid set, each car gets a Rigidbody with gravity off, so it does
	/// not fall.
	/// </summary>
	static GameObject[] OldCars(bool rigid)
	{
		return Enumerable.Range(0, 4).Select(i =>
		{
			// The cast picks the Transform overload of Obj, because a bare null would match the
			// GameObject overload too.
			GameObject car = Obj("Car" + i, (Transform)null, false);
			if (rigid) car.AddComponent<Rigidbody>().useGravity = false;
			return car;
		}).ToArray();
	}

	static void AddOldCarScenes()
	{
		scenes["PreSelectLevel"] = () =>
		{
			OldJukebox();
			PreSelectLevelScript p = Add<PreSelectLevelScript>("PreSelectLevelScript");
			p.TextureBackgroundImage = Tex("PreSelectLevel/Background");
			p.TextureCarImage = Tex("PreSelectLevel/Car");
			p.TextureGameNameImage = Tex("PreSelectLevel/GameName");
			p.TextureAdHeaderImage = Tex("PreSelectLevel/AdHeader");
			p.TextureLoadingScreen = Tex("LoadingScreen");
			p.StyleButtonLevels = Style("Levels");
			p.StyleButtonOptions = Style("Options");
			p.StyleButtonBack = Style("Back");
			p.StyleButtonEmpty = Style("Ad");
			p.ClickSoundAudioSource = Sound("ClickSound");
			// ToList<Texture> turns the Texture2D list into a list of the base type Texture.
			p.ListOfMyAdImages = Texs("PreSelectLevel/Ad", 3).ToList<Texture>();
		};

		scenes["SelectCar"] = () =>
		{
			OldJukebox();
			SelectCarScript s = Add<SelectCarScript>("SelectCarScript");
			s.GUITextureBackgroundImage = Background();
			s.TextureSelectCarImage = Tex("SelectCar/Header");
			s.TextureMoney = Tex("Money");
			s.TextureLoadingScreen = Tex("LoadingScreen");
			s.StyleButtonLeftArrow = Style("Left");
			s.StyleButtonRightArrow = Style("Right");
			s.StyleButtonBack = Style("Back");
			s.StyleButtonBuy = Style("Buy");
			s.StyleButtonNext = Style("Next");
			s.ClickSoundAudioSource = Sound("ClickSound");
			s.BuySoundAudioSource = Sound("BuySound");
			s.ArrayOfCars = OldCars(true);
			s.ListOfCarPriceTextures = Texs("SelectCar/Price", 4);
			s.ListOfLockTextures = Texs("SelectCar/", "Unlocked", "Locked");
			s.ListOfNumberTextures = Texs("Digits/", 10);
			// The info textures keep this order, from Empty through Bought.
			s.ListOfInfoTextures = Texs("SelectCar/Info", "Empty", "NotEnoughMoney", "CarLocked", "AlreadyOwned", "Bought");
		};

		scenes["Upgrades"] = () =>
		{
			OldJukebox();
			UpgradesScript u = Add<UpgradesScript>("UpgradesScript");
			u.GUITextureBackgroundImage = Background();
			u.TextureHeaderUpgradesImage = Tex("Upgrades/Header");
			u.TextureMoney = Tex("Money");
			u.TextureLoadingScreen = Tex("LoadingScreen");
			u.StyleButtonBack = Style("Back");
			u.StyleButtonBuy = Style("Buy");
			u.StyleButtonUpgradeCar = Style("UpgradeCar");
			u.ClickSoundAudioSource = Sound("ClickSound");
			u.BuySoundAudioSource = Sound("BuySound");
			u.ArrayOfCars = OldCars(false);
			u.ListOfNumberTextures = Texs("Digits/", 10);
			// Each upgrade stat has five textures, at indices 0 to 4.
			u.ListOfHighSpeedTextures = Texs("Upgrades/HighSpeed", 5);
			u.ListOfAccelerationTextures = Texs("Upgrades/Acceleration", 5);
			u.ListOfHandlingTextures = Texs("Upgrades/Handling", 5);
			u.ListOfBoostDurationTextures = Texs("Upgrades/BoostDuration", 5);
			u.ListOfInfoTextures = Texs("Upgrades/Info", "Empty", "MaxUpgradeReached", "NotEnoughMoney");
		};

		// The race controls look up "LapTimeManager" by name only; the race itself is not needed.
		scenes["TouchInput"] = () =>
		{
			// An empty object is enough; it only has to exist under this name.
			Obj("LapTimeManager");
			// Viewport position (0.1, 0.15) and a 100 by 100 pixel button; the touch and click
			// commands aim at the centre of its screen rect.
			Gt("ButtonBrake", 0.1f, 0.15f, 100, 100);
			Gt("ButtonArrowLeft", 0.3f, 0.15f, 100, 100);
			Gt("ButtonTryAgain", 0.5f, 0.5f, 150, 80);
			Add<TouchInputScript>("TouchInputScript");
		};

		// This scene uses UI Buttons on a canvas rather than GUITextures, so press drives it.
		// Touch and click would throw "no GUITexture", because Centre needs a GUIElement.
		scenes["TouchManager"] = () =>
		{
			MenuSingletons();
			Obj("LapTimeManager");
			Transform canvas = Obj("Canvas").transform;
			TouchManagerScript t = Add<TouchManagerScript>("TouchManager");
			t.BtnBrake = Btn("BtnBrake", canvas);
			t.BtnWheelie = Btn("BtnWheelie", canvas);
			t.GOBtnTryAgain = Btn("BtnTryAgain", canvas).gameObject;
			// Built inactive, so Texts leaves out "Paused" until the script activates GOTxtPaused.
			Text paused = Add<Text>("TxtPaused", canvas, false);
			paused.text = "Paused";
			t.GOTxtPaused = paused.gameObject;
		};
	}
}

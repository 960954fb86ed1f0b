// The paint screens: paint the bike (MenuPaintBike) and paint the rider (MenuPaintDriver).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
	/// <summary>
	/// This overload adds a fixed size and a 14-point font. It differs from the one-argument Style
	/// only by its parameter count.
	/// </summary>
	static GUIStyle Style(string name, float w, float h) { return new GUIStyle { name = name, fixedWidth = w, fixedHeight = h, fontSize = 14 }; }

	// The colour scripts and the camera every paint screen holds; the bike comes from CarsScript.
	static Camera PaintCommon(out CarsScript cars)
	{
		MenuSingletons();
		cars = Add<CarsScript>("CarsScript");
		// MenuBikes asks Engine.Template for "MenuBikes/Car1" to "MenuBikes/Car37", which the
		// prefab builders from AddBikeScenes build.
		cars.listCars = MenuBikes();
		Camera cam = Add<Camera>("Main Camera");
		cam.tag = "MainCamera";
		return cam;
	}

	static void AddPaintScenes()
	{
		scenes["MenuPaintBike"] = () =>
		{
			CarsScript cars;
			Camera cam = PaintCommon(out cars);
			MenuPaintBike m = Add<MenuPaintBike>("MenuPaintBike");
			m.cam = cam;
			m.carsScript = cars;
			// Each colour script gets its own object, and the paint script holds a reference to
			// each.
			m.bikeColorScript = Add<BikeColorScript>("BikeColorScript");
			m.bikerColorMenuScript = Add<BikerColorMenuScript>("BikerColorMenuScript");
			m.passengerColorMenuScript = Add<PassengerColorMenuScript>("PassengerColorMenuScript");
			// Gt places each button in viewport units and loads its texture as "GUI/" plus the
			// button's name, here GUI/BtnChassis.
			m.gtBtnChassis = Gt("BtnChassis", 0.1f, 0.8f);
			m.gtBtnWheels = Gt("BtnWheels", 0.2f, 0.8f);
			m.gtBtnPipes = Gt("BtnPipes", 0.3f, 0.8f);
			m.gtBtnFlip = Gt("BtnFlip", 0.4f, 0.8f);
			m.gtBtnBack = Gt("BtnBack", 0.05f, 0.1f);
			m.gtBtnNext = Gt("BtnNext", 0.95f, 0.1f);
			m.gtBtnInfo = Gt("BtnInfo", 0.95f, 0.9f);
			m.gtBtnOriginal = Gt("BtnOriginal", 0.6f, 0.1f);
			m.gtBtnEx1 = Gt("BtnEx1", 0.7f, 0.1f);
			m.gtRimOrPipePrev = Gt("BtnRimOrPipePrev", 0.1f, 0.6f);
			m.gtRimOrPipeNext = Gt("BtnRimOrPipeNext", 0.3f, 0.6f);
			m.listPartNumberBtnGts = new List<GUITexture>();
			// i from 0 to 3 gives BtnPartNumber1 to BtnPartNumber4 at x 0.1, 0.2, 0.3 and 0.4, all
			// at y 0.4 and 50 pixels square.
			for (int i = 0; i < 4; i++) m.listPartNumberBtnGts.Add(Gt("BtnPartNumber" + (i + 1), 0.1f + 0.1f * i, 0.4f, 50, 50));
			// The list is copied from the four part-number buttons, and the collection initializer
			// then appends the 11 others, 15 in all.
			m.listAllGts = new List<GUITexture>(m.listPartNumberBtnGts) { m.gtBtnChassis, m.gtBtnWheels, m.gtBtnPipes, m.gtBtnFlip, m.gtBtnBack, m.gtBtnNext, m.gtBtnInfo, m.gtBtnOriginal, m.gtBtnEx1, m.gtRimOrPipePrev, m.gtRimOrPipeNext };
			// Each tab has a normal and a darkened texture.
			m.txtChassisNormal = Tex("GUI/ChassisNormal"); m.txtChassisDarkened = Tex("GUI/ChassisDarkened");
			m.txtWheelsNormal = Tex("GUI/WheelsNormal"); m.txtWheelsDarkened = Tex("GUI/WheelsDarkened");
			m.txtPipesNormal = Tex("GUI/PipesNormal"); m.txtPipesDarkened = Tex("GUI/PipesDarkened");
			m.GUIStyleSlider = Style("Slider", 300, 30);
			m.GUIStyleHandle = Style("Handle", 30, 30);
			m.GUIStyleInfo = Style("Info", 330, 300);
			m.GUIStyleInfoBtn = Style("InfoBtn", 70, 70);
			m.txtInfoWindow = Tex("GUI/InfoWindow");
			m.txtBtnInfo = Tex("GUI/BtnInfoClose");
			m.txtLoadingWindow = Tex("GUI/LoadingWindow");
			// The canvas is built here only to hold the rim-or-pipe text.
			m.txtRimOrPipe = Txt("TxtRimOrPipe", Obj("Canvas").transform);
		};

		// Built like the bike screen, but with rider and passenger buttons on a canvas in place of
		// the chassis, wheel and pipe tabs.
		scenes["MenuPaintDriver"] = () =>
		{
			CarsScript cars;
			Camera cam = PaintCommon(out cars);
			MenuPaintDriver m = Add<MenuPaintDriver>("MenuPaintDriver");
			m.cam = cam;
			m.carsScript = cars;
			m.bikeColorScript = Add<BikeColorScript>("BikeColorScript");
			m.bikerColorMenuScript = Add<BikerColorMenuScript>("BikerColorMenuScript");
			m.passengerColorMenuScript = Add<PassengerColorMenuScript>("PassengerColorMenuScript");
			m.gtBtnBack = Gt("BtnBack", 0.05f, 0.1f);
			m.gtBtnNext = Gt("BtnNext", 0.95f, 0.1f);
			m.gtBtnInfo = Gt("BtnInfo", 0.95f, 0.9f);
			m.gtBtnOriginal = Gt("BtnOriginal", 0.6f, 0.1f);
			m.gtBtnEx1 = Gt("BtnEx1", 0.7f, 0.1f);
			m.listPartNumberBtnGts = new List<GUITexture>();
			// Eight part-number buttons, at x 0.1 to 0.8 (0.1 + 0.1 × 7) and y 0.4.
			for (int i = 0; i < 8; i++) m.listPartNumberBtnGts.Add(Gt("BtnPartNumber" + (i + 1), 0.1f + 0.1f * i, 0.4f, 50, 50));
			// All eight start inactive, so none is shown until the script turns it on.
			foreach (GUITexture g in m.listPartNumberBtnGts) g.gameObject.SetActive(false);
			// The eight part-number buttons plus the five shared ones give 13.
			m.listAllGts = new List<GUITexture>(m.listPartNumberBtnGts) { m.gtBtnBack, m.gtBtnNext, m.gtBtnInfo, m.gtBtnOriginal, m.gtBtnEx1 };
			m.GUIStyleSlider = Style("Slider", 300, 30);
			m.GUIStyleHandle = Style("Handle", 30, 30);
			m.GUIStyleInfo = Style("Info", 330, 300);
			m.GUIStyleInfoBtn = Style("InfoBtn", 70, 70);
			m.txtInfoWindow = Tex("GUI/InfoWindow");
			m.txtBtnInfo = Tex("GUI/BtnInfoClose");
			m.txtLoadingWindow = Tex("GUI/LoadingWindow");
			Transform canvas = Obj("Canvas").transform;
			// The list starts empty here.
			m.listBtns = new List<Button>();
			m.btnDriver = Btn("BtnDriver", canvas);
			// Press matches handler names to fields without regard to case, so BtnPassenger
			// resolves to btnPassenger. A press is then refused while this button is hidden or not
			// interactable.
			m.btnPassenger = Btn("BtnPassenger", canvas);
			m.btnPassengerText = Txt("TxtPassenger", m.btnPassenger.transform);
			m.btnPassengerText.text = "Passenger";
			// The passenger label gets an Outline effect on its text object.
			m.btnPassengerText.gameObject.AddComponent<Outline>();
			m.btnHead = Btn("BtnHead", canvas);
			m.btnHeadText = Txt("TxtHead", m.btnHead.transform);
			m.btnBody = Btn("BtnBody", canvas);
			m.btnBodyText = Txt("TxtBody", m.btnBody.transform);
			Add<InfoMenuPaintDriverScript>("InfoMenuPaintDriver", canvas);
		};
	}
}

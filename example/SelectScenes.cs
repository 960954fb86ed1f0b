// The bike-select, engine-sound and build-bike screens.
using System.Collections.Generic;
using UnityEngine;

public static partial class Host
{
	static void AddSelectScenes()
	{
		scenes["MenuEngineSound"] = () =>
		{
			MenuSingletons();
			Transform canvas = Obj("Canvas").transform;
			MenuEngineSound m = Add<MenuEngineSound>("MenuEngineSound");
			m.txtEngineSoundNumber = Txt("TxtEngineSoundNumber", canvas);
			m.txtEngineSound = Txt("TxtEngineSound", canvas);
			m.gtBtnBack = Gt("GtBtnBack", 0.1f, 0.1f);
			m.gtBtnNext = Gt("GtBtnNext", 0.9f, 0.1f);
			m.gtBtnUp = Gt("GtBtnUp", 0.85f, 0.6f);
			m.gtBtnDown = Gt("GtBtnDown", 0.85f, 0.4f);
			m.listAllGts = new List<GUITexture> { m.gtBtnBack, m.gtBtnNext, m.gtBtnUp, m.gtBtnDown };
			m.txtLoadingWindow = Tex("GUI/LoadingWindow");
			m.gaugeNeedleTexture = Tex("GUI/GaugeNeedle");
			// These styles are set inline, so fontSize keeps its default rather than the 14 of the
			// Style overload.
			m.GUIStyleSlider = new GUIStyle { name = "RevSlider", fixedWidth = 470, fixedHeight = 40 };
			m.GUIStyleHandle = new GUIStyle { name = "RevHandle", fixedWidth = 40, fixedHeight = 40 };
			EnginePreviewerMenuJS p = Add<EnginePreviewerMenuJS>("EnginePreviewer");
			// The previewer and the menu point at each other, so each can reach the other.
			p.engine = p.gameObject.AddComponent<EnginePreviewer>();
			p.menuEngineSound = m;
			m.enginePreviewerMenuJS = p;
		};
		scenes["MenuSelectBike"] = () =>
		{
			MenuSingletons();
			MenuSelectBike m = Add<MenuSelectBike>("MenuSelectBike");
			// Fills all five fields of the screen at once.
			SelectCommon(out m.carsScript, out m.activeCar, out m.bikeColorScript, out m.bikerColorMenuScript, out m.passengerColorMenuScript);
			m.gtBtnBack = Gt("GtBtnBack", 0.05f, 0.1f);
			m.gtBtnNext = Gt("GtBtnNext", 0.95f, 0.1f);
			m.gtBtnPrevBike = Gt("GtBtnPrevBike", 0.1f, 0.5f);
			m.gtBtnNextBike = Gt("GtBtnNextBike", 0.9f, 0.5f);
			m.gtBtnQuit = Gt("GtBtnQuit", 0.95f, 0.9f);
			m.gtBtnHeads = Gt("GtBtnHeads", 0.3f, 0.1f);
			m.gtBtnPaintBike = Gt("GtBtnPaintBike", 0.45f, 0.1f);
			m.gtBtnPaintDriver = Gt("GtBtnPaintDriver", 0.6f, 0.1f);
			m.gtBtnEngine = Gt("GtBtnEngine", 0.75f, 0.1f);
			m.listAllGts = new List<GUITexture> { m.gtBtnBack, m.gtBtnNext, m.gtBtnPrevBike, m.gtBtnNextBike, m.gtBtnQuit, m.gtBtnHeads, m.gtBtnPaintBike, m.gtBtnPaintDriver, m.gtBtnEngine };
			m.txtBikeInd = Txt("TxtBikeInd", Obj("Canvas").transform);
			m.textureOneHead = Tex("GUI/OneHead");
			m.textureTwoHead = Tex("GUI/TwoHeads");
			// Two-digit index and total of the shown bike, ten glyphs per place. Bike 12 of 37
			// lights IndexTens1, IndexOnes2, TotalTens3 and TotalOnes7.
			m.listOfIndexTens = Digits("IndexTens", 0.4f); m.listOfIndexOnes = Digits("IndexOnes", 0.45f);
			m.listOfTotalTens = Digits("TotalTens", 0.55f); m.listOfTotalOnes = Digits("TotalOnes", 0.6f);
		};

		scenes["MenuSelectBike2"] = () =>
		{
			MenuSingletons();
			MenuSelectBike2 m = Add<MenuSelectBike2>("MenuSelectBike2");
			m.listAllCarGOs = MenuBikes();
			// Starts empty.
			m.listInstantiatedCars = new List<GameObject>();
			m.gtBtnBack = Gt("GtBtnBack", 0.05f, 0.1f);
			m.gtBtnNext = Gt("GtBtnNext", 0.95f, 0.1f);
			m.gtBtnPrevBike = Gt("GtBtnPrevBike", 0.1f, 0.5f);
			m.gtBtnNextBike = Gt("GtBtnNextBike", 0.9f, 0.5f);
			m.gtBtnQuit = Gt("GtBtnQuit", 0.95f, 0.9f);
			m.listAllGts = new List<GUITexture> { m.gtBtnBack, m.gtBtnNext, m.gtBtnPrevBike, m.gtBtnNextBike, m.gtBtnQuit };
			m.txtBikeInd = Txt("TxtBikeInd", Obj("Canvas").transform);
		};
		scenes["MenuBuildBike"] = () =>
		{
			MenuSingletons();
			MenuBuildBike m = Add<MenuBuildBike>("MenuBuildBike");
			CustomBike();
			m.gtBtnBack = Gt("GtBtnBack", 0.05f, 0.1f);
			m.gtBtnNext = Gt("GtBtnNext", 0.95f, 0.1f);
			m.gtBtnPrevBike = Gt("GtBtnPrevBike", 0.1f, 0.5f);
			m.gtBtnNextBike = Gt("GtBtnNextBike", 0.9f, 0.5f);
			m.gtBtnQuit = Gt("GtBtnQuit", 0.95f, 0.9f);
			m.gtBtnHeads = Gt("GtBtnHeads", 0.3f, 0.1f);
			m.gtBtnPaintBike = Gt("GtBtnPaintBike", 0.45f, 0.1f);
			m.gtBtnPaintDriver = Gt("GtBtnPaintDriver", 0.6f, 0.1f);
			m.listAllGts = new List<GUITexture> { m.gtBtnBack, m.gtBtnNext, m.gtBtnPrevBike, m.gtBtnNextBike, m.gtBtnQuit, m.gtBtnHeads, m.gtBtnPaintBike, m.gtBtnPaintDriver };
		};
	}

	// The bike MenuBuildBike builds on, found by child position: child 29 the front wheel
	// collider, child 37 the wheels with the front wheel's three sprites under its child 1.
	static void CustomBike()
	{
		GameObject bike = Obj("CustomBike");
		// Children 0 to 36 in creation order, with index 29 as the wheel collider. Wheels then
		// becomes child 37, so adding or removing a part shifts every index that follows.
		for (int i = 0; i < 37; i++)
			if (i == 29) Add<WheelCollider>("WheelColliderFront", bike.transform);
			else Obj("Part" + i, bike);
		Transform wheels = Obj("Wheels", bike).transform;
		Obj("WheelRear", wheels);
		// WheelRear must stay created first so that WheelFront remains child 1 of Wheels.
		Transform front = Obj("WheelFront", wheels).transform;
		// The three front sprites all start with the same WheelFront1 art.
		foreach (string w in new[] { "A", "B", "C" }) Add<SpriteRenderer>("WheelFront" + w, front).sprite = Art("Custom/Wheels/WheelFront1");
	}
	// The bike list, the spot the shown bike goes under and the three colour scripts.
	static void SelectCommon(out CarsScript cars, out GameObject activeCar, out BikeColorScript bike, out BikerColorMenuScript biker, out PassengerColorMenuScript passenger)
	{
		cars = Add<CarsScript>("CarsScript");
		cars.listCars = MenuBikes();
		// An empty object under which the shown bike is placed.
		activeCar = Obj("ActiveCar");
		bike = Add<BikeColorScript>("BikeColorScript");
		biker = Add<BikerColorMenuScript>("BikerColorMenuScript");
		passenger = Add<PassengerColorMenuScript>("PassengerColorMenuScript");
	}

	// The ten digit GUITextures (0 to 9) of one place of a bike number; the scene shows only 0.
	static List<GUITexture> Digits(string name, float x)
	{
		var list = new List<GUITexture>();
		for (int d = 0; d < 10; d++) list.Add(Gt(name + d, x, 0.9f, 20, 30));
		// Only digit 0 starts enabled, so a fresh scene shows "0" in each place.
		for (int d = 1; d < 10; d++) list[d].enabled = false;
		return list;
	}
}

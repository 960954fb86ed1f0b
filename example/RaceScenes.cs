// The race: the track scenes "0" to "10" and the bike prefabs "Bikes/Car1".."Bikes/Car37" that
// LapTimeManagerScript instantiates (the bike layout of Bikes.cs plus what the ride needs).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Host
{
	/// <summary>
	/// Scenes "0" to "10".
	/// </summary>
	public const int TrackCount = 11;
	/// <summary>
	/// The ground box is 20 high and centred at GroundTop - 10, so its top face lies at GroundTop
	/// (centre 0, half height 10, top 10).
	/// </summary>
	public const float GroundTop = 10f;

	static void AddRaceScenes()
	{
		// The loop variable is copied into track so that each builder gets its own number. A
		// builder captured from the loop variable directly would see the value left at the loop's
		// end.
		for (int t = 0; t < TrackCount; t++) { int track = t; scenes[t.ToString()] = () => Track(track); }
		// Prefab names are 1-based: carIndex 0 is "Bikes/Car1".
		for (int i = 0; i < BikeCount; i++) { int carIndex = i; prefabs["Bikes/Car" + (i + 1)] = () => RaceBike(carIndex); }
		prefabs["WheelSmokeRear1Prefab"] = () => Smoke("WheelSmokeRear1Prefab");
		prefabs["WheelSmokeRear2Prefab"] = () => Smoke("WheelSmokeRear2Prefab");
	}

	static GameObject Smoke(string name)
	{
		GameObject go = Obj(name);
		// Smoke starts with emission off.
		go.AddComponent<ParticleEmitter>().emit = false;
		go.AddComponent<ParticleAnimator>();
		go.AddComponent<Renderer>();
		return go;
	}

	/// <summary>
	/// Adds a T on a new object at local (x, y, 0). A layer name that does not exist gives -1 from
	/// NameToLayer.
	/// </summary>
	static T Box<T>(string name, Transform parent, float x, float y, string layer = null) where T : Component
	{
		T c = Add<T>(name, parent);
		c.transform.localPosition = new Vector3(x, y, 0);
		if (layer != null) c.gameObject.layer = LayerMask.NameToLayer(layer);
		return c;
	}

	static void Track(int track)
	{
		MenuSingletons();
		Add<LapTimeManagerScript>("LapTimeManager");
		TouchManager();
		Camera cam = Add<Camera>("Main Camera");
		cam.tag = "MainCamera";
		cam.gameObject.AddComponent<CameraScript>();
		Obj("Listener", cam.transform);
		Transform cries = Obj("Sounds", cam.transform).transform;
		foreach (string s in new[] { "Sound0", "Sound1", "Sound2", "Sound3", "arghFemale", "arghMale" })
			Add<AudioSource>(s, cries).clip = Clip("Sounds/" + s);
		EnginePreviewerJS sound = Add<EnginePreviewerJS>("Engine Previewer js");
		sound.engine = sound.gameObject.AddComponent<EnginePreviewer>();
		Add<BikeColorScript>("BikeColorScript");
		Add<BikerColorTrackScript>("BikerColorTrackScript");
		Add<PassengerColorTrackScript>("PassengerColorTrackScript");
		// Two panels 20 apart; with the spacing negative, BackgroundScript's swap rule leapfrogs
		// them so they stay around the rider.
		BackgroundScript back = Add<BackgroundScript>("Background");
		back.dist = -20;
		back.b1 = Add<SpriteRenderer>("Panel1", back.transform).gameObject;
		back.b2 = Add<SpriteRenderer>("Panel2", back.transform).gameObject;
		back.b2.transform.position = new Vector3(20, 0, 0);
		Obj("helper1", back.transform); Obj("helper2", back.transform);
		// One long ground from behind track 7's start to past the farthest finish; every other
		// track rides on dirt.
		BoxCollider ground = Box<BoxCollider>("Ground", null, 3800, GroundTop - 10, track % 2 == 1 ? "groundDirt1" : "ground");
		// The box is centred at x 3800 and 8400 wide, so it spans x -400 to 8000. Odd-numbered
		// tracks get the groundDirt1 layer.
		ground.size = new Vector3(8400, 20, 10);
		// Both lines are triggers one unit above the ground top: the start at x 0 and the finish
		// at x 3500.
		Box<BoxCollider>("StartLine", null, 0, GroundTop + 1).isTrigger = true;
		Find("StartLine").AddComponent<StartLineScript>();
		Box<BoxCollider>("FinishLine", null, 3500, GroundTop + 1).isTrigger = true;
		Find("FinishLine").AddComponent<FinishLineScript>();
		// A jumper on the ground a little ahead of the start, behind the riding line: JumperScript
		// launches it once the bike passes it.
		Rigidbody jumper = Box<Rigidbody>("Jumper", null, 8, GroundTop + 0.5f);
		// The jumper ends up at (8, GroundTop + 0.5, 4), clear of the z 0 plane that the bike is
		// held to.
		jumper.transform.localPosition += Vector3.forward * 4;
		jumper.gameObject.AddComponent<BoxCollider>();
		jumper.gameObject.AddComponent<SpriteRenderer>().sprite = Art("Track/Jumper");
		jumper.gameObject.AddComponent<JumperScript>();
	}

	/// <summary>
	/// count glyphs for one time column at y 0.9, each 12 by 20. Index 10 loads the "X" texture.
	/// Only index 0 starts lit.
	/// </summary>
	static List<GUITexture> Digits(string name, int count, float x)
	{
		return Enumerable.Range(0, count).Select(i => { GUITexture g = Gt(name + i, x, 0.9f, 12, 20); g.texture = Tex("Digits/" + (i == 10 ? "X" : i.ToString())); g.enabled = i == 0; return g; }).ToList();
	}

	static void TouchManager()
	{
		TouchManager2Script tm = Add<TouchManager2Script>("TouchManager2");
		Transform p = tm.transform;
		tm.gtBtnThrottle = Gt("BtnThrottle", 0.9f, 0.1f, 60, 60, p);
		// It is inactive, but it is still listed in listAllGts because GetComponentsInChildren is
		// called with true.
		tm.gtBtnThrottle.gameObject.SetActive(false);
		tm.gtBtnBrake = Gt("BtnBrake", 0.1f, 0.1f, 60, 60, p);
		tm.gtBtnWheelie = Gt("BtnWheelie", 0.75f, 0.1f, 60, 60, p);
		tm.gtBtnJump = Gt("BtnJump", 0.6f, 0.1f, 60, 60, p);
		tm.gtBtnTrick1 = Gt("BtnTrick1", 0.25f, 0.1f, 60, 60, p);
		tm.gtBtnTrick2 = Gt("BtnTrick2", 0.4f, 0.1f, 60, 60, p);
		tm.gtBtnBack = Gt("BtnBack", 0.05f, 0.95f, 40, 40, p);
		tm.gtBtnSfx = Gt("BtnSfx", 0.15f, 0.95f, 40, 40, p);
		tm.gtBtnMusic = Gt("BtnMusic", 0.25f, 0.95f, 40, 40, p);
		tm.gtBtnPause = Gt("BtnPause", 0.35f, 0.95f, 40, 40, p);
		tm.gtBtnRate = Gt("BtnRate", 0.45f, 0.95f, 40, 40, p);
		tm.gtBtnModeNormal = Gt("BtnModeNormal", 0.7f, 0.95f, 40, 40, p);
		tm.gtBtnModeFree = Gt("BtnModeFree", 0.8f, 0.95f, 40, 40, p);
		tm.gtBtnModeNormal.gameObject.SetActive(false);
		tm.gtBtnModeFree.gameObject.SetActive(false);
		tm.gtBtnTryAgain = Gt("BtnTryAgain", 0.5f, 0.5f, 80, 40, p);
		// Here the component is disabled rather than the object. RaceState's shown list uses
		// isActiveAndEnabled, so either way hides a button.
		tm.gtBtnTryAgain.enabled = false;
		tm.gtPaused = Gt("Paused", 0.5f, 0.7f, 120, 40, p);
		tm.gtPaused.enabled = false;
		tm.gtNewRecord = Gt("NewRecord", 0.5f, 0.6f, 120, 40, p);
		tm.gtNewRecord.gameObject.SetActive(false);
		tm.gtGaugeSpeed = Gt("GaugeSpeed", 0.5f, 0.85f, 128, 64, p);
		tm.gaugeNeedleTexture = Tex("GUI/GaugeNeedle"); tm.gaugeKmhTexture = Tex("GUI/GaugeKmh"); tm.gaugeMphTexture = Tex("GUI/GaugeMph");
		tm.txtBtnModeNormalActive = Tex("GUI/ModeNormalActive"); tm.txtBtnModeNormalDeactive = Tex("GUI/ModeNormalDeactive");
		tm.txtBtnModeFreeActive = Tex("GUI/ModeFreeActive"); tm.txtBtnModeFreeDeactive = Tex("GUI/ModeFreeDeactive");
		// Collected only after every button above exists. Anything parented under p later would be
		// missing from it.
		tm.listAllGts = p.GetComponentsInChildren<GUITexture>(true).ToList();
		tm.listOfBMinutes = Digits("BMinutes", 10, 0.02f); tm.listOfBTensOfSeconds = Digits("BTens", 10, 0.04f);
		tm.listOfBOnesOfSeconds = Digits("BOnes", 10, 0.06f); tm.listOfBOneTenthsOfSeconds = Digits("BTenths", 10, 0.08f);
		// The race-time columns carry an eleventh "X" glyph; the best-time columns stop at 9.
		tm.listOfRMinutes = Digits("RMinutes", 11, 0.12f); tm.listOfRTensOfSeconds = Digits("RTens", 11, 0.14f);
		tm.listOfROnesOfSeconds = Digits("ROnes", 11, 0.16f); tm.listOfROneTenthsOfSeconds = Digits("RTenths", 11, 0.18f);
	}

	// What the digit lists show: the lit glyph of each column ("X" for index 10).
	static string Shown(List<GUITexture> column)
	{
		// Seven is the length of "Digits/", so "Digits/X" shows "X". Several lit glyphs are joined
		// by "/", and none lit gives an empty string. The g check skips destroyed objects.
		return string.Join("/", column.Where(g => g && g.enabled).Select(g => g.texture.name.Substring(7)));
	}
	public static string RaceTime() { TouchManager2Script t = Script<TouchManager2Script>(); return Shown(t.listOfRMinutes) + ":" + Shown(t.listOfRTensOfSeconds) + Shown(t.listOfROnesOfSeconds) + "." + Shown(t.listOfROneTenthsOfSeconds); }
	public static string BestTime() { TouchManager2Script t = Script<TouchManager2Script>(); return Shown(t.listOfBMinutes) + ":" + Shown(t.listOfBTensOfSeconds) + Shown(t.listOfBOnesOfSeconds) + "." + Shown(t.listOfBOneTenthsOfSeconds); }

	// The run at a glance, for the start command.
	public static string RaceState()
	{
		LapTimeManagerScript lt = Script<LapTimeManagerScript>();
		// Covers both a scene with no lap manager and a race whose bike has not been made yet.
		if (lt == null || lt.carScript == null) return "no race in this scene";
		CarScript c = lt.carScript;
		TouchManager2Script t = lt.touchManager2;
		Vector3 pos = c.transform.position;
		string shown = string.Join(" ", t.listAllGts.Where(g => g.isActiveAndEnabled).Select(g => g.name));
		// The pitch is eulerAngles.z because the bike can only rotate about Z.
		return string.Format("{0} x {1:0.0} y {2:0.0} pitch {3:0} speed {4:0.0} | mode {5} started {6} finished {7} crashed {8} | time {9} best {10} | input {11} paused {12} sfx {13} music {14}\nshown: {15}",
			c.name, pos.x, pos.y, c.transform.eulerAngles.z, c.velocityMagnitude, t.wheelieMode == t.wheelieModeFree ? "free" : "normal", lt.raceStartedForPlayer, lt.raceFinishedForPlayer, lt.playerHitRoad,
			RaceTime(), BestTime(), c.inputEnabled, t.paused, t.sfx, t.music, shown);
	}

	// ---- the race bike ----

	static WheelCollider Wheel(string name, Transform bike, float x)
	{
		Transform t = bike.Find(name);
		// An existing child of that name is reused, so calling this again moves the wheel instead
		// of adding a second one.
		WheelCollider w = t != null ? t.GetComponent<WheelCollider>() : Add<WheelCollider>(name, bike);
		w.transform.localPosition = new Vector3(x, -1f, 0);
		// Radius 0.5 with the centre at local y -1.
		w.radius = 0.5f; w.suspensionDistance = 0.2f;
		return w;
	}

	// A rider pose: the head (child 0) and the body (child 1) carry the kinematic bodies, the
	// head joint and the crash triggers; shoes[k] shoe triggers go after the renderers of the
	// shoe part 8 + k, the first of pose 4's and pose 6's with the shoe dust script.
	static void RidePose(GameObject pose, BikerType type, int shoe1 = 0, int shoe2 = 0, string shoeDust = null)
	{
		pose.layer = LayerMask.NameToLayer("Biker");
		for (int i = 0; i < 2; i++)
		{
			GameObject part = pose.transform.GetChild(i).gameObject;
			// The head sits at y 1.2 and the body at y 0.5. The head capsule is 0.5 high and the
			// body capsule 0.9.
			part.transform.localPosition = new Vector3(0, i == 0 ? 1.2f : 0.5f, 0);
			part.AddComponent<Rigidbody>().isKinematic = true;
			CapsuleCollider c = part.AddComponent<CapsuleCollider>();
			c.isTrigger = true; c.radius = 0.25f; c.height = i == 0 ? 0.5f : 0.9f;
			if (i == 0) { part.AddComponent<ConfigurableJoint>(); part.AddComponent<ColliderHeadScript>().bikerType = type; }
			else part.AddComponent<ColliderBodyScript>().bikerType = type;
		}
		int[] shoes = { shoe1, shoe2 };
		for (int s = 0; s < 2; s++)
			for (int k = 0; k < shoes[s]; k++)
			{
				// Only the first trigger (k 0) of one shoe part becomes the dust spot.
				// "ShoeDustSpot" picks part 9 and any other name picks part 8. Pose 6 thus gets
				// ShoeDustSpot6, Shoe1 and Shoe2 under part 8, and Shoe0 and Shoe1 under part 9.
				bool dust = shoeDust != null && k == 0 && s == (shoeDust == "ShoeDustSpot" ? 1 : 0);
				CapsuleCollider c = Box<CapsuleCollider>(dust ? shoeDust : "Shoe" + k, pose.transform.GetChild(8 + s), 0.3f, -1f);
				c.isTrigger = true; c.radius = 0.1f; c.height = 0.3f;
				if (dust) c.gameObject.AddComponent<ShoeDustScript>();
			}
	}

	static GameObject Ragdoll(string name, Transform bike)
	{
		GameObject doll = Rider(name, bike);
		// Only the body, child 1, gets a dynamic 70 kg body. The head keeps none.
		GameObject body = doll.transform.GetChild(1).gameObject;
		body.layer = LayerMask.NameToLayer("Biker");
		body.AddComponent<Rigidbody>().mass = 70;
		body.AddComponent<CapsuleCollider>().radius = 0.3f;
		return doll;
	}

	static GameObject RaceBike(int carIndex)
	{
		VehicleType type = BikeType(carIndex);
		GameObject bike = Bike(carIndex);
		Transform b = bike.transform;
		bike.layer = LayerMask.NameToLayer("Motorcycle");
		// Wheel centres sit 1 below the bike and have radius 0.5, so the tyres start touching the
		// ground top: 11.5 - 1 - 0.5 = 10.
		b.position = new Vector3(0, GroundTop + 1.5f, 0);
		Rigidbody rb = bike.AddComponent<Rigidbody>();
		// The bike moves only in the XY plane and turns only about Z.
		rb.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		bike.AddComponent<CarScript>().vehicleType = type;

		// The riders: poses 0 to 6 (the bicycle has pose 0 only), the passenger's 0 and 1, ragdolls.
		int poses = type == VehicleType.Bicycle ? 1 : 7;
		// Only poses 1 and up are created here. Pose 0 and PassengerPos0 must already come from
		// Bike, or Find throws.
		for (int i = 1; i < poses; i++) Rider("BikerPos" + i, b);
		if (type == VehicleType.Motorbike) Rider("PassengerPos1", b);
		for (int i = 0; i < poses; i++)
			if (i == 4) RidePose(Find(b, "BikerPos4"), BikerType.Driver, 0, 3, "ShoeDustSpot");
			else if (i == 6) RidePose(Find(b, "BikerPos6"), BikerType.Driver, 3, 2, "ShoeDustSpot6");
			else RidePose(Find(b, "BikerPos" + i), BikerType.Driver);
		RidePose(Find(b, "PassengerPos0"), BikerType.Passenger);
		if (type == VehicleType.Motorbike) RidePose(Find(b, "PassengerPos1"), BikerType.Passenger, 1, 1);
		Find(b, "PassengerPos0").transform.localPosition = new Vector3(-0.6f, 0.1f, 0);
		if (type == VehicleType.Motorbike) Find(b, "PassengerPos1").transform.localPosition = new Vector3(-0.6f, 0.1f, 0);
		Ragdoll("BikerRagdoll", b);
		Ragdoll("PassengerRagdoll", b);

		// Wheels: the main colliders and their helpers at each axle, the sprites that follow them.
		foreach (string end in new[] { "Front", "Rear" })
			for (int h = 0; h <= 5; h++) Wheel("WheelCollider" + end + (h > 0 ? "Helper" + h : ""), b, end == "Front" ? 1f : -1f);
		Box<SpriteRenderer>("WheelFront", b, 1f, -1f).gameObject.AddComponent<WheelAlignmentFrontScript>();
		Box<SpriteRenderer>("SpriteWheelRearA", b, -1f, -1f).gameObject.AddComponent<WheelAlignmentRearScript>();
		Box<SpriteRenderer>("ShockFront", b, 1f, -1f).gameObject.AddComponent<ShockFrontScript>();
		Box<SpriteRenderer>("ShockRearBar", b, -1f, -1f).gameObject.AddComponent<ShockRearBarScript>();
		Box<SpriteRenderer>("ShockRearSpring", b, -0.5f, -0.5f).gameObject.AddComponent<ShockRearSpringScript>();
		Obj("ShockRearBarEndPoint", b).transform.localPosition = new Vector3(0f, -0.6f, 0);
		Obj("ShockRearSpringEndPoint", b);
		// The spheres are slightly larger than the 0.5 wheel radius.
		Box<SphereCollider>("ColliderSphereFront", b, 1f, -1f).radius = 0.55f;
		Box<SphereCollider>("ColliderSphereRear", b, -1f, -1f).radius = 0.55f;

		// Dust, dirt, smoke, sparks, exhaust, braking light and the sound loops.
		ParticleEmitter dust = Box<ParticleEmitter>("WheelDustRear", b, -1f, -1.5f);
		dust.gameObject.AddComponent<ParticleAnimator>();
		dust.gameObject.AddComponent<WheelDustRearScript>();
		Box<ParticleEmitter>("ParticleWheelRearDirt", b, -1f, -1.5f);
		Obj("WheelSmokeRearSpot", b).transform.localPosition = new Vector3(-1f, -1.5f, 0);
		SphereCollider spark = Box<SphereCollider>("SparkleSpot", b, -1.6f, -0.9f);
		spark.isTrigger = true; spark.radius = 0.15f;
		spark.gameObject.AddComponent<SparkleSpotScript>();
		Box<ParticleEmitter>("TakaLokariKipina1", spark.transform, 0, 0);
		Box<ParticleEmitter>("TakaLokariKipina2", spark.transform, 0, 0);
		// Motorbikes get the shoe-dust and exhaust emitters, switched off. The other types get the
		// Keskio joint instead.
		if (type == VehicleType.Motorbike)
			foreach (string pe in new[] { "ShoeDustPE", "ShoeDustPE6", "ExhaustParticles", "ExhaustParticles2" }) Box<ParticleEmitter>(pe, b, -1.2f, -0.8f).emit = false;
		else Box<HingeJoint>("Keskio", b, 0, -1f);
		Box<SpriteRenderer>("BrakingLight", b, -1.3f, -0.3f);
		foreach (string loop in new[] { "skidloop1", "skidloop2", "skidloop3", "scrapeloop1", "bicyclePedallingLoop1", "bicycleFreeLoop1", "brakingLoop1" })
		{
			AudioSource a = Add<AudioSource>(loop, b);
			// The loops stay silent until a script plays them.
			a.clip = Clip("Sounds/" + loop); a.loop = true; a.playOnAwake = false;
		}
		return bike;
	}

	/// <summary>
	/// Inactive children are searched too. When names repeat, the first in hierarchy order wins,
	/// and a missing name makes First throw.
	/// </summary>
	static GameObject Find(Transform root, string name) { return root.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject; }
}

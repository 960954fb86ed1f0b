// The bikes: the child layout the colour scripts walk, built the same way for the menus
// (CarsScript.listCars, as prefabs that are not awake in the scene) and for the race prefabs.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Host
{
	public const int BikeCount = 37;
	// The three slow rows of CarScript's settings table (top speed 19) are the bicycles.
	static readonly int[] bicycles = { 28, 29, 33 };
	public static VehicleType BikeType(int carIndex) { return bicycles.Contains(carIndex) ? VehicleType.Bicycle : VehicleType.Motorbike; }

	static readonly string[] bodyParts = { "Body", "Arm1", "Arm2", "ForeArm1", "ForeArm2", "Leg1", "Leg2", "Shoe1", "Shoe2" };

	// A rider or passenger as BikerColorMenuScript and PassengerColorMenuScript walk it: child 0
	// the head with 7 renderers, children 1 to 9 the body parts with 7 renderers each.
	public static GameObject Rider(string name, Transform parent)
	{
		GameObject rider = Obj(name, parent);
		Renderers("Head", rider.transform, 7);
		foreach (string part in bodyParts) Renderers(part, rider.transform, 7);
		return rider;
	}

	static Transform Renderers(string name, Transform parent, int count, string art = null)
	{
		Transform node = Obj(name, parent).transform;
		for (int i = 0; i < count; i++)
		{
			SpriteRenderer r = Add<SpriteRenderer>(name + i, node);
			if (art != null) r.sprite = Art(art + i);
		}
		return node;
	}

	// Bike carIndex (CarScript's row): child 0 the rider "BikerPos0", child 1 the passenger
	// "PassengerPos0", then "ChassisParts" (4 renderers), "WheelParts" (front wheel parts 0 to 2,
	// rear wheel parts 3 to 5), "RimFront", "RimRear", "Pipes" (motorbikes only: 10 pipes of 4
	// hidden renderers, shown by BikeColorScript) and "WheelColliderFront".
	public static GameObject Bike(int carIndex)
	{
		GameObject bike = Obj("Car" + (carIndex + 1));
		Rider("BikerPos0", bike.transform);
		Rider("PassengerPos0", bike.transform);
		string art = "Bikes/Car" + (carIndex + 1) + "/";
		Renderers("ChassisParts", bike.transform, 4, art + "Chassis");
		Renderers("WheelParts", bike.transform, 6, art + "Wheel");
		Add<SpriteRenderer>("RimFront", bike.transform);
		Add<SpriteRenderer>("RimRear", bike.transform);
		if (BikeType(carIndex) == VehicleType.Motorbike)
		{
			Transform pipes = Obj("Pipes", bike.transform).transform;
			for (int p = 0; p < 10; p++)
				foreach (SpriteRenderer r in Renderers("Pipe" + p, pipes, 4).GetComponentsInChildren<SpriteRenderer>()) r.enabled = false;
		}
		Add<WheelCollider>("WheelColliderFront", bike.transform);
		return bike;
	}

	// The menus' bike list: one prefab per bike with its CarMenuScript.
	public static List<GameObject> MenuBikes()
	{
		return Enumerable.Range(1, BikeCount).Select(n => (GameObject)Engine.Template("MenuBikes/Car" + n)).ToList();
	}

	static void AddBikeScenes()
	{
		// A body's colour group folder holds one sprite per entry of its counters (at most 4).
		Resources.FolderSize = path => path.StartsWith("Bodies/") ? 4 : 1;
		for (int i = 0; i < BikeCount; i++)
		{
			int carIndex = i;
			prefabs["MenuBikes/Car" + (i + 1)] = () =>
			{
				GameObject bike = Bike(carIndex);
				bike.AddComponent<CarMenuScript>().vehicleType = BikeType(carIndex);
				return bike;
			};
		}
	}
}

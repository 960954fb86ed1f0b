/*
 * Holds static shared references to an instance, a cars script and a car list; Awake has an empty
 * body.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[System.Serializable]
public class CarsMenuScript {
	public static CarsMenuScript Instance;
	public static CarsScript carsScript ;

	public static List<GameObject> listCars ;

	public virtual void Awake (){}
}

/*
 * Component exposing an inspector-assigned list of car objects; its Start, Update and Main have
 * empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[System.Serializable]
public class CarsScript : MonoBehaviour {
	public List<GameObject> listCars ;

	public virtual void Start (){}
	public virtual void Update (){}
	public virtual void Main (){}
}

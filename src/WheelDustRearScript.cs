using System;          
using UnityEngine;

/// <summary>
/// This script keeps the rear wheel dust at a fixed local position
/// </summary>
[System.Serializable]
public class WheelDustRearScript:MonoBehaviour
{
	public void Update()
	{
		// Pins local X to -2.1 every frame while keeping Y and Z.
		this.gameObject.transform.localPosition=new Vector3(-2.1f,this.gameObject.transform.localPosition.y,this.gameObject.transform.localPosition.z);
		// Then pins local Y to -1.25, so only local Z is left to move.
		this.gameObject.transform.localPosition=new Vector3(this.gameObject.transform.localPosition.x,-1.25f,this.gameObject.transform.localPosition.z);
	}
	
	
}

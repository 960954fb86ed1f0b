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
		float xAxis=-2.1f;
		// Pins local X to -2.1 every frame while keeping Y and Z.
		this.gameObject.transform.localPosition=new Vector3(xAxis,this.gameObject.transform.localPosition.y,this.gameObject.transform.localPosition.z);
		float yAxis=-1.25f;
		// Then pins local Y to -1.25, so only local Z is left to move.
		this.gameObject.transform.localPosition=new Vector3(this.gameObject.transform.localPosition.x,yAxis,this.gameObject.transform.localPosition.z);
	}
	
	
}

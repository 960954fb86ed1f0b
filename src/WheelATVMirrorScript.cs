/*
 * Each physics step, places this object at a fixed offset from MirroredWheel (x minus deltaX, y
 * plus deltaY, z unchanged) and copies its rotation.
 */
using System;

using UnityEngine;

[Serializable]
public class WheelATVMirrorScript : MonoBehaviour
{
	public GameObject MirroredWheel;
	
	public float deltaX;
	public float deltaY;
	
	public WheelATVMirrorScript(){}
	public virtual void FixedUpdate()
	{
		var positionWithX = transform.position;
		positionWithX.x = MirroredWheel.transform.position.x - deltaX;
		
		transform.position = positionWithX;
		
		// Position is read again after the first write, so the x just set is kept while y is
		// replaced.
		var positionWithY = transform.position;
		positionWithY.y = MirroredWheel.transform.position.y + deltaY;
		
		transform.position = positionWithY;
		
		transform.rotation = MirroredWheel.transform.rotation;
	
	}

	public virtual void Main()
	{}
}

using System;

using UnityEngine;
using Boo.Lang;


using UnityScript.Lang;

[Serializable]
public class WheelATVMirrorScript : MonoBehaviour
{
	public GameObject MirroredWheel;
	
	public float deltaX;
	public float deltaY;
	
	public WheelATVMirrorScript(){}
	public virtual void FixedUpdate()
	{
		var temp = MirroredWheel.transform.position.x - deltaX;
		
		var tempVec3 = transform.position;
		tempVec3.x = temp;
		
		transform.position = tempVec3;
		
		var temp2 = MirroredWheel.transform.position.y + deltaY;
		
		var tempVec3_2 = transform.position;
		tempVec3_2.y = temp2;
		
		transform.position = tempVec3_2;
		
		transform.rotation = MirroredWheel.transform.rotation;
	
	}

	public virtual void Main()
	{}
}

using System;          
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// This script adjust the wheel and tire game objects visibly to WheelColliders
/// </summary>
[System.Serializable] 
public class WheelAlignmentNoDamage : MonoBehaviour 
{
	///<summary> Hold the WheelCollider </summary>
	public WheelCollider CorrespondingCollider;
	///<summary> The rotation value of the Wheel </summary>
	public float RotationValue = 0;
	///<summary> holds the raycast</summary>
	RaycastHit hit; 
	///<summary> where the wheelcollider's center is. Used for determining the position of the wheel from there. </summary>
	private Vector3 ColliderCenterPoint;
	///<summary> if true the wheels go up and down following the suspension of the wheelcollider. if false they don't. </summary>
	private bool ImplementVisibleSuspension;
	///<summary> if true the wheels rotate. if false they don't</summary>
	private bool ImplementVisibleWheelRotation;
	///<summary> besides rotation it also implements steering with the wheels. Overrides the boolean above </summary>
	private bool ImplementVisibleWheelRotationAndSteering;

	public void Awake()
	{ 
		ImplementVisibleSuspension = true;
		ImplementVisibleWheelRotation = true;
		ImplementVisibleWheelRotationAndSteering = false;
	}

   public void FixedUpdate()
	   
   {
		//visual wheel following suspension of wheel collider
		if(ImplementVisibleSuspension)
		{
		   // The collider's center offset is local, so it is turned into a world point before
		   // casting from it.
		   ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
		   
		   // The ray reaches one full suspension travel plus the radius, so any hit is ground the
		   // tire could touch.
		   if (Physics.Raycast(ColliderCenterPoint,-CorrespondingCollider.transform.up,out hit, CorrespondingCollider.suspensionDistance+CorrespondingCollider.radius)) 
		   {
			   // Places the wheel center one radius above the contact point, so the tire sits on
			   // the surface.
			   transform.position = hit.point + CorrespondingCollider.transform.up*CorrespondingCollider.radius;			
		   }
		   
		   else
		   {
			   // With nothing in reach, the wheel hangs at full suspension extension.
			   transform.position = ColliderCenterPoint - CorrespondingCollider.transform.up*CorrespondingCollider.suspensionDistance; 
		   }
			
		}
		//Visual wheel rotation speed implementation
		if(ImplementVisibleWheelRotation)
		{
			// Converts rpm to degrees per second and adds one step's worth. For example, 120 rpm
			// gives 720 degrees per second, which is 14.4 degrees over a 0.02 s step.
			RotationValue += CorrespondingCollider.rpm * 360 / 60 * Time.deltaTime;
			// The spin is applied on the collider's X axis, relative to the collider's own
			// orientation.
			transform.rotation = CorrespondingCollider.transform.rotation*Quaternion.Euler(RotationValue,0,0);
		}
		//Visual wheel rotation speed and steer angle implementation  
		if(ImplementVisibleWheelRotationAndSteering)
		{
			RotationValue += CorrespondingCollider.rpm * 360 / 60 * Time.deltaTime;
			// Adds the steer angle as yaw on top of the spin. This runs only when steering is
			// enabled, and Awake leaves it off.
			transform.rotation = CorrespondingCollider.transform.rotation*Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle + 0, 0);
		}

   }
}

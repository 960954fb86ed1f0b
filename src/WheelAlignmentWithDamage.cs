using System;          
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// This script adjust the wheel and tire game objects visibly to WheelColliders
/// </summary>
[System.Serializable] 
public class WheelAlignmentWithDamage : MonoBehaviour 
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
	public float MaxWheelHitForce;
	public float DamageTire;
	public float DamageTireIncrementLow; 
	public float DamageTireIncrementMedium; 
	public float DamageTireMax; 
	public bool TireOnLava;
	
	public void Awake()
	{ 
		ImplementVisibleSuspension = true;
		ImplementVisibleWheelRotation = true;
		ImplementVisibleWheelRotationAndSteering = false;
		// Damage starts at zero, so the wheel begins with no roll offset.
		DamageTire = 0.0f;
		// Damage settings are set here and override any values from the Inspector.
		MaxWheelHitForce = 300000.0f;
		DamageTireIncrementLow=0.5f;
		DamageTireIncrementMedium=1.0f;
		DamageTireMax=50.0f;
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
			RotationValue += CorrespondingCollider.rpm * 360 / 60 * Time.deltaTime;
			// DamageTire is applied as a Z roll in degrees on top of the spin, so damage shows as
			// a tilted wheel. With the default maximum of 50, the tilt goes up to 50 degrees.
			transform.rotation = CorrespondingCollider.transform.rotation*Quaternion.Euler(RotationValue, 0, DamageTire);
			
		}
		//Visual wheel rotation speed and steer angle implementation  
		if(ImplementVisibleWheelRotationAndSteering)
		{
			RotationValue += CorrespondingCollider.rpm * 360 / 60 * Time.deltaTime;
		    // Adds the steer angle as yaw, and leaves out the damage tilt.
		    transform.rotation = CorrespondingCollider.transform.rotation*Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle + 0, 0);
		}
		
   }
	
}

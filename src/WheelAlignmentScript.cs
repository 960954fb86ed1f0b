using System;          
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// This script adjust the wheel and tire game objects visibly to WheelColliders
/// </summary>
[System.Serializable] 
public class WheelAlignmentScript : MonoBehaviour 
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
	/// <summary>
	/// Unused by the code here, but kept public and serialized.
	/// </summary>
	public float MaxWheelHitForce;
	public float DamageTire;
	public float DamageTireIncrementLow; 
	public float DamageTireIncrementMedium; 
	public float DamageTireMax; 
	public bool TireOnLava;
	public GameObject ShockRear;
	public void Awake()
	{ 
		ImplementVisibleSuspension = true;
		ImplementVisibleWheelRotation = true;
		ImplementVisibleWheelRotationAndSteering = false;
	    // Found by name, and used only when this object is named WheelRear.
	    ShockRear=GameObject.Find("ShockRear");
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
		   
		  // Only the object named WheelRear drives the shock, so the same script can sit on other
		  // wheels.
		  if(transform.name=="WheelRear"){
			  //Calculate X angle of shock
			  float min  = -0.684567f;  
			  // Positive when the wheel sits below the reference height, negative when it sits
			  // above it.
			  float dif= min - transform.localPosition.y;
			
			  if(dif < 0.00){
			    Quaternion shockRear = Quaternion.identity;
				// The angle is 290 degrees plus 60 degrees per unit of dif. For example, a dif of
				// 0.05 gives 293.
				shockRear.eulerAngles = new Vector3(0, 0, 290 + (dif * 60));
				ShockRear.transform.localRotation=shockRear;
			  }
		
			  else if(dif > 0.00){
			    Quaternion shockRear = Quaternion.identity;
				shockRear.eulerAngles = new Vector3(0,0, 290 + (dif * 60));
				ShockRear.transform.localRotation=shockRear;
			  }
		
		  
			}
		}
		//Visual wheel rotation speed implementation
		if(ImplementVisibleWheelRotation)
		{
			// Converts rpm to degrees per second. For example, 60 rpm gives 360 degrees per
			// second.
			RotationValue += CorrespondingCollider.rpm * 360 / 60 * Time.deltaTime;
			// Spin goes on local Z after a 90 degree yaw, to match the mesh orientation.
			transform.rotation = CorrespondingCollider.transform.rotation*Quaternion.Euler(0,90,RotationValue);
		}
		//Visual wheel rotation speed and steer angle implementation  
		if(ImplementVisibleWheelRotationAndSteering)
		{
			RotationValue += CorrespondingCollider.rpm * 360 / 60 * Time.deltaTime;
		    // Adds the steer angle as yaw. This runs only when steering is enabled, and Awake
		    // leaves it off.
		    transform.rotation = CorrespondingCollider.transform.rotation*Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle + 0, 0);
		}
		
   }
	
	
	
}

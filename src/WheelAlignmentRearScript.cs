/*
 * Keeps the rear wheel mesh on the ground below its WheelCollider each physics step and spins it
 * about its local z axis. Awake finds the lap-time manager and the rear collider by scene object
 * name. Start then takes the car script from that manager, and spinning runs only when that script
 * was found. Position comes from a downward raycast. Spin speed is picked from the car's speed,
 * its wheelie, throttle and brake flags, and the vehicle type.
 */
using System;          
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// This script adjust the wheel and tire game objects visibly to WheelColliders
/// </summary>
[System.Serializable] 
public class WheelAlignmentRearScript : MonoBehaviour  
{
	public LapTimeManagerScript lapTimeManager;
	public CarScript carScript;
	///<summary> Hold the WheelCollider </summary>
	public WheelCollider CorrespondingCollider;
	///<summary> The rotation value of the Wheel </summary>
	private float RotationValue = 0;
	///<summary> holds the raycast</summary>
	RaycastHit hit; 
		///<summary> where the wheelcollider's center is. Used for determining the position of the wheel from there. </summary>
	private Vector3 ColliderCenterPoint;
	
	
	public void Awake()
	{ 
		
		// If no object has this name, lapTimeManager and then carScript stay null and the wheel is
		// positioned but never spun.
		GameObject lapTimeManagerGameObject = GameObject.Find("LapTimeManager"); 
		 
		if(lapTimeManagerGameObject!=null)
			lapTimeManager = lapTimeManagerGameObject.GetComponent(typeof(LapTimeManagerScript)) as LapTimeManagerScript;

		// There is no null check, so the scene needs an object with exactly this name that carries
		// a WheelCollider.
		CorrespondingCollider = GameObject.Find("WheelColliderRear").GetComponent(typeof(WheelCollider)) as WheelCollider;
	}
	
	/// <summary>
	/// This runs in Start, after every Awake has run, so a carScript the manager assigns in its own
	/// Awake is already set here.
	/// </summary>
	public void Start()
	{  
	
		if(lapTimeManager!=null)
			carScript = lapTimeManager.carScript;	
	}
	
   public void FixedUpdate()
   {
		//visual wheel following suspension of wheel collider
		ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
		
		// The ray reaches suspension travel plus radius, so it only finds ground the wheel can
		// actually touch.
		if (Physics.Raycast(ColliderCenterPoint,-CorrespondingCollider.transform.up,out hit, CorrespondingCollider.suspensionDistance+CorrespondingCollider.radius)) 
		{
			// On a hit, the wheel centre sits one radius above the contact point.
			transform.position = hit.point + CorrespondingCollider.transform.up*CorrespondingCollider.radius;			
		}
		
		else
		{
			// With no ground in reach, the wheel hangs at full suspension extension.
			transform.position = ColliderCenterPoint - CorrespondingCollider.transform.up*CorrespondingCollider.suspensionDistance; 
		}
		
		if(carScript!=null)
		{
			//Set wheel to turn according to the rotation of the first grounded wheel
			WheelCollider drivingCollider=null;
			
			// The first grounded collider in this order drives the spin, and the main rear
			// collider is used when none is grounded.
			if(carScript.wheelColliderRear.isGrounded)drivingCollider=carScript.wheelColliderRear;
			else if(carScript.wheelColliderRearHelper1.isGrounded)drivingCollider=carScript.wheelColliderRearHelper1;
			else if(carScript.wheelColliderRearHelper2.isGrounded)drivingCollider=carScript.wheelColliderRearHelper2;
			else if(carScript.wheelColliderRearHelper3.isGrounded)drivingCollider=carScript.wheelColliderRearHelper3;
			else if(carScript.wheelColliderRearHelper4.isGrounded)drivingCollider=carScript.wheelColliderRearHelper4;
			else if(carScript.wheelColliderRearHelper5.isGrounded)drivingCollider=carScript.wheelColliderRearHelper5;
			else drivingCollider=carScript.wheelColliderRear;
			
			// Above speed 10, the bicycle follows collider rpm while the motorbike spins at a
			// fixed 20*60 = 1200 degrees per second.
			if(carScript.velocityMagnitude>10)
			{
				if(carScript.vehicleType==VehicleType.Bicycle)
				{
					// For example, rpm 300 at deltaTime 0.02 gives 300*4*0.02 = 24 degrees of turn
					// this step.
					float newValue=transform.eulerAngles.z-(drivingCollider.rpm*4)*Time.deltaTime;
					// The angles are copied, changed and reassigned because the z of the returned
					// struct cannot be set in place.
					Vector3 adjustment=transform.eulerAngles;
					adjustment.z=newValue;
					transform.eulerAngles=adjustment;
				}
				else if(carScript.vehicleType==VehicleType.Motorbike)
				{
					float newValue=transform.eulerAngles.z-20*60*Time.deltaTime;
					Vector3 adjustment=transform.eulerAngles;
					adjustment.z=newValue;
					transform.eulerAngles=adjustment;
				} 	
			} 
		  else if(carScript.wheelie==true && carScript.throttle==false && carScript.brake==true)
		  {
			// With a wheelie and the brake on but no throttle, fixed rates apply: 600 degrees per
			// second for the bicycle, 1200 for the motorbike.
			if(carScript.vehicleType==VehicleType.Bicycle)
				{
					float newValue=transform.eulerAngles.z-10*60*Time.deltaTime;
					Vector3 adjustment=transform.eulerAngles;
					adjustment.z=newValue;
					transform.eulerAngles=adjustment;
				}
				else if(carScript.vehicleType==VehicleType.Motorbike)
				{
					float newValue=transform.eulerAngles.z-20*60*Time.deltaTime;
					Vector3 adjustment=transform.eulerAngles;
					adjustment.z=newValue;
					transform.eulerAngles=adjustment;
				} 	
		  }
		  else if(carScript.wheelie==false && carScript.throttle==true && carScript.brake==true)
		  {
			  // Throttle and brake together without a wheelie use the same fixed rates.
			  if(carScript.vehicleType==VehicleType.Bicycle)
				{
					float newValue=transform.eulerAngles.z-10*60*Time.deltaTime;
					Vector3 adjustment=transform.eulerAngles;
					adjustment.z=newValue;
					transform.eulerAngles=adjustment;
				}
				else if(carScript.vehicleType==VehicleType.Motorbike)
				{
					float newValue=transform.eulerAngles.z-20*60*Time.deltaTime;
					Vector3 adjustment=transform.eulerAngles;
					adjustment.z=newValue;
					transform.eulerAngles=adjustment;
				} 
		  }
		  else 
		  {
			  if(carScript.vehicleType==VehicleType.Bicycle)
				{
					// At low speed the bicycle turns at rpm*3 during a wheelie or under throttle,
					// and at rpm*6 when coasting.
					if(carScript.wheelie==true || carScript.throttle==true) 
					{
						float newValue=transform.eulerAngles.z-((drivingCollider.rpm*3)*Time.deltaTime);
						Vector3 adjustment=transform.eulerAngles;
						adjustment.z=newValue;
						transform.eulerAngles=adjustment;
					}
					else
					{
						float newValue=transform.eulerAngles.z-((drivingCollider.rpm*6)*Time.deltaTime);
						Vector3 adjustment=transform.eulerAngles;
						adjustment.z=newValue;
						transform.eulerAngles=adjustment;
					}
					
				}
				else if(carScript.vehicleType==VehicleType.Motorbike)
				{
					float newValue=transform.eulerAngles.z-((drivingCollider.rpm*6)*Time.deltaTime);
					Vector3 adjustment=transform.eulerAngles;
					adjustment.z=newValue;
					transform.eulerAngles=adjustment;
				} 	
		  }
		}
   }
	
}

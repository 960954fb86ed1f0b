using System;          
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// This script adjust the wheel and tire game objects visibly to WheelColliders
/// </summary>
[System.Serializable] 
public class WheelAlignmentRearCarAIScript : MonoBehaviour 
{
	///<summary> Hold the WheelCollider </summary>
	public WheelCollider CorrespondingCollider;
	/// <summary>
	/// Rear shock whose local Z angle follows the wheel's height.
	/// </summary>
	public GameObject ShockRear;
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
		// Looks the collider up by name, so a scene object with exactly this name and a
		// WheelCollider must exist or Awake throws.
		CorrespondingCollider = (WheelCollider) GameObject.Find("WheelColliderRearCarAI").GetComponent("WheelCollider");
		ShockRear=GameObject.Find("ShockRearCarAI");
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
		   
		   if (Physics.Raycast(ColliderCenterPoint,-CorrespondingCollider.transform.up,out hit, CorrespondingCollider.suspensionDistance+CorrespondingCollider.radius)) 
		   {
			   // Hits on objects tagged Biker leave the wheel where it was this step, so the
			   // rider's own colliders never lift it.
			   if(hit.collider.tag=="Biker"){
				}
				else{
					transform.position = hit.point + CorrespondingCollider.transform.up*CorrespondingCollider.radius;			
				}
		   }
		   
		   else
		   {
			   // With nothing in reach, the wheel hangs at full suspension extension.
			   transform.position = ColliderCenterPoint - CorrespondingCollider.transform.up*CorrespondingCollider.suspensionDistance; 
		   }
		
		   
		   	// Reference local height of the wheel, against which shock travel is measured.
		   	float min  = -0.684567f;  
			float dif= min - transform.localPosition.y;
			
			
			
			
		   
		    //Calculate X angle of shock 		
			if(dif < 0.00){
				Quaternion shockRear = Quaternion.identity;
				// The angle is 290 degrees shifted by 60 degrees per unit of travel. For example,
				// a local y of -0.584567 gives dif -0.1 and an angle of 284.
				shockRear.eulerAngles = new Vector3(0, 0, 290 + (dif * 60));
				ShockRear.transform.localRotation=shockRear;
			}
		
			else if(dif > 0.00){
		    Quaternion shockRear = Quaternion.identity;
			shockRear.eulerAngles = new Vector3(0,0, 290 + (dif * 60));
			ShockRear.transform.localRotation=shockRear;
			}
		
		    
		}
		//Visual wheel rotation speed implementation
		if(ImplementVisibleWheelRotation)
		{//Rim rotation
			RotationValue += CorrespondingCollider.rpm * 360 / 60 * Time.deltaTime;
			// Spin goes on local Z after a 90 degree yaw, to match how this wheel mesh is
			// oriented.
			transform.rotation = CorrespondingCollider.transform.rotation*Quaternion.Euler(0, 90,RotationValue );
			
		}
		
	
   }
	
}

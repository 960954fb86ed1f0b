using System;          
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// This script adjust the wheel and tire game objects visibly to WheelColliders
/// </summary>
[System.Serializable] 
public class WheelAlignmentRearHelperScript : MonoBehaviour 
{
	///<summary> Hold the WheelCollider </summary>
	public WheelCollider CorrespondingCollider;
	/// <summary>
	/// Looked up in Awake.
	/// </summary>
	public GameObject ShockRear;
	public GameObject Moto;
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
	/// Stiffness read from the collider once at startup.
	/// </summary>
	private float ForwardFrictionDefault;
	private float ForwardFrictionCurrent;
	public void Awake()
	{ 
		// Finds the player bike's first rear helper collider by name, so that object must exist in
		// the scene.
		CorrespondingCollider = (WheelCollider) GameObject.Find("WheelColliderRearHelper1").GetComponent("WheelCollider");
		ShockRear=GameObject.Find("ShockRear");
		Moto=GameObject.Find("Car0");
		ImplementVisibleSuspension = true;
		ImplementVisibleWheelRotation = true;
		ImplementVisibleWheelRotationAndSteering = false; 
		ForwardFrictionDefault=CorrespondingCollider.forwardFriction.stiffness;
	}

   public void FixedUpdate()
	   
   {
		// Sets the helper collider's pitch from the bike body's Z angle minus 10 degrees. This
		// runs before the raycast so the cast uses this step's orientation.
		CorrespondingCollider.transform.localRotation = Quaternion.Euler(Moto.transform.eulerAngles.z-10, 90, 0);
		//visual wheel following suspension of wheel collider
		if(ImplementVisibleSuspension)
		{
		   // The collider's center offset is local, so it is turned into a world point before
		   // casting from it.
		   ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
		   
		   if (Physics.Raycast(ColliderCenterPoint,-CorrespondingCollider.transform.up,out hit, CorrespondingCollider.suspensionDistance+CorrespondingCollider.radius)) 
		   {
			   // Hits on objects tagged Biker leave the wheel unmoved for this step.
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
	
			
		}
		
	
   }
	
}

/*
 * Tilts the "WheelColliderFrontHelper2" collider to follow the z angle of "Car0", then seats this
 * object under that collider. Seating uses the same downward raycast rule as the other wheel
 * alignment scripts, and there is no spin step.
 */
using System;

using UnityEngine;

[Serializable]
public class WheelAlignmentFrontHelperScript : MonoBehaviour
{
	public WheelCollider CorrespondingCollider;
	
	public GameObject Moto;

	public float RotationValue;

	private RaycastHit hit;
	private Vector3 ColliderCenterPoint;

	private bool ImplementVisibleSuspension;
	private bool ImplementVisibleWheelRotation;
	private bool ImplementVisibleWheelRotationAndSteering;

	private float ForwardFrictionDefault;
	private float ForwardFrictionCurrent;
	
	public WheelAlignmentFrontHelperScript(){}
	public virtual void Awake()
	{
		CorrespondingCollider = GameObject.Find("WheelColliderFrontHelper2").GetComponent("WheelCollider") as WheelCollider;
		// Needs a scene object named "Car0"; its z angle drives the collider tilt every step.
		Moto = GameObject.Find("Car0");
	
		ImplementVisibleSuspension = true;
		ImplementVisibleWheelRotation = true;
		ImplementVisibleWheelRotationAndSteering = false;
		
		ForwardFrictionDefault = CorrespondingCollider.forwardFriction.stiffness;
		
		}

	public virtual void FixedUpdate()
	{
		// The car's z angle becomes the collider's local x rotation; this runs before the raycast,
		// so the ray uses this step's up direction.
		CorrespondingCollider.transform.localRotation = Quaternion.Euler(Moto.transform.eulerAngles.z, 90, 0);

		if(ImplementVisibleSuspension)
		{	
			
			ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
			
			// Ray length is suspensionDistance plus radius; a hit places the object one radius
			// above the ground, unless the hit object is tagged "Biker", in which case it stays
			// put.
			if(Physics.Raycast(ColliderCenterPoint, -( CorrespondingCollider.transform.up), out hit,CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius))
			{
				if(hit.collider.tag == "Biker"){
					// do nothing
				} else {
					transform.position = hit.point + (CorrespondingCollider.transform.up) * (CorrespondingCollider.radius);
				}
			}
			else
			{
				// With no hit, the object drops to full suspension extension below the collider
				// centre.
				transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up) * (CorrespondingCollider.suspensionDistance);
			}

		}

	}

	public virtual void Main()
	{}
}

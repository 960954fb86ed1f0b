/*
 * Keeps a visible wheel on the ground under the "WheelColliderFrontCarAI" collider and spins it
 * from that collider's rpm. Each physics step casts a ray down from the collider centre to seat
 * the wheel, then adds to the spin angle.
 */
using System;

using UnityEngine;

[Serializable]
public class WheelAlignmentFrontCarAIScript : MonoBehaviour
{
	public WheelCollider CorrespondingCollider;

	public float RotationValue;

	private RaycastHit hit;
	private Vector3 ColliderCenterPoint;

	private bool ImplementVisibleSuspension;
	private bool ImplementVisibleWheelRotation;
	private bool ImplementVisibleWheelRotationAndSteering;
	
	public WheelAlignmentFrontCarAIScript(){}
	public virtual void Awake()
	{
		CorrespondingCollider = GameObject.Find("WheelColliderFrontCarAI").GetComponent("WheelCollider") as WheelCollider;
	
		ImplementVisibleSuspension = true;
		ImplementVisibleWheelRotation = true;
		ImplementVisibleWheelRotationAndSteering = false;
				
	}

	public virtual void FixedUpdate()
	{		

		if(ImplementVisibleSuspension)
		{	
			
			ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
			
			// The ray reaches suspensionDistance plus radius; on a hit the wheel centre goes one
			// radius above the hit point, while a hit on a "Biker"-tagged object leaves the
			// position unchanged for that step.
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
				// With no ground in reach, the wheel hangs at full suspension extension below the
				// collider centre.
				transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up) * (CorrespondingCollider.suspensionDistance);
			}

		}

		if(ImplementVisibleWheelRotation)
		{
			// rpm*6 is degrees per second (360/60), so multiplying by deltaTime gives this step's
			// turn, e.g. 100 rpm at 0.02 s adds 12 degrees; the total keeps growing without
			// wrapping.
			RotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime;
			// The spin is applied in the collider's frame, with a fixed 90-degree yaw before the
			// roll about z.
			transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(0, 90, RotationValue);
		}
	}

	public virtual void Main()
	{}
}

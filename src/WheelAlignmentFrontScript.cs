/*
 * Positions the front wheel mesh under "WheelColliderFront" and, when a "LapTimeManager" object
 * exists, spins it using the rpm of whichever front collider is grounded. The main collider and
 * five helper colliders are checked in a fixed priority order. The last grounded collider is
 * remembered, so the wheel keeps turning while airborne.
 */
using System;

using UnityEngine;

[Serializable]
public class WheelAlignmentFrontScript : MonoBehaviour
{
	public GameObject lapTimeManager;
	public WheelCollider correspondingCollider;
	
	public WheelCollider wheelColliderFront;

	public WheelCollider wheelColliderFrontHelper1;
	public WheelCollider wheelColliderFrontHelper2;
	
	public WheelCollider wheelColliderFrontHelper3;
	public WheelCollider wheelColliderFrontHelper4;
	
	public WheelCollider wheelColliderFrontHelper5;
	
	private RaycastHit hit;
	private Vector3 colliderCenterPoint;

	private float currentRotation;
	private float multiplier;
	private WheelCollider currentWheelCollider;
	
	
	public WheelAlignmentFrontScript(){}
	public virtual void Awake()
	{
		
		// Whether this object exists decides two things: if helper colliders are looked up in
		// Awake, and if FixedUpdate runs the spin; without it, the wheel is only positioned.
		lapTimeManager = GameObject.Find("LapTimeManager");

		wheelColliderFront = GameObject.Find("WheelColliderFront").GetComponent(typeof(WheelCollider)) as WheelCollider;
		
		
		if(lapTimeManager!=null)
		{
			
			wheelColliderFrontHelper1 = GameObject.Find("WheelColliderFrontHelper1").GetComponent(typeof(WheelCollider)) as WheelCollider;
			wheelColliderFrontHelper2 = GameObject.Find("WheelColliderFrontHelper2").GetComponent(typeof(WheelCollider)) as WheelCollider;
			
			wheelColliderFrontHelper3 = GameObject.Find("WheelColliderFrontHelper3").GetComponent(typeof(WheelCollider)) as WheelCollider;
			wheelColliderFrontHelper4 = GameObject.Find("WheelColliderFrontHelper4").GetComponent(typeof(WheelCollider)) as WheelCollider;
			wheelColliderFrontHelper5 = GameObject.Find("WheelColliderFrontHelper5").GetComponent(typeof(WheelCollider)) as WheelCollider;
		
		}
		
		// Positioning always uses the main front collider, even when a helper supplies the spin.
		correspondingCollider = wheelColliderFront;

		// Starts as the main collider, so spin has an rpm source before any collider has been
		// grounded.
		currentWheelCollider = wheelColliderFront;
	}

	public virtual void FixedUpdate()
	{		
		
	colliderCenterPoint = correspondingCollider.transform.TransformPoint(correspondingCollider.center);
			
			var upOffset = 0f;
			
			// With upOffset at 0, the reach and the placement match the other alignment scripts:
			// suspensionDistance plus radius down, then radius back up from the hit point.
			if(Physics.Raycast(colliderCenterPoint, -(correspondingCollider.transform.up), out hit,correspondingCollider.suspensionDistance + correspondingCollider.radius + upOffset)){ 
				transform.position = hit.point + (correspondingCollider.transform.up) * (correspondingCollider.radius + upOffset);
			} else {
				transform.position = colliderCenterPoint - (correspondingCollider.transform.up) * (correspondingCollider.suspensionDistance);
			}
		
			if(lapTimeManager!=null)
			{
				// Converts rpm to degrees for this step (6 = 360/60), e.g. 50 rpm at 0.02 s gives
				// 6 degrees.
				multiplier = 6 * Time.deltaTime;

				// The first grounded collider wins, checking the main front and then helpers 1 to
				// 5; it becomes the remembered source.
				if(wheelColliderFront.isGrounded)
				{
					currentWheelCollider = wheelColliderFront;
					// Subtracting turns positive rpm into a negative z angle; the total is not
					// wrapped.
					currentRotation -= wheelColliderFront.rpm * multiplier;
				}
			
				else if(wheelColliderFrontHelper1.isGrounded)
				{
					currentWheelCollider = wheelColliderFrontHelper1;
					currentRotation -= wheelColliderFrontHelper1.rpm * multiplier;
				}
				else if(wheelColliderFrontHelper2.isGrounded)
				{
					currentWheelCollider = wheelColliderFrontHelper2;
					currentRotation -= wheelColliderFrontHelper2.rpm * multiplier;
				}
				else if(wheelColliderFrontHelper3.isGrounded)
				{
					currentWheelCollider = wheelColliderFrontHelper3;
					currentRotation -= wheelColliderFrontHelper3.rpm * multiplier;
				}
				else if(wheelColliderFrontHelper4.isGrounded)
				{
					currentWheelCollider = wheelColliderFrontHelper4;
					currentRotation -= wheelColliderFrontHelper4.rpm * multiplier;
				}
				else if(wheelColliderFrontHelper5.isGrounded)
				{
					currentWheelCollider = wheelColliderFrontHelper5;
					currentRotation -= wheelColliderFrontHelper5.rpm * multiplier;
				}
				else
				{
					// When nothing is grounded, spin continues from the last grounded collider's
					// rpm.
					currentRotation -= currentWheelCollider.rpm * multiplier;
				}
				
				
				// Only the z angle is overwritten; x and y are kept from the transform's current
				// angles.
				var eulerAngles = transform.eulerAngles;
				eulerAngles.z = currentRotation;
				transform.eulerAngles = eulerAngles;
			}


	}

	public virtual void Main()
	{}
}

/*
 * Positions a three-segment hair chain on the passenger's head and drives it with speed-based
 * torque each physics step. Awake needs a LapTimeManager scene object and three children carrying
 * Rigidbodies; SetPosition reads carScript.chosenPassengerHeadInd for the offset and hinges the
 * first segment to the head's Rigidbody. The torque rules are keyed on carScript.wheelie,
 * throttle, velocity.x and topSpeed.
 */
using UnityEngine;
/// <summary>
/// Passenger copy of the driver hair logic, with the offset for the passenger's own head.
/// </summary>
public class HairPassengerScript : MonoBehaviour
{
	public LapTimeManagerScript lapTimeManager;
	public Rigidbody rbHair1;
	public Rigidbody rbHair2;
	public Rigidbody rbHair3;
	public Vector3 ponytailPoint;
	public virtual void Awake()
	{
		lapTimeManager = (LapTimeManagerScript)GameObject.Find("LapTimeManager").GetComponent(typeof(LapTimeManagerScript));
		rbHair1 = (Rigidbody)this.transform.GetChild(0).GetComponent(typeof(Rigidbody));
		rbHair2 = (Rigidbody)this.transform.GetChild(1).GetComponent(typeof(Rigidbody));
		rbHair3 = (Rigidbody)this.transform.GetChild(2).GetComponent(typeof(Rigidbody));
	}
	public virtual void Start()
	{
	}
	public virtual void FixedUpdate()
	{
		WindForHair();
	}
	public virtual void SetPosition(GameObject goHead)
	{
		ponytailPoint = GetHelmetPosition();
		this.transform.SetParent(goHead.transform);
		this.transform.localPosition = ponytailPoint;
		this.transform.localRotation = Quaternion.identity;
		Rigidbody rb = (Rigidbody)goHead.GetComponent(typeof(Rigidbody));
		HingeJoint hj = (HingeJoint)rbHair1.gameObject.GetComponent(typeof(HingeJoint));
		// Joining the first segment to the head's body makes the chain follow the head.
		hj.connectedBody = rb;
	}
	public virtual Vector3 GetHelmetPosition()
	{
		// Head indices 0 to 4 map to fixed offsets; any other index uses (-0.5, -0.2).
		if (lapTimeManager.carScript.chosenPassengerHeadInd == 0)
			return new Vector3(-0.19f, -0.28f);
		else if (lapTimeManager.carScript.chosenPassengerHeadInd == 1)
			return new Vector3(-0.19f, -0.29f);
		else if (lapTimeManager.carScript.chosenPassengerHeadInd == 2)
			return new Vector3(-0.16f, -0.35f);
		else if (lapTimeManager.carScript.chosenPassengerHeadInd == 3)
			return new Vector3(-0.16f, -0.3f);
		else if (lapTimeManager.carScript.chosenPassengerHeadInd == 4)
			return new Vector3(-0.215f, -0.3f);
		else
			return new Vector3(-0.5f, -0.2f);
	}
	public virtual void WindForHair()
	{
		// wind effect of speed
		if (lapTimeManager.carScript.wheelie || lapTimeManager.carScript.throttle)
		{
			// The push applies only while a segment sits within 10 degrees above zero or 15 below
			// (35 for the third), since localEulerAngles.z runs 0 to 360; torque is -0.5 *
			// velocity.x.
			if (((rbHair1.transform.localEulerAngles.z) < 10) || (((rbHair1.transform.localEulerAngles.z) > 345)))
				rbHair1.AddRelativeTorque(0, 0, -lapTimeManager.carScript.velocity.x * 0.5f);
			if (((rbHair2.transform.localEulerAngles.z) < 10) || (((rbHair2.transform.localEulerAngles.z) > 345)))
				rbHair2.AddRelativeTorque(0, 0, -lapTimeManager.carScript.velocity.x * 0.5f);
			if (((rbHair3.transform.localEulerAngles.z) < 10) || (((rbHair3.transform.localEulerAngles.z) > 325)))
				rbHair3.AddRelativeTorque(0, 0, -lapTimeManager.carScript.velocity.x * 0.5f);
		}
		if (!lapTimeManager.carScript.wheelie && !lapTimeManager.carScript.throttle)
		{
			// Runs only when neither wheelie nor throttle is set; torque is 9, 8 or 7 times (1 -
			// velocity.x / topSpeed), so at velocity.x 0 the first segment gets 9, and none acts
			// within 2 degrees of zero.
			if (((rbHair1.transform.localEulerAngles.z) > 300) && ((rbHair1.transform.localEulerAngles.z) < 358) || (((rbHair1.transform.localEulerAngles.z) > 2) && ((rbHair1.transform.localEulerAngles.z) < 10)))
				rbHair1.AddRelativeTorque(0, 0, 9 * ((-lapTimeManager.carScript.velocity.x / lapTimeManager.carScript.topSpeed) + 1));
			if (((rbHair2.transform.localEulerAngles.z) > 300) && ((rbHair2.transform.localEulerAngles.z) < 358) || (((rbHair2.transform.localEulerAngles.z) > 2) && ((rbHair2.transform.localEulerAngles.z) < 10)))
				rbHair2.AddRelativeTorque(0, 0, 8 * ((-lapTimeManager.carScript.velocity.x / lapTimeManager.carScript.topSpeed) + 1));
			if (((rbHair3.transform.localEulerAngles.z) > 300) && ((rbHair3.transform.localEulerAngles.z) < 358) || (((rbHair3.transform.localEulerAngles.z) > 2) && ((rbHair3.transform.localEulerAngles.z) < 10)))
				rbHair3.AddRelativeTorque(0, 0, 7 * ((-lapTimeManager.carScript.velocity.x / lapTimeManager.carScript.topSpeed) + 1));
		}
	}
}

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
		// Needs an object named LapTimeManager in the scene, or this throws.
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
		hj.connectedBody = rb;
	}
	public virtual Vector3 GetHelmetPosition()
	{
		if (((int)lapTimeManager.carScript.chosenPassengerHeadInd) == 0)
			return new Vector3((float)(-0.19), (float)(-0.28));
		else if (((int)lapTimeManager.carScript.chosenPassengerHeadInd) == 1)
			return new Vector3((float)(-0.19), (float)(-0.29));
		else if (((int)lapTimeManager.carScript.chosenPassengerHeadInd) == 2)
			return new Vector3((float)(-0.16), (float)(-0.35));
		else if (((int)lapTimeManager.carScript.chosenPassengerHeadInd) == 3)
			return new Vector3((float)(-0.16), (float)(-0.3));
		else if (((int)lapTimeManager.carScript.chosenPassengerHeadInd) == 4)
			return new Vector3((float)(-0.215), (float)(-0.3));
		else
			return new Vector3((float)(-0.5), (float)(-0.2));
	}
	public virtual void WindForHair()
	{
		// wind effect of speed
		if (((bool)lapTimeManager.carScript.wheelie) || ((bool)lapTimeManager.carScript.throttle))
		{
			// Same band tests and torque values as the driver hair; change both together.
			if (((rbHair1.transform.localEulerAngles.z) < 10) || (((rbHair1.transform.localEulerAngles.z) > 345)))
				rbHair1.AddRelativeTorque(0, 0, (float)(-lapTimeManager.carScript.velocity.x * 0.5));
			if (((rbHair2.transform.localEulerAngles.z) < 10) || (((rbHair2.transform.localEulerAngles.z) > 345)))
				rbHair2.AddRelativeTorque(0, 0, (float)(-lapTimeManager.carScript.velocity.x * 0.5));
			if (((rbHair3.transform.localEulerAngles.z) < 10) || (((rbHair3.transform.localEulerAngles.z) > 325)))
				rbHair3.AddRelativeTorque(0, 0, (float)(-lapTimeManager.carScript.velocity.x * 0.5));
		}
		if ((!((bool)lapTimeManager.carScript.wheelie)) && (!((bool)lapTimeManager.carScript.throttle)))
		{
			if (((rbHair1.transform.localEulerAngles.z) > 300) && ((rbHair1.transform.localEulerAngles.z) < 358) || (((rbHair1.transform.localEulerAngles.z) > 2) && ((rbHair1.transform.localEulerAngles.z) < 10)))
				rbHair1.AddRelativeTorque(0, 0, (float)(9 * ((-lapTimeManager.carScript.velocity.x / lapTimeManager.carScript.topSpeed) + 1)));
			if (((rbHair2.transform.localEulerAngles.z) > 300) && ((rbHair2.transform.localEulerAngles.z) < 358) || (((rbHair2.transform.localEulerAngles.z) > 2) && ((rbHair2.transform.localEulerAngles.z) < 10)))
				rbHair2.AddRelativeTorque(0, 0, (float)(8 * ((-lapTimeManager.carScript.velocity.x / lapTimeManager.carScript.topSpeed) + 1)));
			if (((rbHair3.transform.localEulerAngles.z) > 300) && ((rbHair3.transform.localEulerAngles.z) < 358) || (((rbHair3.transform.localEulerAngles.z) > 2) && ((rbHair3.transform.localEulerAngles.z) < 10)))
				rbHair3.AddRelativeTorque(0, 0, (float)(7 * ((-lapTimeManager.carScript.velocity.x / lapTimeManager.carScript.topSpeed) + 1)));
		}
	}
}

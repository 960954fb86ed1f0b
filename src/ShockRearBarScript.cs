/*
 * Each frame moves the rear bar onto the rear wheel's centre and turns it about z to point toward
 * ShockRearBarEndPoint. All three transforms are found by name in Start. The angle is asin of the
 * vertical offset over the distance, and the signs of the two offsets then place it in the right
 * quadrant of a full circle.
 */
using UnityEngine;
[System.Serializable]
public class ShockRearBarScript : MonoBehaviour{
		public Transform rearBar;
		public Transform rearWheelCenterPoint;
		public Transform rearBarEndPoint;
		float kat1 = 0f;
		float kat2 = 0f;
		float hypo = 0f;
		float angle = 0f;
		Quaternion rotation;
		int kat1Sign = 0;
		int kat2Sign = 0;
		float diff1 = 0f;
		float diff2 = 0f;
	public ShockRearBarScript(){}
	public virtual void Start (){
		rearBar = GameObject.Find("ShockRearBar").transform;
		rearWheelCenterPoint = GameObject.Find("SpriteWheelRearA").transform;
		rearBarEndPoint = GameObject.Find("ShockRearBarEndPoint").transform;
	}
	public virtual void Update (){
			rearBar.position = rearWheelCenterPoint.position;
			diff1 = rearBarEndPoint.position.x - rearWheelCenterPoint.position.x;
			diff2 = rearBarEndPoint.position.y - rearWheelCenterPoint.position.y;
			kat1Sign = (int)Mathf.Sign(diff1);
			kat2Sign = (int)Mathf.Sign(diff2);
			kat1 = Mathf.Abs(diff1);
			kat2 = Mathf.Abs(diff2);
			hypo = Mathf.Sqrt(kat1 * kat1 + kat2 * kat2);
			// Gives 0 to 90 degrees in radians; the later factor 360/(2π) converts it to degrees.
			angle = Mathf.Asin(kat2 / hypo);
			// Mathf.Sign returns 1 for 0, so zero offsets take the non-negative branches. Example:
			// offset (-1, 1) gives 45 degrees, and negative x with non-negative y yields 180 - 45
			// = 135.
			if (kat1Sign >= 0)
			{
				if (kat2Sign >= 0) rotation.eulerAngles = new UnityEngine.Vector3(0, 0, angle * (360f / (2f * Mathf.PI)));
				else if (kat2Sign < 0) rotation.eulerAngles = new UnityEngine.Vector3(0, 0, -angle * (360f / (2f * Mathf.PI)));
			}
			else if (kat1Sign < 0)
			{
				if (kat2Sign >= 0) rotation.eulerAngles = new UnityEngine.Vector3(0, 0, 180 - angle * (360f / (2f * Mathf.PI)));
				else if (kat2Sign < 0) rotation.eulerAngles = new UnityEngine.Vector3(0, 0, 180 + angle * (360f / (2f * Mathf.PI)));
			}
			rearBar.rotation = rotation;
	}
	public virtual void Main(){}
}

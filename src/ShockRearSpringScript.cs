/*
 * Each frame places the rear spring on the rear wheel's centre and rotates it about z so it points
 * at ShockRearSpringEndPoint, using transforms found by name in Start. The angle comes from asin
 * of the vertical offset over the straight-line distance. The signs of the x and y offsets then
 * map that 0–90 degree value onto the full circle.
 */
using UnityEngine;
[System.Serializable]
public class ShockRearSpringScript : MonoBehaviour{
		public Transform rearSpring;
		public Transform rearWheelCenterPoint;
		public Transform rearSpringEndPoint;
		float kat1 = 0f;
		float kat2 = 0f;
		float hypo = 0f;
		float angle = 0f;
		Quaternion rotation;
		int kat1Sign = 0;
		int kat2Sign = 0;
		float diff1 = 0f;
		float diff2 = 0f;
	public ShockRearSpringScript(){}
	public virtual void Start (){
		rearSpring = GameObject.Find("ShockRearSpring").transform;
		rearWheelCenterPoint = GameObject.Find("SpriteWheelRearA").transform;
		rearSpringEndPoint = GameObject.Find("ShockRearSpringEndPoint").transform;
	}
	public virtual void Update (){
			rearSpring.position = rearWheelCenterPoint.position;
			diff1 = rearSpringEndPoint.position.x - rearWheelCenterPoint.position.x;
			diff2 = rearSpringEndPoint.position.y - rearWheelCenterPoint.position.y;
			kat1Sign = (int)Mathf.Sign(diff1);
			kat2Sign = (int)Mathf.Sign(diff2);
			kat1 = Mathf.Abs(diff1);
			kat2 = Mathf.Abs(diff2);
			hypo = Mathf.Sqrt(kat1 * kat1 + kat2 * kat2);
			angle = Mathf.Asin(kat2 / hypo);
			// Example: offset (-3, -4) gives distance 5 and asin(0.8) of about 53.13 degrees;
			// negative x and y give 180 + 53.13 = 233.13. Offset (1, -1) gives -45.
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
			rearSpring.rotation = rotation;
	}
	public virtual void Main(){}
}

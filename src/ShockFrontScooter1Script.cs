/*
 * Each frame copies the local x and y of the object named WheelFront onto this object's local
 * position, keeping its own z, so it follows the wheel.
 */
using UnityEngine;
[System.Serializable]
public class ShockFrontScooter1Script : MonoBehaviour{
	public GameObject WheelFront;
	public ShockFrontScooter1Script(){}
	public virtual void Awake (){
		WheelFront = GameObject.Find("WheelFront");
	}
	public virtual void Update (){
		Vector3 position = gameObject.transform.localPosition;
		position.x = WheelFront.transform.localPosition.x;
		position.y = WheelFront.transform.localPosition.y;
		gameObject.transform.localPosition = position;
	}
	public virtual void Main(){}
}

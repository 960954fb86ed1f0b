/*
 * Each frame copies the local x and y of the object named WheelFrontCarAI onto this object,
 * keeping its own z, so the shock tracks that wheel.
 */
using UnityEngine;
[System.Serializable]
public class ShockFrontCarAI : MonoBehaviour{
	public GameObject WheelFront;
	public ShockFrontCarAI(){}
	public virtual void Awake (){
		WheelFront = GameObject.Find("WheelFrontCarAI");
	}
	public virtual void Update (){
		Vector3 position = gameObject.transform.localPosition;
		position.x = WheelFront.transform.localPosition.x;
		position.y = WheelFront.transform.localPosition.y;
		gameObject.transform.localPosition = position;
	}
	public virtual void Main(){}
}

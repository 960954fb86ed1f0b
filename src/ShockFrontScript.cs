/*
 * Keeps this object's local x and y equal to those of the object named WheelFront every frame,
 * leaving z unchanged so it tracks the wheel.
 */
using UnityEngine;
[System.Serializable]
public class ShockFrontScript : MonoBehaviour{
	public GameObject WheelFront;
	public ShockFrontScript(){}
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

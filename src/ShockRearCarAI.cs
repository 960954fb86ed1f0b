/*
 * Each frame pins its object's local position to x -0.68 and y -0.42, leaving z unchanged.
 */
using UnityEngine;
[System.Serializable]
public class ShockRearCarAI : MonoBehaviour{
		public GameObject WheelRear;
	public ShockRearCarAI(){}
	public virtual void Awake (){
		WheelRear = GameObject.Find("WheelRearCarAI");
	}
	public virtual void Update (){
		Vector3 position = gameObject.transform.localPosition;
		position.x = -0.68f;
		position.y = -0.42f;
		gameObject.transform.localPosition = position;
	}
	public virtual void Main(){}
}

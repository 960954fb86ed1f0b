/*
 * Looks up the scene objects named WheelRR and Car0 in Awake and stores them in its public fields.
 */
using UnityEngine;
[System.Serializable]
public class ShockRearPointAScript : MonoBehaviour{
		public GameObject WheelRR;
		public GameObject Motocross;
		public float PreviousY;
	public ShockRearPointAScript(){}
	public virtual void Awake (){
		WheelRR = GameObject.Find("WheelRR");
		Motocross = GameObject.Find("Car0");
	}
	public virtual void Update (){
	}
	public virtual void Main(){}
}

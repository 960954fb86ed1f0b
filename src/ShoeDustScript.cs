/*
 * Drives one of two shoe dust particle emitters on the car script, picked by the trigger object's
 * name. Ground-layer trigger contacts switch emission on while the car's x velocity is above 7.5
 * and off below it or on exit. Each physics step a downward raycast also switches emission off
 * once no surface lies within 0.75 units.
 */
using UnityEngine;

[System.Serializable]
public class ShoeDustScript : MonoBehaviour {
	public LapTimeManagerScript lapTimeManager;
	CarScript scriptForCar;
	float velXLimit;
	CapsuleCollider thisCollider;
	RaycastHit hit;
	Vector3 ColliderCenterPoint;
	float dist;
	int parentBikerPosInd;

	/// <summary>
	/// Caches the manager in Awake because Start reads carScript from it.
	/// </summary>
	public virtual void  Awake (){
		lapTimeManager = (LapTimeManagerScript)GameObject.Find ("LapTimeManager").GetComponent (typeof(LapTimeManagerScript));
	}
	public virtual void  Start (){
		scriptForCar = lapTimeManager.carScript;
		velXLimit = 7.5f;
		thisCollider = (CapsuleCollider)collider;
		// Only these two names set an index; any other name leaves it 0, so every handler below
		// does nothing for that object.
		if (thisCollider.gameObject.name == "ShoeDustSpot") parentBikerPosInd = 4; else if (thisCollider.gameObject.name == "ShoeDustSpot6") parentBikerPosInd = 6;
		dist = 0.75f;
	}
	public virtual void  OnTriggerEnter ( Collider other  ){
		// Enter only ever switches emission on; slow contact leaves it unchanged until
		// OnTriggerStay runs.
		if (other.gameObject.layer == lapTimeManager.layerGround || other.gameObject.layer == lapTimeManager.layerGroundDirt1 || other.gameObject.layer == lapTimeManager.layerGroundTarmac1 || other.gameObject.layer == lapTimeManager.layerTrackObject) if (scriptForCar.velocity.x > velXLimit) if (parentBikerPosInd == 4) scriptForCar.shoeDustPE.emit = true; else if (parentBikerPosInd == 6) scriptForCar.shoeDustPE6.emit = true;
	}
	public virtual void  OnTriggerStay ( Collider other  ){
		// Re-checked every physics step during contact, so emission follows the speed as it
		// crosses 7.5 in either direction.
		if (other.gameObject.layer == lapTimeManager.layerGround || other.gameObject.layer == lapTimeManager.layerGroundDirt1 || other.gameObject.layer == lapTimeManager.layerGroundTarmac1 || other.gameObject.layer == lapTimeManager.layerTrackObject) {
			if (scriptForCar.velocity.x > velXLimit) {
				if (parentBikerPosInd == 4) scriptForCar.shoeDustPE.emit = true; else if (parentBikerPosInd == 6) scriptForCar.shoeDustPE6.emit = true;
			} else {
				if (parentBikerPosInd == 4) scriptForCar.shoeDustPE.emit = false; else if (parentBikerPosInd == 6) scriptForCar.shoeDustPE6.emit = false;
			}
		}
	}
	public virtual void  OnTriggerExit ( Collider other  ){
		// Leaving any of the four ground layers turns emission off, even if another ground
		// collider is still touching; the next OnTriggerStay can switch it back on.
		if (other.gameObject.layer == lapTimeManager.layerGround || other.gameObject.layer == lapTimeManager.layerGroundDirt1 || other.gameObject.layer == lapTimeManager.layerGroundTarmac1 || other.gameObject.layer == lapTimeManager.layerTrackObject) if (parentBikerPosInd == 4) scriptForCar.shoeDustPE.emit = false; else if (parentBikerPosInd == 6) scriptForCar.shoeDustPE6.emit = false;
	}
	public virtual void  FixedUpdate (){
		if (parentBikerPosInd == 4) {
			if (scriptForCar.shoeDustPE.emit) {
				// Converts the capsule's local centre to world space so the ray starts from the
				// collider's real position; with no hit within 0.75 units downward, emission stops
				// whatever the trigger state is.
				ColliderCenterPoint = thisCollider.transform.TransformPoint (thisCollider.center);
				if (!(Physics.Raycast (ColliderCenterPoint, -Vector3.up, out hit, dist))) scriptForCar.shoeDustPE.emit = false;
			}
		} else if (parentBikerPosInd == 6) if (scriptForCar.shoeDustPE6.emit) {
			ColliderCenterPoint = thisCollider.transform.TransformPoint (thisCollider.center);
			if (!(Physics.Raycast (ColliderCenterPoint, -Vector3.up, out hit, dist))) scriptForCar.shoeDustPE6.emit = false;
		}
	}
	public virtual void  Main (){}
}

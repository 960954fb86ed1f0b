/*
 * Sets the car script's kipinoi flag while this trigger touches any of the four ground or track
 * layers, and clears it on exit.
 */
using UnityEngine;

[System.Serializable]
public class SparkleSpotScript : MonoBehaviour {
	public LapTimeManagerScript lapTimeManager;
	CarScript scriptForCar;

	public virtual void  Awake (){
		lapTimeManager = (LapTimeManagerScript)GameObject.Find ("LapTimeManager").GetComponent (typeof(LapTimeManagerScript));
	}
	public virtual void  Start (){
		scriptForCar = lapTimeManager.carScript;
	}
	public virtual void  OnTriggerEnter ( Collider other  ){
		if (other.gameObject.layer == lapTimeManager.layerGround || other.gameObject.layer == lapTimeManager.layerGroundDirt1 || other.gameObject.layer == lapTimeManager.layerGroundTarmac1 || other.gameObject.layer == lapTimeManager.layerTrackObject) scriptForCar.kipinoi = true;
	}
	/// <summary>
	/// Stay runs every physics step during contact, so it sets the flag again after an exit from
	/// one ground collider while another is still touching.
	/// </summary>
	public virtual void  OnTriggerStay ( Collider other  ){
		if (other.gameObject.layer == lapTimeManager.layerGround || other.gameObject.layer == lapTimeManager.layerGroundDirt1 || other.gameObject.layer == lapTimeManager.layerGroundTarmac1 || other.gameObject.layer == lapTimeManager.layerTrackObject) scriptForCar.kipinoi = true;
	}
	public virtual void  OnTriggerExit ( Collider other  ){
		if (other.gameObject.layer == lapTimeManager.layerGround || other.gameObject.layer == lapTimeManager.layerGroundDirt1 || other.gameObject.layer == lapTimeManager.layerGroundTarmac1 || other.gameObject.layer == lapTimeManager.layerTrackObject) scriptForCar.kipinoi = false;
	}
	public virtual void  Main (){}
}

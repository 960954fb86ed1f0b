/*
 * Caches the lap time manager, found by object name, when it wakes; its trigger callback has an
 * empty body.
 */
using UnityEngine;

[System.Serializable]
public class StartLineScript : MonoBehaviour {
	public LapTimeManagerScript LapTimeManager;

	public virtual void  Awake (){
		LapTimeManager = (LapTimeManagerScript)GameObject.Find ("LapTimeManager").GetComponent (typeof(LapTimeManagerScript));
	}
	
	public virtual void  OnTriggerEnter ( Collider other  ){}
	public virtual void  Main (){}
}

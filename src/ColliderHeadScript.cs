/*
 * Makes a trigger hit on a rider's head end the ride with a ragdoll. A hit on a ground, dirt,
 * tarmac or track-object layer hides the seated rider and puts a ragdoll in its world pose. Awake
 * looks up the lap time manager, and Start copies the car script from it, so the manager must hold
 * its car before Start runs. bikerType decides whether the driver or the passenger objects and
 * voice are used. gameEnd, once true, blocks any further crash handling on this component.
 */
using UnityEngine ;

[System.Serializable]
public class ColliderHeadScript : MonoBehaviour {
	/// <summary>
	/// Located by name in Awake; it provides the car script, the crash layers, the camera script,
	/// the finish flag and the sfx switch.
	/// </summary>
	public	LapTimeManagerScript	lapTimeManager ;
	/// <summary>
	/// False until the first crash; while true, OnTriggerEnter returns without doing anything.
	/// </summary>
	public	bool	gameEnd ;
	/// <summary>
	/// Copied from the manager in Start; the crash code goes through it to reach the rider, the
	/// passenger and the ragdolls.
	/// </summary>
	private	CarScript	scriptForCar ;

	private	Transform	bikerTf ;
	private	GameObject	bikerGO ;
	private	Transform	bikerRagdollTf ;
	private	GameObject	bikerRagdollGO ;

	private	Transform	passengerTf ;
	private	GameObject	passengerGO ;
	private	Transform	passengerRagdollTf ;
	private	GameObject	passengerRagdollGO ;

	/// <summary>
	/// Selects the driver or passenger path; a value that is neither leaves Start and
	/// OnTriggerEnter without effect.
	/// </summary>
	public	BikerType	bikerType ;
	/// <summary>
	/// Chosen in Start from children of the main camera by character type; for a type that is
	/// neither Female nor Male, the inspector value stays.
	/// </summary>
	public	AudioSource	arghAS ;
	
	public virtual void Awake (){
		// Runs before Start, so the manager reference is ready there; a missing LapTimeManager
		// object makes Find return null and this line throw.
		lapTimeManager = (LapTimeManagerScript)GameObject.Find("LapTimeManager").GetComponent(typeof(LapTimeManagerScript));		
	}
	
	public virtual void  Start (){
		// Captured once; a car script assigned to the manager after this point is not picked up.
		scriptForCar = lapTimeManager.carScript ;
		if (bikerType == BikerType.Driver){
			bikerTf = scriptForCar.bikerPosGOCurr.transform;
			bikerGO = scriptForCar.bikerPosGOCurr ;
			bikerRagdollTf = scriptForCar.bikerRagdoll.transform ;
			bikerRagdollGO = scriptForCar.bikerRagdoll ;
			// Female uses index 4 and Male index 5 under the camera's child at index 1; those
			// children must be present or GetChild fails.
			if (lapTimeManager.bikerColorTrackScript.bikerCharacterType == CharacterType.Female)
				arghAS = (AudioSource)((Transform)Camera.main.GetComponent(typeof(Transform))).GetChild(1).GetChild(4).GetComponent(typeof(AudioSource));
			else if(lapTimeManager.bikerColorTrackScript.bikerCharacterType == CharacterType.Male)
				arghAS = (AudioSource)((Transform)Camera.main.GetComponent(typeof(Transform))).GetChild(1).GetChild(5).GetComponent(typeof(AudioSource));
		}
		else if(bikerType == BikerType.Passenger){
			passengerTf = scriptForCar.passengerPosGOCurr.transform;
			passengerGO = scriptForCar.passengerPosGOCurr ;
			passengerRagdollTf = scriptForCar.passengerRagdoll.transform ;
			passengerRagdollGO = scriptForCar.passengerRagdoll ;
			if (lapTimeManager.passengerColorTrackScript.passengerCharacterType == CharacterType.Female)
				arghAS = (AudioSource)((Transform)Camera.main.GetComponent(typeof(Transform))).GetChild(1).GetChild(4).GetComponent(typeof(AudioSource));
			else if(lapTimeManager.passengerColorTrackScript.passengerCharacterType == CharacterType.Male)
				arghAS = (AudioSource)((Transform)Camera.main.GetComponent(typeof(Transform))).GetChild(1).GetChild(5).GetComponent(typeof(AudioSource));
		}
	}
	
	
	/// <summary>
	/// Fires when a collider enters this trigger; a crash-layer hit swaps the rider for a ragdoll,
	/// may end the race, and may play a sound.
	/// </summary>
	public virtual void OnTriggerEnter ( Collider  other  ){
		if (bikerType == BikerType.Driver){
			if (gameEnd == false){
				// Four layers count as a crash: ground, dirt, tarmac and track object; any other
				// layer does nothing.
				if (other.gameObject.layer == lapTimeManager.layerGround || other.gameObject.layer == lapTimeManager.layerGroundDirt1 || other.gameObject.layer == lapTimeManager.layerGroundTarmac1 || other.gameObject.layer == lapTimeManager.layerTrackObject){
					gameEnd = true ;
					// Position and rotation are saved while the rider is still active so the
					// ragdoll can copy them.
					Vector3  pos  =  scriptForCar.bikerPosGOCurr.transform.position ;
					Quaternion  quat  =  scriptForCar.bikerPosGOCurr.transform.rotation ;
					scriptForCar.bikerPosGOCurr.SetActive(false);
					scriptForCar.bikerRagdoll.SetActive(true);
					// Detached from the car so the ragdoll stays behind instead of moving with it.
					scriptForCar.bikerRagdoll.transform.parent = null ;
					scriptForCar.bikerRagdoll.transform.position = pos ;
					// Raises the ragdoll by 0.3 units: a rider at y 2.0 places it at y 2.3.
					Vector3  pos2  =  scriptForCar.bikerRagdoll.transform.position ;
					pos2.y = scriptForCar.bikerRagdoll.transform.position.y + 0.3f ;
					scriptForCar.bikerRagdoll.transform.position = pos2 ;
					scriptForCar.bikerRagdoll.transform.rotation = quat ;
					// The camera switch and EndGame run only if the player has not finished; a
					// crash after the finish still shows the ragdoll.
					if (lapTimeManager.raceFinishedForPlayer == false){
						lapTimeManager.scriptForCamera.target = scriptForCar.bikerRagdoll.transform ;
						scriptForCar.EndGame() ;
					}
					// Sound plays only when the sfx switch is on.
					if (lapTimeManager.touchManager2.sfx)
						arghAS.PlayOneShot(arghAS.clip) ;
				}
			}	
		}
		else if (bikerType == BikerType.Passenger){
			// Mirrors the driver path using the passenger's seated object and ragdoll; this
			// component's own gameEnd guards it.
			if (gameEnd == false){
				if (other.gameObject.layer == lapTimeManager.layerGround || other.gameObject.layer == lapTimeManager.layerGroundDirt1 || other.gameObject.layer == lapTimeManager.layerGroundTarmac1 || other.gameObject.layer == lapTimeManager.layerTrackObject){
					gameEnd = true ;
					Vector3  pos  =  scriptForCar.passengerPosGOCurr.transform.position ;
					Quaternion  quat  =  scriptForCar.passengerPosGOCurr.transform.rotation ;	
					scriptForCar.passengerPosGOCurr.SetActive(false) ;	
					scriptForCar.passengerRagdoll.SetActive(true);
					scriptForCar.passengerRagdoll.transform.parent = null ;
					scriptForCar.passengerRagdoll.transform.position = pos ;
					Vector3  pos2  =  scriptForCar.passengerRagdoll.transform.position ;
					pos2.y = scriptForCar.passengerRagdoll.transform.position.y + 0.3f ;
					scriptForCar.passengerRagdoll.transform.position = pos2 ;
					scriptForCar.passengerRagdoll.transform.rotation = quat ;
					if (lapTimeManager.raceFinishedForPlayer == false){
						lapTimeManager.scriptForCamera.target = scriptForCar.passengerRagdoll.transform ;
						scriptForCar.EndGame() ;
					}
					if (lapTimeManager.touchManager2.sfx)
						arghAS.PlayOneShot(arghAS.clip) ;
				}
			}
		}
	}

	/// <summary>
	/// Has no body, so calling it does nothing.
	/// </summary>
	public virtual void Main (){}
}

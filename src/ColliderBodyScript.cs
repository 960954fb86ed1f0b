/*
 * Turns a trigger hit on a rider's body into a crash. When the trigger touches a ground, dirt,
 * tarmac or track-object layer, the visible rider is hidden and a ragdoll is put in its pose.
 * Awake finds the lap time manager, and Start then reads the current car script from it, so Start
 * relies on Awake and on the manager already holding its car. bikerType picks the driver or the
 * passenger set of objects and character type. Once gameEnd is set, later triggers on this
 * component are ignored until it is cleared.
 */
using UnityEngine ;

[System.Serializable]
public class ColliderBodyScript : MonoBehaviour {
	/// <summary>
	/// Found by name in Awake; it supplies the car script, the four crash layers, the camera
	/// script, the finish flag and the sound setting.
	/// </summary>
	public	LapTimeManagerScript	lapTimeManager ;
	/// <summary>
	/// Starts false; the first qualifying trigger sets it, and while it is true every later trigger
	/// is ignored.
	/// </summary>
	public	bool	gameEnd ;
	/// <summary>
	/// Taken from the manager in Start; every crash step reaches the rider and ragdoll objects
	/// through it.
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
	/// Chooses the driver or passenger branch in Start and OnTriggerEnter; any other value makes
	/// both methods do nothing.
	/// </summary>
	public	BikerType	bikerType ;
	/// <summary>
	/// Set in Start from the main camera's children by character type; if the type is neither
	/// Female nor Male, it keeps its inspector value.
	/// </summary>
	public	AudioSource	arghAS ;

	public virtual void Awake (){
		// Awake runs before any Start, so the manager exists when Start reads it; if no object is
		// named LapTimeManager, Find returns null and this line throws.
		lapTimeManager = (LapTimeManagerScript)GameObject.Find("LapTimeManager").GetComponent(typeof(LapTimeManagerScript));	
	}
	
	public virtual void  Start (){
		// Read once here, so the manager must already have its car script when Start runs.
		scriptForCar = lapTimeManager.carScript ;
		if (bikerType == BikerType.Driver){
			bikerTf = scriptForCar.bikerPosGOCurr.transform;
			bikerGO = scriptForCar.bikerPosGOCurr ;
			bikerRagdollTf = scriptForCar.bikerRagdoll.transform ;
			bikerRagdollGO = scriptForCar.bikerRagdoll ;
			// Female takes child 4 and Male child 5 of the camera's child at index 1; those
			// children must exist or GetChild fails.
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
	/// Called when another collider enters this trigger; it hides the rider, drops a ragdoll in the
	/// same pose and may end the race.
	/// </summary>
	public virtual void OnTriggerEnter ( Collider  other  ){
		if (bikerType == BikerType.Driver){	
			if (gameEnd == false){
				// Only ground, dirt, tarmac and track-object layers count as a crash; any other
				// layer is ignored.
				if (other.gameObject.layer == lapTimeManager.layerGround || other.gameObject.layer == lapTimeManager.layerGroundDirt1 || other.gameObject.layer == lapTimeManager.layerGroundTarmac1 || other.gameObject.layer == lapTimeManager.layerTrackObject){
					gameEnd = true ;
					// The pose is read before the rider is deactivated so the ragdoll can take its
					// place exactly.
					Vector3  pos  =  scriptForCar.bikerPosGOCurr.transform.position ;
					Quaternion  quat  =  scriptForCar.bikerPosGOCurr.transform.rotation ;
					scriptForCar.bikerPosGOCurr.SetActive(false);
					scriptForCar.bikerRagdoll.SetActive(true);
					// Unparenting stops the ragdoll from moving with the car after the crash.
					scriptForCar.bikerRagdoll.transform.parent = null ;
					scriptForCar.bikerRagdoll.transform.position = pos ;
					// Lifts the ragdoll 0.3 units above the rider's position: a rider at y 1.2
					// leaves the ragdoll at y 1.5.
					Vector3  pos2  =  scriptForCar.bikerRagdoll.transform.position ;
					pos2.y = scriptForCar.bikerRagdoll.transform.position.y + 0.3f ;
					scriptForCar.bikerRagdoll.transform.position = pos2 ;
					scriptForCar.bikerRagdoll.transform.rotation = quat ;
					// Camera follow and EndGame happen only while the player's race is still
					// running; after the finish the ragdoll still appears but EndGame is not
					// called.
					if (lapTimeManager.raceFinishedForPlayer == false){
						lapTimeManager.scriptForCamera.target = scriptForCar.bikerRagdoll.transform ;
						scriptForCar.EndGame() ;
					}
					// The scream plays only when the sfx setting is on.
					if (lapTimeManager.touchManager2.sfx)
						arghAS.PlayOneShot(arghAS.clip) ;
				}
			}	
		}
		else if (bikerType == BikerType.Passenger){
			// Same sequence as the driver branch but on the passenger objects; this component's
			// gameEnd is separate from any other collider's flag.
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
	/// Empty body; calling it has no effect.
	/// </summary>
	public virtual void Main (){}
}

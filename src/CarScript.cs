/*
 * Drives a player-controlled motorbike or bicycle made of one rigidbody and Unity wheel colliders.
 * Awake finds scene objects by name and sets up the rider poses. Start loads one row of tuning
 * numbers for the chosen vehicle. FixedUpdate reads the touch buttons each physics step and turns
 * them into motor torque, brake torque, friction changes, forces and torques, backing each main
 * wheel with five helper wheel colliders. Two control schemes, picked through the lap time
 * manager's touch manager, map the same buttons to different burnout, wheelie, throttle, braking
 * and coasting routines. The rest of each step clamps speed, drives dust, dirt, smoke, exhaust and
 * spark particles and looping sounds, and throws the rider ragdolls off on a sudden loss of speed,
 * which ends the race through the lap time manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CarScript : FirstScript 
{
	/// <summary>
	/// Found by name in Awake. Its touchManager2 supplies every button state, the wheelie mode and
	/// the sfx flag. It also holds the race started and finished flags that this script reads and
	/// writes.
	/// </summary>
	public LapTimeManagerScript lapTimeManager;

	/// <summary>
	/// Main front wheel collider. Several checks (EndGame2, SlowDown, the slowdown routines, the
	/// airborne brake) look only at this one, while FrontWheelIsGrounded also counts the five
	/// helpers below.
	/// </summary>
	public WheelCollider wheelColliderFront;
	public WheelCollider wheelColliderFrontHelper1;
	public WheelCollider wheelColliderFrontHelper2;
	public WheelCollider wheelColliderFrontHelper3;
	public WheelCollider wheelColliderFrontHelper4;
	public WheelCollider wheelColliderFrontHelper5;

	/// <summary>
	/// Main rear wheel collider, which gets the largest share of motor torque. RearWheelIsGrounded
	/// counts it together with its five helpers, but dirt and some sound checks read only this
	/// collider.
	/// </summary>
	public WheelCollider wheelColliderRear;
	public WheelCollider wheelColliderRearHelper1;
	public WheelCollider wheelColliderRearHelper2;
	public WheelCollider wheelColliderRearHelper3;
	public WheelCollider wheelColliderRearHelper4;
	public WheelCollider wheelColliderRearHelper5;

	/// <summary>
	/// Rear forward-friction stiffness as set in the scene, read in Start. FixedUpdate writes it
	/// back at the start of every step, so any rear stiffness change lasts only one step unless the
	/// same step sets it again.
	/// </summary>
	public float wheelRearFwFrictionDft;

	public GameObject colliderSphereFrontGO;
	public SphereCollider colliderSphereFront;
	public GameObject colliderSphereRearGO;

	public ParticleEmitter wheelDustRear;
	public ParticleEmitter particleWheelRearDirt;
	public ParticleEmitter shoeDustPE;
	public ParticleEmitter shoeDustPE6;

	/// <summary>
	/// When true, doRearWheelBurning creates no smoke and only switches emission off.
	/// </summary>
	public bool wheelIsExploded;
	/// <summary>
	/// Scratch copy of the first smoke animator's colour keys, rewritten on every burnout step. It
	/// needs at least five entries because indices 0 to 4 are written.
	/// </summary>
	public Color[] modifiedWheelSmokeColors;
	public ParticleAnimator wheelSmokeRearParticleAnimator1;
	public ParticleAnimator wheelSmokeRearParticleAnimator2;

	public SpriteRenderer spriteWheelRear;
	public Sprite spriteWheelRearRim;
	public SpriteRenderer spriteWheelRearBack;
	public Sprite spriteWheelRearBackRim;

	public ParticleEmitter wheelSmokeRear1Prefab;
	public ParticleEmitter wheelSmokeRear2Prefab;
	/// <summary>
	/// Live smoke instances cloned from the two prefabs when a burnout begins and parented to this
	/// transform. The previous pair is destroyed first, so at most one pair exists.
	/// </summary>
	public ParticleEmitter wheelSmokeRear1;
	public ParticleEmitter wheelSmokeRear2;
	/// <summary>
	/// Time.time when the current burnout began. isSetStartTimeBurning marks that this burnout's
	/// smoke pair already exists, and it is cleared as soon as the burnout stops.
	/// </summary>
	public float startTimeBurning;
	public bool isSetStartTimeBurning;
	public Transform wheelSmokeRearSpot;

	public ParticleEmitter exhaustParticles;
	public ParticleEmitter exhaustParticles2;

	/// <summary>
	/// Table value from Start. motorTorque is the working value that every torque routine reads,
	/// and it starts equal to the default.
	/// </summary>
	public float motorTorqueDefault;
	public float motorTorque;

	/// <summary>
	/// Centre-of-mass parts from table columns 8 to 10. Start and the rider poses shift X, and a
	/// change reaches the body only where rigidbody.centerOfMass is assigned again.
	/// </summary>
	private float centerOfMassX;
	private float centerOfMassY;
	private float centerOfMassZ;

	public GameObject bikerRagdoll;
	public GameObject bikerRagdollBody;
	public GameObject passenger;
	public GameObject passengerRagdoll;
	public GameObject passengerRagdollBody;

	public ParticleEmitter takaLokariKipina1;
	public ParticleEmitter takaLokariKipina2;
	/// <summary>
	/// While true, doKipinointi emits sparks from both emitters and DoScrapingSound plays its loop.
	/// </summary>
	public bool kipinoi;

	/// <summary>
	/// Input flags for the current step. FixedUpdate clears them at the start of each step and
	/// refills them from the touch manager only while inputEnabled is true.
	/// </summary>
	public bool wheelie;
	public bool throttle;
	public bool brake;
	public bool jump;
	/// <summary>
	/// Jump button latch. It is set when a press starts a Jump coroutine and cleared once the
	/// button is released, so holding the button gives a single jump.
	/// </summary>
	public bool oneJumpClick;
	/// <summary>
	/// Raw trick button states. The matching Once flags latch each press, so UpdateBikerPosition
	/// runs once per press and not once per step.
	/// </summary>
	public bool trick1Switch;
	public bool trick2Switch;
	public bool trick1SwitchOnce;
	public bool trick2SwitchOnce;
	/// <summary>
	/// Gates all button handling in FixedUpdate. EndGame and EndGame2 set it false, after which
	/// every step runs SlowDown instead.
	/// </summary>
	public bool inputEnabled;

	public Transform sparkleSpot;
	/// <summary>
	/// Makes the race start happen once. Free mode sets raceStartedForPlayer on the first wheelie
	/// or throttle step. Normal mode calls StartGame once the front wheel has risen high enough.
	/// </summary>
	public bool callThisOnlyOnce1;
	/// <summary>
	/// World Y that the main front collider must exceed while off the ground before normal mode
	/// starts the race. Start sets it to 10.75.
	/// </summary>
	public float wheelColliderFrontYLimitForStartWheeling;

	public float brakeTorque;
	public float brakeTorqueSpecial;
	public float brakeTorqueSpecialMinRatio;
	public float topSpeed;
	public float maxAngularVelocity;
	public float startRotationForce;
	public float mainRotatingForce;
	public float slowSpeedForwardForceLimit;
	public float slowSpeedForwardForce;
	public float dynamicCOMY;
	public float frontStartStiffness;
	public float wheelSmokeRearMaxSize;
	public float helperRotationWhenThrottlingFreeMode;
	public float gaugeSpeedMultiplier;
	public float wheelBurningMultiplier;
	public float endGameStiffnessMax;
	public float endGameBrakeTorque;
	public float endGameBrakeTorqueInc;
	public float endGameBrakeTorqueMax;

	private List<float[]> trackSettings;
	
	public int layerGround;
	/// <summary>
	/// Single-bit layer mask built from layerGround in Awake.
	/// </summary>
	public int layerMaskGround;

	/// <summary>
	/// True during the 0.5 s window after a jump press. While it is set, both speed caps are
	/// skipped and DoWheelie uses its airborne torque and drag decay.
	/// </summary>
	public bool jumping;

	/// <summary>
	/// Body velocity taken at the start of FixedUpdate. RestrictTopSpeed refreshes it after
	/// clamping, and Jump builds the new velocity from it.
	/// </summary>
	public Vector3 velocity;
	public float velocityMagnitude;

	//variables					
	public HingeJoint keskio;
	/// <summary>
	/// One float row per vehicle, indexed by chosenCarInd. Start adds rows 0 to 36, and
	/// SetDefaultSettingsHelper reads columns 1, 3 and 8 again on every pose change.
	/// </summary>
	public List<float[]> carSettings = new List<float[]>();

	/// <summary>
	/// Index of the active rider pose in bikerPosGOs. maxBikerPosInd is that list's count, which is
	/// 7 for the motorbike.
	/// </summary>
	public int chosenBikerPosInd;
	public int maxBikerPosInd;
	/// <summary>
	/// Pose objects in index order. bikerPosGOCurr is the active one, whose transform the ragdoll
	/// copies on a crash.
	/// </summary>
	public List<GameObject> bikerPosGOs;
	public GameObject  bikerPosGOCurr;

	/// <summary>
	/// Rigidbody on child 1 of the current pose. HoldBikerUp pushes it every step, and a thrown
	/// ragdoll takes its velocity.
	/// </summary>
	public Rigidbody bikerBodyRbCurr;
	
	/// <summary>
	/// For each pose, the capsule colliders on children 0 and 1. Only the list at chosenBikerPosInd
	/// is enabled; the numbered lists are the same objects held in the outer list.
	/// </summary>
	public List<List<CapsuleCollider>> bikerBodyAndHeadAllColls;
	public List<CapsuleCollider> bikerBodyAndHead0Colls;
	public List<CapsuleCollider> bikerBodyAndHead1Colls;
	public List<CapsuleCollider> bikerBodyAndHead2Colls;
	public List<CapsuleCollider> bikerBodyAndHead3Colls;
	public List<CapsuleCollider> bikerBodyAndHead4Colls;
	public List<CapsuleCollider> bikerBodyAndHead5Colls;
	public List<CapsuleCollider> bikerBodyAndHead6Colls;

	/// <summary>
	/// Extra shoe colliders that are enabled only while pose 4 (first list) or pose 6 (second list)
	/// is active.
	/// </summary>
	public List<CapsuleCollider> BikerPos4Shoe2Colls;
	public List<CapsuleCollider> BikerPos6ShoesColls;

	/// <summary>
	/// Passenger pose index (0 or 1) and the pose count. They follow the same scheme as the rider
	/// fields above.
	/// </summary>
	public int chosenPassengerPosInd;
	public int maxPassengerPosInd;
	public List<GameObject> passengerPosGOs;
	public GameObject  passengerPosGOCurr;
	
	public Rigidbody passengerBodyRbCurr;
	
	/// <summary>
	/// Per passenger pose, the colliders on children 0 and 1. Only the active pose's pair is on
	/// when two heads ride.
	/// </summary>
	public List<List<CapsuleCollider>> passengerBodyAndHeadAllColls;
	public List<CapsuleCollider> passengerBodyAndHead0Colls;
	public List<CapsuleCollider> passengerBodyAndHead1Colls;
	
	/// <summary>
	/// Passenger shoe colliders, enabled only in passenger pose 1.
	/// </summary>
	public List<CapsuleCollider> PassengerPos1ShoesColls;

	public bool wheelieBtnPressedFirstTime ;
	/// <summary>
	/// Set on the first step with wheelie or throttle held, so the speed gauge is shown only once.
	/// </summary>
	public bool wheelieOrThrottleBtnPressedFirstTime ;
	
	public VehicleType vehicleType;
	
	/// <summary>
	/// Speed from the last non-jumping step. RestrictTooFastAccelerations uses it as the base for
	/// its 10% growth limit.
	/// </summary>
	public float prevVelocityMagnitude;
	
	/// <summary>
	/// Fraction of topSpeed allowed while wheelie is held. DoWheelie's torque ramp also uses it.
	/// </summary>
	public float topSpeedWheelieRatio;

	/// <summary>
	/// Enabled on exactly the steps where brake is set.
	/// </summary>
	public SpriteRenderer brakingLightRend;

	/// <summary>
	/// Each flag is set on every step of its burnout branch. On the first step after that burnout
	/// ends, the flag gives one forward push of 15 (acceleration) and is cleared.
	/// </summary>
	public bool burnoutFreeWheelieJustStopped;
	public bool burnoutFreeThrottleJustStopped;
	public bool burnoutNormalWheelieJustStopped;
	
	public float topSpeedInWheeling;

	//needed for jumpHelper
	public float angularDragDft;
	/// <summary>
	/// Rear helper 5's default forward stiffness, read in Awake. DoBraking raises that helper's
	/// stiffness step by step, and FixedUpdate writes this value back whenever brake is not held.
	/// </summary>
	public float wCRearHelper5FFrictionSDft;
	/// <summary>
	/// Set by Jump to 20 and 0.98. DoWheelie multiplies the angular drag by the decrement on each
	/// airborne wheelie step, keeping it between angularDragDft and angularDragHigh.
	/// </summary>
	public float angularDragHigh;
	public float angularDragDecrement;
	
	/// <summary>
	/// True on steps where the matching burnout branch ran. DoBurningWheelSound plays skidLoop1
	/// while either one is set and both wheel groups are grounded.
	/// </summary>
	public bool isBurningWheelThrottle;
	public bool isBurningWheelWheelie;
	
	public AudioSource skidLoop1AS,
	skidLoop2AS,
	skidLoop3AS,
	scrapeLoop1AS;
	
	/// <summary>
	/// False while the rear is in the air. It becomes true on the first grounded step, which stores
	/// Time.time for the 0.1 s landing skid.
	/// </summary>
	public bool returnedToGround;
	public float returnedToGroundTime;
	
	/// <summary>
	/// Read from PlayerPrefs per car in Awake, with 1 as the default. It selects the skid and
	/// scrape volume curves; values other than 0 to 3 leave those volumes unchanged.
	/// </summary>
	public int chosenEngineSound;
	
	/// <summary>
	/// Set on the first slow-speed throttle step so that DoStartSkidSound picks a starting volume
	/// once. It is cleared whenever that sound stops.
	/// </summary>
	public bool throttlingStartedAtSlowSpeedFirstTime;
	
	public AudioSource bicyclePedallingLoop1AS,
	bicycleFreeLoop1AS,
	brakingAS,
	arghASFemale,
	arghASMale;

	/// <summary>
	/// Speed at the previous call of DoDropBikerAndPassenger. It is updated on every step, whether
	/// or not a crash was detected.
	/// </summary>
	public float prevVelocityMagnitude2;

	public override void Awake ()
	{
		base.Awake();

		// GameObject.Find returns only active objects and gives null when the name is missing, in
		// which case the GetComponent call throws. This lookup must come before InitBikers, which
		// toggles the trick buttons through lapTimeManager.
		lapTimeManager = (LapTimeManagerScript)GameObject.Find("LapTimeManager").GetComponent(typeof(LapTimeManagerScript));
		
		wheelDustRear = (ParticleEmitter)GameObject.Find("WheelDustRear").GetComponent(typeof(ParticleEmitter));
		// Dust inherits 70% of the emitter's motion and drifts up under a constant animator force
		// of 0.5 on Y. Only the Y part of the existing force is replaced.
		wheelDustRear.emitterVelocityScale = 0.7f;
		ParticleAnimator wheelDustRearPA = (ParticleAnimator)wheelDustRear.GetComponent(typeof(ParticleAnimator));
		Vector3 wheelDustRearForce = wheelDustRearPA.force;
		wheelDustRearForce.y = 0.5f;
		wheelDustRearPA.force = wheelDustRearForce;

		particleWheelRearDirt = (ParticleEmitter)GameObject.Find("ParticleWheelRearDirt").GetComponent(typeof(ParticleEmitter));
		
		brakingLightRend = (SpriteRenderer)GameObject.Find("BrakingLight").GetComponent(typeof(SpriteRenderer));
		// Shoe dust and exhaust emitters are looked up only for the motorbike. For a bicycle they
		// stay unset, and doExhaustParticles returns early for bicycles.
		if(vehicleType == VehicleType.Motorbike)
		{
			shoeDustPE = (ParticleEmitter)GameObject.Find("ShoeDustPE").GetComponent(typeof(ParticleEmitter));
			shoeDustPE6 = (ParticleEmitter)GameObject.Find("ShoeDustPE6").GetComponent(typeof(ParticleEmitter));

			exhaustParticles =(ParticleEmitter)GameObject.Find("ExhaustParticles").GetComponent("ParticleEmitter");
			exhaustParticles2 =(ParticleEmitter)GameObject.Find("ExhaustParticles2").GetComponent("ParticleEmitter");
		}

		wheelSmokeRearSpot = GameObject.Find("WheelSmokeRearSpot").transform;
		// These are prefab assets loaded from Resources, not scene objects. Start writes their
		// maxSize, so every smoke instance cloned later inherits it.
		wheelSmokeRear1Prefab = (ParticleEmitter)Resources.Load("WheelSmokeRear1Prefab", typeof(ParticleEmitter));
		wheelSmokeRear2Prefab = (ParticleEmitter)Resources.Load("WheelSmokeRear2Prefab", typeof(ParticleEmitter));

		// Rider setup needs lapTimeManager and vehicleType, so it runs after the lookups above. It
		// finds the ragdolls while they are still active and then deactivates them, because Find
		// cannot see inactive objects.
		InitBikers();
		
		sparkleSpot = GameObject.Find("SparkleSpot").transform;
		takaLokariKipina1 =(ParticleEmitter)GameObject.Find("TakaLokariKipina1").GetComponent("ParticleEmitter");
		takaLokariKipina2 =(ParticleEmitter)GameObject.Find("TakaLokariKipina2").GetComponent("ParticleEmitter");

		// Colliders on the Biker layer never collide with the Motorcycle layer, so enabling a
		// pose's colliders does not push against the vehicle.
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Motorcycle"), LayerMask.NameToLayer("Biker"));

		// The rear sphere is found while still active and switched off a few lines below. EndGame
		// and EndGame2 switch it back on; Find could no longer locate it once it is inactive.
		colliderSphereFrontGO = GameObject.Find("ColliderSphereFront").gameObject;
		colliderSphereFront =  (SphereCollider)colliderSphereFrontGO.collider;
		colliderSphereRearGO = GameObject.Find("ColliderSphereRear").gameObject;
		
		wheelColliderFront = (WheelCollider)GameObject.Find("WheelColliderFront").GetComponent("WheelCollider");
		wheelColliderFrontHelper1 = (WheelCollider)GameObject.Find("WheelColliderFrontHelper1").GetComponent("WheelCollider");
		wheelColliderFrontHelper2 = (WheelCollider)GameObject.Find("WheelColliderFrontHelper2").GetComponent("WheelCollider");
		wheelColliderFrontHelper3 = (WheelCollider)GameObject.Find("WheelColliderFrontHelper3").GetComponent("WheelCollider");
		wheelColliderFrontHelper4 = (WheelCollider)GameObject.Find("WheelColliderFrontHelper4").GetComponent("WheelCollider");
		wheelColliderFrontHelper5 = (WheelCollider)GameObject.Find("WheelColliderFrontHelper5").GetComponent("WheelCollider");

		wheelColliderRear = (WheelCollider)GameObject.Find("WheelColliderRear").GetComponent("WheelCollider");
		wheelColliderRearHelper1 = (WheelCollider)GameObject.Find("WheelColliderRearHelper1").GetComponent("WheelCollider");
		wheelColliderRearHelper2 = (WheelCollider)GameObject.Find("WheelColliderRearHelper2").GetComponent("WheelCollider");
		wheelColliderRearHelper3 = (WheelCollider)GameObject.Find("WheelColliderRearHelper3").GetComponent("WheelCollider");
		wheelColliderRearHelper4 = (WheelCollider)GameObject.Find("WheelColliderRearHelper4").GetComponent("WheelCollider");
		wheelColliderRearHelper5 = (WheelCollider)GameObject.Find("WheelColliderRearHelper5").GetComponent("WheelCollider");

		// Read before anything changes helper 5, so it holds the scene value that FixedUpdate
		// restores.
		wCRearHelper5FFrictionSDft = wheelColliderRearHelper5.forwardFriction.stiffness;
		
		colliderSphereRearGO.SetActive(false);
		
		layerGround = LayerMask.NameToLayer("ground");
		// For example, layer 8 gives 1 << 8 = 256. NameToLayer returns -1 for an unknown name,
		// which & 31 turns into bit 31.
		layerMaskGround = 1 << (layerGround & 31);

		//needed for jumpHelper
		angularDragDft = rigidbody.angularDrag;
			
		// The looping sound routines below check their source for null before use, but these
		// lookups throw if the named objects are absent.
		skidLoop1AS = (AudioSource)GameObject.Find("skidloop1").GetComponent(typeof(AudioSource));
		skidLoop2AS = (AudioSource)GameObject.Find("skidloop2").GetComponent(typeof(AudioSource));
		skidLoop3AS = (AudioSource)GameObject.Find("skidloop3").GetComponent(typeof(AudioSource));
		scrapeLoop1AS = (AudioSource)GameObject.Find("scrapeloop1").GetComponent(typeof(AudioSource));
		
		bicyclePedallingLoop1AS = (AudioSource)GameObject.Find("bicyclePedallingLoop1").GetComponent(typeof(AudioSource));
		bicycleFreeLoop1AS = (AudioSource)GameObject.Find("bicycleFreeLoop1").GetComponent(typeof(AudioSource));
		brakingAS = (AudioSource)GameObject.Find("brakingLoop1").GetComponent(typeof(AudioSource));

		// The key is the text prefix followed by the car index; for car 3 it ends in 3. When
		// nothing is stored, 1 is used.
		chosenEngineSound = PlayerPrefs.GetInt("ChosenEngineSoundForChosenCar"+lapTimeManager.chosenCarInd, 1);
	}
	
	public virtual void Start () 
	{
		// Both rider cries come from the main camera's hierarchy: child 1, then its child 4
		// (female) or child 5 (male). Reordering those children changes which clip plays.
		arghASFemale = (AudioSource)((Transform)Camera.main.GetComponent(typeof(Transform))).GetChild(1).GetChild(4).GetComponent(typeof(AudioSource));
		arghASMale = (AudioSource)((Transform)Camera.main.GetComponent(typeof(Transform))).GetChild(1).GetChild(5).GetComponent(typeof(AudioSource));
		
		// Each row has 22 columns, read below as: 0 topSpeed, 1 maxAngularVelocity, 2
		// startRotationForce, 3 mainRotatingForce, 4 slowSpeedForwardForceLimit, 5
		// slowSpeedForwardForce, 6 dynamicCOMY, 7 mass, 8 to 10 centre of mass X, Y, Z, 11
		// motorTorqueDefault, 12 frontStartStiffness, 13 smoke maxSize, 14
		// helperRotationWhenThrottlingFreeMode, 15 brakeTorque, 16 brakeTorqueSpecial, 17
		// brakeTorqueSpecialMinRatio, 18 gaugeSpeedMultiplier, 19 topSpeedWheelieRatio, 20
		// wheelBurningMultiplier, 21 endGameBrakeTorqueInc.
		float[] carS0 = new float[22] {24.0f, 0.965f,  2.25f,   0.89f,   12.5f,   10.0f,   -1.00f,  650, 0.015f,  -1.0f, 0.0f,  700.0f,    0.065f, 1.7f,   0.08f,   450,  160,  0.1f,  4.75f,  0.85f, 3.0f, 0.25f};
		float[] carS1 = new float[22] {24.0f, 0.965f,  2.25f,   0.89f,   12.5f,   10.0f,   -1.00f,  650, 0.015f,  -1.0f, 0.0f,  700.0f,    0.065f, 1.7f,   0.08f,   450,  160,  0.1f,  4.7f,  0.85f, 3.0f, 0.25f};
		float[] carS2 = new float[22] {24.0f, 0.965f,  2.25f,   0.905f,   12.5f,   10.0f,   -1.00f,  650, 0.015f,  -1.0f, 0.0f,  700.0f,    0.06f, 1.7f,   0.08f,   450,  150,  0.11f,  4.85f,  0.85f, 3.0f, 0.25f};
		
		float[] carS3 = new float[22] {26.0f, 0.965f,  2.25f,   0.805f,   12.5f,   12.0f,   -1.0f,  700,    0.01f,  -1.0f, 0.0f,  725.0f,    0.06f, 1.7f,   0.08f,   550,  180,  0.09f,  5.25f,  0.825f, 3.0f, 0.25f};
		float[] carS4 = new float[22] {26.0f, 0.965f,  2.25f,   0.805f,   12.5f,   12.0f,   -1.0f,  700,    0.01f,  -1.0f, 0.0f,  725.0f,    0.06f, 1.7f,   0.08f,   550,  180,  0.1f,  5.25f,  0.825f, 3.0f, 0.25f};
		float[] carS5 = new float[22] {26.0f, 0.965f,  2.25f,   0.805f,   12.5f,   12.0f,   -1.0f,  700,    0.01f,  -1.0f, 0.0f,  725.0f,    0.06f, 1.7f,   0.08f,   550,  180,  0.1f,  5.25f,  0.825f, 3.0f, 0.25f};
		
		float[] carS6 = new float[22] {22.0f, 0.96f,  1.75f,   0.805f,   12.5f,   13.0f,   -1.00f,  650, 0.02f,  -1.0f, 0.0f,  700.0f,    0.08f, 1.7f,   0.125f,   700,  200,  0.1f,  4.25f,  0.925f, 3.0f, 0.25f};
		float[] carS7 = new float[22] {22.0f, 0.96f,  1.9f,    0.83f,   12.5f,   12.0f,   -1.00f,  650, 0.015f,  -1.0f, 0.0f,  700.0f,    0.08f, 1.7f,   0.155f,   650,  165,  0.1f,  4.25f,  0.925f, 3.0f, 0.25f};
		float[] carS8 = new float[22] {23.0f, 0.965f,  2.0f,    0.835f,   12.5f,   13.0f,   -1.00f,  650, 0.015f,  -1.0f, 0.0f,  700.0f,    0.08f, 1.7f,   0.18f,   650,  200,  0.1f,  4.5f,  0.9f, 3.0f, 0.25f};
		float[] carS9 = new float[22] {23.0f, 0.85f,  1.2f,    0.9f,   12.5f,   6.0f,   -1.00f,  650, 0.03f,  -1.0f, 0.0f,  700.0f,    0.08f, 1.7f,   0.21f,   900,  200,  0.08f,  4.5f,  0.925f, 3.0f, 0.2f};
		float[] carS10 = new float[22] {23.0f, 0.82f,  1.25f,   0.91f,   12.5f,   6.0f,   -1.1f,  650, 0.01f,  -1.0f, 0.0f,  700.0f,    0.08f, 1.7f,   0.2f,   900,  175,  0.075f,  4.5f,  0.925f, 3.0f, 0.2f};
		float[] carS11 = new float[22] {23.0f, 0.85f,  1.25f,   0.885f,   12.5f,   6.0f,   -1.1f,  650, 0.02f,  -1.0f, 0.0f,  700.0f,    0.08f, 1.7f,   0.25f,   900,  175,  0.1f,  4.5f,  0.925f, 3.0f, 0.2f};
		
		float[] carS12 = new float[22] {27.0f, 0.925f,  2.0f,   0.82f,   12.5f,   15.0f,   -1.0f,  750,    0.015f,  -1.0f, 0.0f,  700.0f,    0.075f, 1.7f,   0.075f,  650,  175,  0.1f,  5.45f,  0.725f, 3.0f, 0.25f};
		float[] carS13 = new float[22] {27.0f, 0.94f,  2.0f,   0.82f,   12.5f,   15.0f,   -1.0f,  750,    0.015f,  -1.0f, 0.0f,  700.0f,    0.075f, 1.7f,   0.075f,  650,  175,  0.1f,  5.5f,  0.725f, 3.0f, 0.25f};
		float[] carS14 = new float[22] {27.0f, 0.97f,  2.0f,   0.82f,   12.5f,   15.0f,   -1.0f,  750,    0.015f,  -1.0f, 0.0f,  700.0f,    0.065f, 1.7f,   0.095f,  650,  175,  0.1f,  5.55f,  0.725f, 3.0f, 0.25f};
		
		float[] carS15 = new float[22] {26.0f, 0.89f,  1.9f,    0.74f,   12.5f,   15.0f,   -1.0f,  800,    0.01f,  -1.0f, 0.0f,  750.0f,    0.08f, 1.7f,   0.09f,   650,  190,  0.08f,  5.25f,  0.825f, 3.0f, 0.25f};
		float[] carS16 = new float[22] {26.0f, 0.89f,  1.9f,    0.74f,   12.5f,   15.0f,   -1.0f,  800,    0.01f,  -1.0f, 0.0f,  750.0f,    0.08f, 1.7f,   0.09f,   650,  195,  0.08f,  5.25f,  0.8f, 3.0f, 0.25f};
		float[] carS17 = new float[22] {26.0f, 0.89f,  1.9f,    0.74f,   12.5f,   15.0f,   -1.0f,  800,    0.01f,  -1.0f, 0.0f,  750.0f,    0.08f, 1.7f,   0.1f,   650,  195,  0.07f,  5.25f,  0.8f, 3.0f, 0.25f};
		
		float[] carS18 = new float[22] {23.0f, 0.76f,  1.7f,    0.94f,   12.5f,   9.0f,   -1.00f,  650, -0.01f,  -1.0f, 0.0f,  750.0f,    0.08f, 1.7f,   0.275f,   700,  225,  0.18f,  4.5f,  0.925f, 2.0f, 0.2f};
		float[] carS19 = new float[22] {23.0f, 0.75f,  1.7f,    0.915f,   12.5f,   9.0f,   -1.00f,  650, -0.01f,  -1.0f, 0.0f,  750.0f,    0.075f, 1.7f,   0.275f,   700,  200,  0.15f,  4.5f,  0.925f, 3.0f, 0.2f};
		float[] carS20 = new float[22] {23.0f, 0.745f,  1.7f,    0.915f,   12.5f,   9.0f,   -1.00f,  650, -0.02f,  -1.0f, 0.0f,  750.0f,    0.075f, 1.7f,   0.30f,   700,  250,  0.175f,  4.5f,  0.925f, 3.0f, 0.2f};
		
		float[] carS21 = new float[22] {25.0f, 0.88f,  2f,    0.78f,   12.5f,   10.0f,   -1.00f,  650, 0.02f,  -1.0f, 0.0f,  700.0f,    0.065f, 1.7f,   0.175f,   600,  165,  0.1f,  5f,  0.875f, 3.0f, 0.25f};
		float[] carS22 = new float[22] {27.0f, 0.91f,  2.2f,    0.805f,   12.5f,   9.5f,   -1.00f,  750, 0.03f,  -1.0f, 0.0f,  700.0f,    0.065f, 1.7f,   0.06f,   1200,  190,  0.09f,  5.4f,  0.825f, 3.0f, 0.25f};
		float[] carS23 = new float[22] {27.0f, 0.93f,  2.0f,   0.82f,   12.5f,   15.0f,   -1.0f,  750,    0.02f,  -1.0f, 0.0f,  700.0f,    0.065f, 1.7f,   0.125f,   800,  210,  0.11f,  5.5f,  0.8f, 3.0f, 0.25f};
		float[] carS24 = new float[22] {27.0f, 0.9f,  2.0f,   0.775f,   12.5f,   15.0f,   -1.0f,  750,    0.015f,  -1.0f, 0.0f,  750.0f,    0.065f, 1.7f,   0.025f,   1000,  200,  0.1f,  5.55f,  0.775f, 3.0f, 0.25f};		
		float[] carS25 = new float[22] {26.0f, 0.89f,  1.9f,    0.73f,   12.5f,   15.0f,   -1.25f,  800,    0.01f,  -1.0f, 0.0f,  725.0f,    0.065f, 1.7f,   0.125f,   500,  150,  0.075f,  5.25f,  0.8f, 3.0f, 0.2f};
		
		float[] carS26 = new float[22] {24.0f, 0.81f,  1.4f,    0.875f,   12.5f,   6.0f,   -1.00f,  650, 0.01f,  -1.0f, 0.0f,  700.0f,    0.075f, 1.7f,   0.2f,   750,  165,  0.125f,  4.75f,  0.875f, 3.0f, 0.25f};
		float[] carS27 = new float[22] {25.0f, 0.865f,  1f,    0.93f,   12.5f,   5.0f,   -1.00f,  650, 0.025f,  -1.0f, 0.0f,  700.0f,    0.075f, 1.7f,   0.1f,   1200,  150,  0.09f,  5f,  0.875f, 3.0f, 0.25f};
		float[] carS28 = new float[22] {19.0f, 0.94f,  1.5f,    1.05f,   12.5f,   5.0f,   -1.00f,  650, 0.01f,  -1.0f, 0.0f,  700.0f,    0.09f, 1.7f,   0.04f,   900,  170,  0.1f,  2.5f,  0.975f, 0.5f, 0.35f};
		float[] carS29 = new float[22] {19.0f, 0.94f,  1.5f,    1.05f,   12.5f,   5.0f,   -1.00f,  650, 0.01f,  -1.0f, 0.0f,  700.0f,    0.09f, 1.7f,   0.05f,   900,  170,  0.1f,  2.5f,  0.975f, 0.5f, 0.35f};
		
		float[] carS30 = new float[22] {25.0f, 0.95f,  2.0f,     0.835f,   12.5f,   7.5f,   -1.00f,  650, 0.01f,  -1.0f, 0.0f,  700.0f,    0.085f, 1.7f,   0.1f,   600,  150,  0.06f,  5.0f,  0.85f, 3.0f, 0.25f};
		float[] carS31 = new float[22] {24.0f, 0.965f,  2.0f,     0.88f,   12.5f,   7.5f,   -1.00f,  650, 0.00f,  -1.0f, 0.0f,  700.0f,    0.065f, 1.7f,   0.15f,   600,  160,  0.085f,  4.75f,  0.875f, 3.0f, 0.25f};
		
		float[] carS32 = new float[22] {26.0f, 0.84f,  1.5f,    0.82f,   12.5f,   10.0f,   -1.00f,  650, 0.01f,  -1.0f, 0.0f,  700.0f,    0.065f, 1.7f,   0.16f,   700,  150,  0.04f,  5.25f,  0.85f, 3.0f, 0.23f};
		float[] carS33 = new float[22] {19.0f, 0.94f,  1.25f,   1.05f,   12.5f,   5.0f,   -1.00f,  650,  -0.01f,  -1.0f, 0.0f,  700.0f,    0.09f, 1.7f,   0.06f,   900,  170,  0.1f,  2.5f,  0.975f, 0.5f, 0.33f};

		float[] carS34 = new float[22] {26.0f, 0.935f,  2.25f,   0.865f,   12.5f,   10.0f,   -1.00f,  650, 0.01f,  -1.0f, 0.0f,  700.0f,    0.065f, 1.7f,   0.055f,   700,  125,  0.15f,  5.25f,  0.85f, 3.0f, 0.23f};
		float[] carS35 = new float[22] {26.0f, 0.885f,  2.25f,   0.855f,   12.5f,   10.0f,   -1.00f,  650, 0.01f,  -1.0f, 0.0f,  700.0f,    0.06f, 1.7f,   0.09f,   700,  175,  0.125f,  5.2f,  0.85f, 3.0f, 0.23f};
		float[] carS36 = new float[22] {25.0f, 0.895f,  2.25f,   0.855f,   12.5f,   10.0f,   -1.00f,  650, 0.01f,  -1.0f, 0.0f,  700.0f,    0.06f, 1.7f,   0.09f,   700,  200,  0.2f,  5.2f,  0.85f, 3.0f, 0.23f};

		// The order of these Adds is the car index: the n-th Add becomes carSettings[n].
		// chosenCarInd must stay below 37 or the reads below throw, and a new row has to be
		// appended after carS36.
		carSettings.Add(carS0);
		carSettings.Add(carS1);
		carSettings.Add(carS2);
		carSettings.Add(carS3);
		carSettings.Add(carS4);
		carSettings.Add(carS5);
		carSettings.Add(carS6);
		carSettings.Add(carS7);
		carSettings.Add(carS8);
		carSettings.Add(carS9);
		carSettings.Add(carS10);
		carSettings.Add(carS11);
		carSettings.Add(carS12);
		carSettings.Add(carS13);
		carSettings.Add(carS14);
		carSettings.Add(carS15);
		carSettings.Add(carS16);
		carSettings.Add(carS17);
		carSettings.Add(carS18);
		carSettings.Add(carS19);
		carSettings.Add(carS20);
		carSettings.Add(carS21);
		carSettings.Add(carS22);
		carSettings.Add(carS23);
		carSettings.Add(carS24);
		carSettings.Add(carS25);
		carSettings.Add(carS26);
		carSettings.Add(carS27);
		carSettings.Add(carS28);
		carSettings.Add(carS29);
		carSettings.Add(carS30);
		carSettings.Add(carS31);
		carSettings.Add(carS32);
		carSettings.Add(carS33);
		carSettings.Add(carS34);
		carSettings.Add(carS35);
		carSettings.Add(carS36);
		
		// The pedal hinge is looked up only for bicycles. Only the bicycle branches in FixedUpdate
		// drive its motor.
		if(vehicleType == VehicleType.Bicycle) keskio = (HingeJoint)GameObject.Find("Keskio").GetComponent(typeof(HingeJoint));

		// Every read below indexes the row with chosenCarInd, so that value must already hold the
		// selected car when Start runs.
		topSpeed = carSettings[chosenCarInd][0];

		// Track 7 gets a 10% higher spin limit; for car 0 that is 0.965 × 1.1 = 1.0615.
		// SetDefaultSettingsHelper repeats this rule on pose changes.
		if(chosenTrackInd == 7) maxAngularVelocity = carSettings[chosenCarInd][1] * 1.1f;  else maxAngularVelocity = carSettings[chosenCarInd][1];
		
		startRotationForce = carSettings[chosenCarInd][2];
		mainRotatingForce = carSettings[chosenCarInd][3];
		
		slowSpeedForwardForceLimit = carSettings[chosenCarInd][4];
		slowSpeedForwardForce = carSettings[chosenCarInd][5];
		
		dynamicCOMY = carSettings[chosenCarInd][6];

		// Mass comes from column 7, for example 650 for car 0 and 800 for car 15.
		rigidbody.mass = carSettings[chosenCarInd][7];

		centerOfMassX = carSettings[chosenCarInd][8];
		centerOfMassY = carSettings[chosenCarInd][9];
		centerOfMassZ = carSettings[chosenCarInd][10];
		
		motorTorqueDefault = carSettings[chosenCarInd][11];

		frontStartStiffness = carSettings[chosenCarInd][12];
		
		// Both smoke prefabs share one size column. The value is written into the assets, so the
		// next burnout's clones use it.
		wheelSmokeRear1Prefab.maxSize = carSettings[chosenCarInd][13];
		wheelSmokeRear2Prefab.maxSize = carSettings[chosenCarInd][13];
		
		helperRotationWhenThrottlingFreeMode = carSettings[chosenCarInd][14];
		
		brakeTorque = carSettings[chosenCarInd][15];
		brakeTorqueSpecial = carSettings[chosenCarInd][16];
		brakeTorqueSpecialMinRatio = carSettings[chosenCarInd][17];
		
		gaugeSpeedMultiplier = carSettings[chosenCarInd][18];
		
		topSpeedWheelieRatio = carSettings[chosenCarInd][19];
		
		wheelBurningMultiplier = carSettings[chosenCarInd][20];

		endGameBrakeTorqueInc = carSettings[chosenCarInd][21];

		// motorTorque starts at the table default. The torque routines divide or multiply this
		// value; none of them change it.
		motorTorque = motorTorqueDefault;

		// The centre of mass is applied here and again below after the x shift. Only the
		// second assignment remains in effect.
		rigidbody.centerOfMass = new Vector3(centerOfMassX, centerOfMassY, centerOfMassZ);
	
		wheelColliderFrontYLimitForStartWheeling = 10.75f;

		// Every front collider starts with the same low forward stiffness from column 12 (0.065
		// for car 0). The burnout branches and DoBraking later rescale only the main front
		// collider's stiffness.
		WheelFrictionCurve frictionFront = wheelColliderFront.forwardFriction;
		frictionFront.stiffness = frontStartStiffness;
		wheelColliderFront.forwardFriction = frictionFront;

		WheelFrictionCurve frictionFrontHelper1 = wheelColliderFrontHelper1.forwardFriction;
		frictionFrontHelper1.stiffness = frontStartStiffness;
		wheelColliderFrontHelper1.forwardFriction = frictionFrontHelper1;
		
		WheelFrictionCurve frictionFrontHelper2 = wheelColliderFrontHelper2.forwardFriction;
		frictionFrontHelper2.stiffness = frontStartStiffness;
		wheelColliderFrontHelper2.forwardFriction = frictionFrontHelper2;
		
		WheelFrictionCurve frictionFrontHelper3 = wheelColliderFrontHelper3.forwardFriction;
		frictionFrontHelper3.stiffness = frontStartStiffness;
		wheelColliderFrontHelper3.forwardFriction = frictionFrontHelper3;
		
		WheelFrictionCurve frictionFrontHelper4 = wheelColliderFrontHelper4.forwardFriction;
		frictionFrontHelper4.stiffness = frontStartStiffness;
		wheelColliderFrontHelper4.forwardFriction = frictionFrontHelper4;
		
		WheelFrictionCurve frictionFrontHelper5 = wheelColliderFrontHelper5.forwardFriction;
		frictionFrontHelper5.stiffness = frontStartStiffness;
		wheelColliderFrontHelper5.forwardFriction = frictionFrontHelper5;
		
		topSpeedInWheeling = 17;
		
		// Grip given to both main wheels once input is disabled. SlowDown applies it while both
		// are grounded.
		endGameStiffnessMax = 0.5f;
		// Read before anything alters the rear stiffness, so FixedUpdate restores the scene value.
		wheelRearFwFrictionDft = wheelColliderRear.forwardFriction.stiffness;
		
		// For car 0, X goes from 0.015 to -0.085. A later pose change resets X from the table, so
		// pose 0 chosen by a trick button ends at 0.015 rather than -0.085.
		centerOfMassX -= 0.1f;
		rigidbody.centerOfMass = new Vector3(centerOfMassX, centerOfMassY, centerOfMassZ);
		
		// Fixed starting front brake of 40. The first FixedUpdate branch that writes front brakes
		// replaces it.
		wheelColliderFront.brakeTorque = 40;
		// Initial limit. FixedUpdate sets the body's limit again from maxAngularVelocity on every
		// step.
		rigidbody.maxAngularVelocity = maxAngularVelocity;
	}

	public virtual void FixedUpdate()  
	{
		// The snapshot is taken before this step's forces are added, so every routine below works
		// from the speed at the start of the step.
		velocity = rigidbody.velocity;
		velocityMagnitude = velocity.magnitude;

		// Linear drag is 0.25 while moving toward +x (standing still included) and 0.05 while
		// moving toward -x.
		if(velocity.x >= 0) rigidbody.drag = 0.25f; else rigidbody.drag = 0.05f;
		
		// Clearing the flags each step means that once input is disabled they read false in every
		// later routine of the step, so sounds, particles and the brake light switch off.
		brake = false;
		wheelie = false;
		throttle = false;
		jump = false;

		// Undoes the previous step's rear stiffness from a burnout or DoBraking before the
		// branches below decide this step's value.
		WheelFrictionCurve defaultRearFriction = wheelColliderRear.forwardFriction;
		defaultRearFriction.stiffness = wheelRearFwFrictionDft;
		wheelColliderRear.forwardFriction = defaultRearFriction;
		
		if(inputEnabled)
		{
			// Both platform branches read the same six touch manager flags.
			if(Application.platform != RuntimePlatform.Android)
			{
				throttle = lapTimeManager.touchManager2.btnThrottleTouched;
				brake = lapTimeManager.touchManager2.btnBrakeTouched;
				wheelie = lapTimeManager.touchManager2.btnWheelieTouched;
				jump = lapTimeManager.touchManager2.btnJumpTouched;
				
				trick1Switch = lapTimeManager.touchManager2.btnTrick1Touched;
				trick2Switch = lapTimeManager.touchManager2.btnTrick2Touched;
			}
			else if(Application.platform == RuntimePlatform.Android)
			{
				throttle = lapTimeManager.touchManager2.btnThrottleTouched;
				brake = lapTimeManager.touchManager2.btnBrakeTouched;
				wheelie = lapTimeManager.touchManager2.btnWheelieTouched;
				jump = lapTimeManager.touchManager2.btnJumpTouched;
				
				trick1Switch = lapTimeManager.touchManager2.btnTrick1Touched;
				trick2Switch = lapTimeManager.touchManager2.btnTrick2Touched;
			}
			
			// With wheelie or throttle held, the pedal motor target follows speed: velocity.x = 5
			// gives -200. Otherwise the target is 0. The force is 10000 either way, and the
			// burnout branches below may replace the target later in the same step.
			if(vehicleType == VehicleType.Bicycle)
			{
				if(wheelie || throttle)
				{
					JointMotor motorr2 = keskio.motor;
					motorr2.force = 10000; 
					keskio.motor = motorr2;
				
					float targetVel = -40 * velocity.x;
					JointMotor motorr3 = keskio.motor;
					motorr3.targetVelocity = targetVel; 
					keskio.motor = motorr3;
				}
				else 
				{
					JointMotor motorr2 = keskio.motor;
					motorr2.force = 10000; 
					keskio.motor = motorr2;
					
					JointMotor motorr3 = keskio.motor;
					motorr3.targetVelocity = 0; 
					keskio.motor = motorr3;
				}
			}
			
			// Edge detection: UpdateBikerPosition(1) runs once per press, because the Once flag
			// stays set until the button is released.
			if(trick1Switch)
			{
				if(!trick1SwitchOnce)
				{
					trick1SwitchOnce = true;
					UpdateBikerPosition(1);
				}
			}
			else if(!trick1Switch)
			trick1SwitchOnce = false;
			
			if(trick2Switch)
			{
				if(!trick2SwitchOnce)
				{
					trick2SwitchOnce = true;
					UpdateBikerPosition(2);
				}
			}
			else if(!trick2Switch)
			trick2SwitchOnce = false;
			
			// The speed gauge appears on the first step with wheelie or throttle held, in either
			// mode.
			if(!wheelieOrThrottleBtnPressedFirstTime) {
				if(wheelie || throttle) {
					wheelieOrThrottleBtnPressedFirstTime = true;
					lapTimeManager.touchManager2.ShowGaugeSpeed();
				}
			}
			
			// Free mode maps button combinations to separate actions. Wheelie with brake but no
			// throttle, and throttle with brake but no wheelie, are burnouts; wheelie alone
			// wheelies, throttle alone drives, brake alone brakes, and nothing held coasts.
			// Wheelie and throttle held together match none of these branches, so motor and brake
			// torques keep whatever values were last written.
			if(lapTimeManager.touchManager2.BooleanIsWheelieModeFree(lapTimeManager.touchManager2.wheelieMode))
			{	
				if(wheelie && !throttle && brake)
				{
					// Burnout: the rear brakes are cleared so the rear can spin, the front gets a
					// speed-scaled brake and the rear gets motor torque times
					// wheelBurningMultiplier. For car 0 at speed 12 the front brake is clamp(12/24
					// + 0.1, 0.1, 1) × 160 × 4 = 384, and the rear torque is 700 × 3 = 2100.
					NullifyRearWheelBrakeTorque();
					
					if(vehicleType == VehicleType.Bicycle) {
						wheelColliderFront.brakeTorque = Mathf.Clamp((velocityMagnitude / topSpeed) + brakeTorqueSpecialMinRatio, brakeTorqueSpecialMinRatio, 1) * brakeTorqueSpecial * 4;
						wheelColliderRear.motorTorque = motorTorque * wheelBurningMultiplier;
						
						// The pedal target follows rear rpm. rpm 20 gives -200, rpm 100 would give
						// -1000 and is clamped to -549.9 (30 × 18.33), and negative rpm clamps to
						// 0.
						float targetVel = Mathf.Clamp(-wheelColliderRear.rpm * 10, -1 * 30 * 18.33f, 0);
						
						JointMotor motorr3 = keskio.motor;
						motorr3.targetVelocity = targetVel; 
						keskio.motor = motorr3;
					}
					else if(vehicleType == VehicleType.Motorbike){
						wheelColliderFront.brakeTorque = Mathf.Clamp((velocityMagnitude / topSpeed) + brakeTorqueSpecialMinRatio, brakeTorqueSpecialMinRatio, 1) * brakeTorqueSpecial * 4;
						wheelColliderRear.motorTorque = motorTorque * wheelBurningMultiplier;
					}
					
					// With the rear down and the main or first helper front collider down, a
					// downward acceleration of 4 is applied at a point 2 units along +x from
					// transform.localPosition.
					if(wheelColliderRear.isGrounded)
					{
						if(wheelColliderFront.isGrounded || wheelColliderFrontHelper1.isGrounded)
						rigidbody.AddForceAtPosition(-transform.up * 4.0f, transform.localPosition + (Vector3)new Vector2(2.0f, 0), ForceMode.Acceleration);	
					}
					
					// If the front has lifted while the rear is still down, every rear collider
					// gets a brake of 400, replacing the zero written above for this step.
					if(RearWheelIsGrounded() && !FrontWheelIsGrounded())
					{
						float helperBrakeTorq = 400;
						wheelColliderRear.brakeTorque = helperBrakeTorq;
						wheelColliderRearHelper1.brakeTorque = helperBrakeTorq;
						wheelColliderRearHelper2.brakeTorque = helperBrakeTorq;
						wheelColliderRearHelper3.brakeTorque = helperBrakeTorq;
						wheelColliderRearHelper4.brakeTorque = helperBrakeTorq;
						wheelColliderRearHelper5.brakeTorque = helperBrakeTorq;
					}
					
					// Front grip fades with speed and never drops below 0.05. For car 0 (0.065,
					// top speed 24) it is 0.065 at rest, and at speed 6 it is 0.065 × 0.75 ≈
					// 0.049, which clamps to 0.05.
					float helpFrontStiffn = Mathf.Clamp(frontStartStiffness * (1-(velocityMagnitude/topSpeed)),0.05f, frontStartStiffness);
					WheelFrictionCurve frontFriction = wheelColliderFront.forwardFriction;
					frontFriction.stiffness = helpFrontStiffn;
					wheelColliderFront.forwardFriction = frontFriction;

					// The rear wheel keeps 1% of its default grip so it spins in place. The start of
					// FixedUpdate restores the grip in the next step.
					float helpRearStiffn = wheelRearFwFrictionDft * 0.01f;
					WheelFrictionCurve rearFriction = wheelColliderRear.forwardFriction;
					rearFriction.stiffness = helpRearStiffn;
					wheelColliderRear.forwardFriction = rearFriction;
					
					// With both wheel groups down, a forward acceleration of 25 × |rotation.z| is
					// added. rotation.z is the quaternion component, so 0.1 gives 2.5.
					if(RearWheelIsGrounded() && FrontWheelIsGrounded()){	
						rigidbody.AddForce(transform.right * Mathf.Abs(transform.rotation.z) *  25, ForceMode.Acceleration);
					}
					
					burnoutFreeWheelieJustStopped = true;
					isBurningWheelWheelie = true;
				
				}
				else{
					// On the first step after this burnout ends, one forward push of 15
					// (acceleration) is applied at the local position. The flag then clears, so it
					// happens once per burnout.
					if(burnoutFreeWheelieJustStopped) {
						burnoutFreeWheelieJustStopped = false;
						rigidbody.AddForceAtPosition(transform.right * 15, transform.localPosition, ForceMode.Acceleration);	
					}
					isBurningWheelWheelie = false;
				}
				
				// A wheelie on its own, with neither throttle nor brake held.
				if(wheelie && !throttle && !brake)
				{
					// Free mode starts the race on the first wheelie or throttle step. Unlike
					// StartGame, it does not record startTimeForTimer.
					if(!callThisOnlyOnce1) {
						callThisOnlyOnce1 = true;
						lapTimeManager.raceStartedForPlayer = true;
					}
																
					DoWheelie();
				}
				
				// Throttle with brake is the same burnout as wheelie with brake. The two
				// rear-brake steps come in the opposite order, and it has its own release flag and
				// sound flag.
				if(!wheelie && throttle && brake)
				{
					NullifyRearWheelBrakeTorque();

					if(vehicleType == VehicleType.Bicycle) {
						wheelColliderFront.brakeTorque = Mathf.Clamp((velocityMagnitude / topSpeed) + brakeTorqueSpecialMinRatio, brakeTorqueSpecialMinRatio, 1) * brakeTorqueSpecial * 4;
						wheelColliderRear.motorTorque = motorTorque * wheelBurningMultiplier;
						
						float targetVel = Mathf.Clamp(-wheelColliderRear.rpm * 10, -1 * 30 * 18.33f, 0);
						
						JointMotor motorr3 = keskio.motor;
						motorr3.targetVelocity = targetVel; 
						keskio.motor = motorr3;
					}
					else if(vehicleType == VehicleType.Motorbike){
						wheelColliderFront.brakeTorque = Mathf.Clamp((velocityMagnitude / topSpeed) + brakeTorqueSpecialMinRatio, brakeTorqueSpecialMinRatio, 1) * brakeTorqueSpecial * 4;
						wheelColliderRear.motorTorque = motorTorque * wheelBurningMultiplier;
					}
					
					if(wheelColliderRear.isGrounded)
					{
						if(wheelColliderFront.isGrounded || wheelColliderFrontHelper1.isGrounded)
						rigidbody.AddForceAtPosition(-transform.up * 4.0f, transform.localPosition + (Vector3)new Vector2(2.0f, 0), ForceMode.Acceleration);	
					}
					
					float helpFrontStiffn = Mathf.Clamp(frontStartStiffness * (1-(velocityMagnitude/topSpeed)),0.05f, frontStartStiffness);
					WheelFrictionCurve frontFriction = wheelColliderFront.forwardFriction;
					frontFriction.stiffness = helpFrontStiffn;
					wheelColliderFront.forwardFriction = frontFriction;

					float helpRearStiffn = wheelRearFwFrictionDft * 0.01f;
					WheelFrictionCurve rearFriction = wheelColliderRear.forwardFriction;
					rearFriction.stiffness = helpRearStiffn;
					wheelColliderRear.forwardFriction = rearFriction;
					
					if(RearWheelIsGrounded() && FrontWheelIsGrounded()){	
						rigidbody.AddForce(transform.right * Mathf.Abs(transform.rotation.z) *  25, ForceMode.Acceleration);
					}
					
					if(RearWheelIsGrounded() && !FrontWheelIsGrounded())
					{
						float helperBrakeTorq = 400;
						wheelColliderRear.brakeTorque = helperBrakeTorq;
						wheelColliderRearHelper1.brakeTorque = helperBrakeTorq;
						wheelColliderRearHelper2.brakeTorque = helperBrakeTorq;
						wheelColliderRearHelper3.brakeTorque = helperBrakeTorq;
						wheelColliderRearHelper4.brakeTorque = helperBrakeTorq;
						wheelColliderRearHelper5.brakeTorque = helperBrakeTorq;
					}

					burnoutFreeThrottleJustStopped = true;
					isBurningWheelThrottle = true;
				}
				else
				{
					if(burnoutFreeThrottleJustStopped) {
						burnoutFreeThrottleJustStopped = false;
						rigidbody.AddForceAtPosition(transform.right * 15, transform.localPosition, ForceMode.Acceleration);	
					}
					isBurningWheelThrottle = false;
				}
				
				
				// Throttle only: all brakes are cleared and the rear gets speed-scaled torque.
				// While the rear is down, a downward acceleration of 3 × (1 - speed/topSpeed) is
				// applied 2 units along -x: 3 at rest, 1.5 at half speed, 0 at top speed.
				if(!wheelie && throttle && !brake)
				{	
					if(!callThisOnlyOnce1) {
						callThisOnlyOnce1 = true;
						lapTimeManager.raceStartedForPlayer = true;
					}
					
					NullifyBrakeTorque();
					MotorTorqueThrottle();
					
					if(wheelColliderRear.isGrounded)
					rigidbody.AddForceAtPosition((-transform.up *  3.0f) * Mathf.Clamp01(1 - velocityMagnitude/topSpeed), transform.localPosition - (Vector3)new Vector2(2.0f, 0), ForceMode.Acceleration);	
				}

				// Brake only. DoBraking sets all torques and friction for the step.
				if(!wheelie && !throttle && brake)
				{
					DoBraking();
				}
				
				// Coasting: torques are zeroed, and SlowdownFreeMode adds a light brake only when
				// both main colliders are grounded.
				if(!wheelie && !throttle && !brake)
				{	
					NullifyMotorTorque();
					NullifyBrakeTorque();
					
					SlowdownFreeMode();
				}
				
				// A press starts one Jump coroutine. Releasing the button clears the latch so the
				// next press can jump again.
				if(jump)
				{
					if(!oneJumpClick) 
					{
						oneJumpClick = true;
						StartCoroutine(Jump());
					}
				}
				else if(!jump)
				oneJumpClick = false;
				
				// Speed caps are skipped while jumping is true, so the velocity raised by Jump is
				// not clamped during that window.
				if(!jumping)
				RestrictTopSpeed();
			}
			else if(lapTimeManager.touchManager2.BooleanIsWheelieModeNormal(lapTimeManager.touchManager2.wheelieMode))
			{	
				// Same burnout steps as in free mode, tracked by burnoutNormalWheelieJustStopped.
				// Here throttle may be held or not.
				if(wheelie && brake)
				{	
					NullifyRearWheelBrakeTorque();
					
					if(vehicleType == VehicleType.Bicycle) {
						wheelColliderFront.brakeTorque = Mathf.Clamp((velocityMagnitude / topSpeed) + brakeTorqueSpecialMinRatio, brakeTorqueSpecialMinRatio, 1) * brakeTorqueSpecial * 4;
						wheelColliderRear.motorTorque = motorTorque * wheelBurningMultiplier;
						
						float targetVel = Mathf.Clamp(-wheelColliderRear.rpm * 10, -1 * 30 * 18.33f, 0);
						
						JointMotor motorr3 = keskio.motor;
						motorr3.targetVelocity = targetVel; 
						keskio.motor = motorr3;
					}
					else if(vehicleType == VehicleType.Motorbike){
						wheelColliderFront.brakeTorque = Mathf.Clamp((velocityMagnitude / topSpeed) + brakeTorqueSpecialMinRatio, brakeTorqueSpecialMinRatio, 1) * brakeTorqueSpecial * 4;
						wheelColliderRear.motorTorque = motorTorque * wheelBurningMultiplier;
					}
					
					if(wheelColliderRear.isGrounded)
					{
						if(wheelColliderFront.isGrounded || wheelColliderFrontHelper1.isGrounded)
						rigidbody.AddForceAtPosition(-transform.up *  4.0f, transform.localPosition + (Vector3)new Vector2(2.0f, 0), ForceMode.Acceleration);	
					}
					
					if(RearWheelIsGrounded() && !FrontWheelIsGrounded())
					{
						float helperBrakeTorq = 400;
						wheelColliderRear.brakeTorque = helperBrakeTorq;
						wheelColliderRearHelper1.brakeTorque = helperBrakeTorq;
						wheelColliderRearHelper2.brakeTorque = helperBrakeTorq;
						wheelColliderRearHelper3.brakeTorque = helperBrakeTorq;
						wheelColliderRearHelper4.brakeTorque = helperBrakeTorq;
						wheelColliderRearHelper5.brakeTorque = helperBrakeTorq;
					}
					
					float helpFrontStiffn = Mathf.Clamp(frontStartStiffness * (1-(velocityMagnitude/topSpeed)),0.05f, frontStartStiffness);
					WheelFrictionCurve frontFriction = wheelColliderFront.forwardFriction;
					frontFriction.stiffness = helpFrontStiffn;
					wheelColliderFront.forwardFriction = frontFriction;

					float helpRearStiffn = wheelRearFwFrictionDft * 0.01f;
					WheelFrictionCurve rearFriction = wheelColliderRear.forwardFriction;
					rearFriction.stiffness = helpRearStiffn;
					wheelColliderRear.forwardFriction = rearFriction;
					
					if(RearWheelIsGrounded() && FrontWheelIsGrounded()){	
						rigidbody.AddForce(transform.right * Mathf.Abs(transform.rotation.z) *  25, ForceMode.Acceleration);
					}
					
					burnoutNormalWheelieJustStopped = true;
					isBurningWheelWheelie = true;
				}
				else
				{	
					if(burnoutNormalWheelieJustStopped) {
						burnoutNormalWheelieJustStopped = false;
						rigidbody.AddForceAtPosition(transform.right * 15, transform.localPosition, ForceMode.Acceleration);	
					}
					isBurningWheelWheelie = false;
				}	
				
				// The race and its timer start once, only while the main front collider is off the
				// ground and above wheelColliderFrontYLimitForStartWheeling. For example, y = 11
				// starts it and y = 10.5 does not. DoWheelie runs in either case.
				if(wheelie && !brake)
				{	
					if(!callThisOnlyOnce1)
					{
						if(!wheelColliderFront.isGrounded)
						{
							if(!(wheelColliderFront.transform.position.y <= wheelColliderFrontYLimitForStartWheeling)) {
								callThisOnlyOnce1 = true;
								
								StartGame(); 
							}
						}
					}			
					
					DoWheelie();
				}
				
				if(!wheelie && brake) 
				{
					DoBraking();
				}
				
				if(!wheelie && !brake)
				{	
					NullifyMotorTorque();
					NullifyBrakeTorque();
					
					SlowdownNormalMode();
				}
				
				if(jump)
				{
					if(!oneJumpClick) 
					{
						oneJumpClick = true;
						StartCoroutine(Jump());
					}
				}
				else if(!jump)
				oneJumpClick = false;
				
				if(!jumping)
				RestrictTopSpeed();
			}
		}
		else if(!inputEnabled)
		{
			// SlowDown runs on every step without input, including steps where the crash routine
			// has just disabled it.
			SlowDown();
		}
		
		// The body's angular velocity limit is set from maxAngularVelocity every step, which keeps
		// the pose tweaks and the track 7 boost, and is 10% lower while the front wheel is in the
		// air outside a wheelie.
		if(!wheelie && !wheelColliderFront.isGrounded) rigidbody.maxAngularVelocity = maxAngularVelocity * 0.9f;
		else rigidbody.maxAngularVelocity = maxAngularVelocity;
		
		// While the main front collider is in the air and brake is not held, all front colliders
		// get a small brake of 5. This replaces any zero written earlier in the step.
		if(!brake && !wheelColliderFront.isGrounded) 
		{
			wheelColliderFront.brakeTorque = 5;
			wheelColliderFrontHelper1.brakeTorque = 5;
			wheelColliderFrontHelper2.brakeTorque = 5;
			wheelColliderFrontHelper3.brakeTorque = 5;
			wheelColliderFrontHelper4.brakeTorque = 5;
			wheelColliderFrontHelper5.brakeTorque = 5;
		}
		
		// These routines run after the input branches in a fixed order. doAngularVelocityChanges
		// has to come after the base limit set above, and the crash check runs before sounds and
		// EndGame2.
		RestrictTooFastAccelerations();
		HoldBikerUp();
		doRearWheelParticlesDust();
		doRearWheelParticlesDirt();
		doKipinointi();
		
		doRearWheelBurning();
		
		doExhaustParticles();
		
		doAngularVelocityChanges();

		DoDropBikerAndPassenger();
		
		// The sound routines run only while the touch manager's sfx flag is on. Loops that are
		// already playing are not stopped when sfx is switched off here.
		if(lapTimeManager.touchManager2.sfx)
		{
			DoBurningWheelSound();
			DoScrapingSound();
			DoStartSkidSound();
			
			DoReturnToGroundSkidding();
			
			DoBicycleSound();
			
			DoBrakingSound();
		}
		
		// In normal mode, once the race has started, touching down with the main front wheel
		// finishes it.
		if(wheelColliderFront.isGrounded)
		{
			EndGame2();
		}
		
		// The brake light follows the brake flag, so it goes dark once input is disabled.
		if(brake) brakingLightRend.enabled = true; else brakingLightRend.enabled = false;

		// Helper 5's stiffness, raised by DoBraking, drops back to its Awake value on every step
		// without brake.
		if(!brake) { 
			WheelFrictionCurve tRearHelper5 = wheelColliderRearHelper5.forwardFriction;
			tRearHelper5.stiffness = wCRearHelper5FFrictionSDft;
			wheelColliderRearHelper5.forwardFriction = tRearHelper5;
		}
	}
	
	/// <summary>
	/// Treats a loss of more than 10 in speed between consecutive steps as a crash, for example 18
	/// then 7. It acts only while the race is not finished, and EndGame marks it finished, so the
	/// riders are thrown once.
	/// </summary>
	public virtual void DoDropBikerAndPassenger()
	{
		if(prevVelocityMagnitude2 - velocityMagnitude > 10)
		{
			if(!lapTimeManager.raceFinishedForPlayer)
			{
				if(howManyHeads == 1)
				{
					// The rider ragdoll takes the pose's position raised by 0.3 in Y, its rotation
					// and the body's velocity, and is unparented so it moves on its own. The live
					// pose is hidden first.
					Vector3 bikerPosGOCurrPos = bikerPosGOCurr.transform.position;
					Quaternion bikerPosGOCurrRot = bikerPosGOCurr.transform.rotation;
					Vector3 bikerBodyRbCurrVel = bikerBodyRbCurr.rigidbody.velocity;
					
					bikerPosGOCurr.SetActive(false);
					
					bikerRagdoll.SetActive(true);
					bikerRagdoll.transform.parent = null;
					
					bikerRagdoll.transform.position = bikerPosGOCurrPos;
					
					float raisedY = bikerRagdoll.transform.position.y + 0.3f;
					Vector3 brPos = bikerRagdoll.transform.position;
					brPos.y = raisedY;
					bikerRagdoll.transform.position = brPos;
					bikerRagdoll.transform.rotation = bikerPosGOCurrRot;
					
					bikerRagdollBody.rigidbody.velocity = bikerBodyRbCurrVel;
					
					// Extra velocity change of the vehicle's right direction plus integer x and y
					// kicks. Random.Range with ints excludes the upper bound, so each kick is 8,
					// 9, 10 or 11.
					bikerRagdollBody.rigidbody.AddForce(transform.right + 
					                                    new Vector3(Random.Range(8, 12), Random.Range(8, 12), 0),
					                                    ForceMode.VelocityChange);
					
					if(!lapTimeManager.raceFinishedForPlayer)
					{
						// The camera is switched to the ragdoll before EndGame disables input and
						// sets the finished flag.
						lapTimeManager.scriptForCamera.target = bikerRagdoll.transform;
						EndGame();
					}
					
					if(lapTimeManager.touchManager2.sfx) 
					{
						// The cry is picked by the rider's character type; any other type plays
						// nothing.
						if(lapTimeManager.bikerColorTrackScript.bikerCharacterType == CharacterType.Female) arghASFemale.PlayOneShot(arghASFemale.clip);
						else if(lapTimeManager.bikerColorTrackScript.bikerCharacterType == CharacterType.Male) arghASMale.PlayOneShot(arghASMale.clip);
						
					}
				}
				else if(howManyHeads == 2)
				{
					// Two riders: the same hand-off for the rider, whose kick here uses the pose's
					// right direction, and then for the passenger with its own pose and body. The
					// camera follows the rider's ragdoll. With any other head count nothing is
					// thrown.
					Vector3 bikerPosGOCurrPos = bikerPosGOCurr.transform.position;
					Quaternion bikerPosGOCurrRot = bikerPosGOCurr.transform.rotation;
					Vector3 bikerBodyRbCurrVel = bikerBodyRbCurr.rigidbody.velocity;
					
					bikerPosGOCurr.SetActive(false);
					
					bikerRagdoll.SetActive(true);
					bikerRagdoll.transform.parent = null;
					
					bikerRagdoll.transform.position = bikerPosGOCurrPos;
					
					float raisedY = bikerRagdoll.transform.position.y + 0.3f;
					Vector3 brPos = bikerRagdoll.transform.position;
					brPos.y = raisedY;
					bikerRagdoll.transform.position = brPos;
					bikerRagdoll.transform.rotation = bikerPosGOCurrRot;
					
					bikerRagdollBody.rigidbody.velocity = bikerBodyRbCurrVel;
					
					bikerRagdollBody.rigidbody.AddForce(bikerPosGOCurr.transform.right + 
					                                    new Vector3(Random.Range(8, 12), Random.Range(8, 12), 0),
					                                    ForceMode.VelocityChange);
					
					Vector3 passengerPosGOCurrPos = passengerPosGOCurr.transform.position;
					Quaternion passengerPosGOCurrRot = passengerPosGOCurr.transform.rotation;
					Vector3 passengerBodyRbCurrVel = passengerBodyRbCurr.rigidbody.velocity;
					
					passengerPosGOCurr.SetActive(false);
					
					passengerRagdoll.SetActive(true);
					passengerRagdoll.transform.parent = null;
					
					passengerRagdoll.transform.position = passengerPosGOCurrPos;
					
					float passengerRaisedY = passengerRagdoll.transform.position.y + 0.3f;
					Vector3 prPos = passengerRagdoll.transform.position;
					prPos.y = passengerRaisedY;
					passengerRagdoll.transform.position = prPos;
					passengerRagdoll.transform.rotation = passengerPosGOCurrRot;
					
					passengerRagdollBody.rigidbody.velocity = passengerBodyRbCurrVel;
					
					passengerRagdollBody.rigidbody.AddForce(passengerPosGOCurr.transform.right + 
					                                    new Vector3(Random.Range(8, 12), Random.Range(8, 12), 0),
					                                    ForceMode.VelocityChange);

					if(!lapTimeManager.raceFinishedForPlayer)
					{
						lapTimeManager.scriptForCamera.target = bikerRagdoll.transform;
						EndGame();
					}
					
					if(lapTimeManager.touchManager2.sfx) 
					{
						if(lapTimeManager.bikerColorTrackScript.bikerCharacterType == CharacterType.Female) arghASFemale.PlayOneShot(arghASFemale.clip);
						else if(lapTimeManager.bikerColorTrackScript.bikerCharacterType == CharacterType.Male) arghASMale.PlayOneShot(arghASMale.clip);
						
					}
				}
			}
		}
		
		// Updated after the check on every step, so a drop is always measured against the step
		// just before.
		prevVelocityMagnitude2 = velocityMagnitude;
	}
	
	/// <summary>
	/// The braking loop plays while brake is held and either wheel group touches ground, starting
	/// at a random offset up to 1 s into the clip.
	/// </summary>
	public virtual void DoBrakingSound()
	{
		if(brake && (FrontWheelIsGrounded() || RearWheelIsGrounded()))
		{
			if(brakingAS != null) 
			{
				if(!brakingAS.isPlaying) {
					brakingAS.time = Random.Range(0.0f, 1.0f);
					brakingAS.Play();
				}
				
				// Volume grows with speed up to 0.05 for a bicycle or 0.2 for a motorbike; car 0
				// on a motorbike at speed 12 gives 12/24 × 0.2 = 0.1. Below speed 5 the loop keeps
				// playing at zero volume.
				if(vehicleType == VehicleType.Bicycle) brakingAS.volume = Mathf.Clamp(velocityMagnitude/topSpeed * 0.05f, 0, 0.05f);
				else if(vehicleType == VehicleType.Motorbike) brakingAS.volume = Mathf.Clamp(velocityMagnitude/topSpeed * 0.2f, 0, 0.2f);
				
				if(velocityMagnitude < 5)
				{
					brakingAS.volume = 0.0f;
				}
			}
		}
		else
		{
			if(brakingAS != null)
			if(brakingAS.isPlaying) brakingAS.Stop();
		}
	}
	
	/// <summary>
	/// Pedalling and freewheel loops take turns: starting one stops the other, and each starts at a
	/// random offset.
	/// </summary>
	public virtual void DoBicycleSound()
	{
		if(bicyclePedallingLoop1AS == null || bicycleFreeLoop1AS == null) return;
		
		// The outer if has no braces, so the else below belongs to the throttle test and the whole
		// block runs only for bicycles.
		if(vehicleType == VehicleType.Bicycle)	
		if(throttle || wheelie)
		{
			if(!bicyclePedallingLoop1AS.isPlaying) 
			{
				bicycleFreeLoop1AS.Stop();
				bicyclePedallingLoop1AS.time = Random.Range(0.0f, 1.0f);
				bicyclePedallingLoop1AS.Play();
			}
			
			// Pedal volume is speed/topSpeed × 0.7 within 0.2 to 0.7. Freewheel volume below goes
			// up to 0.65 and its pitch is speed/topSpeed within 0.35 to 1.
			bicyclePedallingLoop1AS.volume = Mathf.Clamp(velocityMagnitude/topSpeed * 0.7f, 0.2f, 0.7f);
		}
		else
		{
			bicyclePedallingLoop1AS.Stop();
			
			if(!bicycleFreeLoop1AS.isPlaying) 
			{
				bicycleFreeLoop1AS.time = Random.Range(0.0f, 1.0f);
				bicycleFreeLoop1AS.Play();
			}
			
			bicycleFreeLoop1AS.volume = Mathf.Clamp(velocityMagnitude/topSpeed * 0.65f, 0.0f, 0.65f);
			bicycleFreeLoop1AS.pitch = Mathf.Clamp(velocityMagnitude/topSpeed, 0.35f, 1f);
		}
	}
	
	/// <summary>
	/// Plays a short skid when the rear lands. Its volume is chosen once per landing and faded out
	/// over the first 0.1 s while driving.
	/// </summary>
	public virtual void DoReturnToGroundSkidding()
	{
		if(skidLoop3AS == null) return;
		
		if(RearWheelIsGrounded())
		{
			if(!returnedToGround)
			{
				returnedToGround = true;
				
				returnedToGroundTime = Time.time;
				
				// Landing volume scales with speed and a random factor of 0.5 to 1. For a
				// motorbike with engine sound 0 at speed 12 (top 24) that is 0.5 × 0.6 × r, giving
				// 0.15 to 0.3. The else-ifs without braces belong to the engine-sound test.
				if(vehicleType == VehicleType.Bicycle) skidLoop3AS.volume = Mathf.Clamp(velocityMagnitude/topSpeed * 0.05f * Random.Range(0.5f, 1.0f), 0.0f, 0.05f);
				else if(vehicleType == VehicleType.Motorbike)
				if(chosenEngineSound == 0) skidLoop3AS.volume = Mathf.Clamp(velocityMagnitude/topSpeed * 0.6f * Random.Range(0.5f, 1.0f), 0.0f, 0.5f);
				else if(chosenEngineSound == 1) skidLoop3AS.volume = Mathf.Clamp(velocityMagnitude/topSpeed * 0.3f * Random.Range(0.5f, 1.0f),0.0f, 0.2f);
				else if(chosenEngineSound == 2) skidLoop3AS.volume = Mathf.Clamp(velocityMagnitude/topSpeed * 0.4f * Random.Range(0.5f, 1.0f), 0.0f, 0.3f);
				else if(chosenEngineSound == 3) skidLoop3AS.volume = Mathf.Clamp(velocityMagnitude/topSpeed * 0.3f * Random.Range(0.5f, 1.0f), 0.0f, 0.2f);
			}
			
			if(throttle || wheelie)
			{
				if(returnedToGround)
				{
					// Within 0.1 s of landing, with throttle or wheelie held, volume shrinks by a
					// quarter each step (capped at 0.6) and the loop plays. After that it stops at
					// zero until the next landing.
					if(Time.time - returnedToGroundTime < 0.1f)	
					{
						skidLoop3AS.volume = Mathf.Clamp(skidLoop3AS.volume * 0.75f, 0.0f, 0.6f);
						
						if(skidLoop3AS != null)
						{
							if(!skidLoop3AS.isPlaying)
							{
								skidLoop3AS.time = Random.Range(0.0f, 1.0f);
								skidLoop3AS.Play();
							}
						}
					}
					else
					{
						skidLoop3AS.Stop();
						skidLoop3AS.volume = 0.0f;
					}
				}
			}
		}
		else
		{
			returnedToGround = false;
			
			skidLoop3AS.Stop();
			skidLoop3AS.volume = 0.0f;
		}
	}
	
	/// <summary>
	/// Start skid: plays only while throttle is held with the rear down at low speed.
	/// </summary>
	public virtual void DoStartSkidSound()
	{
		if(skidLoop2AS == null) return;
		
		if(RearWheelIsGrounded())
		{
			if(throttle)
			{
				
				// The threshold is drawn again each step between 4 and 6, so for speeds in that
				// band, whether the sound plays can change from step to step.
				if(velocityMagnitude < Random.Range(4.0F, 6.0F))
				{
					// On the first entry the volume is set to 0.05 to 0.1. Every step, the first
					// one included, then lowers it by 0.01, so 0.08 becomes 0.07, then 0.06,
					// reaching 0 within ten steps.
					if(!throttlingStartedAtSlowSpeedFirstTime)
					{
						throttlingStartedAtSlowSpeedFirstTime = true;
						if(vehicleType == VehicleType.Bicycle) skidLoop2AS.volume = Random.Range(0.05f, 0.1f);
						else if(vehicleType == VehicleType.Motorbike) skidLoop2AS.volume = Random.Range(0.05f, 0.1f);
					}
					
					skidLoop2AS.volume = Mathf.Clamp(skidLoop2AS.volume-0.01f, 0.0f, 0.1f);
					
					if(!skidLoop2AS.isPlaying)
					{
						skidLoop2AS.time = Random.Range(0.0f, 1.0f);
						skidLoop2AS.Play();
					}
				}
				else
				{
					skidLoop2AS.Stop();
					skidLoop2AS.volume = 0.0f;
					
					throttlingStartedAtSlowSpeedFirstTime = false;
				}
			}
			else
			{
				skidLoop2AS.Stop();
				skidLoop2AS.volume = 0.0f;
				
				throttlingStartedAtSlowSpeedFirstTime = false;
			}
		}
		else 
		{
			skidLoop2AS.Stop();
			skidLoop2AS.volume = 0.0f;
			
			throttlingStartedAtSlowSpeedFirstTime = false;
		}
	}
	
	/// <summary>
	/// Scrape loop for sparks.
	/// </summary>
	public virtual void DoScrapingSound()
	{
		if(scrapeLoop1AS == null) return;
		
		// While kipinoi is set, volume follows speed/topSpeed × 0.35 (0.3 for engine sound 3),
		// clamped to 0 to 1. Engine sound values outside 0 to 3 keep the previous volume.
		if(kipinoi)
		{
			if(chosenEngineSound == 0) scrapeLoop1AS.volume = Mathf.Clamp01(velocityMagnitude/topSpeed * 0.35f);
			else if(chosenEngineSound == 1) scrapeLoop1AS.volume = Mathf.Clamp01(velocityMagnitude/topSpeed * 0.35f);
			else if(chosenEngineSound == 2) scrapeLoop1AS.volume = Mathf.Clamp01(velocityMagnitude/topSpeed * 0.35f);
			else if(chosenEngineSound == 3) scrapeLoop1AS.volume = Mathf.Clamp01(velocityMagnitude/topSpeed * 0.3f);
			
			if(!scrapeLoop1AS.isPlaying)
			{
				scrapeLoop1AS.time = Random.Range(0.0f, 1.0f);
				scrapeLoop1AS.Play();
			}
		}
		else scrapeLoop1AS.Stop();
	}
	
	/// <summary>
	/// Burnout screech.
	/// </summary>
	public virtual void DoBurningWheelSound()
	{
		if(skidLoop1AS == null) return;
		
		// While a burnout flag is set and both wheel groups are grounded, the volume rises by
		// 0.005 per step up to 0.1 (bicycle) or 0.4 (motorbike), which takes 80 steps from
		// silence. Any other state stops the loop and resets it to 0, so each burnout fades in
		// again.
		if(RearWheelIsGrounded() && FrontWheelIsGrounded())
		{
			if(isBurningWheelThrottle || isBurningWheelWheelie)
			{
				if(vehicleType == VehicleType.Bicycle) skidLoop1AS.volume = Mathf.Clamp(skidLoop1AS.volume+0.005f, 0.0f, 0.1f);
				else if(vehicleType == VehicleType.Motorbike) skidLoop1AS.volume = Mathf.Clamp(skidLoop1AS.volume+0.005f, 0.0f, 0.4f);
				
				if(!skidLoop1AS.isPlaying)
				{
					skidLoop1AS.time = Random.Range(0.0f, 1.0f);
					skidLoop1AS.Play();
				}
			}
			else
			{
				skidLoop1AS.Stop();
				skidLoop1AS.volume = 0.0f;
			}
		}
		else
		{
			skidLoop1AS.Stop();
			skidLoop1AS.volume = 0.0f;
		}
	}
	
	public virtual void doAngularVelocityChanges()
	{
		// rotation.z is the quaternion component, not an angle. The factor is 1 + z*0.5, kept
		// within 1 to 1.75. For example, z = 0.5 gives ×1.25, and z ≤ 0 gives ×1. FixedUpdate sets
		// the base value earlier in the same step, so the multiplier does not compound from one
		// step to the next.
		rigidbody.maxAngularVelocity = rigidbody.maxAngularVelocity  * Mathf.Clamp(1 +transform.rotation.z * 0.5f, 1, 1.75f);
	}
	
	/// <summary>
	/// Builds the rider and passenger pose data from the scene hierarchy, which must match the
	/// fixed child indices used here. Called from Awake while the ragdolls are still active, so
	/// Find can reach them before they are switched off.
	/// </summary>
	public virtual void InitBikers()
	{
		// Bicycle: a single rider pose and a single passenger pose, with the trick buttons hidden.
		// With one head, the passenger's two colliders are disabled.
		if(vehicleType == VehicleType.Bicycle)
		{
			bikerPosGOCurr = GameObject.Find("BikerPos0");
			bikerBodyRbCurr =  (Rigidbody)bikerPosGOCurr.transform.GetChild(1).GetComponent(typeof(Rigidbody));
			
			bikerRagdoll = GameObject.Find("BikerRagdoll");
			bikerRagdollBody = GameObject.Find("BikerRagdoll/Body");
			bikerRagdoll.SetActive(false);
			
			passengerPosGOCurr = GameObject.Find("PassengerPos0");
			passengerBodyRbCurr =  (Rigidbody)passengerPosGOCurr.transform.GetChild(1).GetComponent(typeof(Rigidbody));

			passengerRagdoll = GameObject.Find("PassengerRagdoll");
			passengerRagdollBody = GameObject.Find("PassengerRagdoll/Body");
			passengerRagdoll.SetActive(false);

			if(howManyHeads == 1)
			{
				((CapsuleCollider)passengerPosGOCurr.transform.GetChild(0).GetComponent(typeof(CapsuleCollider))).enabled = false;
				((CapsuleCollider)passengerPosGOCurr.transform.GetChild(1).GetComponent(typeof(CapsuleCollider))).enabled = false;
			}
			
			lapTimeManager.touchManager2.gtBtnTrick1.enabled = false;
			lapTimeManager.touchManager2.gtBtnTrick1.gameObject.SetActive(false);
			lapTimeManager.touchManager2.gtBtnTrick2.enabled = false;
			lapTimeManager.touchManager2.gtBtnTrick2.gameObject.SetActive(false);
		}
		else if(vehicleType == VehicleType.Motorbike) 
		{
			// Seven motorbike poses, BikerPos0 to BikerPos6. Their list order is the pose index
			// used by UpdateBikerPosition and the colour track script.
			bikerPosGOs = new List<GameObject>();
			
			bikerPosGOs.Add(GameObject.Find("BikerPos0"));
			bikerPosGOs.Add(GameObject.Find("BikerPos1"));
			bikerPosGOs.Add(GameObject.Find("BikerPos2"));
			bikerPosGOs.Add(GameObject.Find("BikerPos3"));
			bikerPosGOs.Add(GameObject.Find("BikerPos4"));
			bikerPosGOs.Add(GameObject.Find("BikerPos5"));
			bikerPosGOs.Add(GameObject.Find("BikerPos6"));
			
			// Seven collider lists, one per pose, in the same order as the poses. Each is kept
			// both in the outer list and in its numbered field.
			bikerBodyAndHeadAllColls = new List<List<CapsuleCollider>>();
			
			bikerBodyAndHead0Colls = new List<CapsuleCollider>();
			bikerBodyAndHeadAllColls.Add(bikerBodyAndHead0Colls);
			
			bikerBodyAndHead1Colls = new List<CapsuleCollider>();
			bikerBodyAndHeadAllColls.Add(bikerBodyAndHead1Colls);
			
			bikerBodyAndHead2Colls = new List<CapsuleCollider>();
			bikerBodyAndHeadAllColls.Add(bikerBodyAndHead2Colls);
			
			bikerBodyAndHead3Colls = new List<CapsuleCollider>();
			bikerBodyAndHeadAllColls.Add(bikerBodyAndHead3Colls);
			
			bikerBodyAndHead4Colls = new List<CapsuleCollider>();
			bikerBodyAndHeadAllColls.Add(bikerBodyAndHead4Colls);
			
			bikerBodyAndHead5Colls = new List<CapsuleCollider>();
			bikerBodyAndHeadAllColls.Add(bikerBodyAndHead5Colls);
			
			bikerBodyAndHead6Colls = new List<CapsuleCollider>();
			bikerBodyAndHeadAllColls.Add(bikerBodyAndHead6Colls);

			// Fills list n with the colliders on children 0 and 1 of pose n.
			int poseInd = 0;
			int collidersPerPose = 2;
			
			foreach(List<CapsuleCollider> poseColls in bikerBodyAndHeadAllColls)
			{
				for(int i = 0; i < collidersPerPose; i++)
				{
					poseColls.Add((CapsuleCollider)bikerPosGOs[poseInd].transform.GetChild(i).GetComponent(typeof(CapsuleCollider)));
				}
				
				poseInd++;
			}
			
			// Extra shoe colliders reached through fixed child paths: three under pose 4's child
			// 9, and five under pose 6's children 8 and 9.
			BikerPos4Shoe2Colls = new List<CapsuleCollider>();
			BikerPos4Shoe2Colls.Add((CapsuleCollider)bikerPosGOs[4].transform.GetChild(9).GetChild(7).GetComponent(typeof(CapsuleCollider)));
			BikerPos4Shoe2Colls.Add((CapsuleCollider)bikerPosGOs[4].transform.GetChild(9).GetChild(8).GetComponent(typeof(CapsuleCollider)));
			BikerPos4Shoe2Colls.Add((CapsuleCollider)bikerPosGOs[4].transform.GetChild(9).GetChild(9).GetComponent(typeof(CapsuleCollider)));
			
			BikerPos6ShoesColls = new List<CapsuleCollider>();
			BikerPos6ShoesColls.Add((CapsuleCollider)bikerPosGOs[6].transform.GetChild(8).GetChild(7).GetComponent(typeof(CapsuleCollider)));
			BikerPos6ShoesColls.Add((CapsuleCollider)bikerPosGOs[6].transform.GetChild(8).GetChild(8).GetComponent(typeof(CapsuleCollider)));
			BikerPos6ShoesColls.Add((CapsuleCollider)bikerPosGOs[6].transform.GetChild(8).GetChild(9).GetComponent(typeof(CapsuleCollider)));
			BikerPos6ShoesColls.Add((CapsuleCollider)bikerPosGOs[6].transform.GetChild(9).GetChild(7).GetComponent(typeof(CapsuleCollider)));
			BikerPos6ShoesColls.Add((CapsuleCollider)bikerPosGOs[6].transform.GetChild(9).GetChild(8).GetComponent(typeof(CapsuleCollider)));
			
			// Starts in pose 0 with 7 poses in total.
			maxBikerPosInd = bikerPosGOs.Count;
			chosenBikerPosInd = 0;
			bikerPosGOCurr = bikerPosGOs[0];
			
			bikerBodyRbCurr =  (Rigidbody)bikerPosGOCurr.transform.GetChild(1).GetComponent(typeof(Rigidbody));
			
			// Found while active and then deactivated. DoDropBikerAndPassenger activates and
			// unparents it on a crash.
			bikerRagdoll = GameObject.Find("BikerRagdoll");
			bikerRagdollBody = GameObject.Find("BikerRagdoll/Body");
			bikerRagdoll.SetActive(false);
			
			// Two passenger poses, filled the same way as the rider poses.
			passengerPosGOs = new List<GameObject>();
			
			passengerPosGOs.Add(GameObject.Find("PassengerPos0"));
			passengerPosGOs.Add(GameObject.Find("PassengerPos1"));

			passengerBodyAndHeadAllColls = new List<List<CapsuleCollider>>();
			
			passengerBodyAndHead0Colls = new List<CapsuleCollider>();
			passengerBodyAndHeadAllColls.Add(passengerBodyAndHead0Colls);
			
			passengerBodyAndHead1Colls = new List<CapsuleCollider>();
			passengerBodyAndHeadAllColls.Add(passengerBodyAndHead1Colls);
			
			int passengerPoseInd = 0;
			int passengerCollidersPerPose = 2;
			
			foreach(List<CapsuleCollider> passengerPoseColls in passengerBodyAndHeadAllColls)
			{
				for(int i2 = 0; i2 < passengerCollidersPerPose; i2++)
				{
					passengerPoseColls.Add((CapsuleCollider)passengerPosGOs[passengerPoseInd].transform.GetChild(i2).GetComponent(typeof(CapsuleCollider)));
				}
				
				passengerPoseInd++;
			}
			
			// Two shoe colliders under passenger pose 1's children 8 and 9.
			PassengerPos1ShoesColls = new List<CapsuleCollider>();
			PassengerPos1ShoesColls.Add((CapsuleCollider)passengerPosGOs[1].transform.GetChild(8).GetChild(7).GetComponent(typeof(CapsuleCollider)));
			PassengerPos1ShoesColls.Add((CapsuleCollider)passengerPosGOs[1].transform.GetChild(9).GetChild(7).GetComponent(typeof(CapsuleCollider)));
			
			maxPassengerPosInd = passengerPosGOs.Count;
			chosenPassengerPosInd = 0;
			passengerPosGOCurr = passengerPosGOs[0];
			
			passengerBodyRbCurr =  (Rigidbody)passengerPosGOCurr.transform.GetChild(1).GetComponent(typeof(Rigidbody));
			
			passengerRagdoll = GameObject.Find("PassengerRagdoll");
			passengerRagdollBody = GameObject.Find("PassengerRagdoll/Body");
			passengerRagdoll.SetActive(false);
			
			int ind1 = 0;
			int ind2 = 0;
			
			// One head: only rider pose 0's colliders are on, all shoe and passenger colliders are
			// off, and both trick buttons are shown.
			if(howManyHeads == 1)
			{
				foreach(List<CapsuleCollider> colls  in bikerBodyAndHeadAllColls)
				{
					if(ind1 == 0)
					{
						foreach(CapsuleCollider coll in bikerBodyAndHeadAllColls[ind1])
						{
							coll.enabled = true;
						}
					}
					else
					{
						foreach(CapsuleCollider coll in bikerBodyAndHeadAllColls[ind1])
						{
							coll.enabled = false;
						}
					}
					
					ind1++;
				}
				
				BikerPos4Shoe2Colls[0].enabled = false;
				BikerPos4Shoe2Colls[1].enabled = false;
				BikerPos4Shoe2Colls[2].enabled = false;
				
				BikerPos6ShoesColls[0].enabled = false;
				BikerPos6ShoesColls[1].enabled = false;
				BikerPos6ShoesColls[2].enabled = false;
				BikerPos6ShoesColls[3].enabled = false;
				BikerPos6ShoesColls[4].enabled = false;
				
				foreach(List<CapsuleCollider> colls  in passengerBodyAndHeadAllColls)
				{
					foreach(CapsuleCollider coll in passengerBodyAndHeadAllColls[ind2])
					{
						coll.enabled = false;
					}
					
					ind2++;
				}
				
				foreach(CapsuleCollider coll in PassengerPos1ShoesColls)
				{
					coll.enabled = false;
				}
				
				lapTimeManager.touchManager2.gtBtnTrick1.enabled = true;
				lapTimeManager.touchManager2.gtBtnTrick1.gameObject.SetActive(true);
				lapTimeManager.touchManager2.gtBtnTrick2.enabled = true;
				lapTimeManager.touchManager2.gtBtnTrick2.gameObject.SetActive(true);
			}
			else if(howManyHeads == 2)
			{
				// Two heads: rider pose 0 and passenger pose 0 colliders are on and shoes are off.
				// Only trick button 1 is shown, and it cycles the passenger pose.
				foreach(List<CapsuleCollider> colls  in bikerBodyAndHeadAllColls)
				{
					if(ind1 == 0)
					{
						foreach(CapsuleCollider coll in bikerBodyAndHeadAllColls[ind1])
						{
							coll.enabled = true;
						}
					}
					else
					{
						foreach(CapsuleCollider coll in bikerBodyAndHeadAllColls[ind1])
						{
							coll.enabled = false;
						}
					}
					
					ind1++;
				}
				
				BikerPos4Shoe2Colls[0].enabled = false;
				BikerPos4Shoe2Colls[1].enabled = false;
				BikerPos4Shoe2Colls[2].enabled = false;
				
				BikerPos6ShoesColls[0].enabled = false;
				BikerPos6ShoesColls[1].enabled = false;
				BikerPos6ShoesColls[2].enabled = false;
				BikerPos6ShoesColls[3].enabled = false;
				BikerPos6ShoesColls[4].enabled = false;
				
				foreach(List<CapsuleCollider> colls  in passengerBodyAndHeadAllColls)
				{
					if(ind2 == 0)
					{
						foreach(CapsuleCollider coll in passengerBodyAndHeadAllColls[ind2])
						{
							coll.enabled = true;
						}
					}
					else
					{
						foreach(CapsuleCollider coll in passengerBodyAndHeadAllColls[ind2])
						{
							coll.enabled = false;
						}
					}
					
					ind2++;
				}
				
				foreach(CapsuleCollider coll in PassengerPos1ShoesColls)
				{
					coll.enabled = false;
				}
				
				lapTimeManager.touchManager2.gtBtnTrick1.enabled = true;
				lapTimeManager.touchManager2.gtBtnTrick1.gameObject.SetActive(true);
				lapTimeManager.touchManager2.gtBtnTrick2.enabled = false;
				lapTimeManager.touchManager2.gtBtnTrick2.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Switches to the next rider or passenger pose, moves renderers and colliders over, and
	/// reapplies that pose's tuning.
	/// </summary>
	public virtual void UpdateBikerPosition(int _ind) 
	{
		if(howManyHeads == 1)
		{	
			lapTimeManager.bikerColorTrackScript.DisableBikerPosRend(chosenBikerPosInd);
			
			// With 7 poses, 0 to 3 are back poses and 4 to 6 are front poses. _ind 1 cycles
			// 0→1→2→3→0 and sends any front pose back to 0. _ind 2 jumps from any back pose to 4,
			// then goes 4→5→6→0.
			int maxBikerPosIndLocal1 = 4;
			int frontPoseCount = maxBikerPosInd - maxBikerPosIndLocal1;
			
			if(_ind == 1) //back
			{
				if(chosenBikerPosInd < maxBikerPosIndLocal1-1) chosenBikerPosInd++;
				else chosenBikerPosInd = 0;
			}
			else if(_ind == 2) //front
			{
				if(chosenBikerPosInd < maxBikerPosIndLocal1) chosenBikerPosInd = maxBikerPosIndLocal1;
				else if(chosenBikerPosInd < maxBikerPosIndLocal1 + frontPoseCount - 1) chosenBikerPosInd++;
				else chosenBikerPosInd = 0;
			}
			
			// The body rigidbody is taken from the new pose, so HoldBikerUp and the ragdoll
			// hand-off follow the pose change.
			bikerPosGOCurr = bikerPosGOs[chosenBikerPosInd];

			bikerBodyRbCurr =  (Rigidbody)bikerPosGOCurr.transform.GetChild(1).GetComponent(typeof(Rigidbody));

			lapTimeManager.bikerColorTrackScript.EnableBikerPosRend(chosenBikerPosInd);
			
			// Only the chosen pose's two colliders stay enabled; all other poses' colliders are
			// turned off.
			int ind = 0;

			foreach(List<CapsuleCollider> colls  in bikerBodyAndHeadAllColls)
			{
				if(ind == chosenBikerPosInd)
				{
					foreach(CapsuleCollider coll in bikerBodyAndHeadAllColls[ind])
					{
						coll.enabled = true;
					}
				}
				else
				{
					foreach(CapsuleCollider coll in bikerBodyAndHeadAllColls[ind])
					{
						coll.enabled = false;
					}
				}
				
				ind++;
			}
			
			// Shoe colliders follow their pose: pose 4's three and pose 6's five are on only in
			// that pose.
			if(chosenBikerPosInd == 4)
			{
				BikerPos4Shoe2Colls[0].enabled = true;
				BikerPos4Shoe2Colls[1].enabled = true;
				BikerPos4Shoe2Colls[2].enabled = true;
			}
			else
			{
				BikerPos4Shoe2Colls[0].enabled = false;
				BikerPos4Shoe2Colls[1].enabled = false;
				BikerPos4Shoe2Colls[2].enabled = false;
			}
			
			if(chosenBikerPosInd == 6)
			{
				BikerPos6ShoesColls[0].enabled = true;
				BikerPos6ShoesColls[1].enabled = true;
				BikerPos6ShoesColls[2].enabled = true;
				BikerPos6ShoesColls[3].enabled = true;
				BikerPos6ShoesColls[4].enabled = true;
			}
			else
			{
				BikerPos6ShoesColls[0].enabled = false;
				BikerPos6ShoesColls[1].enabled = false;
				BikerPos6ShoesColls[2].enabled = false;
				BikerPos6ShoesColls[3].enabled = false;
				BikerPos6ShoesColls[4].enabled = false;
			}
			
			// Each pose first resets X centre of mass, rotating force and the angular limit from
			// the table (the track 7 boost included), then applies its offsets. For car 0, pose 3
			// gives X 0.015 - 0.15 = -0.135 and a limit of 0.965 × 1.2 = 1.158. Every listed pose
			// adds an upward acceleration of 25 once. Pose 6 has no case here; it is reached only
			// from pose 5, so pose 5's values carry over and no push is applied.
			if(chosenBikerPosInd == 0) //normal
			{
				SetDefaultSettingsHelper();
				
				rigidbody.AddForce(transform.up * 25, ForceMode.Acceleration);
			}
			else if(chosenBikerPosInd == 1) //stiffer move
			{				
				SetDefaultSettingsHelper();
				
				centerOfMassX -= 0.1f;
				mainRotatingForce = mainRotatingForce * 1.0f;
				maxAngularVelocity = maxAngularVelocity * 1.1f;
				
				rigidbody.AddForce(transform.up * 25, ForceMode.Acceleration);
			}
			else if(chosenBikerPosInd == 2) //superstiffer move
			{				
				SetDefaultSettingsHelper();
				
				centerOfMassX -= 0.1f;
				mainRotatingForce = mainRotatingForce * 1.0f;
				
				maxAngularVelocity = maxAngularVelocity *  1.15f;
				
				rigidbody.AddForce(transform.up * 25, ForceMode.Acceleration);
			}
			else if(chosenBikerPosInd == 3) //megastiffer move
			{
				SetDefaultSettingsHelper();
				
				centerOfMassX -= 0.15f;
				mainRotatingForce = mainRotatingForce * 1.0f;
				
				maxAngularVelocity = maxAngularVelocity *  1.2f;
				
				rigidbody.AddForce(transform.up * 25, ForceMode.Acceleration);
			}
			else if(chosenBikerPosInd == 4) //rod
			{				
				SetDefaultSettingsHelper();
				
				rigidbody.AddForce(transform.up * 25, ForceMode.Acceleration);
			}
			else if(chosenBikerPosInd == 5) //BMX walker
			{				
				SetDefaultSettingsHelper();
				
				centerOfMassX += 0;
				mainRotatingForce = mainRotatingForce * 1.0f;
				maxAngularVelocity = maxAngularVelocity * 1.25f;  
				
				rigidbody.AddForce(transform.up * 25, ForceMode.Acceleration);
			}
			
			// The final X reaches the body here. The angular limit reaches it through
			// FixedUpdate's next step.
			rigidbody.centerOfMass = new Vector3(centerOfMassX, centerOfMassY, centerOfMassZ);
		}
		else if(howManyHeads == 2)
		{
			// Two heads: only the passenger pose changes.
			lapTimeManager.passengerColorTrackScript.DisablePassengerPosRend(chosenPassengerPosInd);

			// _ind 1 toggles the passenger between pose 0 and pose 1. Any other _ind leaves the
			// pose as it is but still reapplies renderers and colliders.
			int maxPassengerPosIndLocal = 2;

			if(_ind == 1)
			{
				if(chosenPassengerPosInd < maxPassengerPosIndLocal-1) chosenPassengerPosInd++;
				else chosenPassengerPosInd = 0;
			}

			passengerPosGOCurr = passengerPosGOs[chosenPassengerPosInd];
			
			passengerBodyRbCurr =  (Rigidbody)passengerPosGOCurr.transform.GetChild(1).GetComponent(typeof(Rigidbody));
			
			lapTimeManager.passengerColorTrackScript.EnablePassengerPosRend(chosenPassengerPosInd);

			int ind = 0;
			
			foreach(List<CapsuleCollider> colls  in passengerBodyAndHeadAllColls)
			{
				if(ind == chosenPassengerPosInd)
				{
					foreach(CapsuleCollider coll in passengerBodyAndHeadAllColls[ind])
					{
						coll.enabled = true;
					}
				}
				else
				{
					foreach(CapsuleCollider coll in passengerBodyAndHeadAllColls[ind])
					{
						coll.enabled = false;
					}
				}

				ind++;
			}
			
			// The passenger's shoe colliders are on only in pose 1.
			if(chosenPassengerPosInd == 0)
			{
				foreach(CapsuleCollider coll in PassengerPos1ShoesColls)
				{
					coll.enabled = false;
				}
			}
			else
			{
				foreach(CapsuleCollider coll in PassengerPos1ShoesColls)
				{
					coll.enabled = true;
				}
			}
			
			// Both passenger poses give the same single upward acceleration of 25.
			if(chosenPassengerPosInd == 0)
			{
				rigidbody.AddForce(transform.up * 25, ForceMode.Acceleration);
			}
			else if(chosenPassengerPosInd == 1)
			{				
				rigidbody.AddForce(transform.up * 25, ForceMode.Acceleration);
			}
		}
	}
	
	/// <summary>
	/// Restores the three values that poses modify from the current car's row, so pose offsets
	/// never pile up from one switch to the next.
	/// </summary>
	public virtual void SetDefaultSettingsHelper()
	{
		centerOfMassX = carSettings[chosenCarInd][8];
		
		mainRotatingForce = carSettings[chosenCarInd][3];
		
		if(chosenTrackInd == 7) maxAngularVelocity = carSettings[chosenCarInd][1] * 1.1f;  else maxAngularVelocity = carSettings[chosenCarInd][1];
	}
	
	/// <summary>
	/// Exhaust emits while throttle or wheelie is held (motorbike only), so it stops once input is
	/// disabled.
	/// </summary>
	public virtual void doExhaustParticles()
	{
		if(vehicleType == VehicleType.Bicycle) return;
		
		if(throttle || wheelie)
		{
			exhaustParticles.emit = true;
			exhaustParticles2.emit = true;
		}
		else
		{
			exhaustParticles.emit = false;
			exhaustParticles2.emit = false;
		}
	}
	
	/// <summary>
	/// Runs as a coroutine, so the code before the yield executes right away within the calling
	/// step. A second press inside the 0.5 s window starts another coroutine, and whichever ends
	/// first clears jumping.
	/// </summary>
	public virtual IEnumerator Jump() 
	{
		// Only a grounded rear gives lift. With default gravity (-9.81) the added upward speed is
		// sqrt(2 × 2.15 × 9.81) ≈ 6.5, added to the step-start velocity.
		if (RearWheelIsGrounded()) 
		{
			// Set the vertical speed, however we want that.
			velocity.y = velocity.y + CalculateJumpVerticalSpeed(2.15f);
			rigidbody.velocity = velocity;
		}
		
		jumping = true;
		// DoWheelie decays the drag toward the default by 0.98 on each airborne wheelie step, for
		// example 20, 19.6, 19.21.
		angularDragHigh = 20f;
		angularDragDecrement = 0.98f;
		
		rigidbody.angularDrag = angularDragHigh;
		
		// After 0.5 s the speed caps return and the drag goes back to the Awake default, even if
		// DoWheelie had already lowered it.
		yield return new WaitForSeconds(0.5f);
		
		jumping = false;
		rigidbody.angularDrag = angularDragDft;
	}
	
	/// <summary>
	/// Gives the launch speed that reaches the given height, using v = sqrt(2gh); with default
	/// gravity, 2.15 gives about 6.49.
	/// </summary>
	public virtual float CalculateJumpVerticalSpeed(float targetJumpHeight)
	{
		// From the jump height and gravity we deduce the upwards speed 
		// for the character to reach at the apex.
		return Mathf.Sqrt(2 * targetJumpHeight * -Physics.gravity.y);
	}
	
	/// <summary>
	/// On every step the current rider body is pushed up with 250 and twisted about
	/// transform.forward with 75 (default force mode). Both branches apply the same push, and
	/// nothing happens while no body is set.
	/// </summary>
	public virtual void HoldBikerUp()
	{
		if(!wheelColliderFront.isGrounded && lapTimeManager.raceStartedForPlayer && !lapTimeManager.raceFinishedForPlayer)
		{
			if(bikerBodyRbCurr != null) {
				bikerBodyRbCurr.AddForce(transform.up * 250);
				bikerBodyRbCurr.AddTorque(transform.forward * 75);
			}
		}
		else 
		{
			if(bikerBodyRbCurr != null) {
				bikerBodyRbCurr.AddForce(transform.up * 250);
				bikerBodyRbCurr.AddTorque(transform.forward * 75);
			}
		}
	}
	
	/// <summary>
	/// True if the main rear collider or any of its five helpers touches ground.
	/// </summary>
	public virtual bool RearWheelIsGrounded()
	{
		return wheelColliderRear.isGrounded  || wheelColliderRearHelper1.isGrounded || wheelColliderRearHelper2.isGrounded || wheelColliderRearHelper3.isGrounded || wheelColliderRearHelper4.isGrounded || wheelColliderRearHelper5.isGrounded;
	}
	
	/// <summary>
	/// True if the main front collider or any of its five helpers touches ground.
	/// </summary>
	public virtual bool FrontWheelIsGrounded()
	{
		return wheelColliderFront.isGrounded || wheelColliderFrontHelper1.isGrounded || wheelColliderFrontHelper2.isGrounded || wheelColliderFrontHelper3.isGrounded || wheelColliderFrontHelper4.isGrounded || wheelColliderFrontHelper5.isGrounded;
	}
	
	/// <summary>
	/// Lifts the front by adding torque about transform.forward, pushes forward at low speed, and
	/// gives the rear wheelie torque.
	/// </summary>
	public virtual void DoWheelie()
	{
		NullifyBrakeTorque();
		
		float myWForce = 0;
		// The airborne force ramps with speed against the wheelie cap. For car 0 (24 × 0.85 =
		// 20.4), speed 10.2 gives 0.25, and the result stays between 0.05 and 0.5.
		myWForce = Mathf.Clamp((velocityMagnitude / (topSpeed * topSpeedWheelieRatio)) * 0.5f, 0.05f, 0.5f);
		
		// While the body is not yet tilted (rotation.z below 0.1), the force is scaled by
		// startRotationForce, so 0.25 becomes 0.5625 for car 0. Only the airborne branch uses this
		// value.
		if(transform.rotation.z < 0.1f)
		myWForce = myWForce * startRotationForce * 1;
		
		if(!jumping) {
			
			// On the ground the torque grows with speed. For car 0 at speed 12 it is 0.89 × 0.2 ×
			// (0.9 + 0.5) ≈ 0.249 as a velocity change each step.
			rigidbody.AddTorque (transform.forward * mainRotatingForce * Mathf.Clamp(0.2f * (0.9f + velocityMagnitude / topSpeed), 0, 10), ForceMode.VelocityChange);

			// Extra torque while the front sphere is within its radius plus 0.75 above any
			// collider straight below it (no layer mask). At speed 12 of 24 that is 0.1 × 0.65 =
			// 0.065.
			if(Physics.Raycast(colliderSphereFrontGO.transform.position, -Vector3.up, colliderSphereFront.radius + 0.75f))
			rigidbody.AddTorque (transform.forward * 0.1f * Mathf.Clamp(0.15f + velocityMagnitude/topSpeed, 0, 2), ForceMode.VelocityChange);
		}
		else if(jumping) {
			
			// In the air the torque is myWForce × mainRotatingForce, for example 0.5625 × 0.89 ≈
			// 0.5 for car 0.
			rigidbody.AddTorque (transform.forward * myWForce * mainRotatingForce, ForceMode.VelocityChange);
			
			rigidbody.angularDrag = Mathf.Clamp((rigidbody.angularDrag * angularDragDecrement), angularDragDft, angularDragHigh);
		}

		// Forward push while the rear is down, fading with speed: slowSpeedForwardForce ×
		// clamp01(1.25 - speed/topSpeed). For car 0 at speed 12 that is 10 × 0.75 = 7.5, and it is
		// 0 from speed 30 up.
		if(RearWheelIsGrounded())
		rigidbody.AddForce(transform.right * Mathf.Clamp01(1.25f-velocityMagnitude/topSpeed) * slowSpeedForwardForce,
		                   ForceMode.Acceleration);
		
		// A small constant upward acceleration of 0.5 on every wheelie step.
		rigidbody.AddForce(transform.up * 0.5f, ForceMode.Acceleration);
		
		MotorTorqueWheelie();
	}
	
	/// <summary>
	/// Brakes the front with speed-scaled torque and the rear with a fixed torque, reshapes both
	/// wheels' grip by speed and tilt, and pitches the body nose-down while fully airborne.
	/// </summary>
	public virtual void DoBraking()
	{
		NullifyMotorTorque();
		NullifyBrakeTorque();
		
		// Both vehicle types use the same formula; for car 0 at speed 12 it is 384, as in the
		// burnout branches.
		float vehicleDependentBrakeTorqueSpecialForWheelFront = 0;
		
		if(vehicleType == VehicleType.Bicycle) vehicleDependentBrakeTorqueSpecialForWheelFront = Mathf.Clamp((velocityMagnitude / topSpeed) + brakeTorqueSpecialMinRatio, brakeTorqueSpecialMinRatio, 1) * brakeTorqueSpecial * 4;
		else if(vehicleType == VehicleType.Motorbike) vehicleDependentBrakeTorqueSpecialForWheelFront = Mathf.Clamp((velocityMagnitude / topSpeed) + brakeTorqueSpecialMinRatio, brakeTorqueSpecialMinRatio, 1) * brakeTorqueSpecial * 4;
		
		// Only the first grounded front collider in this order gets the brake; the others keep the
		// zero from NullifyBrakeTorque. When none is grounded, no front brake is applied this
		// step.
		if(wheelColliderFront.isGrounded) wheelColliderFront.brakeTorque = vehicleDependentBrakeTorqueSpecialForWheelFront; 
		else if(wheelColliderFrontHelper1.isGrounded) wheelColliderFrontHelper1.brakeTorque = vehicleDependentBrakeTorqueSpecialForWheelFront; 
		else if(wheelColliderFrontHelper2.isGrounded) wheelColliderFrontHelper2.brakeTorque = vehicleDependentBrakeTorqueSpecialForWheelFront; 
		else if(wheelColliderFrontHelper3.isGrounded) wheelColliderFrontHelper3.brakeTorque = vehicleDependentBrakeTorqueSpecialForWheelFront; 
		else if(wheelColliderFrontHelper4.isGrounded) wheelColliderFrontHelper4.brakeTorque = vehicleDependentBrakeTorqueSpecialForWheelFront; 
		else if(wheelColliderFrontHelper5.isGrounded) wheelColliderFrontHelper5.brakeTorque = vehicleDependentBrakeTorqueSpecialForWheelFront; 
		
		
		// Every rear collider gets a fixed brake of 500.
		int brakeTorqueForRearHelpers = 500;
		
		wheelColliderRear.brakeTorque = brakeTorqueForRearHelpers;
		wheelColliderRearHelper1.brakeTorque = brakeTorqueForRearHelpers;
		wheelColliderRearHelper2.brakeTorque = brakeTorqueForRearHelpers;
		wheelColliderRearHelper3.brakeTorque = brakeTorqueForRearHelpers;
		wheelColliderRearHelper4.brakeTorque = brakeTorqueForRearHelpers;
		wheelColliderRearHelper5.brakeTorque = brakeTorqueForRearHelpers;
		
		// Nose-down press only while moving toward +x with the main or first helper front collider
		// down and rotation.z at least -0.1. Its strength is 4 × speed/topSpeed, so 2 at half
		// speed.
		if(wheelColliderFront.isGrounded || wheelColliderFrontHelper1.isGrounded)
		if(velocity.x > 0) {
			
			if(transform.rotation.z >= -0.1f)
			rigidbody.AddForceAtPosition(-transform.up * 4.0f * (velocityMagnitude / topSpeed), transform.localPosition + (Vector3)new Vector2(2.0f, 0), ForceMode.Acceleration);	
			
		}
		
		if(vehicleType == VehicleType.Bicycle) {
			
			// Front grip shrinks with speed and grows with tilt, staying between 0.05 and 1; the
			// motorbike weighs tilt three times as much. For car 0 as a motorbike at speed 12 with
			// z = 0.1 it is 0.065 × 0.5 × 1.3 ≈ 0.042, which clamps to 0.05.
			float frontStiffness = Mathf.Clamp(frontStartStiffness * (1-(velocityMagnitude/topSpeed)) * Mathf.Clamp(1+Mathf.Abs(transform.rotation.z) *1, 0, 20),0.05f, 1);
			WheelFrictionCurve frontFriction = wheelColliderFront.forwardFriction;
			frontFriction.stiffness = frontStiffness;
			wheelColliderFront.forwardFriction = frontFriction;
			
		} else if(vehicleType == VehicleType.Motorbike) {
			
			float frontStiffness = Mathf.Clamp(frontStartStiffness * (1-(velocityMagnitude/topSpeed)) * Mathf.Clamp(1+Mathf.Abs(transform.rotation.z) *3, 0, 20),0.05f, 1);
			WheelFrictionCurve frontFriction = wheelColliderFront.forwardFriction;
			frontFriction.stiffness = frontStiffness;
			wheelColliderFront.forwardFriction = frontFriction;
			
		}
		
		// Rear grip starts from 0.2 with a stronger tilt factor (20 for a bicycle, 10 for a
		// motorbike, capped at 20). At half speed with z = 0.1 that is 0.3 for a bicycle and 0.2
		// for a motorbike.
		if(vehicleType == VehicleType.Bicycle) {
			float rearStiffness = Mathf.Clamp(0.2f * (1-(velocityMagnitude/topSpeed)) * Mathf.Clamp(1+Mathf.Abs(transform.rotation.z) *20, 0, 20),0.005f, 1);
			WheelFrictionCurve rearFriction = wheelColliderRear.forwardFriction;
			rearFriction.stiffness = rearStiffness;
			wheelColliderRear.forwardFriction = rearFriction;
			
		} else if(vehicleType == VehicleType.Motorbike) {
			float rearStiffness = Mathf.Clamp(0.2f * (1-(velocityMagnitude/topSpeed)) * Mathf.Clamp(1+Mathf.Abs(transform.rotation.z) *10, 0, 20),0.005f, 1);
			WheelFrictionCurve rearFriction = wheelColliderRear.forwardFriction;
			rearFriction.stiffness = rearStiffness;
			wheelColliderRear.forwardFriction = rearFriction;
			
		}
		
		// With both wheel groups in the air, a torque opposite to the wheelie direction scales
		// with speed. For car 0 at speed 12 it is 0.89 × -2 × 0.5 = -0.89 as a velocity change.
		if(!FrontWheelIsGrounded() && !RearWheelIsGrounded())
		rigidbody.AddTorque(transform.forward * mainRotatingForce * -2*(velocityMagnitude/topSpeed), ForceMode.VelocityChange);
		
		// While helper 5 is grounded, its stiffness rises by 0.0005 per step and is capped at
		// helper 4's stiffness plus 0.03; if it starts above that cap, it drops to the cap.
		// FixedUpdate restores the default once brake is released.
		if(wheelColliderRearHelper5.isGrounded)
		{
			float helper5Stiffness = Mathf.Clamp(wheelColliderRearHelper5.forwardFriction.stiffness + 0.0005f, 
			                               wheelColliderRearHelper5.forwardFriction.stiffness, 
			                               wheelColliderRearHelper4.forwardFriction.stiffness + 0.03f);
			WheelFrictionCurve rearHelper5Friction = wheelColliderRearHelper5.forwardFriction;
			rearHelper5Friction.stiffness = helper5Stiffness;
			wheelColliderRearHelper5.forwardFriction = rearHelper5Friction;
		}
	}
	
	/// <summary>
	/// Zeroes motor torque on all six rear colliders. The front colliders never get motor torque
	/// here.
	/// </summary>
	public virtual void NullifyMotorTorque()
	{
		wheelColliderRear.motorTorque = 0;
		wheelColliderRearHelper1.motorTorque = 0; 
		wheelColliderRearHelper2.motorTorque = 0;
		wheelColliderRearHelper3.motorTorque = 0;
		wheelColliderRearHelper4.motorTorque = 0;
		wheelColliderRearHelper5.motorTorque = 0;
	}
	
	/// <summary>
	/// Zeroes brake torque on all twelve wheel colliders.
	/// </summary>
	public virtual void NullifyBrakeTorque()
	{
		wheelColliderFront.brakeTorque = 0;
		wheelColliderFrontHelper1.brakeTorque = 0; 
		wheelColliderFrontHelper2.brakeTorque = 0;
		wheelColliderFrontHelper3.brakeTorque = 0;
		wheelColliderFrontHelper4.brakeTorque = 0;
		wheelColliderFrontHelper5.brakeTorque = 0;
		
		wheelColliderRear.brakeTorque = 0;
		wheelColliderRearHelper1.brakeTorque = 0; 
		wheelColliderRearHelper2.brakeTorque = 0;
		wheelColliderRearHelper3.brakeTorque = 0;
		wheelColliderRearHelper4.brakeTorque = 0;
		wheelColliderRearHelper5.brakeTorque = 0;
	}
	
	/// <summary>
	/// Zeroes brake torque on the six rear colliders only, so a front brake set earlier stays.
	/// </summary>
	public virtual void NullifyRearWheelBrakeTorque()
	{
		wheelColliderRear.brakeTorque = 0;
		wheelColliderRearHelper1.brakeTorque = 0; 
		wheelColliderRearHelper2.brakeTorque = 0;
		wheelColliderRearHelper3.brakeTorque = 0;
		wheelColliderRearHelper4.brakeTorque = 0;
		wheelColliderRearHelper5.brakeTorque = 0;
	}
	
	/// <summary>
	/// Runs after input is disabled. Motor torque is cut, and while both main wheels are grounded
	/// they get the fixed end-game grip and a brake that ramps up to 100.
	/// </summary>
	public virtual void SlowDown()
	{
		NullifyMotorTorque();
		
		if(wheelColliderFront.isGrounded && wheelColliderRear.isGrounded)
		{
			WheelFrictionCurve frontFriction = wheelColliderFront.forwardFriction;
			frontFriction.stiffness = endGameStiffnessMax;
			wheelColliderFront.forwardFriction = frontFriction;
			
			WheelFrictionCurve rearFriction = wheelColliderRear.forwardFriction;
			rearFriction.stiffness = endGameStiffnessMax;
			wheelColliderRear.forwardFriction = rearFriction;
			
			endGameBrakeTorqueMax = 100;
			
			// The brake grows by the table increment per grounded step until it reaches 100. With
			// car 0's 0.25 it climbs from 0 to 100 in 400 steps, and the check before adding can
			// overshoot by less than one increment.
			if(endGameBrakeTorque < endGameBrakeTorqueMax) endGameBrakeTorque += endGameBrakeTorqueInc;
			wheelColliderFront.brakeTorque = endGameBrakeTorque;
			wheelColliderRear.brakeTorque = endGameBrakeTorque;
		}
	}
	
	/// <summary>
	/// While wheelie is held, speed above topSpeed × topSpeedWheelieRatio is cut by 2% per step and
	/// the nose is rotated further. For car 0 the cap is 20.4, so 22 becomes 21.56. Without
	/// wheelie, speed is clamped to topSpeed.
	/// </summary>
	public virtual void RestrictTopSpeed()
	{
		if(wheelie) 
		if(velocityMagnitude > (topSpeed * topSpeedWheelieRatio)) 
		{
			rigidbody.velocity = 0.98f * velocity;
			
			rigidbody.AddTorque (transform.forward * 0.90f * mainRotatingForce, ForceMode.VelocityChange);
			
		} else rigidbody.velocity = Vector3.ClampMagnitude(velocity, topSpeed * topSpeedWheelieRatio);
		else rigidbody.velocity = Vector3.ClampMagnitude(velocity, topSpeed);
		
		// Refreshes the snapshot so later routines in this step see the clamped velocity.
		velocity = rigidbody.velocity;
	}
	
	/// <summary>
	/// Limits speed growth to 10% per step, except at speed 2 or below. For example, previous 10
	/// and current 12 clamps the body to 11.
	/// </summary>
	public virtual void RestrictTooFastAccelerations()
	{
		if(!jumping) {
			float maxAllowedVelocity = 1.1f * prevVelocityMagnitude;
			
			if(!(velocityMagnitude <= 2.0f) && !(velocityMagnitude <= maxAllowedVelocity)) rigidbody.velocity = Vector3.ClampMagnitude(rigidbody.velocity, maxAllowedVelocity);
			
			// Stores the unclamped start-of-step speed, so after the example above the next limit
			// is 13.2. While jumping, the stored value stays frozen at the pre-jump speed.
			prevVelocityMagnitude = velocityMagnitude;
		}
	}
	
	/// <summary>
	/// Spreads throttle torque over the rear colliders, reduced as speed rises.
	/// </summary>
	public virtual void MotorTorqueThrottle()
	{
		// The divisor runs from 1 at rest to 1.75 at 75% of topSpeed and above. For car 0 (700) at
		// rest the shares are 933.3, 350, 140 and 35 × 3; at speed 18 or more they are 533.3, 200,
		// 80 and 20 × 3.
		float torqueDivisor = 1 + Mathf.Clamp(velocityMagnitude/topSpeed, 0.0f, 0.75f);
		
		wheelColliderRear.motorTorque = motorTorque / (0.75f * torqueDivisor);
		wheelColliderRearHelper1.motorTorque = motorTorque / (2.0f * torqueDivisor); 
		wheelColliderRearHelper2.motorTorque = motorTorque / (5.0f * torqueDivisor);
		wheelColliderRearHelper3.motorTorque = motorTorque / (20.0f * torqueDivisor);
		wheelColliderRearHelper4.motorTorque = motorTorque / (20.0f * torqueDivisor);
		wheelColliderRearHelper5.motorTorque = motorTorque / (20.0f * torqueDivisor);
	}
	
	/// <summary>
	/// Below speed 10, adds a counter-rotation of column 14 × mainRotatingForce as a velocity
	/// change about -forward, 1.3 times stronger with two heads. For car 0 that is 0.0712, or
	/// 0.0926 with two heads.
	/// </summary>
	public virtual void AddHelperRotationWhenThrottle()
	{
		if(!(velocityMagnitude >= 10))
		if(howManyHeads == 1)	
		rigidbody.AddTorque(-transform.forward * helperRotationWhenThrottlingFreeMode * mainRotatingForce * 1.0f, ForceMode.VelocityChange);
		else
		rigidbody.AddTorque(-transform.forward * helperRotationWhenThrottlingFreeMode * mainRotatingForce * 1.3f, ForceMode.VelocityChange);
	}
	
	/// <summary>
	/// Wheelie torque: the full motorTorque on the main rear collider and shrinking shares on the
	/// helpers. For car 0 these are 700, 70, 58.3 and 46.7 × 3.
	/// </summary>
	public virtual void MotorTorqueWheelie()
	{
		wheelColliderRear.motorTorque = motorTorque;
		wheelColliderRearHelper1.motorTorque = motorTorque / 10; 
		wheelColliderRearHelper2.motorTorque = motorTorque / 12;
		wheelColliderRearHelper3.motorTorque = motorTorque / 15;
		wheelColliderRearHelper4.motorTorque = motorTorque / 15;
		wheelColliderRearHelper5.motorTorque = motorTorque / 15;
	}
	
	/// <summary>
	/// Coasting brake in free mode, only while both main wheels are grounded. It is 20 ×
	/// speed/topSpeed kept within 2 to 20, so speed 6 of 24 gives 5.
	/// </summary>
	public virtual void SlowdownFreeMode()
	{
		if(wheelColliderFront.isGrounded && wheelColliderRear.isGrounded)
		{
			
			wheelColliderFront.brakeTorque = Mathf.Clamp(20 * (velocityMagnitude/topSpeed), 2, 20);
			wheelColliderRear.brakeTorque = Mathf.Clamp(20 * (velocityMagnitude/topSpeed), 2, 20);
		}
	}
	
	/// <summary>
	/// Coasting in normal mode applies a fixed brake of 20 to both main wheels while both are
	/// grounded.
	/// </summary>
	public virtual void SlowdownNormalMode()
	{
		if(wheelColliderFront.isGrounded && wheelColliderRear.isGrounded)
		{
			wheelColliderFront.brakeTorque = 20;
			wheelColliderRear.brakeTorque = 20;
		}
	}
	
	/// <summary>
	/// Marks the race started and records the timer start in seconds since level load.
	/// </summary>
	public virtual void StartGame()
	{
		lapTimeManager.raceStartedForPlayer = true;
		lapTimeManager.startTimeForTimer = Time.timeSinceLevelLoad;
	}
	
	/// <summary>
	/// Crash ending: trick buttons are hidden, the rear sphere collider is turned on, the race is
	/// marked as hit and finished, and input stops, so every later step runs SlowDown.
	/// </summary>
	public virtual void EndGame()
	{
		HideTrickBtns();
		
		colliderSphereRearGO.SetActive(true);
		
		lapTimeManager.playerHitRoad = true;
		lapTimeManager.raceFinishedForPlayer = true;
		
		inputEnabled = false;
	}
	
	/// <summary>
	/// Landing ending for normal mode. It finishes the race without setting playerHitRoad.
	/// </summary>
	public virtual void EndGame2()
	{
		// Free mode never ends the race through this path.
		if(lapTimeManager.touchManager2.BooleanIsWheelieModeFree(lapTimeManager.touchManager2.wheelieMode)) return;
		
		// Only between race start and finish, so landing the front wheel before the race has
		// started does nothing.
		if(lapTimeManager.touchManager2.BooleanIsWheelieModeNormal(lapTimeManager.touchManager2.wheelieMode))
		if(lapTimeManager.raceStartedForPlayer && !lapTimeManager.raceFinishedForPlayer)
		{		
			HideTrickBtns();
			
			colliderSphereRearGO.SetActive(true);
			
			lapTimeManager.raceFinishedForPlayer = true;
			
			inputEnabled = false;
		}
	}
	
	/// <summary>
	/// Switches both trick buttons off: the component is disabled and its GameObject deactivated.
	/// </summary>
	public virtual void HideTrickBtns()
	{
		lapTimeManager.touchManager2.gtBtnTrick1.enabled = false;
		lapTimeManager.touchManager2.gtBtnTrick1.gameObject.SetActive(false);
		lapTimeManager.touchManager2.gtBtnTrick2.enabled = false;
		lapTimeManager.touchManager2.gtBtnTrick2.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Motorbike burnout smoke: it needs the main rear grounded, brake, and throttle or wheelie
	/// held. Any other state clears the start flag and stops both emitters.
	/// </summary>
	public virtual void doRearWheelBurning()
	{
		if(!wheelIsExploded && vehicleType == VehicleType.Motorbike)
		{
			if(wheelColliderRear.isGrounded && brake)
			{
				if(throttle || wheelie)
				{		
					// On the first burnout step the old smoke pair is destroyed and a fresh pair
					// is cloned at the smoke spot. Each clone is put on its own sorting layer,
					// behind or in front.
					if(!isSetStartTimeBurning)
					{
						if(wheelSmokeRear1 != null) Destroy(wheelSmokeRear1.gameObject);
						if(wheelSmokeRear2 != null) Destroy(wheelSmokeRear2.gameObject);
						
						wheelSmokeRear1 = (ParticleEmitter)Instantiate(wheelSmokeRear1Prefab, wheelSmokeRearSpot.position, Quaternion.identity);
						wheelSmokeRear1.transform.parent = transform;
						wheelSmokeRear1.renderer.sortingLayerName = "WheelRearSmokeBack";
						wheelSmokeRearParticleAnimator1 = wheelSmokeRear1.GetComponent<ParticleAnimator>();

						wheelSmokeRear2 = (ParticleEmitter)Instantiate(wheelSmokeRear2Prefab, wheelSmokeRearSpot.position, Quaternion.identity);
						wheelSmokeRear2.transform.parent = transform;
						wheelSmokeRear2.renderer.sortingLayerName = "WheelRearSmokeFront";
						wheelSmokeRearParticleAnimator2 = wheelSmokeRear2.GetComponent<ParticleAnimator>();


						isSetStartTimeBurning = true;
						startTimeBurning = Time.time;
					}
					
					float burningTime = 0;
					burningTime = Time.time - startTimeBurning;
					
					// Smoke starts emitting only after 1.5 s of continuous burnout.
					if(burningTime > 1.5f)
					{
						wheelSmokeRear1.emit = true; 
						wheelSmokeRear2.emit = true; 
					}

					#region Smokes color changing
					// Only the first smoke's animator is recoloured. The five keys keep their
					// increasing alpha (30 to 219) and share one grey level.
					modifiedWheelSmokeColors = wheelSmokeRearParticleAnimator1.colorAnimation;
					// The grey darkens by 24 per second of burnout, from 240 down to a floor of
					// 50: 192 at 2 s, 120 at 5 s, and the floor from about 7.9 s.
					float brightnessHelper = Mathf.Clamp(240 - burningTime * 24, 50, 240);
					modifiedWheelSmokeColors[0]= new Color32((byte)brightnessHelper, (byte)brightnessHelper, (byte)brightnessHelper, 30);
					modifiedWheelSmokeColors[1]= new Color32((byte)brightnessHelper, (byte)brightnessHelper, (byte)brightnessHelper, 77);
					modifiedWheelSmokeColors[2]= new Color32((byte)brightnessHelper, (byte)brightnessHelper, (byte)brightnessHelper, 136);
					modifiedWheelSmokeColors[3]= new Color32((byte)brightnessHelper, (byte)brightnessHelper, (byte)brightnessHelper, 185);
					modifiedWheelSmokeColors[4]= new Color32((byte)brightnessHelper, (byte)brightnessHelper, (byte)brightnessHelper, 219);
					wheelSmokeRearParticleAnimator1.colorAnimation = modifiedWheelSmokeColors;
					#endregion
				}
				else
				{
					isSetStartTimeBurning = false;
					if(wheelSmokeRear1 != null) wheelSmokeRear1.emit = false;
					if(wheelSmokeRear2 != null) wheelSmokeRear2.emit = false;
				}
			}
			else
			{
				isSetStartTimeBurning = false;
				if(wheelSmokeRear1 != null) wheelSmokeRear1.emit = false;
				if(wheelSmokeRear2 != null) wheelSmokeRear2.emit = false;
			}
		}
		else
		{
			isSetStartTimeBurning = false;
			if(wheelSmokeRear1 != null) wheelSmokeRear1.emit = false;
			if(wheelSmokeRear2 != null) wheelSmokeRear2.emit = false;
		}
	}
	
	/// <summary>
	/// Rear dust follows the first rear helper collider, not the main one.
	/// </summary>
	public virtual void doRearWheelParticlesDust()
	{
		float minSpeedForDust = 1;
		
		if(!wheelColliderRearHelper1.isGrounded)
		{
			wheelDustRear.emit = false; 
		}
		else
		{
			// The int cast keeps 1, so dust emits above speed 1 and stops at 1 or below.
			int minSpeed = (int)minSpeedForDust;

			float dustVelocityFactor = 2;

			if(wheelColliderRearHelper1.isGrounded || wheelie || throttle) {
				
				if(velocityMagnitude > minSpeed) 
				{
					wheelDustRear.emit = true;
				}
				else if(velocityMagnitude >= 0 && velocityMagnitude <= minSpeed)
				{
					wheelDustRear.emit = false;
				}
				else if(velocityMagnitude <= 0 && velocityMagnitude >= -minSpeed)
				{
					wheelDustRear.emit = false;
				}
				else if(velocityMagnitude < -minSpeed)
				{
					wheelDustRear.emit = true;
				}
				
				// During a burnout the dust is thrown along local z by rear rpm, fading with
				// speed. For rpm 400 at rest that is 2 × -2 × 1 = -4, and at half speed -2; the
				// size is fixed at 0.5.
				if((wheelie || throttle) && brake)
				{
					wheelDustRear.emit = true;
					
					float dustVelocityZ = dustVelocityFactor * (-wheelColliderRear.rpm/200) * (1-(velocityMagnitude/topSpeed));
					
					Vector3 tempLV = wheelDustRear.localVelocity;
					tempLV.z = dustVelocityZ;
					wheelDustRear.localVelocity = tempLV;

					wheelDustRear.minSize =0.5f;
					wheelDustRear.maxSize =0.5f;
				}
				else {
					Vector3 tempLV = wheelDustRear.localVelocity;
					tempLV.z = 0;
					wheelDustRear.localVelocity = tempLV;

					// Otherwise the dust has no z throw and its size is 0.6 × speed/topSpeed
					// within 0.25 to 0.6: speed 12 of 24 gives 0.3, speed 2 gives 0.25.
					wheelDustRear.minSize = Mathf.Clamp(0.6f * (velocityMagnitude/topSpeed), 0.25f, 0.6f);
					wheelDustRear.maxSize = Mathf.Clamp(0.6f * (velocityMagnitude/topSpeed), 0.25f, 0.6f);
				}
				
				// Lifetime is speed/20 within 0.4 to 0.7, and emission is speed/1.01 within 20 to
				// 30; speed 25 gives 24.75.
				wheelDustRear.minEnergy = Mathf.Clamp((velocityMagnitude / 20), 0.4f, 0.7f);
				wheelDustRear.maxEnergy = Mathf.Clamp((velocityMagnitude / 20), 0.4f, 0.7f);
				
				wheelDustRear.minEmission = Mathf.Clamp((velocityMagnitude / 1.01f), 20, 30);
				wheelDustRear.maxEmission = Mathf.Clamp((velocityMagnitude / 1.01f), 20, 30); 
				
			} else wheelDustRear.emit = false;
		}
	}
	
	/// <summary>
	/// Dirt is thrown only when the main rear collider's ground hit is on the lap time manager's
	/// dirt layer and throttle or wheelie is held.
	/// </summary>
	public virtual void doRearWheelParticlesDirt()
	{
		float minSpeedForDirt = 0.4f;
		
		WheelHit currentWheelHit;
		
		if(!wheelColliderRear.GetGroundHit(out currentWheelHit))
		{
			particleWheelRearDirt.emit = false; 
		}
		else
		if (currentWheelHit.collider.gameObject.layer == lapTimeManager.layerGroundDirt1)
		{
			// The int casts give minSpeed 0 and maxSpeed = floor(topSpeed/2), for example 12 for
			// car 0. Dirt therefore emits from standstill up to just below maxSpeed.
			int minSpeed = (int)minSpeedForDirt;
			int maxSpeed = (int)(topSpeed * 0.5f);
			
			float dirtVelocityFactor = 0.55f;

			if(wheelie || throttle) { 
				
				if(velocityMagnitude >= maxSpeed) particleWheelRearDirt.emit = false;
				else if(velocityMagnitude >= minSpeed && velocityMagnitude < maxSpeed) particleWheelRearDirt.emit = true;
				else if(velocityMagnitude >= 0 && velocityMagnitude <= minSpeed) particleWheelRearDirt.emit = false;
				else if(velocityMagnitude <= 0 && velocityMagnitude >= -minSpeed) particleWheelRearDirt.emit = false;
				else if(velocityMagnitude < -minSpeed) particleWheelRearDirt.emit = false;
				
				if(vehicleType == VehicleType.Bicycle) {
					float localLocVel = -dirtVelocityFactor * (-velocityMagnitude + topSpeed)* 0.35f;
					
					Vector3 tempLV = particleWheelRearDirt.localVelocity;
					tempLV.x = localLocVel;
					particleWheelRearDirt.localVelocity = tempLV;
					
					particleWheelRearDirt.minSize = Mathf.Clamp(0.3f + (0.1f - velocityMagnitude/topSpeed * 0.1f), 0.3f, 0.4f) * 0.5f;
					particleWheelRearDirt.maxSize = Mathf.Clamp(0.3f + (0.1f - velocityMagnitude/topSpeed * 0.1f), 0.3f, 0.4f) * 0.5f;
				}else if(vehicleType == VehicleType.Motorbike) {
					// Dirt is thrown backward along local x, fading as speed nears topSpeed. For
					// car 0 at speed 6 that is -0.55 × 18 = -9.9; the bicycle branch scales it by
					// 0.35 to -3.465.
					float localLocVel = -dirtVelocityFactor * (-velocityMagnitude + topSpeed);
										
					Vector3 tempLV = particleWheelRearDirt.localVelocity;
					tempLV.x = localLocVel;
					particleWheelRearDirt.localVelocity = tempLV;
					
					// Size shrinks from 0.4 at rest to 0.3 at top speed, for example 0.35 at half
					// speed. The bicycle branch halves it.
					particleWheelRearDirt.minSize = Mathf.Clamp(0.3f + (0.1f - velocityMagnitude/topSpeed * 0.1f), 0.3f, 0.4f);
					particleWheelRearDirt.maxSize = Mathf.Clamp(0.3f + (0.1f - velocityMagnitude/topSpeed * 0.1f), 0.3f, 0.4f);
				}
			}
			else particleWheelRearDirt.emit = false;
		} else particleWheelRearDirt.emit = false;
	}
	
	/// <summary>
	/// Rear spark emitters follow the kipinoi flag.
	/// </summary>
	public virtual void doKipinointi()
	{
		if(kipinoi)
		{
			takaLokariKipina1.emit = true;
			takaLokariKipina2.emit = true;
			
			// Emission is 30 × squared speed / 50, capped at 30. Speed 5 gives 15, and from about
			// 7.07 the full 30 is reached.
			float sparkEmission = 30 * Mathf.Clamp((rigidbody.velocity.sqrMagnitude / 50), 0, 1);
			
			takaLokariKipina1.particleEmitter.minEmission = sparkEmission;
			takaLokariKipina1.particleEmitter.maxEmission = sparkEmission;
			
			takaLokariKipina2.particleEmitter.minEmission = sparkEmission;
			takaLokariKipina2.particleEmitter.maxEmission = sparkEmission;
		}
		else
		{
			takaLokariKipina1.emit = false;
			takaLokariKipina2.emit = false;
		}
	}
}

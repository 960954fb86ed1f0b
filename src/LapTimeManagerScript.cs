using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Runs one race: spawns the chosen bike, watches for the finish line and keeps the best time per
/// track in PlayerPrefs.
/// </summary>
public class LapTimeManagerScript : FirstScript
{
	public TouchManager2Script touchManager2;
	public CameraScript scriptForCamera;
	public CarScript carScript;
	public VehicleType vehicleType;
	public BikeColorScript bikeColorScript;
	public BikerColorTrackScript bikerColorTrackScript;
	public PassengerColorTrackScript passengerColorTrackScript;
	
	public bool raceFinishedForPlayer;
	public bool raceStartedForPlayer;
	public float raceTime;
	public bool playerHitRoad;
	public bool playerCrossedFinishLine;
	public float startTimeForTimer;

	public GameObject[] ArrayOfPlayerCarGameObjects;
	public GameObject chosenCarObject;
	
	//store variable for highscore
	public float bestTimeForThisTrack;

	//if new timerecord, this new timerecord is greater than current bestTimeForThisTrack
	//and will be saved only at the end of game/turnoff of app using newRecordForThisTrack.
	public float newRecordForThisTrack;
	public int[] arrayOfFinishlineXDist;
	public bool callThisOnlyOnce1;

	public int layerGround;
	public int layerGroundDirt1;
	public int layerGroundTarmac1;
	public int layerTrackObject;
	public int layerBiker;
	public float dftTimeScale;	
	
	public virtual void OnEnable()
	{
		//prevent screen turning off.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	//This allows you to stop screen from turning off. If closed, turn back.
	public virtual void OnDisable()
	{
		// Track 0 uses the key "BestTime" and any other track uses "BestTime" plus its index, e.g.
		// "BestTime3", so the keys written here have to match the ones read in Awake.
		if (chosenTrackInd == 0) 
		{		
			// The record is written only when it is strictly greater than the stored best time.
			if (!(newRecordForThisTrack <= bestTimeForThisTrack))
				PlayerPrefs.SetFloat("BestTime", newRecordForThisTrack);
		}
		else
		{
			if (!(newRecordForThisTrack <= bestTimeForThisTrack))
				PlayerPrefs.SetFloat("BestTime" + chosenTrackInd, newRecordForThisTrack);
		}

		// Gives the sleep timeout back to the system setting that OnEnable overrode.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}

	// Use this for initialization - called before other Start function
	public virtual void Awake ()
	{
		base.Awake();

		InterstitialAndRating.HideBanner();
		InterstitialAndRating.ShowInterstitial(2);// 0 or 1 are for this race. 2 is for next race.
		touchManager2 = (TouchManager2Script) GameObject.Find("TouchManager2").GetComponent(typeof(TouchManager2Script));
		scriptForCamera = (CameraScript) GameObject.Find("Main Camera").GetComponent(typeof(CameraScript));		
		
		bikeColorScript = (BikeColorScript) GameObject.Find("BikeColorScript").GetComponent(typeof(BikeColorScript));
		bikerColorTrackScript = (BikerColorTrackScript) GameObject.Find("BikerColorTrackScript").GetComponent(typeof(BikerColorTrackScript));
		passengerColorTrackScript = (PassengerColorTrackScript) GameObject.Find("PassengerColorTrackScript").GetComponent(typeof(PassengerColorTrackScript));

		//Stabilize the track by slowing down time to see if it fixes jitter. Also, set to 30f.
		Application.targetFrameRate = 30;
		// Keeping the time scale in a field lets other code return to this value after changing
		// it.
		dftTimeScale = 0.96f;
		Time.timeScale = dftTimeScale;

		// The stored value defaults to 0 when the track has no key yet.
		if (chosenTrackInd == 0) 
		{
			bestTimeForThisTrack = PlayerPrefs.GetFloat("BestTime", 0);
		}
		else
		{
			bestTimeForThisTrack = PlayerPrefs.GetFloat("BestTime" + chosenTrackInd, 0);
		}
		
		// This calls the Instantiate(int) overload below, which loads the bike prefab from
		// Resources, not the Object.Instantiate method.
		chosenCarObject = Instantiate(chosenCarInd);
		scriptForCamera.target = chosenCarObject.transform;		
		carScript = (CarScript) chosenCarObject.GetComponent("CarScript");

		// Finish x-positions indexed by chosenTrackInd; a track index of 11 or more throws in
		// CheckFinishline.
		arrayOfFinishlineXDist = new int[]{3500, 3500, 3120, 3500, 3650, 3650, 3500, 7000, 7250, 3530, 3585};

		layerGround = LayerMask.NameToLayer("ground");
		layerGroundDirt1 = LayerMask.NameToLayer("groundDirt1");
		layerGroundTarmac1 = LayerMask.NameToLayer("groundTarmac1");
		layerTrackObject = LayerMask.NameToLayer("trackObject");
		layerBiker = LayerMask.NameToLayer("Biker");
	}	
	
	//Start at the beginning. If you add as a function, unityscript compiler will think it was "void Start()", "wah wah"
	public virtual IEnumerator Start()
	{
		// Colouring waits for Start so that Awake has already found every color script and spawned
		// the bike.
		bikeColorScript.InitCarColors(chosenCarInd, carScript.vehicleType);
		bikerColorTrackScript.InitBikerColors(carScript.vehicleType, chosenHeadInd, chosenBodyInd, carScript.maxBikerPosInd);
		bikerColorTrackScript.InitRagdollColors(carScript.bikerRagdoll, chosenBodyInd);
		passengerColorTrackScript.InitPassengerColors(carScript.vehicleType, chosenPassengerHeadInd, chosenPassengerBodyInd, carScript.maxPassengerPosInd);
		passengerColorTrackScript.InitRagdollColors(carScript.passengerRagdoll, chosenPassengerBodyInd);
		if (howManyHeads == 1) 
		{

		}
		System.GC.Collect();
		// Input stays off for one second of scaled time after setup, so the rider cannot move
		// during the first moments.
		yield return new WaitForSeconds(1);
		carScript.inputEnabled = true;
	}
	
	public virtual GameObject Instantiate(int _chosenCarInd)
	{
		// Prefab names are numbered from 1, so index 0 loads "Bikes/Car1".
		var spawnedCar = GameObject.Instantiate(Resources.Load("Bikes/Car" + (_chosenCarInd + 1), typeof(GameObject))) as GameObject;

		// Track 7 needs a fixed spawn point; every other track keeps the prefab's own position.
		if (chosenTrackInd == 7) 
		{
			spawnedCar.transform.position = new Vector3(-151.86f, 11.4f, -1);
		}
		
		spawnedCar.SetActive(true);
		return spawnedCar;
	}

	// Update is called once per frame
	public virtual void Update()
	{
		// Forces a garbage collection every 30 frames, which at the 30 fps target is about once a
		// second.
		if (Time.frameCount % 30 == 0)
			System.GC.Collect();

		// optimized version - checks one out of 5 frames
		if (Time.frameCount % 5 == 0)
			if ((raceFinishedForPlayer == false) && (raceStartedForPlayer == true))
				CheckFinishline();

		// callThisOnlyOnce1 makes the race-over screen set up only once per race.
		if (raceFinishedForPlayer == true)
				if (callThisOnlyOnce1 == false)
					{	callThisOnlyOnce1 = true;
						LoadRaceOverTexture();
					}

		//Android back button saves the record.
		if (Application.platform == RuntimePlatform.Android)
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				OnDisable();
				OnEnable();
			}
	}	

	public virtual void OnApplicationPause(bool pauseStatus)
	{
		// Saves when the app goes into the background, as it may not come back.
		if (pauseStatus)
			OnDisable();
		else if (!pauseStatus)
		{
			OnEnable();
		}
	}

	//Called by Update.
	public virtual void LoadRaceOverTexture()
	{
		// A raceTime above the best time counts as a new record here, the same rule OnDisable uses
		// when saving.
		if (!(raceTime <= bestTimeForThisTrack)) 
		{
			newRecordForThisTrack = raceTime;
			touchManager2.gtNewRecord.gameObject.SetActive(true);
		}
		if (touchManager2.gtBtnTryAgain.enabled == false) 
		{	
			touchManager2.gtBtnTryAgain.enabled = true;
		}
		
	}

	//Called by Update.
	public virtual void CheckFinishline()
	{
		// Only the front wheel's x position is compared, and only every fifth frame, so a finish
		// may be seen up to four frames late.
		if (carScript.wheelColliderFront.transform.position.x > arrayOfFinishlineXDist[chosenTrackInd]) 
		{
			raceFinishedForPlayer = true;
			playerCrossedFinishLine = true;
			carScript.inputEnabled = false;
			touchManager2.gtBtnTrick1.enabled = false;
			touchManager2.gtBtnTrick2.enabled = false;
		}
	}		
	
	/// <summary>
	/// RandomizeBuiltinIntArray and RandomizeBuiltinFloatArray both swap each slot with a random
	/// slot up to and including itself; Random.Range with ints leaves out the top value, hence i + 1.
	/// </summary>
	public virtual void RandomizeBuiltinIntArray(int[] arr)
	{
		for (var i = arr.Length - 1; i > 0; i--)
		{
        	var r = UnityEngine.Random.Range(0, i + 1);
        	var tmp = arr[i];
        	arr[i] = arr[r];
			arr[r] = tmp;
		}		
	}		
	
	public virtual void RandomizeBuiltinFloatArray(float[] arr)
	{
		for (var i = arr.Length - 1; i > 0; i--)
		{
        	var r = UnityEngine.Random.Range(0, i + 1);
        	var tmp = arr[i];
        	arr[i] = arr[r];
			arr[r] = tmp;
		}		
	}			

}

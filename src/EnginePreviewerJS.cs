/*
 * Turns the rider's inputs and the bike's physics state into an engine rpm and load each frame,
 * and feeds them with a volume to the engine sound object. Start finds the lap time manager to get
 * the car script and the sfx flag. It loads the engine sound saved for the current car, sets the
 * event name and rpm/load ranges, and starts the engine silent before setting its volume. Update
 * then runs one of four near-identical curves, picked by chosenEngineSound, and sends the result
 * on. The curves change currentRpm and currentLoad in place and share the latched timers and
 * lift-off state in the fields, so values carry over from frame to frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
[Serializable]
public class EnginePreviewerJS : MonoBehaviour
{
	/// <summary>
	/// Found by name in Start. It supplies the car script, the chosen car index and the sfx flag
	/// that Update reads every frame.
	/// </summary>
	public LapTimeManagerScript lapTimeManager;
	public CarScript carScript;
	/// <summary>
	/// Receives every volume, start, rpm and load call, each keyed by eventName.
	/// </summary>
	public EnginePreviewer engine;
	public AudioSource ASRoadSurface;
	public string eventName;
	/// <summary>
	/// Kept between frames: each curve adds to last frame's value or lerps from it rather than
	/// computing it afresh. It starts at 0 and is pulled into range by the clamps.
	/// </summary>
	public float currentRpm;
	/// <summary>
	/// Also kept between frames. The curves mostly move it by a fixed step per call with no
	/// Time.deltaTime scaling, so how fast it changes follows the frame rate.
	/// </summary>
	public float currentLoad;
	public float minRpm;
	public float maxRpm;
	public float minLoad;
	public float maxLoad;
	/// <summary>
	/// Expected to be 0 to 3. It picks both the curve run in Update and an entry of the four-item
	/// volume list, and only those values have a curve and a volume.
	/// </summary>
	public int chosenEngineSound;
	/// <summary>
	/// Latch set on the first frame of a throttle state, so throttlingStartTime marks when that
	/// state began. Non-throttle states clear it, so the next press restarts the 0.2 s full-load
	/// window. wheelingStarted works the same way for wheelies.
	/// </summary>
	public bool throttlingStarted;
	public float throttlingStartTime;
	public bool wheelingStarted;
	public float wheelingStartTime;
	public bool burningWheelThrottleEnded;
	public bool burningWheelWheelieEnded;
	public bool doEngineSound;
	/// <summary>
	/// True from the frame the rear wheel leaves the ground under throttle or wheelie until the
	/// first frame it is grounded again.
	/// </summary>
	public bool rearWheelSeparatedGround;
	/// <summary>
	/// currentRpm captured at lift-off; after landing, rpm is eased back toward it.
	/// </summary>
	public float separationRpm;
	/// <summary>
	/// Time of the last landing. It opens a 0.5 s window in which rpm is eased toward
	/// separationRpm.
	/// </summary>
	public float rearWheelReturnedGroundTime;
	/// <summary>
	/// Per-sound volume, indexed by chosenEngineSound. Filled only in Start, and only when engine
	/// sound is on.
	/// </summary>
	public List<float> listEngineVolumes;
	/// <summary>
	/// Default ranges, left in force if chosenEngineSound matches none of the four cases in
	/// InitEngineSoundParams.
	/// </summary>
	public EnginePreviewerJS() 
	{
		minRpm = 4000;
		maxRpm = 10500;
		minLoad = 0.5f;
		maxLoad = 1f;
	}
	public virtual void Start() 
	{
		// Needs a GameObject named LapTimeManager that carries a LapTimeManagerScript. The car
		// script is read from it, so that script must already hold it.
		lapTimeManager = (LapTimeManagerScript)GameObject.Find("LapTimeManager").GetComponent(typeof(LapTimeManagerScript));
		carScript = lapTimeManager.carScript;
		// On pushbikes, every sound path is skipped.
		if (carScript.vehicleType == VehicleType.Bicycle) doEngineSound = false;
		else doEngineSound = true;
		if (doEngineSound) 
		{
			// Entries follow chosenEngineSound order: 0.6 for sound 0 through 0.9 for sound 3.
			listEngineVolumes = new List<float>(new float[]{0.6f, 0.75f, 0.5f, 0.9f});
			// The key is per car; for example, car index 2 reads ChosenEngineSoundForChosenCar2.
			// With no saved value, sound 1 is used.
			chosenEngineSound = PlayerPrefs.GetInt("ChosenEngineSoundForChosenCar" + lapTimeManager.chosenCarInd, 1);
			// Must run before StartEngine, which takes the event name, minRpm and minLoad set
			// here.
			InitEngineSoundParams();
			// The engine starts at zero volume at the bottom of its range. Only afterwards is the
			// volume raised, or held at zero, according to the sfx flag.
			engine.SetVolume(eventName, 0f);
			engine.StartEngine(eventName, minRpm, minLoad);
			// Same volume choice that SfxOn and SfxOff make later when the flag changes.
			if (lapTimeManager.touchManager2.sfx) 
			{
				engine.SetVolume(eventName, listEngineVolumes[chosenEngineSound]);
			}
			else 
			{
				engine.SetVolume(eventName, 0f);
			}
		}
	}
	/// <summary>
	/// Called from outside when sound effects are toggled.
	/// </summary>
	public virtual void SfxOn()
	{
		if (doEngineSound) engine.SetVolume(eventName, listEngineVolumes[chosenEngineSound]);
	}
	/// <summary>
	/// Unlike SfxOn, it has no doEngineSound check and sends zero volume under whatever eventName
	/// currently holds.
	/// </summary>
	public virtual void SfxOff()
	{
		engine.SetVolume(eventName, 0f);
	}
	/// <summary>
	/// Sets the event name and the rpm and load ranges for the chosen sound; any other value leaves
	/// the constructor ranges and the current eventName. These ranges bound the clamps in the
	/// curves; for example, sound 3 keeps rpm within 1000 to 5000.
	/// </summary>
	public virtual void InitEngineSoundParams()
	{
		if (chosenEngineSound == 0) 
		{
			eventName = "2_Stroke_MX";
			minRpm = 3500;
			maxRpm = 9500;
			minLoad = 0.25f;
			maxLoad = 1f;
		}
		else if (chosenEngineSound == 1) 
		{
			eventName = "4stroke_Tomi";
			minRpm = 2500;
			maxRpm = 9500;
			minLoad = 0.5f;
			// minLoad equals maxLoad here and for sound 2, so any clamp between the two pins load
			// at 0.5.
			maxLoad = 0.5f;
		}
		else if (chosenEngineSound == 2) 
		{
			eventName = "Sportsbike1";
			minRpm = 2100;
			maxRpm = 12000;
			minLoad = 0.5f;
			maxLoad = 0.5f;
		}
		else if (chosenEngineSound == 3) 
		{
			eventName = "Chopper";
			minRpm = 1000;
			maxRpm = 5000;
			minLoad = 0.25f;
			maxLoad = 1f;
		}
	}
	/// <summary>
	/// Runs only while engine sound is on and the sfx flag is set. Otherwise rpm and load stay
	/// frozen at their last values and nothing is sent.
	/// </summary>
	public virtual void Update() 
	{
		if (doEngineSound) if (lapTimeManager.touchManager2.sfx) 
			{
				if (chosenEngineSound == 0) doEngineSound0();
				else if (chosenEngineSound == 1) doEngineSound1();
				else if (chosenEngineSound == 2) doEngineSound2();
				else if (chosenEngineSound == 3) doEngineSound3();
				// Sent after the curve, so the engine gets this frame's values.
				engine.SetRpm(eventName, currentRpm);
				engine.SetLoad(eventName, currentLoad);
			}
	}
	/// <summary>
	/// Curve for sound 0. Six blocks cover every mix of throttle, wheelie and brake except throttle
	/// with wheelie together, which leaves only the final rear-wheel block to act. The block
	/// conditions exclude each other, so at most one of the six runs per frame. The final block
	/// handles the rear wheel leaving and regaining the ground.
	/// </summary>
	public virtual void doEngineSound0()
	{
		// Throttle with brake: rpm climbs 100 per frame up to 80% of maxRpm, which is 7600 for
		// sound 0.
		if (carScript.throttle && !carScript.wheelie && carScript.brake) 
		{
			wheelingStarted = false;
			if (!throttlingStarted) 
			{
				throttlingStarted = true;
				throttlingStartTime = Time.time;
			}
			currentRpm = Mathf.Clamp(currentRpm + 100, minRpm, maxRpm * 0.8f);
			// Load sits at maxLoad for the first 0.2 s of the press, then drops 0.01 per frame to
			// a floor of 0.51.
			if (Time.time - throttlingStartTime >= 0.2f) currentLoad = Mathf.Clamp(currentLoad - 0.01f, 0.51f, maxLoad);
			else currentLoad = maxLoad;
		}
		// Throttle alone: rpm is floored at 1.25 times minRpm, then stepped up by smaller amounts
		// the nearer it is to maxRpm. No step is added once it reaches maxRpm.
		if (carScript.throttle && !carScript.wheelie && !carScript.brake) 
		{
			wheelingStarted = false;
			if (!throttlingStarted) 
			{
				throttlingStarted = true;
				throttlingStartTime = Time.time;
			}
			// With sound 0's 3500 to 9500 range the floor is 4375, above the 3800 threshold of the
			// first step, so the +300 step never applies. At 5000 rpm the step is +90.
			if (currentRpm < minRpm * 1.25f) currentRpm = minRpm * 1.25f;
			if (currentRpm < maxRpm * 0.4f) currentRpm += 300;
			else if (currentRpm < maxRpm * 0.5f) currentRpm += 150;
			else if (currentRpm < maxRpm * 0.65f) currentRpm += 90;
			else if (currentRpm < maxRpm * 0.8f) currentRpm += 50;
			else if (currentRpm < maxRpm) currentRpm += 15;
			// Both this lerp and the grounded one below can run in the same frame. Each moves rpm
			// 10% toward maxRpm scaled by speed over topSpeed.
			if (carScript.kipinoi) 
			{
				float targetRpm = (maxRpm * carScript.velocityMagnitude) / carScript.topSpeed;
				currentRpm = Mathf.Lerp(currentRpm, targetRpm, 0.1f);
			}
			// Example: rpm is 5090 after its step and speed is half of topSpeed, so the target is
			// 4750. The lerp gives 5090 + 0.1 × (4750 − 5090) = 5056.
			if (carScript.RearWheelIsGrounded()) 
			{
				float targetRpm = (maxRpm * carScript.velocityMagnitude) / carScript.topSpeed;
				currentRpm = Mathf.Lerp(currentRpm, targetRpm, 0.1f);
			}
			if (Time.time - throttlingStartTime >= 0.2f) currentLoad = Mathf.Clamp(currentLoad - 0.01f, 0.51f, maxLoad);
			else currentLoad = maxLoad;
		}
		// Wheelie with brake: the same rise and load rule as throttle with brake, but timed from
		// the start of the wheelie.
		if (carScript.wheelie && !carScript.throttle && carScript.brake) 
		{
			throttlingStarted = false;
			if (!wheelingStarted) 
			{
				wheelingStarted = true;
				wheelingStartTime = Time.time;
			}
			currentRpm = Mathf.Clamp(currentRpm + 100, minRpm, maxRpm * 0.8f);
			if (Time.time - wheelingStartTime >= 0.2f) currentLoad = Mathf.Clamp(currentLoad - 0.01f, 0.51f, maxLoad);
			else currentLoad = maxLoad;
		}
		// Wheelie alone: below speed 2, rpm rises 125 per frame. Otherwise it eases 10% toward 30
		// times the rpm of the first grounded rear collider, checked in order: main, then helpers
		// 1 to 5.
		if (carScript.wheelie && !carScript.throttle && !carScript.brake) 
		{
			throttlingStarted = false;
			if (!wheelingStarted) 
			{
				wheelingStarted = true;
				wheelingStartTime = Time.time;
			}
			if (carScript.velocityMagnitude < 2) currentRpm = Mathf.Clamp(currentRpm + 125, minRpm, maxRpm);
			else 
			{
				float k = 30;
				float Lerper = 0.1f;
				float lerpMoreMod = 3f;
				// Helpers scale the target harder: helper 1 by 1.5, helpers 2 to 5 by 3 × 1.25.
				// For example, wheel rpm 200 gives a target of 6000 on the main collider and 22500
				// on helper 2, before the clamp below.
				if (carScript.wheelColliderRear.isGrounded) currentRpm = Mathf.Lerp(currentRpm, carScript.wheelColliderRear.rpm * k, Lerper);
				else if (carScript.wheelColliderRearHelper1.isGrounded) currentRpm = Mathf.Lerp(currentRpm, carScript.wheelColliderRearHelper1.rpm * k * 1.5f, Lerper);
				else if (carScript.wheelColliderRearHelper2.isGrounded) currentRpm = Mathf.Lerp(currentRpm, carScript.wheelColliderRearHelper2.rpm * k * lerpMoreMod * 1.25f, Lerper);
				else if (carScript.wheelColliderRearHelper3.isGrounded) currentRpm = Mathf.Lerp(currentRpm, carScript.wheelColliderRearHelper3.rpm * k * lerpMoreMod * 1.25f, Lerper);
				else if (carScript.wheelColliderRearHelper4.isGrounded) currentRpm = Mathf.Lerp(currentRpm, carScript.wheelColliderRearHelper4.rpm * k * lerpMoreMod * 1.25f, Lerper);
				else if (carScript.wheelColliderRearHelper5.isGrounded) currentRpm = Mathf.Lerp(currentRpm, carScript.wheelColliderRearHelper5.rpm * k * lerpMoreMod * 1.25f, Lerper);
				// Applied even when no collider is grounded. It caps rpm at 70% of maxRpm, which
				// is 6650 for sound 0.
				currentRpm = Mathf.Clamp(currentRpm, minRpm, maxRpm * 0.7f);
			}
			// Unlike the other rising states, the load floor here is minLoad, which is 0.25 for
			// sound 0.
			if (Time.time - wheelingStartTime >= 0.2f) currentLoad = Mathf.Clamp(currentLoad - 0.01f, minLoad, maxLoad);
			else currentLoad = maxLoad;
		}
		// Brake alone: rpm falls 100 per frame with the front wheel grounded and only 25 with it
		// in the air. Load is held within 0.1 to 0.5.
		if (!carScript.throttle && !carScript.wheelie && carScript.brake) 
		{
			throttlingStarted = false;
			wheelingStarted = false;
			if (!carScript.wheelColliderFront.isGrounded) currentRpm = Mathf.Clamp(currentRpm - 25, minRpm, maxRpm);
			else currentRpm = Mathf.Clamp(currentRpm - 100, minRpm, maxRpm);
			currentLoad = Mathf.Clamp(currentLoad - 0.01f, 0.1f, 0.5f);
		}
		// Coasting: below speed 1, rpm falls 125 and load 0.01 per frame. With the front wheel
		// airborne, rpm falls 25 and load 0.0075; otherwise rpm falls 30. In both moving cases the
		// 0.51 load cap pulls a higher load down at once.
		if (!carScript.throttle && !carScript.wheelie && !carScript.brake) 
		{
			if (carScript.velocityMagnitude < 1) 
			{
				currentRpm = Mathf.Clamp(currentRpm - 125, minRpm, maxRpm);
				currentLoad = Mathf.Clamp(currentLoad - 0.01f, 0.1f, maxLoad);
			}
			else if (!carScript.wheelColliderFront.isGrounded) 
			{
				currentRpm = Mathf.Clamp(currentRpm - 25, minRpm, maxRpm);
				currentLoad = Mathf.Clamp(currentLoad - 0.0075f, 0.1f, 0.51f);
			}
			else 
			{
				currentRpm = Mathf.Clamp(currentRpm - 30, minRpm, maxRpm);
				currentLoad = Mathf.Clamp(currentLoad - 0.01f, 0.1f, 0.51f);
			}
			throttlingStarted = false;
			wheelingStarted = false;
		}
		// Runs after the input blocks, so it adjusts whatever rpm they left. When the bike is
		// airborne without throttle or wheelie, nothing here runs.
		if (carScript.RearWheelIsGrounded()) 
		{
			if (rearWheelSeparatedGround) 
			{
				rearWheelSeparatedGround = false;
				rearWheelReturnedGroundTime = Time.time;
			}
			// For 0.5 s after landing, rpm is eased toward the lift-off value by 10 ×
			// Time.deltaTime per frame, about 0.17 at 60 fps. This is the only step scaled by
			// frame time.
			if (Time.time - rearWheelReturnedGroundTime < 0.5f) currentRpm = Mathf.Lerp(currentRpm, separationRpm, 10 * Time.deltaTime);
		}
		else if (!carScript.RearWheelIsGrounded()) 
			if (carScript.throttle || carScript.wheelie) 
			{
				// Only the first airborne frame records separationRpm, so it holds the rpm from
				// before the free spin.
				if (!rearWheelSeparatedGround) 
				{
					rearWheelSeparatedGround = true;
					separationRpm = currentRpm;
				}
				// Airborne with drive, rpm climbs 150 per frame up to 104% of maxRpm, which is
				// 9880 for sound 0 and above the range the other clamps keep.
				currentRpm += 150;
				if (currentRpm > maxRpm * 1.04f) currentRpm = maxRpm * 1.04f;
			}
	}
	/// <summary>
	/// Curve for sound 1. It has the same structure as sound 0, with smaller throttle steps, a 75%
	/// cap under brake, a slower wheelie lerp and a higher airborne cap.
	/// </summary>
	public virtual void doEngineSound1()
	{
		if (carScript.throttle && !carScript.wheelie && carScript.brake) 
		{
			wheelingStarted = false;
			if (!throttlingStarted) 
			{
				throttlingStarted = true;
				throttlingStartTime = Time.time;
			}
			// With sound 1's 2500 to 9500 range, this caps at 7125.
			currentRpm = Mathf.Clamp(currentRpm + 100, minRpm, maxRpm * 0.75f);
			if (Time.time - throttlingStartTime >= 0.2f) currentLoad = Mathf.Clamp(currentLoad - 0.01f, 0.51f, maxLoad);
			else currentLoad = maxLoad;
		}
		if (carScript.throttle && !carScript.wheelie && !carScript.brake) 
		{
			wheelingStarted = false;
			if (!throttlingStarted) 
			{
				throttlingStarted = true;
				throttlingStartTime = Time.time;
			}
			// The floor of 3125 is above the 1900 threshold, so the first step that applies is
			// +125, up to 4750.
			if (currentRpm < minRpm * 1.25f) currentRpm = minRpm * 1.25f;
			if (currentRpm < maxRpm * 0.2f) currentRpm += 250;
			else if (currentRpm < maxRpm * 0.5f) currentRpm += 125;
			else if (currentRpm < maxRpm * 0.65f) currentRpm += 75;
			else if (currentRpm < maxRpm * 0.8f) currentRpm += 35;
			else if (currentRpm < maxRpm) currentRpm += 10;
			if (carScript.kipinoi) 
			{
				float targetRpm = (maxRpm * carScript.velocityMagnitude) / carScript.topSpeed;
				currentRpm = Mathf.Lerp(currentRpm, targetRpm, 0.1f);
			}
			if (carScript.RearWheelIsGrounded()) 
			{
				float targetRpm = (maxRpm * carScript.velocityMagnitude) / carScript.topSpeed;
				currentRpm = Mathf.Lerp(currentRpm, targetRpm, 0.1f);
			}
			if (Time.time - throttlingStartTime >= 0.2f) currentLoad = Mathf.Clamp(currentLoad - 0.01f, 0.51f, maxLoad);
			else currentLoad = maxLoad;
		}
		if (carScript.wheelie && !carScript.throttle && carScript.brake) 
		{
			throttlingStarted = false;
			if (!wheelingStarted) 
			{
				wheelingStarted = true;
				wheelingStartTime = Time.time;
			}
			currentRpm = Mathf.Clamp(currentRpm + 100, minRpm, maxRpm * 0.75f);
			// minLoad and maxLoad are both 0.5 for this sound, so load stays at 0.5 throughout.
			if (Time.time - wheelingStartTime >= 0.2f) currentLoad = Mathf.Clamp(currentLoad - 0.01f, minLoad, maxLoad);
			else currentLoad = maxLoad;
		}
		if (carScript.wheelie && !carScript.throttle && !carScript.brake) 
		{
			throttlingStarted = false;
			if (!wheelingStarted) 
			{
				wheelingStarted = true;
				wheelingStartTime = Time.time;
			}
			if (carScript.velocityMagnitude < 2) currentRpm = Mathf.Clamp(currentRpm + 125, minRpm, maxRpm);
			else 
			{
				float k = 30;
				// Half the sound 0 rate: rpm moves 5% of the gap per frame, and helpers 2 to 5
				// scale by 2.75 × 1.25.
				float Lerper = 0.05f;
				float lerpMoreMod = 2.75f;
				if (carScript.wheelColliderRear.isGrounded) currentRpm = Mathf.Lerp(currentRpm, carScript.wheelColliderRear.rpm * k, Lerper);
				else if (carScript.wheelColliderRearHelper1.isGrounded) currentRpm = Mathf.Lerp(currentRpm, carScript.wheelColliderRearHelper1.rpm * k * 1.5f, Lerper);
				else if (carScript.wheelColliderRearHelper2.isGrounded) currentRpm = Mathf.Lerp(currentRpm, carScript.wheelColliderRearHelper2.rpm * k * lerpMoreMod * 1.25f, Lerper);
				else if (carScript.wheelColliderRearHelper3.isGrounded) currentRpm = Mathf.Lerp(currentRpm, carScript.wheelColliderRearHelper3.rpm * k * lerpMoreMod * 1.25f, Lerper);
				else if (carScript.wheelColliderRearHelper4.isGrounded) currentRpm = Mathf.Lerp(currentRpm, carScript.wheelColliderRearHelper4.rpm * k * lerpMoreMod * 1.25f, Lerper);
				else if (carScript.wheelColliderRearHelper5.isGrounded) currentRpm = Mathf.Lerp(currentRpm, carScript.wheelColliderRearHelper5.rpm * k * lerpMoreMod * 1.25f, Lerper);
				currentRpm = Mathf.Clamp(currentRpm, minRpm, maxRpm * 0.7f);
			}
			if (Time.time - wheelingStartTime >= 0.2f) currentLoad = Mathf.Clamp(currentLoad - 0.01f, minLoad, maxLoad);
			else currentLoad = maxLoad;
		}
		if (!carScript.throttle && !carScript.wheelie && carScript.brake) 
		{
			throttlingStarted = false;
			wheelingStarted = false;
			if (!carScript.wheelColliderFront.isGrounded) currentRpm = Mathf.Clamp(currentRpm - 25, minRpm, maxRpm);
			else currentRpm = Mathf.Clamp(currentRpm - 100, minRpm, maxRpm);
			currentLoad = Mathf.Clamp(currentLoad - 0.01f, 0.1f, 0.5f);
		}
		if (!carScript.throttle && !carScript.wheelie && !carScript.brake) 
		{
			if (carScript.velocityMagnitude < 1) 
			{
				currentRpm = Mathf.Clamp(currentRpm - 125, minRpm, maxRpm);
				currentLoad = Mathf.Clamp(currentLoad - 0.01f, 0.1f, maxLoad);
			}
			else if (!carScript.wheelColliderFront.isGrounded) 
			{
				currentRpm = Mathf.Clamp(currentRpm - 20, minRpm, maxRpm);
				// Here the coasting load cap is maxLoad, 0.5, rather than the 0.51 used in the
				// other curves.
				currentLoad = Mathf.Clamp(currentLoad - 0.0075f, 0.1f, maxLoad);
			}
			else 
			{
				currentRpm = Mathf.Clamp(currentRpm - 30, minRpm, maxRpm);
				currentLoad = Mathf.Clamp(currentLoad - 0.01f, 0.1f, maxLoad);
			}
			throttlingStarted = false;
			wheelingStarted = false;
		}
		if (carScript.RearWheelIsGrounded()) 
		{
			if (rearWheelSeparatedGround) 
			{
				rearWheelSeparatedGround = false;
				rearWheelReturnedGroundTime = Time.time;
			}
			if (Time.time - rearWheelReturnedGroundTime < 0.5f) currentRpm = Mathf.Lerp(currentRpm, separationRpm, 10 * Time.deltaTime);
		}
		else if (!carScript.RearWheelIsGrounded()) 
			if (carScript.throttle || carScript.wheelie) 
			{
				if (!rearWheelSeparatedGround) 
				{
					rearWheelSeparatedGround = true;
					separationRpm = currentRpm;
				}
				currentRpm += 150;
				// The cap is 106.5% of maxRpm, 10117.5 for sound 1.
				if (currentRpm > maxRpm * 1.065f) currentRpm = maxRpm * 1.065f;
			}
	}
	/// <summary>
	/// Curve for sound 2. It has the same structure, with rpm rising 200 per frame under brake and
	/// falling faster when coasting or braking.
	/// </summary>
	public virtual void doEngineSound2()
	{
		if (carScript.throttle && !carScript.wheelie && carScript.brake) 
		{
			wheelingStarted = false;
			if (!throttlingStarted) 
			{
				throttlingStarted = true;
				throttlingStartTime = Time.time;
			}
			// With the 2100 to 12000 range, the cap is 9600.
			currentRpm = Mathf.Clamp(currentRpm + 200, minRpm, maxRpm * 0.8f);
			if (Time.time - throttlingStartTime >= 0.2f) currentLoad = Mathf.Clamp(currentLoad - 0.01f, 0.51f, maxLoad);
			else currentLoad = maxLoad;
		}
		if (carScript.throttle && !carScript.wheelie && !carScript.brake) 
		{
			wheelingStarted = false;
			if (!throttlingStarted) 
			{
				throttlingStarted = true;
				throttlingStartTime = Time.time;
			}
			if (currentRpm < minRpm * 1.25f) currentRpm = minRpm * 1.25f;
			// The floor of 2625 is above the 2400 threshold, so the +175 step applies up to 6000.
			if (currentRpm < maxRpm * 0.2f) currentRpm += 250;
			else if (currentRpm < maxRpm * 0.5f) currentRpm += 175;
			else if (currentRpm < maxRpm * 0.65f) currentRpm += 75;
			else if (currentRpm < maxRpm * 0.8f) currentRpm += 25;
			else if (currentRpm < maxRpm) currentRpm += 15;
			if (carScript.kipinoi) 
			{
				float targetRpm = (maxRpm * carScript.velocityMagnitude) / carScript.topSpeed;
				currentRpm = Mathf.Lerp(currentRpm, targetRpm, 0.1f);
			}
			if (carScript.RearWheelIsGrounded()) 
			{
				float targetRpm = (maxRpm * carScript.velocityMagnitude) / carScript.topSpeed;
				currentRpm = Mathf.Lerp(currentRpm, targetRpm, 0.1f);
			}
			if (Time.time - throttlingStartTime >= 0.2f) currentLoad = Mathf.Clamp(currentLoad - 0.01f, 0.51f, maxLoad);
			else currentLoad = maxLoad;
		}
		if (carScript.wheelie && !carScript.throttle && carScript.brake) 
		{
			throttlingStarted = false;
			if (!wheelingStarted) 
			{
				wheelingStarted = true;
				wheelingStartTime = Time.time;
			}
			currentRpm = Mathf.Clamp(currentRpm + 200, minRpm, maxRpm * 0.8f);
			if (Time.time - wheelingStartTime >= 0.2f) currentLoad = Mathf.Clamp(currentLoad - 0.01f, 0.51f, maxLoad);
			else currentLoad = maxLoad;
		}
		if (carScript.wheelie && !carScript.throttle && !carScript.brake) 
		{
			throttlingStarted = false;
			if (!wheelingStarted) 
			{
				wheelingStarted = true;
				wheelingStartTime = Time.time;
			}
			if (carScript.velocityMagnitude < 2) currentRpm = Mathf.Clamp(currentRpm + 125, minRpm, maxRpm);
			else 
			{
				float k = 30;
				float Lerper = 0.05f;
				// Helpers 2 to 5 scale by only 1.5 × 1.25 here.
				float lerpMoreMod = 1.5f;
				if (carScript.wheelColliderRear.isGrounded) currentRpm = Mathf.Lerp(currentRpm, carScript.wheelColliderRear.rpm * k, Lerper);
				else if (carScript.wheelColliderRearHelper1.isGrounded) currentRpm = Mathf.Lerp(currentRpm, carScript.wheelColliderRearHelper1.rpm * k * 1.5f, Lerper);
				else if (carScript.wheelColliderRearHelper2.isGrounded) currentRpm = Mathf.Lerp(currentRpm, carScript.wheelColliderRearHelper2.rpm * k * lerpMoreMod * 1.25f, Lerper);
				else if (carScript.wheelColliderRearHelper3.isGrounded) currentRpm = Mathf.Lerp(currentRpm, carScript.wheelColliderRearHelper3.rpm * k * lerpMoreMod * 1.25f, Lerper);
				else if (carScript.wheelColliderRearHelper4.isGrounded) currentRpm = Mathf.Lerp(currentRpm, carScript.wheelColliderRearHelper4.rpm * k * lerpMoreMod * 1.25f, Lerper);
				else if (carScript.wheelColliderRearHelper5.isGrounded) currentRpm = Mathf.Lerp(currentRpm, carScript.wheelColliderRearHelper5.rpm * k * lerpMoreMod * 1.25f, Lerper);
				currentRpm = Mathf.Clamp(currentRpm, minRpm, maxRpm * 0.7f);
			}
			if (Time.time - wheelingStartTime >= 0.2f) currentLoad = Mathf.Clamp(currentLoad - 0.01f, minLoad, maxLoad);
			else currentLoad = maxLoad;
		}
		if (!carScript.throttle && !carScript.wheelie && carScript.brake) 
		{
			throttlingStarted = false;
			wheelingStarted = false;
			// Brake alone drops rpm 125 per frame when grounded and 35 with the front wheel
			// airborne.
			if (!carScript.wheelColliderFront.isGrounded) currentRpm = Mathf.Clamp(currentRpm - 35, minRpm, maxRpm);
			else currentRpm = Mathf.Clamp(currentRpm - 125, minRpm, maxRpm);
			currentLoad = Mathf.Clamp(currentLoad - 0.01f, 0.1f, 0.5f);
		}
		if (!carScript.throttle && !carScript.wheelie && !carScript.brake) 
		{
			if (carScript.velocityMagnitude < 1) 
			{
				// Coasting drops rpm 150 below speed 1, 35 with the front wheel airborne and 40
				// otherwise.
				currentRpm = Mathf.Clamp(currentRpm - 150, minRpm, maxRpm);
				currentLoad = Mathf.Clamp(currentLoad - 0.01f, 0.1f, maxLoad);
			}
			else if (!carScript.wheelColliderFront.isGrounded) 
			{
				currentRpm = Mathf.Clamp(currentRpm - 35, minRpm, maxRpm);
				currentLoad = Mathf.Clamp(currentLoad - 0.0075f, 0.1f, 0.51f);
			}
			else 
			{
				currentRpm = Mathf.Clamp(currentRpm - 40, minRpm, maxRpm);
				currentLoad = Mathf.Clamp(currentLoad - 0.01f, 0.1f, 0.51f);
			}
			throttlingStarted = false;
			wheelingStarted = false;
		}
		if (carScript.RearWheelIsGrounded()) 
		{
			if (rearWheelSeparatedGround) 
			{
				rearWheelSeparatedGround = false;
				rearWheelReturnedGroundTime = Time.time;
			}
			if (Time.time - rearWheelReturnedGroundTime < 0.5f) currentRpm = Mathf.Lerp(currentRpm, separationRpm, 10 * Time.deltaTime);
		}
		else if (!carScript.RearWheelIsGrounded()) 
			if (carScript.throttle || carScript.wheelie) 
			{
				if (!rearWheelSeparatedGround) 
				{
					rearWheelSeparatedGround = true;
					separationRpm = currentRpm;
				}
				currentRpm += 150;
				if (currentRpm > maxRpm * 1.04f) currentRpm = maxRpm * 1.04f;
			}
	}
	/// <summary>
	/// Curve for sound 3, with the 1000 to 5000 range. The caps under brake are 70% of maxRpm
	/// (3500), and the wheelie cap is tighter.
	/// </summary>
	public virtual void doEngineSound3()
	{
		if (carScript.throttle && !carScript.wheelie && carScript.brake) 
		{
			wheelingStarted = false;
			if (!throttlingStarted) 
			{
				throttlingStarted = true;
				throttlingStartTime = Time.time;
			}
			currentRpm = Mathf.Clamp(currentRpm + 125, minRpm, maxRpm * 0.7f);
			if (Time.time - throttlingStartTime >= 0.2f) currentLoad = Mathf.Clamp(currentLoad - 0.01f, 0.51f, maxLoad);
			else currentLoad = maxLoad;
		}
		if (carScript.throttle && !carScript.wheelie && !carScript.brake) 
		{
			wheelingStarted = false;
			if (!throttlingStarted) 
			{
				throttlingStarted = true;
				throttlingStartTime = Time.time;
			}
			if (currentRpm < minRpm * 1.25f) currentRpm = minRpm * 1.25f;
			// The floor of 1250 is above the 1000 threshold, so the steps run +125 to 2500, +65 to
			// 3250, +40 to 4000 and +15 to 5000.
			if (currentRpm < maxRpm * 0.2f) currentRpm += 250;
			else if (currentRpm < maxRpm * 0.5f) currentRpm += 125;
			else if (currentRpm < maxRpm * 0.65f) currentRpm += 65;
			else if (currentRpm < maxRpm * 0.8f) currentRpm += 40;
			else if (currentRpm < maxRpm) currentRpm += 15;
			if (carScript.kipinoi) 
			{
				float targetRpm = (maxRpm * carScript.velocityMagnitude) / carScript.topSpeed;
				currentRpm = Mathf.Lerp(currentRpm, targetRpm, 0.1f);
			}
			if (carScript.RearWheelIsGrounded()) 
			{
				float targetRpm = (maxRpm * carScript.velocityMagnitude) / carScript.topSpeed;
				currentRpm = Mathf.Lerp(currentRpm, targetRpm, 0.1f);
			}
			if (Time.time - throttlingStartTime >= 0.2f) currentLoad = Mathf.Clamp(currentLoad - 0.01f, 0.51f, maxLoad);
			else currentLoad = maxLoad;
		}
		if (carScript.wheelie && !carScript.throttle && carScript.brake) 
		{
			throttlingStarted = false;
			if (!wheelingStarted) 
			{
				wheelingStarted = true;
				wheelingStartTime = Time.time;
			}
			currentRpm = Mathf.Clamp(currentRpm + 125, minRpm, maxRpm * 0.7f);
			if (Time.time - wheelingStartTime >= 0.2f) currentLoad = Mathf.Clamp(currentLoad - 0.01f, 0.51f, maxLoad);
			else currentLoad = maxLoad;
		}
		if (carScript.wheelie && !carScript.throttle && !carScript.brake) 
		{
			throttlingStarted = false;
			if (!wheelingStarted) 
			{
				wheelingStarted = true;
				wheelingStartTime = Time.time;
			}
			if (carScript.velocityMagnitude < 2) currentRpm = Mathf.Clamp(currentRpm + 125, minRpm, maxRpm);
			else 
			{
				float k = 30;
				float Lerper = 0.1f;
				float lerpMoreMod = 3;
				if (carScript.wheelColliderRear.isGrounded) currentRpm = Mathf.Lerp(currentRpm, carScript.wheelColliderRear.rpm * k, Lerper);
				else if (carScript.wheelColliderRearHelper1.isGrounded) currentRpm = Mathf.Lerp(currentRpm, carScript.wheelColliderRearHelper1.rpm * k * 1.5f, Lerper);
				else if (carScript.wheelColliderRearHelper2.isGrounded) currentRpm = Mathf.Lerp(currentRpm, carScript.wheelColliderRearHelper2.rpm * k * lerpMoreMod * 1.25f, Lerper);
				else if (carScript.wheelColliderRearHelper3.isGrounded) currentRpm = Mathf.Lerp(currentRpm, carScript.wheelColliderRearHelper3.rpm * k * lerpMoreMod * 1.25f, Lerper);
				else if (carScript.wheelColliderRearHelper4.isGrounded) currentRpm = Mathf.Lerp(currentRpm, carScript.wheelColliderRearHelper4.rpm * k * lerpMoreMod * 1.25f, Lerper);
				else if (carScript.wheelColliderRearHelper5.isGrounded) currentRpm = Mathf.Lerp(currentRpm, carScript.wheelColliderRearHelper5.rpm * k * lerpMoreMod * 1.25f, Lerper);
				// Caps rpm at 52% of maxRpm, which is 2600. A target of 3000 from main wheel rpm
				// 100 therefore never gets rpm past 2600.
				currentRpm = Mathf.Clamp(currentRpm, minRpm, maxRpm * 0.52f);
			}
			if (Time.time - wheelingStartTime >= 0.2f) currentLoad = Mathf.Clamp(currentLoad - 0.01f, minLoad, maxLoad);
			else currentLoad = maxLoad;
		}
		if (!carScript.throttle && !carScript.wheelie && carScript.brake) 
		{
			throttlingStarted = false;
			wheelingStarted = false;
			if (!carScript.wheelColliderFront.isGrounded) currentRpm = Mathf.Clamp(currentRpm - 35, minRpm, maxRpm);
			else currentRpm = Mathf.Clamp(currentRpm - 125, minRpm, maxRpm);
			currentLoad = Mathf.Clamp(currentLoad - 0.01f, 0.1f, 0.5f);
		}
		if (!carScript.throttle && !carScript.wheelie && !carScript.brake) 
		{
			if (carScript.velocityMagnitude < 1) 
			{
				currentRpm = Mathf.Clamp(currentRpm - 150, minRpm, maxRpm);
				currentLoad = Mathf.Clamp(currentLoad - 0.01f, 0.1f, maxLoad);
			}
			else if (!carScript.wheelColliderFront.isGrounded) 
			{
				currentRpm = Mathf.Clamp(currentRpm - 35, minRpm, maxRpm);
				currentLoad = Mathf.Clamp(currentLoad - 0.0075f, 0.1f, 0.51f);
			}
			else 
			{
				currentRpm = Mathf.Clamp(currentRpm - 40, minRpm, maxRpm);
				currentLoad = Mathf.Clamp(currentLoad - 0.01f, 0.1f, 0.51f);
			}
			throttlingStarted = false;
			wheelingStarted = false;
		}
		if (carScript.RearWheelIsGrounded()) 
		{
			if (rearWheelSeparatedGround) 
			{
				rearWheelSeparatedGround = false;
				rearWheelReturnedGroundTime = Time.time;
			}
			if (Time.time - rearWheelReturnedGroundTime < 0.5f) currentRpm = Mathf.Lerp(currentRpm, separationRpm, 10 * Time.deltaTime);
		}
		else if (!carScript.RearWheelIsGrounded()) 
			if (carScript.throttle || carScript.wheelie) 
			{
				if (!rearWheelSeparatedGround) 
				{
					rearWheelSeparatedGround = true;
					separationRpm = currentRpm;
				}
				currentRpm += 150;
				// The airborne cap is 104% of 5000, which is 5200.
				if (currentRpm > maxRpm * 1.04f) currentRpm = maxRpm * 1.04f;
			}
	}
}

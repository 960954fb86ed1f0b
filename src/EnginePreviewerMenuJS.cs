/*
 * Previews an engine sound from a menu slider. InitEngineSoundParams sets the event name, rpm
 * range and volume for the sound index held by menuEngineSound, so it must run before
 * engine.StartEngine. Each frame the slider is mapped onto that range, currentRpm eases toward it
 * and a load is derived from the remaining gap, and both are sent to the previewer under
 * eventName.
 */
using System.Collections.Generic;
using UnityEngine;
public class EnginePreviewerMenuJS : MonoBehaviour
{
	public MenuEngineSound menuEngineSound;
	public EnginePreviewer engine;
	public string eventName;
	public float targetRpm;
	public float currentRpm;
	public float currentLoad;
	public float rpmSmooth;
	public float loadSmooth;
	public float minRpm;
	public float maxRpm;
	public float minLoad;
	public float maxLoad;
	public int chosenEngineSound;
	public List<float> listEngineVolumes;
	public virtual void Start()
	{
		rpmSmooth = 0.1f;
		loadSmooth = 0.1f;
		listEngineVolumes = new List<float>(new float[] { 0.6f, 0.75f, 0.5f, 0.9f });
		InitEngineSoundParams();
		engine.StartEngine(eventName, minRpm, minLoad);
		currentRpm = minRpm;
	}
	public virtual void InitEngineSoundParams()
	{
		// Indices outside 0 to 3 leave every field unchanged.
		if (menuEngineSound.chosenEngineSound == 0)
		{
			eventName = "2_Stroke_MX";
			chosenEngineSound = 0;
			minRpm = 3500f;
			maxRpm = 11000f;
			minLoad = 0.25f;
			maxLoad = 1f;
		}
		else if (menuEngineSound.chosenEngineSound == 1)
		{
			eventName = "4stroke_Calvato";
			chosenEngineSound = 1;
			minRpm = 2500f;
			maxRpm = 10500f;
			minLoad = 0.5f;
			maxLoad = 1f;
		}
		else if (menuEngineSound.chosenEngineSound == 2)
		{
			eventName = "Sportsbike1";
			chosenEngineSound = 2;
			minRpm = 2100f;
			maxRpm = 14000f;
			minLoad = 0.5f;
			maxLoad = 1f;
		}
		else if (menuEngineSound.chosenEngineSound == 3)
		{
			eventName = "Chopper";
			chosenEngineSound = 3;
			minRpm = 1000f;
			maxRpm = 5000f;
			minLoad = 0.5f;
			maxLoad = 1f;
		}
		engine.SetVolume(eventName, listEngineVolumes[chosenEngineSound]);
	}
	public virtual void Update()
	{
		doEngineSound();
	}
	public virtual void doEngineSound()
	{
		// Slider 0.5 on sound 0 gives 3500 + 7500 * 0.5 = 7250; from 3500, currentRpm then becomes
		// 3875.
		targetRpm = UnityEngine.Mathf.Clamp(minRpm + ((maxRpm - minRpm) * menuEngineSound.hSliderValue), minRpm, maxRpm);
		currentRpm = currentRpm + ((targetRpm - currentRpm) * rpmSmooth);
		// Load is 0.5 once rpm catches up and grows, unclamped, with the gap: (7250 - 3875) gives
		// (33.75 + 1) * 0.5 = 17.375.
		float tgtLoad = (((targetRpm - currentRpm) * 0.01f) + 1) * 0.5f;
		currentLoad = currentLoad + ((tgtLoad - currentLoad) * loadSmooth);
		engine.SetRpm(eventName, currentRpm);
		engine.SetLoad(eventName, currentLoad);
	}
	public virtual void StopEngine()
	{
		engine.StopEngine(eventName);
	}
	public virtual void StartEngine()
	{
		InitEngineSoundParams();
		engine.StartEngine(eventName, minRpm, minLoad);
		currentRpm = minRpm;
		// Resetting the slider makes the restarted sound begin at minRpm.
		menuEngineSound.hSliderValue = 0;
	}
}

// Stand-in for the engine-sound asset EnginePreviewer (a MonoBehaviour that plays engine sound
// events): per event name it keeps whether the engine runs and its rpm, load and volume. No audio.
using System.Collections.Generic;
using UnityEngine;

public class EnginePreviewer : MonoBehaviour
{
	public class EngineState { public bool running; public float rpm, load, volume = 1f; }
	public readonly Dictionary<string, EngineState> events = new Dictionary<string, EngineState>();

	// An event with no name (a bicycle has no engine sound) is no sound: calls on it change nothing.
	public EngineState State(string eventName)
	{
		EngineState s;
		if (eventName == null) return new EngineState();
		if (!events.TryGetValue(eventName, out s)) events[eventName] = s = new EngineState();
		return s;
	}

	public void StartEngine(string eventName, float rpm, float load)
	{
		EngineState s = State(eventName);
		s.running = true; s.rpm = rpm; s.load = load;
	}
	public void StopEngine(string eventName) { State(eventName).running = false; }
	public void SetRpm(string eventName, float rpm) { State(eventName).rpm = rpm; }
	public void SetLoad(string eventName, float load) { State(eventName).load = load; }
	public void SetVolume(string eventName, float volume) { State(eventName).volume = volume; }
}

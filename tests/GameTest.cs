using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game from the start program's scene builders; the engine stand-in is one
// process-wide state, so the tests run one at a time.
public abstract class GameTest
{
	protected GameTest() { Host.Boot(); Host.Frames(2); }

	// Boots, saves the given prefs, then loads a scene and runs its first frames.
	protected static void Open(string scene, params (string key, int value)[] prefs)
	{
		foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
		Assert.True(Engine.LoadScene(scene), scene + " is not built");
		Host.Frames(2);
	}

	protected static string Text(string name) { return Host.Find(name).GetComponent<UnityEngine.UI.Text>().text; }

	protected static void NoErrors() { Assert.Empty(Engine.Errors); }
}

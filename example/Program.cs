// The start: plays the game headless from the boot scene and takes typed commands on standard
// input (see README.md, or type "help").
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Reads commands from standard input and runs each through Host.
/// </summary>
public static class Program
{
	/// <summary>
	/// A verbatim string that the help command prints as it stands.
	/// </summary>
	const string Help = @"commands:
  press <Script>.<Handler> [arg]     call a handler of a script in the scene (as its button would)
  set <Script>.<field> <value> [<Handler>]
                                     set a Toggle (on/off), a Slider or a field, then call the handler
  key <name>[+<name>] [frames]       hold keys (q, a, w, space, left, b, ...) together for some frames
  touch <GUITexture>[+<GUITexture>] [frames]
                                     touch on-screen buttons together (switches to Android)
  click <GUITexture>                 click an on-screen button with the mouse
  screen [object]                    what a player sees and hears: the shown objects that draw,
                                     sound or move (or one object and what lies under it)
  gui                                list the legacy GUI controls and textures of the last frame
  guiclick <n> [at]                  click GUI control n (a slider at 0..1 across it)
  platform android|desktop           the platform the game sees
  step [frames]                      run frames (50 a second of game time)
  scene | texts | prefs | errors     print the scene, the shown texts, the PlayerPrefs, script errors
  race                               print the run: bike, speed, mode, timer, best time, shown buttons
  load <scene>                       load a scene by name
  quit";

	/// <summary>
	/// Main boots the game and reads lines until input ends or "quit" comes. It returns 0 in both
	/// cases.
	/// </summary>
	public static int Main(string[] args)
	{
		Host.Boot();
		// Two frames run before the first prompt, so the printed scene is whichever one is loaded
		// by then.
		Host.Frames(2);
		Console.WriteLine("scene: " + Host.Scene);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Empty entries are dropped, so repeated spaces do no harm. Blank lines and lines
			// starting with # are skipped, which lets a command file carry comments.
			string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			if (w[0] == "quit") break;
			// Only the errors added during this command get printed. A handler exception shows
			// twice: once as "! message", and once as a script error, because Press logs it to
			// Engine.Errors before rethrowing it.
			int errors = Engine.Errors.Count;
			try { Run(w); }
			catch (Exception e) { Console.WriteLine("! " + e.Message); }
			foreach (string e in Engine.Errors.Skip(errors)) Console.WriteLine("! script error: " + e);
		}
		return 0;
	}

	/// <summary>
	/// An optional integer word at position i, or dft when it is absent. A non-number makes
	/// int.Parse throw, and Main prints that error.
	/// </summary>
	static int Count(string[] w, int i, int dft) { return w.Length > i ? int.Parse(w[i]) : dft; }

	static void Run(string[] w)
	{
		// These snapshots let Run tell afterwards whether the command loaded a scene.
		int loaded = Engine.LevelLoadFrame;
		string before = Host.Scene;
		switch (w[0])
		{
			case "help": Console.WriteLine(Help); return;
			case "press":
				// "MenuSelectTrack.BtnNextPressed" splits into script and handler, and the words
				// after it become the arguments. Without a dot, sm[1] throws and Main prints the
				// message.
				string[] sm = w[1].Split('.');
				object r = Host.Press(sm[0], sm[1], w.Skip(2).ToArray());
				// Press has already started a coroutine's enumerator, so only the other non-null
				// results are echoed.
				if (r != null && !(r is System.Collections.IEnumerator)) Console.WriteLine("= " + r);
				break;
			case "set":
				string[] sf = w[1].Split('.');
				// When Set refuses a hidden or greyed-out control, neither the handler nor a frame
				// runs. Otherwise the optional handler is called with no arguments, or else one
				// frame runs.
				if (!Host.Set(sf[0], sf[1], w[2])) break;
				if (w.Length > 3) Host.Press(sf[0], w[3]); else Host.Frames(1);
				break;
			case "key": Host.Key(w[1], Count(w, 2, 1)); break;
			// The switch to Android holds for the rest of the session until a platform command
			// changes it.
			case "touch": Engine.platform = RuntimePlatform.Android; Host.Touch(w[1], Count(w, 2, 1)); break;
			case "click": Host.Click(w[1]); break;
			case "gui":
				int n = 0;
				// Numbering starts at 0, the same index guiclick takes.
				foreach (GUI.Control c in Host.Controls)
					Console.WriteLine(n++ + ": " + c.kind + " " + c.label + (c.kind == "texture" ? string.Format(" at ({0:0}, {1:0}, {2:0}, {3:0}) angle {4:0.#}", c.rect.x, c.rect.y, c.rect.width, c.rect.height, c.angle) : "") + " (" + c.owner + ")");
				return;
			// The invariant culture makes "0.25" parse the same in every locale.
			case "guiclick": Host.GuiClick(int.Parse(w[1]), w.Length > 2 ? float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture) : 0.5f); break;
			// Any word other than "android" selects the desktop platform.
			case "platform": Engine.platform = w[1] == "android" ? RuntimePlatform.Android : RuntimePlatform.WindowsPlayer; return;
			case "step": Host.Frames(Count(w, 1, 1)); break;
			case "scene": Console.WriteLine("scene: " + Host.Scene); return;
			// The object name is joined back with single spaces, so names that contain spaces
			// still work.
			case "screen": foreach (string t in Host.Screen(w.Length > 1 ? string.Join(" ", w.Skip(1)) : null)) Console.WriteLine(t); return;
			case "texts": foreach (string t in Host.Texts()) Console.WriteLine(t); return;
			case "prefs": foreach (var p in PlayerPrefs.All) Console.WriteLine(p.Key + " = " + p.Value); return;
			case "errors": foreach (string e in Engine.Errors) Console.WriteLine(e); return;
			case "race": Console.WriteLine(Host.RaceState()); return;
			case "load":
				// When LoadScene returns false, the current scene stays.
				if (!Engine.LoadScene(w[1])) Console.WriteLine("Scene \"" + w[1] + "\" is not in the build yet; staying in \"" + Host.Scene + "\".");
				break;
			default: Console.WriteLine("unknown command; type help"); return;
		}
		// A scene loaded (the same one again too, as Try Again does): its first frame runs.
		if (Engine.LevelLoadFrame == loaded && Host.Scene == before) return;
		// Shown runs the new scene's first frame only if no frame has run since it loaded.
		Host.Shown();
		Console.WriteLine("scene: " + Host.Scene);
	}
}

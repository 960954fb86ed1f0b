// The host's part of the engine: builds each scene the game loads (the objects and Inspector
// fields the scripts look up, blank placeholder art), runs frames and carries out the typed
// commands of the start program. The tests drive the game through the same calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Prime31;
using Object = UnityEngine.Object;

public static partial class Host
{
	public const string BootScene = "EmptyScene";
	// Scene name -> its builder; each screen's file adds its own.
	static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
	static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();

	static Host()
	{
		foreach (MethodInfo m in typeof(Host).GetMethods(BindingFlags.Static | BindingFlags.NonPublic).Where(m => m.Name.StartsWith("Add") && m.Name.EndsWith("Scenes")))
			m.Invoke(null, null);
	}

	// Starts the game anew at the boot scene and runs its first frame.
	public static void Boot() { Boot(BootScene); }
	public static void Boot(string scene)
	{
		Engine.Reset();
		Engine.platform = RuntimePlatform.WindowsPlayer;
		Engine.SceneBuilder = name => scenes.ContainsKey(name) ? scenes[name] : null;
		Engine.PrefabBuilder = path => prefabs.ContainsKey(path) ? prefabs[path]() : null;
		Engine.LoadScene(scene);
	}

	public static bool HasScene(string name) { return scenes.ContainsKey(name); }
	public static string Scene { get { return Application.loadedLevelName; } }

	// ---- building blocks for the scenes ----

	public static GameObject Obj(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		if (!active) go.SetActive(false);
		return go;
	}

	public static GameObject Obj(string name, GameObject parent, bool active = true) { return Obj(name, parent != null ? parent.transform : null, active); }

	public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	// Blank placeholder art and sounds, named after their asset path.
	public static Sprite Art(string path) { return Resources.Load<Sprite>(path); }
	public static Texture2D Tex(string path) { return Resources.Load<Texture2D>(path); }
	public static AudioClip Clip(string path) { return Resources.Load<AudioClip>(path); }

	public static Text Txt(string name, Transform parent = null) { return Add<Text>(name, parent); }

	public static Button Btn(string name, Transform parent = null)
	{
		Button b = Add<Button>(name, parent);
		b.targetGraphic = b.gameObject.AddComponent<Image>();
		return b;
	}

	// A legacy GUITexture button at a place on the screen (viewport units) with a pixel size.
	public static GUITexture Gt(string name, float x, float y, float w = 60, float h = 60, Transform parent = null)
	{
		GUITexture g = Add<GUITexture>(name, parent);
		g.transform.position = new Vector3(x, y, 0);
		g.transform.localScale = Vector3.zero;
		g.pixelInset = new Rect(-w / 2, -h / 2, w, h);
		g.texture = Tex("GUI/" + name);
		return g;
	}

	// The three objects every menu scene holds; the first of each is kept across scene loads.
	public static void MenuSingletons()
	{
		LoadingScreen loading = Add<LoadingScreen>("LoadingScreen");
		Add<Image>("ImgLoadingScreen", loading.transform);
		Jukebox jukebox = Add<Jukebox>("Jukebox");
		jukebox.gameObject.AddComponent<AudioSource>().loop = true;
		jukebox.listBackgroundMusicClips = new List<AudioClip> { Clip("Music/Music1"), Clip("Music/Music2"), Clip("Music/Music3") };
		InterstitialAndRating ads = Add<InterstitialAndRating>("InterstitialAndRating");
		Add<Image>("ImgRatingScreen", ads.transform);
		Add<Interstitial>("Interstitial");
	}

	// ---- what the commands do ----

	public static MonoBehaviour Script(string type)
	{
		return Engine.LiveComponents().OfType<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == type && c.gameObject.activeInHierarchy)
			?? Engine.LiveComponents().OfType<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == type);
	}

	public static T Script<T>() where T : MonoBehaviour { return (T)Script(typeof(T).Name); }

	// Calls a script's handler, as a UI button, toggle or slider would, then ends the frame. A
	// control that is greyed out or not shown does nothing, and says so.
	public static object Press(string script, string method, params string[] args)
	{
		Shown();
		MonoBehaviour target = Script(script);
		if (target == null) throw new ArgumentException("no script " + script + " in scene " + Scene);
		if (!Usable(Control(target, method))) return null;
		MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
		if (m == null) throw new ArgumentException("no handler " + script + "." + method + " taking " + args.Length + " argument(s)");
		object[] values = m.GetParameters().Select((p, i) => Parse(args[i], p.ParameterType)).ToArray();
		object r;
		try { r = m.Invoke(target, values); }
		catch (TargetInvocationException e) { Engine.Errors.Add(e.InnerException.ToString()); throw e.InnerException; }
		if (r is System.Collections.IEnumerator) target.StartCoroutine((System.Collections.IEnumerator)r);
		Engine.Step();
		return r;
	}

	// Sets a field of a script: a Toggle's isOn, a Slider's value, or the field itself. False
	// (nothing changes) for a Toggle or Slider that is greyed out or not shown.
	public static bool Set(string script, string field, string value)
	{
		Shown();
		MonoBehaviour target = Script(script);
		FieldInfo f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (f == null) throw new ArgumentException("no field " + script + "." + field);
		object v = f.GetValue(target);
		if (v is Selectable && !Usable((Selectable)v)) return false;
		if (v is Toggle) ((Toggle)v).isOn = (bool)Parse(value, typeof(bool));
		else if (v is Slider) ((Slider)v).value = (float)Parse(value, typeof(float));
		else f.SetValue(target, Parse(value, f.FieldType));
		return true;
	}

	// The control that calls a handler, as the scene builder wires it: the script's Button,
	// Toggle or Slider field named like the handler (BtnPrevPressed: BtnPrev, BtnPassenger:
	// btnPassenger, ToggleSfx: toggleSfx, MusicOnOff: btnMusicOnOff); null when it has none.
	static Selectable Control(MonoBehaviour target, string handler)
	{
		string[] names = { handler, handler.EndsWith("Pressed") ? handler.Substring(0, handler.Length - 7) : handler, "Btn" + handler };
		FieldInfo f = target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.FirstOrDefault(x => typeof(Selectable).IsAssignableFrom(x.FieldType) && names.Any(n => string.Equals(n, x.Name, StringComparison.OrdinalIgnoreCase)));
		return f != null ? (Selectable)f.GetValue(target) : null;
	}

	// A player can use a control only while it is shown and not greyed out.
	static bool Usable(Selectable control)
	{
		if (!control) return true;
		string why = !control.isActiveAndEnabled ? "is not shown" : !control.interactable ? "is not interactable" : null;
		if (why != null) Engine.Log("nothing happens: " + control.name + " " + why);
		return why == null;
	}

	// A player can only press once a newly loaded scene has been shown, after its first frame.
	public static void Shown() { if (Time.frameCount == Engine.LevelLoadFrame) Engine.Step(); }

	static object Parse(string s, Type t)
	{
		if (t == typeof(bool)) return s == "on" || s == "true" || s == "1";
		if (t == typeof(string)) return s;
		if (t.IsEnum) return Enum.Parse(t, s, true);
		return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
	}

	public static void Frames(int n) { Engine.Step(n); }

	// Holds keys down together for some frames ("q+a" holds q and a), then lets them go.
	public static void Key(string keys, int frames = 1)
	{
		foreach (string key in keys.Split('+')) Input.SetKey(key, true);
		Engine.Step(frames);
		foreach (string key in keys.Split('+')) Input.SetKey(key, false);
		Engine.Step();
	}

	public static GameObject Find(string name)
	{
		return Engine.LiveObjects().FirstOrDefault(o => o.name == name && o.activeInHierarchy) ?? Engine.LiveObjects().FirstOrDefault(o => o.name == name);
	}

	static Vector2 Centre(string name)
	{
		GameObject go = Find(name);
		GUIElement g = go != null ? go.GetComponent<GUIElement>() : null;
		if (g == null) throw new ArgumentException("no GUITexture " + name);
		return g.GetScreenRect().center;
	}

	// A finger on each on-screen button (a GUITexture; "BtnThrottle+BtnBrake" touches two) for
	// some frames: they begin, stay and end together.
	public static void Touch(string names, int frames = 1)
	{
		Vector2[] at = names.Split('+').Select(Centre).ToArray();
		for (int i = 0; i <= frames; i++)
		{
			foreach (Vector2 p in at) Input.AddTouch(p, i == 0 ? TouchPhase.Began : i == frames ? TouchPhase.Ended : TouchPhase.Stationary);
			Engine.Step();
		}
	}

	// A mouse click on an on-screen button (a GUITexture).
	public static void Click(string name)
	{
		Input.SetMouse(Centre(name), true);
		Engine.Step();
		Input.SetMouse(Centre(name), false);
		Engine.Step();
	}

	// The legacy GUI drawn in the last frame, and a click on one of its controls: a button, or a
	// slider at the point that gives the value (0 to 1 across it). The click takes two frames to
	// act: OnGUI takes it in the first, Update uses the new value in the second.
	public static List<GUI.Control> Controls { get { return GUI.controls.ToList(); } }

	public static void GuiClick(int index, float at = 0.5f)
	{
		Rect r = GUI.controls[index].rect;
		GUI.Click(new Vector2(r.x + r.width * at, r.y + r.height / 2));
		Engine.Step(2);
	}

	public static void GuiClick(string label, float at = 0.5f)
	{
		int i = GUI.controls.FindIndex(c => c.label == label);
		if (i < 0) throw new ArgumentException("no GUI control " + label);
		GuiClick(i, at);
	}

	// What the active texts of the scene say.
	public static List<string> Texts()
	{
		var list = new List<string>();
		foreach (Component c in Engine.LiveComponents())
		{
			if (!c.gameObject.activeInHierarchy) continue;
			if (c is Text && ((Text)c).enabled) list.Add(c.name + ": " + ((Text)c).text);
			if (c is GUIText && ((GUIText)c).enabled) list.Add(c.name + ": " + ((GUIText)c).text);
		}
		return list;
	}

	// What a player would see and hear: one line per shown object that draws, sounds or moves (the
	// whole scene, or one object and what lies under it), then one line about the whole game.
	// What moves shows its position, its turn and a scale other than 1.
	public static List<string> Screen(string root = null)
	{
		var list = new List<string>();
		IEnumerable<GameObject> tops = Engine.LiveObjects().Where(o => o.transform.parent == null);
		if (root != null) tops = new[] { GameObject.Find(root) ?? Find(root) ?? throw new ArgumentException("no object " + root) };
		foreach (Transform t in tops.SelectMany(o => o.GetComponentsInChildren<Transform>()))
		{
			string[] parts = t.GetComponents(typeof(Component)).Select(Shows).Where(p => p != null).ToArray();
			if (parts.Length == 0) continue;
			string path = t.name;
			for (Transform p = t.parent; p != null; p = p.parent) path = p.name + "/" + path;
			list.Add(path + ": " + string.Join("; ", parts));
		}
		list.Add(string.Format(CultureInfo.InvariantCulture, "game speed {0} | sound paused {1} | banner {2} | interstitials displayed {3} | quit asked {4}",
			Time.timeScale, AudioListener.pause, AdMobAndroid.bannerCreated && !AdMobAndroid.bannerHidden ? "shown" : "hidden", AdMobAndroid.interstitialsDisplayed, Application.QuitRequested));
		return list;
	}

	static string Shows(Component c)
	{
		Transform t = c as Transform;
		if (t != null) return t.Moved ? F("at ({0:0.##}, {1:0.##}) rot {2:0.#}", t.position.x, t.position.y, t.eulerAngles.z) + Turned(t.eulerAngles) + Scaled(t.localScale) : null;
		SpriteRenderer sr = c as SpriteRenderer;
		if (sr != null) return sr.enabled ? "sprite " + Named(sr.sprite) + " " + Colour(sr.color) + " order " + sr.sortingOrder : null;
		Image im = c as Image;
		if (im != null) return im.enabled ? "image " + Named(im.sprite) + " " + Colour(im.color) : null;
		GUITexture gt = c as GUITexture;
		if (gt != null) return gt.enabled ? "texture " + Named(gt.texture) : null;
		AudioSource a = c as AudioSource;
		if (a != null && a.enabled && a.oneShots > 0) return F("sound {0} volume {1:0.##} played as a one-shot {2} time(s)", Named(a.clip), a.volume, a.oneShots);
		if (a != null) return a.enabled && a.Started ? F("sound {0} volume {1:0.##} {2}", Named(a.clip), a.volume, a.Paused ? "paused" : "playing") : null;
		ParticleEmitter pe = c as ParticleEmitter;
		if (pe != null) return pe.enabled && pe.emit ? "emits" : null;
		EnginePreviewer ep = c as EnginePreviewer;
		if (ep != null && ep.enabled && ep.events.Count > 0)
			return string.Join("; ", ep.events.Select(e => F("engine {0} {1} rpm {2:0} load {3:0.##} volume {4:0.##}", e.Key, e.Value.running ? "running" : "stopped", e.Value.rpm, e.Value.load, e.Value.volume)));
		return null;
	}

	// A turn out of the screen's plane (about x or y) shows too, as a coin's spin would.
	static string Turned(Vector3 e) { return e.x != 0 || e.y != 0 ? F(" (x {0:0.#}, y {1:0.#})", e.x, e.y) : ""; }
	static string Scaled(Vector3 s) { return s != Vector3.one ? F(" scale ({0:0.##}, {1:0.##})", s.x, s.y) : ""; }
	static string F(string format, params object[] args) { return string.Format(CultureInfo.InvariantCulture, format, args); }
	static string Named(Object o) { return o ? o.name : "none"; }
	static string Colour(Color c) { return F("colour ({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", c.r, c.g, c.b, c.a); }
}

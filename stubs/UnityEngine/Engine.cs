// Stand-in for the Unity engine (UnityEngine): the engine loop. It calls the scripts' messages
// (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnGUI, OnDisable, OnDestroy), runs
// coroutines and Invoke on game time, loads scenes through the host and keeps the few engine
// statics (Time, Application, PlayerPrefs, Resources, Screen, Input).
// Engine is the host's side: the start program and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// Host hooks: the builder of a named scene (null when the game has no such scene in the build yet)
		// and build a named prefab for Resources.Load (null when there is none).
		public static Func<string, Action> SceneBuilder = name => null;
		public static Func<string, GameObject> PrefabBuilder = path => null;
		public static Action<string> Log = s => Console.WriteLine(s);
		public static readonly List<string> Errors = new List<string>();
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public const float FrameTime = 0.02f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> pendingAwake = new List<Component>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>> invokes = new List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>>();
		static readonly Dictionary<string, Object> templates = new Dictionary<string, Object>();
		internal static int building, buildingTemplates;
		internal static string requestedLevel;
		// The scene a script asked for last, whether or not the host could build it.
		public static string LastRequestedLevel { get; internal set; }
		internal static string loadedLevelName = "";
		internal static int loadedLevel;
		internal static float levelLoadTime;
		// The frame in which the current scene was loaded (its scripts start in the next one).
		public static int LevelLoadFrame { get; private set; }

		// Starts anew: no objects, no saved prefs, time at zero.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) DestroyNow(go);
			objects.Clear(); pendingAwake.Clear(); pendingDestroy.Clear(); coroutines.Clear(); invokes.Clear(); templates.Clear();
			Errors.Clear();
			PlayerPrefs.DeleteAll();
			Input.Clear();
			GUI.click = null;
			Application.lastURL = null; Application.quitRequested = false;
			Time.time = 0; Time.frameCount = 0; Time.timeScale = 1; levelLoadTime = 0;
			requestedLevel = LastRequestedLevel = null; loadedLevelName = ""; loadedLevel = 0;
			building = buildingTemplates = 0;
			AudioListener.pause = false;
			Random.InitState(1);
		}

		// Builds a scene in code: objects made inside are woken together at the end, as a loaded
		// scene is, so that their Awake can find each other and the host can set their fields first.
		public static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building == 0) Flush();
		}

		// Loads the named scene now: every object not kept with DontDestroyOnLoad goes, then the
		// host builds the scene. False (and nothing changes) when the host has no such scene.
		public static bool LoadScene(string name)
		{
			requestedLevel = null;
			Action build = SceneBuilder(name);
			if (build == null) return false;
			foreach (GameObject go in objects.Where(o => !o.keptOnLoad && !o.isTemplate && o.transform.parent == null).ToList()) DestroyNow(go);
			coroutines.RemoveAll(c => !c.owner);
			invokes.RemoveAll(i => !i.Key);
			loadedLevelName = name;
			int n;
			loadedLevel = int.TryParse(name, out n) ? n : loadedLevel + 1;
			levelLoadTime = Time.time;
			LevelLoadFrame = Time.frameCount;
			Build(build);
			return true;
		}

		// One frame: fixed steps with physics, Start, Update, coroutines, LateUpdate, OnGUI,
		// then a level load that a script asked for.
		public static void Step()
		{
			Time.frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started).ToList())
			{
				if (!b.isActiveAndEnabled || !b) continue;
				b.started = true;
				object r = Call(b, "Start");
				if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r);
			}
			FlushDestroy();
			if (Time.timeScale > 0)
			{
				Send("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Send("Update");
			RunInvokes();
			RunCoroutines();
			Send("LateUpdate");
			GUI.controls.Clear();
			Send("OnGUI");
			GUI.click = null;
			Input.EndFrame();
			FlushDestroy();
			if (requestedLevel != null)
			{
				string name = requestedLevel;
				if (!LoadScene(name)) Log("Scene \"" + name + "\" is not in the build yet; staying in \"" + loadedLevelName + "\".");
			}
		}

		public static void Step(int frames) { for (int i = 0; i < frames; i++) Step(); }

		// Builds a prefab for Resources.Load: its objects stay out of the scene until instantiated.
		public static Object Template(string path)
		{
			Object t;
			if (templates.TryGetValue(path, out t)) return t;
			buildingTemplates++;
			try { t = PrefabBuilder(path); }
			finally { buildingTemplates--; }
			if (t) templates[path] = t;
			return t;
		}

		// Sends a message to every active, enabled script that has it, as the engine does.
		public static void Send(string message, params object[] args)
		{
			foreach (MonoBehaviour b in Behaviours().ToList())
				if (b && b.isActiveAndEnabled && (b.started || !frameMessages.Contains(message))) Call(b, message, args);
			FlushDestroy();
		}

		static readonly string[] frameMessages = { "FixedUpdate", "Update", "LateUpdate", "OnGUI" };

		public static IEnumerable<GameObject> LiveObjects() { return objects.Where(o => !o.destroyed && !o.isTemplate); }
		public static IEnumerable<Component> LiveComponents() { return LiveObjects().SelectMany(o => o.components).Where(c => !c.destroyed); }
		internal static IEnumerable<MonoBehaviour> Behaviours() { return LiveComponents().OfType<MonoBehaviour>(); }

		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		static MethodInfo Method(Type type, string name)
		{
			var key = new KeyValuePair<Type, string>(type, name);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
			return methods[key] = m;
		}

		// The script whose message runs now (GUI controls are listed under it).
		public static string CurrentScript { get; private set; }

		// Calls a script method by name the way the engine does: an error is logged and the game goes on.
		public static object Call(object target, string name, params object[] args)
		{
			MethodInfo m = Method(target.GetType(), name);
			if (m == null) return null;
			object[] a = m.GetParameters().Length == args.Length ? args : m.GetParameters().Select((p, i) => i < args.Length ? args[i] : null).ToArray();
			string outer = CurrentScript;
			CurrentScript = target.GetType().Name;
			if (name == "OnGUI") GUI.angle = 0;
			try { return m.Invoke(target, a); }
			catch (TargetInvocationException e) { Error(e.InnerException); return null; }
			finally { CurrentScript = outer; }
		}

		// Sends a message to the scripts of one object (triggers, SendMessage).
		public static void SendTo(GameObject go, string message, params object[] args)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				if (b && b.isActiveAndEnabled) Call(b, message, args);
		}

		internal static void Error(Exception e)
		{
			string text = e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
			Errors.Add(text);
			Log("error: " + text);
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Added(Component c)
		{
			if (c.gameObject.isTemplate || !(c is MonoBehaviour)) return;
			if (building > 0) pendingAwake.Add(c);
			else Wake((MonoBehaviour)c);
		}

		static void Flush()
		{
			foreach (Component c in pendingAwake.ToList())
			{
				pendingAwake.Remove(c);
				if (c && c.gameObject.activeInHierarchy) Wake((MonoBehaviour)c);
			}
			FlushDestroy();
		}

		static void Wake(MonoBehaviour b)
		{
			if (b.awoken || !b.gameObject.activeInHierarchy) return;
			b.awoken = true;
			Call(b, "Awake");
			if (b && b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void ActivationChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now || go.isTemplate) return;
			foreach (Transform t in go.transform.Walk(true).ToList())
				foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().ToList())
				{
					if (now && building > 0 && !b.awoken) continue;
					if (now && !b.awoken) { if (t.gameObject.activeInHierarchy) Wake(b); }
					else if (b.enabled && t.gameObject.activeInHierarchy == now) Call(b, now ? "OnEnable" : "OnDisable");
				}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour m = b as MonoBehaviour;
			if (m == null || b.gameObject.isTemplate) return;
			if (!m.awoken) Wake(m);
			else Call(m, b.enabled ? "OnEnable" : "OnDisable");
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj) pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void FlushDestroy()
		{
			foreach (var d in pendingDestroy.Where(d => d.Value <= Time.time).ToList())
			{
				pendingDestroy.Remove(d);
				DestroyNow(d.Key);
			}
		}

		public static void DestroyNow(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				if (c is Behaviour && ((Behaviour)c).enabled && c.gameObject.activeInHierarchy && ((c as MonoBehaviour)?.awoken ?? false)) Call(c, "OnDisable");
				if ((c as MonoBehaviour)?.awoken ?? false) Call(c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
			foreach (Component c in go.components.ToList())
			{
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken)
				{
					if (((MonoBehaviour)c).enabled && go.activeInHierarchy) Call(c, "OnDisable");
					Call(c, "OnDestroy");
				}
				c.destroyed = true;
			}
			if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
			go.destroyed = true;
			objects.Remove(go);
		}

		// Instantiate: a copy of the object tree; the copied components' fields that point into the
		// original tree point into the copy.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = null;
			int savedTemplates = buildingTemplates;
			buildingTemplates = 0;
			building++;
			try
			{
				copy = CloneTree(source, null, map);
				foreach (var pair in map.ToList())
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			}
			finally { building--; buildingTemplates = savedTemplates; }
			if (building == 0) Flush();
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.objectName + (parent == null ? "(Clone)" : ""));
			map[source] = go;
			go.tag = source.tag; go.layer = source.layer; go.activeSelfValue = source.activeSelfValue;
			Transform t = go.transform, s = source.transform;
			map[s] = t;
			t.parentValue = parent;
			if (parent != null) parent.children.Add(t);
			t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
				map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in s.children) CloneTree(child.gameObject, t, map);
			return go;
		}

		// As Unity does, only serialized fields are copied: public or [SerializeField], not [NonSerialized].
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly)
						f.SetValue(to, CopyValue(f.GetValue(from), map));
			if (from is Behaviour) ((Behaviour)to).enabledValue = ((Behaviour)from).enabledValue;
			if (from is Collider) ((Collider)to).enabledValue = ((Collider)from).enabledValue;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array a = v as Array;
			if (a != null)
			{
				Array b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++) b.SetValue(CopyValue(b.GetValue(i), map), i);
				return b;
			}
			IList l = v as IList;
			if (l != null && v.GetType().IsGenericType)
			{
				IList c = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) c.Add(CopyValue(e, map));
				return c;
			}
			return v;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, owner = owner };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Error(e); more = false; }
			if (!more) { c.done = true; coroutines.Remove(c); return; }
			object y = c.routine.Current;
			c.waitingFor = null;
			c.resumeAt = Time.time;
			if (y is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
			else if (y is IEnumerator) c.waitingFor = StartCoroutine(c.owner, (IEnumerator)y);
			else if (y is Coroutine) c.waitingFor = (Coroutine)y;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done) continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
				if (c.waitingFor != null ? c.waitingFor.done : Time.time >= c.resumeAt - 1e-5f) Advance(c);
			}
			FlushDestroy();
		}

		internal static void Invoke(MonoBehaviour b, string method, float delay)
		{
			invokes.Add(new KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>(b, new KeyValuePair<string, float>(method, Time.time + delay)));
		}

		static void RunInvokes()
		{
			foreach (var i in invokes.Where(i => i.Value.Value <= Time.time + 1e-5f).ToList())
			{
				invokes.Remove(i);
				if (i.Key) Call(i.Key, i.Value.Key);
			}
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static int frameCount { get; internal set; }
		public static float timeSinceLevelLoad { get { return time - Engine.levelLoadTime; } }
	}

	public enum RuntimePlatform { WindowsEditor = 7, WindowsPlayer = 2, Android = 11, IPhonePlayer = 8 }

	public static class Application
	{
		internal static string lastURL;
		internal static bool quitRequested;
		public static RuntimePlatform platform { get { return Engine.platform; } }
		public static int targetFrameRate = -1;
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static bool isLoadingLevel { get { return Engine.requestedLevel != null; } }
		// The scene is loaded when the frame ends, as Unity does.
		public static void LoadLevel(string name) { Engine.requestedLevel = Engine.LastRequestedLevel = name; }
		// By index: the scene now loaded reloads by its name (the host builds scenes by name).
		public static void LoadLevel(int index) { LoadLevel(index == Engine.loadedLevel ? Engine.loadedLevelName : index.ToString()); }
		public static void OpenURL(string url) { lastURL = url; Engine.Log("open URL: " + url); }
		public static string LastOpenedURL { get { return lastURL; } }
		public static bool QuitRequested { get { return quitRequested; } }
		public static void Quit() { quitRequested = true; }
	}

	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
		public static int sleepTimeout;
	}

	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

	// Key/value store; Save keeps nothing on disk here.
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object>(StringComparer.Ordinal);
		public static int GetInt(string key, int dft = 0) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : dft; }
		public static float GetFloat(string key, float dft = 0f) { object v; return prefs.TryGetValue(key, out v) && v is float ? (float)v : dft; }
		public static string GetString(string key, string dft = "") { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : dft; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }
		public static void Save() { }
		public static IEnumerable<KeyValuePair<string, object>> All { get { return prefs; } }
	}

	// A prefab the host registers is built by the host; any other asset is a blank placeholder
	// of the asked type, named after its path.
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			Object prefab = Engine.Template(path);
			if (prefab)
			{
				if (type.IsInstanceOfType(prefab)) return prefab;
				if (typeof(Component).IsAssignableFrom(type)) return ((GameObject)prefab).GetComponent(type);
				return null;
			}
			if (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject)) return null;
			string key = type.Name + ":" + path;
			Object asset;
			if (!assets.TryGetValue(key, out asset))
			{
				asset = (Object)Activator.CreateInstance(type == typeof(Object) ? typeof(Texture2D) : type);
				asset.name = path;
				assets[key] = asset;
			}
			return asset;
		}
		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Sprite)); }
		// How many assets the host says a folder holds for LoadAll (one unless it says otherwise).
		public static Func<string, int> FolderSize = path => 1;
		public static Object[] LoadAll(string path, Type type) { return Enumerable.Range(0, FolderSize(path)).Select(i => Load(path + "/" + i, type)).ToArray(); }
	}

	public enum KeyCode { None = 0, Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// Input is what the host set for this frame: held keys, touches, the mouse.
	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static readonly List<Touch> frameTouches = new List<Touch>();
		static bool mouseDown, mouseHeld;
		public static Vector3 mousePosition;

		public static void SetKey(string key, bool pressed)
		{
			if (pressed && held.Add(key)) down.Add(key);
			if (!pressed && held.Remove(key)) up.Add(key);
		}
		public static void AddTouch(Vector2 position, TouchPhase phase) { frameTouches.Add(new Touch { position = position, phase = phase }); }
		public static void SetMouse(Vector3 position, bool pressed)
		{
			mousePosition = position;
			mouseDown = pressed && !mouseHeld;
			mouseHeld = pressed;
		}
		internal static void EndFrame() { down.Clear(); up.Clear(); frameTouches.Clear(); mouseDown = false; }
		internal static void Clear() { held.Clear(); EndFrame(); mouseHeld = false; mousePosition = Vector3.zero; }

		static string Name(KeyCode k) { return k.ToString().ToLowerInvariant(); }
		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetKey(KeyCode key) { return GetKey(Name(key)); }
		public static bool GetKeyDown(string name) { return down.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static Touch[] touches { get { return frameTouches.ToArray(); } }
		public static int touchCount { get { return frameTouches.Count; } }
	}
}

// Stand-in for the Unity player (not rebuilt): the host side that a game's start needs. It loads
// scenes from a build list, runs frames (Start, FixedUpdate and physics, Update, coroutines,
// LateUpdate, OnGUI, destroys, level loads), feeds input, and exposes the screen and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public struct Drawn
		{
			public string kind, text, style;
			public Rect rect;
			public override string ToString() => $"{kind} {rect} {(kind == "texture" ? text : "\"" + text + "\"")}{(style == "" ? "" : " style=" + style)}";
		}

		/// <summary>
		/// Every frame lasts exactly 1/60 s here, unlike Unity, where deltaTime follows the real
		/// time each frame took.
		/// </summary>
		public const float FrameTime = 1f / 60;
		static (string name, Action build)[] buildList = new (string, Action)[0];
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Drawn> drawn = new List<Drawn>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static int frame, pendingLevel = -1, version;
		internal static bool loading, quit;
		internal static Vector2? click, held;

		/// <summary>Every line written: log lines, errors, level loads, URLs opened, the quit.</summary>
		public static readonly List<string> Log = new List<string>();
		public static event Action<string> Output;
		public static IReadOnlyList<Drawn> Screen => drawn.ToArray();
		public static IEnumerable<KeyValuePair<string, object>> Prefs => PlayerPrefs.values.ToArray();
		public static IEnumerable<GameObject> Objects => objects.Where(o => o.Alive && !o.isPrefab).ToArray();
		public static bool QuitRequested => quit;
		public static int LevelIndex { get; private set; } = -1;
		public static string LevelName => LevelIndex < 0 ? "" : buildList[LevelIndex].name;
		public static bool NoFill { get => Heyzap.HeyzapAds.noFill; set => Heyzap.HeyzapAds.noFill = value; }

		internal static void Write(string line) { Log.Add(line); Output?.Invoke(line); }
		internal static void Report(Exception e) => Write($"[exception] {e.GetType().Name}: {e.Message} in {e.TargetSite?.DeclaringType?.Name}.{e.TargetSite?.Name}");

		/// <summary>Clears everything a run holds: scene, prefs, time, input, log and the ad stand-in.</summary>
		public static void Reset(int seed = 1)
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			objects.Clear(); pendingDestroy.Clear(); coroutines.Clear(); drawn.Clear(); Log.Clear();
			PlayerPrefs.DeleteAll(); Physics.Reset(); ClearInput();
			Input.keysHeld.Clear(); Input.acceleration = Vector3.zero;
			Time.timeScale = 1; Time.time = 0; frame = 0; pendingLevel = -1; LevelIndex = -1; quit = false;
			Random.rng = new System.Random(seed);
			Heyzap.HeyzapAds.noFill = false; Heyzap.HZVideoAd.available = Heyzap.HZIncentivizedAd.available = false;
		}

		public static void SetBuildList(params (string name, Action build)[] scenes) => buildList = scenes;
		internal static int SceneIndex(string name) => Array.FindIndex(buildList, s => s.name == name);

		/// <summary>Replaces the scene now: builds every object and sets its fields, then wakes the active ones.</summary>
		public static void LoadLevel(int index)
		{
			foreach (GameObject o in objects) o.destroyed = true;
			objects.Clear(); pendingDestroy.Clear(); coroutines.Clear(); Physics.Reset();
			version++;
			LevelIndex = index;
			loading = true;
			try { buildList[index].build(); }
			finally { loading = false; }
			Write($"[level] {index} {buildList[index].name}");
			foreach (GameObject o in objects.ToArray())
				if (!o.isPrefab && o.activeInHierarchy) WakeObject(o);
		}

		/// <summary>Takes an object and its children out of the scene, to be copied by Instantiate.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.isPrefab = true;
			version++;
			foreach (Transform child in go.transform.children) Prefab(child.gameObject);
			return go;
		}

		/// <summary>Any scene object of that name, active or not.</summary>
		public static GameObject FindAny(string name) => objects.Find(o => o.Alive && !o.isPrefab && o.name == name);

		// ---- input for the next frame ----
		public static void Click(float x, float y) { click = held = new Vector2(x, y); Input.mouseDown = true; }
		public static void PressKey(KeyCode key) => Input.keysDown.Add(key);
		public static void Hold(string key, bool down) { if (down) Input.keysHeld.Add(key); else Input.keysHeld.Remove(key); }
		public static void Tilt(float x) => Input.acceleration = new Vector3(x, 0, 0);

		/// <summary>A finger at a screen point (y from the top); it begins a mouse press there, and a button answers when it ends there.</summary>
		public static void Finger(float x, float y, TouchPhase phase)
		{
			if (phase == TouchPhase.Ended) click = new Vector2(x, y);
			else if (phase != TouchPhase.Canceled) held = new Vector2(x, y);
			if (phase == TouchPhase.Began) Input.mouseDown = true;
			Input.currentTouches = new[] { new Touch { position = new Vector2(x, UnityEngine.Screen.height - y), fingerId = 0, phase = phase } };
		}

		static void ClearInput()
		{
			Input.keysDown.Clear(); Input.mouseDown = false; Input.currentTouches = new Touch[0];
			click = held = null;
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !quit; i--) Step();
		}

		/// <summary>One frame of 1/60 s.</summary>
		public static void Step()
		{
			frame++;
			Time.unscaledDeltaTime = FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			for (int pass = 0; pass < 8; pass++)
			{
				var waiting = Live().Where(b => b.awoken && !b.started).ToList();
				if (waiting.Count == 0) break;
				foreach (MonoBehaviour b in waiting)
					if (!b.started && b.Alive && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start", null); }
			}
			if (Time.timeScale > 0)
			{
				// FixedUpdate and the physics step run exactly once per frame with the frame's
				// deltaTime, unlike Unity, which runs them on their own fixed timestep, zero or
				// several times in one frame.
				Each("FixedUpdate");
				Physics.Step(Time.deltaTime);
			}
			Each("Update");
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!co.owner.Alive || !co.owner.gameObject.activeInHierarchy) co.done = true;
				else if (co.Ready) co.Step();
			}
			coroutines.RemoveAll(c => c.done);
			Each("LateUpdate");
			drawn.Clear();
			// OnGUI is called once per frame for each started behaviour, unlike Unity, which calls
			// it once for every GUI event, so layout and repaint are not separate passes here.
			foreach (MonoBehaviour b in Live().Where(b => b.started).ToList())
			{
				GUI.matrix = Matrix4x4.identity;
				if (b.Alive) Call(b, "OnGUI", null);
			}
			foreach (Object o in pendingDestroy.Where(o => o.destroyAt <= Time.time + 1e-5f).ToList())
			{
				pendingDestroy.Remove(o);
				Remove(o);
			}
			objects.RemoveAll(o => o.destroyed);
			ClearInput();
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				LoadLevel(level);
			}
		}

		/// <summary>
		/// Removal sends no OnDestroy, unlike Unity, which calls it on each behaviour it destroys.
		/// </summary>
		static void Remove(Object o)
		{
			o.destroyed = true;
			version++;
			if (o is Component c) { c.gameObject.components.Remove(c); return; }
			var go = (GameObject)o;
			go.transform.parent?.children.Remove(go.transform);
			foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
		}

		static List<MonoBehaviour> live;
		static int liveVersion = -1;

		/// <summary>The behaviours of active scene objects, found again only after the scene has changed.</summary>
		static List<MonoBehaviour> Live()
		{
			if (liveVersion != version)
			{
				live = objects.Where(o => o.Alive && !o.isPrefab && o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
				liveVersion = version;
			}
			return live.Where(b => b.Alive && b.enabled).ToList();
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Live())
				if (b.started && b.Alive && b.enabled && b.gameObject.activeInHierarchy) Call(b, message, null);
		}

		static void WakeObject(GameObject go)
		{
			// Only Awake is sent here; Unity also sends OnEnable right after Awake to each enabled
			// behaviour on an active object.
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				if (!b.awoken && go.activeInHierarchy) { b.awoken = true; Call(b, "Awake", null); }
		}

		internal static void AwakeTree(GameObject go)
		{
			if (loading || go.isPrefab || !go.activeInHierarchy) return;
			WakeObject(go);
			foreach (Transform child in go.transform.children.ToList()) AwakeTree(child.gameObject);
		}

		/// <summary>Calls a method of that name (any access, 0 or 1 parameter); one that returns IEnumerator starts as a coroutine.</summary>
		internal static bool Call(Component c, string name, object arg)
		{
			if (!(c is MonoBehaviour b) || !c.Alive) return false;
			Type type = c.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[(type, name)] = m;
			}
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				args = new[] { arg == null ? (pt.IsValueType ? Activator.CreateInstance(pt) : null)
					: pt.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, pt, CultureInfo.InvariantCulture) };
			}
			try
			{
				if (m.Invoke(c, args) is IEnumerator routine) b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			return true;
		}

		/// <summary>Instantiate's copy: the whole tree with its components, references into the tree remapped.</summary>
		internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			var pairs = new List<(Component from, Component to)>();
			GameObject Copy(GameObject src, Transform parent)
			{
				var go = new GameObject(src.name) { tag = src.tag, activeSelf = src.activeSelf };
				map[src] = go; map[src.transform] = go.transform;
				if (parent != null) { go.transform.parent = parent; }
				src.transform.CopyTo(go.transform, map);
				foreach (Component from in src.components.Where(x => !(x is Transform)))
				{
					var to = (Component)Activator.CreateInstance(from.GetType(), true);
					to.gameObject = go;
					go.components.Add(to);
					map[from] = to;
					pairs.Add((from, to));
				}
				foreach (Transform child in src.transform.children.ToList()) Copy(child.gameObject, go.transform);
				return go;
			}
			GameObject root = Copy(source, null);
			root.name = source.name + "(Clone)";
			foreach (var (from, to) in pairs)
			{
				from.CopyTo(to, map);
				if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
			}
			root.transform.position = position;
			root.transform.rotation = rotation;
			AwakeTree(root);
			return root;
		}
	}
}

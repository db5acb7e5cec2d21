// Stand-in for the Unity player's run-time: the life cycle (Awake, OnEnable, Start, Update,
// OnDisable), SendMessage, coroutines, Instantiate's clone, Destroy, trigger physics, the frame
// loop and level loading. Host at the end holds the stand-in-only members the example and the
// tests drive it with; they are not Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<GameObject> assets = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		internal static bool building;
		internal static int frame;
		internal static int pendingLevel = -1;
		internal static AsyncOperation pendingOp;

		#region messages
		static Dictionary<Tuple<Type, string>, List<MethodInfo>> methods = new Dictionary<Tuple<Type, string>, List<MethodInfo>>();

		static List<MethodInfo> Methods (Type t, string name)
		{
			Tuple<Type, string> key = Tuple.Create(t, name);
			List<MethodInfo> res;
			if (methods.TryGetValue(key, out res)) return res;
			res = new List<MethodInfo>();
			for (Type k = t; k != typeof(MonoBehaviour) && k != null; k = k.BaseType)
				foreach (MethodInfo m in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length < 2) res.Add(m);
			return methods[key] = res;
		}

		/// <summary>
		/// Calls the one-parameter form when an argument is given and fits, else the parameterless
		/// one; answers whether there was a receiver.
		/// </summary>
		internal static bool Invoke (Component c, string name, object arg, bool hasArg)
		{
			MethodInfo none = null, one = null;
			foreach (MethodInfo m in Methods(c.GetType(), name)) {
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { if (none == null) none = m; }
				else if (hasArg && one == null && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg)))
					one = m;
			}
			MethodInfo call = one ?? none;
			if (call == null) return false;
			try {
				call.Invoke(c, call == one ? new object[] { arg } : null);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
			return true;
		}
		internal static void Call (Component c, string name) { Invoke(c, name, null, false); }

		internal static void Send (GameObject g, string name, object arg, bool hasArg, SendMessageOptions o)
		{
			if (!g || !g.activeInHierarchy) return;
			bool any = false;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) any |= Invoke(c, name, arg, hasArg);
			if (!any && o == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}
		#endregion

		#region life cycle
		internal static void Wake (Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || building || c.go.prefab || c.destroyed || !c.go.activeInHierarchy) return;
			if (!b.awoken) {
				b.awoken = true;
				if (b is MonoBehaviour) Call(b, "Awake");
			}
			if (b.enabled && c.go.activeInHierarchy) Notify(b, true);
		}

		internal static void Notify (Behaviour b, bool on)
		{
			if (b.onEnabled == on) return;
			b.onEnabled = on;
			if (b is MonoBehaviour) Call(b, on ? "OnEnable" : "OnDisable");
		}

		static void Tree (GameObject g, List<GameObject> res, bool all)
		{
			res.Add(g);
			foreach (Transform t in g.transform.children.ToArray())
				if (all || t.gameObject.self) Tree(t.gameObject, res, all);
		}

		/// <summary>
		/// g and the part of its tree that went active (on) or inactive with it.
		/// </summary>
		internal static void ActiveChanged (GameObject g, bool on)
		{
			if (building || g.prefab) return;
			List<GameObject> tree = new List<GameObject>();
			Tree(g, tree, false);
			foreach (GameObject o in tree)
				foreach (Component c in o.components.ToArray()) {
					if (on) { Wake(c); continue; }
					Behaviour b = c as Behaviour;
					if (b != null) Notify(b, false);
					StopCoroutines(c);
				}
		}
		#endregion

		#region coroutines
		internal static Coroutine StartCoroutine (MonoBehaviour mb, IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, owner = mb };
			if (!mb.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				c.done = true;
				return c;
			}
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance (Coroutine c)
		{
			try {
				if (!c.routine.MoveNext()) { c.done = true; return; }
			} catch (Exception e) {
				Debug.LogException(e);
				c.done = true;
				return;
			}
			c.wait = c.routine.Current;
			c.frame = frame;
			WaitForSeconds w = c.wait as WaitForSeconds;
			if (w != null) c.until = Time.time + w.seconds;
		}

		internal static void StopCoroutines (Component owner)
		{
			foreach (Coroutine c in coroutines) if (c.owner == (object)owner) c.done = true;
		}

		static void StepCoroutines ()
		{
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				Coroutine inner = c.wait as Coroutine;
				// Any other yielded value, such as an AsyncOperation, resumes the coroutine on the
				// next frame here, unlike Unity, where yielding an AsyncOperation waits until it
				// is done.
				bool ready = c.wait is WaitForSeconds ? Time.time >= c.until : inner != null ? inner.done : frame > c.frame;
				if (ready) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}
		#endregion

		#region instantiate and destroy
		internal static Object Clone (Object original, bool place, Vector3 pos, Quaternion rot)
		{
			Component oc = original as Component;
			GameObject src = oc != null ? oc.gameObject : (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(src, null, map);
			foreach (KeyValuePair<object, object> p in map)
				if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
			root.name = src.name + " (Clone)";
			root.transform.position = place ? pos : src.transform.position;
			root.transform.rotation = place ? rot : src.transform.rotation;
			if (root.activeInHierarchy) ActiveChanged(root, true);
			return oc != null ? (Object)map[oc] : root;
		}

		static GameObject CloneTree (GameObject g, GameObject parent, Dictionary<object, object> map)
		{
			GameObject n = new GameObject(g.name);
			n.tag = g.tag;
			n.layer = g.layer;
			n.self = g.self;
			map[g] = n;
			map[g.transform] = n.transform;
			n.transform.localPosition = g.transform.localPosition;
			n.transform.localRotation = g.transform.localRotation;
			n.transform.localScale = g.transform.localScale;
			if (parent != null) n.transform.SetParentLocal(parent.transform);
			foreach (Component c in g.components) {
				if (c is Transform) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.go = n;
				n.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform t in g.transform.children) CloneTree(t.gameObject, n, map);
			return n;
		}

		static bool Serialized (Type t, bool element)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t == typeof(AnimationCurve))
				return true;
			if (t.IsArray) return !element && t.GetArrayRank() == 1 && Serialized(t.GetElementType(), true);
			if (t.IsGenericType) return !element && t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0], true);
			if (t.IsValueType && t.Namespace == "UnityEngine") return true;
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t);
		}

		/// <summary>
		/// Copies what Unity serialises: public and [SerializeField] fields of the class and its
		/// bases, of types Unity can serialise.
		/// </summary>
		static void CopyFields (object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
					&& Serialized(f.FieldType, false))
						f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map));
		}

		/// <summary>
		/// As Unity, a null string, array, list or [Serializable] class comes out empty.
		/// </summary>
		static object CopyValue (object v, Type declared, Dictionary<object, object> map)
		{
			if (v == null) {
				if (declared == typeof(string)) return "";
				if (declared.IsArray) return Array.CreateInstance(declared.GetElementType(), 0);
				if (typeof(Object).IsAssignableFrom(declared) || declared == typeof(AnimationCurve)) return null;
				v = New(declared);
				if (v is IList) return v;
			}
			object m;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			if (v is AnimationCurve) return new AnimationCurve(((AnimationCurve)v).keys);
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			Array a = v as Array;
			if (a != null) {
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), t.GetElementType(), map), i);
				return r;
			}
			IList l = v as IList;
			if (l != null) {
				IList r = (IList)Activator.CreateInstance(t);
				foreach (object e in l) r.Add(CopyValue(e, t.GetGenericArguments()[0], map));
				return r;
			}
			object n = New(t);
			CopyFields(v, n, map);
			return n;
		}
		static object New (Type t)
		{
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		}

		/// <summary>
		/// No OnDestroy is ever sent here, unlike Unity, which calls OnDestroy on destroyed
		/// behaviours that had their Awake.
		/// </summary>
		internal static void DestroyNow (Object o)
		{
			if (!o) return;
			GameObject g = o as GameObject;
			Component c = o as Component;
			if (g != null) {
				if (g.activeInHierarchy) ActiveChanged(g, false);
				g.transform.Detach();
				List<GameObject> tree = new List<GameObject>();
				Tree(g, tree, true);
				foreach (GameObject d in tree) Forget(d);
			} else if (c != null) {
				if (c is Behaviour && c.go.activeInHierarchy) Notify((Behaviour)c, false);
				StopCoroutines(c);
				c.go.components.Remove(c);
				c.destroyed = true;
			} else
				o.destroyed = true;
		}

		/// <summary>
		/// Out of the lists first: a destroyed object equals every other destroyed one.
		/// </summary>
		static void Forget (GameObject g)
		{
			scene.Remove(g);
			assets.Remove(g);
			g.destroyed = true;
			foreach (Component c in g.components) {
				c.destroyed = true;
				StopCoroutines(c);
			}
		}
		#endregion

		#region frame and levels
		/// <summary>
		/// Enabled behaviours of active objects that have had Awake.
		/// </summary>
		static List<MonoBehaviour> Live ()
		{
			List<MonoBehaviour> res = new List<MonoBehaviour>();
			foreach (GameObject g in scene)
				if (g.activeInHierarchy)
					foreach (Component c in g.components) {
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.enabled && mb.awoken) res.Add(mb);
					}
			return res;
		}
		static bool Alive (MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		/// <summary>
		/// A frame runs only Start, one physics step, Update and coroutines, and FixedUpdate and
		/// LateUpdate are never called, unlike Unity, which runs physics and FixedUpdate on a fixed
		/// time step, zero or more times a frame, and calls LateUpdate after Update.
		/// </summary>
		internal static void Frame ()
		{
			frame++;
			Time.Advance();
			foreach (MonoBehaviour mb in Live())
				if (!mb.started && Alive(mb)) {
					mb.started = true;
					Call(mb, "Start");
				}
			if (Time.timeScale != 0) Physics.Step();
			foreach (MonoBehaviour mb in Live())
				if (mb.started && Alive(mb)) Call(mb, "Update");
			StepCoroutines();
			List<Object> dead = new List<Object>(toDestroy);
			toDestroy.Clear();
			foreach (Object o in dead) DestroyNow(o);
			if (pendingLevel >= 0) Load(pendingLevel);
			Input.Clear();
		}

		/// <summary>
		/// Every object of the old level goes; the new level is built with no callbacks, then each
		/// component of each active object gets Awake and OnEnable in creation order.
		/// </summary>
		internal static void Load (int level)
		{
			// The old objects vanish without OnDisable or OnDestroy, unlike a level load in Unity,
			// which sends both.
			foreach (GameObject g in scene.ToArray()) Forget(g);
			foreach (GameObject g in assets.ToArray()) Forget(g);
			coroutines.Clear();
			toDestroy.Clear();
			Physics.Clear();
			pendingLevel = -1;
			Application.loadedLevel = level;
			if (pendingOp != null) {
				pendingOp.isDone = true;
				pendingOp.progress = 1;
				pendingOp = null;
			}
			building = true;
			try {
				levels[level].Value();
			} finally {
				building = false;
			}
			foreach (GameObject g in scene.ToArray())
				foreach (Component c in g.components.ToArray()) Wake(c);
		}

		internal static Bounds WorldBox (Transform t, Bounds local)
		{
			Matrix4x4 m = t.localToWorldMatrix;
			Vector3 c = local.center, e = local.extents;
			Bounds b = new Bounds(m.MultiplyPoint3x4(c), Vector3.zero);
			for (int i = 0; i < 8; i++)
				b.Encapsulate(m.MultiplyPoint3x4(c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
			return b;
		}
		#endregion
	}

	public static class Time
	{
		static double t, real;

		public static float time { get { return (float)t; } }
		public static float deltaTime { get; private set; }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float timeScale = 1;
		public static float realtimeSinceStartup { get { return (float)real; } }

		internal static void Advance ()
		{
			// Every frame is exactly 0.02 s of game time times timeScale here, unlike Unity, where
			// deltaTime follows the real time the frame took.
			deltaTime = 0.02f * timeScale;
			t += deltaTime;
			real += 0.02;
		}
		internal static void Reset () { t = real = 0; deltaTime = 0; timeScale = 1; }
	}

	public enum KeyCode { None, Escape, F5 }

	public static class Input
	{
		internal static HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>
		/// The value comes back just as the host set it and stays until it is changed, with no
		/// easing, unlike Unity, where a keyboard axis moves toward its target by its sensitivity
		/// and gravity.
		/// </summary>
		public static float GetAxis (string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		public static bool GetButtonDown (string name) { return down.Contains(name); }
		public static bool GetButtonUp (string name) { return up.Contains(name); }
		public static bool GetKeyDown (KeyCode key) { return down.Contains(key.ToString()); }

		internal static void Clear () { down.Clear(); up.Clear(); }
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static bool fullScreen;
		/// <summary>
		/// This resolution is fixed at 1920 by 1080 here, unlike Unity, which reports the monitor's
		/// current mode.
		/// </summary>
		public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }

		/// <summary>
		/// The new size is seen at once here, unlike Unity, which applies it when the current frame
		/// ends.
		/// </summary>
		public static void SetResolution (int w, int h, bool full)
		{
			width = w;
			height = h;
			fullScreen = full;
		}
	}

	/// <summary>
	/// Held in memory; Save writes them to a file in the user's home folder that the next run
	/// reads back.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".spaceshooter-prefs");

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (System.IO.File.Exists(path))
					foreach (string line in System.IO.File.ReadAllLines(path)) {
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						if (p[1] == "i") prefs[p[0]] = int.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture);
						else prefs[p[0]] = float.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture);
					}
				return prefs;
			}
		}

		public static int GetInt (string key, int def = 0) { object v; return Prefs.TryGetValue(key, out v) && v is int ? (int)v : def; }
		public static float GetFloat (string key, float def = 0) { object v; return Prefs.TryGetValue(key, out v) && v is float ? (float)v : def; }
		public static void SetInt (string key, int v) { Prefs[key] = v; }
		public static void SetFloat (string key, float v) { Prefs[key] = v; }
		public static void DeleteAll () { Prefs.Clear(); }
		public static void Save ()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> p in Prefs)
				lines.Add(p.Key + "\t" + (p.Value is int ? "i" : "f") + "\t" + Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture));
			System.IO.File.WriteAllLines(path, lines);
		}
	}

	/// <summary>
	/// One generator with a fixed seed, so a run with the same input repeats itself.
	/// </summary>
	public static class Random
	{
		static int s = 1;
		static System.Random r = new System.Random(1);

		public static int seed { get { return s; } set { s = value; r = new System.Random(value); } }
		public static float value { get { return (float)r.NextDouble(); } }
		/// <summary>
		/// max itself is never returned here, since NextDouble stays below 1, unlike Unity's float
		/// Range, which includes max.
		/// </summary>
		public static float Range (float min, float max) { return min + (max - min) * value; }
		public static int Range (int min, int max) { return max <= min ? min : r.Next(min, max); }
		public static Vector3 onUnitSphere
		{
			get
			{
				Vector3 v;
				do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				while (v.sqrMagnitude > 1 || v.sqrMagnitude < 1e-4f);
				return v.normalized;
			}
		}
	}

	public static class Debug
	{
		public static void Log (object m) { Console.Error.WriteLine(m); }
		public static void LogWarning (object m) { Console.Error.WriteLine("Warning: " + m); }
		public static void LogError (object m) { Console.Error.WriteLine("Error: " + m); }
		public static void LogException (Exception e)
		{
			Host.exceptions++;
			Console.Error.WriteLine("Exception: " + e);
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get { return Engine.levels[loadedLevel].Key; } }
		public static bool isEditor { get { return false; } }

		/// <summary>
		/// Happens at the end of the frame.
		/// </summary>
		public static void LoadLevel (int index) { Engine.pendingLevel = index; }
		/// <summary>
		/// An unknown name gives index -1, so nothing loads, any level already pending is
		/// cancelled, and nothing is logged, unlike Unity, which logs an error for a level it
		/// cannot load.
		/// </summary>
		public static void LoadLevel (string name) { LoadLevel(Engine.levels.FindIndex(l => l.Key == name)); }
		public static AsyncOperation LoadLevelAsync (string name)
		{
			LoadLevel(name);
			// The operation stays at progress 0 until the level loads at the end of the frame and
			// then jumps to 1, unlike Unity, which loads in the background and reports progress
			// along the way.
			return Engine.pendingOp = new AsyncOperation();
		}
		public static void Quit () { Host.quit = true; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		static bool[,] ignore = new bool[32, 32];
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		public static void IgnoreLayerCollision (int a, int b, bool ignoreIt = true) { ignore[a, b] = ignore[b, a] = ignoreIt; }

		static List<Collider> Colliders ()
		{
			List<Collider> res = new List<Collider>();
			foreach (GameObject g in Engine.scene)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is Collider && ((Collider)c).enabled) res.Add((Collider)c);
			return res;
		}
		static bool Live (Collider c) { return c && c.enabled && c.gameObject.activeInHierarchy; }

		/// <summary>
		/// Overlapping world boxes with a trigger among them get OnTriggerEnter the first frame and
		/// OnTriggerStay after, on both GameObjects.
		/// </summary>
		internal static void Step ()
		{
			// Any two overlapping colliders with a trigger among them meet here, with or without a
			// Rigidbody, and OnTriggerExit and the OnCollision messages are never sent, unlike
			// Unity, where a trigger event needs a Rigidbody on one side and leaving a trigger
			// sends OnTriggerExit.
			List<Collider> cs = Colliders();
			Bounds[] b = cs.ConvertAll(c => c.bounds).ToArray();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++) {
					Collider a = cs[i], c = cs[j];
					if (a.gameObject == c.gameObject || !(a.isTrigger || c.isTrigger) || ignore[a.gameObject.layer, c.gameObject.layer]
					|| !b[i].Intersects(b[j]))
						continue;
					Tuple<Collider, Collider> key = Tuple.Create(a, c);
					now.Add(key);
					string m = touching.Contains(key) ? "OnTriggerStay" : "OnTriggerEnter";
					if (Live(a) && Live(c)) a.gameObject.SendMessage(m, c, SendMessageOptions.DontRequireReceiver);
					if (Live(a) && Live(c)) c.gameObject.SendMessage(m, a, SendMessageOptions.DontRequireReceiver);
				}
			touching = now;
		}
		internal static void Clear () { touching.Clear(); }

		/// <summary>
		/// The nearest collider box the ray enters; boxes that hold the origin are skipped.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Ray ray = new Ray(origin, direction);
			float best = float.PositiveInfinity;
			foreach (Collider c in Colliders()) {
				Bounds b = c.bounds;
				float d;
				if (b.Contains(origin) || !b.IntersectRay(ray, out d) || d >= best) continue;
				best = d;
				Vector3 p = ray.GetPoint(d), q = p - b.center, n = Vector3.zero;
				int axis = 0;
				for (int i = 1; i < 3; i++)
					if (Mathf.Abs(q[i] / b.extents[i]) > Mathf.Abs(q[axis] / b.extents[axis])) axis = i;
				n[axis] = Mathf.Sign(q[axis]);
				hit = new RaycastHit { point = p, normal = n, distance = d, collider = c };
			}
			return best < float.PositiveInfinity;
		}
	}

	/// <summary>
	/// Stand-in only, not Unity API: what the host (example/) and the tests drive the engine with.
	/// </summary>
	public static class Host
	{
		public static bool quit;
		public static int exceptions;

		public static void AddLevel (string name, Action build) { Engine.levels.Add(new KeyValuePair<string, Action>(name, build)); }

		/// <summary>
		/// Starts afresh at the named level: no objects, time 0, the seed, input, screen and the
		/// ad and sign-in stand-ins reset.
		/// </summary>
		public static void Start (string level)
		{
			Time.Reset();
			Random.seed = 1;
			Input.Clear();
			Input.axes.Clear();
			Screen.SetResolution(1280, 720, false);
			quit = false;
			exceptions = 0;
			Engine.frame = 0;
			Engine.pendingOp = null;
			AppLovin.Reset();
			GoogleMobileAds.Api.InterstitialAd.shown = 0;
			GooglePlayGames.PlayGamesPlatform.Reset();
			Engine.Load(Engine.levels.FindIndex(l => l.Key == level));
		}

		public static void Frames (int n)
		{
			for (int i = 0; i < n && !quit; i++) Engine.Frame();
		}

		/// <summary>
		/// Makes g (and its tree) an asset: out of the scene, never found, updated or called back.
		/// </summary>
		public static GameObject Prefab (GameObject g)
		{
			foreach (Transform t in g.GetComponentsInChildren<Transform>(true)) {
				t.gameObject.prefab = true;
				Engine.scene.Remove(t.gameObject);
				Engine.assets.Add(t.gameObject);
			}
			return g;
		}

		public static void Key (KeyCode k) { Input.down.Add(k.ToString()); }
		public static void Button (string b, bool down) { (down ? Input.down : Input.up).Add(b); }
		public static void Axis (string a, float v) { Input.axes[a] = v; }
	}
}

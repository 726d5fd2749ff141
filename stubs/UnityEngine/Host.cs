// Stand-in for the Unity engine's host part: levels registered by name, the frame loop, messages found by name,
// coroutines, input and what each frame's GUI drew. The start program and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
			public int startFrame;
		}

		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		static string typing = "";
		internal static string typed = "";
		internal static string pendingLevel;
		internal static bool building;
		static int frame;

		public static List<string> Drawn = new List<string>();
		public static Action<string> Output = Console.WriteLine;
		public static bool Quit;

		public static void AddLevel(string name, Action build) {
			levels[name] = build;
		}

		public static GameObject Prefab(GameObject go) {
			objects.Remove(go);
			return go;
		}

		public static void Reset(string prefsPath) {
			objects = new List<GameObject>();
			routines = new List<Routine>();
			started = new HashSet<MonoBehaviour>();
			pressed.Clear();
			down.Clear();
			typing = typed = "";
			pendingLevel = null;
			Quit = false;
			Drawn.Clear();
			Time.time = 0;
			Application.loadedLevelName = "";
			GUI.focused = "";
			PlayerPrefs.Load(prefsPath);
		}

		public static void Press(KeyCode key) {
			pressed.Add(key);
		}

		public static void Type(string text) {
			typing += text;
		}

		public static void Load(string level) {
			if (!levels.ContainsKey(level)) {
				Output("Error: level '" + level + "' is not registered");
				return;
			}
			foreach (GameObject go in objects.Where(o => !Kept(o)).ToArray()) Object.Destroy(go);
			routines.RemoveAll(r => r.owner.gameObject.destroyed);
			Application.loadedLevelName = level;
			Application.loadedLevel = levels.Keys.ToList().IndexOf(level);
			GUI.focused = "";
			int first = objects.Count;
			building = true;
			try { levels[level](); } finally { building = false; }
			// Awake goes to every component of the new objects, active or not; Unity holds back
			// Awake on an inactive object until it is first activated.
			foreach (Component c in objects.Skip(first).SelectMany(o => o.components).ToArray()) Send(c, "Awake", null);
			foreach (GameObject go in objects.Where(o => o.active).ToArray())
				foreach (Component c in go.components.ToArray()) Send(c, "OnLevelWasLoaded", Application.loadedLevel);
		}

		static bool Kept(GameObject go) {
			for (Transform t = go.transform; t != null; t = t.parent)
				if (t.gameObject.kept) return true;
			return false;
		}

		/// <summary>
		/// One frame: Start before each behaviour's first Update, Update, coroutines, animations, OnGUI, then a level
		/// that was asked for loads.
		/// </summary>
		public static void Step(float deltaTime) {
			// Only Start, Update, coroutines, animations and a single OnGUI pass run here; Unity
			// also calls FixedUpdate and LateUpdate and may call OnGUI several times a frame, once
			// per GUI event.
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			down = pressed;
			pressed = new HashSet<KeyCode>();
			typed = typing;
			typing = "";

			foreach (MonoBehaviour mb in Live())
				if (started.Add(mb)) Send(mb, "Start", null);
			foreach (MonoBehaviour mb in Live())
				if (started.Contains(mb) && Alive(mb)) Send(mb, "Update", null);
			RunRoutines();
			foreach (Animation a in objects.Where(o => o.active).SelectMany(o => o.components).OfType<Animation>().ToArray())
				if (a.enabled) a.Advance(deltaTime);
			Drawn.Clear();
			foreach (MonoBehaviour mb in Live())
				if (started.Contains(mb) && Alive(mb)) Send(mb, "OnGUI", null);
			down.Clear();
			typed = "";

			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		static List<MonoBehaviour> Live() {
			return objects.Where(o => o.active).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(Alive).ToList();
		}

		static bool Alive(MonoBehaviour mb) {
			return mb.enabled && !mb.destroyed && !mb.gameObject.destroyed && mb.gameObject.active;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body, startFrame = frame };
			if (Advance(r)) routines.Add(r);
		}

		static bool Advance(Routine r) {
			try {
				if (!r.body.MoveNext()) return false;
			} catch (Exception e) {
				Output("Exception: " + e);
				return false;
			}
			if (r.body.Current is WaitForSeconds w) r.until = Time.time + w.seconds;
			return true;
		}

		static void RunRoutines() {
			foreach (Routine r in routines.ToArray()) {
				if (r.owner.destroyed || r.owner.gameObject.destroyed) {
					routines.Remove(r);
					continue;
				}
				// A routine whose object is inactive is only paused and resumes once the object is
				// active again; in Unity, deactivating the object stops its coroutines for good.
				if (!r.owner.gameObject.active || r.startFrame == frame) continue;
				object wait = r.body.Current;
				if (wait is WaitForSeconds && Time.time < r.until) continue;
				if (wait is WWW www && !www.isDone) continue;
				if (!Advance(r)) routines.Remove(r);
			}
		}

		/// <summary>
		/// Calls the method of that name on the behaviour, whatever its access and in base classes too, with or
		/// without its one argument; an IEnumerator result runs as a coroutine. False when it has no such method.
		/// </summary>
		internal static bool Send(Component target, string methodName, object value) {
			if (!(target is MonoBehaviour mb)) return false;
			MethodInfo m = Find(mb.GetType(), methodName);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null
				: new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try {
				if (m.Invoke(mb, args) is IEnumerator routine) StartCoroutine(mb, routine);
			} catch (TargetInvocationException e) {
				Output("Exception: " + e.InnerException);
			}
			return true;
		}

		static MethodInfo Find(Type type, string name) {
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return methods[(type, name)] = found;
		}
	}
}

// Stand-in for the Unity engine's player loop (UnityEngine): Awake, Start, Update, Invoke timers,
// coroutines, trigger events, OnGUI, end-of-frame destroys and scene loads, one fixed step a frame.
// The start (start/Program.cs) registers a builder for each scene and feeds the input commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public const float step = 1f / 60f;
		public static float timeScale = 1f;
		/// <summary>
		/// A fixed 1/60 s scaled by timeScale, so every frame advances the clock by the same
		/// amount; in Unity, deltaTime is the measured length of the last frame.
		/// </summary>
		public static float deltaTime => step * timeScale;
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Application
	{
		/// <summary>Takes effect at the end of the frame, through the start's registry of scene builders.</summary>
		public static void LoadLevel(string name) => Engine.pendingScene = name;
		/// <summary>
		/// This only sets a flag that Run and Frames check before the next frame; in a built Unity
		/// player, Quit ends the application.
		/// </summary>
		public static void Quit() => Engine.quit = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine("ERROR: " + message);
		public static void LogException(Exception e) => Console.Error.WriteLine("EXCEPTION: " + e);
		/// <summary>
		/// These draw nothing here; Unity draws such lines for debugging in the editor.
		/// </summary>
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
	}

	public static class Engine
	{
		internal sealed class Timer
		{
			internal readonly string method;
			internal float next;
			internal readonly float repeat;
			internal Timer(string method, float next, float repeat) { this.method = method; this.next = next; this.repeat = repeat; }
		}

		internal static readonly List<GameObject> Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Action> posted = new List<Action>();
		internal static string pendingScene;
		internal static bool quit;
		static bool showAfterFrame;

		/// <summary>The scene loaded last.</summary>
		public static string SceneName { get; private set; } = "";
		/// <summary>Where the screen print goes.</summary>
		public static TextWriter Out = Console.Out;
		public static bool QuitRequested => quit;

		public static void RegisterScene(string name, Action builder) => scenes[name] = builder;

		/// <summary>Clears every object, scene builder and timer: a fresh engine for the next run or test.</summary>
		public static void Reset()
		{
			Objects.Clear(); behaviours.Clear(); destroyQueue.Clear(); scenes.Clear();
			pendingScene = null; quit = false; showAfterFrame = false; SceneName = "";
			Time.time = 0; Time.frameCount = 0; Time.timeScale = 1;
			Screen.SetResolution(1280, 720, true); AudioListener.volume = 1;
			posted.Clear(); Input.Reset(); Physics.Reset(); GUI.drawn.Clear(); OuyaSDK.Reset();
		}

		internal static void Register(GameObject go) => Objects.Add(go);

		/// <summary>Makes an object a prefab: inactive, and its clones start active.</summary>
		public static GameObject MakePrefab(GameObject go) { go.isPrefab = true; go.SetActive(false); return go; }

		/// <summary>Runs an action at the start of the next frame (a service's answer).</summary>
		public static void Post(Action action) => posted.Add(action);

		internal static void ComponentAdded(Component c)
		{
			if (!(c is MonoBehaviour mb)) return;
			behaviours.Add(mb);
			if (c.gameObject.activeInHierarchy) Awake(mb);
		}

		static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			Call(mb, "Awake");
			if (mb.enabled) Call(mb, "OnEnable");
		}

		internal static void Activated(GameObject go)
		{
			foreach (var g in go.transform.SelfAndDescendants())
				if (g.activeInHierarchy)
					foreach (var mb in g.components.OfType<MonoBehaviour>().ToList()) Awake(mb);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b is MonoBehaviour mb && mb.awoken && b.gameObject.activeInHierarchy) Call(mb, b.enabled ? "OnEnable" : "OnDisable");
		}

		// ---- reflection on the scripts' message methods ----
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[(type, name)] = m;
		}

		/// <summary>Calls a message method if the script has it; an exception is logged and the frame goes on, as in Unity.</summary>
		internal static object Call(MonoBehaviour mb, string name, object arg = null)
		{
			var m = FindMethod(mb.GetType(), name);
			if (m == null) return null;
			try
			{
				object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (result is IEnumerator routine) return mb.StartCoroutine(routine);
				return result;
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		internal static void SendMessage(GameObject go, string method, object value)
		{
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Call(mb, method, value);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine(owner, routine);
			owner.coroutines.Add(co);
			Advance(co);
			return co;
		}

		static bool Ready(Coroutine co)
		{
			if (co.waitUntil >= 0 && Time.time < co.waitUntil - 1e-5f) return false;
			if (co.waitingOn is WWW www && !www.isDone) return false;
			if (co.waitingOn is Coroutine inner && !inner.done) return false;
			return true;
		}

		static void Advance(Coroutine co)
		{
			co.waitUntil = -1; co.waitingOn = null;
			while (co.stack.Count > 0)
			{
				var top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; co.stack.Clear(); break; }
				if (!more) { co.stack.Pop(); continue; }
				switch (top.Current)
				{
					case WaitForSeconds w: co.waitUntil = Time.time + w.seconds; return;
					case WWW www: co.waitingOn = www; return;
					case Coroutine c: co.waitingOn = c; return;
					case IEnumerator nested: co.stack.Push(nested); continue;
					default: return;
				}
			}
			co.done = true;
			co.owner.coroutines.Remove(co);
		}

		// ---- destroys ----
		internal static void DestroyAtEndOfFrame(Object obj) { if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj); }

		static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			if (obj is Transform t) obj = t.gameObject;
			if (obj is GameObject go)
			{
				foreach (var g in go.transform.SelfAndDescendants().Reverse().ToList())
				{
					foreach (var c in g.components.ToList()) DestroyComponent(c);
					g.destroyed = true;
					Objects.Remove(g);
				}
				go.transform.parent?.children.Remove(go.transform);
			}
			else if (obj is Component c) DestroyComponent(c);
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour mb)
			{
				// Only OnDestroy is sent here. Unity first sends OnDisable to a behaviour that is
				// enabled on an active object, then OnDestroy.
				if (mb.awoken) Call(mb, "OnDestroy");
				behaviours.Remove(mb);
				mb.coroutines.Clear(); mb.timers.Clear();
			}
			c.destroyed = true;
		}

		// ---- scenes ----
		/// <summary>Destroys every object not kept by DontDestroyOnLoad and runs that scene's builder.</summary>
		public static void LoadScene(string name)
		{
			pendingScene = null;
			foreach (var go in Objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(go);
			SceneName = name;
			if (scenes.TryGetValue(name, out var builder)) builder();
			else Console.Error.WriteLine($"No builder for scene {name}: it loads empty.");
			showAfterFrame = true;
		}

		/// <summary>Runs one frame of 1/60 s.</summary>
		public static void Frame()
		{
			Time.frameCount++;
			Time.time += Time.deltaTime;
			Input.BeginFrame();
			foreach (var action in posted.ToList()) { posted.Remove(action); action(); }

			// Exactly one FixedUpdate runs per frame. Unity runs as many fixed steps as the
			// elapsed time calls for, which can be none or several in one frame.
			foreach (var mb in Live()) if (mb.started && Runs(mb)) Call(mb, "FixedUpdate");
			Physics.Step();

			foreach (var mb in Live())
				if (!mb.started && Runs(mb)) { mb.started = true; Call(mb, "Start"); }
			foreach (var mb in Live()) if (mb.started && Runs(mb)) Call(mb, "Update");

			foreach (var mb in behaviours.ToList())
			{
				if (Object.IsNull(mb) || !mb.gameObject.activeInHierarchy) continue;
				foreach (var timer in mb.timers.ToList())
				{
					int guard = 0;
					while (mb.timers.Contains(timer) && Time.time >= timer.next - 1e-5f && guard++ < 100)
					{
						if (timer.repeat > 0) timer.next += timer.repeat; else mb.timers.Remove(timer);
						Call(mb, timer.method);
						if (Object.IsNull(mb)) break;
					}
				}
			}

			foreach (var mb in behaviours.ToList())
			{
				if (Object.IsNull(mb)) continue;
				if (!mb.gameObject.activeInHierarchy) { foreach (var c in mb.coroutines) c.done = true; mb.coroutines.Clear(); continue; }
				foreach (var co in mb.coroutines.ToList())
					if (!co.done && Ready(co)) Advance(co);
			}

			foreach (var mb in Live()) if (mb.started && Runs(mb)) Call(mb, "LateUpdate");

			GUI.drawn.Clear();
			// Each script's OnGUI runs once a frame here, with no event. Unity calls OnGUI several
			// times a frame, once per GUI event such as layout and repaint.
			foreach (var mb in Live()) if (mb.started && Runs(mb)) Call(mb, "OnGUI");

			while (destroyQueue.Count > 0)
			{
				var list = destroyQueue.ToList();
				destroyQueue.Clear();
				foreach (var o in list) DestroyNow(o);
			}
			Input.EndFrame();

			if (showAfterFrame) { showAfterFrame = false; Screen.Show(); }
			if (pendingScene != null) LoadScene(pendingScene);
		}

		static bool Runs(MonoBehaviour mb) => !Object.IsNull(mb) && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy;
		static List<MonoBehaviour> Live() => behaviours.Where(Runs).ToList();

		/// <summary>Reads input commands a line at a time until the end of input or quit.</summary>
		public static void Run(TextReader input)
		{
			string line;
			while (!quit && (line = input.ReadLine()) != null)
				if (!Input.Execute(line)) break;
		}

		/// <summary>Runs n frames, or fewer if the program quits.</summary>
		public static void Frames(int n)
		{
			for (int i = 0; i < n && !quit; i++) Frame();
		}
	}
}

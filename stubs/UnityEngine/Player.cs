// Stand-in for Unity's player loop: the simulated clock, Awake/Start/FixedUpdate/Update in Unity's
// order, Invoke timers, coroutines, and scene loading at the end of the frame. host/ drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class Player
	{
		public const float FrameTime = 1f / 60f;
		public const float FixedStep = 0.02f;

		internal class Invocation { public MonoBehaviour target; public string method; public float due; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public object wait; public float resumeAt; public int frame; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static int transfers;
		static float fixedTime;
		static string pendingLevel;

		public static int frameCount { get; private set; }
		public static bool quit { get; internal set; }
		public static string loadedLevel { get; private set; }

		/// <summary>Starts a new player on a data folder: no objects, the clock at zero.</summary>
		public static void Reset(string dataDir)
		{
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear();
			invokes.Clear();
			routines.Clear();
			scenes.Clear();
			Time.time = fixedTime = 0;
			frameCount = 0;
			quit = false;
			pendingLevel = loadedLevel = null;
			Input.pressed = KeyCode.None;
			// A new app process: the plug-ins' events have no subscribers yet.
			EasyCodeScanner.Reset();
			ScreenshotManager.Reset();
			Application.Setup(dataDir);
			PlayerPrefs.Open(Application.persistentDataPath + "/prefs.json");
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void LoadNow(string name)
		{
			foreach (GameObject go in objects.ToArray()) {
				if (!go.transform.Root().gameObject.keptOnLoad) DestroyObject(go);
			}
			loadedLevel = name;
			scenes[name]();
		}

		internal static void RequestLevel(string name)
		{
			if (!scenes.ContainsKey(name)) {
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLevel = name;
		}

		/// <summary>One frame: Awake and Start of new behaviours, the fixed steps, Update, Invoke
		/// timers, coroutines, end of frame, then a requested scene load.</summary>
		public static void Frame()
		{
			if (transfers > 0) Thread.Sleep((int)(FrameTime * 1000));
			frameCount++;
			Time.time += FrameTime;
			Time.deltaTime = FrameTime;
			AwakeAndStart();
			while (fixedTime + FixedStep <= Time.time + 0.0001f) {
				fixedTime += FixedStep;
				Time.deltaTime = FixedStep;
				CallAll("FixedUpdate");
			}
			Time.deltaTime = FrameTime;
			CallAll("Update");
			foreach (Invocation i in invokes.ToArray()) {
				if (i.due > Time.time + 0.0001f || !invokes.Remove(i)) continue;
				if (Alive(i.target)) Call(i.target, FindMethod(i.target.GetType(), i.method));
			}
			foreach (Routine r in routines.ToArray()) {
				// Only null, WaitForSeconds, WWW and WaitForEndOfFrame are understood. A routine
				// that yields anything else, such as another coroutine, never resumes, whereas
				// Unity would wait for it.
				bool ready = r.wait == null ? r.frame < frameCount
					: r.wait is WaitForSeconds ? Time.time + 0.0001f >= r.resumeAt
					: r.wait is WWW www ? www.isDone : false;
				if (ready) Step(r);
			}
			foreach (Routine r in routines.ToArray()) {
				if (r.wait is WaitForEndOfFrame) Step(r);
			}
			Input.pressed = KeyCode.None;
			if (pendingLevel != null) {
				string name = pendingLevel;
				pendingLevel = null;
				LoadNow(name);
			}
		}

		public static void Run(float seconds)
		{
			float end = Time.time + seconds - 0.0001f;
			while (Time.time < end && !quit) Frame();
		}

		static void AwakeAndStart()
		{
			List<MonoBehaviour> woken = new List<MonoBehaviour>();
			// Awake waits for the next frame here, while Unity calls it during AddComponent or
			// Instantiate on an active object.
			foreach (MonoBehaviour b in Behaviours(false)) {
				if (b.awoken) continue;
				b.awoken = true;
				woken.Add(b);
				Call(b, FindMethod(b.GetType(), "Awake"));
			}
			foreach (MonoBehaviour b in Behaviours(true)) {
				if (b.started || !b.awoken) continue;
				b.started = true;
				Call(b, FindMethod(b.GetType(), "Start"));
			}
		}

		static void CallAll(string method)
		{
			foreach (MonoBehaviour b in Behaviours(true)) {
				if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, FindMethod(b.GetType(), method));
			}
		}

		static List<MonoBehaviour> Behaviours(bool enabledOnly)
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray()) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) {
					if (c is MonoBehaviour b && (b.enabled || !enabledOnly)) list.Add(b);
				}
			}
			return list;
		}

		static bool Alive(MonoBehaviour b) { return b.gameObject.activeInHierarchy; }

		internal static void DestroyObject(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) DestroyObject(child.gameObject);
			foreach (Component c in go.components.ToArray()) {
				// OnDestroy runs even on behaviours that were never awoken, whereas Unity calls it
				// only on objects that were once active.
				if (c is MonoBehaviour b) Call(b, FindMethod(b.GetType(), "OnDestroy"));
			}
			go.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
			invokes.RemoveAll(i => i.target.gameObject == go);
			routines.RemoveAll(r => r.owner.gameObject == go);
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time)
		{
			invokes.Add(new Invocation { target = target, method = method, due = Time.time + time });
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
			return new Coroutine();
		}

		/// <summary>Runs a coroutine to its next yield; a throw is logged and ends it, as in Unity.</summary>
		static void Step(Routine r)
		{
			if (!routines.Contains(r)) return;
			if (!Alive(r.owner)) { routines.Remove(r); return; }
			bool more;
			try {
				more = r.body.MoveNext();
			} catch (Exception e) {
				Debug.LogException(e);
				more = false;
			}
			if (!more) { routines.Remove(r); return; }
			r.wait = r.body.Current;
			r.frame = frameCount;
			if (r.wait is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			}
			methods[(type, name)] = found;
			return found;
		}

		/// <summary>Calls a script method; an exception is logged and the loop goes on.</summary>
		internal static void Call(object target, MethodInfo method)
		{
			if (method == null) return;
			try {
				// The return value is dropped, so a Start or other message written as an
				// IEnumerator never runs its body, whereas Unity would start it as a coroutine.
				method.Invoke(target, null);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
		}

		/// <summary>Raises a plug-in event on each subscriber, as a C# event does, destroyed objects'
		/// ones too; a throw is logged.</summary>
		public static void Raise(Delegate handlers, params object[] args)
		{
			if (handlers == null) return;
			foreach (Delegate d in handlers.GetInvocationList()) {
				try {
					d.DynamicInvoke(args);
				} catch (TargetInvocationException e) {
					Debug.LogException(e.InnerException);
				}
			}
		}

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		static Transform Root(this Transform t)
		{
			while (t.parent != null) t = t.parent;
			return t;
		}
	}
}

// Plain stand-in of the Unity engine: the player loop (frames, life cycle, invokes, coroutines, destroys, level loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class EngineHost {
		public static int exceptions;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static int suspend;
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object o, double due)> delayed = new List<(Object, double)>();
		static readonly List<Object> endOfFrame = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string pendingLevel;

		internal sealed class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; }

		public static void RegisterScene(string name, Action build) => scenes[name] = build;

		public static void Step(float deltaTime = 1f / 30f) {
			Time.Advance(deltaTime);
			RunStarts();
			// FixedUpdate runs exactly once per Step, together with Update. Unity runs it on its
			// own fixed timestep, zero or more times per frame.
			Each("FixedUpdate");
			Each("Update");
			RunInvokes();
			RunCoroutines();
			Each("LateUpdate");
			Input.touchList.Clear();
			foreach (var d in delayed.Where(d => d.due <= Time.now + 1e-6).ToList()) { delayed.Remove(d); Destroy(d.o, -1); }
			while (endOfFrame.Count > 0) { var l = endOfFrame.ToArray(); endOfFrame.Clear(); foreach (var o in l) DestroyNow(o); }
			if (pendingLevel != null) { string l = pendingLevel; pendingLevel = null; LoadNow(l); }
		}

		public static void Run(float seconds) { for (int i = 0, n = (int)Math.Round(seconds * 30); i < n; i++) Step(1f / 30f); }

		public static void Reset() {
			foreach (var g in objects.ToArray()) if (g.tr.parentT == null) DestroyNow(g);
			objects.Clear(); invokes.Clear(); coroutines.Clear(); delayed.Clear(); endOfFrame.Clear();
			pendingLevel = null; Input.touchList.Clear(); Resources.cache.Clear(); Physics.ignored.Clear();
			Time.ResetClock(); Application.loadedLevelName = ""; Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			suspend = 0; exceptions = 0;
		}

		public static List<GameObject> FindAll(string nameOrPath) =>
			objects.Where(g => g.Live && ("/" + PathOf(g.tr).Replace("(Clone)", "")).EndsWith("/" + nameOrPath)).ToList();

		public static string PathOf(Transform t) {
			if (t == null) return "";
			string p = t.go._name;
			for (var q = t.parentT; q != null; q = q.parentT) p = q.go._name + "/" + p;
			return p;
		}

		// ---- life cycle ----
		internal static IEnumerable<GameObject> Subtree(GameObject g) {
			yield return g;
			foreach (var c in g.tr.children.ToArray()) foreach (var d in Subtree(c.go)) yield return d;
		}
		static IEnumerable<MonoBehaviour> Behaviours(GameObject g) => g.components.ToArray().OfType<MonoBehaviour>();

		internal static void Activate(GameObject root) {
			foreach (var g in Subtree(root).ToList())
				foreach (var m in Behaviours(g)) if (!m.destroyed && g.Live) Wake(m);
		}
		internal static void Wake(MonoBehaviour m) {
			if (!m.awoken) { m.awoken = true; Message(m, "Awake"); }
			if (m.enabled && !m.enabledCalled && !m.destroyed && m.go.Live) Enable(m);
		}
		internal static void Enable(MonoBehaviour m) { m.enabledCalled = true; Message(m, "OnEnable"); }
		internal static void Disable(MonoBehaviour m) { m.enabledCalled = false; Message(m, "OnDisable"); }
		internal static void Deactivate(GameObject root) {
			foreach (var g in Subtree(root).ToList())
				if (!g.Live) foreach (var m in Behaviours(g)) {
					foreach (var c in coroutines) if (c.owner == (object)m) c.done = true;
					if (m.enabledCalled) Disable(m);
				}
		}

		static void RunStarts() {
			for (int pass = 0; pass < 20; pass++) {
				var todo = objects.ToArray().Where(g => g.Live).SelectMany(Behaviours).Where(m => m.awoken && !m.started && m.enabled && !m.destroyed).ToList();
				if (todo.Count == 0) return;
				foreach (var m in todo) if (!m.started && !m.destroyed && m.go.Live) { m.started = true; Message(m, "Start"); }
			}
		}
		static void Each(string name) {
			foreach (var g in objects.ToArray())
				foreach (var m in Behaviours(g))
					if (m.started && m.enabled && !m.destroyed && g.Live) Message(m, name);
		}
		static object Message(MonoBehaviour m, string name) {
			var mi = FindMethod(m.GetType(), name, 0);
			if (mi == null || mi.GetParameters().Length != 0) return null;
			object r = Call(m, mi, null, false);
			if (r is IEnumerator e) StartCo(m, e, null);
			return r;
		}

		// ---- reflection ----
		static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name, int args) {
			if (methodCache.TryGetValue((type, name, args), out var mi)) return mi;
			for (int pass = 0; pass < 2 && mi == null; pass++)
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && mi == null; t = t.BaseType)
					mi = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
						.FirstOrDefault(x => x.Name == name && !x.IsGenericMethodDefinition && (pass == 0 ? x.GetParameters().Length == args : x.GetParameters().Length <= 1));
			return methodCache[(type, name, args)] = mi;
		}
		internal static object Call(object target, MethodInfo mi, object arg, bool hasArg) {
			try {
				var ps = mi.GetParameters();
				object[] a = ps.Length == 0 ? null : new[] { hasArg ? arg : (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
				return mi.Invoke(target, a);
			} catch (TargetInvocationException e) { Report(e.InnerException ?? e); } catch (ArgumentException e) { Report(e); }
			return null;
		}
		internal static void Report(Exception e) { exceptions++; Debug.LogError(e); }

		static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
		internal static Type FindType(string name) {
			if (typeCache.TryGetValue(name, out var t)) return t;
			try { Assembly.Load("Assembly-CSharp"); } catch { }
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type[] ts; try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(x => x != null).ToArray(); }
				t = ts.FirstOrDefault(x => x.FullName == name) ?? ts.FirstOrDefault(x => x.Name == name && typeof(Object).IsAssignableFrom(x));
				if (t != null) break;
			}
			if (t != null) typeCache[name] = t;
			return t;
		}

		// ---- messages ----
		internal static bool Send(GameObject g, string method, object value, bool hasArg, SendMessageOptions o) {
			bool any = false;
			if (Object.Dead(g)) return false;
			if (g.Live) foreach (var m in Behaviours(g)) {
				if (m.destroyed) continue;
				var mi = FindMethod(m.GetType(), method, hasArg ? 1 : 0);
				if (mi == null) continue;
				any = true;
				if (Call(m, mi, value, hasArg) is IEnumerator e) StartCo(m, e, null);
			}
			if (!any && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
			return any;
		}

		// ---- invokes ----
		internal static void AddInvoke(MonoBehaviour m, string method, float time, float rate) {
			if (FindMethod(m.GetType(), method, 0) == null) { Debug.LogError("Trying to Invoke method: " + m.GetType().Name + "." + method + " couldn't be called."); return; }
			invokes.Add(new Invocation { owner = m, method = method, due = Time.now + Math.Max(0, time), rate = rate });
		}
		static void RunInvokes() {
			for (int guard = 0; guard < 1000; guard++) {
				var due = invokes.Where(i => i.due <= Time.now + 1e-6).OrderBy(i => i.due).FirstOrDefault();
				if (due == null) return;
				if (due.rate > 0) due.due += Math.Max(due.rate, 1e-3); else invokes.Remove(due);
				if (Object.Dead(due.owner)) { invokes.Remove(due); continue; }
				if (Call(due.owner, FindMethod(due.owner.GetType(), due.method, 0), null, false) is IEnumerator e) StartCo(due.owner, e, null);
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCo(MonoBehaviour m, IEnumerator e, string method) {
			if (e == null) return null;
			if (!m.go.Live) { Debug.LogError("Coroutine couldn't be started because the the game object '" + m.name + "' is inactive!"); return null; }
			var c = new Coroutine { owner = m, routine = e, method = method };
			coroutines.Add(c);
			Advance(c);
			return c;
		}
		static void Advance(Coroutine c) {
			bool more;
			try { more = c.routine.MoveNext(); } catch (Exception ex) { Report(ex); more = false; }
			if (!more) { c.done = true; return; }
			object y = c.routine.Current;
			c.resumeFrame = Time.frameCount + 1; c.resumeTime = 0; c.waitFor = null;
			// Only WaitForSeconds, a Coroutine and a nested IEnumerator get special waits. Any
			// other yielded object, null included, resumes next frame, while Unity gives its other
			// yield instructions their own timing.
			if (y is WaitForSeconds w) c.resumeTime = Time.now + w.seconds;
			else if (y is Coroutine sub) c.waitFor = sub;
			else if (y is IEnumerator nested) c.waitFor = StartCo(c.owner, nested, null);
		}
		static void RunCoroutines() {
			foreach (var c in coroutines.ToArray()) {
				if (c.done || Object.Dead(c.owner)) { c.done = true; continue; }
				if (Time.frameCount < c.resumeFrame || Time.now + 1e-6 < c.resumeTime || (c.waitFor != null && !c.waitFor.done)) continue;
				Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- destroy ----
		internal static void Destroy(Object o, float t) {
			if (Object.Dead(o)) return;
			if (t > 0) delayed.Add((o, Time.now + t));
			else if (!endOfFrame.Contains(o)) endOfFrame.Add(o);
		}
		internal static void DestroyNow(Object o) {
			if (Object.Dead(o)) return;
			if (o is GameObject g) {
				if (g.isTemplate && Resources.cache.ContainsValue(g)) return;
				var all = Subtree(g).ToList();
				foreach (var x in all) foreach (var m in Behaviours(x)) if (m.enabledCalled) Disable(m);
				foreach (var x in all) foreach (var m in Behaviours(x)) if (m.awoken) { m.awoken = false; Message(m, "OnDestroy"); }
				g.tr.parentT?.children.Remove(g.tr);
				g.tr.parentT = null;
				foreach (var x in all) { Forget(x.components); x.destroyed = true; objects.Remove(x); }
			} else if (o is Transform) {
				DestroyNow(((Transform)o).go);
			} else if (o is Component c) {
				if (c is MonoBehaviour m) { if (m.enabledCalled) Disable(m); if (m.awoken) Message(m, "OnDestroy"); }
				Forget(new List<Component> { c });
				c.go.components.Remove(c);
			} else o.destroyed = true;
		}
		static void Forget(List<Component> cs) {
			foreach (var c in cs) {
				c.destroyed = true;
				invokes.RemoveAll(i => i.owner == (object)c);
				foreach (var co in coroutines) if (co.owner == (object)c) co.done = true;
			}
		}

		// ---- finding & loading ----
		internal static IEnumerable<Object> FindObjects(Type t) {
			if (typeof(GameObject).IsAssignableFrom(t)) return objects.Where(g => g.Live).ToList();
			return objects.Where(g => g.Live).SelectMany(g => g.components).Where(c => !c.destroyed && t.IsInstanceOfType(c)).Cast<Object>().ToList();
		}
		internal static void LoadLevel(string name) => pendingLevel = name;
		static void LoadNow(string name) {
			foreach (var g in objects.ToArray()) if (g.tr.parentT == null && !g.dontDestroy) DestroyNow(g);
			invokes.RemoveAll(i => Object.Dead(i.owner));
			Application.loadedLevelName = name;
			// Scenes are built by code registered with RegisterScene, with "*" as the fallback
			// builder, instead of being loaded from scene files as in Unity. An unregistered name
			// only logs an error.
			if (scenes.TryGetValue(name, out var b) || scenes.TryGetValue("*", out b)) {
				try { b(); } catch (Exception e) { Report(e); }
			} else Debug.LogError("Level '" + name + "' couldn't be loaded: no scene builder registered");
		}
	}

	public static class Time {
		internal static double now;
		public static float deltaTime { get; private set; }
		public static float time => (float)now;
		public static float smoothDeltaTime { get; private set; }
		public static int frameCount { get; private set; }
		internal static void Advance(float dt) {
			// deltaTime is exactly the value passed to Step. Unity's time scale and maximum delta
			// time have no effect here.
			frameCount++; deltaTime = dt; now += dt;
			smoothDeltaTime = frameCount == 1 ? deltaTime : smoothDeltaTime * 0.8f + deltaTime * 0.2f;
		}
		internal static void ResetClock() { now = 0; frameCount = 0; deltaTime = smoothDeltaTime = 0; }
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message?.ToString() ?? "Null");
		public static void LogWarning(object message) => Log(message);
		/// <summary>
		/// Warnings and errors print to the console like plain logs, with no level or stack trace,
		/// unlike Unity's console.
		/// </summary>
		public static void LogError(object message) => Log(message);
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		/// <summary>
		/// Always false, whereas Unity answers true while running inside the editor.
		/// </summary>
		public static bool isEditor => false;
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// Settable here, while Unity's property is read-only and reports the device's network.
		/// </summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static void LoadLevel(string name) => EngineHost.LoadLevel(name);
		/// <summary>
		/// Only prints the URL; Unity would open it in the browser.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
	}
}

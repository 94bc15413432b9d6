// Plain stand-in of the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object {
		internal bool destroyed;
		internal string _name = "";
		public string name {
			get => this is Component c ? (ReferenceEquals(c.go, null) ? "" : c.go._name) : _name;
			set { if (this is Component c) { if (!ReferenceEquals(c.go, null)) c.go._name = value; } else _name = value; }
		}

		internal static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static implicit operator bool(Object o) => !Dead(o);
		public static bool operator ==(Object a, Object b) { bool an = Dead(a), bn = Dead(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && Dead(this);
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, (position, rotation));
		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null);
		public static void Destroy(Object o) => EngineHost.Destroy(o, -1);
		public static void Destroy(Object o, float t) => EngineHost.Destroy(o, t);
		public static void DontDestroyOnLoad(Object o) {
			GameObject g = o as GameObject ?? (o as Component)?.go;
			if (!Dead(g)) g.transform.root.gameObject.dontDestroy = true;
		}
		public static Object FindObjectOfType(Type t) => EngineHost.FindObjects(t).FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => EngineHost.FindObjects(typeof(T)).Cast<T>().ToArray();
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal Transform tr;
		internal bool self = true, isTemplate, dontDestroy;
		string _tag = "Untagged";

		public GameObject(string name) {
			_name = name;
			tr = new Transform { go = this };
			components.Add(tr);
			isTemplate = EngineHost.suspend > 0;
			if (!isTemplate) EngineHost.objects.Add(this);
		}

		public Transform transform => tr;
		public string tag { get => _tag; set => _tag = value ?? "Untagged"; }
		public bool activeSelf => self;
		internal bool Chain() { for (Transform t = tr; t != null; t = t.parentT) if (!t.go.self) return false; return true; }
		internal bool Live => !destroyed && !isTemplate && Chain();
		public bool activeInHierarchy => !destroyed && Chain();
		public bool active { get => self; set => SetActive(value); }
		public void SetActive(bool v) {
			if (self == v) return;
			self = v;
			if (v) EngineHost.Activate(this); else EngineHost.Deactivate(this);
		}
		public void SetActiveRecursively(bool v) {
			bool was = Live;
			foreach (var g in EngineHost.Subtree(this)) g.self = v;
			if (v) EngineHost.Activate(this); else if (was) EngineHost.Deactivate(this);
		}

		public Collider collider => GetComponent<Collider>();
		public Animation animation => GetComponent<Animation>();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(string typeName) {
			Type t = EngineHost.FindType(typeName);
			if (t == null || !typeof(Component).IsAssignableFrom(t)) { Debug.LogWarning("AddComponent: no component type named " + typeName); return null; }
			return AddComponent(t);
		}
		public Component AddComponent(Type t) {
			if (t == typeof(Transform)) return tr;
			var c = (Component)Activator.CreateInstance(t, true);
			c.go = this;
			components.Add(c);
			if (Live && c is MonoBehaviour m) EngineHost.Wake(m);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type t) { foreach (var c in components) if (!c.destroyed && t.IsInstanceOfType(c)) return c; return null; }
		public Component[] GetComponents(Type t) => components.Where(c => !c.destroyed && t.IsInstanceOfType(c)).ToArray();
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
		public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) {
			var r = new List<Component>();
			foreach (var g in EngineHost.Subtree(this))
				if (includeInactive || g.Chain()) r.AddRange(g.GetComponents(t));
			return r.ToArray();
		}

		public void SendMessage(string method) => EngineHost.Send(this, method, null, false, SendMessageOptions.RequireReceiver);
		public void SendMessage(string method, SendMessageOptions o) => EngineHost.Send(this, method, null, false, o);
		public void SendMessage(string method, object value, SendMessageOptions o) => EngineHost.Send(this, method, value, true, o);

		public static GameObject Find(string name) {
			if (name == null) return null;
			bool rooted = name.StartsWith("/");
			string p = rooted ? name.Substring(1) : name;
			foreach (var g in EngineHost.objects.ToArray()) {
				if (!g.Live) continue;
				if (p.IndexOf('/') < 0 && !rooted) { if (g._name == p) return g; continue; }
				string path = EngineHost.PathOf(g.tr);
				if (path == p || (!rooted && path.EndsWith("/" + p))) return g;
			}
			return null;
		}
		/// <summary>
		/// A tag that is not defined gives null or an empty array here, unlike Unity, which throws;
		/// no list of defined tags is checked at all.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => EngineHost.objects.FirstOrDefault(g => g.Live && g._tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => EngineHost.objects.Where(g => g.Live && g._tag == tag).ToArray();
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go?.tr;
		public Collider collider => go.collider;
		public Rigidbody rigidbody => go.GetComponent<Rigidbody>();
		public AudioSource audio => go.GetComponent<AudioSource>();
		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string method, object value, SendMessageOptions o) => go.SendMessage(method, value, o);
	}

	public class Behaviour : Component {
		internal bool m_Enabled = true;
		internal bool enabledCalled;
		public bool enabled {
			get => m_Enabled;
			set {
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour m) {
					if (value && m.awoken && !destroyed && go.Live) EngineHost.Enable(m);
					else if (!value && enabledCalled) EngineHost.Disable(m);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		public void Invoke(string method, float time) => EngineHost.AddInvoke(this, method, time, -1);
		public void InvokeRepeating(string method, float time, float repeatRate) => EngineHost.AddInvoke(this, method, time, repeatRate);
		public void CancelInvoke(string method) => EngineHost.invokes.RemoveAll(i => i.owner == (object)this && i.method == method);
		public bool IsInvoking(string method) => EngineHost.invokes.Any(i => i.owner == (object)this && i.method == method);
		public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCo(this, routine, null);
		public Coroutine StartCoroutine(string method) {
			var mi = EngineHost.FindMethod(GetType(), method, 0);
			if (mi == null) { Debug.LogError("Coroutine '" + method + "' couldn't be started!"); return null; }
			object r = EngineHost.Call(this, mi, null, false);
			return r is IEnumerator e ? EngineHost.StartCo(this, e, method) : null;
		}
		public void StopCoroutine(string method) { foreach (var c in EngineHost.coroutines) if (c.owner == (object)this && c.method == method) c.done = true; }
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		internal int resumeFrame;
		internal double resumeTime;
		internal Coroutine waitFor;
	}
	public sealed class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}

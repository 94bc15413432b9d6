// Plain stand-in of the Unity engine: Resources (prefab JSON views, text assets) and Instantiate's hierarchy copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
	public static class Resources {
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) {
			if (string.IsNullOrEmpty(path)) return null;
			if (!cache.TryGetValue(path, out var o)) {
				string b = Path.Combine(root, path);
				// Only the contents of prefab JSON, .xml and .txt files are read. An image or
				// sound file gives an empty Texture2D or AudioClip that carries just its name,
				// unlike Unity, which loads the asset's data.
				if (File.Exists(b + ".prefab.json")) o = Prefab.Build(path, b + ".prefab.json");
				else if (File.Exists(b + ".xml")) o = new TextAsset(File.ReadAllText(b + ".xml")) { name = Path.GetFileName(path) };
				else if (File.Exists(b + ".txt")) o = new TextAsset(File.ReadAllText(b + ".txt")) { name = Path.GetFileName(path) };
				else if (File.Exists(b + ".png") || File.Exists(b + ".jpg")) o = new Texture2D { name = Path.GetFileName(path) };
				else if (File.Exists(b + ".wav") || File.Exists(b + ".ogg") || File.Exists(b + ".mp3")) o = new AudioClip { name = Path.GetFileName(path) };
				cache[path] = o;
			}
			return o;
		}
	}

	static class Prefab {
		static readonly BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static GameObject Build(string path, string file) {
			using var doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
			var pending = new List<(Component, JsonElement)>();
			GameObject root;
			EngineHost.suspend++;
			try {
				root = Make(doc.RootElement, null, pending, new HashSet<GameObject>());
			} finally { EngineHost.suspend--; }
			Resources.cache[path] = root;
			foreach (var (c, e) in pending)
				foreach (var p in e.EnumerateObject())
					if (p.Name != "type") SetMember(c, p.Name, p.Value, root);
			return root;
		}

		static GameObject Make(JsonElement e, Transform parent, List<(Component, JsonElement)> pending, HashSet<GameObject> implicitOnes) {
			string name = e.TryGetProperty("name", out var n) ? n.GetString() : "GameObject";
			string[] parts = name.Split('/');
			for (int i = 0; i < parts.Length - 1; i++) {
				var existing = parent?.Find(parts[i]);
				if (existing == null) { var g = new GameObject(parts[i]); implicitOnes.Add(g); if (parent != null) Attach(g.tr, parent); existing = g.tr; }
				parent = existing;
			}
			GameObject go = null;
			var same = parent?.Find(parts[^1]);
			if (same != null && implicitOnes.Remove(same.go)) go = same.go;
			if (go == null) { go = new GameObject(parts[^1]); if (parent != null) Attach(go.tr, parent); }
			if (e.TryGetProperty("tag", out var t)) go.tag = t.GetString();
			if (e.TryGetProperty("active", out var a)) go.self = a.GetBoolean();
			if (e.TryGetProperty("position", out var p)) go.tr.lp = (Vector3)Convert(p, typeof(Vector3), null, null);
			if (e.TryGetProperty("rotation", out var r)) go.tr.lr = (Quaternion)Convert(r, typeof(Quaternion), null, null);
			if (e.TryGetProperty("scale", out var s)) go.tr.ls = (Vector3)Convert(s, typeof(Vector3), null, null);
			if (e.TryGetProperty("components", out var cs))
				foreach (var c in cs.EnumerateArray()) {
					string type = c.GetProperty("type").GetString();
					var comp = go.AddComponent(type);
					if (comp != null) pending.Add((comp, c));
				}
			if (e.TryGetProperty("children", out var ch))
				foreach (var c in ch.EnumerateArray()) Make(c, go.tr, pending, implicitOnes);
			return go;
		}
		static void Attach(Transform c, Transform p) { c.parentT = p; p.children.Add(c); }

		internal static void SetMember(object target, string name, JsonElement v, GameObject root) {
			if (name.StartsWith("@")) name = name.Substring(1);
			for (Type t = target.GetType(); t != null; t = t.BaseType) {
				var f = t.GetField(name, All);
				if (f != null) { f.SetValue(target, Convert(v, f.FieldType, root, f.Name)); return; }
			}
			for (Type t = target.GetType(); t != null; t = t.BaseType) {
				var p = t.GetProperty(name, All);
				if (p != null && p.CanWrite) { p.SetValue(target, Convert(v, p.PropertyType, root, p.Name)); return; }
			}
			Debug.LogWarning("Prefab: " + target.GetType().Name + " has no field " + name);
		}

		static object Convert(JsonElement v, Type t, GameObject root, string what) {
			if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ToString();
			if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0);
			if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
			if (t.IsPrimitive || t == typeof(decimal)) return System.Convert.ChangeType(v.ValueKind == JsonValueKind.String ? (object)v.GetString() : v.GetDouble(), t, System.Globalization.CultureInfo.InvariantCulture);
			if (v.ValueKind == JsonValueKind.Array && (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color) || t == typeof(Quaternion) || t == typeof(Rect))) {
				float[] f = v.EnumerateArray().Select(x => (float)x.GetDouble()).ToArray();
				float F(int i, float d = 0) => i < f.Length ? f[i] : d;
				if (t == typeof(Vector2)) return new Vector2(F(0), F(1));
				if (t == typeof(Vector3)) return new Vector3(F(0), F(1), F(2));
				if (t == typeof(Color)) return new Color(F(0), F(1), F(2), F(3, 1));
				if (t == typeof(Rect)) return new Rect(F(0), F(1), F(2), F(3));
				return f.Length == 4 ? new Quaternion(f[0], f[1], f[2], f[3]) : Quaternion.Euler(F(0), F(1), F(2));
			}
			if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))) {
				Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				var items = v.ValueKind == JsonValueKind.Array ? v.EnumerateArray().Select(x => Convert(x, et, root, what)).ToList() : new List<object> { Convert(v, et, root, what) };
				IList list = t.IsArray ? Array.CreateInstance(et, items.Count) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < items.Count; i++) if (t.IsArray) list[i] = items[i]; else list.Add(items[i]);
				return list;
			}
			if (typeof(Object).IsAssignableFrom(t) && v.ValueKind == JsonValueKind.Object && !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject) && !t.IsAbstract) {
				object o = New(t);
				foreach (var p in v.EnumerateObject()) SetMember(o, p.Name, p.Value, root);
				return o;
			}
			if (typeof(Object).IsAssignableFrom(t)) {
				if (v.ValueKind != JsonValueKind.String) throw new FormatException("Prefab: " + what + " takes \".\", \"./path\" or a Resources path, not " + v);
				string s = v.GetString();
				if (s == "." || s.StartsWith("./")) {
					var tr = s == "." ? root.tr : root.tr.Find(s.Substring(2));
					if (tr == null) { Debug.LogWarning("Prefab " + root._name + ": no child " + s + " for " + what); return null; }
					return Pick(tr.go, t);
				}
				var o = Resources.Load(s);
				if (o is GameObject g) return Pick(g, t);
				return t.IsInstanceOfType(o) ? o : null;
			}
			if (v.ValueKind == JsonValueKind.Object) {
				object o = New(t);
				foreach (var p in v.EnumerateObject()) SetMember(o, p.Name, p.Value, root);
				return o;
			}
			if (t == typeof(object)) return v.ValueKind == JsonValueKind.Number ? v.GetDouble() : v.ToString();
			throw new FormatException("Prefab: cannot read " + v + " as " + t.Name + " for " + what);
		}
		internal static object New(Type t) {
			if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null) return Activator.CreateInstance(t, true);
			return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
		}
		static object Pick(GameObject g, Type t) {
			if (t.IsAssignableFrom(typeof(GameObject))) return g;
			if (t == typeof(Transform)) return g.tr;
			return typeof(Component).IsAssignableFrom(t) ? g.GetComponent(t) : null;
		}
	}

	static class Cloner {
		static readonly BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static Object Instantiate(Object original, (Vector3 pos, Quaternion rot)? at) {
			if (Object.Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src == null) {
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance));
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component, Component)>();
			GameObject clone;
			EngineHost.suspend++;
			try { clone = Copy(src, null, map, pairs); } finally { EngineHost.suspend--; }
			foreach (var (a, b) in pairs) CopyFields(a, b, map);
			clone._name = src._name + "(Clone)";
			if (at != null) { clone.tr.lp = at.Value.pos; clone.tr.lr = at.Value.rot; }
			foreach (var g in EngineHost.Subtree(clone)) { g.isTemplate = false; EngineHost.objects.Add(g); }
			if (clone.Live) EngineHost.Activate(clone);
			return original is Component oc ? map[oc] : clone;
		}

		static GameObject Copy(GameObject s, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs) {
			var g = new GameObject(s._name) { tag = s.tag, self = s.self };
			map[s] = g; map[s.tr] = g.tr;
			g.tr.lp = s.tr.lp; g.tr.lr = s.tr.lr; g.tr.ls = s.tr.ls;
			if (parent != null) { g.tr.parentT = parent; parent.children.Add(g.tr); }
			foreach (var c in s.components) {
				if (c is Transform || c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g; g.components.Add(n);
				if (c is Behaviour b) ((Behaviour)n).m_Enabled = b.m_Enabled;
				map[c] = n; pairs.Add((c, n));
			}
			foreach (var ch in s.tr.children) if (!ch.destroyed) Copy(ch.go, g.tr, map, pairs);
			return g;
		}

		static FieldInfo[] Serialized(Type type) {
			if (fieldCache.TryGetValue(type, out var fs)) return fs;
			var l = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(All))
					if (!f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType)) l.Add(f);
			return fieldCache[type] = l.ToArray();
		}
		static bool Serializable(Type t) {
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			if (t.IsValueType && t.Namespace == "UnityEngine") return true;
			return !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
		}
		static void CopyFields(object from, object to, Dictionary<Object, Object> map) {
			foreach (var f in Serialized(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
		}
		static object CopyValue(object v, Dictionary<Object, Object> map, int depth) {
			switch (v) {
				case null: return null;
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case string _: return v;
				case Array a: {
					var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
					return n;
				}
				case IList l when v.GetType().IsGenericType: {
					var n = (IList)Activator.CreateInstance(v.GetType());
					foreach (var x in l) n.Add(CopyValue(x, map, depth + 1));
					return n;
				}
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || (t.IsValueType && t.Namespace == "UnityEngine") || depth > 7) return v;
			object c = Prefab.New(t);
			foreach (var f in Serialized(t)) f.SetValue(c, CopyValue(f.GetValue(v), map, depth + 1));
			return c;
		}
	}
}

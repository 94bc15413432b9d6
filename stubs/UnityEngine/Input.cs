// Plain stand-in of the Unity engine: touch input (set by the host for one frame) and PlayerPrefs kept in a JSON file.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch {
		public Touch(TouchPhase phase, Vector2 position, Vector2 deltaPosition) {
			this.phase = phase; this.position = position; this.deltaPosition = deltaPosition;
		}
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
	}

	public static class Input {
		internal static readonly List<Touch> touchList = new List<Touch>();
		public static Touch[] touches => touchList.ToArray();
		public static int touchCount => touchList.Count;
		public static Touch GetTouch(int i) => touchList[i];
		public static void SetTouches(params Touch[] t) {
			touchList.Clear();
			touchList.AddRange(t);
		}
	}

	public static class PlayerPrefs {
		class Store { public Dictionary<string, int> ints { get; set; } = new(); public Dictionary<string, string> strings { get; set; } = new(); }
		static string _path = "PlayerPrefs.json";
		static Store s;
		public static string path { get => _path; set { _path = value; s = null; } }
		static Store S {
			get {
				if (s != null) return s;
				try { s = File.Exists(_path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(_path)) : null; }
				catch (JsonException e) { Debug.LogWarning("PlayerPrefs: unreadable " + _path + ": " + e.Message); }
				return s ??= new Store();
			}
		}
		public static bool HasKey(string k) => S.ints.ContainsKey(k) || S.strings.ContainsKey(k);
		public static int GetInt(string k) => S.ints.TryGetValue(k, out var v) ? v : 0;
		public static string GetString(string k) => S.strings.TryGetValue(k, out var v) ? v : "";
		/// <summary>
		/// Each setter writes the whole JSON file to disk at once, whereas Unity keeps PlayerPrefs
		/// changes in memory and writes them only on Save or when the application quits.
		/// </summary>
		public static void SetInt(string k, int v) { Drop(k); S.ints[k] = v; Save(); }
		public static void SetString(string k, string v) { Drop(k); S.strings[k] = v ?? ""; Save(); }
		static void Drop(string k) { S.ints.Remove(k); S.strings.Remove(k); }
		public static void Save() {
			string dir = Path.GetDirectoryName(Path.GetFullPath(_path));
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllText(_path, JsonSerializer.Serialize(S, new JsonSerializerOptions { WriteIndented = true }));
		}
	}
}

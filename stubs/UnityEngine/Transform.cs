// Plain stand-in of the Unity engine: Transform (hierarchy and TRS math).
using System.Collections.Generic;

namespace UnityEngine {
	public enum Space { World, Self }

	public class Transform : Component {
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		[SerializeField] internal Vector3 lp;
		[SerializeField] internal Quaternion lr = Quaternion.identity;
		[SerializeField] internal Vector3 ls = Vector3.one;

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 position {
			get => parentT == null ? lp : parentT.TransformPoint(lp);
			set => lp = parentT == null ? value : parentT.InverseTransformPoint(value);
		}
		public Quaternion rotation {
			get => parentT == null ? lr : parentT.rotation * lr;
			set => lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}
		/// <summary>
		/// Scales are multiplied axis by axis with rotations ignored. Under a rotated parent with
		/// non-uniform scale, the result can differ from Unity's lossyScale.
		/// </summary>
		public Vector3 lossyScale => parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls);
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 l = lp + lr * Vector3.Scale(ls, p);
			return parentT == null ? l : parentT.TransformPoint(l);
		}
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 q = parentT == null ? p : parentT.InverseTransformPoint(p);
			q = Quaternion.Inverse(lr) * (q - lp);
			return new Vector3(ls.x == 0 ? 0 : q.x / ls.x, ls.y == 0 ? 0 : q.y / ls.y, ls.z == 0 ? 0 : q.z / ls.z);
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;

		public Transform parent { get => parentT; set => SetParent(value, true); }
		public void SetParent(Transform p, bool worldPositionStays) {
			if (ReferenceEquals(p, parentT)) return;
			for (var t = p; t != null; t = t.parentT) if (ReferenceEquals(t, this)) { Debug.LogError("SetParent: a transform cannot be its own ancestor"); return; }
			bool wasLive = go.Live;
			Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			if (worldPositionStays) {
				position = pos; rotation = rot;
				if (p != null) { Vector3 s = p.lossyScale; ls = new Vector3(s.x == 0 ? 0 : scale.x / s.x, s.y == 0 ? 0 : scale.y / s.y, s.z == 0 ? 0 : scale.z / s.z); } else ls = scale;
			}
			if (!wasLive && go.Live) EngineHost.Activate(go);
			else if (wasLive && !go.Live) EngineHost.Deactivate(go);
		}
		public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];
		public void DetachChildren() { foreach (var c in children.ToArray()) c.parent = null; }
		public Transform Find(string path) {
			Transform t = this;
			foreach (var part in path.Split('/')) {
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (var c in t.children) if (!c.destroyed && c.go._name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) => Find(path);

		public void Translate(Vector3 v, Space space) => position += space == Space.Self ? TransformDirection(v) : v;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
		public void Rotate(Vector3 euler) => Rotate(euler, Space.Self);
		public void Rotate(Vector3 euler, Space space) => Apply(Quaternion.Euler(euler), space);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
		void Apply(Quaternion q, Space space) { if (space == Space.Self) lr = lr * q; else rotation = q * rotation; }
		public void LookAt(Transform target) { if (target != null) LookAt(target.position, Vector3.up); }
		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
		}
	}
}

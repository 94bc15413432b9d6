// Plain stand-in of the Unity engine: physics, camera, rendering, audio and animation holders (nothing is simulated, drawn or heard).
using System.Collections.Generic;

namespace UnityEngine {
	public enum ForceMode { Impulse = 1 }

	public struct Ray { }
	public struct RaycastHit {
		public Transform transform { get; }
	}
	public struct ContactPoint {
		public Vector3 point, normal;
		public ContactPoint(Vector3 point, Vector3 normal) { this.point = point; this.normal = normal; }
	}
	public class Collision {
		public Collision(GameObject gameObject, ContactPoint[] contacts) { this.gameObject = gameObject; this.contacts = contacts ?? new ContactPoint[0]; }
		public GameObject gameObject { get; }
		public ContactPoint[] contacts { get; }
	}

	public static class Physics {
		internal static readonly List<(Collider a, Collider b)> ignored = new List<(Collider, Collider)>();
		/// <summary>
		/// This stub always returns false with an empty hit, unlike Unity, which casts the ray
		/// against the scene's colliders.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) { hit = default; return false; }
		public static void IgnoreCollision(Collider a, Collider b) {
			if (!a || !b) { Debug.LogError("Physics.IgnoreCollision: a collider is null or destroyed"); return; }
			ignored.RemoveAll(p => p.a.destroyed || p.b.destroyed || Same(p, a, b));
			ignored.Add((a, b));
		}
		static bool Same((Collider a, Collider b) p, Collider a, Collider b) => (ReferenceEquals(p.a, a) && ReferenceEquals(p.b, b)) || (ReferenceEquals(p.a, b) && ReferenceEquals(p.b, a));
		public static bool IsIgnored(Collider a, Collider b) => ignored.Exists(p => Same(p, a, b));
	}

	public class Collider : Component {
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
	}
	public class BoxCollider : Collider { }

	public class Rigidbody : Component {
		public readonly List<(Vector3 force, ForceMode mode)> forces = new List<(Vector3, ForceMode)>();
		public Vector3 velocity;
		public void AddRelativeForce(Vector3 f, ForceMode mode) => forces.Add((transform.TransformDirection(f), mode));
	}

	public static class Screen {
		/// <summary>
		/// This stub fixes the size at 960 by 640 and lets code write it, unlike Unity, which
		/// reports the actual screen size and makes these read-only.
		/// </summary>
		public static int width = 960, height = 640;
	}

	public class Camera : Behaviour {
		public static Camera main { get { foreach (var g in GameObject.FindGameObjectsWithTag("MainCamera")) { var c = g.GetComponent<Camera>(); if (c != null && c.enabled) return c; } return null; } }
		public Ray ScreenPointToRay(Vector3 p) => new Ray();
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class TextAsset : Object {
		[SerializeField] string m_Text = "";
		public TextAsset() { }
		public TextAsset(string text) { m_Text = text ?? ""; }
		public string text => m_Text;
		public override string ToString() => m_Text;
	}
	public class Material : Object {
		public Texture mainTexture;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetColor(string prop, Color c) => colors[prop] = c;
	}
	public class Renderer : Component {
		[SerializeField] Material m_Material;
		public Material material { get { if (m_Material == null) m_Material = new Material(); return m_Material; } set => m_Material = value; }
	}

	public class AudioClip : Object { }
	public static class AudioListener { public static float volume = 1; }
	public class AudioSource : Behaviour {
		public bool ignoreListenerVolume;
		public void Play() { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
	}

	public class AnimationClip : Object { public float length = 1; }
	public class Animation : Behaviour {
		public AnimationClip clip = new AnimationClip { name = "default" };
		public readonly List<string> played = new List<string>();
		public bool Play() => Play(clip?.name);
		public bool Play(string n) { played.Add(n ?? ""); return true; }
		public void Stop() { }
	}

	public static class GUI {
		/// <summary>
		/// This stub always returns false, unlike Unity, which draws the button and returns true on
		/// the frame it is clicked.
		/// </summary>
		public static bool Button(Rect r, string text) => false;
	}
}

// Plain stand-in of the Unity engine: physics, camera, rendering, audio and animation holders (nothing is simulated, drawn or heard).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float d) => origin + direction * d;
	}
	public struct RaycastHit {
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform => collider?.transform;
		public Rigidbody rigidbody => collider?.go.rigidbody;
	}
	public struct ContactPoint {
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
		public ContactPoint(Vector3 point, Vector3 normal) { this.point = point; this.normal = normal; thisCollider = otherCollider = null; }
	}
	public class Collision {
		public Collision(GameObject gameObject, ContactPoint[] contacts) { this.gameObject = gameObject; this.contacts = contacts ?? new ContactPoint[0]; }
		public GameObject gameObject { get; }
		public ContactPoint[] contacts { get; }
		public Vector3 relativeVelocity;
		public Collider collider => gameObject?.collider;
		public Transform transform => gameObject?.transform;
		public Rigidbody rigidbody => gameObject?.rigidbody;
	}

	public static class Physics {
		internal static readonly List<(Collider a, Collider b)> ignored = new List<(Collider, Collider)>();
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public static bool Raycast(Ray ray, out RaycastHit hit) { hit = default; return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { hit = default; return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) { hit = default; return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity) => false;
		public static void IgnoreCollision(Collider a, Collider b) => IgnoreCollision(a, b, true);
		public static void IgnoreCollision(Collider a, Collider b, bool ignore) {
			if (!a || !b) { Debug.LogError("Physics.IgnoreCollision: a collider is null or destroyed"); return; }
			ignored.RemoveAll(p => p.a.destroyed || p.b.destroyed || Same(p, a, b));
			if (ignore) ignored.Add((a, b));
		}
		static bool Same((Collider a, Collider b) p, Collider a, Collider b) => (ReferenceEquals(p.a, a) && ReferenceEquals(p.b, b)) || (ReferenceEquals(p.a, b) && ReferenceEquals(p.b, a));
		public static bool IsIgnored(Collider a, Collider b) => ignored.Exists(p => Same(p, a, b));
	}

	public class Collider : Component {
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public bool isTrigger;
		public Rigidbody attachedRigidbody => go.rigidbody;
	}
	public class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }
	public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
	public class CapsuleCollider : Collider { public Vector3 center; public float radius = 0.5f, height = 2; }
	public class MeshCollider : Collider { public bool convex; }

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool isKinematic, useGravity = true, freezeRotation;
		public Vector3 force;
		public readonly List<(Vector3 force, ForceMode mode)> forces = new List<(Vector3, ForceMode)>();
		public Vector3 worldCenterOfMass => transform.TransformPoint(centerOfMass);
		public void AddForce(Vector3 f) => AddForce(f, ForceMode.Force);
		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z), ForceMode.Force);
		public void AddForce(Vector3 f, ForceMode mode) {
			forces.Add((f, mode)); force += f;
			if (mode == ForceMode.Impulse) velocity += f / (mass == 0 ? 1 : mass);
			else if (mode == ForceMode.VelocityChange) velocity += f;
		}
		public void AddRelativeForce(Vector3 f) => AddForce(transform.TransformDirection(f), ForceMode.Force);
		public void AddRelativeForce(Vector3 f, ForceMode mode) => AddForce(transform.TransformDirection(f), mode);
		public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force) { }
		public void Sleep() { velocity = angularVelocity = Vector3.zero; }
		public void WakeUp() { }
	}

	public static class Screen {
		public static int width = 960, height = 640;
		public static float dpi = 160;
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, orthographicSize = 5, depth;
		public bool orthographic;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);
		public int cullingMask = -1;
		public static Camera main { get { foreach (var g in GameObject.FindGameObjectsWithTag("MainCamera")) { var c = g.GetComponent<Camera>(); if (c != null && c.enabled) return c; } return null; } }
		public float aspect => (float)Screen.width / Screen.height;
		public Ray ScreenPointToRay(Vector3 p) {
			float nx = p.x / Screen.width * 2 - 1, ny = p.y / Screen.height * 2 - 1;
			if (orthographic) return new Ray(transform.TransformPoint(new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, 0)), transform.forward);
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Ray(transform.position, transform.TransformDirection(new Vector3(nx * t * aspect, ny * t, 1)));
		}
		public Vector3 WorldToScreenPoint(Vector3 w) {
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float nx = orthographic ? l.x / (orthographicSize * aspect) : l.x / (l.z * t * aspect), ny = orthographic ? l.y / orthographicSize : l.y / (l.z * t);
			return new Vector3((nx + 1) / 2 * Screen.width, (ny + 1) / 2 * Screen.height, l.z);
		}
	}

	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture { Texture2D() { } public Texture2D(int width, int height) { this.width = width; this.height = height; } }
	public class TextAsset : Object {
		[SerializeField] string m_Text = "";
		public TextAsset() { }
		public TextAsset(string text) { m_Text = text ?? ""; }
		public string text => m_Text;
		public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(m_Text);
		public override string ToString() => m_Text;
	}
	public class Shader : Object { public static Shader Find(string name) => new Shader { name = name }; }
	public class Material : Object {
		public Shader shader;
		public Texture mainTexture;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material() { }
		public Material(Material source) { if (source != null) { name = source.name; shader = source.shader; mainTexture = source.mainTexture; foreach (var kv in source.colors) colors[kv.Key] = kv.Value; } }
		public Material(Shader shader) { this.shader = shader; }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public void SetColor(string prop, Color c) => colors[prop] = c;
		public Color GetColor(string prop) => colors.TryGetValue(prop, out var c) ? c : Color.white;
		public bool HasProperty(string prop) => true;
	}
	public class Renderer : Component {
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public Material[] sharedMaterials = new Material[0];
		public Material sharedMaterial { get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null; set => sharedMaterials = new[] { value }; }
		public Material material { get { if (sharedMaterial == null) sharedMaterial = new Material(); return sharedMaterial; } set => sharedMaterial = value; }
		public Material[] materials { get => sharedMaterials; set => sharedMaterials = value ?? new Material[0]; }
		public bool castShadows, receiveShadows;
		public bool isVisible => m_Enabled && go.activeInHierarchy;
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class AudioClip : Object { public float length = 1; public int channels = 1, frequency = 44100; }
	public static class AudioListener { public static float volume = 1; public static bool pause; }
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, pitch = 1, time;
		public bool loop, mute, playOnAwake = true, ignoreListenerVolume;
		public readonly List<AudioClip> played = new List<AudioClip>();
		bool playing; double startedAt;
		public bool isPlaying => playing && enabled && go.activeInHierarchy && (loop || clip == null || Time.now - startedAt < clip.length);
		public void Play() { if (clip == null) return; playing = true; startedAt = Time.now; played.Add(clip); }
		public void Play(ulong delay) => Play();
		public void Stop() => playing = false;
		public void Pause() => playing = false;
		public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1);
		public void PlayOneShot(AudioClip c, float volumeScale) { if (c != null) played.Add(c); }
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public class AnimationClip : Object { public float length = 1; public WrapMode wrapMode; }
	public class AnimationState {
		public string name; public AnimationClip clip;
		public float speed = 1, time, weight = 1; public bool enabled; public WrapMode wrapMode;
		public float length => clip != null ? clip.length : 1;
		public float normalizedTime { get => time / length; set => time = value * length; }
	}
	public class Animation : Behaviour {
		public AnimationClip clip = new AnimationClip { name = "default" };
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		public List<AnimationClip> clips = new List<AnimationClip>();
		public readonly List<string> played = new List<string>();
		string current; double startedAt;
		AnimationClip Clip(string n) => n == null || (clip != null && clip.name == n) ? clip : clips.Find(c => c != null && c.name == n);
		public AnimationState this[string n] { get { var c = Clip(n); return c == null && n != null ? null : new AnimationState { name = n, clip = c ?? clip, enabled = current == n, time = current == n ? (float)(Time.now - startedAt) : 0 }; } }
		public bool Play() => Play(clip?.name);
		public bool Play(string n) { current = n ?? ""; startedAt = Time.now; played.Add(current); return true; }
		public bool Play(string n, PlayMode mode) => Play(n);
		public void CrossFade(string n) => Play(n);
		public void CrossFade(string n, float fade) => Play(n);
		public void Stop() => current = null;
		public void Stop(string n) { if (current == n) current = null; }
		public void AddClip(AnimationClip c, string n) { if (c != null) { c.name = n; clips.Add(c); } }
		bool Running(string n) {
			if (current == null || (n != null && current != n)) return false;
			var c = Clip(current) ?? clip;
			var mode = c != null && c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode;
			return mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever || Time.now - startedAt < (c?.length ?? 1);
		}
		public bool isPlaying => Running(null);
		public bool IsPlaying(string n) => Running(n);
	}
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class Light : Behaviour { public Color color = Color.white; public float intensity = 1, range = 10; }
	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public bool loop = true, playOnAwake = true;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public static class GUI {
		public static bool Button(Rect r, string text) => false;
		public static void Label(Rect r, string text) { }
		public static void Box(Rect r, string text) { }
	}
}

// Stand-in for the Unity engine (UnityEngine): transforms, physics, rendering components and the
// static services (Time, Input, PlayerPrefs, Application, Screen, Social) that the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentT;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get => parentT;
			set
			{
				var p = position;
				parentT?.children.Remove(this);
				parentT = value;
				value?.children.Add(this);
				position = p;
			}
		}
		public Transform GetChild(int index) => children[index];

		public Vector3 position
		{
			// Only the parent's position is added, unlike Unity, which also applies the parent's
			// rotation and scale to the local position.
			get => parentT == null ? localPosition : parentT.position + localPosition;
			set => localPosition = parentT == null ? value : value - parentT.position;
		}
		public Quaternion rotation
		{
			get => parentT == null ? localRotation : parentT.rotation * localRotation;
			set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}

	public enum ForceMode { Force, Acceleration }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;
		public float drag, mass = 1;
		public Vector3 position { get => transform.position; set => transform.position = value; }

		public void AddForce(Vector3 force, ForceMode mode) =>
			velocity += (mode == ForceMode.Force ? force / mass : force) * (float)Host.Step;

		internal void Move(float dt)
		{
			if (isKinematic) return;
			velocity *= Math.Max(0, 1 - drag * dt);
			position += velocity * dt;
		}
	}

	public class PhysicMaterial : Object { }

	/// <summary>An axis-aligned box centred on its transform, |localScale| in size.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public PhysicMaterial material;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parent) if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
				return null;
			}
		}

		internal bool Hit(Ray ray, out float distance)
		{
			Vector3 c = transform.position, s = transform.localScale;
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i] - c[i], d = ray.direction[i], half = Math.Abs(s[i]) / 2;
				if (Math.Abs(d) < 1e-9f) { if (Math.Abs(o) > half) { distance = 0; return false; } continue; }
				float t1 = (-half - o) / d, t2 = (half - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far;
		}
	}

	public class Collision
	{
		public Collider collider;
		public Collision(Collider collider) { this.collider = collider; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>
		/// A ray whose origin lies inside a box hits it at distance 0 here, unlike Unity, whose
		/// raycasts do not detect colliders the ray starts inside.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default;
			var hits = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled);
			foreach (var c in hits)
				if (c.Hit(ray, out var d) && (hitInfo.collider == null || d < hitInfo.distance)) hitInfo = new RaycastHit { collider = c, distance = d };
			return hitInfo.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect => Screen.width / (float)Screen.height;

		/// <summary>
		/// Every camera is treated as orthographic here, unlike Unity, whose cameras can use
		/// perspective.
		/// </summary>
		public Vector3 ViewportToWorldPoint(Vector3 p) =>
			transform.position + transform.rotation * new Vector3((p.x - 0.5f) * 2 * orthographicSize * aspect, (p.y - 0.5f) * 2 * orthographicSize, p.z);
		public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(p), transform.forward);
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		Material shared;
		public Material material { get => shared ??= new Material(); set => shared = value; }
		/// <summary>
		/// Both properties give the same object here, unlike Unity, where reading material makes a
		/// copy of the shared material for this renderer.
		/// </summary>
		public Material sharedMaterial { get => material; set => shared = value; }
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class ParticleSystem : Component
	{
		public float duration = 1;
		double started = double.NegativeInfinity;
		public void Play() => started = Host.now;
		public bool isPlaying => Host.now < started + duration;
	}

	public class Animator : Behaviour
	{
		public readonly List<string> triggers = new List<string>();
		public void SetTrigger(string name) => triggers.Add(name);
	}

	public class GUITexture : Behaviour { }

	public static class Time
	{
		public static float timeScale = 1;
		public static float time => (float)Host.now;
		public static float deltaTime => (float)(Host.FrameTime * timeScale);
	}

	public enum KeyCode { A, D, S, W, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>Input as the host sets it: held keys, this frame's presses, the mouse and the touches.</summary>
	public static class Input
	{
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static bool mouseButtonDown, mouseButtonUp;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		/// <summary>
		/// The button number is ignored here, unlike Unity, which tracks each mouse button on its
		/// own.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => mouseButtonDown;
		public static bool GetMouseButtonUp(int button) => mouseButtonUp;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static int GetInt(string key) => prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static string GetString(string key) => prefs.TryGetValue(key, out var v) && v is string s ? s : "";
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();
	}

	public static class Application
	{
		public static string loadedLevelName, openedURL;
		public static bool quit;
		public static bool isEditor => false;
		public static int targetFrameRate;
		public static readonly string persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-data-" + Environment.ProcessId);

		/// <summary>
		/// Only the name is recorded here, unlike Unity, which unloads the current scene's objects
		/// and loads the named scene.
		/// </summary>
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Debug.Log("LoadLevel " + name);
		}

		public static void OpenURL(string url)
		{
			openedURL = url;
			Debug.Log("OpenURL " + url);
		}

		public static void Quit()
		{
			quit = true;
			foreach (var b in GameObject.all.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList())) Host.Send(b, "OnApplicationQuit");
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 800 by 480 here, unlike Unity, which reports the real display or
		/// window.
		/// </summary>
		public static int width => 800;
		public static int height => 480;
		public static bool fullScreen;
	}

	/// <summary>Forwards to the active social platform.</summary>
	public static class Social
	{
		public static ISocialPlatform Active;
		public static ILocalUser localUser => Active.localUser;
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}
}

// Stand-in for the rest of the Unity engine that the scripts call (namespace UnityEngine): math,
// time, input, PlayerPrefs, Application, Resources, physics, camera, audio, animation, gizmos and
// the Android bridge. Nothing is drawn or heard: every effect a player would see or hear is printed.
using System;
using System.Linq;
using Num = System.Numerics;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		internal Vector3(Num.Vector3 v) : this(v.X, v.Y, v.Z) { }
		internal Num.Vector3 V { get { return new Num.Vector3(x, y, z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.V + b.V); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.V - b.V); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.V * d); }
		public static float Distance(Vector3 a, Vector3 b) { return Num.Vector3.Distance(a.V, b.V); }
		public override string ToString() { return string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;

		internal Quaternion(Num.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
		Num.Quaternion Q { get { return new Num.Quaternion(x, y, z, w); } }

		public static Quaternion identity { get { return new Quaternion(Num.Quaternion.Identity); } }

		// The engine turns around z, then x, then y: the same order as yaw, pitch and roll here.
		public static Quaternion Euler(float x, float y, float z) {
			return new Quaternion(Num.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180));
		}

		public static Quaternion LookRotation(Vector3 forward) {
			float yaw = MathF.Atan2(forward.x, forward.z), pitch = -MathF.Atan2(forward.y, MathF.Sqrt(forward.x * forward.x + forward.z * forward.z));
			return new Quaternion(Num.Quaternion.CreateFromYawPitchRoll(yaw, pitch, 0));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) { return new Quaternion(Num.Quaternion.Slerp(a.Q, b.Q, Math.Clamp(t, 0, 1))); }
		public static Quaternion Inverse(Quaternion q) { return new Quaternion(Num.Quaternion.Inverse(q.Q)); }
		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.Q * b.Q); }
		public static Vector3 operator *(Quaternion q, Vector3 v) { return new Vector3(Num.Vector3.Transform(v.V, q.Q)); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString() { return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
	}

	public struct Ray {
		public Vector3 origin, direction;
		/// <summary>
		/// The direction is stored as given here, while Unity's Ray constructor normalizes it.
		/// Raycast normalizes its own copy.
		/// </summary>
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}

	public class Collider : Component { }

	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	public static class Physics {
		// The nearest sphere collider, centred on its object, that the ray meets within the distance.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit { distance = maxDistance };
			Num.Vector3 d = Num.Vector3.Normalize(ray.direction.V);
			// The radius is used as set, ignoring the object's scale, unlike Unity, where a sphere
			// collider grows with its transform's largest scale.
			foreach (SphereCollider c in Host.Objects.SelectMany(g => g.components).OfType<SphereCollider>()) {
				Num.Vector3 toCentre = c.transform.position.V - ray.origin.V;
				float along = Num.Vector3.Dot(toCentre, d), off = toCentre.LengthSquared() - along * along;
				float at = along - MathF.Sqrt(c.radius * c.radius - off);
				if (off <= c.radius * c.radius && at >= 0 && at <= hitInfo.distance) {
					hitInfo = new RaycastHit { collider = c, distance = at };
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;

		public static Camera main { get { return Host.Objects.Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); } }

		// A 16:9 view: the viewport's centre (0.5, 0.5) looks straight ahead.
		public Ray ViewportPointToRay(Vector3 position) {
			float h = MathF.Tan(fieldOfView * MathF.PI / 360);
			return new Ray(transform.position, transform.rotation * new Vector3((2 * position.x - 1) * h * 16 / 9, (2 * position.y - 1) * h, 1));
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public float volume = 1;

		public void PlayOneShot(AudioClip clip) { Host.Print("sound: " + clip.name + " at volume " + volume); }
	}

	public class Animation : Behaviour {
		public void Play(string animation) { Host.Print("animation: " + gameObject.name + " plays " + animation); }
		public void Blend(string animation) { Host.Print("animation: " + gameObject.name + " blends in " + animation); }
		public void Stop() { Host.Print("animation: " + gameObject.name + " stops"); }
		public void Stop(string name) { Host.Print("animation: " + gameObject.name + " stops " + name); }
	}

	public static class Gizmos {
		public static Color color;

		public static void DrawCube(Vector3 center, Vector3 size) { Host.Print("gizmo: cube at " + center + " size " + size + " " + color); }
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
	}

	/// <summary>
	/// Only these two keys exist here, unlike Unity's full KeyCode list.
	/// </summary>
	public enum KeyCode { Escape, F }

	// A key pressed for the host's next frame is down and held for that frame.
	public static class Input {
		public static bool GetKey(KeyCode key) { return Host.keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key); }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		public static bool HasKey(string key) { return Host.prefs.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return Host.prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return Host.prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static void SetInt(string key, int value) { Host.prefs[key] = value; }
		public static void SetFloat(string key, float value) { Host.prefs[key] = value; }
	}

	public static class Application {
		public static int loadedLevel;

		// A level loads at the end of the frame.
		public static void LoadLevel(string name) { Host.nextScene = name; }
		public static void LoadLevel(int index) { Host.nextScene = index; }
		public static void Quit() { Host.quit = true; Host.Print("quit"); }
		public static void OpenURL(string url) { Host.Print("open URL: " + url); }
	}

	public static class Resources {
		public static Object Load(string path) { return Host.prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null; }
		/// <summary>
		/// Does nothing here. Unity frees assets that are no longer referenced and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class Random {
		/// <summary>
		/// max itself is never returned here, as NextDouble stays below 1, while Unity's float
		/// Range can return max. The host's generator is seeded with 0, so runs repeat.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)Host.random.NextDouble() * (max - min); }
	}

	public static class Debug {
		public static void Log(object message) { Host.Print("log: " + message); }
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	// The Android bridge. There is no JVM here: each construction, call and static call is printed
	// with its class, method and arguments, and an object that a call returns can be called on.
	public class AndroidJavaObject : IDisposable {
		internal string label;

		internal AndroidJavaObject() { }

		public AndroidJavaObject(string className, params object[] args) {
			label = "new " + className + "(" + Args(args) + ")";
			Host.Print("android: " + label);
		}

		public void Call(string methodName, params object[] args) { Host.Print("android: " + label + "." + methodName + "(" + Args(args) + ")"); }
		public void Dispose() { }

		internal static string Args(object[] args) { return string.Join(", ", args.Select(a => a is AndroidJavaObject o ? o.label : a)); }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) { label = className; }

		public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(label + "." + methodName + "(" + Args(args) + ")"); }
		public T GetStatic<T>(string fieldName) { return Result<T>(label + "." + fieldName); }

		static T Result<T>(string what) {
			Host.Print("android: " + what);
			// A call typed as any other type gives that type's default (null, 0 or false) here,
			// where Unity returns the value from Java.
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject { label = what } : default(T);
		}
	}
}

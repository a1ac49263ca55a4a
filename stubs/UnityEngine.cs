// Stand-in for the Unity engine (namespace UnityEngine), not Unity itself: game objects, components
// and the way the engine runs scripts (Awake, OnEnable, Start, Update, Invoke, coroutines on scaled
// time, SendMessage, Destroy at the end of the frame, scenes, prefabs). Host is this stand-in's own
// API, with which the example and the tests register scenes and prefabs and step frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) { bool an = !a, bn = !b; return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Only a prefab made by Host.Prefab can be copied here, by running its build on a
			// fresh object. Unity's Instantiate also clones scene objects and components.
			GameObject prefab = (GameObject)original, copy = null;
			Host.Build(() => {
				copy = new GameObject(prefab.name + "(Clone)");
				prefab.build(copy);
				copy.transform.position = position;
				copy.transform.rotation = rotation;
			});
			Host.Print("shown: " + copy.name);
			return copy;
		}

		public static void Destroy(Object obj, float t = 0) { Host.destroys.Add(new Host.Timer { target = obj, at = Host.time + t }); }

		/// <summary>
		/// The cast takes only a game object. Unity also accepts a component and keeps that
		/// component's game object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).keep = true; }

		public static T FindObjectOfType<T>() where T : Object {
			return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault(c => c);
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		internal readonly List<Component> components = new List<Component>();
		internal readonly Action<GameObject> build;
		internal bool keep;

		public GameObject(string name) : this(name, null) { }

		// A prefab is an asset, outside the scene: build makes each working copy of it.
		internal GameObject(string name, Action<GameObject> build) {
			this.name = name;
			this.build = build;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if (build == null) {
				Host.objects.Add(this);
			}
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			activeSelf = value;
			// Deactivating calls no OnDisable here, unlike Unity.
			if (!was && activeInHierarchy) {
				Host.Wake(this);
			}
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			Host.pending.Add(c);
			if (Host.building == 0) {
				Host.Build(() => { });
			}
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>
		/// Only an exact name matches here. Unity also reads a name containing '/' as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		public static GameObject FindWithTag(string tag) { return Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			bool found = false;
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList()) {
				found |= Host.Call(m, methodName, value);
			}
			if (!found && options == SendMessageOptions.RequireReceiver) {
				Host.Print("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, null, options); }
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				bool was = isEnabled;
				isEnabled = value;
				// Disabling calls no OnDisable here, unlike Unity.
				if (value && !was) {
					Host.Wake(this);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Timer { owner = this, method = methodName, at = Host.time + time }); }
		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(t => t.owner == this && t.method == methodName); }
		/// <summary>
		/// Returns nothing here, where Unity returns a Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { Host.Resume(new Host.Timer { owner = this, routine = routine }); }
	}

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// As in the engine, a new parent keeps the world position and rotation.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			// Parent scale plays no part here. Unity scales a child's offset by its parents'
			// localScale, and this stub does not.
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class HideInInspector : Attribute { }

	public static class Host {
		// Each frame is 1/32 s of game time at time scale 1, a step that adds up exactly.
		public const float frame = 1f / 32;
		public static Action<string> Output = Console.WriteLine;
		public static bool quit;

		internal class Timer {
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public Object target;
			public double at;
			public int frame;
		}

		internal static double time;
		internal static int frameCount, building;
		internal static object nextScene;
		internal static System.Random random = new System.Random(0);
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> pending = new List<Component>();
		internal static readonly List<Timer> invokes = new List<Timer>(), routines = new List<Timer>(), destroys = new List<Timer>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static IReadOnlyDictionary<string, object> Prefs { get { return prefs; } }
		public static List<GameObject> Objects { get { return objects.Where(g => g.activeInHierarchy).ToList(); } }

		public static void Print(string line) { Output(line); }

		// Scenes are numbered in the order they are registered.
		public static void Scene(string name, Action build) { scenes.Add((name, build)); }

		public static GameObject Prefab(string name, Action<GameObject> build) { return prefabs[name] = new GameObject(name, build); }

		public static void Press(KeyCode key) { keys.Add(key); }

		public static void Run(float seconds) {
			for (int i = 0; i < Math.Ceiling(seconds / frame - 1e-6); i++) {
				Step();
			}
		}

		public static void Reset() {
			objects.Clear(); pending.Clear(); invokes.Clear(); routines.Clear(); destroys.Clear();
			prefabs.Clear(); prefs.Clear(); keys.Clear(); scenes.Clear();
			time = 0; frameCount = 0; nextScene = null; quit = false;
			Time.timeScale = 1;
			random = new System.Random(0);
		}

		public static void Step() {
			frameCount++;
			Time.deltaTime = frame * Time.timeScale;
			time += Time.deltaTime;
			foreach (MonoBehaviour m in Scripts().Where(m => !m.started)) {
				if (Running(m)) {
					m.started = true;
					Call(m, "Start");
				}
			}
			foreach (MonoBehaviour m in Scripts().Where(m => m.started)) {
				if (Running(m)) {
					Call(m, "Update");
				}
			}
			foreach (Timer t in invokes.Where(t => t.at <= time).ToList()) {
				invokes.Remove(t);
				if (t.owner) {
					Call(t.owner, t.method);
				}
			}
			foreach (Timer t in routines.Where(t => t.at <= time && t.frame < frameCount).ToList()) {
				routines.Remove(t);
				if (t.owner && t.owner.gameObject.activeInHierarchy) {
					Resume(t);
				}
			}
			keys.Clear();
			foreach (Timer t in destroys.Where(t => t.at <= time).ToList()) {
				destroys.Remove(t);
				Kill(t.target, true);
			}
			if (nextScene != null) {
				Load();
			}
		}

		static List<MonoBehaviour> Scripts() { return objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList(); }

		static bool Running(MonoBehaviour m) { return m && m.enabled && m.gameObject.activeInHierarchy; }

		// Loading keeps the objects marked DontDestroyOnLoad, with their children.
		static void Load() {
			object scene = nextScene;
			nextScene = null;
			int index = scene is int i ? i : scenes.FindIndex(s => s.name == (string)scene);
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) {
				Kill(g, false);
			}
			Application.loadedLevel = index;
			Print("scene loaded: " + scenes[index].name);
			Build(scenes[index].build);
		}

		static void Kill(Object o, bool print) {
			if (!o) {
				return;
			}
			// Destruction calls no OnDisable or OnDestroy here, unlike Unity.
			o.destroyed = true;
			// A destroyed component stays in its object's component list here, so GetComponent can
			// still return it, as an object equal to null. Unity no longer lists it.
			if (o is GameObject g) {
				if (print) {
					Print("removed: " + g.name);
				}
				g.transform.parent?.children.Remove(g.transform);
				foreach (Component c in g.components) {
					c.destroyed = true;
				}
				objects.Remove(g);
				foreach (Transform child in g.transform.children.ToList()) {
					Kill(child.gameObject, false);
				}
			}
		}

		// Objects made inside build wake together when it ends, as a loaded scene or a new copy of a
		// prefab does: Awake, then OnEnable, for each component on an active object.
		internal static void Build(Action build) {
			building++;
			try {
				build();
			} finally {
				building--;
			}
			if (building == 0) {
				List<Component> woken = pending.ToList();
				pending.Clear();
				woken.ForEach(Wake);
			}
		}

		internal static void Wake(GameObject g) {
			g.components.ToList().ForEach(Wake);
			foreach (Transform child in g.transform.children.ToList()) {
				if (child.gameObject.activeSelf) {
					Wake(child.gameObject);
				}
			}
		}

		internal static void Wake(Component c) {
			MonoBehaviour m = c as MonoBehaviour;
			if (building > 0 || !m || !m.gameObject.activeInHierarchy) {
				return;
			}
			if (!m.awoken) {
				m.awoken = true;
				Call(m, "Awake");
			}
			if (m.enabled) {
				Call(m, "OnEnable");
			}
		}

		internal static void Resume(Timer t) {
			try {
				if (!t.routine.MoveNext()) {
					return;
				}
			} catch (Exception e) {
				Print("error: " + e.GetType().Name + ": " + e.Message + " in a coroutine of " + t.owner.GetType().Name);
				return;
			}
			t.at = time + (t.routine.Current is WaitForSeconds w ? w.seconds : 0);
			t.frame = frameCount;
			routines.Add(t);
		}

		// Calls a script's method by name, private or static ones too; false when it has none. As in
		// the engine, an exception in a script is printed and the frame goes on.
		internal static bool Call(MonoBehaviour target, string name, object arg = null) {
			if (!methods.TryGetValue((target.GetType(), name), out MethodInfo method)) {
				method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				methods[(target.GetType(), name)] = method;
			}
			if (method == null) {
				return false;
			}
			ParameterInfo[] ps = method.GetParameters();
			try {
				method.Invoke(method.IsStatic ? null : target, ps.Length == 0 ? null : new[] { arg == null ? null : Convert.ChangeType(arg, ps[0].ParameterType) });
			} catch (TargetInvocationException e) {
				Print("error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + target.GetType().Name + "." + name);
			}
			return true;
		}
	}
}

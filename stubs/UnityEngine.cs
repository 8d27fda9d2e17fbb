// Plain stand-in for the Unity engine: renders, simulates and plays nothing; keeps the scene, runs the scripts frame by frame and prints what would be seen or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// Base of everything in a scene.
	/// </summary>
	public class Object {
		public string name;

		public static Object FindObjectOfType(Type type) {
			return GameObject.Active().SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}

		public static void Destroy(Object obj) {
			GameObject.scene.Remove(obj as GameObject);
		}
	}

	/// <summary>
	/// A part of a GameObject.
	/// </summary>
	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component { public bool enabled = true; }
	public class Canvas : Behaviour {}
	public class Collider : Component {}
	public class Collision {}
	public class AudioClip : Object {}
	public class Rigidbody : Component { public RigidbodyConstraints constraints; }
	public class Transform : Component { public Vector3 position; public Transform parent; }
	public enum RigidbodyConstraints { None, FreezeAll }
	public enum KeyCode { None, Escape }
	public enum RuntimePlatform { Android, IPhonePlayer }

	public struct Vector3 { public float x, y, z; }

	/// <summary>
	/// An object of the scene: a name, a tag, a transform and its components.
	/// </summary>
	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		bool active = true;
		public string tag;
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		internal static IEnumerable<GameObject> Active() {
			return scene.Where(g => g.active).ToList();
		}

		public void SetActive(bool value) {
			active = value;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		// For the host: what a scene file would hold.
		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		// For the host: what the physics reports, to each script of this object.
		public void SendMessage(string method, object value) {
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>()) {
				script.Call(method, value);
			}
		}

		// A name, or a "/Root/Child/Leaf" path.
		public static GameObject Find(string path) {
			string[] names = path.Split('/');
			return Active().FirstOrDefault(g => Matches(g.transform, names, names.Length - 1));
		}

		static bool Matches(Transform t, string[] names, int i) {
			if (i < 0 || names[i] == "") {
				return i < 0 || t == null;
			}
			return t != null && t.gameObject.name == names[i] && Matches(t.parent, names, i - 1);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Active().FirstOrDefault(g => g.tag == tag);
		}
	}

	/// <summary>
	/// A script: Unity's messages are called by name, and coroutines wait in game time.
	/// </summary>
	public class MonoBehaviour : Behaviour {
		static Dictionary<IEnumerator, double> routines = new Dictionary<IEnumerator, double>();
		static double now;
		bool awake, started;

		internal object Call(string method, object value = null) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m == null ? null : m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		}

		public void StartCoroutine(string method) {
			StartCoroutine((IEnumerator)Call(method));
		}

		public void StartCoroutine(IEnumerator routine) {
			Step(routine);
		}

		// Runs a coroutine to its next wait.
		static void Step(IEnumerator routine) {
			if (routine.MoveNext()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				routines[routine] = now + (wait == null ? 0 : wait.seconds);
			}
		}

		// For the host: one frame. A requested level first replaces the scene.
		public static void RunFrame(float seconds) {
			string level = Application.requested;
			if (level != null) {
				Application.requested = null;
				GameObject.scene.Clear();
				routines.Clear();
				Application.loadedLevel = Array.IndexOf(Application.levels, level);
				Console.WriteLine("Load level " + level);
				Application.build(level);
			}
			Func<List<MonoBehaviour>> scripts = () => GameObject.Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour s in scripts().Where(s => !s.awake)) {
				s.awake = true;
				s.Call("Awake");
			}
			foreach (MonoBehaviour s in scripts().Where(s => !s.started)) {
				s.started = true;
				s.Call("Start");
			}
			scripts().ForEach(s => s.Call("Update"));
			Input.heldKey = KeyCode.None;
			now += seconds * Time.timeScale;
			foreach (var r in routines.Where(r => r.Value <= now).ToList()) {
				routines.Remove(r.Key);
				Step(r.Key);
			}
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// Prints each clip it plays.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume;
		public bool loop, isPlaying;

		public void Play() {
			isPlaying = true;
			PlayClipAtPoint(clip, transform.position);
		}

		public void Stop() {
			isPlaying = false;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			Console.WriteLine("Play " + clip.name);
		}
	}

	public static class Time { public static float timeScale = 1; }
	public static class Screen { public static int width = 800, height = 480; }

	public static class Input {
		// For the host: the key held down for one frame.
		public static KeyCode heldKey;

		public static bool GetKey(KeyCode key) { return key == heldKey; }
		public static bool GetKeyDown(KeyCode key) { return key == heldKey; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key) { return values.GetValueOrDefault(key); }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	/// <summary>
	/// A requested level replaces the scene at the start of the next frame.
	/// </summary>
	public static class Application {
		// For the host: the build's scene list, and the builder that makes a scene by name.
		public static string[] levels;
		public static Action<string> build;
		internal static string requested;
		public static int loadedLevel;
		public static RuntimePlatform platform;
		public static bool isEditor;

		public static void LoadLevel(string name) { requested = name; }
		public static void LoadLevel(int index) { requested = levels[index]; }
		public static void OpenURL(string url) { Console.WriteLine("Open " + url); }
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour { public string text; }
}

namespace UnityEngine.Advertisements {

	/// <summary>
	/// Unity Ads: ready once initialized; showing an ad prints it.
	/// </summary>
	public static class Advertisement {
		static bool initialized;

		public static void Initialize(string appId, bool testMode) {
			initialized = true;
			Console.WriteLine("Unity Ads initialized with " + appId);
		}

		public static bool isReady() { return initialized; }
		public static void Show() { Console.WriteLine("Unity Ads ad shows"); }
	}
}

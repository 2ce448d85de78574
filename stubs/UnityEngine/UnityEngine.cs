// Stand-in for the Unity engine (namespace UnityEngine), not Unity's code: only the members that this game, its
// plug-in stand-ins and the start call, doing what Unity does with them, and Application.RunFrame, one frame of the
// loop that Unity itself runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class Object {
		public virtual string name { get; set; }

		// A deep copy of the GameObject: its children and components, each copy bound to its new GameObject.
		public static Object Instantiate(Object original, Transform parent) {
			return copy((GameObject)original, original.name + "(Clone)", parent);
		}

		static GameObject copy(GameObject o, string name, Transform parent) {
			GameObject g = new GameObject(name);
			g.components.Clear();
			foreach (Component c in o.components) g.attach(c.copy());
			g.SetActive(o.activeSelf);
			g.transform.parent = parent;
			foreach (Transform t in o.transform) copy(t.gameObject, t.name, g.transform);
			return g;
		}

		public static void Destroy(Object obj) {
			GameObject g = (GameObject)obj;
			g.destroyed = true;
			g.transform.parent = null;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool destroyed;
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			AddComponent<Transform>();
		}

		public void SetActive(bool value) { activeSelf = value; }

		internal bool alive { get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.alive); } }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) { return attach((Component)Activator.CreateInstance(type)); }

		internal Component attach(Component c) {
			c.gameObject = this;
			if (c is Transform) {
				// a RectTransform takes the place of the Transform, as in Unity
				components.Remove(transform);
				transform = (Transform)c;
			}
			components.Add(c);
			if (c is MonoBehaviour) Application.behaviours.Add((MonoBehaviour)c);
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		internal virtual Component copy() { return (Component)MemberwiseClone(); }
	}

	public class Transform : Component, IEnumerable {
		public Vector3 localPosition;
		List<Transform> children = new List<Transform>();
		Transform _parent;

		public Transform parent {
			get { return _parent; }
			set {
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Transform FindChild(string name) { return children.Find(c => c.name == name); }

		public Transform Find(string name) { return FindChild(name); }

		public IEnumerator GetEnumerator() { return children.GetEnumerator(); }

		internal override Component copy() {
			Transform t = (Transform)base.copy();
			t.children = new List<Transform>();
			t._parent = null;
			return t;
		}
	}

	public class RectTransform : Transform {}

	public class MonoBehaviour : Component {
		public void StartCoroutine(IEnumerator routine) { Application.resume(routine); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Sprite : Object {}

	public class AudioClip : Object {}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1);
		public bool enabled = true;
	}

	public class CanvasGroup : Component {
		public float alpha = 1;
	}

	// No sound: the state is kept.
	public class AudioSource : Component {
		public float volume = 1;
		public AudioClip clip;
		public bool loop;
		public void Play() {}
		public void Stop() {}
		public void PlayOneShot(AudioClip clip) {}
	}

	// A 720x1280 screen, one world unit a pixel, the origin at its centre.
	public class Camera {
		public static Camera main = new Camera();
		public Vector3 ScreenToWorldPoint(Vector3 position) { return new Vector3(position.x - 360, position.y - 640, position.z); }
	}

	public enum KeyCode { Escape }

	// What the start presses is down for the next frame only.
	public static class Input {
		public static Vector3 mousePosition;
		static bool mouse;
		static KeyCode? key;

		public static void Touch(Vector3 position) { mousePosition = position; mouse = true; }
		public static void Press(KeyCode k) { key = k; }
		public static bool GetMouseButtonDown(int button) { return mouse; }
		public static bool GetKeyDown(KeyCode k) { return key == k; }
		internal static void release() { mouse = false; key = null; }
	}

	public static class Time {
		public static float time;
		public static float deltaTime = 1f / 60;
		public static int frameCount;
	}

	public enum RuntimePlatform { Android }

	public static class Application {
		public static int targetFrameRate;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string persistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA") ?? ".";
		public static bool isQuitting { get; private set; }
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static List<KeyValuePair<IEnumerator, float>> routines = new List<KeyValuePair<IEnumerator, float>>();

		public static void Quit() { isQuitting = true; }

		// One frame of 1/60 s: Start (once) and Update of the behaviours whose object and parents are active, then the coroutines that are due.
		public static void RunFrame() {
			Time.frameCount++;
			Time.time = Time.frameCount * Time.deltaTime;
			foreach (MonoBehaviour m in behaviours.ToArray()) {
				if (!m.gameObject.alive) continue;
				if (started.Add(m)) call(m, "Start");
				call(m, "Update");
			}
			foreach (KeyValuePair<IEnumerator, float> r in routines.ToArray()) {
				if (r.Value <= Time.time) {
					routines.Remove(r);
					resume(r.Key);
				}
			}
			Input.release();
		}

		static void call(MonoBehaviour m, string method) {
			MethodInfo f = m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null) f.Invoke(m, null);
		}

		// Runs the coroutine to its next yield: null waits for the next frame, WaitForSeconds for that much game time.
		internal static void resume(IEnumerator routine) {
			if (routine.MoveNext()) {
				WaitForSeconds w = routine.Current as WaitForSeconds;
				routines.Add(new KeyValuePair<IEnumerator, float>(routine, Time.time + (w == null ? 0 : w.seconds)));
			}
		}
	}

	// Kept in the file prefs.txt in Application.persistentDataPath.
	public static class PlayerPrefs {
		static string path = Path.Combine(Application.persistentDataPath, "prefs.txt");
		static Dictionary<string, int> prefs = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) {
			int value;
			return prefs.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { prefs[key] = value; }

		public static void Save() { File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value)); }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	// An asset is the file Resources/<path>.png beside the program; a missing one is null.
	public static class Resources {
		public static T Load<T>(string path) where T : Object, new() {
			return File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new T { name = path } : null;
		}
	}
}

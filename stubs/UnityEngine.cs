// A plain stand-in for the Unity engine: the members src/ calls, and Engine, which a host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
public class Object {
	internal bool destroyed;
	public string name;
	public static implicit operator bool(Object o) => o != null && !o.destroyed;
	public static void Destroy(Object o) => Engine.dead.Add(o);
	/// <summary>
	/// The stub casts to Component, so passing a GameObject throws, unlike Unity, which accepts any
	/// Object.
	/// </summary>
	public static void DontDestroyOnLoad(Object o) => ((Component)o).gameObject.kept = true;
}

public class GameObject : Object {
	internal bool kept;
	internal List<Component> parts = new();
	public string tag;
	public Transform transform;
	public GameObject(string name, params Type[] types) {
		this.name = name;
		Engine.objects.Add(this);
		transform = (Transform)AddComponent(typeof(Transform));
		foreach (var t in types) AddComponent(t);
	}
	public Component AddComponent(Type t) {
		var c = (Component)Activator.CreateInstance(t);
		c.gameObject = this;
		parts.Add(c);
		Engine.Call(c, "Awake");
		return c;
	}
	public Component GetComponent(Type t) => parts.FirstOrDefault(t.IsInstanceOfType);
	public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
	public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name);
	public void SendMessage(string method, object value = null, SendMessageOptions options = 0) {
		// The options are ignored and no error is raised when no receiver exists, unlike Unity,
		// which by default requires one.
		foreach (var b in parts.OfType<MonoBehaviour>().ToList()) Engine.Call(b, method, value);
	}
}

public enum SendMessageOptions { DontRequireReceiver }

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public Component GetComponent(Type t) => gameObject.GetComponent(t);
	public Renderer renderer => gameObject.GetComponent<Renderer>();
	public GUIText guiText => gameObject.GetComponent<GUIText>();
	public GUITexture guiTexture => gameObject.GetComponent<GUITexture>();
	public AudioSource audio => gameObject.GetComponent<AudioSource>();
	public Camera camera => gameObject.GetComponent<Camera>();
	public void SendMessage(string method, object value = null, SendMessageOptions options = 0) => gameObject.SendMessage(method, value, options);
}

public class Behaviour : Component { public bool enabled = true; }
public class MonoBehaviour : Behaviour { internal bool started; }

public class Transform : Component {
	public Vector3 position, localScale = new Vector3(1, 1, 1);
	public Transform root => this;
	// Whether this box overlaps one of size s at p.
	internal bool Meets(Vector3 p, Vector3 s) =>
		Math.Abs(position.x - p.x) * 2 < localScale.x + s.x && Math.Abs(position.y - p.y) * 2 < localScale.y + s.y;
}

public class Texture : Object { }
public class Texture2D : Texture { }
public class Material { public Color color = new Color(1, 1, 1); public Texture mainTexture; }
public class Renderer : Component { public Material material = new(); }
public class Collider : Component { public bool isTrigger; }

public class AudioSource : Behaviour {
	public bool isPlaying;
	public void Play() => isPlaying = true;
	public void Stop() => isPlaying = false;
}

// Orthographic, 60 px a unit.
public class Camera : Behaviour {
	public static Camera main => Engine.All<Camera>().FirstOrDefault();
	/// <summary>
	/// This is a fixed 800 by 600 rectangle, unlike Unity, where it follows the screen or viewport.
	/// </summary>
	public Rect pixelRect => new Rect(0, 0, 800, 600);
	public Ray ScreenPointToRay(Vector3 p) =>
		new Ray { origin = new Vector3(transform.position.x + (p.x - 400) / 60, transform.position.y + (p.y - 300) / 60) };
}

public struct Ray { public Vector3 origin; }
public struct RaycastHit { public Transform transform; }

public static class Physics {
	// The first collider whose box holds the ray's point.
	public static bool Raycast(Ray ray, out RaycastHit hit) {
		// The stub returns the first collider in creation order that holds the point, with no
		// direction or distance, unlike Unity, which reports the nearest hit along the ray.
		var c = Engine.All<Collider>().FirstOrDefault(c => c.transform.Meets(ray.origin, default));
		hit = new RaycastHit { transform = c?.transform };
		return c != null;
	}
}

public class GUIElement : Behaviour { public Rect pixelInset; }
public class GUITexture : GUIElement { public Texture texture; }
public class GUIText : GUIElement { public Material material = new(); }
public class GUILayer : Behaviour {
	public GUIElement HitTest(Vector3 p) => Engine.All<GUIElement>().FirstOrDefault(e => e.enabled && e.pixelInset.Contains(p));
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) => (this.x, this.y, this.width, this.height) = (x, y, width, height);
	public bool Contains(Vector3 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z = 0) => (this.x, this.y, this.z) = (x, y, z);
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a = 1) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
	public static Color yellow => new Color(1, 0.92f, 0.016f);
}

public static class Time { public static float deltaTime, time; }
public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }

public static class Application {
	public static int loadedLevel;
	public static void LoadLevel(int index) => Engine.next = index;
}

public static class PlayerPrefs {
	internal static Dictionary<string, int> saved = new();
	public static int GetInt(string key) => saved.GetValueOrDefault(key);
	public static void SetInt(string key, int value) => saved[key] = value;
}

public enum TouchPhase { Began, Moved }
public struct Touch { public TouchPhase phase; public Vector3 position; }

// Set by the host.
public static class Input {
	public static Vector3 mousePosition;
	public static bool button;
	internal static bool before;
	public static Touch[] touches = new Touch[0];
	public static bool GetMouseButton(int b) => button;
	/// <summary>
	/// The button index is ignored, unlike Unity, which tracks each button separately.
	/// </summary>
	public static bool GetMouseButtonDown(int b) => button && !before;
}

// Start clears everything and opens a scene; Frame runs one frame.
public static class Engine {
	public static Action<int> scene;
	public static List<GameObject> objects = new();
	internal static List<Object> dead = new();
	internal static int next = -1;
	static List<(MonoBehaviour owner, IEnumerator steps, float at)> coroutines = new();
	static GameObject hover;
	static HashSet<(Collider, Collider)> touching = new();
	static HashSet<Renderer> seen = new();

	internal static List<T> All<T>() => objects.SelectMany(g => g.parts.OfType<T>()).ToList();

	internal static void Call(Component c, string method, object value = null) {
		var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m?.Invoke(c, m.GetParameters().Length > 0 ? new[] { value } : null) is IEnumerator e) Step((MonoBehaviour)c, e);
	}

	static void Step(MonoBehaviour owner, IEnumerator e) {
		if (e.MoveNext()) coroutines.Add((owner, e, Time.time + ((e.Current as WaitForSeconds)?.seconds ?? 0)));
	}

	public static void Start(int index) {
		objects.ForEach(g => g.kept = false); PlayerPrefs.saved.Clear();
		Input.mousePosition = default; Input.button = Input.before = false;
		Load(index);
	}

	static void Load(int index) {
		next = -1;
		objects.RemoveAll(g => g.destroyed = !g.kept);
		Application.loadedLevel = index;
		scene(index);
	}

	public static void Frame(float deltaTime) {
		Time.deltaTime = deltaTime;
		Time.time += deltaTime;
		foreach (var b in All<MonoBehaviour>().Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
		Events();
		foreach (var b in All<MonoBehaviour>().Where(b => b.enabled)) Call(b, "Update");
		foreach (var c in coroutines.ToList()) if (c.at <= Time.time + 1e-4f && coroutines.Remove(c) && c.owner.gameObject) Step(c.owner, c.steps);
		foreach (var o in dead) { o.destroyed = true; objects.Remove(o as GameObject); }
		dead.Clear();
		Input.before = Input.button;
		if (next >= 0) Load(next);
	}

	// The engine's own events.
	static void Events() {
		var cam = Camera.main;
		if (cam) {
			var hit = Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out var h) ? h.transform.gameObject : null;
			if (hover && hover != hit) hover.SendMessage("OnMouseExit");
			hover = hit;
			if (hit) hit.SendMessage("OnMouseOver");
			if (hit && Input.GetMouseButtonDown(0)) hit.SendMessage("OnMouseDown");
			foreach (var r in All<Renderer>()) {
				if (r.transform.Meets(cam.transform.position, new Vector3(800 / 60f, 10))) seen.Add(r);
				else if (seen.Remove(r)) r.SendMessage("OnBecameInvisible");
			}
		}
		var colliders = All<Collider>();
		foreach (var t in colliders.Where(c => c.isTrigger))
			foreach (var c in colliders.Where(c => c != t)) {
				if (!c.transform.Meets(t.transform.position, t.transform.localScale)) touching.Remove((t, c));
				else if (touching.Add((t, c))) t.SendMessage("OnTriggerEnter", c);
			}
	}
}
}

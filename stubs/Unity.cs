// Stand-in for the Unity engine: only the members that src/ and the other stand-ins call. Nothing
// is drawn and no sound plays; physics is boxes, rays, an explosion push and contacts that the host
// makes. The host drives it all through Host, at the end of this file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
	public string name;
	internal bool destroyed;

	public override string ToString() => name;

	/// <summary>
	/// Only a prefab GameObject from Host.Prefab can be copied here, and the copy comes from its
	/// build function, where Unity clones any Object. The rotation argument of the other overload
	/// is ignored.
	/// </summary>
	public static T Instantiate<T>(T original) where T : Object => Make(original, null);
	public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Make(original, position);

	static T Make<T>(T original, Vector3? position) where T : Object
	{
		Host.building++;
		var g = ((GameObject)(object)original).build();
		g.transform.position = position ?? g.transform.position;
		Host.building--;
		Host.Sync();
		return (T)(object)g;
	}

	/// <summary>
	/// Removal happens at once, together with the children, and no OnDisable or OnDestroy is
	/// called. Unity destroys at the end of the frame and calls both.
	/// </summary>
	public static void Destroy(Object o)
	{
		foreach (var g in Host.Tree((GameObject)o))
		{
			g.destroyed = true;
			Host.objects.Remove(g);
		}
	}

	public static T FindObjectOfType<T>() where T : Object => Host.Live().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
	public string tag = "Untagged";
	public Transform transform;
	internal List<Component> components = new List<Component>();
	internal Func<GameObject> build;
	bool active = true;

	public GameObject(string name)
	{
		this.name = name;
		transform = AddComponent<Transform>();
		Host.objects.Add(this);
	}

	public bool activeSelf => active;
	public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

	/// <summary>
	/// Deactivating an object calls no OnDisable here, unlike Unity.
	/// </summary>
	public void SetActive(bool value)
	{
		active = value;
		Host.Sync();
	}

	public bool CompareTag(string t) => tag == t;

	/// <summary>
	/// Awake and OnEnable wait for the next Sync, whereas Unity calls them inside AddComponent on
	/// an active object.
	/// </summary>
	public T AddComponent<T>() where T : Component, new()
	{
		var c = new T { gameObject = this };
		components.Add(c);
		return c;
	}

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	public T[] GetComponents<T>() => components.OfType<T>().ToArray();
	/// <summary>
	/// An undefined tag gives null here, whereas Unity throws.
	/// </summary>
	public static GameObject FindGameObjectWithTag(string t) => Host.Live().FirstOrDefault(g => g.tag == t);

	/// <summary>
	/// A component without the method is skipped silently, whereas Unity's SendMessage logs an
	/// error by default when nothing receives it.
	/// </summary>
	public void SendMessage(string method, object value) => components.ToList().ForEach(c => Host.Call(c, method, value));
}

public class Component : Object
{
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public override string ToString() => gameObject.name;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	public T GetComponentInChildren<T>() => Host.Tree(gameObject).Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
}

public class Behaviour : Component
{
	public bool enabled = true;
	internal bool awake, on, started;
}

public class MonoBehaviour : Behaviour
{
	public void StartCoroutine(IEnumerator routine) => Host.Start(this, routine);
	public void StartCoroutine(string method) => StartCoroutine((IEnumerator)Host.Call(this, method));
	public void Invoke(string method, float time) => Host.invokes.Add((this, method, time));
}

public class WaitForSecondsRealtime
{
	internal float left;
	public WaitForSecondsRealtime(float time) => left = time;
}

public class Transform : Component
{
	Vector3 local, angles;
	Transform up;
	internal List<Transform> children = new List<Transform>();

	public Transform parent
	{
		get => up;
		set
		{
			var p = position;
			up?.children.Remove(this);
			up = value;
			value?.children.Add(this);
			position = p;
		}
	}

	public Vector3 position
	{
		// Children are offset by plain addition, and parent rotation and scale are not applied as
		// they are in Unity.
		get => up == null ? local : up.position + local;
		set => local = up == null ? value : value - up.position;
	}

	public Vector3 localEulerAngles
	{
		get => angles;
		set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
	}

	static float Wrap(float a) => (a % 360 + 360) % 360;
	public int childCount => children.Count;
	public Transform GetChild(int index) => children[index];
	public void Translate(Vector3 v) => position += v;
	public void Rotate(Vector3 v) => localEulerAngles += v;
}

/// <summary>
/// == compares exactly, as for a record, whereas Unity's Vector3 == treats vectors within about
/// 1e-5 of each other as equal.
/// </summary>
public record struct Vector3(float x, float y, float z)
{
	public static Vector3 forward => new Vector3(0, 0, 1);
	public static Vector3 right => new Vector3(1, 0, 0);
	public static Vector3 up => new Vector3(0, 1, 0);
	public float this[int i] => i == 0 ? x : i == 1 ? y : z;
	public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
	public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
	public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
	public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Quaternion
{
	public static Quaternion identity => default;
}

public record struct Color(float r, float g, float b, float a)
{
	public static Color green => new Color(0, 1, 0, 1);
	public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
}

public record struct Rect(float x, float y, float width, float height);

public static class Mathf
{
	public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Random
{
	static System.Random random = new System.Random();
	public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time
{
	public static float timeScale = 1;
	public static float deltaTime => Host.dt * timeScale;
}

public static class Debug
{
	public static void Log(object message) => Console.WriteLine(message);
}

public static class PlayerPrefs
{
	public static int GetInt(string key) => Host.prefs.GetValueOrDefault(key);
	public static void SetInt(string key, int value) => Host.prefs[key] = value;
}

public static class Resources
{
	public static Object Load(string path) => Host.prefabs.GetValueOrDefault(path);
}

public enum KeyCode { UpArrow }

public static class Input
{
	public static Vector3 mousePosition { get; internal set; }
	internal static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
	internal static bool click;
	public static bool GetKey(string name) => held.Contains(name);
	public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString().Replace("Arrow", "").ToLower());
	/// <summary>
	/// Only button 0 ever reports a click here, unlike Unity.
	/// </summary>
	public static bool GetMouseButtonDown(int button) => click && button == 0;
}

public static class GUI
{
	public static void Box(Rect position, string text) => Host.drawn.Add($"Box {position} {text}");
	public static void Label(Rect position, string text) => Host.drawn.Add($"Label {position} {text}");
}

public static class Screen
{
	/// <summary>
	/// The size is fixed at 1920 by 1080, whereas Unity reports the actual screen size.
	/// </summary>
	public static int width => 1920;
	public static int height => 1080;
}

public static class Application
{
	public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
	public static void Quit() => Host.quit = true;
}

public static class QualitySettings
{
	static int level;
	public static void SetQualityLevel(int index) => level = index;
	public static int GetQualityLevel() => level;
}

public static class RenderSettings
{
	public static Material skybox;
}

public static class AudioListener
{
	public static float volume = 1;
}

public class AudioSource : Behaviour
{
	public float volume = 1;
	public bool isPlaying;
	public void Play() => isPlaying = true;
}

public class Texture : Object { }
public class Sprite : Object { }

public class Material : Object
{
	public Color color = new Color(1, 1, 1, 1);
	public Texture mainTexture;
	public override string ToString() => $"{name} {color} {mainTexture}";
}

public class Renderer : Component
{
	public Material[] materials;
}

public class MeshRenderer : Renderer { }
public class SkinnedMeshRenderer : Renderer { }

public class Animator : Behaviour
{
	public Dictionary<string, float> floats = new Dictionary<string, float>();
	public void SetFloat(string name, float value) => floats[name] = value;
	public float GetFloat(string name) => floats.GetValueOrDefault(name);
}

public record struct Ray(Vector3 origin, Vector3 direction);

public struct RaycastHit
{
	public Vector3 point, normal;
}

public class Camera : Behaviour
{
	/// <summary>
	/// Any active Camera is returned, whereas Unity takes the first enabled camera tagged
	/// MainCamera.
	/// </summary>
	public static Camera main => FindObjectOfType<Camera>();

	public Ray ScreenPointToRay(Vector3 p)
	{
		// A perspective camera with a 60 degree vertical field of view, looking along +z.
		float f = MathF.Tan(MathF.PI / 6) / (Screen.height / 2f);
		return new Ray(transform.position, new Vector3((p.x - Screen.width / 2f) * f, (p.y - Screen.height / 2f) * f, 1).normalized);
	}
}

public class Collider : Component
{
	public Vector3 size = new Vector3(1, 1, 1);
	public bool isTrigger;
	internal Vector3 min => transform.position - size * 0.5f;
	internal Vector3 max => transform.position + size * 0.5f;
}

public class Collision
{
	public GameObject gameObject;
}

public class Rigidbody : Component
{
	public Vector3 velocity;
	public bool isKinematic;

	public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier)
	{
		var d = transform.position - position;
		if (isKinematic || d.magnitude > radius)
		{
			return;
		}
		// The push goes straight into velocity and ignores mass, and nothing here moves the body
		// by its velocity, unlike Unity's physics.
		velocity += (d + Vector3.up * upwardsModifier).normalized * (force * (1 - d.magnitude / radius));
	}
}

public static class Physics
{
	static IEnumerable<Collider> colliders => Host.Live().SelectMany(g => g.components).OfType<Collider>();

	/// <summary>
	/// Boxes are axis-aligned and ignore rotation. A ray that starts inside a box hits it at the
	/// ray's origin, whereas Unity's Raycast misses colliders that contain the ray's start.
	/// </summary>
	public static bool Raycast(Ray ray, out RaycastHit hit)
	{
		hit = default;
		float best = float.MaxValue;
		foreach (var c in colliders)
		{
			float near = 0, far = best;
			var n = new float[3];
			for (int i = 0; i < 3 && near <= far; i++)
			{
				float o = ray.origin[i], d = ray.direction[i];
				if (MathF.Abs(d) < 1e-6f)
				{
					far = o < c.min[i] || o > c.max[i] ? -1 : far;
					continue;
				}
				float t1 = (c.min[i] - o) / d, t2 = (c.max[i] - o) / d;
				if (MathF.Min(t1, t2) > near)
				{
					near = MathF.Min(t1, t2);
					n = new float[3];
					n[i] = d > 0 ? -1 : 1;
				}
				far = MathF.Min(far, MathF.Max(t1, t2));
			}
			if (near <= far)
			{
				best = near;
				hit.point = ray.origin + ray.direction * near;
				hit.normal = new Vector3(n[0], n[1], n[2]);
			}
		}
		return best < float.MaxValue;
	}

	public static Collider[] OverlapSphere(Vector3 position, float radius) => colliders.Where(c =>
		(new Vector3(Math.Clamp(position.x, c.min.x, c.max.x), Math.Clamp(position.y, c.min.y, c.max.y), Math.Clamp(position.z, c.min.z, c.max.z)) - position).magnitude <= radius).ToArray();
}

// What only the host calls: it registers the scenes and prefabs, runs the frames and passes on
// the keys, clicks and contacts.
public static class Host
{
	public static List<GameObject> objects = new List<GameObject>();
	public static Dictionary<string, int> prefs = new Dictionary<string, int>();
	public static List<string> drawn = new List<string>();
	public static bool quit;
	public static int next = -1;
	internal static Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
	internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
	internal static List<(MonoBehaviour b, IEnumerator e, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, int)>();
	internal static List<(MonoBehaviour b, string m, float t)> invokes = new List<(MonoBehaviour, string, float)>();
	internal static int building, scene, frame;
	internal static float dt;
	static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

	public static void Scene(int index, string name, Action build) => scenes[index] = (name, build);

	public static void Prefab(string path, Func<GameObject> build)
	{
		var g = new GameObject(path) { build = build };
		objects.Remove(g);
		prefabs[path] = g;
	}

	public static void Reset()
	{
		prefs.Clear();
		quit = false;
		Input.held.Clear();
		Time.timeScale = 1;
	}

	public static void Key(string name, bool held)
	{
		if (!held)
		{
			Input.held.Remove(name);
		}
		else if (Input.held.Add(name))
		{
			Input.down.Add(name);
		}
	}

	public static void Click(Vector3 at)
	{
		Input.mousePosition = at;
		Input.click = true;
	}

	public static void Touch(GameObject a, GameObject b)
	{
		Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
		bool trigger = ca.isTrigger || cb.isTrigger;
		foreach (var (x, y, other) in new[] { (a, b, cb), (b, a, ca) })
		{
			foreach (var c in x.components.ToList())
			{
				if (trigger)
				{
					Call(c, "OnTriggerEnter", other);
					continue;
				}
				Call(c, "OnCollisionEnter", new Collision { gameObject = y });
				Call(c, "OnCollisionStay", new Collision { gameObject = y });
			}
		}
	}

	public static void Frame(float seconds)
	{
		dt = seconds;
		frame++;
		if (next >= 0)
		{
			objects.ForEach(g => g.destroyed = true);
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			scene = next;
			next = -1;
			building++;
			scenes[scene].build();
			building--;
		}
		Sync();
		Each("Start");
		Each("Update");
		foreach (var c in coroutines.ToList())
		{
			if (c.b.gameObject.destroyed || c.frame != frame && !(c.e.Current is WaitForSecondsRealtime w && (w.left -= seconds) > 0) && !c.e.MoveNext())
			{
				coroutines.Remove(c);
			}
		}
		foreach (var i in invokes.ToList())
		{
			invokes.Remove(i);
			if (i.t - Time.deltaTime > 0)
			{
				invokes.Add((i.b, i.m, i.t - Time.deltaTime));
			}
			else if (!i.b.gameObject.destroyed)
			{
				Call(i.b, i.m);
			}
		}
		Each("LateUpdate");
		drawn.Clear();
		Each("OnGUI");
		Input.down.Clear();
		Input.click = false;
	}

	internal static string sceneName => scenes[scene].name;
	internal static List<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();
	internal static IEnumerable<GameObject> Tree(GameObject g) => g.transform.children.SelectMany(t => Tree(t.gameObject)).Prepend(g).ToList();
	static IEnumerable<Behaviour> behaviours => objects.ToList().SelectMany(g => g.components.ToList()).OfType<Behaviour>();

	internal static void Sync()
	{
		foreach (var b in building > 0 ? new Behaviour[0] : behaviours)
		{
			bool live = !b.gameObject.destroyed && b.gameObject.activeInHierarchy;
			if (live && !b.awake)
			{
				b.awake = true;
				Call(b, "Awake");
			}
			if (live && b.enabled && !b.on)
			{
				b.on = true;
				Call(b, "OnEnable");
			}
			b.on = live && b.enabled;
		}
	}

	static void Each(string method)
	{
		foreach (var b in behaviours)
		{
			if (!b.gameObject.destroyed && b.gameObject.activeInHierarchy && b.enabled && b.started == (method != "Start"))
			{
				b.started = true;
				Call(b, method);
			}
		}
	}

	internal static void Start(MonoBehaviour b, IEnumerator e)
	{
		if (e.MoveNext())
		{
			coroutines.Add((b, e, frame));
		}
	}

	internal static object Call(object target, string method, params object[] args)
	{
		var key = (target.GetType(), method);
		if (!methods.TryGetValue(key, out var m))
		{
			methods[key] = m = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}
		return m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
	}
}

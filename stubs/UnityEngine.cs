// Stand-in for the Unity engine (UnityEngine, Unity 4 API): only the members that the game's scripts
// call, with Unity's meaning, and the host's part (Engine) that example/ and tests/ drive: scenes,
// frames, input and the log. Nothing is drawn; a rotation is kept as Euler angles added axis by axis,
// and a child's position follows its parent's position only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public static class Engine {
	public const float Step = 1 / 60f;
	public static readonly List<string> Log = new List<string>();
	public static readonly List<(Rect rect, string text)> Labels = new List<(Rect, string)>();
	public static readonly Dictionary<string, object> Prefs = new Dictionary<string, object>();
	internal static readonly List<GameObject> objects = new List<GameObject>();
	internal static readonly List<Routine> routines = new List<Routine>();
	internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
	internal static bool click;
	static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
	static int pending = -1;

	/// <summary>Adds a scene to the build, in order: its name and the code that creates its objects.</summary>
	public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

	public static void Reset() {
		scenes.Clear(); objects.Clear(); routines.Clear(); Log.Clear(); Labels.Clear(); Prefs.Clear();
		down.Clear(); held.Clear(); click = false; pending = -1;
		Time.time = 0; Time.timeScale = 1; Application.loadedLevelName = null;
	}

	/// <summary>The key goes down, and is held, in the next frame.</summary>
	public static void Press(KeyCode key) { down.Add(key); held.Add(key); }
	public static void Hold(KeyCode key) { held.Add(key); }
	/// <summary>The left button clicks at this screen point, origin bottom left, in the next frame.</summary>
	public static void Click(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); click = true; }

	public static void Trigger(GameObject target, GameObject other) {
		foreach (var b in target.behaviours()) b.Send("OnTriggerEnter2D", other.GetComponent<Collider2D>());
	}

	public static void Write(string line) { Console.WriteLine(line); Log.Add(line); }
	public static void Call(string name, params object[] args) { Write(name + "(" + string.Join(", ", args) + ")"); }

	internal static void Load(int index, object level) {
		if (index < 0 || index >= scenes.Count) Debug.LogError("Level " + level + " is not in the build");
		else pending = index;
	}
	internal static int IndexOf(string name) { return scenes.FindIndex(s => s.name == name); }

	static List<MonoBehaviour> all() { return objects.SelectMany(o => o.behaviours()).ToList(); }
	static void wake() { foreach (var b in all().Where(b => !b.awoken)) { b.awoken = true; b.Send("Awake"); } }

	public static void Frame(int count = 1) {
		for (int n = 0; n < count; n++) {
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			wake();
			foreach (var b in all().Where(b => !b.started)) { b.started = true; b.Send("Start"); }
			// FixedUpdate runs once per frame here, and not at all while timeScale is 0. Unity
			// runs it on its own fixed timestep, zero or more times per frame.
			if (Time.timeScale > 0) foreach (var b in all()) b.Send("FixedUpdate");
			foreach (var b in all()) b.Send("Update");
			foreach (var r in routines.ToList()) if (Time.time >= r.resume) r.next();
			foreach (var b in all()) b.invoke();
			Labels.Clear();
			foreach (var b in all()) b.Send("OnGUI");
			down.Clear(); held.Clear(); click = false;
			if (pending >= 0) load();
		}
	}

	static void load() {
		var scene = scenes[pending];
		pending = -1;
		foreach (var o in objects.Where(o => !o.keep).ToList()) {
			// Only OnDisable is sent to the removed objects; Unity also sends OnDestroy.
			foreach (var b in o.behaviours()) b.Send("OnDisable");
			objects.Remove(o);
		}
		routines.RemoveAll(r => !objects.Contains(r.owner.gameObject));
		Application.loadedLevelName = scene.name;
		Write("Loaded " + scene.name);
		scene.build();
		wake();
	}

	/// <summary>One line for the host: position, rotation, GUITexture inset, material and text.</summary>
	public static string Describe(GameObject o) {
		var s = o.name + " position " + o.transform.position + " rotation " + o.transform.eulerAngles;
		if (o.guiTexture) s += " inset " + o.guiTexture.pixelInset;
		if (o.renderer) {
			var m = o.renderer.material;
			s += " colour " + m.color + " offset " + m.mainTextureOffset + string.Concat(m.floats.Select(f => " " + f.Key + "=" + f.Value));
		}
		var text = o.GetComponent<TextMesh>();
		return text ? s + " text \"" + text.text + "\"" : s;
	}

	internal class Routine {
		public MonoBehaviour owner;
		public string name;
		public IEnumerator steps;
		public float resume;
		public void next() {
			if (!steps.MoveNext()) routines.Remove(this);
			else resume = Time.time + (steps.Current is WaitForSeconds w ? w.seconds : 0);
		}
	}
}

public class Object {
	public string name;
	/// <summary>
	/// Here any object that is not null is true; Unity also gives false for a destroyed object.
	/// </summary>
	public static implicit operator bool(Object o) { return o != null; }
	public override string ToString() { return name + " (" + GetType().FullName + ")"; }

	/// <summary>
	/// Only this object is marked, so load still removes its children; Unity keeps a kept object's
	/// children with it.
	/// </summary>
	public static void DontDestroyOnLoad(Object target) { ((target as Component)?.gameObject ?? (GameObject)target).keep = true; }

	/// <summary>
	/// Only the name with "(Clone)" and the tag are copied; Unity's Instantiate copies every
	/// component and child as well.
	/// </summary>
	public static Object Instantiate(Object original) {
		var o = (GameObject)original;
		return new GameObject(o.name + "(Clone)") { tag = o.tag };
	}
}

public class GameObject : Object {
	public string tag = "Untagged";
	internal bool keep;
	internal readonly List<Component> components = new List<Component>();

	public GameObject(string name) : this(name, true) { }
	internal GameObject(string name, bool inScene) {
		this.name = name;
		add(typeof(Transform));
		if (inScene) Engine.objects.Add(this);
	}

	public GameObject gameObject { get { return this; } }
	public Transform transform { get { return GetComponent<Transform>(); } }
	public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }

	/// <summary>
	/// Any object with that exact name matches. Unity skips inactive objects and reads a name
	/// containing '/' as a path.
	/// </summary>
	public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name); }

	public T AddComponent<T>() where T : Component { return (T)add(typeof(T)); }
	public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

	Component add(Type type) {
		foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
			if (!components.Any(need.type.IsInstanceOfType)) add(need.type);
		var c = (Component)Activator.CreateInstance(type);
		c.gameObject = this;
		components.Add(c);
		return c;
	}
	internal IEnumerable<MonoBehaviour> behaviours() { return components.OfType<MonoBehaviour>(); }
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform { get { return gameObject.transform; } }
	public GUITexture guiTexture { get { return gameObject.guiTexture; } }
	public Renderer renderer { get { return gameObject.renderer; } }
	public string tag { get { return gameObject.tag; } }

	public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

	/// <summary>This object's components of type T, then its children's, depth first.</summary>
	public T[] GetComponentsInChildren<T>() where T : Component {
		var found = gameObject.components.OfType<T>().ToList();
		foreach (var child in Engine.objects.Where(o => o.transform.parent == transform))
			found.AddRange(child.transform.GetComponentsInChildren<T>());
		return found.ToArray();
	}
}

public class Transform : Component {
	public Transform parent;
	public Vector3 localPosition, eulerAngles;

	public Vector3 position {
		get { return parent ? parent.position + localPosition : localPosition; }
		set { localPosition = parent ? value - parent.position : value; }
	}

	public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
	public void Rotate(Vector3 axis, float angle) { Rotate(axis * angle); }
	public void Rotate(Vector3 euler) {
		var e = eulerAngles + euler;
		eulerAngles = new Vector3((e.x % 360 + 360) % 360, (e.y % 360 + 360) % 360, (e.z % 360 + 360) % 360);
	}
	public void Translate(Vector3 translation) { position += translation; }
}

public class MonoBehaviour : Component {
	internal bool awoken, started;
	readonly List<(string method, float next, float rate)> invokes = new List<(string, float, float)>();

	public static void print(object message) { Debug.Log(message); }

	/// <summary>Runs the named method to its first yield now, and on from there in later frames.</summary>
	public void StartCoroutine(string methodName) {
		var steps = (IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null);
		var routine = new Engine.Routine { owner = this, name = methodName, steps = steps };
		Engine.routines.Add(routine);
		routine.next();
	}
	public void StopCoroutine(string methodName) { Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName); }

	public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add((methodName, Time.time + time, repeatRate)); }

	internal void invoke() {
		for (int i = 0; i < invokes.Count; i++)
			if (Time.time >= invokes[i].next) {
				invokes[i] = (invokes[i].method, invokes[i].next + invokes[i].rate, invokes[i].rate);
				Send(invokes[i].method);
			}
	}

	/// <summary>Calls the named message if this script has it; an exception is logged, as Unity does.</summary>
	internal void Send(string message, params object[] args) {
		var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		try { method?.Invoke(this, args.Length == 0 ? null : args); }
		catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
	}
}

public class GUITexture : Component {
	public Rect pixelInset;
	/// <summary>The transform's position as a fraction of the screen, plus pixelInset, in pixels.</summary>
	public Rect GetScreenRect() {
		var p = transform.position;
		return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
	}
}

public class Renderer : Component {
	public Material material = new Material();
}

public class Material {
	internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();
	public Color color = new Color(1, 1, 1, 1);
	public Vector2 mainTextureOffset;
	public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
	public float GetFloat(string propertyName) { return floats.TryGetValue(propertyName, out var v) ? v : 0; }
}

public class TextMesh : Component { public string text = ""; }
public class Light : Component { }
public class Collider2D : Component { }

public class Camera : Component {
	/// <summary>
	/// The direction is the point's offset from the screen centre as a fraction of the screen, with
	/// z 1, and the origin is the camera's position. Unity's ray starts on the near plane and
	/// follows the camera's field of view and rotation.
	/// </summary>
	public Ray ScreenPointToRay(Vector3 position) {
		return new Ray(transform.position, new Vector3(position.x / Screen.width - .5f, position.y / Screen.height - .5f, 1));
	}
}

public struct Ray {
	public Vector3 origin, direction;
	public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
}

public enum KeyCode {
	Space, Escape, LeftControl, UpArrow, DownArrow, RightArrow, LeftArrow,
	Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, B, C, I, J, K, L, M, N, V, X, Z
}

public static class Input {
	public static Vector3 mousePosition { get; internal set; }
	public static bool GetKeyDown(KeyCode key) { return Engine.down.Contains(key); }
	public static bool GetKey(KeyCode key) { return Engine.held.Contains(key); }
	/// <summary>
	/// Only button 0 is ever down; Unity also reports the right and middle buttons.
	/// </summary>
	public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.click; }
}

public static class Time {
	/// <summary>A fixed step of Engine.Step scaled by timeScale; time adds it up.</summary>
	public static float deltaTime { get; internal set; }
	public static float time { get; internal set; }
	public static float timeScale = 1;
}

public static class Application {
	public static string loadedLevelName { get; internal set; }
	/// <summary>Switches to the scene at the end of this frame.</summary>
	public static void LoadLevel(int index) { Engine.Load(index, index); }
	public static void LoadLevel(string name) { Engine.Load(Engine.IndexOf(name), "'" + name + "'"); }
	public static void OpenURL(string url) { Engine.Call("Application.OpenURL", url); }
}

/// <summary>
/// Values live only in memory and Engine.Reset clears them; Unity's PlayerPrefs persist between
/// runs.
/// </summary>
public static class PlayerPrefs {
	public static bool HasKey(string key) { return Engine.Prefs.ContainsKey(key); }
	public static void SetInt(string key, int value) { Engine.Prefs[key] = value; }
	public static int GetInt(string key) { return Engine.Prefs.TryGetValue(key, out var v) && v is int i ? i : 0; }
	public static void SetString(string key, string value) { Engine.Prefs[key] = value; }
	public static string GetString(string key) { return Engine.Prefs.TryGetValue(key, out var v) && v is string s ? s : ""; }
}

public static class Screen {
	/// <summary>
	/// The size is fixed at 1280 by 720; Unity gives the size of the actual window.
	/// </summary>
	public static int width { get { return 1280; } }
	public static int height { get { return 720; } }
}

public class GUIStyle { }

public static class GUI {
	public static void Label(Rect position, string text, GUIStyle style) { Engine.Labels.Add((position, text)); }
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
	public override string ToString() { return "(x:" + x + ", y:" + y + ", width:" + width + ", height:" + height + ")"; }
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a.ToString("0.###") + ")"; }
}

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	public override string ToString() { return "(" + x.ToString("0.###") + ", " + y.ToString("0.###") + ")"; }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 back { get { return new Vector3(0, 0, -1); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	public static Vector3 right { get { return new Vector3(1, 0, 0); } }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public override string ToString() { return "(" + x.ToString("0.###") + ", " + y.ToString("0.###") + ", " + z.ToString("0.###") + ")"; }
}

public static class Mathf {
	public static float Clamp01(float value) { return value < 0 ? 0 : value > 1 ? 1 : value; }
}

public static class Debug {
	public static void Log(object message) { Engine.Write("" + message); }
	public static void LogError(object message) { Engine.Write("Error: " + message); }
}

public class TextAsset : Object { public string text; }

public static class Resources {
	/// <summary>Reads Resources/ beside the build: a TextAsset for a text file, a blank GameObject
	/// (in no scene) for a .prefab, null when there is no such file.</summary>
	public static Object Load(string path) {
		var dir = Path.Combine(AppContext.BaseDirectory, "Resources");
		var file = Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*").FirstOrDefault() : null;
		if (file == null) return null;
		if (file.EndsWith(".prefab")) return new GameObject(path, false);
		return new TextAsset { name = path, text = File.ReadAllText(file) };
	}
}

public class WaitForSeconds {
	internal readonly float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute {
	internal readonly Type type;
	public RequireComponent(Type requiredComponent) { type = requiredComponent; }
}

public class AndroidJavaObject { }

public class AndroidJavaClass : AndroidJavaObject {
	readonly string className;
	public AndroidJavaClass(string className) { this.className = className; }
	/// <summary>
	/// The call is only logged; Unity's AndroidJavaClass calls the Java static method.
	/// </summary>
	public void CallStatic(string methodName, params object[] args) { Engine.Call(className + "." + methodName, args); }
}
}

// Stand-in for the Unity engine: a plain model of the engine API the scripts call, not the engine.
// Objects and components, a frame loop (Engine.Frame) that the start calls, a screen where screen
// x,y is world x,y, box colliders, and PlayerPrefs kept in a text file of KEY=VALUE lines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	public virtual string name { get; set; }
	internal bool destroyed;

	// A destroyed object reads as null, as in the engine.
	public static implicit operator bool(Object obj){
		return !ReferenceEquals(obj, null) && !obj.destroyed;
	}
	public static bool operator ==(Object a, Object b){
		return a ? ReferenceEquals(a, b) : !b;
	}
	public static bool operator !=(Object a, Object b){
		return !(a == b);
	}

	/// <summary>
	/// Destruction is immediate in this stub: the object reads as null and leaves the lists at
	/// once. Unity finishes destroying only after the current Update loop.
	/// </summary>
	public static void Destroy(Object obj){
		obj.destroyed = true;
		if(obj is GameObject g){
			GameObject.all.Remove(g);
			foreach(Component c in g.components)
				c.destroyed = true;
			foreach(Transform child in g.transform.children.ToList())
				Destroy(child.gameObject);
		}
		else if(obj is Component c)
			c.gameObject.components.Remove(c);
	}
}

public class GameObject : Object {
	internal static List<GameObject> all = new List<GameObject>();
	internal List<Component> components = new List<Component>();
	public Transform transform;
	public string tag = "Untagged";
	public bool activeSelf { get; private set; } = true;

	public GameObject(string name){
		this.name = name;
		all.Add(this);
		transform = AddComponent<Transform>();
	}
	public bool activeInHierarchy { get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public GUIText guiText { get { return GetComponent<GUIText>(); } }

	/// <summary>
	/// Only the flag changes here. Unity also sends OnEnable or OnDisable to the object's scripts.
	/// </summary>
	public void SetActive(bool value){
		activeSelf = value;
	}
	public static GameObject Find(string name){
		return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}
	public T AddComponent<T>() where T : Component, new(){
		T c = new T();
		c.gameObject = this;
		components.Add(c);
		// Awake is sent at once even on an inactive object here. Unity waits until the object
		// becomes active.
		Engine.Send(c, "Awake");
		return c;
	}
	public T GetComponent<T>() where T : Component {
		return components.OfType<T>().FirstOrDefault();
	}
}

public class Component : Object {
	public GameObject gameObject;
	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	public Transform transform { get { return gameObject.transform; } }
	public string tag { get { return gameObject.tag; } }
	public Renderer renderer { get { return gameObject.renderer; } }
}

public class Behaviour : Component {}

public class MonoBehaviour : Behaviour {
	internal bool started;

	public static void print(object message){
		Debug.Log(message);
	}
	public void Invoke(string methodName, float time){
		StartCoroutine(Later(methodName, time));
	}
	IEnumerator Later(string methodName, float time){
		yield return new WaitForSeconds(time);
		Engine.Send(this, methodName);
	}
	public void StartCoroutine(IEnumerator routine){
		Engine.Resume(this, routine);
	}
}

public class WaitForSeconds {
	public float seconds;
	public WaitForSeconds(float seconds){
		this.seconds = seconds;
	}
}

/// <summary>
/// The frame loop the start calls; not an engine API.
/// </summary>
public static class Engine {
	static List<(MonoBehaviour owner, IEnumerator steps, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
	static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

	// Calls a script's method by name; an exception is logged and the frame goes on, as in the engine.
	internal static void Send(Component c, string method, params object[] args){
		MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		try { m?.Invoke(c, args); }
		catch(TargetInvocationException e){ Debug.Log("error in " + c.GetType().Name + "." + method + ": " + e.InnerException); }
	}
	internal static void Resume(MonoBehaviour owner, IEnumerator steps){
		if(steps.MoveNext())
			routines.Add((owner, steps, Time.time + ((steps.Current as WaitForSeconds)?.seconds ?? 0)));
	}
	internal static List<Collider> Colliders(){
		return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToList();
	}

	public static void Frame(){
		List<MonoBehaviour> scripts = GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		foreach(MonoBehaviour b in scripts)
			if(b && b.gameObject.activeInHierarchy && !b.started){
				b.started = true;
				Send(b, "Start");
			}
		foreach(MonoBehaviour b in scripts)
			if(b && b.gameObject.activeInHierarchy)
				Send(b, "Update");
		Time.time += Time.deltaTime;
		foreach(var r in routines.ToList())
			if(r.at <= Time.time){
				routines.Remove(r);
				if(r.owner)
					Resume(r.owner, r.steps);
			}
		// OnTriggerEnter goes to both objects in the frame two colliders, one a trigger, begin to overlap.
		List<Collider> cs = Colliders();
		HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
		for(int i = 0; i < cs.Count; i++)
			for(int j = i + 1; j < cs.Count; j++)
				if((cs[i].isTrigger || cs[j].isTrigger) && cs[i].Overlaps(cs[j])){
					now.Add((cs[i], cs[j]));
					if(!touching.Contains((cs[i], cs[j]))){
						foreach(MonoBehaviour b in cs[i].gameObject.components.OfType<MonoBehaviour>().ToList())
							Send(b, "OnTriggerEnter", cs[j]);
						foreach(MonoBehaviour b in cs[j].gameObject.components.OfType<MonoBehaviour>().ToList())
							Send(b, "OnTriggerEnter", cs[i]);
					}
				}
		touching = now;
		Input.pressed = Input.released = false;
	}

	public static void Clear(){
		foreach(GameObject g in GameObject.all.ToList())
			Object.Destroy(g);
		routines.Clear();
		touching.Clear();
	}
}

public class Transform : Component {
	Transform parentTransform;
	internal List<Transform> children = new List<Transform>();
	public Vector3 localPosition;
	public Vector3 localScale = new Vector3(1, 1, 1);
	public Vector3 eulerAngles;

	public Transform parent {
		get { return parentTransform; }
		set {
			if(parentTransform)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if(value)
				value.children.Add(this);
		}
	}
	/// <summary>
	/// Parent rotation and scale are ignored here, while Unity applies them to the world position.
	/// </summary>
	public Vector3 position {
		get { return parent ? parent.position + localPosition : localPosition; }
		set { localPosition = parent ? value - parent.position : value; }
	}
	public void Rotate(float x, float y, float z){
		eulerAngles += new Vector3(x, y, z);
	}
	public Transform GetChild(int index){
		return children[index];
	}
	public int GetChildCount(){
		return children.Count;
	}
}

/// <summary>
/// A box of the given size around its object's position.
/// </summary>
public class Collider : Component {
	public bool isTrigger;
	public Vector3 size = new Vector3(1, 1, 1);

	internal bool Covers(float x, float y){
		Vector3 p = transform.position;
		return Math.Abs(p.x - x) <= size.x / 2 && Math.Abs(p.y - y) <= size.y / 2;
	}
	internal bool Overlaps(Collider other){
		Vector3 d = transform.position - other.transform.position;
		Vector3 s = (size + other.size) * 0.5f;
		return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
	}
}

public class Camera : Behaviour {
	/// <summary>
	/// The first active camera is returned here. Unity returns the first enabled camera tagged
	/// MainCamera.
	/// </summary>
	public static Camera main {
		get { return GameObject.all.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c); }
	}
	public Ray ScreenPointToRay(Vector3 position){
		return new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1));
	}
}

public struct Ray {
	public Vector3 origin, direction;
	public Ray(Vector3 origin, Vector3 direction){
		this.origin = origin;
		this.direction = direction;
	}
}

public struct RaycastHit {
	public Transform transform;
}

public static class Physics {
	// The nearest active collider under the ray's screen point.
	public static bool Raycast(Ray ray, out RaycastHit hit){
		hit = new RaycastHit();
		// The ray's direction is ignored and only x and y are tested. Unity casts in 3D along the
		// ray.
		Collider c = Engine.Colliders().Where(k => k.Covers(ray.origin.x, ray.origin.y)).OrderBy(k => k.transform.position.z).FirstOrDefault();
		hit.transform = c ? c.transform : null;
		return c;
	}
}

public class Material : Object {
	public Texture mainTexture;
}

public class Renderer : Component {
	public Material material = new Material();
}

public class Texture : Object {}

public class Texture2D : Texture {}

public class AudioClip : Object {}

public class GUITexture : Behaviour {
	public Rect pixelInset;
	public Rect GetScreenRect(){
		return pixelInset;
	}
}

public class GUIText : Behaviour {
	public string text;
	public int fontSize;
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height){
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}
	public bool Contains(Vector2 point){
		return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}
}

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y){
		this.x = x;
		this.y = y;
	}
	// A zero vector stays zero.
	public void Normalize(){
		float m = (float)Math.Sqrt(x * x + y * y);
		if(m > 0){
			x /= m;
			y /= m;
		}
	}
	public static implicit operator Vector2(Vector3 v){
		return new Vector2(v.x, v.y);
	}
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z){
		this.x = x;
		this.y = y;
		this.z = z;
	}
	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

	public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }

	public static Vector3 Lerp(Vector3 a, Vector3 b, float t){
		return a + (b - a) * Math.Clamp(t, 0f, 1f);
	}
	public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta){
		Vector3 d = target - current;
		float m = d.magnitude;
		return m <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / m);
	}
	public static float Distance(Vector3 a, Vector3 b){
		return (a - b).magnitude;
	}
	public override string ToString(){
		return FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
	}
}

public static class Input {
	public static Vector3 mousePosition;
	// Set by the start for the frame of a press or a release.
	public static bool pressed, released;
	/// <summary>
	/// Only button 0 can read true here. Unity reports the other buttons too.
	/// </summary>
	public static bool GetMouseButtonDown(int button){ return button == 0 && pressed; }
	public static bool GetMouseButtonUp(int button){ return button == 0 && released; }
}

public static class Screen {
	/// <summary>
	/// Fixed here. Unity gives the real screen size.
	/// </summary>
	public static int width = 800, height = 480;
}

public static class Time {
	/// <summary>
	/// deltaTime is fixed here and time moves only in Engine.Frame. In Unity, deltaTime varies from
	/// frame to frame.
	/// </summary>
	public static float deltaTime = 1f / 60, time;
}

public static class Random {
	static System.Random random = new System.Random();
	public static int Range(int min, int max){ return random.Next(min, max); }
	public static float Range(float min, float max){ return min + (float)random.NextDouble() * (max - min); }
}

public static class Debug {
	public static void Log(object message){
		Console.WriteLine(message);
	}
}

public static class PlayerPrefs {
	public static string path = "playerprefs.txt";

	static Dictionary<string, int> Read(){
		Dictionary<string, int> prefs = new Dictionary<string, int>();
		if(File.Exists(path))
			foreach(string line in File.ReadAllLines(path)){
				int i = line.IndexOf('=');
				if(i > 0)
					prefs[line.Substring(0, i)] = int.Parse(line.Substring(i + 1));
			}
		return prefs;
	}
	public static bool HasKey(string key){
		return Read().ContainsKey(key);
	}
	public static int GetInt(string key){
		Read().TryGetValue(key, out int value);
		return value;
	}
	public static void SetInt(string key, int value){
		Dictionary<string, int> prefs = Read();
		prefs[key] = value;
		// Every SetInt writes the file at once. Unity keeps changes in memory until
		// PlayerPrefs.Save or quit.
		File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
	}
}

public static class Application {
	// The level a script asked for; the start takes it after the frame and switches scene.
	public static string levelAsked;
	public static void LoadLevel(string name){
		levelAsked = name;
	}
}

public static class Resources {
	public static Object Load(string path){
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
		return File.Exists(file) ? new Texture2D { name = path } : null;
	}
}

}

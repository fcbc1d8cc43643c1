// Stand-in for the Unity 4 engine: the members src/ calls, and a frame loop that runs the scripts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x=x; this.y=y; this.z=z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x+b.x, a.y+b.y, a.z+b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x-b.x, a.y-b.y, a.z-b.z);
		public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x*k, a.y*k, a.z*k);
		public override string ToString() => "("+this.x+", "+this.y+", "+this.z+")";
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r=r; this.g=g; this.b=b; this.a=a; }
		public override string ToString() => "RGBA("+this.r+", "+this.g+", "+this.b+", "+this.a+")";
	}

	public class Object {
		/// <summary>
		/// Makes a new empty object named with "(Clone)" and copies nothing, unlike Unity, which
		/// clones the original's components.
		/// </summary>
		public static Object Instantiate(Object original) => new GameObject(((GameObject)original).name+"(Clone)");
		/// <summary>
		/// Takes effect at once, and a destroyed object's children stay in the scene; Unity
		/// destroys at the end of the frame and takes the children with it.
		/// </summary>
		public static void Destroy(Object obj) {
			if(obj is GameObject g) { g.active=false; Host.scene.Remove(g); return; }
			var c=(Component)obj;
			if(c is Behaviour b) b.enabled=false;
			c.gameObject.components.Remove(c);
		}
	}

	public class GameObject : Object {
		public string name, tag;
		bool on=true;
		internal List<Component> components=new List<Component>();
		public GameObject(string name) { this.name=name; this.AddComponent<Transform>(); Host.scene.Add(this); }
		public Transform transform => this.GetComponent<Transform>();
		public Renderer renderer => this.GetComponent<Renderer>();
		public bool active {
			get => this.on;
			set { if(this.on==value) return; this.on=value; foreach(var b in this.GetComponents<Behaviour>()) if(b.enabled) b.Switch(value); }
		}
		public T GetComponent<T>() where T : Component => this.components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : Component => this.components.OfType<T>().ToArray();
		public T AddComponent<T>() where T : Component, new() { var c=new T { gameObject=this }; this.components.Add(c); return c; }
		public void SendMessage(string methodName, object value=null) { foreach(var b in this.GetComponents<MonoBehaviour>()) b.Send(methodName, value); }
		public static GameObject Find(string name) => Host.scene.FirstOrDefault(g => g.active && g.name==name);
		public override string ToString() => this.name;
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => this.gameObject.transform;
		public Camera camera => this.GetComponent<Camera>();
		public Rigidbody rigidbody => this.GetComponent<Rigidbody>();
		public Renderer renderer => this.GetComponent<Renderer>();
		public AudioSource audio => this.GetComponent<AudioSource>();
		public T GetComponent<T>() where T : Component => this.gameObject.GetComponent<T>();
		public override string ToString() => this.gameObject.name;
	}

	public class Behaviour : Component {
		bool on=true;
		public bool enabled {
			get => this.on;
			set { if(this.on==value) return; this.on=value; if(this.gameObject.active) this.Switch(value); }
		}
		internal virtual void Switch(bool on) {}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal override void Switch(bool on) { if(this.awoken) this.Send(on ? "OnEnable" : "OnDisable", null); }
		internal void Send(string name, object value) {
			var m=this.GetType().GetMethod(name, BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic);
			m?.Invoke(this, m.GetParameters().Length==0 ? null : new[] { value });
		}
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition, eulerAngles, localScale=new Vector3(1, 1, 1);
		/// <summary>
		/// Only parent positions are added, and parent rotation and scale are ignored, unlike
		/// Unity.
		/// </summary>
		public Vector3 position {
			get => this.parent==null ? this.localPosition : this.parent.position+this.localPosition;
			set => this.localPosition=this.parent==null ? value : value-this.parent.position;
		}
		public void LookAt(Transform target) {
			var d=target.position-this.position;
			this.eulerAngles=new Vector3(-Mathf.Atan2(d.y, Mathf.Sqrt(d.x*d.x+d.z*d.z))*Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z)*Mathf.Rad2Deg, 0);
		}
	}

	public class Camera : Behaviour {
		public float aspect=1.5f, orthographicSize=3.2f;
		public static Camera main => Host.scene.Where(g => g.active && g.tag=="MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c!=null && c.enabled);
		/// <summary>
		/// Assumes a 960 by 640 screen, unlike Unity, which uses the real screen size and the
		/// camera's projection.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) => this.transform.position+new Vector3(p.x-480, p.y-320, 0)*(this.orthographicSize/320);
	}

	public class Light : Behaviour {}
	public class Renderer : Behaviour {}

	public class AudioSource : Behaviour {
		public float volume=1, pitch=1;
		public bool mute, loop, isPlaying;
		public void Play() => this.isPlaying=true;
		public void Stop() => this.isPlaying=false;
	}

	public class WheelCollider : Component { public float motorTorque, brakeTorque, steerAngle; }
	public class Rigidbody : Component { public Vector3 centerOfMass; }
	public class Collision { public GameObject gameObject; }
	public class WaitForSeconds { public float seconds; public WaitForSeconds(float seconds) { this.seconds=seconds; } }
	public enum KeyCode { Escape }
	public enum RuntimePlatform { WindowsEditor, Android }

	public static class Input {
		internal static bool held, down, up;
		internal static KeyCode? keyUp;
		public static Vector3 mousePosition;
		public static bool GetKeyUp(KeyCode key) => keyUp==key;
		/// <summary>
		/// The button number is ignored here, unlike Unity, which reports only the given button.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => down;
		public static bool GetMouseButtonUp(int button) => up;
	}

	public static class Application {
		public static RuntimePlatform platform;
		public static string loadedLevelName;
		public static void LoadLevel(string name) {
			loadedLevelName=name;
			if(!Host.levels.TryGetValue(name, out var lay)) return;
			foreach(var g in Host.scene.ToList()) Object.Destroy(g);
			lay();
			Host.Wake();
		}
		public static void LoadLevelAsync(string name) => LoadLevel(name);
	}

	public static class Time { public static float deltaTime; }

	public static class Mathf {
		public const float Rad2Deg=57.29578f;
		public static float Abs(float f) => Math.Abs(f);
		public static float Sqrt(float f) => MathF.Sqrt(f);
		public static float Atan2(float y, float x) => MathF.Atan2(y, x);
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
		public static float DeltaAngle(float current, float target) => ((target-current)%360+540)%360-180;
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Preferences live only in memory here, unlike Unity, which saves them to disk.
		/// </summary>
		static Dictionary<string, int> ints=new Dictionary<string, int>();
		public static void SetInt(string key, int value) => ints[key]=value;
		public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var v) ? v : defaultValue;
	}

	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

	public static class Resources {
		/// <summary>
		/// Gives an inactive empty object when a matching .prefab file exists, unlike Unity, which
		/// loads the asset itself.
		/// </summary>
		public static Object Load(string path) =>
			File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path+".prefab")) ? new GameObject(path) { active=false } : null;
	}

	public static class Host {
		public static List<GameObject> scene=new List<GameObject>();
		public static Dictionary<string, Action> levels=new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		public static void Pointer(float x, float y, bool held) {
			Input.mousePosition=new Vector3(x, y, 0);
			Input.down=held && !Input.held;
			Input.up=!held && Input.held;
			Input.held=held;
		}
		public static void KeyUp(KeyCode key) => Input.keyUp=key;
		/// <summary>
		/// A frame here sends only Start, Update and LateUpdate, with no physics step, unlike
		/// Unity's loop, which also runs FixedUpdate.
		/// </summary>
		public static void Frame(float deltaTime) {
			Time.deltaTime=deltaTime;
			Wake();
			Each(b => { if(!b.started) { b.started=true; b.Send("Start", null); } });
			Each(b => b.Send("Update", null));
			Each(b => b.Send("LateUpdate", null));
			Input.down=Input.up=false;
			Input.keyUp=null;
		}
		public static void Wake() {
			foreach(var b in Scripts().Where(b => !b.awoken)) { b.awoken=true; b.Send("Awake", null); if(b.enabled) b.Send("OnEnable", null); }
		}
		static List<MonoBehaviour> Scripts() => scene.Where(g => g.active).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
		static void Each(Action<MonoBehaviour> call) { foreach(var b in Scripts()) if(b.enabled && b.gameObject.active) call(b); }
	}
}

// Stand-in for the Unity engine's API (Unity 4), which cannot run here: only the members that the
// game's scripts, the host and the tests call, doing their work in plain C#. Scene holds the frame
// loop that the engine's player runs; the host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		/// <summary>
		/// Only a null reference counts as false here; Unity also treats a destroyed object as
		/// null.
		/// </summary>
		public static implicit operator bool (Object o) { return !ReferenceEquals(o, null); }
		public static bool operator == (Object a, Object b) { return ReferenceEquals(a, b); }
		public static bool operator != (Object a, Object b) { return !ReferenceEquals(a, b); }
		public override bool Equals (object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode () { return base.GetHashCode(); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent (Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent (string type) { return gameObject.GetComponent(type); }
		public Component GetComponentInChildren (Type type) { return gameObject.GetComponentInChildren(type); }
		public void SendMessage (string method, object value = null) { gameObject.SendMessage(method, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public void StartCoroutine (IEnumerator routine) { Scene.Step(routine); }
		public void InvokeRepeating (string method, float time, float repeatRate) { Scene.Repeat(this, method, time, repeatRate); }
		public static void print (object message) { Debug.Log(message); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Scene.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		/// <summary>
		/// Unity calls Awake as soon as an object turns active; here, Awake and Start wait for the
		/// next frame's Wake.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent (Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public Component GetComponent (string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		public Component GetComponentInChildren (Type type)
		{
			return GetComponent(type) ?? transform.children.Select(c => c.gameObject.GetComponentInChildren(type)).FirstOrDefault(c => c != null);
		}

		// Calls the method, public or private, on every script of this object.
		public void SendMessage (string method, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
				received |= Scene.Call(script, method, value);
			if (!received)
				Debug.Log("SendMessage " + method + " has no receiver!");
		}

		/// <summary>
		/// Unity's Find also accepts a path such as Parent/Child; here, only an exact name matches.
		/// </summary>
		public static GameObject Find (string name) { return Scene.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
		public static GameObject FindWithTag (string tag) { return Scene.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag (string tag) { return FindWithTag(tag); }
	}

	// The engine player's loop: the host builds a scene through Loader and runs Frame.
	public static class Scene
	{
		public static Action<string> Loader;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static string pending;
		static readonly List<Action> waiting = new List<Action>();
		static long frame;

		public static void Start (string name)
		{
			Time.now = 0;
			Time.timeScale = 1;
			Input.touches.Clear();
			Load(name);
			Frame();
		}

		static void Load (string name)
		{
			objects.Clear();
			waiting.Clear();
			pending = null;
			Loader(name);
		}

		static IEnumerable<MonoBehaviour> Live ()
		{
			foreach (GameObject o in objects.ToList())
				foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToList())
					if (o.activeInHierarchy)
						yield return script;
		}

		// Awake, then Start, once on each script of the active objects.
		static void Wake ()
		{
			foreach (MonoBehaviour script in Live())
				if (!script.awoken) { script.awoken = true; Call(script, "Awake", null); }
			foreach (MonoBehaviour script in Live())
				if (script.enabled && !script.started) { script.started = true; Call(script, "Start", null); }
		}

		// A loaded scene starts before the next frame's input, as in the engine.
		public static void Frame ()
		{
			Wake();
			foreach (MonoBehaviour script in Live())
				if (script.enabled && script.started) Call(script, "Update", null);
			foreach (Action due in waiting.ToList())
				due();
			Time.now += Time.deltaTime;
			frame++;
			Input.EndFrame();
			if (pending == null)
				return;
			Load(pending);
			Wake();
		}

		public static void Quit ()
		{
			foreach (MonoBehaviour script in Live())
				Call(script, "OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		static bool Due (double at) { return Time.now + 1e-6 >= at; }

		internal static void Repeat (MonoBehaviour script, string method, float time, float rate)
		{
			double next = Time.now + time;
			waiting.Add(() => { if (Due(next)) { next += rate; Call(script, method, null); } });
		}

		// Runs a coroutine up to its next yield, then waits for a frame or for its WaitForSeconds.
		internal static void Step (IEnumerator routine)
		{
			if (!routine.MoveNext())
				return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			double at = wait == null ? 0 : Time.now + wait.seconds;
			long after = frame;
			Action resume = null;
			resume = () => { if (frame > after && Due(at)) { waiting.Remove(resume); Step(routine); } };
			waiting.Add(resume);
		}

		internal static bool Call (Component target, string method, object value)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m == null)
				return false;
			ParameterInfo[] p = m.GetParameters();
			object[] args = p.Length == 0 ? null : new[] { value == null || p[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p[0].ParameterType, CultureInfo.InvariantCulture) };
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
			return true;
		}
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float timeScale = 1;
		internal static double now;
		public static float time { get { return (float)now; } }
		/// <summary>
		/// Each frame is a fixed 1/30 second times timeScale, so it is 0 while paused; Unity
		/// measures the real frame time.
		/// </summary>
		public static float deltaTime { get { return timeScale / 30f; } }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude > 0 ? this * (1 / magnitude) : this; } }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		/// <summary>
		/// Unity prints one fixed decimal, as (1.0, 0.0, 0.0); this prints up to two decimals and
		/// drops trailing zeros, as (1, 0, 0).
		/// </summary>
		public override string ToString () { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	// Holds Euler angles in degrees.
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler (float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
	}

	public static class Mathf
	{
		public static float Clamp (float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
		public static float Clamp01 (float value) { return Clamp(value, 0, 1); }
		public static float Abs (float value) { return Math.Abs(value); }
		public static float MoveTowards (float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation.eulerAngles = value; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		// Yaw about y, then pitch about x, as Unity's forward (+z when unrotated).
		public Vector3 forward
		{
			get
			{
				double yaw = eulerAngles.y * Math.PI / 180, pitch = eulerAngles.x * Math.PI / 180;
				return new Vector3((float)(Math.Sin(yaw) * Math.Cos(pitch)), (float)-Math.Sin(pitch), (float)(Math.Cos(yaw) * Math.Cos(pitch)));
			}
		}

		/// <summary>
		/// Unity returns eulerAngles within 0 to 360 and rotates in local space; here the angles
		/// just add, so turning left 3 degrees from 0 gives -3, not 357.
		/// </summary>
		public void Rotate (float x, float y, float z) { eulerAngles = eulerAngles + new Vector3(x, y, z); }

		public void LookAt (Transform target)
		{
			Vector3 d = target.position - position;
			double flat = Math.Sqrt(d.x * d.x + d.z * d.z);
			eulerAngles = new Vector3((float)(-Math.Atan2(d.y, flat) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { Escape }

	/// <summary>
	/// Unity's Touch is a struct that GetTouch copies out; here it is a class, so the host's
	/// changes to a held Touch show in Input.touches and reach scripts.
	/// </summary>
	public class Touch
	{
		public Vector3 position;
		public TouchPhase phase;
	}

	// State that the host sets; the engine ages it at the end of each frame.
	public static class Input
	{
		public static readonly List<Touch> touches = new List<Touch>();
		public static readonly List<KeyCode> keysUp = new List<KeyCode>();
		public static bool mouseButtonUp;
		public static Vector3 mousePosition, acceleration;

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch (int index) { return touches[index]; }
		public static bool GetMouseButtonUp (int button) { return mouseButtonUp; }
		public static bool GetKeyUp (KeyCode key) { return keysUp.Contains(key); }

		internal static void EndFrame ()
		{
			keysUp.Clear();
			mouseButtonUp = false;
			touches.RemoveAll(t => t.phase == TouchPhase.Ended);
			foreach (Touch t in touches)
				t.phase = TouchPhase.Stationary;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Unity projects the point through the camera's view; here, the ray starts at the point's
		/// own x and y at the camera's z and runs along +z, whatever the camera's rotation.
		/// </summary>
		public Ray ScreenPointToRay (Vector3 p) { return new Ray { origin = new Vector3(p.x, p.y, transform.position.z), direction = new Vector3(0, 0, 1) }; }
	}

	// A box of the given size, centred on its transform's position.
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public static class Physics
	{
		/// <summary>
		/// Boxes are axis-aligned here, ignoring rotation, and a ray that starts inside one hits it
		/// at 0; Unity misses a collider that contains the ray's origin.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (GameObject o in Scene.objects.Where(o => o.activeInHierarchy && o.GetComponent<Collider>()))
			{
				Collider c = o.GetComponent<Collider>();
				float near = 0, far = float.MaxValue;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					float start = ray.origin[i], step = ray.direction[i], low = c.transform.position[i] - c.size[i] / 2, high = low + c.size[i];
					if (step == 0)
					{
						if (start < low || start > high) far = -1;
						continue;
					}
					near = Math.Max(near, Math.Min((low - start) / step, (high - start) / step));
					far = Math.Min(far, Math.Max((low - start) / step, (high - start) / step));
				}
				if (near <= far && near < hit.distance)
					hit = new RaycastHit { collider = c, distance = near };
			}
			return hit.collider != null;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public ContactPoint[] contacts = new ContactPoint[0];
		public Vector3 relativeVelocity;
	}

	// Kept as key=value lines in PlayerPrefs.txt in the working directory.
	public static class PlayerPrefs
	{
		const string File = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, int>();
					if (System.IO.File.Exists(File))
						foreach (string line in System.IO.File.ReadAllLines(File))
							prefs[line.Substring(0, line.LastIndexOf('='))] = int.Parse(line.Substring(line.LastIndexOf('=') + 1));
				}
				return prefs;
			}
		}

		public static int GetInt (string key, int defaultValue = 0) { int value; return Prefs.TryGetValue(key, out value) ? value : defaultValue; }
		public static void SetInt (string key, int value) { Prefs[key] = value; }
		public static void Save () { System.IO.File.WriteAllLines(File, Prefs.Select(p => p.Key + "=" + p.Value)); }
		public static void DeleteAll () { prefs = new Dictionary<string, int>(); }
	}

	public static class Resources
	{
		public static Object Load (string name, Type type)
		{
			// Any requested type gives a Sprite here, and only when a png of that name lies in a
			// Resources folder beside the program.
			return System.IO.File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", name + ".png")) ? new Sprite { name = name } : null;
		}
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static void OpenURL (string url) { Console.WriteLine("OpenURL " + url); }
		public static void LoadLevel (string name) { Console.WriteLine("LoadLevel " + name); Scene.pending = name; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	// Stand-in for the Android device's Java bridge: calls are printed.
	public class AndroidJavaObject
	{
		public void Call (string method, params object[] args) { Console.WriteLine("Android " + method); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) { }
		public T GetStatic<T> (string field) where T : new() { return new T(); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine(message); }
	}

	// Plain holders for what the renderer and the audio system would show and play.
	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class TextMesh : Component
	{
		public string text;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, isPlaying, playOnAwake = true;
		public float volume = 1, minDistance = 1;
		/// <summary>
		/// Only sets a flag: nothing sounds, and isPlaying stays true until Pause, whereas Unity
		/// clears it when a clip that does not loop ends.
		/// </summary>
		public void Play () { isPlaying = true; }
		public void Pause () { isPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		public float maxSize = 1;
		public Vector3 worldVelocity;
		public int emitted;
		public void Emit () { emitted++; }
	}
}

// Stand-in for the Unity engine (namespaces UnityEngine and UnityEngine.UI), which no registry serves.
// It holds only the members that the scripts in src/ call, behaving as they and their comments rely
// on, and, in Engine at the end, the host's part: the player loop that the example and the tests run.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static void Destroy(Object obj)
		{
			if (obj != null)
				obj.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
				if (component is T)
					return (T)component;
			return null;
		}

		/// <summary>Sees only an object that is active, whose parents are all active, and that is not destroyed.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject gameObject in Engine.scene)
				if (gameObject.name == name && gameObject.activeInHierarchy)
					return gameObject;
			return null;
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component component in components.ToArray())
				if (component is MonoBehaviour)
					Engine.Call((MonoBehaviour)component, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		/// <summary>Turns about the object's own axes by eulers, in degrees.</summary>
		public void Rotate(Vector3 eulers)
		{
			rotation = rotation * Quaternion.Euler(eulers);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Collider : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Writes to the engine's log, standard error.</summary>
		public static void print(object message)
		{
			System.Console.Error.WriteLine(message);
		}

		/// <summary>Calls the method, private ones too, after time seconds of scaled game time.</summary>
		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, 0);
		}

		/// <summary>As Invoke, then again every repeatRate seconds; a repeatRate of 0 calls once.</summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Pending { target = this, method = methodName, due = Engine.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(pending => pending.target == this && pending.method == methodName);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>The frame's seconds times timeScale.</summary>
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		/// <summary>True in the one frame in which the key was released.</summary>
		public static bool GetKeyUp(KeyCode key)
		{
			return Engine.released == key;
		}
	}

	/// <summary>Kept in memory; a missing key reads 0.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			values.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}
	}

	/// <summary>A scene load is only recorded here; the host carries it out after the frame.</summary>
	public static class Application
	{
		/// <summary>The stand-in holds the one scene that the host builds, listed first.</summary>
		public static int loadedLevel { get { return 0; } }

		public static void LoadLevel(string name)
		{
			Engine.sceneRequested = name;
		}

		public static void LoadLevel(int index)
		{
			Engine.sceneRequested = index;
		}

		public static void Quit()
		{
			Engine.quit = true;
		}
	}

	public static class Random
	{
		/// <summary>From min up to max, max excluded.</summary>
		public static int Range(int min, int max)
		{
			return Engine.random.Next(min, max);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString()
		{
			return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		/// <summary>Turns z degrees about the z axis, then x about the x axis, then y about the y axis.</summary>
		public static Quaternion Euler(Vector3 euler)
		{
			return Turn(euler.y, Vector3.up) * Turn(euler.x, Vector3.right) * Turn(euler.z, new Vector3(0, 0, 1));
		}

		static Quaternion Turn(float degrees, Vector3 axis)
		{
			double half = degrees * System.Math.PI / 360;
			float sin = (float)System.Math.Sin(half);
			return new Quaternion(axis.x * sin, axis.y * sin, axis.z * sin, (float)System.Math.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public override string ToString()
		{
			return string.Format("({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", x, y, z, w);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color blue { get { return new Color(0, 0, 1, 1); } }
	}

	/// <summary>
	/// The host's part, used only by the example and the tests: the loaded scene, the player loop, and
	/// what the scripts asked of the app (a scene load, the quit).
	/// </summary>
	public static class Engine
	{
		/// <summary>Seconds a frame lasts, before timeScale.</summary>
		public const float frame = 1f / 32;
		public static readonly List<GameObject> scene = new List<GameObject>();
		/// <summary>The name or index given to Application.LoadLevel, until the host loads that scene.</summary>
		public static object sceneRequested;
		public static bool quit;
		public static System.Random random = new System.Random();
		internal static KeyCode? released;
		internal static double time;
		internal static readonly List<Pending> invokes = new List<Pending>();

		internal class Pending
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public float rate;
		}

		/// <summary>Unloads the scene, its objects and their pending Invokes; PlayerPrefs and Time stay.</summary>
		public static void NewScene()
		{
			scene.Clear();
			invokes.Clear();
			sceneRequested = null;
		}

		/// <summary>Starts afresh, as a new run of the app does.</summary>
		public static void Reset()
		{
			NewScene();
			PlayerPrefs.values.Clear();
			Time.timeScale = 1;
			time = 0;
			quit = false;
			random = new System.Random();
		}

		/// <summary>The key is released in the next frame.</summary>
		public static void ReleaseKey(KeyCode key)
		{
			released = key;
		}

		public static void Run(float seconds)
		{
			for (int i = (int)System.Math.Round(seconds / frame); i > 0; i--)
				Frame();
		}

		/// <summary>
		/// One frame: Awake once on each behaviour of an active object, Start before its first Update,
		/// the Invokes due in scaled game time, then Update, which runs even while timeScale is 0.
		/// </summary>
		public static void Frame()
		{
			Time.deltaTime = frame * Time.timeScale;
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject gameObject in scene.ToArray())
				foreach (Component component in gameObject.components)
					if (component is MonoBehaviour)
						behaviours.Add((MonoBehaviour)component);
			foreach (MonoBehaviour behaviour in behaviours)
				if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.awoken = true;
					Call(behaviour, "Awake");
				}
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.awoken && !behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			time += Time.deltaTime;
			for (Pending next = Due(); next != null; next = Due())
			{
				if (next.rate > 0)
					next.due += next.rate;
				else
					invokes.Remove(next);
				Call(next.target, next.method);
			}
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
					Call(behaviour, "Update");
			released = null;
		}

		static Pending Due()
		{
			Pending next = null;
			foreach (Pending pending in invokes)
				if (pending.due <= time && (next == null || pending.due < next.due))
					next = pending;
			return next;
		}

		internal static void Call(MonoBehaviour target, string method, params object[] args)
		{
			MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null)
				info.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
	}

	public class Text : Behaviour
	{
		public string text;
		public Color color;
	}
}

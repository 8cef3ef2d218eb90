// Stand-in for the Unity engine, which is a host that is not rebuilt here: only what src/, stubs/ and example/ call, with a frame loop for the host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Only a null reference is false here; in Unity a destroyed object also tests false.
		/// </summary>
		public static implicit operator bool(Object exists) { return !ReferenceEquals(exists, null); }

		/// <summary>
		/// The clone here is always active, has no children, and its components are field copies
		/// that share arrays. Unity keeps the original's active state and clones its children.
		/// </summary>
		public static GameObject Instantiate(GameObject original)
		{
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localEulerAngles = original.transform.localEulerAngles;
			copy.transform.localScale = original.transform.localScale;
			var components = original.components.Where(c => !(c is Transform)).Select(c => c.Copy()).ToList();
			components.ForEach(c => copy.Attach(c));
			components.ForEach(copy.Wake);
			return copy;
		}

		/// <summary>
		/// Only a component is accepted here, and it is removed at once without OnDestroy. Unity
		/// also destroys game objects, and it waits until the current frame's updates are done.
		/// </summary>
		public static void Destroy(Object component)
		{
			var destroyed = (Component)component;
			destroyed.gameObject.components.Remove(destroyed);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal Component Copy()
		{
			var copy = (Component)MemberwiseClone();
			if (copy is MonoBehaviour behaviour)
				behaviour.started = false;
			return copy;
		}

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public Component GetComponentInChildren(Type type)
		{
			return gameObject.components.FirstOrDefault(type.IsInstanceOfType)
				?? GameObject.scene.Where(g => g.transform.parent == transform).Select(g => g.transform.GetComponentInChildren(type)).FirstOrDefault(found => found != null);
		}

		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message) { Console.WriteLine(message); }

		public void Invoke(string methodName, float time) { Time.invokes.Add(Tuple.Create(Time.now + time, this, methodName)); }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;

		/// <summary>
		/// World values here are plain sums of the parents' local values. Unlike Unity, the
		/// parents' rotation and scale are not applied.
		/// </summary>
		public Vector3 position
		{
			get { return parent ? parent.position + localPosition : localPosition; }
			set { localPosition = parent ? value - parent.position : value; }
		}

		public Vector3 eulerAngles
		{
			get { return parent ? parent.eulerAngles + localEulerAngles : localEulerAngles; }
			set { localEulerAngles = parent ? value - parent.eulerAngles : value; }
		}

		public Vector3 forward
		{
			get
			{
				double x = eulerAngles.x * Math.PI / 180, y = eulerAngles.y * Math.PI / 180;
				return new Vector3((float)(Math.Cos(x) * Math.Sin(y)), (float)-Math.Sin(x), (float)(Math.Cos(x) * Math.Cos(y)));
			}
		}

		public void Rotate(Vector3 eulers) { localEulerAngles += eulers; }
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = Attach(new Transform());
			scene.Add(this);
		}

		/// <summary>
		/// Here deactivating calls no OnDisable, and activating calls only OnEnable, even on
		/// behaviours that never got Awake. Unity calls OnDisable on deactivation and Awake on
		/// first activation.
		/// </summary>
		public void SetActive(bool value)
		{
			bool enabling = value && !activeSelf;
			activeSelf = value;
			if (enabling)
				components.OfType<MonoBehaviour>().ToList().ForEach(b => Call(b, "OnEnable"));
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = Attach(new T());
			Wake(component);
			return component;
		}

		internal T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		internal void Wake(Component component)
		{
			if (activeSelf && component is MonoBehaviour)
			{
				Call(component, "Awake");
				Call(component, "OnEnable");
			}
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public void SendMessage(string methodName)
		{
			if (!Call(methodName))
				Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		internal bool Call(string methodName)
		{
			bool received = false;
			foreach (var component in components.ToList())
				received |= Call(component, methodName);
			return received;
		}

		internal static bool Call(object target, string methodName)
		{
			var method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
			return method != null;
		}

		public static GameObject Find(string name) { return scene.FirstOrDefault(g => g.activeSelf && g.name == name); }

		public static GameObject[] FindGameObjectsWithTag(string tag) { return scene.Where(g => g.activeSelf && g.tag == tag).ToArray(); }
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

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
		public Vector3 normalized { get { return this * (1 / magnitude); } }

		public override string ToString()
		{
			return "(" + string.Join(", ", new[] { x, y, z }.Select(v => (Math.Round(v, 2) + 0.0).ToString(CultureInfo.InvariantCulture))) + ")";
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

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;

		public static Camera main
		{
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(); }
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public int playCount;

		/// <summary>
		/// playCount is not part of Unity's AudioSource; here Play only counts its calls.
		/// </summary>
		public void Play() { playCount++; }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }

	public enum SystemLanguage { English, Japanese }

	public static class Application
	{
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English;
		public static string loadedLevelName { get; private set; }

		// Host only: how LoadLevel builds that scene.
		public static void RegisterLevel(string name, Action build) { levels[name] = build; }

		public static void LoadLevel(string name)
		{
			foreach (var component in GameObject.scene.SelectMany(g => g.components).ToList())
				GameObject.Call(component, "OnDestroy");
			GameObject.scene.Clear();
			Time.invokes.Clear();
			loadedLevelName = name;
			levels[name]();
		}
	}

	public static class PlayerPrefs
	{
		static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		internal static readonly Dictionary<string, int> Values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			Values.TryGetValue(key, out int value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		static void Save() { File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value)); }
	}

	public enum TouchPhase { Stationary }

	public struct Touch
	{
		public TouchPhase phase;
	}

	public static class Input
	{
		public static readonly List<Touch> touches = new List<Touch>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch(int index) { return touches[index]; }

		public static float GetAxis(string axisName)
		{
			axes.TryGetValue(axisName, out float value);
			return value;
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 1/30 s, so Run(2) is 60 frames; Unity's deltaTime varies from frame to frame.
		/// </summary>
		public static readonly float deltaTime = 1f / 30;
		internal static double now;
		internal static readonly List<Tuple<double, MonoBehaviour, string>> invokes = new List<Tuple<double, MonoBehaviour, string>>();

		public static void Run(float seconds)
		{
			for (int frame = 0; frame < Math.Round(seconds / deltaTime); frame++)
				Frame();
		}

		public static void Frame()
		{
			now += deltaTime;
			// Only each object's own activeSelf is checked here, so children of an inactive parent
			// still start and update. Unity skips them, and Unity's Find does not return them
			// either.
			var running = GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
			foreach (var behaviour in running.Where(b => !b.started))
			{
				behaviour.started = true;
				GameObject.Call(behaviour, "Start");
			}
			foreach (var behaviour in running)
				if (behaviour.enabled && behaviour.gameObject.activeSelf)
					GameObject.Call(behaviour, "Update");
			foreach (var due in invokes.Where(i => i.Item1 <= now + 1e-6).ToList())
			{
				invokes.Remove(due);
				GameObject.Call(due.Item2, due.Item3);
			}
		}
	}

	public class SerializeField : Attribute
	{
	}

	public class ContextMenu : Attribute
	{
		public ContextMenu(string itemName)
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}
}

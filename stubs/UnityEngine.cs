// Stand-in for the Unity engine, which is not here: only the members that the game's scripts and the
// example call, behaving as the scripts rely on. Engine is the host's side of it: scenes loaded by
// name and a frame step at 60 frames a second.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }

	public static class Engine
	{
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static string pendingLoad;
		internal static int frameCount;
		static bool building;

		/// <summary>Destroys all but the DontDestroyOnLoad objects, builds the scene, then wakes it.</summary>
		public static void Load(string scene)
		{
			foreach (GameObject go in objects.ToList())
				if (!go.Persistent) go.Destroy();
			Application.loadedLevelName = scene;
			building = true;
			scenes[scene]();
			building = false;
			Wake();
		}

		/// <summary>Takes a built object out of the scene: an asset that only Instantiate copies.</summary>
		public static GameObject Prefab(GameObject root)
		{
			objects.Remove(root);
			foreach (Transform child in root.transform.children) Prefab(child.gameObject);
			return root;
		}

		public static void Step(float seconds)
		{
			for (int frame = 0; frame < Math.Round(seconds * 60); frame++) Frame();
		}

		internal static IEnumerable<MonoBehaviour> Live()
		{
			return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<MonoBehaviour>().Where(b => b && b.enabled).ToList();
		}

		internal static void Wake()
		{
			if (building) return;
			foreach (MonoBehaviour b in Live().Where(b => !b.awoken))
			{
				b.awoken = true;
				b.Message("Awake");
			}
		}

		static void Frame()
		{
			// Every frame lasts exactly 1/60 second times timeScale, unlike Unity, where deltaTime
			// follows the real time each frame took.
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			frameCount++;
			List<MonoBehaviour> fresh;
			while ((fresh = Live().Where(b => !b.started).ToList()).Count > 0)
				foreach (MonoBehaviour b in fresh)
				{
					b.started = true;
					b.Message("Start");
				}
			foreach (MonoBehaviour b in Live()) if (b.started) b.Message("Update");
			foreach (Routine r in routines.ToList())
			{
				if (!r.owner) routines.Remove(r);
				else if (r.frame < frameCount && Time.time >= r.resumeAt) r.Resume();
			}
			foreach (MonoBehaviour b in Live()) if (b.started) b.Message("LateUpdate");
			if (pendingLoad == null) return;
			string scene = pendingLoad;
			pendingLoad = null;
			Load(scene);
		}
	}

	/// <summary>A coroutine, an Invoke or an InvokeRepeating, resumed by the frame step.</summary>
	internal class Routine
	{
		public MonoBehaviour owner;
		public IEnumerator steps;
		public string method;
		public float resumeAt, repeatRate;
		public int frame;

		public void Resume()
		{
			frame = Engine.frameCount;
			if (method != null)
			{
				if (repeatRate > 0) resumeAt += repeatRate;
				else Engine.routines.Remove(this);
				owner.Message(method);
				return;
			}
			if (!steps.MoveNext()) Engine.routines.Remove(this);
			else resumeAt = steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>Copies a GameObject with its children and components; references inside it point at the copies.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Copy((GameObject)original, copies);
			foreach (object o in copies.Values)
				for (Type t = o.GetType(); t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(o, Remap(f.GetValue(o), copies));
			copy.transform.parent = null;
			copy.transform.position = position;
			Engine.Wake();
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<object, object> copies)
		{
			GameObject copy = (GameObject)original.MemberwiseClone();
			copies[original] = copy;
			Engine.objects.Add(copy);
			foreach (Component c in original.components) copies[c] = c.MemberwiseClone();
			foreach (Transform child in original.transform.children) Copy(child.gameObject, copies);
			return copy;
		}

		static object Remap(object value, Dictionary<object, object> copies)
		{
			if (value is Object o) return copies.TryGetValue(o, out object copy) ? copy : o;
			if (value is Object[] array)
			{
				Object[] remapped = (Object[])array.Clone();
				for (int i = 0; i < remapped.Length; i++) remapped[i] = (Object)Remap(remapped[i], copies);
				return remapped;
			}
			if (!(value is IList list) || !value.GetType().IsGenericType || !typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0])) return value;
			IList copiedList = (IList)Activator.CreateInstance(value.GetType());
			foreach (object item in list) copiedList.Add(Remap(item, copies));
			return copiedList;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((target as GameObject) ?? ((Component)target).gameObject).persistent = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool persistent;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
		internal bool Persistent { get { return persistent || (transform.parent && transform.parent.gameObject.Persistent); } }

		public void SetActive(bool value)
		{
			active = value;
			if (value) Engine.Wake();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this, name = name };
			components.Add(component);
			Engine.Wake();
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>()
		{
			return new[] { GetComponent<T>() }.Concat(transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()))
				.FirstOrDefault(c => c != null);
		}

		/// <summary>Calls the named method on each script of the object, as the host delivers a trigger.</summary>
		public void SendMessage(string methodName, object value)
		{
			// A method the script lacks is skipped silently in this stub, unlike Unity's
			// SendMessage, which by default logs an error when no component receives it.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Message(methodName, value);
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(go => go.activeInHierarchy && go.name == name);
		}

		internal void Destroy()
		{
			destroyed = true;
			components.ForEach(c => c.destroyed = true);
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value) value.children.Add(this);
			}
		}

		public Vector3 position
		{
			// Only offsets are added, unlike Unity, where a parent's rotation and scale also
			// change a child's world position.
			get { return parent ? parent.position + localPosition : localPosition; }
			set { localPosition = parent ? value - parent.position : value; }
		}

		/// <summary>A direct child by name, active or not.</summary>
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal void Message(string method, params object[] args)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
			if (m == null) return;
			try { m.Invoke(this, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		/// <summary>Runs the routine up to its first yield; the frame step resumes it.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Routine r = new Routine { owner = this, steps = routine };
			Engine.routines.Add(r);
			r.Resume();
		}

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.routines.Add(new Routine { owner = this, method = methodName, frame = Engine.frameCount, resumeAt = Time.time + time, repeatRate = repeatRate });
		}

		public void CancelInvoke(string methodName) { Engine.routines.RemoveAll(r => r.owner == this && r.method == methodName); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(d * a.x, d * a.y, d * a.z); }
	}

	public struct Quaternion { public static readonly Quaternion identity = new Quaternion(); }

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) { return Math.Min(Math.Max(value, min), max); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static float value { get { return (float)random.NextDouble(); } }
		public static float Range(float min, float max) { return min + value * (max - min); }
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName;
		public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "persistentData")).FullName;

		/// <summary>Loads the scene again at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.pendingLoad = name; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static void SetInt(string key, int value) { ints[key] = value; }
		/// <summary>
		/// Values live in memory only and are lost when the program ends, unlike Unity, which
		/// stores them on the device across runs.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int value) ? value : defaultValue; }
		public static bool HasKey(string key) { return ints.ContainsKey(key); }
		public static void DeleteKey(string key) { ints.Remove(key); }
	}

	public struct Touch { public Vector2 position; }

	public static class Input
	{
		/// <summary>The fingers on the screen, set by the host.</summary>
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	/// <summary>The device's screen, set by the host.</summary>
	public static class Screen
	{
		public static int width, height;
		public static float dpi;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize;
		public static Camera main
		{
			get { return Engine.objects.Where(go => go.activeInHierarchy && go.tag == "MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(); }
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		/// <summary>
		/// Only stores the value, unlike Unity's Animator, which also drives transitions in its
		/// state machine.
		/// </summary>
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
	}

	public enum WrapMode { Default, Once }

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		public float length = 1;
		float playingUntil = -1;
		public bool isPlaying { get { return Time.time < playingUntil; } }
		/// <summary>
		/// Plays nothing in this stub: it only keeps isPlaying true for length seconds of game
		/// time, unlike Unity, which plays the clip.
		/// </summary>
		public void Play() { playingUntil = Time.time + length; }
		/// <summary>
		/// The clip name is ignored here; the call just extends the playing time by one more
		/// length.
		/// </summary>
		public void PlayQueued(string animation) { playingUntil = Math.Max(playingUntil, Time.time) + length; }
	}

	public class SpriteRenderer : Behaviour { }
	/// <summary>
	/// Colliders here never detect contact, unlike Unity's physics, so OnTriggerEnter2D arrives
	/// only when something sends it, as Level.Touch does.
	/// </summary>
	public class Collider2D : Behaviour { }
	public class PolygonCollider2D : Collider2D { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 center, size;
		public bool isTrigger;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		/// <summary>The speaker: says which clip plays.</summary>
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("(sound: " + clip.name + ")"); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text; }
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}

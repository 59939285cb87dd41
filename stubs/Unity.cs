// Stand-in for the Unity engine, which no registry serves: only the members that the game's scripts and
// the example call, with a small frame loop (Engine) that the example drives in Unity's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static Action<string> build;
		internal static readonly List<(MonoBehaviour owner, string method, int due)> invokes = new List<(MonoBehaviour, string, int)>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static AsyncOperation loading;
		static int frame;

		public static List<MonoBehaviour> Scripts()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		public static void Load(string scene)
		{
			objects.Clear();
			invokes.Clear();
			routines.Clear();
			loading = null;
			Console.WriteLine("scene " + scene);
			build(scene);
		}

		public static void Frame()
		{
			frame++;
			if (loading != null)
			{
				loading.progress = Math.Min(loading.progress + 0.3f, 0.9f);
				if (loading.allowSceneActivation && loading.progress >= 0.9f)
				{
					loading.isDone = true;
					Load(loading.scene);
				}
			}
			foreach (var s in Scripts().Where(s => !s.awoken))
			{
				s.awoken = true;
				Call(s, "Awake");
			}
			foreach (var s in Scripts().Where(s => s.awoken && s.enabled && !s.started))
			{
				s.started = true;
				Call(s, "Start");
			}
			foreach (var s in Scripts().Where(s => s.started && s.enabled))
			{
				Call(s, "FixedUpdate");
				Call(s, "Update");
			}
			foreach (var i in invokes.Where(i => i.due <= frame).ToList())
			{
				invokes.Remove(i);
				Call(i.owner, i.method);
			}
			foreach (var r in routines.Where(r => r.due <= frame && (r.wait == null || r.wait.isDone)).ToList())
			{
				if (r.owner.gameObject.activeInHierarchy) Step(r);
				else routines.Remove(r);
			}
		}

		// Calls a script's method by name, as Unity does for its messages, and logs what it throws.
		public static void Call(object target, string method, params object[] args)
		{
			try
			{
				target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("exception " + e.InnerException.Message);
			}
		}

		internal static int Due(float seconds)
		{
			return frame + Math.Max(1, (int)Math.Round(seconds / Time.deltaTime));
		}

		internal static void Step(Coroutine r)
		{
			if (!r.body.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			r.wait = r.body.Current as AsyncOperation;
			r.due = Due(r.body.Current is WaitForSeconds w ? w.seconds : 0);
		}
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Only GameObjects can be copied here, while Unity also accepts components. The copy gets
		/// a fresh Transform and shallow copies of the other components, but no children, whereas
		/// Unity clones the whole hierarchy.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var from = (GameObject)(Object)original;
			var copy = new GameObject(from.name + "(Clone)") { tag = from.tag };
			foreach (var c in from.components.Skip(1)) copy.components.Add(c.CopyTo(copy));
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (T)(Object)copy;
		}

		/// <summary>
		/// Removes the object and everything under it at once, while Unity destroys at the end of
		/// the frame. Only a GameObject is accepted here, while Unity's Destroy also takes a
		/// component.
		/// </summary>
		public static void Destroy(Object obj)
		{
			var gone = (GameObject)obj;
			gone.transform.SetParent(null);
			Engine.objects.RemoveAll(o => o.transform.Root() == gone.transform);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public bool CompareTag(string tag) => gameObject.tag == tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component CopyTo(GameObject owner)
		{
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.Due(time)));
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var r = new Coroutine { owner = this, body = routine };
			Engine.routines.Add(r);
			Engine.Step(r);
			return r;
		}
	}

	public class GameObject : Object
	{
		public readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Quaternion rotation = new Quaternion(0, 0, 0, 1);
		public Transform parent { get; private set; }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		internal Transform Root() => parent == null ? this : parent.Root();

		public void SetParent(Transform p)
		{
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
		}

		// Turns to face the target: a turn about the vertical axis, then a tilt up or down.
		public void LookAt(Transform target)
		{
			float x = target.position.x - position.x, y = target.position.y - position.y, z = target.position.z - position.z;
			float yaw = MathF.Atan2(x, z) / 2, pitch = -MathF.Atan2(y, MathF.Sqrt(x * x + z * z)) / 2;
			rotation = new Quaternion(MathF.Cos(yaw) * MathF.Sin(pitch), MathF.Sin(yaw) * MathF.Cos(pitch), -MathF.Sin(yaw) * MathF.Sin(pitch), MathF.Cos(yaw) * MathF.Cos(pitch));
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00}, {w:0.00})";
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public void Play() => Console.WriteLine("sound " + gameObject.name + " plays");
		public void Stop() => Console.WriteLine("sound " + gameObject.name + " stops");
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound " + clip.name);
	}

	public class Animator : Behaviour
	{
		public void Play(string stateName) => Console.WriteLine("animation " + gameObject.name + " " + stateName);
	}

	public class AudioClip : Object { }
	public class Camera : Behaviour { }
	public class Collider : Component { }
	/// <summary>
	/// alpha starts at 0 here, while Unity's CanvasGroup starts at 1.
	/// </summary>
	public class CanvasGroup : Component { public float alpha; }
	public class HideInInspector : Attribute { }

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal AsyncOperation wait;
		internal int due;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class AsyncOperation
	{
		internal string scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation = true;
	}

	public static class Time
	{
		/// <summary>
		/// A fixed step that can be set, unlike Unity, where deltaTime is read-only and measured
		/// each frame.
		/// </summary>
		public static float deltaTime = 0.02f;
	}

	/// <summary>
	/// Keeps ints only and in memory, so values last until the process ends or DeleteAll, while
	/// Unity saves them to disk.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
		public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
		public static int Min(int a, int b) => Math.Min(a, b);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine("log " + message);
	}

	public static class Application
	{
		/// <summary>
		/// Only prints the address, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("open " + url);
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text; public Color32 color = new Color32(50, 50, 50, 255); }
	/// <summary>
	/// color starts as all zeros here, while Unity's Image starts white.
	/// </summary>
	public class Image : Behaviour { public Color32 color; }
	public class Button : Behaviour { public bool interactable = true; }
	public class Slider : Behaviour { public float value; }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.loading = new AsyncOperation { scene = sceneName };
	}
}

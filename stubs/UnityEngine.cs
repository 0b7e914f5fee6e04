// Stand-in for the Unity engine, which no served package runs: only the members that the scripts
// and the example host call, plus a small player loop (Engine) that the host drives in Unity's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) {
			this.x = x; this.y = y; this.width = width; this.height = height;
		}
		public bool Contains (Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public static class Mathf {
		public static int Clamp (int value, int min, int max) { return value < min ? min : value > max ? max : value; }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static float Range (float min, float max) { return min + (float)random.NextDouble() * (max - min); }
		public static int Range (int min, int max) { return random.Next(min, max); }
	}

	public static class Debug {
		public static void Log (object message) { Console.Error.WriteLine(message); }
	}

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime;
		public static float time;
	}

	public static class Screen {
		/// <summary>
		/// These are fixed, assignable sizes here, 800x480 until the host sets them; Unity's
		/// Screen.width and height report the real screen and are read-only.
		/// </summary>
		public static int width = 800, height = 480;
	}

	public enum TouchPhase { Began }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		public static Touch[] touches = new Touch[0];
	}

	public static class Application {
		public static string loadedLevelName;
		// The scene is swapped at the end of the frame.
		public static void LoadLevel (int index) { Engine.levelToLoad = index; }
	}

	public static class Resources {
		// An AudioClip named after the file, when Resources/<path>.* lies beside the program.
		public static Object Load (string path) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(file), name = Path.GetFileName(file);
			// This returns an empty AudioClip whatever the file holds; Unity loads the asset
			// itself.
			return Directory.Exists(dir) && Directory.GetFiles(dir, name + ".*").Length > 0 ? new AudioClip { name = name } : null;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Object {
		public string name;
		public static void Destroy (Object obj, float t = 0f) { Engine.doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DestroyImmediate (Object obj) { Engine.Remove(obj); }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		internal bool live { get { return Engine.objects.Contains(this); } }

		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			// Awake and Start wait for the next Engine.Frame here, while Unity calls Awake at once
			// inside AddComponent.
			Engine.fresh.Add(component);
			return component;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T>().FirstOrDefault(); }

		// Calls the named method, public or private, on each component that has it.
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			bool received = false;
			foreach (Component component in components.ToArray()) {
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (method == null) continue;
				method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
				received = true;
			}
			// A missing receiver throws here; Unity only logs an error for it.
			if (!received && options == SendMessageOptions.RequireReceiver) throw new MissingMethodException(name, methodName);
		}

		public void SendMessage (string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault(o => o.name == name); }
		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.objects.Where(o => o.tag == tag).ToArray(); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage (string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
	}

	public class MonoBehaviour : Component {
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public void StartCoroutine (IEnumerator routine) { Engine.Resume(new Engine.Routine { owner = this, steps = routine }); }
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public void Translate (float x, float y, float z) { position = new Vector3(position.x + x, position.y + y, position.z + z); }
	}

	public class Rigidbody : Component {
		/// <summary>
		/// Gravity of -100 is applied in Update here; Unity's default is -9.81, and its physics
		/// steps in FixedUpdate.
		/// </summary>
		public const float gravity = -100f;
		public Vector3 velocity;

		void Update () {
			velocity.y += gravity * Time.deltaTime;
			transform.Translate(velocity.x * Time.deltaTime, velocity.y * Time.deltaTime, velocity.z * Time.deltaTime);
		}
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
		public Vector3 center;
	}

	public class Collision { }

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1f;
		public bool mute, loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, since no audio plays; in Unity it turns false once a
		/// non-looping clip ends.
		/// </summary>
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class Texture : Object { }

	public class GUITexture : Component {
		public Rect pixelInset;
		/// <summary>
		/// Only pixelInset is tested here; Unity also offsets it by the texture's transform
		/// position.
		/// </summary>
		public bool HitTest (Vector2 screenPosition) { return pixelInset.Contains(screenPosition); }
	}

	public static class GUI {
		// True when a touch begins inside the rect; GUI y counts from the top of the screen.
		public static bool Button (Rect position, Texture image) {
			return Input.touches.Any(t => t.phase == TouchPhase.Began && position.Contains(new Vector2(t.position.x, Screen.height - t.position.y)));
		}
	}

	/// <summary>
	/// The player loop that the host drives: each frame Awake and Start for new components, Update,
	/// coroutines, OnGUI, delayed Destroy, then a pending level load.
	/// </summary>
	public static class Engine {
		// A power of two, so that frame times add up to whole seconds exactly.
		public const float frameTime = 1f / 64f;
		public static Func<int, string> levelBuilder;

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float wake;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> fresh = new List<Component>();
		internal static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly List<Routine> routines = new List<Routine>();
		internal static int levelToLoad = -1;

		public static void Run (float seconds) {
			for (int frames = (int)Math.Round(seconds / frameTime); frames > 0; frames--) Frame();
		}

		public static void Frame (params Touch[] touches) {
			Input.touches = touches;
			// Every frame lasts a fixed frameTime scaled by timeScale, where Unity measures the
			// real frame time.
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Component[] starting = fresh.ToArray();
			fresh.Clear();
			Call(starting, "Awake");
			Call(starting, "Start");
			Component[] started = objects.SelectMany(o => o.components).Except(fresh).ToArray();
			Call(started, "Update");
			foreach (Routine routine in routines.ToArray()) {
				if (Time.time >= routine.wake) Resume(routine);
			}
			Call(started, "OnGUI");
			foreach (KeyValuePair<Object, float> doom in doomed.ToArray()) {
				if (Time.time >= doom.Value) { doomed.Remove(doom); Remove(doom.Key); }
			}
			if (levelToLoad >= 0) {
				int level = levelToLoad;
				levelToLoad = -1;
				objects.Clear(); fresh.Clear(); doomed.Clear(); routines.Clear();
				Application.loadedLevelName = levelBuilder(level);
			}
			Input.touches = new Touch[0];
		}

		static void Call (Component[] components, string methodName) {
			foreach (Component component in components) {
				if (!component.gameObject.live || !component.gameObject.components.Contains(component)) continue;
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes);
				if (method != null) method.Invoke(component, null);
			}
		}

		// Runs a coroutine to its next yield and sets when it wakes again.
		internal static void Resume (Routine routine) {
			routines.Remove(routine);
			if (!routine.owner.gameObject.live || !routine.steps.MoveNext()) return;
			WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
			routine.wake = Time.time + (wait == null ? 0f : wait.seconds);
			routines.Add(routine);
		}

		internal static void Remove (Object obj) {
			Component component = obj as Component;
			if (component != null) component.gameObject.components.Remove(component);
			else objects.Remove((GameObject)obj);
		}
	}
}

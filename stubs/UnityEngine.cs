// Stand-in for the UnityEngine members that src/ calls: Unity is not on this machine. PlayerLoop at
// the end is this stand-in's own, doing the Unity player's part: scenes, Awake, Start, Update, Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// The copy keeps the original's name, whereas Unity adds "(Clone)", and the rotation
		/// argument is ignored.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Copy ((GameObject)original);
			copy.transform.position = position;
			return copy;
		}

		static GameObject Copy (GameObject original)
		{
			GameObject copy = new GameObject (original.name) { tag = original.tag };
			copy.SetActive (original.activeSelf);
			foreach (Component c in original.components.Skip (1)) {
				Component k = (Component)c.MemberwiseClone ();
				k.gameObject = copy;
				copy.components.Add (k);
			}
			foreach (Transform child in original.transform) {
				Transform t = Copy (child.gameObject).transform;
				t.parent = copy.transform;
				t.localPosition = child.localPosition;
			}
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		bool active = true;
		public string tag = "Untagged";

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			PlayerLoop.Objects.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only sets the flag. Unlike Unity, no OnEnable or OnDisable is sent, and an object first
		/// activated after the scene loads never gets Awake or Start.
		/// </summary>
		public void SetActive (bool value)
		{
			active = value;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () where T : Component
		{
			return components.OfType<T> ().ToArray ();
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public static GameObject Find (string name)
		{
			return PlayerLoop.Objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>
		/// Calls the method of that name, private ones too, on each component that has it.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			// A method name that no component has is silently ignored here, whereas Unity by
			// default logs an error.
			foreach (Component c in GetComponents<Component> ())
				PlayerLoop.Call (c, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke (string methodName, float time)
		{
			PlayerLoop.Invokes.Add (Tuple.Create (PlayerLoop.time + time, this, methodName));
		}

		public void CancelInvoke (string methodName)
		{
			PlayerLoop.Invokes.RemoveAll (i => i.Item2 == this && i.Item3 == methodName);
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;

		/// <summary>
		/// Keeps the world position.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				position = p;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform FindChild (string name)
		{
			return children.FirstOrDefault (c => c.name == name);
		}

		public IEnumerator GetEnumerator ()
		{
			return children.ToArray ().GetEnumerator ();
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion (); } }
	}

	public class Material : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }
	public class Collider : Component { }

	public class Renderer : Component
	{
		/// <summary>
		/// A plain field, unlike Unity, whose material property gives each renderer its own copy of
		/// the material.
		/// </summary>
		public Material material;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class Collision
	{
		public GameObject gameObject;

		public Collision (GameObject gameObject)
		{
			this.gameObject = gameObject;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main {
			get { return PlayerLoop.Objects.Where (o => o.tag == "MainCamera" && o.activeInHierarchy).Select (o => o.GetComponent<Camera> ()).FirstOrDefault (); }
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}

		/// <summary>
		/// Plays the clip on a new object named "One shot audio" at that position.
		/// </summary>
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position)
		{
			// The object stays after playing, unlike Unity, which destroys it when the clip ends;
			// the tests count these objects.
			GameObject shot = new GameObject ("One shot audio");
			shot.transform.position = position;
			AudioSource source = shot.AddComponent<AudioSource> ();
			source.clip = clip;
			source.Play ();
		}
	}

	/// <summary>
	/// Kept in memory only.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object> ();

		static T Get<T> (string key, T defaultValue)
		{
			object value;
			return prefs.TryGetValue (key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt (string key, int defaultValue = 0) { return Get (key, defaultValue); }
		public static float GetFloat (string key, float defaultValue = 0f) { return Get (key, defaultValue); }
		public static string GetString (string key, string defaultValue = "") { return Get (key, defaultValue); }
		public static void SetInt (string key, int value) { prefs [key] = value; }
		public static void SetFloat (string key, float value) { prefs [key] = value; }
		public static void SetString (string key, string value) { prefs [key] = value; }
		public static void DeleteAll () { prefs.Clear (); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// The level loads at the end of the frame, as in the Unity player.
		/// </summary>
		public static void LoadLevel (string name)
		{
			PlayerLoop.levelToLoad = name;
		}

		/// <summary>
		/// No browser here: prints the address.
		/// </summary>
		public static void OpenURL (string url)
		{
			Console.WriteLine ("OpenURL " + url);
		}
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen { get; private set; }

		public static void SetResolution (int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		/// <summary>
		/// max is excluded.
		/// </summary>
		public static int Range (int min, int max)
		{
			return generator.Next (min, max);
		}
	}

	/// <summary>
	/// This stand-in's own, not Unity's: the scenes registered by name with the code that builds them,
	/// the loaded scene's objects, and the frames.
	/// </summary>
	public static class PlayerLoop
	{
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action> ();
		public static readonly List<GameObject> Objects = new List<GameObject> ();
		internal static readonly List<Tuple<float, MonoBehaviour, string>> Invokes = new List<Tuple<float, MonoBehaviour, string>> ();
		internal static float time;
		internal static string levelToLoad;

		/// <summary>
		/// Lets the seconds pass, runs Update on the active objects, then the Invokes now due, then
		/// the level that LoadLevel asked for.
		/// </summary>
		public static void Frame (float seconds = 0f)
		{
			time += seconds;
			// Update goes to every component that has it, even one whose enabled is false, which
			// Unity would skip.
			foreach (GameObject o in Objects.ToArray ())
				if (o.activeInHierarchy)
					o.SendMessage ("Update");
			foreach (Tuple<float, MonoBehaviour, string> due in Invokes.Where (i => i.Item1 <= time).OrderBy (i => i.Item1).ToArray ()) {
				Invokes.Remove (due);
				Call (due.Item2, due.Item3, null);
			}
			if (levelToLoad != null)
				Load ();
		}

		static void Load ()
		{
			Objects.Clear ();
			Invokes.Clear ();
			Application.loadedLevelName = levelToLoad;
			levelToLoad = null;
			Scenes [Application.loadedLevelName] ();
			foreach (string message in new[] { "Awake", "Start" })
				foreach (GameObject o in Objects.ToArray ())
					if (o.activeInHierarchy)
						o.SendMessage (message);
		}

		internal static void Call (Component c, string methodName, object value)
		{
			MethodInfo m = c.GetType ().GetMethod (methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m == null)
				return;
			ParameterInfo[] p = m.GetParameters ();
			m.Invoke (c, p.Length == 0 ? null : new[] { value ?? p [0].DefaultValue });
		}
	}
}

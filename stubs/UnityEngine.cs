// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): not the engine, only the members that the
// game's scripts, FlickManager and the start call. No renderer, physics, audio or input device: objects hold
// their components and flags, messages are called by name, sounds and web pages are printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public static void print (object message) { Console.WriteLine (message); }

		// Runs the routine through to its end: a WaitForSeconds does not hold it, a WWW has already finished.
		public void StartCoroutine (IEnumerator routine) {
			while (routine.MoveNext ()) { }
		}
	}

	public class GameObject : Object {
		readonly List<Component> components = new List<Component> ();
		public bool active = true;
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = (Transform) AddComponent (typeof (Transform));
		}

		public void SetActive (bool value) { active = value; }

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public Component AddComponent (Type type) {
			Component component = (Component) Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		// Calls the method of that name, public or not, on each component; one that returns IEnumerator runs
		// as a coroutine. The value is handed on as the method's parameter type.
		public void SendMessage (string methodName, object value = null) {
			foreach (Component component in components.ToArray ()) {
				MethodInfo method = component.GetType ().GetMethod (methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				// A component without the method is skipped, and a message that no component takes
				// passes silently here, where Unity by default logs an error.
				if (method == null)
					continue;
				ParameterInfo[] parameters = method.GetParameters ();
				object[] args = parameters.Length == 0 ? null : new[] { value == null || parameters[0].ParameterType.IsInstanceOfType (value) ? value : Convert.ChangeType (value, parameters[0].ParameterType) };
				if (method.Invoke (component, args) is IEnumerator routine)
					((MonoBehaviour) component).StartCoroutine (routine);
			}
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 eulerAngles;
		public Quaternion rotation;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return parentTransform; }
			set { parentTransform?.children.Remove (this); parentTransform = value; value?.children.Add (this); }
		}

		public void Rotate (Vector3 eulers) { eulerAngles += eulers; }
		public void Rotate (float x, float y, float z) { Rotate (new Vector3 (x, y, z)); }
		public Transform FindChild (string name) { return children.FirstOrDefault (child => child.gameObject.name == name); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion {
		public float x, y, z, w;
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color black { get { return new Color (0, 0, 0, 1); } }
	}

	public static class Mathf {
		public static int RoundToInt (float f) { return (int) Math.Round (f); }
		public static int Abs (int value) { return Math.Abs (value); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();
		/// <summary>
		/// Never returns max here, unlike Unity's float Range, which includes both ends.
		/// </summary>
		public static float Range (float min, float max) { return min + (float) random.NextDouble () * (max - min); }
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// A fixed sixtieth of a second, scaled by timeScale, on every frame, where Unity measures
		/// the time the last frame took.
		/// </summary>
		public static float deltaTime { get { return timeScale / 60; } }
	}

	// The mouse as the start hands it on: the press and the release each last one frame.
	public static class Input {
		public static Vector3 mousePosition;
		internal static bool pressed, released;
		public static bool GetMouseButtonDown (int button) { return button == 0 && pressed; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && released; }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object> ();
		public static int GetInt (string key) { return prefs.TryGetValue (key, out object value) ? (int) value : 0; }
		public static string GetString (string key) { return prefs.TryGetValue (key, out object value) ? (string) value : ""; }
		public static void SetInt (string key, int value) { prefs[key] = value; }
		public static void SetString (string key, string value) { prefs[key] = value; }
		public static void DeleteAll () { prefs.Clear (); }
	}

	public static class Application {
		public static string loadedLevelName = "Main";
		public static void OpenURL (string url) { MonoBehaviour.print ("open " + url); }
		/// <summary>
		/// Ignores the name, which Unity uses to pick the level, and rebuilds the one scene at
		/// once, inside the running call.
		/// </summary>
		public static void LoadLevel (string name) { Host.Load (); }
	}

	// A real HTTP GET, finished when the constructor returns; http_proxy points it at this machine.
	public class WWW {
		static readonly HttpClient client = new HttpClient ();
		public string data = "";
		public string error;

		public WWW (string url) {
			try {
				data = client.GetStringAsync (url).Result;
			} catch (AggregateException e) {
				error = e.InnerException.Message;
			}
		}

		public static string EscapeURL (string s) { return WebUtility.UrlEncode (s); }
	}

	public class WaitForSeconds {
		public WaitForSeconds (float seconds) { }
	}

	public class Rigidbody : Component {
		public bool useGravity = true;
		public Vector3 velocity;
	}

	public class Renderer : Component {
		public Material material = new Material ();
	}

	public class Material {
		public Shader shader;
	}

	public class Shader : Object {
		public static Shader Find (string name) { return new Shader { name = name }; }
	}

	public class AudioSource : Behaviour {
		public void Play () { MonoBehaviour.print ("play " + gameObject.name); }
		public void PlayOneShot (AudioClip clip) { MonoBehaviour.print ("play " + clip.name); }
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class Collider : Component { }
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
		public Color color = Color.black;
	}

	public class Image : Behaviour {
		public Color color = Color.white;
		public Sprite overrideSprite;
	}

	public class InputField : Behaviour {
		public string text = "";
	}
}

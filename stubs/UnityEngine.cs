// Stand-in for the Unity engine (UnityEngine): only the members that src/ and example/ call.
// The host (example/) builds the scene, sends the messages, sets Input and Time each frame and
// resumes the coroutines that are due.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		bool destroyed;

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var clone = Clone ((GameObject) original, null);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			return clone;
		}

		static GameObject Clone (GameObject original, Transform parent)
		{
			var clone = new GameObject (original.name) { tag = original.tag };
			clone.SetActive (original.activeSelf);
			// Component fields are copied shallowly, so a list or other reference field is shared
			// with the original, whereas Unity copies serialized values and remaps references
			// inside the cloned hierarchy.
			foreach (var component in original.components.Skip (1)) {
				var copy = (Component) component.MemberwiseClone ();
				copy.gameObject = clone;
				clone.components.Add (copy);
			}
			clone.transform.parent = parent;
			clone.transform.localPosition = original.transform.localPosition;
			foreach (var child in original.transform.children)
				Clone (child.gameObject, clone.transform);
			return clone;
		}

		/// <summary>
		/// Takes effect at once here, whereas Unity destroys at the end of the frame; a
		/// GameObject's children are also not destroyed with it, unlike in Unity.
		/// </summary>
		public static void Destroy (Object obj)
		{
			obj.destroyed = true;
			if (obj is Component component)
				component.gameObject.components.Remove (component);
			if (obj is GameObject gameObject)
				foreach (var c in gameObject.components)
					c.destroyed = true;
		}

		// A destroyed object equals null, as in Unity.
		public static bool operator == (Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static implicit operator bool (Object obj) { return obj != null; }

		public override bool Equals (object obj) { return obj is Object other && this == other; }

		public override int GetHashCode () { return base.GetHashCode (); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
		}

		public Transform transform { get { return (Transform) components [0]; } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }

		/// <summary>
		/// Only sets the flag: no OnEnable or OnDisable is called, unlike in Unity.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public T AddComponent<T> () where T : Component, new ()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		// The host's way in: calls the method of that name, private ones included, on each component.
		public void SendMessage (string methodName, object value = null)
		{
			foreach (var component in components.ToArray ()) {
				var method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				// A component without the method is skipped silently, while Unity's default logs
				// an error when no component receives the message.
				if (method != null)
					method.Invoke (component, method.GetParameters ().Length == 0 ? null : new [] { value });
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }
		public Camera camera { get { return GetComponent<Camera> (); } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		static List<(MonoBehaviour owner, IEnumerator routine, float wait)> waiting = new List<(MonoBehaviour, IEnumerator, float)> ();

		public void StartCoroutine (IEnumerator routine) { Step (this, routine); }

		// Runs to the next yield; a destroyed owner's coroutine stops.
		static void Step (MonoBehaviour owner, IEnumerator routine)
		{
			// Any yield other than WaitForSeconds, null included, waits 0 and resumes at the next
			// ResumeCoroutines call, even within the same frame; Unity resumes a null yield on the
			// next frame.
			if (owner != null && routine.MoveNext ())
				waiting.Add ((owner, routine, (routine.Current as WaitForSeconds)?.seconds ?? 0));
		}

		// The host's frame: resumes each coroutine whose wait has run out.
		public static void ResumeCoroutines (float deltaTime)
		{
			for (int i = 0; i < waiting.Count; i++)
				waiting [i] = (waiting [i].owner, waiting [i].routine, waiting [i].wait - deltaTime);
			var due = waiting.Where (w => w.wait < 0.0001f).ToList ();
			waiting.RemoveAll (w => w.wait < 0.0001f);
			foreach (var w in due)
				Step (w.owner, w.routine);
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	// World position is the parent's plus localPosition; there is no rotation or scale.
	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				var world = position;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = world;
			}
		}

		public void Translate (Vector3 translation) { position = position + translation; }

		public Transform FindChild (string name) { return children.Find (c => c.gameObject.name == name); }
	}

	public struct Vector2
	{
		public float x, y;
		public static readonly Vector2 zero = new Vector2 (0, 0);

		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3 (0, 0, 0);

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		// A critically damped spring toward target that settles in about smoothTime.
		public static Vector3 SmoothDamp (Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
		{
			// Has no maximum speed or overshoot check, both of which Unity's SmoothDamp has.
			float omega = 2f / smoothTime, x = omega * Time.deltaTime;
			float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			var change = current - target;
			var temp = (currentVelocity + change * omega) * Time.deltaTime;
			currentVelocity = (currentVelocity - temp * omega) * decay;
			return target + (change + temp) * decay;
		}
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity = new Quaternion ();
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	public class Renderer : Component
	{
		public Bounds bounds;
	}

	// An orthographic camera looking along z.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float aspect = 16f / 9f;

		public Vector3 WorldToViewportPoint (Vector3 p)
		{
			var c = transform.position;
			return new Vector3 ((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
		}

		public Vector3 ViewportToWorldPoint (Vector3 v)
		{
			var c = transform.position;
			return new Vector3 (c.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
		}
	}

	public enum ForceMode2D { Force, Impulse }

	/// <summary>
	/// Nothing here applies gravity or drag or moves the body by its velocity, as Unity's physics
	/// would.
	/// </summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float drag;
		public float mass = 1f;

		// An impulse changes velocity by force over mass at once; a force does so over this frame.
		public void AddForce (Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			float k = (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime) / mass;
			velocity = new Vector2 (velocity.x + force.x * k, velocity.y + force.y * k);
		}
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D { }

	public class PolygonCollider2D : Collider2D { }

	public class Collision2D
	{
		public GameObject gameObject;
	}

	// Mouse button 0 for the current frame, set by the host.
	public static class Input
	{
		public static bool mouseDown, mouseHeld, mouseUp;

		public static bool GetMouseButtonDown (int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButton (int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && mouseUp; }
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) { return ints.TryGetValue (key, out var value) ? value : 0; }
		public static void SetInt (string key, int value) { ints [key] = value; }
		public static bool HasKey (string key) { return ints.ContainsKey (key); }
		public static void DeleteAll () { ints.Clear (); }

		// The host's file: one key=value a line.
		public static void Save (string file) { File.WriteAllLines (file, ints.Select (p => p.Key + "=" + p.Value)); }

		public static void Load (string file)
		{
			foreach (var line in File.ReadAllLines (file)) {
				var pair = line.Split ('=');
				ints [pair [0]] = int.Parse (pair [1]);
			}
		}
	}

	public class AudioClip : Object { }

	public class Sprite : Object { }

	// Plays nothing aloud: it keeps the clip last played.
	public class AudioSource : Behaviour
	{
		public AudioClip lastPlayed;

		public void Stop () { }

		public void PlayOneShot (AudioClip clip) { lastPlayed = clip; }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) { bools [name] = value; }
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		/// <summary>
		/// Never returns max, whereas Unity's float Range can.
		/// </summary>
		public static float Range (float min, float max) { return min + (float) random.NextDouble () * (max - min); }
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Text : Behaviour
	{
		public string text;
	}
}

// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.Events,
// UnityEngine.SceneManagement): not Unity, only the members that the game's scripts, the host and
// the tests call. Engine is its own driver for the host: the scenes by build index, the live objects
// and one frame of the player loop. Positions are world positions and only the forward direction of
// a rotation is kept.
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
		internal bool destroyed;

		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }

		/// <summary>
		/// Copies a GameObject with its children and components; references into the copied tree,
		/// also inside arrays, lists and serializable classes, point into the copy.
		/// </summary>
		public static Object Instantiate (Object original)
		{
			var map = new Dictionary<object, object> ();
			foreach (GameObject g in ((GameObject)original).Tree ()) {
				map [g] = Engine.Copy (g);
				foreach (Component c in g.components)
					map [c] = Engine.Copy (c);
			}
			foreach (object copy in map.Values) {
				Engine.Fix (copy, map);
				if (copy is GameObject g)
					Engine.objects.Add (g);
				if (copy is MonoBehaviour b)
					b.awoken = b.started = b.live = false;
			}
			GameObject root = (GameObject)map [original];
			root.transform.parent = null;
			root.name += "(Clone)";
			Engine.Activate (root);
			return root;
		}

		/// <summary>
		/// The rotation is ignored and only the position is set, unlike Unity, which applies both.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = (GameObject)Instantiate (original);
			copy.transform.position = position;
			return copy;
		}

		public static void Destroy (Object obj)
		{
			// Only a GameObject can be destroyed here, and a Component fails the cast, unlike
			// Unity, which removes the component. Destruction also takes effect at once, not at
			// the end of the frame as in Unity.
			GameObject g = (GameObject)obj;
			if (g.transform.parent)
				g.transform.parent.children.Remove (g.transform);
			foreach (GameObject d in g.Tree ().ToList ()) {
				d.destroyed = true;
				d.components.ForEach (c => c.destroyed = true);
				Engine.objects.Remove (d);
			}
		}

		public static void DontDestroyOnLoad (Object target) { ((GameObject)target).keep = true; }

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return Engine.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().ToArray ();
		}

		public static Object FindObjectOfType (Type type)
		{
			return FindObjectsOfType<Component> ().FirstOrDefault (type.IsInstanceOfType);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool active = true, keep;
		public Transform transform;

		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			Engine.objects.Add (this);
			AddComponent (typeof(Transform));
			foreach (Type type in components)
				AddComponent (type);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			// Deactivating sends no OnDisable, unlike Unity. It only marks the behaviours so that
			// the next activation sends OnEnable again.
			active = value;
			if (value)
				Engine.Activate (this);
			else
				foreach (MonoBehaviour b in Tree ().SelectMany (g => g.components).OfType<MonoBehaviour> ())
					b.live = false;
		}

		/// <summary>A Transform type replaces the object's transform (a RectTransform for UI).</summary>
		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			if (c is Transform t) {
				components.Remove (transform);
				transform = t;
			}
			components.Add (c);
			return c;
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }
		public T GetComponentInChildren<T> () { return Tree ().Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().FirstOrDefault (); }
		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy); }

		internal IEnumerable<GameObject> Tree ()
		{
			yield return this;
			foreach (Transform child in transform)
				foreach (GameObject g in child.gameObject.Tree ())
					yield return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () { return gameObject.GetComponentInChildren<T> (); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		public void Invoke (string methodName, float time) { Engine.invokes.Add ((this, methodName, Time.time + time)); }

		public void StartCoroutine (IEnumerator routine) { Engine.Resume (new Engine.Routine { owner = this, body = routine }); }

		public void StopAllCoroutines () { Engine.routines.RemoveAll (r => r.owner == this); }
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 position;
		public Vector3 forward = new Vector3 (0, 0, 1);
		public Transform parent { get; internal set; }
		internal List<Transform> children = new List<Transform> ();

		/// <summary>
		/// worldPositionStays is ignored and positions stay world positions, unlike Unity, where
		/// false keeps the local position. A null parent also throws here, while Unity makes the
		/// object a root.
		/// </summary>
		public void SetParent (Transform parent, bool worldPositionStays)
		{
			if (this.parent)
				this.parent.children.Remove (this);
			this.parent = parent;
			parent.children.Add (this);
		}

		public void LookAt (Transform target) { forward = (target.position - position).normalized; }

		/// <summary>Turns the forward direction by angle degrees around axis, clockwise seen from its tip.</summary>
		public void Rotate (Vector3 axis, float angle)
		{
			double a = angle * Math.PI / 180;
			forward = forward * (float)Math.Cos (a) + Vector3.Cross (axis, forward) * (float)Math.Sin (a) + axis * (Vector3.Dot (axis, forward) * (float)(1 - Math.Cos (a)));
		}

		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }
	}

	public class RectTransform : Transform { }

	public class Sprite : Object { }
	public class Texture2D : Object { }
	public class GUISkin : Object { }

	public class Animator : Behaviour
	{
		/// <summary>
		/// Does nothing, unlike Unity's Animator, which sets the trigger.
		/// </summary>
		public void SetTrigger (string name) { }
	}

	public struct Quaternion { }

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt (Dot (this, this)); } }
		/// <summary>
		/// A zero vector gives NaN components here, while Unity's normalized returns the zero
		/// vector.
		/// </summary>
		public Vector3 normalized { get { return this * (1 / magnitude); } }

		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return a + b * -1; }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
	}

	public static class Mathf
	{
		public static int Max (int a, int b) { return Math.Max (a, b); }
		public static float Clamp (float value, float min, float max) { return Math.Min (Math.Max (value, min), max); }
	}

	public static class Random
	{
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
		internal static float unscaledTime;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		/// <summary>Set by the host: the key pressed or released in this frame, and the device tilt.</summary>
		public static KeyCode? down, up;
		public static Vector3 acceleration;

		public static bool GetKeyDown (KeyCode key) { return down == key; }
		public static bool GetKeyUp (KeyCode key) { return up == key; }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WaitForSecondsRealtime
	{
		internal float seconds;
		public WaitForSecondsRealtime (float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header) { }
	}

	public class HideInInspector : Attribute { }

	public static class Application
	{
		public static bool isPlaying = true;

		public static void OpenURL (string url) { Console.WriteLine ("OpenURL " + url); }

		public static void Quit ()
		{
			Console.WriteLine ("Application.Quit");
			isPlaying = false;
		}
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	/// <summary>Kept in PlayerPrefs.txt in the working directory, a "key TAB value" line each, read and written on every call.</summary>
	public static class PlayerPrefs
	{
		const string path = "PlayerPrefs.txt";

		static Dictionary<string, string> Load ()
		{
			return File.Exists (path) ? File.ReadAllLines (path).Select (l => l.Split ('\t')).ToDictionary (p => p [0], p => p [1]) : new Dictionary<string, string> ();
		}

		static string Get (string key) { return Load ().GetValueOrDefault (key); }

		static void Set (string key, IConvertible value)
		{
			var prefs = Load ();
			prefs [key] = value.ToString (CultureInfo.InvariantCulture);
			File.WriteAllLines (path, prefs.Select (p => p.Key + "\t" + p.Value));
		}

		public static bool HasKey (string key) { return Get (key) != null; }
		public static int GetInt (string key, int defaultValue = 0) { return HasKey (key) ? int.Parse (Get (key)) : defaultValue; }
		public static float GetFloat (string key, float defaultValue = 0) { return HasKey (key) ? float.Parse (Get (key), CultureInfo.InvariantCulture) : defaultValue; }
		public static string GetString (string key, string defaultValue = "") { return Get (key) ?? defaultValue; }
		public static void SetInt (string key, int value) { Set (key, value); }
		public static void SetFloat (string key, float value) { Set (key, value); }
		public static void SetString (string key, string value) { Set (key, value); }
	}

	public static class Engine
	{
		public static float FrameTime = 0.02f;
		public static List<(string name, Action build)> scenes = new List<(string, Action)> ();
		public static List<GameObject> objects = new List<GameObject> ();
		internal static int activeScene, frame;
		internal static int? pending;
		internal static bool loading;
		internal static List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)> ();
		internal static List<Routine> routines = new List<Routine> ();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wake;
			public bool realtime;
			public int frame;
		}

		/// <summary>Destroys every object and forgets the scenes: the state of a new start.</summary>
		public static void Reset ()
		{
			objects.ForEach (g => g.keep = false);
			Load (null);
			objects.Clear ();
			scenes.Clear ();
			invokes.Clear ();
			routines.Clear ();
			Time.time = Time.unscaledTime = 0;
			Time.timeScale = 1;
			Input.acceleration = default;
			Application.isPlaying = true;
		}

		/// <summary>One frame: Start, Update, due Invokes and coroutines, then a pending scene load.</summary>
		public static void Frame ()
		{
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += FrameTime;
			foreach (MonoBehaviour b in Running ())
				if (!b.started && Runs (b)) {
					b.started = true;
					Send (b, "Start");
				}
			foreach (MonoBehaviour b in Running ())
				if (b.started && Runs (b))
					Send (b, "Update");
			foreach (var call in invokes.ToList ())
				if (call.time <= Time.time) {
					invokes.Remove (call);
					if (call.owner)
						Send (call.owner, call.method);
				}
			foreach (Routine r in routines.ToList ())
				if (routines.Contains (r) && r.frame < frame && r.wake <= (r.realtime ? Time.unscaledTime : Time.time)) {
					if (r.owner && r.owner.gameObject.activeInHierarchy)
						Resume (r);
					else
						routines.Remove (r);
				}
			if (pending != null)
				Load (pending);
		}

		static List<MonoBehaviour> Running () { return objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<MonoBehaviour> ().ToList (); }
		static bool Runs (MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		static void Load (int? index)
		{
			pending = null;
			foreach (GameObject g in objects.Where (g => !g.transform.parent && !g.keep).ToList ())
				Object.Destroy (g);
			if (index == null)
				return;
			activeScene = index.Value;
			var before = objects.ToList ();
			loading = true;
			scenes [activeScene].build ();
			loading = false;
			foreach (GameObject g in objects.Except (before).Where (g => !g.transform.parent).ToList ())
				Activate (g);
		}

		/// <summary>Awake once, then OnEnable, for each behaviour of an object that has become active.</summary>
		internal static void Activate (GameObject g)
		{
			if (loading || !g.activeInHierarchy)
				return;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour> ().ToList ())
				if (!b.live) {
					b.live = true;
					if (!b.awoken) {
						b.awoken = true;
						Send (b, "Awake");
					}
					if (b.enabled)
						Send (b, "OnEnable");
				}
			foreach (Transform child in g.transform)
				Activate (child.gameObject);
		}

		internal static void Send (MonoBehaviour b, string message)
		{
			b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke (b, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		/// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds scaled time, WaitForSecondsRealtime real time.</summary>
		internal static void Resume (Routine r)
		{
			if (!routines.Contains (r))
				routines.Add (r);
			if (!r.body.MoveNext ()) {
				routines.Remove (r);
				return;
			}
			r.frame = frame;
			WaitForSecondsRealtime real = r.body.Current as WaitForSecondsRealtime;
			r.realtime = real != null;
			// Any other yielded value, such as a nested IEnumerator, waits just one frame here,
			// whereas Unity waits for it to finish.
			r.wake = r.realtime ? Time.unscaledTime + real.seconds : Time.time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
		}

		static MethodInfo memberwiseClone = typeof(object).GetMethod ("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static object Copy (object o) { return memberwiseClone.Invoke (o, null); }

		internal static void Fix (object copy, Dictionary<object, object> map)
		{
			for (Type t = copy.GetType (); t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue (copy, Remap (f.GetValue (copy), map));
		}

		static object Remap (object value, Dictionary<object, object> map)
		{
			if (value is Object)
				return map.GetValueOrDefault (value, value);
			if (value is Array array) {
				array = (Array)array.Clone ();
				for (int i = 0; i < array.Length; i++)
					array.SetValue (Remap (array.GetValue (i), map), i);
				return array;
			}
			if (value is IList list) {
				IList copy = (IList)Activator.CreateInstance (list.GetType ());
				foreach (object item in list)
					copy.Add (Remap (item, map));
				return copy;
			}
			if (value == null || value.GetType ().Assembly == typeof(object).Assembly || !value.GetType ().IsDefined (typeof(SerializableAttribute), false))
				return value;
			object clone = Copy (value);
			Fix (clone, map);
			return clone;
		}
	}
}

namespace UnityEngine.Events
{
	/// <summary>Persistent calls as the inspector makes them: a target, a method name and an optional argument.</summary>
	[Serializable]
	public class UnityEvent
	{
		[Serializable]
		class Call
		{
			public Object target;
			public string method;
			public object argument;
		}

		List<Call> calls = new List<Call> ();

		public void AddPersistentListener (Object target, string method, object argument = null)
		{
			calls.Add (new Call { target = target, method = method, argument = argument });
		}

		public void Invoke ()
		{
			foreach (Call c in calls.ToList ())
				c.target.GetType ().GetMethod (c.method).Invoke (c.target, BindingFlags.DoNotWrapExceptions, null, c.argument == null ? null : new [] { c.argument }, null);
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent ();
	}

	public class Slider : Selectable
	{
		public float minValue, maxValue = 1;
		public UnityEvent onValueChanged = new UnityEvent ();
		float current;

		public float value {
			get { return current; }
			set {
				// The event fires even when the clamped value is unchanged, unlike Unity's Slider,
				// which skips the callback in that case.
				current = Mathf.Clamp (value, minValue, maxValue);
				onValueChanged.Invoke ();
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		/// <summary>Takes effect at the end of the frame; objects kept by DontDestroyOnLoad stay.</summary>
		public static void LoadScene (int sceneBuildIndex) { Engine.pending = sceneBuildIndex; }
		public static void LoadScene (string sceneName) { LoadScene (Engine.scenes.FindIndex (s => s.name == sceneName)); }
		public static Scene GetActiveScene () { return new Scene { name = Engine.scenes [Engine.activeScene].name }; }
	}
}

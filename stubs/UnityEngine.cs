// Stand-in for the Unity engine, the host of the game's scripts, which is not rebuilt here: only the members
// the scripts call, and Engine, a small frame loop that the example and the tests drive in Unity's place.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		/// <summary>
		/// Gives the name alone, whereas Unity's ToString adds the type in brackets after it.
		/// </summary>
		public override string ToString () { return name; }

		static bool Gone (Object o) { return ReferenceEquals (o, null) || o.destroyed; }
		// As in Unity, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b) { return ReferenceEquals (a, b) || (Gone (a) && Gone (b)); }
		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static T Instantiate<T> (T original) where T : Object { return (T)Instantiate ((Object)original); }

		// Copies the object with its children and components; references inside the copy point into the copy.
		public static Object Instantiate (Object original)
		{
			// The copy keeps the original's name, whereas Unity adds "(Clone)" to it.
			Dictionary<Object, Object> copies = new Dictionary<Object, Object> ();
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			source.Copy (null, copies);
			foreach (Component copy in copies.Values.OfType<Component> ())
				for (Type type = copy.GetType (); type != typeof(Object); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object value = field.GetValue (copy) as Object;
						if (!ReferenceEquals (value, null) && copies.ContainsKey (value))
							field.SetValue (copy, copies [value]);
					}
			return copies [original];
		}

		/// <summary>
		/// Removes the object at once, whereas Unity destroys it only after the current Update
		/// loop.
		/// </summary>
		public static void Destroy (Object o)
		{
			GameObject go = o as GameObject;
			if (go != null)
				go.Remove ();
			else {
				((Component)o).gameObject.components.Remove ((Component)o);
				o.destroyed = true;
			}
		}

		public static void DontDestroyOnLoad (Object o) { (o as GameObject ?? ((Component)o).gameObject).transform.root.gameObject.kept = true; }

		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType (typeof(T)); }
		public static Object FindObjectOfType (Type type) { return FindObjectsOfType (type).FirstOrDefault (); }
		public static T[] FindObjectsOfType<T> () where T : Object { return FindObjectsOfType (typeof(T)).Cast<T> ().ToArray (); }

		static IEnumerable<Object> FindObjectsOfType (Type type)
		{
			return Engine.scene.Where (g => g.activeInHierarchy).SelectMany (g => g.components).Where (type.IsInstanceOfType);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.scene.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) { active = value; }

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		/// <summary>
		/// Awake waits for the next Engine.Step, whereas Unity calls Awake on an active object
		/// inside AddComponent.
		/// </summary>
		public T AddComponent<T> () where T : Component
		{
			T component = Activator.CreateInstance<T> ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		/// <summary>
		/// Matches the name only, whereas Unity's Find also accepts a path with slashes.
		/// </summary>
		public static GameObject Find (string name) { return Engine.scene.FirstOrDefault (g => g.activeInHierarchy && g.name == name); }
		public static GameObject FindGameObjectWithTag (string tag) { return Engine.scene.FirstOrDefault (g => g.activeInHierarchy && g.tag == tag); }

		internal GameObject Copy (Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject (name) { tag = tag, active = active };
			copies [this] = copy;
			copies [transform] = copy.transform;
			copy.transform.SetParent (parent, false);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			copy.transform.localScale = transform.localScale;
			foreach (Component component in components.Where (c => c != transform)) {
				Component clone = component.Clone ();
				clone.gameObject = copy;
				copy.components.Add (clone);
				copies [component] = clone;
			}
			foreach (Transform child in transform.children.ToList ())
				child.gameObject.Copy (copy.transform, copies);
			return copy;
		}

		internal void Remove (bool destroy = true)
		{
			foreach (Transform child in transform.children.ToList ())
				child.gameObject.Remove (destroy);
			if (destroy) {
				destroyed = true;
				components.ForEach (c => c.destroyed = true);
			}
			Engine.scene.Remove (this);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

		// Calls the named method, public or private, on every script of the object.
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options are ignored, so a missing receiver passes silently, whereas Unity logs
			// an error for RequireReceiver.
			foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour> ().ToList ())
				Engine.Call (script, methodName, value);
		}

		internal Component Clone ()
		{
			Component clone = (Component)MemberwiseClone ();
			MonoBehaviour script = clone as MonoBehaviour;
			if (script != null)
				script.awoken = script.started = false;
			return clone;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke (string methodName, float time) { Engine.invokes.Add (Tuple.Create (this, methodName, Engine.time + time)); }
		public static void print (object message) { Debug.Log (message); }
	}

	public class Transform : Component
	{
		public Vector3 localPosition, localEulerAngles;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent { get { return parentTransform; } set { SetParent (value, true); } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		/// <summary>
		/// Parent rotation and scale are ignored here, whereas Unity applies both.
		/// </summary>
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public void SetParent (Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parentTransform != null)
				parentTransform.children.Remove (this);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add (this);
			if (worldPositionStays)
				position = world;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static float Distance (Vector3 a, Vector3 b) { Vector3 d = a - b; return (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z); }
		public override string ToString () { return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString () { return string.Format ("RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
	}

	public class Material : Object { }
	public class Light : Behaviour { public Color32 color; }
	public static class RenderSettings { public static Material skybox; }
	public class Collider : Behaviour { }
	public class BoxCollider : Collider { }
	public class MeshRenderer : Behaviour { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class HideInInspector : Attribute { }
	public enum TextAnchor { LowerLeft }

	public static class Time
	{
		public static float timeScale = 1f, deltaTime, realtimeSinceStartup;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for the run, whereas Unity writes them to disk.
		/// </summary>
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0) { int value; return ints.TryGetValue (key, out value) ? value : defaultValue; }
		public static void SetInt (string key, int value) { ints [key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Resources
	{
		/// <summary>
		/// A missing path throws KeyNotFoundException, whereas Unity returns null.
		/// </summary>
		public static Object Load (string path) { return Engine.prefabs [path]; }
	}

	public static class Application
	{
		public static int loadedLevel;
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	// The host's side of the engine: the scene, the frame loop and the prefabs that Resources.Load serves.
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject> ();
		internal static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>> ();
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object> ();
		internal static float time;

		// Takes an object out of the scene, as an asset that Instantiate copies; a path serves it to Resources.Load.
		public static void AddPrefab (GameObject prefab, string path = null)
		{
			prefab.Remove (false);
			if (path != null)
				prefabs [path] = prefab;
		}

		// One frame of the given unscaled length: Awake, then Start, then Update, then the Invokes that are due.
		public static void Step (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.realtimeSinceStartup += seconds;
			time += Time.deltaTime;
			List<MonoBehaviour> scripts = scene.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
			Func<MonoBehaviour, bool> live = s => !s.destroyed && s.gameObject.activeInHierarchy;
			foreach (MonoBehaviour script in scripts.Where (s => !s.awoken))
				if (live (script)) {
					script.awoken = true;
					Call (script, "Awake");
				}
			foreach (MonoBehaviour script in scripts.Where (s => !s.started))
				if (live (script) && script.awoken && script.enabled) {
					script.started = true;
					Call (script, "Start");
				}
			foreach (MonoBehaviour script in scripts)
				if (live (script) && script.started && script.enabled)
					Call (script, "Update");
			foreach (Tuple<MonoBehaviour, string, float> due in invokes.Where (i => i.Item3 <= time).ToList ()) {
				invokes.Remove (due);
				if (!due.Item1.destroyed)
					Call (due.Item1, due.Item2);
			}
		}

		internal static void Call (MonoBehaviour script, string methodName, object value = null)
		{
			MethodInfo method = script.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke (script, method.GetParameters ().Length == 0 ? null : new[] { value });
		}

		internal static void LoadScene (int index)
		{
			foreach (GameObject go in scene.Where (g => !g.kept && g.transform.parent == null).ToList ())
				go.Remove ();
			Application.loadedLevel = index;
		}

		// Clears everything: scene, prefabs, pending Invokes, PlayerPrefs and time.
		public static void Reset ()
		{
			scene.ToList ().ForEach (g => g.Remove ());
			prefabs.Clear ();
			invokes.Clear ();
			PlayerPrefs.DeleteAll ();
			Time.timeScale = 1f;
			Time.deltaTime = Time.realtimeSinceStartup = time = 0f;
			RenderSettings.skybox = null;
			Application.loadedLevel = 0;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// Removes objects at once and loads nothing, whereas Unity finishes loading in the next
		/// frame and brings in the new scene's objects.
		/// </summary>
		public static void LoadScene (int sceneBuildIndex) { Engine.LoadScene (sceneBuildIndex); }
	}
}

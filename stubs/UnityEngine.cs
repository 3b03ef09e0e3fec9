// Stand-in for the Unity engine (UnityEngine): only the members the game's scripts call. Host plays
// the engine's side here: it builds the levels, runs the frames and coroutines, and fills serialized
// fields. Assets come from the Resources folder beside the program; nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class SerializeField : Attribute {}
	public class HideInInspector : Attribute {}

	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object equals null, as in Unity.
		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Destruction is immediate here, with OnDestroy included. Unity delays the actual
		/// destruction until after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj) { Host.Destroy(obj); }
		/// <summary>
		/// In this stub a Component argument throws an invalid cast, whereas Unity accepts a
		/// component and keeps its GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).keep = true; }

		public static Object FindObjectOfType(Type type)
		{
			return Host.Live().SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			// The clone gets fresh components built from the prefab's type-name list, without the
			// prefab's field values or children, and a GameObject that is not a prefab throws.
			// Unity copies any object with its serialized values and hierarchy.
			GameObject prefab = original as GameObject;
			GameObject clone = new GameObject(prefab.name + "(Clone)");
			foreach (string type in prefab.prefabTypes)
				clone.AddComponent(typeof(Object).Assembly.GetType(type, true));
			return clone as T;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Host.routines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal string[] prefabTypes;
		internal bool keep;
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }
		internal bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name) : this(name, null) { Host.roots.Add(this); }

		// A prefab (prefabTypes set) is no live object: it stays out of the level.
		internal GameObject(string name, string[] prefabTypes)
		{
			this.name = name;
			this.prefabTypes = prefabTypes;
			activeSelf = true;
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			// As Unity's serializer does, a serialized string left null reads "".
			foreach (FieldInfo field in Host.Fields(type))
				if (field.FieldType == typeof(string) && (field.IsPublic || field.IsDefined(typeof(SerializeField))) && field.GetValue(component) == null)
					field.SetValue(component, "");
			// Here Awake runs even when the object is inactive, while Unity holds Awake until the
			// object is first activated.
			Host.Call(component, "Awake");
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return Host.Tree(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public void SetActive(bool value) { activeSelf = value; }

		/// <summary>
		/// In this stub a message that no component defines is silently dropped, whereas Unity by
		/// default logs an error when there is no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in components.ToArray())
				Host.Call(component, methodName, value);
		}

		public static GameObject Find(string name) { return Host.Live().FirstOrDefault(g => g.name == name); }
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localScale = Vector3.one;
		public Vector3 localPosition;

		public void SetParent(Transform p)
		{
			if (parent == null) Host.roots.Remove(gameObject); else parent.children.Remove(this);
			parent = p;
			if (p == null) Host.roots.Add(gameObject); else p.children.Add(this);
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		public string sortingLayerName;
	}

	public class MeshRenderer : Renderer {}
	public class Material : Object {}
	public class Sprite : Object {}
	public class AudioClip : Object {}

	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }

		// Nothing is heard here: a sound that starts is written out.
		public void Play() { isPlaying = true; Debug.Log("play " + name); }
		public void Stop() { isPlaying = false; }
	}

	public class Animation : Behaviour
	{
		int playedFrame = -1;

		// A placeholder clip is empty: it plays during the frame it starts in only.
		public bool isPlaying { get { return playedFrame == Host.frameCount; } }
		public void Play(string animation) { playedFrame = Host.frameCount; }
		public void Stop() { playedFrame = -1; }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public static class Screen
	{
		public static bool fullScreen;
	}

	public static class Application
	{
		public static string loadedLevelName { get; private set; } = "";
		public static string persistentDataPath { get { return AppContext.BaseDirectory; } }

		/// <summary>
		/// In this stub the load finishes inside this call: old objects are destroyed, the builder
		/// runs and OnLevelWasLoaded is sent before it returns. Unity completes a level load in the
		/// next frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			foreach (GameObject g in Host.roots.ToArray())
				if (!g.keep) Host.Destroy(g);
			loadedLevelName = name;
			if (Host.LevelBuilder != null) Host.LevelBuilder(name);
			foreach (Component component in Host.Live().SelectMany(g => g.components).ToArray())
				if (component != null) Host.Call(component, "OnLevelWasLoaded");
		}
	}

	public static class Resources
	{
		// Finds Resources/<path>.<any extension> beside the program.
		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) : null;
			if (file == null) return null;
			if (systemTypeInstance == typeof(TextAsset)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			if (systemTypeInstance == typeof(GameObject)) return new GameObject(Path.GetFileName(path), File.ReadAllLines(file).Where(l => l.Trim() != "").ToArray());
			Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
			asset.name = Path.GetFileName(path);
			return asset;
		}

		public static void UnloadUnusedAssets() {}
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		public static void InitState(int seed) { random = new System.Random(seed); }
	}

	public static class Time
	{
		/// <summary>
		/// This stub fixes the value at 1/60 second, so time-based loops count 60 frames to a
		/// second. Unity reports each frame's real duration.
		/// </summary>
		public static float deltaTime { get { return 1f / 60f; } }
	}

	public enum AndroidActivityIndicatorStyle { Small }

	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) {}
		public static void StartActivityIndicator() {}
	}

	public class WaitForSeconds
	{
		/// <summary>
		/// The seconds are ignored, so a coroutine yielding this resumes on the next frame, whereas
		/// Unity waits the given time.
		/// </summary>
		public WaitForSeconds(float seconds) {}
	}

	// The engine's side, not Unity's API: what the player loop and the scene loader do.
	public static class Host
	{
		public static Action<string> LevelBuilder;
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<KeyValuePair<MonoBehaviour, IEnumerator>> routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		internal static int frameCount;

		// One frame: Start once, then Update, on behaviours active in the hierarchy; then each
		// coroutine started before this frame steps once.
		public static void Frame()
		{
			frameCount++;
			var stepping = routines.ToArray();
			foreach (Component component in Live().SelectMany(g => g.components).ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour == null || !behaviour.enabled || !behaviour.gameObject.activeInHierarchy) continue;
				if (!behaviour.started)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
				if (behaviour != null && behaviour.gameObject.activeInHierarchy) Call(behaviour, "Update");
			}
			foreach (var routine in stepping)
				if (routine.Key == null || !routine.Value.MoveNext()) routines.Remove(routine);
		}

		// Destroys every object, those kept across levels too.
		public static void Reset()
		{
			foreach (GameObject g in roots.ToArray()) Destroy(g);
			routines.Clear();
		}

		// What Unity's serialization does for a [SerializeField] field.
		public static void SetField(object target, string name, object value)
		{
			Fields(target.GetType()).First(f => f.Name == name).SetValue(target, value);
		}

		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (; type != null; type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return field;
		}

		// Calls a message by name, private and inherited methods included; exceptions go through unwrapped.
		internal static void Call(Component target, string method, object value = null)
		{
			for (Type type = target.GetType(); type != null; type = type.BaseType)
				foreach (MethodInfo info in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (info.Name == method)
					{
						info.Invoke(target, BindingFlags.DoNotWrapExceptions, null, info.GetParameters().Length == 0 ? null : new[] { value }, null);
						return;
					}
		}

		internal static void Destroy(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToArray()) Destroy(child.gameObject);
				foreach (Component component in g.components.ToArray()) Destroy(component);
				g.destroyed = true;
				if (g.transform.parent == null) roots.Remove(g); else g.transform.parent.children.Remove(g.transform);
			}
			else
			{
				Call((Component)obj, "OnDestroy");
				obj.destroyed = true;
				((Component)obj).gameObject.components.Remove((Component)obj);
			}
		}

		internal static IEnumerable<GameObject> Tree(GameObject g)
		{
			return new[] { g }.Concat(g.transform.children.ToArray().SelectMany(c => Tree(c.gameObject)));
		}

		internal static IEnumerable<GameObject> Live()
		{
			return roots.ToArray().SelectMany(Tree).Where(g => g.activeInHierarchy);
		}
	}
}

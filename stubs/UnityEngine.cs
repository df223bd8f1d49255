// Stand-in for the Unity engine: only the members the game's scripts call, and Host, the engine's loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public override string ToString() => name;

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		public static Object FindObjectOfType(Type type) => Host.objects.Where(o => o.activeSelf).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);

		public static void Destroy(Object obj)
		{
			// The object is removed at once, while Unity destroys it only after the current
			// frame's updates.
			if (obj is GameObject gameObject) Host.objects.Remove(gameObject);
			else if (obj is Component component) component.gameObject.components.Remove(component);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();

		// What a player would see: a change prints one line, the stand-in's screen.
		protected void Show<T>(ref T field, T value)
		{
			if (!Equals(field, value)) Debug.Log("[" + gameObject.name + "] " + value);
			field = value;
		}
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour { }

	public class GameObject : Object
	{
		public readonly Transform transform = new Transform();
		public bool activeSelf { get; private set; } = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Host.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			// While the scene is being built, Awake waits until Host.Load finishes; Unity calls
			// Awake inside AddComponent.
			if (!Host.loading) Host.Call(component, "Awake");
			return component;
		}

		public void SetActive(bool value)
		{
			if (value != activeSelf) Debug.Log("[" + name + "] " + (value ? "shown" : "hidden"));
			activeSelf = value;
		}

		public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
	}

	public class Transform
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
	}

	public struct Vector2
	{
		public float x, y;

		public static implicit operator Vector2(Vector3 v) => new Vector2 { x = v.x, y = v.y };

		public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
	}

	public struct Color
	{
		public float r, g, b;

		public Color(float r, float g, float b) => (this.r, this.g, this.b) = (r, g, b);

		public static Color Lerp(Color from, Color to, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t);
		}

		public override string ToString() => $"RGB({r:F2}, {g:F2}, {b:F2})";
	}

	public static class Mathf
	{
		public static float Max(float a, float b) => Math.Max(a, b);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static void InitState(int seed) => random = new System.Random(seed);

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public enum SystemLanguage { English, Japanese }

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static int loadedLevel;
		public static readonly string persistentDataPath = Directory.CreateDirectory("save").FullName;

		/// <summary>
		/// This reads the LANG variable, while Unity reads the device's language setting.
		/// </summary>
		public static SystemLanguage systemLanguage => (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English;

		public static void LoadLevel(int level) => Host.Load(Host.builder);

		/// <summary>
		/// This only logs the link, while Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("[browser] " + url);

		// The renderer's part: a blank 1x1 image stands in for the screen.
		public static void CaptureScreenshot(string filename) => File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR42mNgAAAAAgAB5Sfe/AAAAABJRU5ErkJggg=="));
	}

	// Kept in a plain text file, a key and its value a line, so that saves survive a restart.
	public static class PlayerPrefs
	{
		static readonly string path = Path.Combine(Application.persistentDataPath, "prefs.txt");
		static readonly Dictionary<string, string> prefs = File.Exists(path) ? File.ReadLines(path).Select(line => line.Split('\t')).ToDictionary(pair => pair[0], pair => pair[1]) : new Dictionary<string, string>();

		public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;

		public static void SetInt(string key, int value) => SetString(key, value.ToString());

		public static string GetString(string key) => prefs.TryGetValue(key, out string value) ? value : "";

		/// <summary>
		/// Every set rewrites the whole file at once, while Unity writes to disk only on Save or on
		/// quitting.
		/// </summary>
		public static void SetString(string key, string value)
		{
			prefs[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			prefs.Clear();
			Save();
		}

		static void Save() => File.WriteAllLines(path, prefs.Select(pair => pair.Key + "\t" + pair.Value));
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class SpriteRenderer : Component
	{
		Sprite _sprite;
		Color _color;

		public Sprite sprite { get => _sprite; set => Show(ref _sprite, value); }
		public Color color { get => _color; set => Show(ref _color, value); }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		public void Play() => Debug.Log("[" + gameObject.name + "] playing " + clip + (loop ? ", looped" : ""));
	}

	// The engine's host part: it loads the scene, runs frames and passes on the app's pauses.
	public static class Host
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool loading;
		internal static Action builder;
		static readonly HashSet<Component> started = new HashSet<Component>();

		public static void Load(Action build)
		{
			builder = build;
			objects.Clear();
			started.Clear();
			loading = true;
			build();
			loading = false;
			foreach (Component component in Components()) Call(component, "Awake");
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			foreach (Component component in Components()) if (Alive(component) && started.Add(component)) Call(component, "Start");
			foreach (Component component in Components()) if (Alive(component) && started.Contains(component)) Call(component, "Update");
		}

		public static void Pause(bool paused)
		{
			foreach (Component component in Components()) Call(component, "OnApplicationPause", paused);
		}

		// A copy, as a frame may add or destroy objects.
		static List<Component> Components() => objects.SelectMany(o => o.components).ToList();

		static bool Alive(Component component) => component.gameObject.activeSelf && objects.Contains(component.gameObject) && component.gameObject.components.Contains(component);

		internal static void Call(Component component, string method, params object[] args) => component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, args);
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		string _text;

		public string text { get => _text; set => Show(ref _text, value); }
	}
}

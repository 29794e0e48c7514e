// Stand-in for the Unity engine's player loop and device: not Unity. Engine runs the scene's
// scripts frame by frame in Unity's order; Input, Time, Screen, Application, SystemInfo,
// RenderSettings, Debug and PlayerPrefs (kept in a file in the data folder) answer the scripts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The folder the device and the stand-in services keep between starts.</summary>
		public static string DataDir = "data";
		public static bool Online = true;
		public static int FrameCount;
		/// <summary>Every line the stand-ins printed; exceptions the scripts threw.</summary>
		public static readonly List<string> Output = new List<string>();
		public static readonly List<Exception> Exceptions = new List<Exception>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<(int frame, Action action)> timers = new List<(int, Action)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>A tester's DIR/NAME of key=value lines; null when there is none.</summary>
		public static Dictionary<string, string> ReadDataFile(string name)
		{
			string file = Path.Combine(DataDir, name);
			if (!File.Exists(file)) return null;
			return File.ReadAllLines(file).Where(l => l.Contains('='))
				.ToDictionary(l => l.Substring(0, l.IndexOf('=')).Trim(), l => l.Substring(l.IndexOf('=') + 1).Trim());
		}

		public static void Print(string line)
		{
			Output.Add(line);
			Console.WriteLine(line);
		}

		/// <summary>Forgets the scene and every service's state, for a new start in the same process.</summary>
		public static void Reset(string dataDir)
		{
			DataDir = dataDir;
			Directory.CreateDirectory(dataDir);
			Online = true;
			FrameCount = 0;
			Output.Clear();
			Exceptions.Clear();
			objects.Clear();
			destroyQueue.Clear();
			timers.Clear();
			Input.touches = new Touch[0];
			GUI.Reset();
			PlayerPrefs.values = null;
			Random.generator = new System.Random(1);
			ResetHooks?.Invoke();
		}

		/// <summary>Stand-ins of outside services register here to forget their state on Reset.</summary>
		public static event Action ResetHooks;

		/// <summary>A prefab: an object outside the scene, only to be copied.</summary>
		public static GameObject Prefab(string name) => new GameObject(name, false);

		/// <summary>Runs action after the given seconds, at the end of that frame.</summary>
		public static void Later(float seconds, Action action) =>
			timers.Add((FrameCount + Math.Max(0, (int)Math.Round(seconds * 60f)), action));

		/// <summary>Awake of every active object; the scene is loaded.</summary>
		public static void Load()
		{
			foreach (MonoBehaviour b in Behaviours()) Wake(b);
		}

		internal static void WakeTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>()) Wake(b);
			foreach (Transform child in go.transform.children.ToList()) WakeTree(child.gameObject);
		}

		static void Wake(MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			Call(b, "Awake");
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			foreach (AudioSource a in go.components.OfType<AudioSource>())
			{
				if (!active) a.Stop();
				else if (a.playOnAwake) a.Play();
			}
			if (active) WakeTree(go);
			foreach (Transform child in go.transform.children.ToList())
				if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, active);
		}

		static List<MonoBehaviour> Behaviours() =>
			objects.Where(g => !g.destroyed && g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		/// <summary>One frame: Start where due, FixedUpdate, Update, OnGUI, timers, then the frame's Destroys.</summary>
		public static void Frame(Touch[] touches = null, Vector2? click = null)
		{
			Input.touches = touches ?? new Touch[0];
			GUI.BeginFrame(click);
			List<MonoBehaviour> list = Behaviours();
			foreach (MonoBehaviour b in list) Wake(b);
			foreach (MonoBehaviour b in list)
			{
				if (b.started || !b.enabled) continue;
				b.started = true;
				Call(b, "Start");
			}
			foreach (string step in new[] { "FixedUpdate", "Update", "OnGUI" })
				foreach (MonoBehaviour b in list)
					if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, step);
			foreach (var t in timers.Where(t => t.frame <= FrameCount).ToList())
			{
				timers.Remove(t);
				Run(t.action);
			}
			foreach (Object o in destroyQueue.ToList()) Kill(o);
			destroyQueue.Clear();
			FrameCount++;
		}

		static void Kill(Object o)
		{
			o.destroyed = true;
			if (!(o is GameObject go)) return;
			objects.Remove(go);
			go.transform.parent?.children.Remove(go.transform);
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
		}

		static void Call(MonoBehaviour b, string name)
		{
			Type type = b.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[(type, name)] = m;
			}
			if (m != null) Run(() => m.Invoke(b, null));
		}

		/// <summary>As in Unity, an exception is logged and the frame goes on.</summary>
		static void Run(Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				if (e is TargetInvocationException t) e = t.InnerException;
				Exceptions.Add(e);
				Console.Error.WriteLine("[exception] " + e);
			}
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>A touch screen: the mouse is never pressed.</summary>
	public static class Input
	{
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetMouseButton(int button) => false;
		public static bool GetMouseButtonDown(int button) => false;
		public static bool GetMouseButtonUp(int button) => false;
		public static Vector3 mousePosition => Vector3.zero;
	}

	public static class Time
	{
		public static float deltaTime => 1f / 60f;
		public static float time => Engine.FrameCount / 60f;
	}

	public static class Screen
	{
		public static int width => 768;
		public static int height => 1024;
		public static float dpi => 264f;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { English, Japanese }

	public static class Application
	{
		public static NetworkReachability internetReachability =>
			Engine.Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		public static int targetFrameRate;
		public static SystemLanguage systemLanguage => SystemLanguage.English;
	}

	public static class SystemInfo
	{
		public static string deviceName => "Phone";
		public static string deviceModel => "Stand-in phone";
		public static string operatingSystem => "Stand-in OS";
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print(message?.ToString());
	}

	/// <summary>Kept in DIR/PlayerPrefs.txt, written on Save.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				string file = Path.Combine(Engine.DataDir, "PlayerPrefs.txt");
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						int eq = line.IndexOf('=');
						if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1).Replace("\\n", "\n");
					}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) =>
			Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value.ToString();
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;
		public static void SetString(string key, string value) => Values[key] = value;

		public static void Save()
		{
			Directory.CreateDirectory(Engine.DataDir);
			File.WriteAllLines(Path.Combine(Engine.DataDir, "PlayerPrefs.txt"),
				Values.Select(p => p.Key + "=" + p.Value.Replace("\n", "\\n")));
		}
	}
}

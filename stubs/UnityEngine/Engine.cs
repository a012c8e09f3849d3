// Stands in for the Unity engine, which is not here: scenes, the frame loop, time, input, prefs
// and the application, driven by a host program through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The engine's own part, for a host to drive: scenes by build index, each a name and a function
	/// that builds its objects; a frame step at a fixed deltaTime; input for the next frame.
	/// </summary>
	public static class Engine
	{
		public const float DeltaTime = 1f / 60;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static int pending = -1;
		internal static int loaded;
		static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
		static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
		static (string name, Action build)[] scenes;

		public static IReadOnlyList<GameObject> Objects => objects;
		public static bool Quitted { get; internal set; }

		/// <summary>
		/// Reads the prefs kept in the file and loads scene 0.
		/// </summary>
		public static void Start(string prefsFile, params (string name, Action build)[] buildScenes)
		{
			scenes = buildScenes;
			Quitted = false;
			pending = -1;
			PlayerPrefs.Load(prefsFile);
			Load(0);
		}

		public static void Press(KeyCode key) => Input.keys.Add(key);
		public static void Touch(params Vector2[] positions) => Input.touches = positions;

		public static void Step()
		{
			Time.deltaTime = DeltaTime;
			Time.realtimeSinceStartup += DeltaTime;
			var waiting = coroutines.ToArray();
			List<MonoBehaviour> running = Components<MonoBehaviour>().Where(b => b.enabled).ToList();
			foreach (MonoBehaviour behaviour in running.Where(b => !b.started))
			{
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in running)
			{
				Send(behaviour, "Update");
			}
			foreach (var coroutine in waiting)
			{
				if (!coroutine.owner || !coroutine.routine.MoveNext())
				{
					coroutines.Remove(coroutine);
				}
			}
			foreach (Rigidbody body in Components<Rigidbody>().Where(b => !b.isKinematic && b.useGravity))
			{
				body.velocity += new Vector3(0, -9.81f * DeltaTime, 0);
				body.transform.position += body.velocity * DeltaTime;
			}
			Triggers();
			Input.keys.Clear();
			Input.touches = new Vector2[0];
			doomed.ForEach(Kill);
			doomed.Clear();
			objects.RemoveAll(o => o.destroyed);
			if (pending >= 0)
			{
				Load(pending);
			}
		}

		internal static int Find(string scene) => Array.FindIndex(scenes, s => s.name == scene);

		internal static void StartCoroutine(MonoBehaviour owner, string methodName)
		{
			IEnumerator routine = (IEnumerator)Send(owner, methodName);
			if (routine.MoveNext())
			{
				coroutines.Add((owner, routine));
			}
		}

		/// <summary>
		/// Destroys the old scene's objects, builds the new one, then sends Awake to its behaviours.
		/// </summary>
		static void Load(int index)
		{
			objects.ForEach(Kill);
			objects.Clear();
			coroutines.Clear();
			overlaps.Clear();
			pending = -1;
			loaded = index;
			Console.WriteLine("loaded " + scenes[index].name);
			scenes[index].build();
			foreach (MonoBehaviour behaviour in objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList())
			{
				Send(behaviour, "Awake");
			}
		}

		static void Kill(Object o)
		{
			o.destroyed = true;
			if (o is GameObject gameObject)
			{
				foreach (Component component in gameObject.GetComponents<Component>())
				{
					component.destroyed = true;
				}
				foreach (Transform child in gameObject.transform)
				{
					Kill(child.gameObject);
				}
			}
		}

		static IEnumerable<T> Components<T>() where T : Component => objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<T>());

		/// <summary>
		/// Overlaps begin or end between two boxes when one of them has a Rigidbody. Endings are sent
		/// first, so a step from one tile onto the next in a single frame ends on the next.
		/// </summary>
		static void Triggers()
		{
			List<Collider> colliders = Components<Collider>().ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					if ((colliders[i].rigidbody || colliders[j].rigidbody) && Overlap(colliders[i], colliders[j]))
					{
						now.Add((colliders[i], colliders[j]));
					}
				}
			}
			foreach (var (a, b) in overlaps.Where(p => !now.Contains(p) && colliders.Contains(p.Item1) && colliders.Contains(p.Item2)))
			{
				Notify(a, b, "OnTriggerExit");
			}
			foreach (var (a, b) in now.Where(p => !overlaps.Contains(p)))
			{
				Notify(a, b, "OnTriggerEnter");
			}
			overlaps = now;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 d = a.transform.position - b.transform.position;
			return Math.Abs(d.x) * 2 < a.size.x + b.size.x && Math.Abs(d.y) * 2 < a.size.y + b.size.y && Math.Abs(d.z) * 2 < a.size.z + b.size.z;
		}

		static void Notify(Collider a, Collider b, string message)
		{
			foreach (MonoBehaviour behaviour in a.gameObject.GetComponents<MonoBehaviour>())
			{
				Send(behaviour, message, b);
			}
			foreach (MonoBehaviour behaviour in b.gameObject.GetComponents<MonoBehaviour>())
			{
				Send(behaviour, message, a);
			}
		}

		/// <summary>
		/// Messages reach private methods too, as the engine sends them.
		/// </summary>
		static object Send(MonoBehaviour behaviour, string message, params object[] args)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public enum KeyCode
	{
		A,
		D,
		Q,
		S,
		W,
		Escape
	}

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>
	/// Keys and touches that the host set for this frame; a key is pressed for one frame.
	/// </summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static Vector2[] touches = new Vector2[0];

		public static int touchCount => touches.Length;

		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		public static Touch GetTouch(int index) => new Touch { position = touches[index] };
	}

	public static class Screen
	{
		public static int width => 800;
		public static int height => 480;
	}

	public static class Application
	{
		public static int loadedLevel => Engine.loaded;

		/// <summary>
		/// The load happens at the end of the frame.
		/// </summary>
		public static void LoadLevel(int index) => Engine.pending = index;
		public static void LoadLevel(string name) => LoadLevel(Engine.Find(name));

		public static void Quit()
		{
			Console.WriteLine("quit");
			Engine.Quitted = true;
		}
	}

	/// <summary>
	/// Kept in the file that the host names, written at each change.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		public static int GetInt(string key) => values.TryGetValue(key, out object value) && value is int i ? i : 0;
		public static float GetFloat(string key) => values.TryGetValue(key, out object value) && value is float f ? f : 0;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);

		internal static void Load(string path)
		{
			file = path;
			values.Clear();
			foreach (string[] line in File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t')) : new string[0][])
			{
				values[line[0]] = line[1] == "int" ? (object)int.Parse(line[2]) : float.Parse(line[2], CultureInfo.InvariantCulture);
			}
		}

		static void Set(string key, object value)
		{
			values[key] = value;
			File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}
}

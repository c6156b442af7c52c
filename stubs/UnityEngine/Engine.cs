// Stand-in for the game engine's player loop, not the engine itself: it keeps the scene's objects,
// builds the levels that the host registers, runs the messages, coroutines and physics of a frame,
// and holds the engine's Application, Time, Screen, Debug, PlayerPrefs, coroutine waits and WWW.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static int level = -1;
		public static bool quit;
		internal static int frame;
		internal static bool building;
		static int nextLevel = -1;
		static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		class Routine { public MonoBehaviour owner; public IEnumerator steps; public int frame; public float until; }

		public static void Register(int n, Action build) => levels[n] = build;

		internal static void LoadAtFrameEnd(int n) => nextLevel = n;

		/// <summary>Clears the scene and builds level n; then each new behaviour gets Main and Awake.</summary>
		public static void Load(int n)
		{
			nextLevel = -1;
			foreach (var go in objects) go.destroyed = true;
			objects.Clear();
			routines.Clear();
			Physics.contacts.Clear();
			GUI.drawn.Clear();
			level = n;
			building = true;
			levels[n]();
			building = false;
			foreach (var go in objects.ToArray()) Awaken(go);
		}

		internal static void Awaken(GameObject go)
		{
			foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray())
			{
				b.awoken = true;
				Send(b, "Main");
				Send(b, "Awake");
			}
		}

		/// <summary>One frame: Start, FixedUpdate, physics, Update, coroutines, LateUpdate, OnGUI.</summary>
		public static void Frame()
		{
			frame++;
			foreach (var b in Live().Where(b => !b.started).ToArray())
			{
				b.started = true;
				Send(b, "Start");
			}
			Each("FixedUpdate");
			Physics.Step();
			Resume(true);
			Each("Update");
			Resume(false);
			Each("LateUpdate");
			GUI.drawn.Clear();
			Each("OnGUI");
			GUI.pressed = null;
			Input.NextFrame();
			foreach (var go in objects.Where(g => g.destroyAt <= Time.time).ToArray())
			{
				go.destroyed = true;
				objects.Remove(go);
			}
			if (nextLevel >= 0) Load(nextLevel);
		}

		static IEnumerable<MonoBehaviour> Live() =>
			objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awoken);

		static void Each(string message)
		{
			foreach (var b in Live().Where(b => b.started).ToArray())
				Send(b, message);
		}

		/// <summary>Calls a message by name, public or not; one that returns IEnumerator runs as a coroutine.</summary>
		internal static void Send(MonoBehaviour b, string message, object argument = null)
		{
			var key = (b.GetType(), message);
			if (!methods.TryGetValue(key, out var method))
				methods[key] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return;
			var args = method.GetParameters().Length == 0 ? null : new[] { argument };
			if (method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator steps)
				StartCoroutine(b, steps);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps) => Step(new Routine { owner = owner, steps = steps });

		// Runs a coroutine to its next yield and notes what it waits for.
		static void Step(Routine r)
		{
			if (r.owner.gameObject.destroyed || !r.steps.MoveNext()) return;
			r.frame = frame;
			if (r.steps.Current is WaitForSeconds w) r.until = Time.time + w.seconds;
			routines.Add(r);
		}

		static void Resume(bool fixedStep)
		{
			foreach (var r in routines.ToArray())
			{
				bool ready = Ready(r, fixedStep);
				if (r.owner.gameObject.destroyed || ready)
				{
					routines.Remove(r);
					if (ready) Step(r);
				}
			}
		}

		// A wait ends no sooner than the next frame: WaitForFixedUpdate after the physics step, the others after Update.
		static bool Ready(Routine r, bool fixedStep)
		{
			if (r.frame == frame) return false;
			switch (r.steps.Current)
			{
				case WaitForFixedUpdate _: return fixedStep;
				case WaitForSeconds _: return !fixedStep && Time.time >= r.until - 1e-4f;
				case WWW www: return !fixedStep && www.isDone;
				default: return !fixedStep;
			}
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForFixedUpdate { }

	/// <summary>An HTTP GET that a coroutine can wait for.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<string> download;
		public WWW(string url) { download = Task.Run(() => client.GetStringAsync(url)); }
		public bool isDone => download.IsCompleted;
		public string text => download.IsCompletedSuccessfully ? download.Result : "";
		public string error => download.IsFaulted ? download.Exception.InnerException.Message : null;
	}

	public static class Application
	{
		/// <summary>The scene is cleared at the end of the frame; static fields keep their values.</summary>
		public static void LoadLevel(int index) => Engine.LoadAtFrameEnd(index);
		public static void Quit() => Engine.quit = true;
	}

	public static class Time
	{
		public static float deltaTime => 0.02f;
		public static float time => Engine.frame * deltaTime;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	/// <summary>Kept for the run and in a file, so bests survive a restart.</summary>
	public static class PlayerPrefs
	{
		static string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		public static string path { get => file; set { file = value; values = null; } }

		static Dictionary<string, int> Values => values ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static int GetInt(string key) => Values.TryGetValue(key, out var v) ? v : 0;

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
}

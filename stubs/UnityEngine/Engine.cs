// Stand-in for the Unity engine (UnityEngine): the player loop that the host drives (Engine), scenes
// from a registry, time, input, PlayerPrefs, logging and WWW.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
	// Not a Unity class: what the host and tests use to fill the scenes and run frames.
	public static class Engine
	{
		public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float until)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool building;
		internal static string pendingScene;

		public static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed).ToList();

		internal static MethodInfo Method(Type t, string name)
		{
			if (!methods.TryGetValue((t, name), out var m))
				methods[(t, name)] = m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m;
		}

		// Calls a message by name, as Unity does: with the value when the method takes one.
		internal static void Call(Component c, string method, object value = null)
		{
			var m = c is MonoBehaviour && !c.destroyed ? Method(c.GetType(), method) : null;
			if (m == null)
				return;
			var ps = m.GetParameters();
			if (ps.Length == 0)
				m.Invoke(c, null);
			else
				m.Invoke(c, new[] { value is string s && ps[0].ParameterType != typeof(string) ? Convert.ChangeType(s, ps[0].ParameterType) : value });
		}

		public static void LoadScene(string name)
		{
			pendingScene = null;
			foreach (var g in Live().Where(g => !g.transform.Root.gameObject.kept))
				Destroy(g);
			// A name that is not in Scenes gives index -1, and Scenes[-1] throws here; Unity
			// instead logs an error and loads nothing.
			int index = Scenes.FindIndex(s => s.name == name);
			Application.loadedLevelName = name;
			Console.WriteLine("scene " + name);
			Build(Scenes[index].build);
			foreach (var c in Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList())
				Call(c, "OnLevelWasLoaded", index);
		}

		// Objects made inside build wake together when it ends, so Awake can find any of them.
		static void Build(Action build)
		{
			bool was = building;
			int first = objects.Count;
			building = true;
			build();
			building = was;
			foreach (var c in objects.Skip(first).ToList().SelectMany(g => g.components).ToList())
				c.Wake();
		}

		internal static Object Instantiate(Object original)
		{
			var prefab = (Resources.Prefab)original;
			GameObject made = null;
			Build(() => made = prefab.build());
			made.name = prefab.name + "(Clone)";
			return made;
		}

		internal static void Destroy(Object o)
		{
			if (o is GameObject g)
			{
				foreach (var d in g.transform.Subtree().ToList())
					foreach (var x in d.components.Append<Object>(d))
						x.destroyed = true;
				g.transform.parent = null;
				objects.RemoveAll(x => x.destroyed);
			}
			else if (o is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Step(owner, routine);
			return new Coroutine();
		}

		static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (!routine.MoveNext())
				return;
			// Only WaitForSeconds and WWW are waited on. Any other yielded value, including a
			// Coroutine or a nested IEnumerator, resumes at the next pass over the routines,
			// whereas Unity waits for a nested routine to finish. A yielded WWW blocks the whole
			// frame here until the response arrives, whereas Unity keeps running frames meanwhile.
			float until = Time.time;
			if (routine.Current is WaitForSeconds w)
				until += w.seconds;
			else if (routine.Current is WWW www)
				www.Wait();
			routines.Add((owner, routine, until));
		}

		// One frame of 0.02 s: physics, Start, Update, Invoke, coroutines, OnGUI, then a pending scene load.
		public static void Frame()
		{
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			Physics.Step();
			var all = Live().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (var b in all.Where(b => b.isActiveAndEnabled && !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (var b in all.Where(b => b.started))
				if (b.isActiveAndEnabled)
					Call(b, "Update");
			foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
			{
				invokes.Remove(i);
				Call(i.owner, i.method);
			}
			// A routine started from Start or Update in this frame has until equal to Time.time,
			// so this pass resumes it within the same frame; Unity resumes a routine after yield
			// return null only on the next frame.
			foreach (var r in routines.Where(r => r.until <= Time.time).ToList())
			{
				routines.Remove(r);
				if (r.owner && r.owner.gameObject.activeInHierarchy)
					Step(r.owner, r.routine);
			}
			foreach (var b in all.Where(b => b.started && b.isActiveAndEnabled))
				Call(b, "OnGUI");
			Input.NextFrame();
			if (pendingScene != null)
				LoadScene(pendingScene);
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
				Frame();
		}

		// Back to an empty world: no objects, no pending calls, time at zero.
		public static void Reset()
		{
			foreach (var g in Live())
				Destroy(g);
			invokes.Clear();
			routines.Clear();
			pendingScene = null;
			Time.time = 0;
			Time.timeScale = 1;
			Input.Clear();
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		// Unity loads the scene when the frame ends.
		public static void LoadLevel(string name) => Engine.pendingScene = name;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Resources
	{
		// A prefab is kept as the function that builds it; Instantiate runs it.
		public class Prefab : Object
		{
			internal Func<GameObject> build;
		}
		public static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();
		public static Object Load(string name) => Prefabs.TryGetValue(name, out var b) ? new Prefab { name = name, build = b } : null;
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 800 by 480, unlike Unity, which reports the real size of the screen
		/// or window.
		/// </summary>
		public static int width => 800;
		public static int height => 480;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	// Set by the host each frame; NextFrame ends what lasted one frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseUp;
		public static bool multiTouchEnabled;
		static readonly List<Touch> fingers = new List<Touch>();
		public static Touch[] touches => fingers.ToArray();
		/// <summary>
		/// The button argument is ignored, so every button reads the same host-set flag; Unity
		/// tracks buttons 0, 1 and 2 separately.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => mouseDown;
		public static bool GetMouseButtonUp(int button) => mouseUp;

		public static void SetTouch(int finger, Vector2 position)
		{
			int i = fingers.FindIndex(t => t.fingerId == finger);
			if (i < 0)
				fingers.Add(new Touch { fingerId = finger, position = position, phase = TouchPhase.Began });
			else
				fingers[i] = new Touch { fingerId = finger, position = position, deltaPosition = position - fingers[i].position, phase = TouchPhase.Moved };
		}

		public static void Lift(int finger)
		{
			int i = fingers.FindIndex(t => t.fingerId == finger);
			if (i >= 0)
				fingers[i] = new Touch { fingerId = finger, position = fingers[i].position, phase = TouchPhase.Ended };
		}

		internal static void NextFrame()
		{
			mouseDown = mouseUp = false;
			fingers.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < fingers.Count; i++)
				fingers[i] = new Touch { fingerId = fingers[i].fingerId, position = fingers[i].position, phase = TouchPhase.Stationary };
		}

		internal static void Clear()
		{
			mouseDown = mouseUp = false;
			fingers.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	// Kept in playerprefs.txt in the working directory, written on each set.
	public static class PlayerPrefs
	{
		const string File = "playerprefs.txt";
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values()
		{
			if (values != null)
				return values;
			values = new Dictionary<string, object>();
			if (System.IO.File.Exists(File))
				foreach (var parts in System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')))
					values[parts[0]] = parts[1] == "i" ? int.Parse(parts[2]) : parts[1] == "f" ? float.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture) : (object)parts[2];
			return values;
		}

		static void Set(string key, object value)
		{
			Values()[key] = value;
			System.IO.File.WriteAllLines(File, values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" +
				Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture)));
		}

		static T Get<T>(string key, T defaultValue) => Values().TryGetValue(key, out var v) && v is T t ? t : defaultValue;

		public static bool HasKey(string key) => Values().ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static void DeleteAll()
		{
			Values().Clear();
			System.IO.File.Delete(File);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A real HTTP GET through HttpClient.DefaultProxy (by default http_proxy); a coroutine that yields
	// it waits for the answer.
	public class WWW
	{
		readonly System.Threading.Tasks.Task<HttpResponseMessage> request;
		public WWW(string url) { request = new HttpClient { Timeout = TimeSpan.FromSeconds(20) }.GetAsync(url); }
		public bool isDone => request.IsCompleted;
		public string error
		{
			get
			{
				if (!isDone)
					return null;
				if (request.IsFaulted || request.IsCanceled)
					return request.Exception?.GetBaseException().Message ?? "timed out";
				return request.Result.IsSuccessStatusCode ? null : ((int)request.Result.StatusCode) + " " + request.Result.ReasonPhrase;
			}
		}
		internal void Wait() => ((IAsyncResult)request).AsyncWaitHandle.WaitOne();
		public static string EscapeURL(string s) => Uri.EscapeDataString(s);
	}

	public class HideInInspector : Attribute { }
}

// Engine stand-in: the player loop that the host (the example, the tests) runs, the clock, the log,
// the saved preferences and the platform facts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Engine
	{
		// one frame is one fixed step
		public const float frameTime = 0.04f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int frame;

		// Runs after Reset, so that the stand-ins of the script plug-ins drop their state too.
		public static event Action onReset;

		/// <summary>
		/// Unlike Unity, each frame runs exactly one FixedUpdate and one Update with the same fixed
		/// step, so deltaTime is always 0.04 times timeScale.
		/// </summary>
		public static void Frame()
		{
			frame++;
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += frameTime;
			StartPending();
			Call("FixedUpdate");
			Physics.Step(Time.deltaTime);
			Resume(true);
			StartPending();
			Call("Update");
			Resume(false);
			foreach (var c in components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
					b.EngineUpdate();
			}
			foreach (var d in destroyQueue.ToArray())
				if (d.Value <= Time.time)
				{
					destroyQueue.Remove(d);
					DestroyNow(d.Key);
				}
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / frameTime); n > 0; n--)
				Frame();
		}

		public static void Reset()
		{
			foreach (var g in objects.ToArray())
				if (g.transform.parent_ == null)
					DestroyNow(g);
			objects.Clear();
			components.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			Physics.Reset();
			Time.time = Time.deltaTime = Time.unscaledTime = 0f;
			Time.timeScale = 1f;
			frame = 0;
			Random.InitState(0);
			if (onReset != null)
				onReset();
		}

		static void StartPending()
		{
			foreach (var c in components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.started && b.awoken && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Message(b, "Start");
				}
			}
		}

		static void Call(string message)
		{
			foreach (var c in components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
					Message(b, message);
			}
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			var key = (type, name);
			MethodInfo found;
			if (!methods.TryGetValue(key, out found))
			{
				for (Type t = type; t != null && found == null; t = t.BaseType)
					found = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), m => m.Name == name);
				methods[key] = found;
			}
			return found;
		}

		// A message is found by name at any access level; an error in it is logged, as the engine does.
		internal static void Message(Behaviour b, string name, object value = null)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null || !(b is MonoBehaviour))
				return;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		// g has just turned active or inactive in the hierarchy; its active children follow.
		internal static void Propagate(GameObject g, bool on)
		{
			foreach (var c in g.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null || b.destroyed || g.activeInHierarchy != on)
					continue;
				if (on)
				{
					if (!b.awoken)
					{
						b.awoken = true;
						Message(b, "Awake");
					}
					if (b.enabled)
						Message(b, "OnEnable");
				}
				else if (b.awoken)
				{
					if (b.enabled)
						Message(b, "OnDisable");
					StopCoroutines(b, null);
				}
			}
			foreach (var t in g.transform.children.ToArray())
				if (t.gameObject.activeSelf)
					Propagate(t.gameObject, on);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject g = obj as GameObject;
			if (g == null)
			{
				Component c = (Component)obj;
				Behaviour b = c as Behaviour;
				if (b != null && b.awoken && b.enabled && c.gameObject.activeInHierarchy)
					Message(b, "OnDisable");
				Forget(c);
				c.gameObject.components.Remove(c);
				return;
			}
			if (g.activeInHierarchy)
				Propagate(g, false);
			DestroyTree(g);
			if (g.transform.parent_ != null)
				g.transform.parent_.children.Remove(g.transform);
		}

		static void DestroyTree(GameObject g)
		{
			foreach (var c in g.components.ToArray())
				Forget(c);
			foreach (var t in g.transform.children.ToArray())
				DestroyTree(t.gameObject);
			g.destroyed = true;
			objects.Remove(g);
		}

		static void Forget(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && b.awoken)
				Message(b, "OnDestroy");
			c.destroyed = true;
			components.Remove(c);
			coroutines.RemoveAll(co => co.owner == (object)c);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var co = new Coroutine { owner = owner, routine = routine, name = name };
			if (Step(co))
				coroutines.Add(co);
			return co;
		}

		internal static void StopCoroutines(Behaviour owner, string name)
		{
			foreach (var co in coroutines)
				if (co.owner == (object)owner && (name == null || co.name == name))
					co.done = true;
		}

		// Runs the coroutine to its next yield; false once it has ended.
		static bool Step(Coroutine co)
		{
			bool more = false;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
			if (!more)
				return false;
			co.waitFor = co.routine.Current;
			co.yieldFrame = frame;
			if (co.waitFor is WaitForSeconds)
				co.resumeAt = Time.time + ((WaitForSeconds)co.waitFor).seconds;
			return true;
		}

		static void Resume(bool afterPhysics)
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
				{
					coroutines.Remove(co);
					continue;
				}
				bool ready = co.waitFor is WaitForFixedUpdate ? afterPhysics
					: !afterPhysics && (co.waitFor is WaitForSeconds ? Time.time >= co.resumeAt : co.yieldFrame < frame);
				if (ready && !Step(co))
					coroutines.Remove(co);
			}
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Debug
	{
		/// <summary>
		/// Messages go to standard output, mixed with the host's own output, not to a player log.
		/// </summary>
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	// Kept in one file, so the values survive a restart.
	public static class PlayerPrefs
	{
		static string path_ = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "PlayerPrefs.json");
		static Dictionary<string, string> values;

		// Where the values are kept; setting it reads them from there.
		public static string path { get { return path_; } set { path_ = value; values = null; } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(path_) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path_)) : new Dictionary<string, string>();
				return values;
			}
		}

		static void Set(string key, string value)
		{
			Values[key] = value;
			Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path_)));
			// Each set rewrites the whole file at once, where Unity keeps changes in memory until
			// PlayerPrefs.Save or quit.
			File.WriteAllText(path_, JsonSerializer.Serialize(values));
		}

		static string Get(string key)
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : null;
		}

		public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key) != null ? int.Parse(Get(key)) : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return Get(key) != null ? float.Parse(Get(key), System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
		}
		public static void SetString(string key, string value) { Set(key, value); }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }

		public static void DeleteAll()
		{
			Values.Clear();
			if (File.Exists(path_))
				File.Delete(path_);
		}
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		/// <summary>
		/// Always LinuxPlayer, whatever the machine, where Unity reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1280 by 720, where Unity reports the real screen size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}
}

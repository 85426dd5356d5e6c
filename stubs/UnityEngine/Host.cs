// Engine stand-in: the host's side. It keeps the loaded scene, runs frames (life cycle, Invoke,
// coroutines, animation, triggers, visibility) and loads scenes through builders that the start gives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal object waitingFor;
		internal double resumeAt;
		internal int frame;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Host
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; public int frame; }

		/// <summary>
		/// Every frame counts as this fixed time, where Unity measures each frame's real duration.
		/// </summary>
		public const float FrameTime = 1f / 30f;
		public static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
		/// <summary>What happened that a player would notice: scenes loaded, addresses opened, ads, sounds.</summary>
		public static readonly List<string> events = new List<string>();
		/// <summary>Exceptions thrown by the scripts; the engine logs them and goes on, as the device would.</summary>
		public static readonly List<Exception> errors = new List<Exception>();
		public static TextWriter log = Console.Error;
		public static bool quit;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<System.Action> later = new List<System.Action>();
		internal static bool loading;
		internal static readonly List<Component> loadQueue = new List<Component>();
		static string pendingLevel;
		static int levelIndex;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Drops everything, for a fresh start in the same process.</summary>
		public static void Reset()
		{
			objects.Clear(); behaviours.Clear(); kept.Clear(); invokes.Clear(); coroutines.Clear(); later.Clear();
			events.Clear(); errors.Clear(); loadQueue.Clear();
			pendingLevel = null; quit = false; loading = false; levelIndex = 0;
			Time.Reset(); Input.Reset(); PlayerPrefs.Reset(); Physics.Reset();
			Application.loadedLevelName = null;
		}

		public static void Event(string text) { events.Add(text); }

		/// <summary>Runs an action at the start of the next frame, on the main thread.</summary>
		public static void Later(System.Action action) { later.Add(action); }

		public static void Boot(string sceneName) { Application.LoadLevel(sceneName); LoadPending(); }

		public static IEnumerable<GameObject> Roots { get { return objects.Where(o => o.transform.parent == null && !o.destroyed).ToList(); } }

		/// <summary>One frame of FrameTime, scaled by Time.timeScale.</summary>
		public static void Step()
		{
			Time.Advance();
			List<System.Action> due = later.ToList();
			later.Clear();
			foreach (System.Action a in due) Guard(a);
			StartNew();
			foreach (Behaviour b in Live()) if (b.started) Send(b, "Update");
			RunInvokes();
			RunCoroutines();
			foreach (Behaviour b in Live()) if (b.started) Send(b, "LateUpdate");
			// What became active during the frame starts before it can be seen or touched.
			StartNew();
			foreach (Animation a in Components<Animation>()) Guard(() => a.Advance(Time.deltaTime));
			Physics.Triggers();
			Camera.UpdateVisibility();
			Input.EndFrame();
			LoadPending();
		}

		static void StartNew()
		{
			foreach (Behaviour b in Live())
				if (!b.started && b.awoken) { b.started = true; Send(b, "Start"); }
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames && !quit; i++) Step();
		}

		internal static List<T> Components<T>() where T : Component
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
		}

		static List<Behaviour> Live() { return behaviours.Where(b => b.enabled && b.gameObject.activeInHierarchy).ToList(); }

		static void Guard(System.Action a)
		{
			try { a(); }
			catch (Exception e) { Fault(e); }
		}

		static void Fault(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			errors.Add(e);
			log.WriteLine("Exception: " + e);
		}

		internal static MethodInfo Method(Type type, string name, int args)
		{
			if (methods.TryGetValue((type, name + args), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
			methods[(type, name + args)] = found;
			return found;
		}

		/// <summary>Calls a message by name whatever its access; with no such method nothing happens.</summary>
		internal static object Send(Component target, string name, params object[] args)
		{
			MethodInfo m = Method(target.GetType(), name, args.Length);
			if (m == null && args.Length == 1) { m = Method(target.GetType(), name, 0); args = new object[0]; }
			if (m == null) return null;
			try { return m.Invoke(target, args); }
			catch (Exception e) { Fault(e); return null; }
		}

		internal static void Wake(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null) return;
			if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
			if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
		}

		internal static void Activate(IList<GameObject> changed, bool nowActive)
		{
			if (loading) return;
			foreach (GameObject o in changed)
				foreach (Behaviour b in o.components.OfType<Behaviour>().ToList())
				{
					if (nowActive) Wake(b);
					else if (b.enabled && b.awoken)
					{
						Send(b, "OnDisable");
						foreach (Coroutine c in coroutines.Where(c => c.owner == b)) c.done = true;
					}
				}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + time, rate = rate, frame = Time.frameCount });
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToList())
			{
				if (!invokes.Contains(i) || i.due > Time.time + 1e-6 || i.frame >= Time.frameCount) continue;
				if (i.rate > 0) { i.due += i.rate; i.frame = Time.frameCount; }
				else invokes.Remove(i);
				Send(i.owner, i.method);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add(c);
			Resume(c);
			return c;
		}

		static void Resume(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Fault(e); more = false; }
			if (!more) { c.done = true; return; }
			c.waitingFor = c.routine.Current;
			c.frame = Time.frameCount;
			if (c.waitingFor is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)c.waitingFor).seconds;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done || !c.owner.gameObject.activeInHierarchy || c.frame >= Time.frameCount) continue;
				if (c.waitingFor is WaitForSeconds && Time.time + 1e-6 < c.resumeAt) continue;
				if (c.waitingFor is Coroutine && !((Coroutine)c.waitingFor).done) continue;
				// Any other yielded value, null included, resumes on the next frame, where Unity
				// holds some of them, such as WaitForEndOfFrame or a web request, until their own
				// condition is met.
				Resume(c);
			}
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
		}

		internal static void RequestLevel(string name) { pendingLevel = name; }

		static void LoadPending()
		{
			if (pendingLevel == null) return;
			string name = pendingLevel;
			pendingLevel = null;
			if (!scenes.ContainsKey(name)) { Debug.LogError("Level '" + name + "' has no scene to build."); return; }
			foreach (GameObject root in Roots.Where(r => !kept.Contains(r)))
			{
				List<GameObject> all = root.SelfAndDescendants();
				// Objects of the old scene get OnDisable but no OnDestroy, which Unity also sends
				// when it unloads them.
				Activate(all.Where(o => o.activeInHierarchy).ToList(), false);
				foreach (GameObject o in all) o.destroyed = true;
			}
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.gameObject.destroyed);
			invokes.RemoveAll(i => i.owner.gameObject.destroyed);
			coroutines.RemoveAll(c => c.owner.gameObject.destroyed);
			Physics.Reset();
			Time.timeSinceLevelLoad = 0;
			Application.loadedLevelName = name;
			loading = true;
			try { scenes[name](); }
			finally { loading = false; }
			List<Component> woken = loadQueue.ToList();
			loadQueue.Clear();
			foreach (Component c in woken) if (c.gameObject.activeInHierarchy) Wake(c);
			// The argument is the count of loads so far, 0 for the first scene, where Unity passes
			// the loaded scene's build index.
			foreach (Behaviour b in Live()) Send(b, "OnLevelWasLoaded", levelIndex);
			levelIndex++;
			Event("scene " + name + " loaded");
		}

		public static void Broadcast(string message, params object[] args)
		{
			foreach (Behaviour b in Live()) if (b is MonoBehaviour) Send(b, message, args);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		/// <summary>
		/// Always equal to deltaTime, where Unity smooths it over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static int frameCount { get; private set; }
		internal static void Advance()
		{
			frameCount++;
			deltaTime = Host.FrameTime * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
		}
		internal static void Reset() { timeScale = 1; deltaTime = 0; time = 0; timeSinceLevelLoad = 0; frameCount = 0; }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	/// <summary>What the host feeds, frame by frame: the touch as mouse button 0, and keys held.</summary>
	public static class Input
	{
		static bool down, held, up;
		static readonly HashSet<string> keys = new HashSet<string>();
		public static Vector3 mousePosition;

		public static void Press(float x, float y) { mousePosition = new Vector3(x, y, 0); down = true; held = true; }
		public static void Release() { up = held; held = false; }
		public static void HoldKey(string key, bool on) { if (on) keys.Add(key); else keys.Remove(key); }

		/// <summary>
		/// Only mouse button 0 and, by KeyCode, Escape are ever seen; every other button or key
		/// reads false, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKey(string name) { return keys.Contains(name); }
		public static bool GetKey(KeyCode key) { return key == KeyCode.Escape && keys.Contains("escape"); }
		internal static void EndFrame() { down = false; up = false; }
		internal static void Reset() { down = held = up = false; keys.Clear(); mousePosition = Vector3.zero; }
	}

	public static class Screen
	{
		/// <summary>
		/// Plain fields that any code can set, where Unity reports the device's screen through
		/// read-only properties.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		/// <summary>The game's target: its device-only code runs.</summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string loadedLevelName { get; internal set; }

		/// <summary>The folder named by RUNNER_DATA_DIR, else one under the home folder.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("RUNNER_DATA_DIR");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".runner-game");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.RequestLevel(name); }
		/// <summary>
		/// Opens nothing; the address only goes to Host.events.
		/// </summary>
		public static void OpenURL(string url) { Host.Event("opened " + url); }
		public static void Quit()
		{
			// Unity ends the application on a device; here OnApplicationQuit is sent once, and
			// Host.quit only stops the loops that check it.
			if (Host.quit) return;
			Host.Broadcast("OnApplicationQuit");
			Host.quit = true;
			Host.Event("quit");
		}
	}

	/// <summary>Kept in a file in Application.persistentDataPath, so values last between starts.</summary>
	public static class PlayerPrefs
	{
		class Store { public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>(); public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>(); }
		static Store store;
		static string File { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }
		static Store Data
		{
			get
			{
				if (store == null)
					store = System.IO.File.Exists(File) ? System.Text.Json.JsonSerializer.Deserialize<Store>(System.IO.File.ReadAllText(File)) : new Store();
				return store;
			}
		}
		static void Save() { System.IO.File.WriteAllText(File, System.Text.Json.JsonSerializer.Serialize(Data)); }
		public static int GetInt(string key) { return Data.ints.TryGetValue(key, out int v) ? v : 0; }
		/// <summary>
		/// Each set writes the whole file at once, where Unity writes on PlayerPrefs.Save or when
		/// quitting.
		/// </summary>
		public static void SetInt(string key, int value) { Data.ints[key] = value; Save(); }
		public static string GetString(string key) { return Data.strings.TryGetValue(key, out string v) ? v : ""; }
		public static void SetString(string key, string value) { Data.strings[key] = value ?? ""; Save(); }
		internal static void Reset() { store = null; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.log.WriteLine(message); }
		public static void LogError(object message) { Host.log.WriteLine("Error: " + message); }
	}
}

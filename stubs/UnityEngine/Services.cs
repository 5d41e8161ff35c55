// Stand-in for Unity 4's engine services (Time, Application, PlayerPrefs, Resources, Input, Screen, SystemInfo,
// Debug): the device is not rebuilt; these keep what the host sets and what the game stores. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static float timeValue, deltaTimeValue;
		public static float time { get { return timeValue; } }
		public static float deltaTime { get { return deltaTimeValue; } }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		internal static void Reset() { timeValue = deltaTimeValue = 0f; fixedDeltaTime = 0.02f; timeScale = 1f; }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public static string loadedLevelName = "";
		public static int loadedLevel;
		public static bool isPlaying = true;
		public static bool isEditor;
		public static RuntimePlatform platform = RuntimePlatform.IPhonePlayer;
		public static int targetFrameRate = -1;
		/// <summary>The last URL that the game asked to open.</summary>
		public static string openedURL;
		public static bool quitRequested;

		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void LoadLevel(int index) { Engine.pendingLevel = index >= 0 && index < Host.levels.Length ? Host.levels[index] : index.ToString(); }
		internal static int LevelIndex(string name) { return Array.IndexOf(Host.levels, name); }
		/// <summary>
		/// The URL is only recorded here and Quit only raises the flag; Unity opens the URL in the
		/// browser and closes the player.
		/// </summary>
		public static void OpenURL(string url) { openedURL = url; }
		public static void Quit() { quitRequested = true; }
		internal static void Reset()
		{
			loadedLevelName = ""; loadedLevel = 0; isEditor = false; platform = RuntimePlatform.IPhonePlayer;
			targetFrameRate = -1; openedURL = null; quitRequested = false;
		}
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }
		/// <summary>
		/// Does nothing here, so prefs live only in this dictionary, while Unity's Save writes them
		/// to disk.
		/// </summary>
		public static void Save() { }
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) { Object o; return assets.TryGetValue(path, out o) ? o : null; }
		public static Object Load(string path, Type type) { Object o = Load(path); return o != null && type.IsInstanceOfType(o) ? o : null; }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		// The player always carries its built-in font.
		public static Object GetBuiltinResource(Type type, string path) { return Load(path, type) ?? (type == typeof(Font) ? new Font { name = path } : null); }
		/// <summary>
		/// Empty in this stub; Unity frees the asset from memory.
		/// </summary>
		public static void UnloadAsset(Object asset) { }
		/// <summary>
		/// Returns at once and never unloads anything, while Unity's unload runs over later frames.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	/// <summary>
	/// Always done in this stub, even before a yield; Unity's operations report false until they
	/// finish.
	/// </summary>
	public class AsyncOperation : YieldInstruction { public bool isDone { get { return true; } } }

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static bool[] mouseNow = new bool[3], mouseBefore = new bool[3];
		internal static Vector3 mousePositionValue;
		internal static Touch[] touchesValue = new Touch[0];
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<string> buttons = new HashSet<string>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static Vector3 accelerationValue = new Vector3(0f, 0f, -1f);

		public static Vector3 mousePosition { get { return mousePositionValue; } }
		public static bool GetMouseButtonDown(int button) { return mouseNow[button] && !mouseBefore[button]; }
		public static bool GetMouseButtonUp(int button) { return !mouseNow[button] && mouseBefore[button]; }
		public static Touch[] touches { get { return touchesValue; } }
		public static int touchCount { get { return touchesValue.Length; } }
		/// <summary>
		/// An axis or button the host never set reads 0 or false here, whereas Unity throws an
		/// ArgumentException for a name that is not set up in its input settings.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static Vector3 acceleration { get { return accelerationValue; } }

		internal static void EndFrame()
		{
			Array.Copy(mouseNow, mouseBefore, 3);
			touchesValue = new Touch[0];
		}
		internal static void Reset()
		{
			mouseNow = new bool[3]; mouseBefore = new bool[3]; mousePositionValue = Vector3.zero;
			touchesValue = new Touch[0]; axes.Clear(); buttons.Clear(); keys.Clear(); accelerationValue = new Vector3(0f, 0f, -1f);
		}
	}

	public enum KeyCode { None = 0, X = 120, Z = 122 }

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static float dpi = 132f;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static bool autorotateToLandscapeLeft = true;
		public static bool autorotateToLandscapeRight = true;
		internal static void Reset() { width = 1024; height = 768; dpi = 132f; sleepTimeout = SleepTimeout.SystemSetting; }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier = "0000-stand-in-device";
		public static string deviceModel = "stand-in device";
	}

	public static class Debug
	{
		/// <summary>Everything logged, for the host to read; errors are kept apart.</summary>
		public static readonly List<string> log = new List<string>();
		public static readonly List<string> errors = new List<string>();
		public static bool echo;

		static void Write(string kind, object message)
		{
			string s = kind + ": " + message;
			log.Add(s);
			if (kind == "Error") errors.Add(s);
			if (echo) Console.WriteLine(s);
		}
		public static void Log(object message) { Write("Log", message); }
		/// <summary>
		/// The context object is ignored here; in Unity it links the console entry to that object.
		/// </summary>
		public static void Log(object message, Object context) { Write("Log", message); }
		public static void LogWarning(object message) { Write("Warning", message); }
		public static void LogWarning(object message, Object context) { Write("Warning", message); }
		public static void LogError(object message) { Write("Error", message); }
		public static void LogError(object message, Object context) { Write("Error", message); }
		public static void LogException(Exception e) { Write("Error", e); }
		/// <summary>
		/// The Draw methods do nothing here; Unity draws these lines in the editor's scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}
}

// A plain stand-in of the Unity engine for running the game's scripts here: engine services
// (PlayerPrefs, Resources, WWW/WWWForm, Application, Time, Input, Screen, SystemInfo, QualitySettings,
// Social, Debug, SceneManager). State lives in memory; nothing touches a network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}
	public enum DeviceType { Unknown, Handheld, Console, Desktop }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for the life of the process, whereas Unity's PlayerPrefs are
		/// saved to the device's storage.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public class TextAsset : Object
	{
		string content = "";
		public TextAsset(string text) { content = text ?? ""; }
		public string text { get { return content; } }
		public override string ToString() { return content; }
	}

	// Reads <folder of the running assembly>/Resources/<path>.<ext>: text files give a TextAsset,
	// images a Texture2D (or a Sprite when asked for one).
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		internal static void Reset() { loaded.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			string key = path + "|" + type.Name;
			if (loaded.TryGetValue(key, out Object o)) return o;
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			string found = Directory.GetFiles(dir).Where(f => Path.GetFileName(f) == file || Path.GetFileNameWithoutExtension(f) == file)
				.Where(f => !f.EndsWith(".meta")).OrderBy(f => f).FirstOrDefault();
			if (found == null) return null;
			string ext = Path.GetExtension(found).ToLowerInvariant();
			bool image = ext == ".png" || ext == ".jpg" || ext == ".jpeg";
			// An image gives an empty 2x2 texture or a blank sprite, and the file's pixels are
			// never read, unlike Unity, which loads the image itself.
			if (image) o = type == typeof(Sprite) ? new Sprite() : new Texture2D(2, 2);
			else if (type.IsAssignableFrom(typeof(TextAsset))) o = new TextAsset(File.ReadAllText(found));
			if (o == null || !type.IsInstanceOfType(o)) return null;
			o.name = Path.GetFileNameWithoutExtension(found);
			return loaded[key] = o;
		}
	}

	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
		public void AddField(string fieldName, int i) { fields[fieldName] = i.ToString(); }
	}

	// Answered at once from Host.ServerFolder: the file named by the URL's last path segment.
	// With no folder set or no such file it fails as a device with no network does.
	public class WWW
	{
		public readonly string url;
		public string text { get; private set; }
		public string error { get; private set; }
		/// <summary>
		/// The request is finished as soon as it is constructed, whereas Unity's WWW completes
		/// asynchronously over the network.
		/// </summary>
		public bool isDone { get { return true; } }

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			string name = url.Split('?', '#')[0].TrimEnd('/');
			name = name.Substring(name.LastIndexOf('/') + 1);
			string file = Host.ServerFolder == null || name.Length == 0 ? null : Path.Combine(Host.ServerFolder, name);
			if (file != null && File.Exists(file))
			{
				text = File.ReadAllText(file);
			}
			else
			{
				text = "";
				error = "Could not resolve host";
			}
		}
	}

	public static class Application
	{
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		// The last URL the game opened, and whether it asked to quit (for the host to read).
		public static string openedURL;
		public static bool quitCalled;
		public static int targetFrameRate = -1;
		static readonly List<string> levels = new List<string>();
		static string current = "";
		internal static string pendingLevel;

		internal static void Reset()
		{
			systemLanguage = SystemLanguage.English;
			openedURL = null;
			quitCalled = false;
			targetFrameRate = -1;
			levels.Clear();
			current = "";
			pendingLevel = null;
		}

		static int Index(string name)
		{
			if (!levels.Contains(name)) levels.Add(name);
			return levels.IndexOf(name);
		}

		public static string loadedLevelName { get { return current; } set { SetLoaded(value); } }
		public static int loadedLevel { get { return Index(current); } }
		internal static void SetLoaded(string name) { current = name; Index(name); }

		// Takes effect at the end of the frame (Host.Frame).
		public static void LoadLevel(string name) { Index(name); pendingLevel = name; }
		public static void LoadLevel(int index) { LoadLevel(index >= 0 && index < levels.Count ? levels[index] : index.ToString()); }
		public static void OpenURL(string url) { openedURL = url; }
		public static void Quit() { quitCalled = true; }
	}

	public static class Time
	{
		internal static double timeD, unscaledD;
		public static float time { get { return (float)timeD; } }
		public static float unscaledTime { get { return (float)unscaledD; } }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			// deltaTime is not capped here, unlike Unity, which limits deltaTime to
			// Time.maximumDeltaTime on long frames.
			deltaTime = dt * timeScale;
			timeD += deltaTime;
			unscaledD += dt;
		}

		internal static void Reset()
		{
			timeD = unscaledD = 0;
			deltaTime = unscaledDeltaTime = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	// Input as the host sets it; it stays until the host changes it.
	public static class Input
	{
		static Touch[] touchList = new Touch[0];
		static string[] joysticks = new string[0];
		static readonly HashSet<int> buttonsDown = new HashSet<int>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition { get; set; }

		internal static void Reset()
		{
			touchList = new Touch[0];
			joysticks = new string[0];
			buttonsDown.Clear();
			axes.Clear();
			mousePosition = Vector3.zero;
		}

		public static void SetTouches(params Touch[] touches) { touchList = touches ?? new Touch[0]; }
		public static void SetMouseButtonDown(int button, bool down) { if (down) buttonsDown.Add(button); else buttonsDown.Remove(button); }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void SetJoystickNames(params string[] names) { joysticks = names ?? new string[0]; }

		public static int touchCount { get { return touchList.Length; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		/// <summary>
		/// This stays true for as long as the host keeps the button set, whereas Unity reports it
		/// only on the frame the press began.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		public static string[] GetJoystickNames() { return (string[])joysticks.Clone(); }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		internal static void Reset() { width = 1280; height = 720; }
	}

	// Device values the host may set.
	public static class SystemInfo
	{
		public static string deviceModel, deviceName, operatingSystem;
		public static DeviceType deviceType;
		public static int graphicsShaderLevel, graphicsMemorySize, processorCount;
		static SystemInfo() { Reset(); }
		internal static void Reset()
		{
			deviceModel = "Stand-in Device";
			deviceName = "stand-in";
			operatingSystem = "Android OS 6.0 / API-23";
			deviceType = DeviceType.Handheld;
			graphicsShaderLevel = 30;
			graphicsMemorySize = 256;
			processorCount = 4;
		}
	}

	public static class QualitySettings
	{
		static int level = 3;
		internal static void Reset() { level = 3; }
		public static int GetQualityLevel() { return level; }
		/// <summary>
		/// applyExpensiveChanges is ignored here; in Unity it decides whether costly changes such
		/// as anti-aliasing are applied at once.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = index; }
	}

	// The sign-in stand-in: authentication succeeds, reported scores are kept for the host to read.
	public static class Social
	{
		sealed class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			/// <summary>
			/// Sign-in always succeeds at once, whereas in Unity the result depends on the active
			/// social platform.
			/// </summary>
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				callback?.Invoke(true);
			}
		}

		static LocalUser user = new LocalUser();
		public static ILocalUser localUser { get { return user; } }
		public static readonly List<KeyValuePair<string, long>> ReportedScores = new List<KeyValuePair<string, long>>();
		public static int leaderboardShown;

		internal static void Reset()
		{
			user = new LocalUser();
			ReportedScores.Clear();
			leaderboardShown = 0;
		}

		// Kept (board id, score) only when signed in, as a real leaderboard would.
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (user.authenticated) ReportedScores.Add(new KeyValuePair<string, long>(board, score));
			callback?.Invoke(user.authenticated);
		}
		public static void ShowLeaderboardUI() { leaderboardShown++; }
	}

	// Quiet: logs are dropped; errors are kept for the host to read.
	public static class Debug
	{
		public static readonly List<string> errors = new List<string>();
		internal static void Reset() { errors.Clear(); }
		/// <summary>
		/// Messages are dropped, whereas Unity writes them to the console and the log.
		/// </summary>
		public static void Log(object message) { }
		public static void LogError(object message) { errors.Add(message?.ToString()); }
		/// <summary>
		/// Nothing is drawn, whereas Unity shows the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine.SceneManagement
{
	// Only the namespace is named (a using in Configuracion).
	public static class SceneManager { }
}

// Stands in for the Unity engine's services: Time, Input, PlayerPrefs, Application, Debug, Resources, WWW and SceneManager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	/// <summary>Simulated time: each Engine.Step advances it by Engine.FrameStep.</summary>
	public static class Time
	{
		public static float time
		{
			get { return (float)Engine.time; }
		}

		public static float deltaTime { get; internal set; } = Engine.FrameStep;

		public static float realtimeSinceStartup
		{
			get { return (float)Engine.time; }
		}

		public static int frameCount
		{
			get { return Engine.frame; }
		}
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Mouse and keys fed by the start through Engine.SetMouse and Engine.PressKey; there are no touches.</summary>
	public static class Input
	{
		const float MouseSensitivity = 0.1f;
		static Vector3 mouse;
		static Vector3 lastFrameMouse;
		static Vector3 frameDelta;
		static bool held, pressLatch, releaseLatch, pressedThisFrame, releasedThisFrame;
		static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> frameKeys = new HashSet<KeyCode>();

		public static bool multiTouchEnabled { get; set; } = true;

		public static Vector3 mousePosition
		{
			get { return mouse; }
		}

		public static int touchCount
		{
			get { return 0; }
		}

		public static Touch[] touches
		{
			get { return new Touch[0]; }
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && held;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && pressedThisFrame;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && releasedThisFrame;
		}

		/// <summary>"Mouse X"/"Mouse Y": the mouse movement of this frame in pixels times 0.1; other axes read 0.</summary>
		public static float GetAxis(string axisName)
		{
			if (axisName == "Mouse X")
				return frameDelta.x * MouseSensitivity;
			if (axisName == "Mouse Y")
				return frameDelta.y * MouseSensitivity;
			return 0f;
		}

		public static bool GetKey(KeyCode key)
		{
			return frameKeys.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return frameKeys.Contains(key);
		}

		internal static void SetMouse(Vector3 position, bool down)
		{
			mouse = position;
			if (down && !held)
				pressLatch = true;
			if (!down && held)
				releaseLatch = true;
			held = down;
		}

		internal static void PressKey(KeyCode key)
		{
			pendingKeys.Add(key);
		}

		internal static void BeginFrame()
		{
			pressedThisFrame = pressLatch;
			releasedThisFrame = releaseLatch;
			pressLatch = releaseLatch = false;
			frameDelta = mouse - lastFrameMouse;
			lastFrameMouse = mouse;
			frameKeys.Clear();
			frameKeys.UnionWith(pendingKeys);
			pendingKeys.Clear();
		}

		internal static void EndFrame()
		{
			pressedThisFrame = releasedThisFrame = false;
			frameDelta = Vector3.zero;
			frameKeys.Clear();
		}
	}

	/// <summary>
	/// Key/value store kept in the plain text file Engine.PrefsPath (one "kind key value" line a key, tab-separated,
	/// escaped); rewritten on every change. Missing keys read 0, 0f and "".
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string loadedPath;
		static bool loaded;

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			object v = Get(key);
			return v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key)
		{
			return GetFloat(key, 0f);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object v = Get(key);
			return v is float ? (float)v : defaultValue;
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			object v = Get(key);
			return v is string ? (string)v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value);
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value);
		}

		public static void SetString(string key, string value)
		{
			Set(key, value ?? "");
		}

		public static bool HasKey(string key)
		{
			return Get(key) != null;
		}

		public static void DeleteKey(string key)
		{
			Load();
			if (values.Remove(key))
				Save();
		}

		static object Get(string key)
		{
			Load();
			object v;
			return values.TryGetValue(key, out v) ? v : null;
		}

		static void Set(string key, object value)
		{
			Load();
			values[key] = value;
			Save();
		}

		/// <summary>The next call reads the file again (done on every scene load).</summary>
		internal static void Forget()
		{
			loaded = false;
		}

		/// <summary>Reads the file again whenever Engine.PrefsPath has changed.</summary>
		static void Load()
		{
			if (loaded && loadedPath == Engine.PrefsPath)
				return;
			loaded = true;
			loadedPath = Engine.PrefsPath;
			values.Clear();
			if (loadedPath == null || !File.Exists(loadedPath))
				return;
			foreach (string line in File.ReadAllLines(loadedPath))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				string key = Unescape(parts[1]), text = Unescape(parts[2]);
				if (parts[0] == "int")
					values[key] = int.Parse(text, CultureInfo.InvariantCulture);
				else if (parts[0] == "float")
					values[key] = float.Parse(text, CultureInfo.InvariantCulture);
				else
					values[key] = text;
			}
		}

		static void Save()
		{
			if (loadedPath == null)
				return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in values)
			{
				string kind = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
				string text = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(kind).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(text)).Append('\n');
			}
			File.WriteAllText(loadedPath, sb.ToString());
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length)
				{
					sb.Append(s[i]);
					continue;
				}
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}

	public enum RuntimePlatform
	{
		WindowsPlayer = 2,
		IPhonePlayer = 8,
		Android = 11,
		WP8Player = 26
	}

	public enum SystemLanguage
	{
		English = 10,
		French = 14,
		German = 15,
		Italian = 21,
		Spanish = 34,
		Unknown = 42
	}

	/// <summary>A desktop player whose system language is English.</summary>
	public static class Application
	{
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.WindowsPlayer; }
		}

		public static SystemLanguage systemLanguage
		{
			get { return SystemLanguage.English; }
		}

		/// <summary>Sets Engine.QuitRequested; the start ends the run.</summary>
		public static void Quit()
		{
			Engine.QuitRequested = true;
		}
	}

	public static class Debug
	{
		/// <summary>Prints "[log] message".</summary>
		public static void Log(object message)
		{
			Console.WriteLine("[log] " + (message == null ? "Null" : message.ToString()));
		}
	}

	/// <summary>Returned by asynchronous engine calls; done at once here.</summary>
	public class AsyncOperation : YieldInstruction
	{
	}

	/// <summary>A text file from the Resources folder.</summary>
	public class TextAsset : Object
	{
		readonly string m_Text;

		public TextAsset(string text)
		{
			m_Text = text;
		}

		public string text
		{
			get { return m_Text; }
		}
	}

	/// <summary>Reads text files under Engine.ResourcesPath.</summary>
	public static class Resources
	{
		/// <summary>For TextAsset: the file at path, path.txt or path.json below Engine.ResourcesPath; null when none.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (Engine.ResourcesPath == null || !systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
				return null;
			foreach (string ext in new string[] { "", ".txt", ".json" })
			{
				string file = Path.Combine(Engine.ResourcesPath, path + ext);
				if (File.Exists(file))
				{
					TextAsset asset = new TextAsset(File.ReadAllText(file));
					asset.name = Path.GetFileName(path);
					return asset;
				}
			}
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation();
		}
	}

	/// <summary>Downloads the bytes at a file:// or http(s) URL while it is constructed.</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		byte[] m_Bytes = new byte[0];

		public WWW(string url)
		{
			try
			{
				if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
					m_Bytes = client.GetByteArrayAsync(url).GetAwaiter().GetResult();
				else
					m_Bytes = File.ReadAllBytes(url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url);
			}
			catch (Exception)
			{
				// As in Unity, a failed download leaves no bytes.
			}
		}

		/// <summary>A texture holding the downloaded bytes.</summary>
		public Texture2D texture
		{
			get { return new Texture2D { bytes = m_Bytes }; }
		}

		/// <summary>Lets go of the downloaded bytes.</summary>
		public void Dispose()
		{
			m_Bytes = new byte[0];
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Destroys the objects not kept with DontDestroyOnLoad and builds the registered scene (at the end of the current frame).</summary>
		public static void LoadScene(int sceneBuildIndex)
		{
			Engine.LoadScene(sceneBuildIndex);
		}
	}
}

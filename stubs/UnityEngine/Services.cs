// Stand-in for the Unity engine (UnityEngine): application, scenes, saved settings, resources, the web, input, time and the console.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, Android }

	public enum SystemLanguage { English, Chinese }

	public static class Application
	{
		/// <summary>Set by the host from its first argument.</summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

		public static string loadedLevelName { get { return Engine.sceneName; } }

		public static int loadedLevel { get { return Engine.sceneNames.IndexOf(Engine.sceneName); } }

		/// <summary>The scene switches at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }

		public static void LoadLevel(int index)
		{
			Engine.RequestLoad(index >= 0 && index < Engine.sceneNames.Count ? Engine.sceneNames[index] : index.ToString());
		}

		/// <summary>Null when there is no such scene.</summary>
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(name); }

		/// <summary>Marks the game as quitting: the host then ends.</summary>
		public static void Quit()
		{
			Engine.quitting = true;
			Console.WriteLine("Application.Quit");
		}

		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL " + url); }
	}

	public class AsyncOperation
	{
		public float progress;

		public bool isDone;
	}

	/// <summary>Kept in the file the host names, in memory when none is named.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		static string file;

		/// <summary>Stand-in extra: the host names the file, or null for memory only; what it holds is read.</summary>
		public static void Open(string path)
		{
			file = path;
			values.Clear();
			if (path != null && File.Exists(path))
				foreach (string line in File.ReadAllLines(path).Where(l => l.Contains('=')))
					values[line.Substring(0, line.LastIndexOf('='))] = line.Substring(line.LastIndexOf('=') + 1);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value;
			int result;
			return values.TryGetValue(key, out value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			string value;
			float result;
			return values.TryGetValue(key, out value) && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

		public static void SetFloat(string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

		static void Set(string key, string value)
		{
			values[key] = value;
			if (file != null)
				File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Resources
	{
		/// <summary>The prefab the host registered under that path.</summary>
		public static Object Load(string path) { return Engine.Prefab(path); }
	}

	/// <summary>A real HTTP GET, done when it is made; the ordinary HTTP_PROXY setting applies.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public string text = "", error;

		public byte[] bytes = new byte[0];

		public bool isDone = true;

		public WWW(string url)
		{
			try {
				HttpResponseMessage response = client.GetAsync(url).Result;
				bytes = response.Content.ReadAsByteArrayAsync().Result;
				text = Encoding.UTF8.GetString(bytes);
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			} catch (Exception e) {
				error = e.GetBaseException().Message;
			}
		}

		public void LoadImageIntoTexture(Texture2D texture) { texture.LoadImage(bytes); }
	}

	public enum KeyCode { None, Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	/// <summary>The host sets the input for the next frame; keys, buttons and touches last that frame only.</summary>
	public static class Input
	{
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

		public static bool mouseDown, mouseUp;

		public static Vector3 mousePosition { get; set; }

		public static Touch[] touches { get; set; } = new Touch[0];

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) { return touches[index]; }

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}

		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		internal static void EndFrame()
		{
			keysUp.Clear();
			mouseDown = mouseUp = false;
			touches = new Touch[0];
		}
	}

	/// <summary>Frames run at 30 a second.</summary>
	public static class Time
	{
		public static float deltaTime { get { return 1f / 30; } }

		public static float time { get { return (float)Engine.clock; } }
	}

	public static class Screen
	{
		public static int width { get { return 800; } }

		public static int height { get { return 480; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		/// <summary>Nothing is drawn: there is no renderer.</summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public static class Handheld
	{
		public static void Vibrate() { Console.WriteLine("Handheld.Vibrate"); }
	}
}

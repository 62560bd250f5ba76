// Stand-in for UnityEngine's static services: Time, Input, Screen, Random, Debug, Application and
// PlayerPrefs (kept in a file under persistentDataPath), and the yield instructions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static KeyCode pressed;

		public static bool GetKeyDown(KeyCode key) { return key == pressed; }

		/// <summary>The host presses a key for the next frame.</summary>
		public static void Press(KeyCode key) { pressed = key; }
	}

	public enum ScreenOrientation { Portrait }

	public static class Screen
	{
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
		public static ScreenOrientation orientation { get; set; }
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random();

		/// <summary>min &lt;= x &lt; max.</summary>
		public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min) * 0.999999f; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
		public static void LogException(Exception e) { Console.WriteLine("EXCEPTION: " + e.GetType().Name + ": " + e.Message); }
	}

	public enum SystemLanguage { English, Russian }

	public enum ThreadPriority { Low }

	public static class Application
	{
		public static string dataPath { get; private set; }
		public static string persistentDataPath { get; private set; }
		public static string streamingAssetsPath { get { return "jar:file://" + dataPath + "!/assets"; } }
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static ThreadPriority backgroundLoadingPriority { get; set; }

		/// <summary>The package is DATA_DIR/base.apk; app files live in DATA_DIR/files.</summary>
		internal static void Setup(string dataDir)
		{
			dataPath = Path.Combine(dataDir, "base.apk");
			persistentDataPath = Path.Combine(dataDir, "files");
			Directory.CreateDirectory(persistentDataPath);
		}

		public static void LoadLevel(string name) { Player.RequestLevel(name); }

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Player.quit = true;
		}

		public static void OpenURL(string url) { Debug.Log("Open URL in the browser: " + url); }
	}

	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, string> values = new Dictionary<string, string>();

		internal static void Open(string path)
		{
			file = path;
			values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
		}

		public static string GetString(string key) { return values.TryGetValue(key, out string v) ? v : ""; }

		public static void SetString(string key, string value)
		{
			values[key] = value;
			// Every set writes to disk, whereas Unity saves on PlayerPrefs.Save or at quit.
			File.WriteAllText(file, JsonSerializer.Serialize(values));
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame
	{
	}
}

// Stand-in for Unity's Time, Application, PlayerPrefs, Debug, Input, Social and the
// UnityEngine.SceneManagement namespace (see ../../../shared/STANDIN.md).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static double timeDouble;

		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime => Engine.FrameTime;
		public static float time => (float)timeDouble;

		internal static void Advance()
		{
			deltaTime = Engine.FrameTime * timeScale;
			timeDouble += deltaTime;
		}

		internal static void Reset()
		{
			timeDouble = 0;
			timeScale = 1f;
			deltaTime = 0;
		}
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		public static int targetFrameRate;

		/// <summary>The scene is loaded at the end of the frame.</summary>
		public static void LoadLevel(string name) => Engine.RequestScene(name);

		/// <summary>There is no browser here: the address is printed.</summary>
		public static void OpenURL(string url) => Console.WriteLine("open URL: " + url);
	}

	/// <summary>
	/// Kept in memory; read from and written to a file when the host names one with Use.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		static readonly Dictionary<string, string> strings = new Dictionary<string, string>();
		static string file;

		public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
		public static string GetString(string key) => strings.TryGetValue(key, out string v) ? v : "";
		public static bool HasKey(string key) => ints.ContainsKey(key) || strings.ContainsKey(key);

		public static void SetInt(string key, int value) { ints[key] = value; Save(); }
		public static void SetString(string key, string value) { strings[key] = value; Save(); }

		/// <summary>Stand-in's own: the file the values are read from and saved to.</summary>
		public static void Use(string path)
		{
			file = path;
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				if (parts[0] == "i") ints[parts[1]] = int.Parse(parts[2]);
				else strings[parts[1]] = parts[2];
			}
		}

		public static void Save()
		{
			if (file == null) return;
			var lines = new List<string>();
			foreach (var kv in ints) lines.Add("i\t" + kv.Key + "\t" + kv.Value);
			foreach (var kv in strings) lines.Add("s\t" + kv.Key + "\t" + kv.Value);
			File.WriteAllLines(file, lines);
		}

		internal static void Reset()
		{
			ints.Clear();
			strings.Clear();
			file = null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine(message);
	}

	/// <summary>No keyboard here: axes read 0 and buttons false unless the host sets them.</summary>
	public static class Input
	{
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<string> buttonsDown = new HashSet<string>();

		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
		public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
	}

	/// <summary>There is no achievements service here: it says so.</summary>
	public static class Social
	{
		public static void ShowAchievementsUI() => Console.WriteLine("achievements: no achievements service here");
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Only its namespace is used, by `using` lines.</summary>
	public static class SceneManager { }
}

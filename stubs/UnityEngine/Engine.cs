// Stand-in for the Unity engine's static services: log, time, screen, input, application,
// player preferences and resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		LinuxPlayer = 13
	}

	public class HideInInspector : Attribute
	{
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		public static int width
		{
			get { return 1280; }
		}

		public static int height
		{
			get { return 720; }
		}
	}

	/// <summary>
	/// The host sets the buttons and the pointer from its touch commands.
	/// </summary>
	public static class Input
	{
		public static bool[] m_buttons = new bool[3];

		public static Vector3 mousePosition { get; set; }

		public static bool GetMouseButton(int button)
		{
			return m_buttons[button];
		}
	}

	public static class Application
	{
		private static string m_persistentDataPath = ".";

		/// <summary>
		/// Set by the host; the player preferences are read again from the new folder.
		/// </summary>
		public static string persistentDataPath
		{
			get { return m_persistentDataPath; }
			set
			{
				m_persistentDataPath = value;
				PlayerPrefs.m_values = null;
			}
		}

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.LinuxPlayer; }
		}

		/// <summary>
		/// There is no browser: the address is printed.
		/// </summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}

		public static void LoadLevel(string name)
		{
			Host.LoadScene(name);
		}
	}

	/// <summary>
	/// Kept as "key=value" lines in prefs.txt under persistentDataPath, written on each change.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> m_values = null;

		private static string path
		{
			get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); }
		}

		private static Dictionary<string, string> values
		{
			get
			{
				if (m_values == null)
				{
					m_values = new Dictionary<string, string>();
					if (File.Exists(path))
					{
						foreach (string line in File.ReadAllLines(path))
						{
							int i = line.IndexOf('=');
							if (i > 0)
							{
								m_values[line.Substring(0, i)] = line.Substring(i + 1);
							}
						}
					}
				}
				return m_values;
			}
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static string GetString(string key)
		{
			string v;
			return values.TryGetValue(key, out v) ? v : string.Empty;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int v;
			return int.TryParse(GetString(key), out v) ? v : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in values)
			{
				lines.Add(kv.Key + "=" + kv.Value);
			}
			File.WriteAllLines(path, lines);
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>
	/// Loads from Resources/ beside the program: .txt and .xml give a TextAsset, .prefab an inactive
	/// blank GameObject, .wav a blank AudioClip; no file gives null.
	/// </summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			foreach (string ext in new string[] { ".txt", ".xml" })
			{
				if (File.Exists(file + ext))
				{
					TextAsset ta = new TextAsset();
					ta.name = name;
					ta.text = File.ReadAllText(file + ext);
					return ta;
				}
			}
			if (File.Exists(file + ".prefab"))
			{
				GameObject go = new GameObject(name, false);
				go.m_active = false;
				return go;
			}
			if (File.Exists(file + ".wav"))
			{
				return AudioClip.Create(name, 0, 1, 44100, false);
			}
			return null;
		}
	}
}

// Stand-in for the engine's static services: Time, Screen, Input, Application, SystemInfo, Debug,
// Shader, PlayerPrefs (kept in a file), WWW (a real HTTP GET) and the Android bridge classes, which
// are never reached here since the platform is not Android.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale = 1;

		internal static void step(float realSeconds)
		{
			unscaledDeltaTime = realSeconds;
			deltaTime = realSeconds * timeScale;
			time += deltaTime;
		}
		internal static void reset() { time = deltaTime = unscaledDeltaTime = 0; timeScale = 1; }
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static Vector3 mousePosition;
		/// <summary>The keys the host holds down.</summary>
		public static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public static int targetFrameRate;
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }
		public static void Quit() { Console.WriteLine("application: quit"); EngineHost.quit = true; }
	}

	public static class SystemInfo
	{
		/// <summary>The same on every run on one machine.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string machine = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
				return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(machine))).ToLowerInvariant();
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
	}

	public static class Shader
	{
		public static void WarmupAllShaders() { }
	}

	/// <summary>
	/// Ints, floats and strings are kept apart by type: a key holds one of them. Loaded when the
	/// scene loads and written by Save, from the file PLAYERPREFS_PATH names, else playerprefs.txt.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();

		static string path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt"; } }

		static T get<T>(string key, T defaultValue) { return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return get(key, defaultValue); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteKey(string key) { values.Remove(key); }

		public static void Save()
		{
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in values)
			{
				string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
				text.Append(type + "\t" + pair.Key + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture) + "\n");
			}
			File.WriteAllText(path, text.ToString());
		}

		internal static void load()
		{
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t', 3);
				if (parts.Length < 3) continue;
				if (parts[0] == "int") values[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
				else if (parts[0] == "float") values[parts[1]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
				else values[parts[1]] = parts[2];
			}
		}
	}

	/// <summary>An HTTP GET in the background, through the machine's proxy settings; error stays null on success.</summary>
	public class WWW
	{
		volatile bool done;
		public bool isDone { get { return done; } }
		public string error;

		public WWW(string url)
		{
			Task.Run(async () =>
			{
				try
				{
					using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
					using (HttpResponseMessage response = await client.GetAsync(url))
						if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (Exception e) { error = e.Message; }
				done = true;
			});
		}

		/// <summary>Escapes every character but letters, digits and -._~; a space becomes "+".</summary>
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
	}

	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className) { throw new PlatformNotSupportedException("Android only"); }
		public T GetStatic<T>(string fieldName) { throw new PlatformNotSupportedException("Android only"); }
		public T Call<T>(string methodName, params object[] args) { throw new PlatformNotSupportedException("Android only"); }
		public void Call(string methodName, params object[] args) { throw new PlatformNotSupportedException("Android only"); }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
	public delegate void AndroidJavaRunnable();
}

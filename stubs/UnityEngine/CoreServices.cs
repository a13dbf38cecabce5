// Stands in for Unity's Time, Debug, Application, SceneManager, Resources and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		static float scaledDelta, unscaledDelta, now, realtime;
		internal static float fixedAccumulator;

		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get { return Engine.inFixedUpdate ? Engine.FixedStep : scaledDelta; } }
		public static float unscaledDeltaTime { get { return unscaledDelta; } }
		/// <summary>
		/// Inside a fixed step this stub still gives the frame's time, where Unity gives the
		/// fixed-step time.
		/// </summary>
		public static float time { get { return now; } }
		public static float realtimeSinceStartup { get { return realtime; } }
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			unscaledDelta = dt;
			// The step is not capped, so a long frame passes on in full, where Unity limits
			// deltaTime to Time.maximumDeltaTime.
			scaledDelta = dt * timeScale;
			now += scaledDelta;
			realtime += dt;
			frameCount++;
		}

		internal static void Reset()
		{
			scaledDelta = unscaledDelta = now = realtime = fixedAccumulator = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log.Add(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// A warning is stored as plain text, as Log stores it, where Unity logs it as a warning.
		/// </summary>
		public static void LogWarning(object message) { Log(message); }
		public static void LogError(object message) { Log("Error: " + message); }
		/// <summary>
		/// Nothing is drawn in this stub; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return Engine.Platform; } }
		public static int loadedLevel { get { return Engine.loadedScene; } }

		public static void Quit() { Engine.Quit(); }
		public static void LoadLevel(int index) { Engine.RequestScene(index); }
	}

	public static class Resources
	{
		internal static readonly List<KeyValuePair<string, Object>> registered = new List<KeyValuePair<string, Object>>();
		static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

		/// <summary>The folder TextAssets are read from: the copied Resources folder beside the program.</summary>
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>Host side: puts an asset (a prefab built with Engine.BuildPrefab, or any other) under a Resources path.</summary>
		public static void Register(string path, Object asset)
		{
			asset.isAsset = true;
			registered.Add(new KeyValuePair<string, Object>(path, asset));
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type type)
		{
			Object asset = registered.Where(r => r.Key == path && type.IsInstanceOfType(r.Value)).Select(r => r.Value).FirstOrDefault();
			if (asset != null)
				return asset;
			if (type.IsAssignableFrom(typeof(TextAsset)))
			{
				TextAsset text = ReadText(path);
				if (text != null || type == typeof(TextAsset))
					return text;
			}
			if (type == typeof(Object) || type == typeof(GameObject) || type.IsAbstract || typeof(Component).IsAssignableFrom(type))
				return null;
			// Where nothing is registered or read from disk, this stub makes and keeps one
			// placeholder per type and path (a 64 by 64 Texture2D for textures), where Unity
			// returns null.
			if (!placeholders.TryGetValue(type.Name + ":" + path, out asset))
			{
				asset = type.IsAssignableFrom(typeof(Texture2D)) ? new Texture2D(64, 64) : (Object)Activator.CreateInstance(type, true);
				asset.name = Path.GetFileName(path);
				asset.isAsset = true;
				placeholders[type.Name + ":" + path] = asset;
			}
			return asset;
		}

		static TextAsset ReadText(string path)
		{
			string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir))
				return null;
			string file = Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)).OrderBy(f => f).FirstOrDefault();
			if (file == null)
				return null;
			return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
		}

		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }

		public static Object[] LoadAll(string path, Type type)
		{
			string prefix = path.TrimEnd('/') + "/";
			List<Object> found = registered.Where(r => (r.Key == path || r.Key.StartsWith(prefix)) && type.IsInstanceOfType(r.Value)).Select(r => r.Value).ToList();
			string dir = Path.Combine(Root, path);
			if (type.IsAssignableFrom(typeof(TextAsset)) && Directory.Exists(dir))
				foreach (string file in Directory.GetFiles(dir).OrderBy(f => f))
					found.Add(new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) });
			return found.ToArray();
		}

		/// <summary>
		/// Nothing is unloaded in this stub; Unity frees assets no longer in use.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }
		public static void UnloadAsset(Object assetToUnload) { }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string[]> values;

		/// <summary>The file the values are kept in; a host or test may point it elsewhere.</summary>
		public static string FilePath = Path.Combine(AppContext.BaseDirectory, "playerprefs.json");

		static Dictionary<string, string[]> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)) : new Dictionary<string, string[]>();
				return values;
			}
		}

		internal static void Forget() { values = null; }

		static string Get(string key, string type) { return Values.TryGetValue(key, out string[] v) && v[0] == type ? v[1] : null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void SetInt(string key, int value) { Values[key] = new[] { "i", value.ToString(System.Globalization.CultureInfo.InvariantCulture) }; }
		public static void SetFloat(string key, float value) { Values[key] = new[] { "f", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture) }; }
		public static void SetString(string key, string value) { Values[key] = new[] { "s", value }; }
		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, "i"); return v == null ? defaultValue : int.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static float GetFloat(string key, float defaultValue = 0f) { string v = Get(key, "f"); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, "s") ?? defaultValue; }

		public static void Save()
		{
			if (values == null)
				return;
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single }

	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return Engine.RequestScene(sceneBuildIndex); }
	}
}

// Stand-in for Unity's static services (Time, Input, Random, Debug, PlayerPrefs, Resources,
// Application, SceneManager): clocks advance by the frames the host runs, PlayerPrefs is kept in
// a plain file between runs, Resources reads the JSON prefabs copied beside the build.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float unscaledDeltaTime;
		public static float timeScale = 1;
		public static float realtimeSinceStartup;
		internal static double now;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		static bool held, heldBefore;
		public static bool GetMouseButton(int button) => held;
		public static bool GetMouseButtonDown(int button) => held && !heldBefore;
		public static bool GetMouseButtonUp(int button) => !held && heldBefore;

		/// <summary>Set by the host before a frame: where the pointer is and whether button 0 is held.</summary>
		public static void SetMouse(Vector3 position, bool pressed)
		{
			mousePosition = position;
			held = pressed;
		}
		internal static void EndFrame() => heldBefore = held;
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static void InitState(int seed) => random = new System.Random(seed);
		public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	/// <summary>Kept in one plain file, PlayerPrefs.txt in the folder the game is started from, a line a key: "int Level 18", "float Unit1_RATE 3".</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(file))
					foreach (string[] words in File.ReadAllLines(file).Select(line => line.Split(' ', StringSplitOptions.RemoveEmptyEntries)).Where(words => words.Length == 3))
						values[words[1]] = words[0] == "float" ? float.Parse(words[2], CultureInfo.InvariantCulture) : (object)int.Parse(words[2]);
				return values;
			}
		}

		internal static void Reload() => values = null;

		static void Save() =>
			File.WriteAllLines(file, Values.Select(pair => (pair.Value is float ? "float " : "int ") + pair.Key + " " + Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Values[key] = value; Save(); }
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}

	public static class Resources
	{
		internal static bool loading;
		static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

		/// <summary>Reads Resources/&lt;path&gt;.json: the components to add, each with its field values, and an optional layer name.</summary>
		public static Object Load(string path, Type type)
		{
			if (!loaded.TryGetValue(path, out GameObject prefab))
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
				if (!File.Exists(file)) return null;
				loading = true;
				try { prefab = new GameObject(Path.GetFileName(path)); }
				finally { loading = false; }
				foreach (JsonProperty part in JsonDocument.Parse(File.ReadAllText(file)).RootElement.EnumerateObject())
				{
					if (part.Name == "layer") { prefab.layer = LayerMask.NameToLayer(part.Value.GetString()); continue; }
					Type componentType = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
						.First(t => t.Name == part.Name && typeof(Component).IsAssignableFrom(t));
					Component c = prefab.AddComponent(componentType);
					foreach (JsonProperty field in part.Value.EnumerateObject())
					{
						FieldInfo f = componentType.GetField(field.Name);
						f.SetValue(c, JsonSerializer.Deserialize(field.Value.GetRawText(), f.FieldType, new JsonSerializerOptions { IncludeFields = true }));
					}
				}
				loaded[path] = prefab;
			}
			return type == typeof(Transform) ? prefab.transform : (Object)prefab;
		}
	}

	public static class Application
	{
		public static void LoadLevel(int index) => Player.RequestScene(index);
		public static void LoadLevel(string name) => Player.RequestScene(name);
	}

	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> { ["Default"] = 0 };
		/// <summary>Each new name gets the next free user layer, from 8 up.</summary>
		public static int NameToLayer(string name)
		{
			if (!layers.TryGetValue(name, out int layer)) layers[name] = layer = layers.Count + 7;
			return layer;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string name) => Player.RequestScene(name);
	}
}

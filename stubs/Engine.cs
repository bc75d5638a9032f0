// Stand-in for the Unity engine: time, screen, input fed by the host, scenes asked for, saved
// preferences, the log and the project's Resources folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class Time {
		/// <summary>The frame's time times timeScale.</summary>
		public static float deltaTime { get; internal set; }
		/// <summary>Scaled seconds since the host began.</summary>
		public static float time { get; internal set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 720;
		public static bool showCursor = true;
		public static bool lockCursor;
	}

	public enum TouchPhase {
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch {
		public int fingerId { get; set; }
		/// <summary>Screen pixels, y counting up from the bottom.</summary>
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode {
		None,
		Return,
		Escape,
		Space,
		UpArrow,
		RightArrow,
		LeftArrow,
		A,
		D,
		L,
		R,
		S,
		W
	}

	/// <summary>Keys, mouse and touches as the host last set them; "down" and "up" last one frame.</summary>
	public static class Input {
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		internal static bool mouseHeld;
		internal static bool mouseDown;
		internal static bool mouseUp;
		internal static List<Touch> current = new List<Touch>();

		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get { return current.ToArray(); } }
		public static int touchCount { get { return current.Count; } }
		public static bool anyKeyDown { get { return down.Count > 0 || mouseDown; } }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetKeyDown(string name) { return down.Contains(Key(name)); }

		/// <summary>Key names as the engine spells them: letters, "left", "right", "space",
		/// "return", "escape".</summary>
		internal static KeyCode Key(string name) {
			switch (name) {
			case "left": return KeyCode.LeftArrow;
			case "right": return KeyCode.RightArrow;
			}
			KeyCode key;
			if (Enum.TryParse(name, true, out key)) {
				return key;
			}
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		/// <summary>"Horizontal": 1 while right or D is held, -1 while left or A is held.</summary>
		public static float GetAxis(string axisName) {
			if (axisName != "Horizontal") {
				throw new ArgumentException("Input Axis " + axisName + " is not setup.");
			}
			float value = 0f;
			if (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D)) {
				value += 1f;
			}
			if (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A)) {
				value -= 1f;
			}
			return value;
		}
	}

	/// <summary>Scenes are built by the host; a load is kept as the scene asked for.</summary>
	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(int index) {
			Host.levelAsked = index;
			Host.levelNameAsked = null;
		}

		public static void LoadLevel(string name) {
			Host.levelAsked = null;
			Host.levelNameAsked = name;
		}

		public static void Quit() { Host.quit = true; }
		public static void OpenURL(string url) { Host.urls.Add(url); }
	}

	/// <summary>One value per key, with its type: a get of a missing key, or of a key that holds
	/// another type, gives the default.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue) {
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
		internal static Dictionary<string, object> All() { return new Dictionary<string, object>(values); }
		/// <summary>The values are kept in memory for as long as the process runs.</summary>
		public static void Save() { }
	}

	public static class Debug {
		public static void Log(object message) { Host.log.Add(message == null ? "Null" : message.ToString()); }
	}

	/// <summary>Loads from the project's Resources folder, copied beside the build: textures from
	/// PNG, clips from WAV, game objects from .prefab (JSON). Null for what isn't there.</summary>
	public static class Resources {
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path, Type systemTypeInstance) {
			string extension = typeof(Texture).IsAssignableFrom(systemTypeInstance) ? ".png"
				: systemTypeInstance == typeof(AudioClip) ? ".wav"
				: systemTypeInstance == typeof(GameObject) ? ".prefab" : null;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
			Object asset;
			if (extension == null || !File.Exists(file)) {
				return null;
			}
			if (!loaded.TryGetValue(file, out asset)) {
				asset = extension == ".png" ? LoadTexture(file) : extension == ".wav" ? LoadClip(file) : LoadPrefab(file);
				asset.name = Path.GetFileName(path);
				loaded[file] = asset;
			}
			return asset;
		}

		static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }

		/// <summary>The size comes from the PNG header.</summary>
		static Texture2D LoadTexture(string file) {
			byte[] png = File.ReadAllBytes(file);
			return new Texture2D(BigEndian(png, 16), BigEndian(png, 20));
		}

		/// <summary>The length is the data chunk's bytes over the bytes per second of the format chunk.</summary>
		static AudioClip LoadClip(string file) {
			byte[] wav = File.ReadAllBytes(file);
			int bytesPerSecond = 0, dataBytes = 0;
			for (int at = 12; at + 8 <= wav.Length; at += 8 + BitConverter.ToInt32(wav, at + 4)) {
				string id = System.Text.Encoding.ASCII.GetString(wav, at, 4);
				if (id == "fmt ") {
					bytesPerSecond = BitConverter.ToInt32(wav, at + 16);
				} else if (id == "data") {
					dataBytes = BitConverter.ToInt32(wav, at + 4);
				}
			}
			return new AudioClip { length = (float)dataBytes / bytesPerSecond };
		}

		/// <summary>{"name", "children": [...], "components": {"Type": {"field": value}}}; a Rect
		/// is given as [x, y, width, height].</summary>
		static GameObject LoadPrefab(string file) {
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file))) {
				return Build(doc.RootElement, null);
			}
		}

		static GameObject Build(JsonElement e, Transform parent) {
			GameObject go = new GameObject(e.GetProperty("name").GetString(), false, false);
			go.transform.Attach(parent);
			JsonElement part;
			if (e.TryGetProperty("components", out part)) {
				foreach (JsonProperty c in part.EnumerateObject()) {
					Component k = go.AddComponent(typeof(GameObject).Assembly.GetType("UnityEngine." + c.Name, true));
					foreach (JsonProperty field in c.Value.EnumerateObject()) {
						JsonElement v = field.Value;
						k.GetType().GetField(field.Name).SetValue(k, v.ValueKind == JsonValueKind.Array
							? (object)new Rect(v[0].GetSingle(), v[1].GetSingle(), v[2].GetSingle(), v[3].GetSingle())
							: v.GetSingle());
					}
				}
			}
			if (e.TryGetProperty("children", out part)) {
				foreach (JsonElement child in part.EnumerateArray()) {
					Build(child, go.transform);
				}
			}
			return go;
		}
	}
}

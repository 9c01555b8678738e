// Stand-in for the Unity engine (not Unity itself): Time, Input, Application, PlayerPrefs, Debug,
// Screen, GUI, RenderSettings, Gizmos and LayerMask, fed by the host through Engine.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static bool button, wasButton, keyUp;
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// The button index is ignored here, and GetKeyUp ignores its key, so every button or key
		/// reads the one host state. Unity tracks each of them separately.
		/// </summary>
		public static bool GetMouseButtonDown(int b) { return button && !wasButton; }
		public static bool GetMouseButton(int b) { return button; }
		public static bool GetMouseButtonUp(int b) { return !button && wasButton; }
		public static bool GetKeyUp(KeyCode key) { return keyUp; }
	}

	public enum SystemLanguage { English, Japanese, Chinese }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static SystemLanguage systemLanguage { get { return Engine.language; } }
		public static string persistentDataPath { get { return Engine.dataPath; } }
		public static int targetFrameRate;

		// Hands over to the host's scene loader at the end of the frame.
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void Quit() { Engine.Quit(); }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	// Kept in a file under persistentDataPath: Save writes it, the next start reads it.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();
		static string FilePath { get { return Path.Combine(Engine.dataPath, "PlayerPrefs.json"); } }

		internal static void Load()
		{
			values = File.Exists(FilePath)
				? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
				: new Dictionary<string, JsonElement>();
		}

		static void Set(string key, object v) { values[key] = JsonSerializer.SerializeToElement(v); }

		public static int GetInt(string key)
		{
			return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int i) ? i : 0;
		}
		public static float GetFloat(string key)
		{
			return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : 0f;
		}
		public static string GetString(string key)
		{
			return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : string.Empty;
		}
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }
		public static void DeleteAll() { values.Clear(); }

		public static void Save()
		{
			Directory.CreateDirectory(Engine.dataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft }

	public static class Screen
	{
		/// <summary>
		/// Fixed values in this stub, unlike Unity, which reports the real screen size.
		/// </summary>
		public static int width = 1920, height = 1080;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}

	// Immediate-mode GUI: a Button is true when the host clicked its label (or its first line).
	public static class GUI
	{
		internal static string clicked;
		internal static List<string> drawn = new List<string>();

		public static bool Button(Rect position, string text)
		{
			drawn.Add(text);
			if (clicked == null || (text != clicked && text.Split('\n')[0] != clicked)) return false;
			clicked = null;
			return true;
		}
		public static void Box(Rect position, string text) { }
		/// <summary>
		/// Returns the position unchanged, so the view never scrolls here. Unity moves it with user
		/// input.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
		public static void EndScrollView() { }
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
		public static Material skybox;
	}

	public static class Gizmos
	{
		public static void DrawIcon(Vector3 center, string name) { }
	}

	public static class LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Camera", "Pockle" };
		public static int NameToLayer(string layerName) { return System.Array.IndexOf(names, layerName); }
	}
}

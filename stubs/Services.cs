// Stand-in for the Unity engine's services: time, input that the host sets for a frame, the
// application, PlayerPrefs in memory, Random, Debug, Resources, scene loading and remote settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { C, F, G, H, V, Y, Escape }
	public enum SystemLanguage { English, Portuguese, Spanish }
	public enum RuntimePlatform { LinuxPlayer, Android }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public static class Time
	{
		public static float deltaTime, timeScale = 1;
		internal static float time;
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>The host sets the keys pressed down or released this frame, the axes, the mouse and the touches.</summary>
	public static class Input
	{
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly List<Touch> touches = new List<Touch>();
		public static Vector3 mousePosition;
		public static bool mouseHeld;

		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
		/// <summary>
		/// Only button 0 can be held here, so GetMouseButton is false for any other button, unlike
		/// Unity.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static RuntimePlatform platform;
		public static SystemLanguage systemLanguage;
		public static bool quitRequested;
		/// <summary>
		/// Quit only records the request here, while Unity closes the player.
		/// </summary>
		public static void Quit() => quitRequested = true;
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static string GetString(string key) => prefs.GetValueOrDefault(key) as string ?? "";
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		/// <summary>
		/// The float Range here never returns max, while Unity's float Range can return it.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine(message);
	}

	public class ResourceRequest
	{
		internal string file;
		internal int frames;
		public float progress => Math.Min(1f, frames / 3f);
		public bool isDone => frames >= 3;
		public Object asset { get; internal set; }
	}

	/// <summary>Loads Resources/&lt;path&gt;.prefab shipped beside the program, over three frames.</summary>
	public static class Resources
	{
		internal static readonly List<ResourceRequest> loading = new List<ResourceRequest>();

		public static ResourceRequest LoadAsync(string path)
		{
			var r = new ResourceRequest { file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab") };
			loading.Add(r);
			return r;
		}

		internal static void Step()
		{
			foreach (ResourceRequest r in loading.ToArray())
				if (++r.frames >= 3)
				{
					loading.Remove(r);
					if (File.Exists(r.file))
					{
						// The asset here is an empty object named after the file, whatever the
						// prefab holds, while Unity loads the prefab's contents.
						var asset = new GameObject(Path.GetFileNameWithoutExtension(r.file));
						Engine.scene.Remove(asset);
						r.asset = asset;
					}
				}
		}
	}

	/// <summary>The remote settings service: the host completes a fetch with its values.</summary>
	public static class RemoteSettings
	{
		public static event Action<bool, bool, int> Completed;
		static Dictionary<string, bool> values = new Dictionary<string, bool>();

		public static bool GetBool(string key) => values.GetValueOrDefault(key);

		public static void Complete(bool wasUpdatedFromServer, int serverResponse, Dictionary<string, bool> fetched)
		{
			bool changed = fetched.Any(v => GetBool(v.Key) != v.Value);
			values = fetched;
			Completed?.Invoke(wasUpdatedFromServer, changed, serverResponse);
		}

		internal static void Reset()
		{
			Completed = null;
			values = new Dictionary<string, bool>();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>The current scene's objects end after the frame that loads; the host builds the named scene.</summary>
	public static class SceneManager
	{
		public static string loadedScene;
		internal static bool loading;

		public static void LoadScene(string sceneName)
		{
			loadedScene = sceneName;
			loading = true;
		}
	}
}

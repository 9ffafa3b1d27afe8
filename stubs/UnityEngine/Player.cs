// Stand-in for Unity's player services: time, input, screen, log, scene loading, prefs and resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		internal static double now;
	}

	public enum KeyCode
	{
		A, D, S, W
	}

	public static class Input
	{
		public static Vector3 acceleration;

		public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
		public static bool GetKeyUp(KeyCode key) => Host.keysUp.Contains(key);
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1920 by 1080, whereas Unity reports the real screen or window size.
		/// </summary>
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message is Exception e ? e.GetType().Name + ": " + e.Message + e.StackTrace?.Split('\n')[0] : message);
		/// <summary>
		/// Prints the same as Log, whereas Unity records it as an error.
		/// </summary>
		public static void LogError(object message) => Log(message);
	}

	public static class Application
	{
		public static string loadedLevelName => Host.loadedScene;

		/// <summary>
		/// The load takes effect at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name) => Host.pendingScene = name;
		public static void LoadLevel(int index) => LoadLevel(Host.sceneNames[index]);
	}

	public static class Resources
	{
		public static Object Load(string path) => Host.prefabs.TryGetValue(path, out var prefab) ? prefab : null;
	}

	/// <summary>
	/// Kept in a plain key=value file, written at each change.
	/// </summary>
	public static class PlayerPrefs
	{
		static string file = "playerprefs.txt";
		static Dictionary<string, string> values;

		public static string path
		{
			get => file;
			set
			{
				file = value;
				values = null;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) => int.Parse(Get(key) ?? defaultValue.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
		public static float GetFloat(string key, float defaultValue = 0f) => float.Parse(Get(key) ?? defaultValue.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
		public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
		public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

		static Dictionary<string, string> Values()
		{
			return values ??= File.Exists(file) ? File.ReadLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}

		static string Get(string key) => Values().TryGetValue(key, out var value) ? value : null;

		static void Set(string key, string value)
		{
			Values()[key] = value;
			File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		/// <summary>
		/// There is no audio device: playing only marks the source.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	public class Animator : Behaviour
	{
	}

	public class Material : Object
	{
		public Material(string name)
		{
			this.name = name;
		}
	}

	public class Renderer : Component
	{
		public Material material;
	}

	/// <summary>
	/// A plain perspective projection over the whole screen.
	/// </summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public int cullingMask = -1;

		float Height(float depth) => depth * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
		static float Aspect => (float)Screen.width / Screen.height;

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = Height(v.z);
			return new Vector3((v.x / h / Aspect + 1f) * Screen.width / 2f, (v.y / h + 1f) * Screen.height / 2f, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = Height(position.z);
			var v = new Vector3((position.x * 2f / Screen.width - 1f) * h * Aspect, (position.y * 2f / Screen.height - 1f) * h, position.z);
			return transform.position + transform.rotation * v;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Application.LoadLevel(sceneName);
	}
}

// Stand-in for the Unity engine's devices, headless: camera, lights, sound, animation, input,
// screen, saved preferences, application and log. What would be seen or heard is written as one
// log line instead, so that a run can be followed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>
		/// Here Camera.main is the first enabled camera among the loaded objects, whatever its tag;
		/// Unity's Camera.main takes the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => Host.Objects().Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		/// <summary>The ray from the camera through a screen point, in perspective.</summary>
		public Ray ScreenPointToRay(Vector3 pos)
		{
			float tan = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			var dir = new Vector3((2 * pos.x / Screen.width - 1) * tan * Screen.width / Screen.height, (2 * pos.y / Screen.height - 1) * tan, 1);
			return new Ray(transform.position, transform.rotation * dir);
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class MeshRenderer : Component
	{
		public bool enabled = true;
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		float level = 1;

		/// <summary>Kept between 0 and 1, as the engine does.</summary>
		public float volume
		{
			get => level;
			set => level = Mathf.Clamp01(value);
		}

		public void Play() => Sound(clip, 1);
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => Sound(clip, volumeScale);

		void Sound(AudioClip c, float scale) => Debug.Log(string.Format(CultureInfo.InvariantCulture,
			"sound {0} at volume {1:0.##}{2}", c?.name, volume * scale, AudioListener.pause ? " (silent: audio paused)" : ""));
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		/// <summary>The last trigger set, for the host to show.</summary>
		public string trigger;

		public void SetTrigger(string name)
		{
			trigger = name;
			Debug.Log($"{gameObject.name} animates {name}");
		}
	}

	/// <summary>
	/// Only three keys exist in this stub; Unity's KeyCode names every key, so other key names fail
	/// to parse here.
	/// </summary>
	public enum KeyCode { UpArrow, RightArrow, LeftArrow }

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) => Host.keys.Contains(key);
		public static int touchCount => Host.touches.Count;
		public static Touch GetTouch(int index) => Host.touches[index];
		public static Touch[] touches => Host.touches.ToArray();
	}

	public enum ScreenOrientation { Portrait }

	/// <summary>A portrait phone's screen.</summary>
	public static class Screen
	{
		/// <summary>
		/// Fixed at 1080 × 1920 in this stub; Unity reports the real screen or window size.
		/// </summary>
		public static int width => 1080;
		public static int height => 1920;
		public static ScreenOrientation orientation { get; set; }
	}

	/// <summary>Typed values by key, written to a file at every change once Load has named it.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		public static void Load(string path)
		{
			file = path;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t', 3)))
				values[p[0]] = p[1] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture)
					: p[1] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
		}

		static void Set(string key, object value)
		{
			values[key] = value;
			if (file == null) return;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			File.WriteAllLines(file, values.Select(v => string.Join("\t", v.Key,
				v.Value is int ? "i" : v.Value is float ? "f" : "s", Convert.ToString(v.Value, CultureInfo.InvariantCulture))));
		}

		static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);

		public static void DeleteAll()
		{
			values.Clear();
			if (file != null && File.Exists(file)) File.Delete(file);
		}
	}

	/// <summary>
	/// Only two log types exist here; Unity also has Warning, Assert and Exception.
	/// </summary>
	public enum LogType { Error, Log }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;

		internal static void Send(object message, LogType type) => logMessageReceived?.Invoke(message?.ToString(), "", type);

		public static void OpenURL(string url) => Debug.Log("open " + url);

		/// <summary>Also ends the host's loop.</summary>
		public static void Quit()
		{
			Debug.Log("quit");
			Host.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Application.Send(message, LogType.Log);
		public static void LogError(object message) => Application.Send(message, LogType.Error);
	}
}

// Stand-in for the Unity engine (no rendering, physics or sound): time, screen, settings, logging,
// cameras, textures and audio, and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>Scaled time since the start, for WaitForSeconds.</summary>
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		/// <summary>Runs on the simulated clock, so runs repeat.</summary>
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		public static int GetInt(string key) => Engine.prefs.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) => Engine.prefs[key] = value;
		public static bool HasKey(string key) => Engine.prefs.ContainsKey(key);
		public static void DeleteAll() => Engine.prefs.Clear();
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static LogCallback logMessageReceived;
		/// <summary>No browser here: the address is logged.</summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}

	public static class Debug
	{
		public static void Log(object message) => Write(message?.ToString(), "", LogType.Log);

		internal static void Write(string condition, string stackTrace, LogType type)
		{
			Console.WriteLine(type == LogType.Log ? condition : type + ": " + condition);
			Application.logMessageReceived?.Invoke(condition, stackTrace, type);
		}
	}

	/// <summary>Render() draws nothing.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public RenderTexture targetTexture;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
		/// <summary>The active camera whose object is tagged MainCamera.</summary>
		public static Camera main => Engine.objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>();
		public void Render() { }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	/// <summary>Holds no pixels.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	/// <summary>No sound here: Play() logs what plays.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public void Play() => Debug.Log("Plays " + clip?.name + (loop ? " in a loop" : ""));
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class HideInInspector : Attribute { }

	public class SerializeField : Attribute { }
}

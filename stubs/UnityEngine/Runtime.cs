// Stand-in for Unity's Time, Input, Application, Screen, Debug and Handheld: the host (player/ or a
// test) advances time and says what is pressed this frame; what a device would show is printed.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float realtimeSinceStartup { get { return time; } }
		public static float timeScale = 1f;

		internal static void Advance(float dt)
		{
			deltaTime = dt;
			time += dt;
		}
		internal static void Reset() { time = 0; deltaTime = 0; timeScale = 1f; }
	}

	public enum KeyCode { None = 0, Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
		static bool s_anyDown;
		static readonly bool[] s_mouseDown = new bool[3], s_mouse = new bool[3], s_mouseUp = new bool[3];
		static readonly List<Touch> s_touches = new List<Touch>();

		public static Vector3 mousePosition { get; set; }

		public static bool anyKeyDown { get { return s_anyDown || s_mouseDown[0]; } }
		public static bool anyKey { get { return s_anyDown || s_held.Count > 0 || s_mouse[0]; } }
		public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
		public static bool GetMouseButtonDown(int b) { return s_mouseDown[b]; }
		public static bool GetMouseButton(int b) { return s_mouse[b]; }
		public static bool GetMouseButtonUp(int b) { return s_mouseUp[b]; }
		public static int touchCount { get { return s_touches.Count; } }
		public static Touch GetTouch(int i) { return s_touches[i]; }

		/// <summary>Host side: a key pressed this frame (None: any key).</summary>
		public static void PressKey(KeyCode key)
		{
			s_anyDown = true;
			if (key != KeyCode.None)
				s_down.Add(key);
		}
		/// <summary>Host side: the mouse button 0 goes down, is held, or comes up at this screen point this frame.</summary>
		public static void Mouse(Vector3 position, bool down, bool held, bool up)
		{
			mousePosition = position;
			s_mouseDown[0] = down;
			s_mouse[0] = held;
			s_mouseUp[0] = up;
		}
		internal static void EndFrame()
		{
			s_down.Clear();
			s_anyDown = false;
			s_mouseDown[0] = false;
			s_mouseUp[0] = false;
		}
		internal static void Clear()
		{
			EndFrame();
			s_held.Clear();
			s_mouse[0] = false;
			s_touches.Clear();
		}
	}

	public enum RuntimePlatform { WindowsEditor, OSXEditor, LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public static int loadedLevel { get; internal set; } = -1;
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		/// <summary>Where PlayerPrefs and saved files live; the environment variable UNITY_PERSISTENT_DATA_PATH moves it.</summary>
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(p))
					p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "neko");
				Directory.CreateDirectory(p);
				return p;
			}
		}

		public static void LoadLevel(int level) { Engine.LoadLevel(level); }
		public static void OpenURL(string url) { Console.WriteLine("[open url] " + url); }
		public static void CaptureScreenshot(string file) { Console.WriteLine("[screenshot] " + file); }

		/// <summary>The host ends the program when this is set.</summary>
		public static bool quitRequested { get; internal set; }
		public static void Quit() { quitRequested = true; Console.WriteLine("[quit]"); }
	}

	public static class Debug
	{
		/// <summary>The game's log lines are shown only when the environment variable UNITY_LOG is set.</summary>
		static readonly bool s_show = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_LOG"));
		public static void Log(object message) { if (s_show) Console.Error.WriteLine(message); }
		public static void LogError(object message) { if (s_show) Console.Error.WriteLine("error: " + message); }
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bg, FullScreenMovieControlMode mode)
		{
			Console.WriteLine("[movie] " + path);
			return true;
		}
	}

	/// <summary>A web request: the stand-in reaches no server, so it finishes at once with an error.</summary>
	public class WWW
	{
		public WWW(string url) { }
		public bool isDone { get { return true; } }
		public string error { get { return "no network"; } }
		public string text { get { return string.Empty; } }
	}
}

// Stand-in of the Unity engine (not Unity's code): time, input, screen, application, logging,
// vibration and PlayerPrefs on a device with no renderer.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		/// <summary>
		/// Here this equals game time, unlike Unity, where it is real time independent of
		/// Time.time.
		/// </summary>
		public static float realtimeSinceStartup { get { return time; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { Escape = 27 }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static bool[] mouse = new bool[3], lastMouse = new bool[3];
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int iButton) { return mouse[iButton] && !lastMouse[iButton]; }
		public static bool GetMouseButton(int iButton) { return mouse[iButton]; }
		public static bool GetMouseButtonUp(int iButton) { return !mouse[iButton] && lastMouse[iButton]; }
		public static bool GetKeyDown(KeyCode iKey) { return keys.Contains(iKey); }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 640;
		public static int height { get; internal set; } = 960;
	}

	public static class Application
	{
		public static bool isEditor { get { return Host.isEditor; } }
		public static void Quit() { Host.Print("quit"); Host.quit = true; }
		public static void CaptureScreenshot(string iFile, int iSuperSize) { Host.Print("screenshot: " + iFile); }
	}

	public static class Debug
	{
		public static void Log(object iMessage) { Host.Print("log: " + iMessage); }
	}

	public static class Handheld
	{
		public static void Vibrate() { Host.Print("vibrate"); }
	}

	// In memory; with the host's file, read at start and written on each change.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values = new Dictionary<string, int>();
		internal static string file;

		public static int GetInt(string iKey, int iDefault) { int lValue; return values.TryGetValue(iKey, out lValue) ? lValue : iDefault; }

		public static void SetInt(string iKey, int iValue)
		{
			values[iKey] = iValue;
			if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}
}

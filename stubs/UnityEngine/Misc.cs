// Stand-in for the Unity engine (not Unity's code): time, touch input, the camera, resources,
// preferences, the application and the log.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>The touches the host set for this frame; the first one also stands for mouse button 0.</summary>
	public static class Input
	{
		static Touch[] touches = new Touch[0];
		internal static void Set(Touch[] now) { touches = now; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButton(int button)
		{
			return button == 0 && touches.Length > 0 && touches[0].phase != TouchPhase.Ended;
		}
		public static Vector3 mousePosition { get { return touches.Length > 0 ? (Vector3)touches[0].position : Vector3.zero; } }
	}

	public static class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	/// <summary>A plain orthographic projection along the camera's forward; orthographicSize is half the screen's height in units.</summary>
	public class Camera : Behaviour
	{
		const float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Player.Live())
					if (go.activeInHierarchy && go.tag == "MainCamera" && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}

		float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float k = UnitsPerPixel;
			return transform.position + transform.right * ((p.x - Screen.width / 2f) * k) + transform.up * ((p.y - Screen.height / 2f) * k) + transform.forward * p.z;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			float k = UnitsPerPixel;
			return new Vector3(Vector3.Dot(d, transform.right) / k + Screen.width / 2f, Vector3.Dot(d, transform.up) / k + Screen.height / 2f, Vector3.Dot(d, transform.forward));
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward); }
	}

	/// <summary>Assets the host registered by path, else a text file under a Resources folder beside the program.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			Object o;
			if (Player.Resources.TryGetValue(path, out o)) return o;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } : null;
		}
	}

	public static class PlayerPrefs
	{
		public static void SetString(string key, string value) { }
	}

	public static class Application
	{
		public static string persistentDataPath { get { return Player.DataPath; } }
		[Obsolete] public static AsyncOperation LoadLevelAsync(string name) { return Player.LoadLevelAsync(name); }
	}

	/// <summary>Unity writes these to its log file, not to the game's screen; the stand-in drops them.</summary>
	public static class Debug
	{
		public static void Log(object message) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}

// Stands in for the Unity engine (not rebuilt here): the frame loop, scenes, input, physics rays,
// GUI buttons, saved settings and the application. Engine is the host-facing part that Unity itself
// would play; everything else carries Unity's names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float frame = 1f / 60;
		public static bool quit;
		internal static double time;
		internal static string load;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(double due, GameObject obj)> doomed = new List<(double, GameObject)>();
		internal static List<(double due, MonoBehaviour owner, string method)> invokes = new List<(double, MonoBehaviour, string)>();
		internal static List<(double due, MonoBehaviour owner, IEnumerator routine)> routines = new List<(double, MonoBehaviour, IEnumerator)>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		public static void Scene(string name, Action build) { scenes[name] = build; }

		public static void Pointer(float x, float y, bool down)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.pressed |= down && !Input.held;
			Input.held = down;
		}

		/// <summary>Takes a template out of the scene: it is not found, updated or hit until copied.</summary>
		public static GameObject Prefab(GameObject template)
		{
			foreach (GameObject g in Tree(template).ToList()) objects.Remove(g);
			return template;
		}

		public static void Frame()
		{
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour b in live.Where(b => !b.started && Live(b)))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in live.Where(b => b.started && Live(b))) Call(b, "Update");
			foreach (var i in invokes.Where(i => Ready(i.due)).ToList())
			{
				invokes.Remove(i);
				if (!i.owner.gameObject.destroyed) Call(i.owner, i.method);
			}
			foreach (var r in routines.Where(r => Ready(r.due)).ToList())
			{
				routines.Remove(r);
				if (!r.owner.gameObject.destroyed) Step(r.owner, r.routine);
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Call(b, "OnGUI");
			foreach (var d in doomed.Where(d => Ready(d.due)).ToList())
			{
				doomed.Remove(d);
				Remove(d.obj);
			}
			if (load != null) Open();
			Input.pressed = false;
			time += frame;
		}

		static void Open()
		{
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear();
			doomed.Clear();
			invokes.Clear();
			routines.Clear();
			Application.loadedLevelName = load;
			load = null;
			scenes[Application.loadedLevelName]();
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static bool Live(MonoBehaviour b) { return !b.gameObject.destroyed && b.gameObject.activeInHierarchy; }

		static bool Ready(double due) { return due <= time + 0.0001; }

		static IEnumerable<GameObject> Tree(GameObject g)
		{
			return new[] { g }.Concat(g.transform.Cast<Transform>().SelectMany(c => Tree(c.gameObject)));
		}

		static void Remove(GameObject g)
		{
			g.transform.parent = null;
			foreach (GameObject d in Tree(g).ToList())
			{
				d.destroyed = true;
				objects.Remove(d);
			}
		}

		static void Call(MonoBehaviour b, string message)
		{
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { m?.Invoke(b, null); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		static void Report(Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message); }

		// Runs a coroutine to its next yield; WaitForSeconds resumes it after that time, anything else next frame.
		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			try { if (!routine.MoveNext()) return; }
			catch (Exception e) { Report(e); return; }
			var wait = routine.Current as WaitForSeconds;
			routines.Add((time + Math.Max(wait == null ? 0 : wait.seconds, 0.001), owner, routine));
		}
	}

	public static class Application
	{
		/// <summary>
		/// Fixed here whatever system runs the code; Unity reports the platform actually running.
		/// </summary>
		public static readonly RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static readonly string dataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');
		public static string loadedLevelName;
		public static void LoadLevel(string name) { Engine.load = name; }
		public static void Quit() { Engine.quit = true; }
		/// <summary>
		/// Only prints the url; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("open url " + url); }
	}

	public static class Input
	{
		internal static bool held, pressed;
		public static Vector3 mousePosition;
		/// <summary>
		/// The button number is ignored, so every button reads as the one pointer; Unity tracks
		/// each button apart.
		/// </summary>
		public static bool GetMouseButton(int button) { return held; }
		public static bool GetMouseButtonDown(int button) { return pressed; }
	}

	public static class GUI
	{
		public static bool Button(Rect position, string text) { return Input.pressed && position.Contains(Input.mousePosition); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only, so values are gone when the process ends; Unity's PlayerPrefs are
		/// saved to disk.
		/// </summary>
		static readonly Dictionary<string, int> saved = new Dictionary<string, int>();
		public static int GetInt(string key) { return saved.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { saved[key] = value; }
		public static void DeleteAll() { saved.Clear(); }
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(); } }

		// The screen is measured in world units from the camera's centre.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return new Vector3(position.x + transform.position.x, position.y + transform.position.y, position.z);
		}
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D { }

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics2D
	{
		/// <summary>src/ casts only along z (Vector3.forward), which in 2D tests the point itself: the first
		/// box (1x1 times the object's world scale) that holds it.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			var hit = new RaycastHit2D();
			hit.collider = Object.FindObjectsOfType<BoxCollider2D>().FirstOrDefault(box => Holds(box.transform, origin));
			return hit;
		}

		static bool Holds(Transform box, Vector2 point)
		{
			Vector3 c = box.position, s = box.lossyScale;
			return Math.Abs(point.x - c.x) <= Math.Abs(s.x) / 2 && Math.Abs(point.y - c.y) <= Math.Abs(s.y) / 2;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Reads a file:// url's text at once; empty when the file is missing.</summary>
	public class WWW
	{
		public string text;

		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			text = File.Exists(path) ? File.ReadAllText(path) : "";
		}
	}
}

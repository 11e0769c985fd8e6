// Stand-in for the Unity engine (5.x API), which is the host and is not rebuilt here: only the members
// the scripts of src/ call, plus the few the host example needs, with a plain frame loop (Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Sprites { }
namespace UnityEngine.SocialPlatforms { }

namespace UnityEngine.UI {
	public class Text : Component { public string text; }
	public class Image : Component { public float fillAmount; }
}

namespace UnityEngine {
	/// <summary>
	/// The scene's objects, the engine's clock and the frame loop: each frame calls Start once on new
	/// behaviours, then the host's input, due invokes and Update; a level load happens at the frame's end.
	/// </summary>
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static double time;
		public static string scene, next;
		public static bool quit;
		public static Action<string> OnLoad;
		class Job { public MonoBehaviour by; public double due; public float every; public Action act; }
		static List<Job> jobs = new List<Job>();
		internal static void Schedule(MonoBehaviour by, float delay, float every, Action act)
		{
			jobs.Add(new Job { by = by, due = time + delay, every = every, act = act });
		}
		public static object Call(object o, string method, params object[] args)
		{
			return o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(o, args);
		}
		public static GameObject Find(string name) { return objects.FirstOrDefault(g => g.name == name); }
		public static T Find<T>() { return objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null); }
		public static void Frame(Action input = null)
		{
			time += 1.0 / 60;
			var live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (var b in live.Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
			input?.Invoke();
			for (Job j; (j = jobs.Where(x => x.due <= time).OrderBy(x => x.due).FirstOrDefault()) != null;)
			{
				if (j.every > 0) j.due += j.every; else jobs.Remove(j);
				if (j.by.gameObject.activeInHierarchy) j.act();
			}
			foreach (var b in live) Call(b, "Update");
			Input.mouseUp = false;
			Input.keyDown = KeyCode.None;
			if (next == null) return;
			scene = next;
			next = null;
			objects.Clear();
			jobs.Clear();
			OnLoad(scene);
		}
	}

	public class Object { public string name; }

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); Engine.objects.Add(this); }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Transform parent;
		public Vector3 position {
			// Adds only the parent's position, ignoring its rotation and scale, which Unity also
			// applies.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
		public void Invoke(string method, float time) { Engine.Schedule(this, time, 0, () => Engine.Call(this, method)); }
		public void InvokeRepeating(string method, float time, float repeatRate) { Engine.Schedule(this, time, repeatRate, () => Engine.Call(this, method)); }
		public void StartCoroutine(string method) { Step((IEnumerator)Engine.Call(this, method)); }
		void Step(IEnumerator routine)
		{
			// Any yield other than WaitForSeconds, null included, resumes with no delay at the
			// next pass of the job loop, which can be within the same frame; Unity resumes a null
			// yield on the next frame.
			if (routine.MoveNext()) Engine.Schedule(this, (routine.Current as WaitForSeconds)?.seconds ?? 0, 0, () => Step(routine));
		}
	}

	public class WaitForSeconds { public float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

	public static class Application {
		public static void LoadLevel(string name) { Engine.next = name; }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		/// <summary>
		/// Only sets a flag the host loop reads; Unity ends the player, and ignores the call in the
		/// editor.
		/// </summary>
		public static void Quit() { Engine.quit = true; }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Only ints are kept, in memory for the process; Unity saves PlayerPrefs to disk between
		/// runs.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static bool HasKey(string key) { return ints.ContainsKey(key); }
		public static int GetInt(string key) { return ints.TryGetValue(key, out var v) ? v : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public enum KeyCode { None, Escape = 27 }

	/// <summary>The host sets a tap or key for one frame; the frame clears it.</summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseUp;
		public static KeyCode keyDown;
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
	}

	/// <summary>An orthographic camera looking along +z, its position at the screen's centre.</summary>
	public class Camera : Component {
		public float orthographicSize = 5;
		public static Camera main { get { return Engine.objects.FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy)?.GetComponent<Camera>(); } }
		float scale { get { return Screen.height / (2 * orthographicSize); } }
		public Ray ScreenPointToRay(Vector3 p)
		{
			var c = transform.position;
			return new Ray(new Vector3(c.x + (p.x - Screen.width / 2f) / scale, c.y + (p.y - Screen.height / 2f) / scale, c.z), new Vector3(0, 0, 1));
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var c = transform.position;
			return new Vector3((w.x - c.x) * scale + Screen.width / 2f, (w.y - c.y) * scale + Screen.height / 2f, w.z - c.z);
		}
	}

	public struct Ray { public Vector3 origin, direction; public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; } }

	public class Collider : Component { }
	/// <summary>Each 2D collider is a unit square around its object.</summary>
	public class Collider2D : Component { }

	public struct RaycastHit2D {
		public Collider2D collider;
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D {
		/// <summary>A ray along z meets the 2D plane at its origin: it hits the collider there.</summary>
		public static RaycastHit2D Raycast(Vector3 origin, Vector3 direction)
		{
			return new RaycastHit2D { collider = Engine.objects.Where(g => g.activeInHierarchy && Math.Abs(g.transform.position.x - origin.x) < 0.5f && Math.Abs(g.transform.position.y - origin.y) < 0.5f)
				.Select(g => g.GetComponent<Collider2D>()).FirstOrDefault(c => c != null) };
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// Draws nothing; Unity draws the line in the editor's Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Screen {
		/// <summary>
		/// A fixed, writable 1280 by 800 screen; in Unity these are read-only properties giving the
		/// real display size.
		/// </summary>
		public static int width = 1280, height = 800, sleepTimeout;
	}
	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Mathf { public static int RoundToInt(float f) { return (int)Math.Round(f); } }

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Rect { public float x, y, width, height; public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; } }

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
	}

	public class GUITexture : Component { public Rect pixelInset; public Color color; }
}

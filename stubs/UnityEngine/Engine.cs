// Stand-in for the game engine, not the engine itself: the frame loop, time, input, GUI, saved
// settings and scene loading that the scripts under src/ use, and the few levers (class Engine) by
// which a host program plays the engine's part.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float step = 1f / 60;
		internal static double time;
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<(Behaviour b, string method, double due)> invokes = new List<(Behaviour, string, double)>();
		internal static List<(Object obj, double due)> destroys = new List<(Object, double)>();
		internal static string pendingLoad;

		// The host's levers: the scene list and the builder of a scene by name, this frame's input,
		// the last frame's GUI draws, the saved settings and whether the game has quit.
		public static List<string> scenes = new List<string>();
		public static Action<string> builder;
		public static List<Touch> touches = new List<Touch>();
		public static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		public static HashSet<string> buttons = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 acceleration;
		public static Vector2? click;
		public static List<(Rect rect, string what)> draws = new List<(Rect, string)>();
		public static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static bool quit;

		// One frame: Start, due Invokes, Update, OnGUI, due Destroys, then a pending scene load.
		public static void Step () {
			time += Time.deltaTime;
			foreach (var b in Live()) if (!b.started && IsLive(b)) { b.started = true; Call(b, "Start"); }
			foreach (var i in invokes.ToArray())
				if (i.due <= time + 1e-6 || i.b.destroyed) { invokes.Remove(i); if (!i.b.destroyed) Call(i.b, i.method); }
			foreach (var b in Live()) if (IsLive(b)) Call(b, "Update");
			draws.Clear();
			foreach (var b in Live()) if (IsLive(b)) Call(b, "OnGUI");
			foreach (var d in destroys.ToArray()) if (d.due <= time + 1e-6) { destroys.Remove(d); Kill(d.obj); }
			touches.Clear(); down.Clear(); up.Clear(); click = null;
			if (pendingLoad != null) {
				foreach (var o in objects.ToArray()) Kill(o);
				invokes.Clear(); destroys.Clear();
				Application.loadedLevelName = pendingLoad;
				pendingLoad = null;
				builder(Application.loadedLevelName);
			}
		}

		// Everything back as at a fresh start, but the registered scenes.
		public static void Reset () {
			foreach (var o in objects.ToArray()) Kill(o);
			invokes.Clear(); destroys.Clear(); touches.Clear(); held.Clear(); down.Clear(); up.Clear();
			buttons.Clear(); axes.Clear(); draws.Clear(); prefs.Clear();
			time = 0; pendingLoad = null; click = null; quit = false; acceleration = Vector3.zero;
			Time.timeScale = 1; Screen.width = 1280; Screen.height = 720; AudioListener.pause = false;
			Application.platform = RuntimePlatform.Android; Application.loadedLevelName = "";
		}

		public static void Log (string message) { Console.Error.WriteLine(message); }

		static List<Behaviour> Live () {
			var live = new List<Behaviour>();
			foreach (var o in objects.ToArray()) foreach (var c in o.components) if (c is Behaviour && IsLive((Behaviour)c)) live.Add((Behaviour)c);
			return live;
		}
		static bool IsLive (Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		// Awake once and OnEnable, for a component that joins an active object or each behaviour of
		// an object that becomes active, and its active children.
		internal static void Wake (Behaviour b) {
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled) Call(b, "OnEnable");
		}
		internal static void Wake (GameObject o) {
			foreach (var c in o.components.ToArray()) if (c is Behaviour) Wake((Behaviour)c);
			foreach (var child in o.transform.children.ToArray()) if (child.gameObject.activeSelf) Wake(child.gameObject);
		}

		// Calls a method by name, public or not; an exception is logged with the class and method.
		internal static bool Call (Behaviour b, string method, object arg = null) {
			var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			var p = m.GetParameters();
			try { m.Invoke(b, p.Length == 0 ? null : new[] { Convert.ChangeType(arg, p[0].ParameterType) }); }
			catch (TargetInvocationException e) { Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + b.GetType().Name + "." + method + ")"); }
			return true;
		}

		static void Kill (Object o) {
			o.destroyed = true;
			var g = o as GameObject;
			if (g != null) {
				objects.Remove(g);
				g.transform.parent = null;
				foreach (var c in g.components) c.destroyed = true;
				foreach (var child in g.transform.children.ToArray()) Kill(child.gameObject);
			}
			else if (o is Component) ((Component)o).gameObject.components.Remove((Component)o);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get { return Engine.step * timeScale; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get { return Engine.scenes.IndexOf(loadedLevelName); } }
		public static RuntimePlatform platform = RuntimePlatform.Android;

		// The load happens at the end of the frame.
		public static void LoadLevel (string name) {
			if (Engine.scenes.Contains(name)) Engine.pendingLoad = name;
			else Engine.Log("Level '" + name + "' couldn't be loaded because it is not in the scene list");
		}
		public static void LoadLevel (int index) { LoadLevel(Engine.scenes[index]); }
		public static AsyncOperation LoadLevelAsync (string levelName) { LoadLevel(levelName); return new AsyncOperation(); }
		public static void Quit () { Engine.Log("Application.Quit"); Engine.quit = true; }
		public static void OpenURL (string url) { Engine.Log("OpenURL " + url); }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		public static string GetString (string key) { return Get(key, ""); }
		public static float GetFloat (string key) { return Get(key, 0f); }
		public static int GetInt (string key) { return Get(key, 0); }
		public static void SetString (string key, string value) { Engine.prefs[key] = value; }
		public static void SetFloat (string key, float value) { Engine.prefs[key] = value; }
		public static void SetInt (string key, int value) { Engine.prefs[key] = value; }
		public static bool HasKey (string key) { return Engine.prefs.ContainsKey(key); }
		public static void Save () { }
		static T Get<T> (string key, T fallback) {
			object value;
			return Engine.prefs.TryGetValue(key, out value) && value is T ? (T)value : fallback;
		}
	}

	public static class Input
	{
		public static int touchCount { get { return Engine.touches.Count; } }
		public static Touch[] touches { get { return Engine.touches.ToArray(); } }
		public static Touch GetTouch (int index) { return Engine.touches[index]; }
		public static bool GetKey (KeyCode key) { return Engine.held.Contains(key); }
		public static bool GetKeyDown (KeyCode key) { return Engine.down.Contains(key); }
		public static bool GetKeyUp (KeyCode key) { return Engine.up.Contains(key); }
		public static bool GetButton (string buttonName) { return Engine.buttons.Contains(buttonName); }
		public static float GetAxis (string axisName) {
			float value;
			Engine.axes.TryGetValue(axisName, out value);
			return value;
		}
		public static Vector3 acceleration { get { return Engine.acceleration; } }
	}

	// Records what is drawn this frame; a button is pressed when the host's click point is in it.
	public static class GUI
	{
		public static bool Button (Rect position, string text) { return Draw(position, text); }
		public static bool Button (Rect position, Texture image, string style) { return Draw(position, image ? image.name : ""); }
		public static void DrawTexture (Rect position, Texture image) { Draw(position, image ? image.name : ""); }
		public static void Label (Rect position, string text) { Draw(position, text); }
		static bool Draw (Rect position, string what) {
			Engine.draws.Add((position, what));
			return Engine.click.HasValue && position.Contains(Engine.click.Value);
		}
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { Space, Q, R, Alpha1, Escape, Mouse2 }
	public enum RuntimePlatform { Android, WindowsEditor }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}

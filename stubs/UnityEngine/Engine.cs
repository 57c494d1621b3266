// Stand-in for the Unity engine: the player loop. The host names the scenes in build order, builds the one
// asked for into new GameObjects, and calls Frame once a frame; each frame is a fixed step of 0.02 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static string[] levels = { };
		public static Action<string> build;
		public static bool quit;
		public static int frame;
		internal static bool building;
		internal static string loading;
		internal static List<Object> destroying = new List<Object>();

		// Replaces the scene; Awake and Main run once every object of the new one holds its values.
		public static void Load(string level) {
			if (!levels.Contains(level)) { Debug.Log($"Level '{level}' couldn't be loaded"); return; }
			objects.Clear();
			Application.loadedLevelName = level;
			Time.levelStart = Time.time;
			building = true;
			build(level);
			building = false;
			foreach (var c in objects.ToList().SelectMany(o => o.components)) Awake(c);
		}

		internal static void Awake(Component c) {
			if (c is MonoBehaviour b) { Call(b, "Awake"); Call(b, "Main"); }
		}

		public static void Frame() {
			frame++;
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			var live = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (var b in live.Where(b => b.enabled && !b.started)) {
				b.started = true;
				if (Call(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
			}
			Each(live, "FixedUpdate");
			foreach (var body in objects.SelectMany(o => o.components).OfType<Rigidbody>().Where(r => !r.isKinematic))
				body.transform.position += body.velocity * Time.deltaTime;
			Each(live, "Update");
			foreach (var b in live.Where(Running))
				foreach (var r in b.routines.ToList()) if (frame > r.frame && Time.time >= r.at) b.Resume(r);
			Each(live, "LateUpdate");
			GUI.Begin();
			Each(live, "OnGUI");
			Input.tap = false;
			foreach (var o in destroying) {
				o.destroyed = true;
				if (o is GameObject g) objects.Remove(g);
				else if (o is Component c) c.gameObject.components.Remove(c);
			}
			destroying.Clear();
			if (loading != null) { var level = loading; loading = null; Load(level); }
		}

		static bool Running(MonoBehaviour b) => b.enabled && b.started && !b.destroyed && !b.gameObject.destroyed;

		static void Each(List<MonoBehaviour> live, string message) {
			foreach (var b in live) if (Running(b)) Call(b, message);
		}

		// Calls a script's method by name, as messages are sent: with the value where it takes one.
		internal static object Call(MonoBehaviour b, string name, object value = null) {
			var method = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return null;
			int count = method.GetParameters().Length;
			if (count > 0 && value == null) { Debug.Log($"Failed to call {name} of {b.GetType().Name}: it needs a value"); return null; }
			try { return method.Invoke(b, count == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Debug.Log(e.InnerException); return null; }
		}
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		/// <summary>
		/// time and deltaTime are plain fields that Engine.Frame advances by a fixed 0.02 s times
		/// timeScale. In Unity, deltaTime is the length of the real frame.
		/// </summary>
		public static float time, deltaTime, timeScale = 1;
		internal static float levelStart;
		public static float timeSinceLevelLoad => time - levelStart;
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 800 by 600, whereas Unity reports the real screen's size.
		/// </summary>
		public static int width = 800, height = 600;
	}

	public static class Input {
		public static Vector3 acceleration = new Vector3(0, 0, -1);
		public static HashSet<string> keys = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		// The finger, in GUI coordinates: tap holds for the frame of a tap, held while the finger rests.
		public static float pointerX, pointerY;
		public static bool tap, held;
		public static bool GetKey(string name) => keys.Contains(name);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
	}

	public static class PlayerPrefs {
		public static Dictionary<string, object> values = new Dictionary<string, object>();
		static T Get<T>(string key, T fallback) => values.TryGetValue(key, out var v) && v is T t ? t : fallback;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static int GetInt(string key) => Get(key, 0);
		public static float GetFloat(string key) => Get(key, 0f);
		public static string GetString(string key) => Get(key, "");
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
		/// <summary>
		/// Writes nothing, whereas Unity's Save writes the prefs to disk.
		/// </summary>
		public static void Save() { }
		public static void DeleteAll() => values.Clear();
	}

	public static class Application {
		public static string loadedLevelName;
		// The scene is replaced at the end of the frame.
		public static void LoadLevel(string name) => Engine.loading = name;
		public static void LoadLevel(int index) => LoadLevel(Engine.levels[index]);
		/// <summary>
		/// Prints the link instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("open " + url);
		public static void Quit() => Engine.quit = true;
	}

	public static class Debug {
		public static void Log(object message) => Console.Error.WriteLine(message);
	}

	public enum ScaleMode { StretchToFill, ScaleToFit }

	public static class GUI {
		public static int depth;
		public static GUISkin skin;
		// What this frame drew, in screen coordinates.
		public static List<string> shown = new List<string>();
		static Stack<Rect> groups = new Stack<Rect>();
		static float left, top;

		internal static void Begin() { shown.Clear(); groups.Clear(); left = top = 0; }
		static Rect At(Rect r) => new Rect(r.x + left, r.y + top, r.width, r.height);
		static bool Under(Rect r) => At(r).Contains(Input.pointerX, Input.pointerY);
		public static void BeginGroup(Rect r) { groups.Push(r); left += r.x; top += r.y; }
		public static void EndGroup() { var r = groups.Pop(); left -= r.x; top -= r.y; }
		// The first button under a tap takes it.
		public static bool Button(Rect r, string text, GUIStyle style = null) {
			if (!Input.tap || !Under(r)) return false;
			Input.tap = false;
			return true;
		}
		public static bool Button(Rect r, Texture image, GUIStyle style) => Button(r, "", style);
		public static bool RepeatButton(Rect r, string text) => Input.held && Under(r);
		/// <summary>
		/// Records the drawing in shown; nothing is drawn.
		/// </summary>
		public static void DrawTexture(Rect r, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill) => shown.Add($"texture {image?.name} {At(r)}");
		public static void Label(Rect r, string text, GUIStyle style = null) => shown.Add($"label \"{text}\" {At(r)}");
	}
}

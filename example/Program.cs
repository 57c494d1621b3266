// The host's part: loads the first scene, then reads the player's commands, one a line, each followed by a frame.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Main runs Start once, then hands each input line to Do until Engine.quit is set or the input
/// ends.
/// </summary>
public static class Program {
	public static void Main() {
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Do(line);
	}

	/// <summary>
	/// Resets the static input, time, prefs and quit values, then loads the first level.
	/// </summary>
	public static void Start() {
		// Numbers then print with a dot on any machine, and the text that Show prints depends on
		// that.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayerPrefs.DeleteAll();
		Time.time = 0;
		Time.timeScale = 1;
		Input.acceleration = new Vector3(0, 0, -1);
		Input.keys.Clear();
		Input.axes.Clear();
		Engine.quit = false;
		// These names are in build order. Application.LoadLevel(int) indexes this array, and
		// Engine.Load refuses any name that is not in it.
		Engine.levels = new[] { "mainMenu", "help", "localscore", "ThirdPerson-DirectEventMode-DoubleJoystick", "CityRace", "infiniteRun" };
		Engine.build = Scenes.Build;
		// build has to be set first, because Load calls it to create the scene.
		Engine.Load(Engine.levels[0]);
	}

	public static void Do(string line) {
		// An empty or blank line has no words, so FirstOrDefault gives null and no frame runs.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
		// This is null outside the run scenes, since only the Skier object carries the tag. The
		// player commands then throw NullReferenceException, which is caught below.
		var player = GameObject.FindWithTag("dude");
		// Most commands advance one frame. hold and wait set their own count, while show, quit and
		// unknown words return before any frame runs.
		int frames = 1;
		try {
			switch (words.FirstOrDefault()) {
				case null: return;
				// tap lasts for the coming frame. Engine.Frame clears it after OnGUI, unless the
				// first GUI.Button under the pointer takes it sooner.
				case "click": Point(Number(1), Number(2)); Input.tap = true; break;
				// The finger stays held while the frames run, so "hold 10 20 0.5" holds at (10,
				// 20) for 25 frames.
				case "hold": Point(Number(1), Number(2)); frames = Frames(Number(3)); break;
				case "wait": frames = Frames(Number(1)); break;
				case "load": Engine.Load(words[1]); break;
				case "tilt": Input.acceleration = new Vector3(Number(1), Number(2), Number(3)); break;
				// Any second word other than "down" releases the key.
				case "key": if (words[2] == "down") Input.keys.Add(words[1]); else Input.keys.Remove(words[1]); break;
				case "axis": Input.axes[words[1]] = Number(2); break;
				case "speed": player.rigidbody.velocity = player.transform.forward * Number(1); break;
				case "air":
					player.GetComponent<WheelCollider>().isGrounded = false;
					// The Collision is empty here, so no obstacle or speed is reported.
					player.SendMessage("OnCollisionExit", new Collision());
					break;
				case "land":
					player.GetComponent<WheelCollider>().isGrounded = true;
					// Reports a hit with the ground, layer 9, at the skier's own velocity.
					Strike(player, player.rigidbody.velocity, 9);
					break;
				case "spin":
					var body = GameObject.Find("secObj").transform;
					// Turns secObj about its local y axis by the given degrees, on top of its
					// current turn.
					body.localRotation = body.localRotation * Quaternion.Euler(0, Number(1), 0);
					break;
				case "trigger":
					var other = GameObject.FindWithTag(words[1]);
					if (other == null) {
						// With nothing so tagged, a temporary object with a collider takes its
						// place. Destroy removes it at the end of the coming frame.
						other = new GameObject("trigger") { tag = words[1] };
						other.AddComponent<Collider>();
						UnityEngine.Object.Destroy(other);
					}
					// Both sides get OnTriggerEnter, each with the other's collider.
					player.SendMessage("OnTriggerEnter", other.collider);
					other.SendMessage("OnTriggerEnter", player.collider);
					break;
				// A hit along z at the given speed. The layer defaults to 0 when no third word is
				// given.
				case "hit": Strike(player, new Vector3(0, 0, Number(1)), words.Length > 2 ? (int)Number(2) : 0); break;
				case "show": Show(); return;
				case "quit": Engine.quit = true; return;
				default: Console.WriteLine("unknown command: " + line); return;
			}
		} catch (Exception e) when (e is NullReferenceException || e is FormatException || e is IndexOutOfRangeException) {
			Console.WriteLine("can't do that here: " + line);
			return;
		}
		for (int i = 0; i < frames; i++) Engine.Frame();
		// held is let go after the frames have run, so a click's finger lifts after its single
		// frame.
		Input.held = false;
	}

	/// <summary>
	/// Engine.Frame steps 0.02 s, so 0.5 s gives 25 frames and 0.1 s gives 5. A time under half a
	/// step gives none.
	/// </summary>
	static int Frames(float seconds) => (int)Math.Round(seconds / 0.02f);

	static void Point(float x, float y) {
		Input.pointerX = x;
		Input.pointerY = y;
		Input.held = true;
	}

	// The player meets something on the given layer: the ground is on layer 9.
	static void Strike(GameObject player, Vector3 relativeVelocity, int layer) {
		// The obstacle is destroyed at the end of the frame, so it lives only for this message.
		var obstacle = new GameObject(layer == 9 ? "ground" : "obstacle") { layer = layer };
		UnityEngine.Object.Destroy(obstacle);
		player.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = relativeVelocity, gameObject = obstacle });
	}

	/// <summary>
	/// Prints the time and scene, the enabled GUI textures, what OnGUI drew in the last frame,
	/// every object with its components, and the prefs.
	/// </summary>
	static void Show() {
		Console.WriteLine($"time {Time.time} timeScale {Time.timeScale} scene {Application.loadedLevelName}");
		foreach (var t in Engine.objects.SelectMany(o => o.GetComponents<GUITexture>()).Where(t => t.enabled))
			Console.WriteLine($"gui guitexture {t} {t.pixelInset}");
		foreach (var drawn in GUI.shown) Console.WriteLine("gui " + drawn);
		foreach (var o in Engine.objects) {
			Console.WriteLine($"{o.name} [{o.tag}] layer {o.layer} at {o.transform.position} turned {o.transform.eulerAngles}");
			// Skip(1) leaves out the Transform, which the GameObject constructor always attaches
			// first.
			foreach (var c in o.GetComponents<Component>().Skip(1)) Console.WriteLine($"  {c.GetType().Name} {State(c)}");
		}
		Console.WriteLine("prefs " + string.Join(" ", PlayerPrefs.values.Select(p => $"{p.Key}={p.Value}")));
	}

	// A component's public values, as the Inspector lists them; lists are left out.
	static string State(Component c) {
		// Methods, constructors and indexers get no name and are dropped, as are members declared
		// on Component and Object. A GUITexture therefore shows its texture, pixelInset and
		// enabled.
		var values = c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
			.Where(m => m.DeclaringType != typeof(Component) && m.DeclaringType != typeof(UnityEngine.Object))
			.Select(m => m is FieldInfo f ? (m.Name, f.GetValue(c)) : m is PropertyInfo p && p.GetIndexParameters().Length == 0 ? (m.Name, p.GetValue(c)) : (null, null))
			.Where(v => v.Name != null && !(v.Item2 is System.Collections.IEnumerable && !(v.Item2 is string)));
		return string.Join(" ", values.Select(v => $"{v.Name}={v.Item2}"));
	}
}

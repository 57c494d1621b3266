// The host's scenes: the project's scripts on objects, with the Inspector values that their callers and comments
// imply. Textures, meshes, sounds and skins are blank placeholders named after their fields.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Build is handed to Engine.build and runs while Engine.building is set. Components added here
/// therefore wait until Load Awakes them, once the whole scene is wired.
/// </summary>
static class Scenes {
	public static void Build(string level) {
		// This printed line is how a caller sees that a scene was built.
		Console.WriteLine("scene " + level);
		switch (level) {
			case "mainMenu":
				var background = Object("background").Add<GUITexture>();
				var menu = Object("menu");
				var main = menu.Add<mainMenu>();
				main.mainGUI = background;
				main.loadScript = menu.Add<drawLoading>();
				main.loadScript.enabled = false;
				// Seven tiles: textures texMains0 to texMains6, each given the same 150 by 90
				// rect.
				main.texMains = Enumerable.Range(0, 7).Select(i => new Texture2D { name = "texMains" + i }).ToArray();
				main.rects = Enumerable.Repeat(new Rect(0, 0, 150, 90), 7).ToArray();
				// The menu's sound toggle on its own "music" object.
				Toggle<audioOn_Off>();
				break;
			case "help":
				Object("help").Add<GUIHelp>().mainGUI = Object("helpText").Add<GUITexture>();
				break;
			case "localscore":
				var scores = Object("scores");
				scores.Add<localscore>();
				scores.Add<GUITex>().mainGUI = Object("background").Add<GUITexture>();
				break;
			case "ThirdPerson-DirectEventMode-DoubleJoystick":
				// The single run's skier. The finished texture, pause menu and powerup below are
				// all tied to its script.
				var run = Skier<skyer_Android_CrossiPhone_singleRun>();
				run.finished = Hidden("finished");
				var pause = run.gameObject.Add<inGameMenu>();
				// The pause menu shares the skier's AudioSource.
				pause.skierAudio = run.audio;
				pause.finishedText = Object("finishedText");
				pause.finishedText.Add<Renderer>().enabled = false;
				// Placed 60 units down the slope, ahead of a skier that faces -Z.
				Object("rock").transform.position = new Vector3(0, 0, -60);
				var pickup = Object("speedPowerup", "powerup");
				pickup.Add<Collider>();
				// Tagged powerup, given a collider for trigger contacts, and tied to the run's
				// script.
				pickup.Add<speedPowerup_singlerun>().mainscript = run;
				Toggle<audioOn_Off_InGame>();
				Object("bordLeft").Add<bord>().type = 1;
				Object("bordRight").Add<bord>().type = 2;
				var snow = Object("snow");
				// The snow emitter starts without emitting. The turn object gets a reference to
				// it.
				snow.Add<ParticleEmitter>().emit = false;
				Object("leftTurnSnow").Add<LeftTurnSnow>().snow = snow;
				break;
			case "CityRace":
			case "infiniteRun":
				var tricks = Skier<skyer>();
				// type is true for CityRace and false for infiniteRun.
				tricks.type = level == "CityRace";
				tricks.gameObject.Add<SingleRunTimer>();
				tricks.gameObject.Add<finishlineGUI>();
				tricks.mainMaterial = Object("mainMaterial");
				tricks.mainMaterial.Add<Renderer>();
				// 0 white, 1 blue, 2 green, 3 yellow, as skyer's comment has them.
				tricks.hColors = new[] { new Color(1, 1, 1), new Color(0, 0, 1), new Color(0, 1, 0), new Color(1, 1, 0) };
				// Ten meshes named "0" to "9", and five digit objects to show them on.
				tricks.numberArray = Enumerable.Range(0, 10).Select(i => new Mesh { name = "" + i }).ToArray();
				tricks.numberDisplay = Enumerable.Range(0, 5).Select(i => Object("digit" + i).Add<MeshFilter>()).ToArray();
				if (level == "infiniteRun") {
					var mover = Object("mainMove");
					// mainMove gets a WheelCollider of its own, on the same object.
					mover.Add<mainMove>().mainWheel = mover.Add<WheelCollider>();
				}
				break;
		}
	}

	/// <summary>
	/// Each new object joins Engine.objects through the GameObject constructor. The tag defaults to
	/// Untagged.
	/// </summary>
	static GameObject Object(string name, string tag = "Untagged") => new GameObject(name) { tag = tag };

	// Adds a component and gives each of its empty asset fields a placeholder named after the field.
	static T Add<T>(this GameObject o) where T : Component, new() {
		var c = o.AddComponent<T>();
		// Only public fields that are still null after construction are filled, so values the
		// component sets itself stay as they are.
		foreach (var field in typeof(T).GetFields().Where(f => f.GetValue(c) == null)) {
			var type = field.FieldType;
			// Asset types only. Components and GameObjects are left for Build to wire by hand.
			if (typeof(UnityEngine.Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject)) {
				// CreateInstance needs a public parameterless constructor. For example, a Texture
				// field named soundOn gets a Texture named soundOn.
				var asset = (UnityEngine.Object)Activator.CreateInstance(type);
				asset.name = field.Name;
				field.SetValue(c, asset);
			}
		}
		return c;
	}

	static GUITexture Hidden(string name) {
		var texture = Object(name).Add<GUITexture>();
		texture.enabled = false;
		return texture;
	}

	/// <summary>
	/// Both toggle scripts are reached through dynamic. _audioListener, _cTex and soundOn are bound
	/// by name at run time, and a missing one throws RuntimeBinderException.
	/// </summary>
	static void Toggle<T>() where T : MonoBehaviour, new() {
		var music = Object("music");
		var source = music.Add<AudioSource>();
		dynamic toggle = music.Add<T>();
		toggle._audioListener = source;
		// Shows the sound-on texture first. Add filled soundOn with a placeholder if the script
		// left it null.
		toggle._cTex = toggle.soundOn;
	}

	// The skier faces down the slope, world -Z, with its body, meshes, ragdoll and following camera.
	static T Skier<T>() where T : MonoBehaviour, new() {
		var skier = Object("Skier", "dude");
		// Turned 180 degrees about y, so its forward is world -Z.
		skier.transform.rotation = Quaternion.Euler(0, 180, 0);
		skier.Add<Collider>();
		skier.Add<Rigidbody>();
		var wheel = skier.Add<WheelCollider>();
		var animation = skier.Add<Animation>();
		skier.Add<AudioSource>();
		// dynamic, since both skier scripts are set up through the same field names. Each
		// assignment below is resolved at run time.
		dynamic script = skier.Add<T>();
		var health = skier.Add<HealthBar>();
		health.health = 100;
		health.dude = skier;
		health.deadText_1 = Hidden("deadText_1");
		var body = Part("secObj", skier);
		body.Add<Renderer>();
		var skis = Part("skis", skier);
		skis.Add<Renderer>();
		var rag = Object("ragdoll").Add<ragdoll>();
		rag.gameObjMain = skier;
		// The visible parts: the body and the skis.
		rag.meshRenderers = new[] { body, skis };
		rag.gameObjRag = Object("ragdollPrefab");
		rag.gameObjRag.Add<Rigidbody>();
		rag.gameObjRag.Add<ragdollAddForce>();
		// Taken back out of the scene, so no frame runs it and Find cannot reach it. It stays only
		// as the template that Instantiate copies, with fresh scripts.
		Engine.objects.Remove(rag.gameObjRag);
		var camera = Object("Main Camera", "MainCamera");
		camera.Add<Camera>();
		// Behind and above the skier, which sits at the origin facing -Z. LookAt then turns the
		// camera toward it.
		camera.transform.position = new Vector3(0, 3, 3);
		camera.transform.LookAt(skier.transform, Vector3.up);
		var follow = camera.Add<cameraScript>();
		follow.target = skier.transform;
		script.animationComp = animation;
		script.trailParticle = Part("trail", skier).Add<ParticleEmitter>();
		script.wheel = wheel;
		script.radDollObj = rag;
		script.cScript = follow;
		script.secObj = body;
		// healthBar receives the skier object, which carries the HealthBar.
		script.healthBar = skier;
		script.maxSpeed = 30;
		script.brakeFactor = 0.5f;
		script.turnProgression = 100;
		return script;
	}

	/// <summary>
	/// Parented to the owner, so its world position and rotation follow the owner's transform.
	/// </summary>
	static GameObject Part(string name, GameObject owner) {
		var part = Object(name);
		part.transform.parent = owner.transform;
		return part;
	}
}

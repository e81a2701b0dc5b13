// Plays the engine's part: builds the splash and menu scenes in code, as the scene files would
// hold them, runs their frames and hands the scripts the lines typed on standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main prints View after the launch and after each typed line; tests call Launch, Command and View
/// one at a time instead. View reads fields that only Menu fills, so it needs a launch that reached
/// the menu.
/// </summary>
public static class Program {

	/// <summary>
	/// One frame at 60 per second; wait converts seconds into frames with it, so "wait 0.1" runs
	/// Math.Round(6.0) = 6 frames.
	/// </summary>
	public const float frame = 1f / 60f;

	/// <summary>
	/// Null until Menu builds the canvas; Launch takes its setting as the sign that the menu is
	/// open, and View lists only the canvas's descendants.
	/// </summary>
	static GameObject canvas;
	/// <summary>
	/// Kept from Menu, with the two transforms below, so View can print the ball's texture and the
	/// tunnel's rotations.
	/// </summary>
	static Material playerMaterial;
	static Transform world, pipeSystem;

	public static void Main () {
		if (!Launch ()) {
			return;
		}
		Console.WriteLine (View ());
		string line;
		// Stops at the end of input or when a command ends the run; the view is printed after
		// every line that keeps the run going.
		while ((line = Console.ReadLine ()) != null && Command (line)) {
			Console.WriteLine (View ());
		}
	}

	// Starts the game from its splash screen and runs until the menu is open. False when the run ended.
	public static bool Launch () {
		Engine.Reset ();
		// Cleared because Menu sets it again; a canvas left from an earlier launch would end the
		// loop below at once.
		canvas = null;
		Splash ();
		while (Step ()) {
			if (canvas != null) {
				return true;
			}
		}
		return false;
	}

	// The splash scene, scene 0.
	public static void Splash () {
		// A portrait screen of 1080 by 1920; Command places its swipes at mid-height, y 960.
		Screen.width = 1080;
		Screen.height = 1920;
		new GameObject ("Google Play Services").AddComponent<GooglePlayServiceManager> ();
		new GameObject ("Studio Logo").AddComponent<StudioLogo> ();
	}

	// One typed line. False when the run ended: a quit, or a scene other than the menu.
	public static bool Command (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return true;
		}
		if (words[0] == "back") {
			// The key is down for this one frame only, since Engine.Frame clears keysDown at its
			// end.
			Input.keysDown.Add (KeyCode.Escape);
			return Step ();
		}
		if (words[0] == "swipe") {
			// A swipe takes two frames: a touch that begins at the first x, then one that ends at
			// the second; "swipe 900 100" covers 800 pixels leftward.
			Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2 (float.Parse (words[1]), 960f) } };
			if (!Step ()) {
				return false;
			}
			Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2 (float.Parse (words[2]), 960f) } };
			return Step ();
		}
		if (words[0] == "wait") {
			// The bound is computed again on each pass; "wait 0.05" gives Math.Round(3.0) = 3
			// frames, and the wait ends early when a frame ends the run.
			for (int i = 0; i < Math.Round (float.Parse (words[1]) / frame); i++) {
				if (!Step ()) {
					return false;
				}
			}
			return true;
		}
		// Any other word names a handler: a public parameterless instance method, matched
		// case-sensitively, on a script of an active object. Only the first match in creation
		// order is invoked; the list is copied because a handler may add or remove objects.
		foreach (GameObject o in Engine.objects.Where (o => o.activeInHierarchy).ToArray ()) {
			foreach (MonoBehaviour script in o.GetComponents<MonoBehaviour> ()) {
				MethodInfo button = script.GetType ().GetMethod (words[0], BindingFlags.Instance | BindingFlags.Public, Type.EmptyTypes);
				if (button != null) {
					button.Invoke (script, null);
					return Step ();
				}
			}
		}
		Console.WriteLine ("no active script has " + words[0]);
		return true;
	}

	// Runs one frame and opens the menu when StudioLogo asks for it.
	static bool Step () {
		// When scene "1" is requested, Frame has already emptied the objects; Menu builds the new
		// scene and a further frame runs its Awake and Start. Any other scene, such as "Game", or
		// a quit makes Step false.
		Engine.Frame (frame);
		if (Engine.scene == "1") {
			Engine.scene = null;
			Menu ();
			return Step ();
		}
		return !Engine.quit && Engine.scene == null;
	}

	// What a player sees of the menu, on one line.
	public static string View () {
		var parts = new List<string> ();
		foreach (GameObject o in Engine.objects) {
			Text text = o.GetComponent<Text> ();
			Image image = o.GetComponent<Image> ();
			Animator animator = o.GetComponent<Animator> ();
			// Skipped: inactive objects, objects off the canvas, and labels whose text is still
			// empty.
			if (!o.activeInHierarchy || !OnCanvas (o) || text != null && text.text == "") {
				continue;
			}
			string part = o.name;
			if (text != null) {
				part += " \"" + text.text + "\"";
			}
			if (image != null) {
				// An override sprite wins over the sprite, so a line reads, for example, "Garlarix
				// [garlarix] (animated)".
				part += " [" + (image.overrideSprite ?? image.sprite).name + "]";
			}
			if (animator != null && animator.enabled) {
				part += " (animated)";
			}
			parts.Add (part);
		}
		parts.Add ("ball: " + playerMaterial.mainTexture.name);
		// Angles print with at most one decimal, so 12.34 shows as "12.3" and 40 as "40".
		parts.Add ("pipe system: " + pipeSystem.localRotation.eulerAngles.z.ToString ("0.#"));
		parts.Add ("world: " + world.localRotation.eulerAngles.x.ToString ("0.#"));
		return "screen: " + string.Join (" | ", parts);
	}

	static bool OnCanvas (GameObject o) {
		for (Transform t = o.transform.parent; t != null; t = t.parent) {
			if (t.gameObject == canvas) {
				return true;
			}
		}
		return false;
	}

	static GameObject Make (string name, GameObject parent) {
		GameObject o = new GameObject (name);
		o.transform.parent = parent.transform;
		return o;
	}

	static Text Label (string name, GameObject parent, string text = "") {
		Text label = Make (name, parent).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	static T Asset<T> (string name) where T : UnityEngine.Object, new () {
		return new T { name = name };
	}

	static string[] Names (string name, int count) {
		// Numbered from 1: Names("skin", 3) gives "skin 1", "skin 2", "skin 3", so skin index 4
		// shows as "skin 5".
		return Enumerable.Range (1, count).Select (i => name + " " + i).ToArray ();
	}

	static T[] Assets<T> (string name, int count) where T : UnityEngine.Object, new () {
		return Names (name, count).Select (Asset<T>).ToArray ();
	}

	// The menu scene, scene 1.
	static void Menu () {
		AudioClip click = Asset<AudioClip> ("click");
		new GameObject ("Sound Source").AddComponent<AudioSource> ();
		// The menu's visible UI is made under the canvas; the script holders made directly with
		// new GameObject stay off it and out of View.
		canvas = new GameObject ("Canvas");

		new GameObject ("Back Button").AddComponent<AndroidBackButton> ().closeText = Names ("close text", 9);
		new GameObject ("Rate Popup").AddComponent<RatePopup> ();

		SocialReward reward = new GameObject ("Social Reward").AddComponent<SocialReward> ();
		reward.sound = click;
		reward.FBObject = Make ("Facebook", canvas);
		reward.FBObject.SetActive (false);
		reward.TwitterObject = Make ("Twitter", canvas);
		reward.TwitterObject.SetActive (false);
		reward.epicDiamondText = Label ("Epic Diamond Text", canvas);
		reward.epicDiamondAdded = Label ("Epic Diamond Added", canvas);

		GameObject solo = Make ("Solo", canvas);
		solo.AddComponent<Animator> ();
		solo.AddComponent<SoloAnimOff> ();
		GameObject garlarix = Make ("Garlarix", canvas);
		garlarix.AddComponent<Animator> ();
		GarlarixController controller = garlarix.AddComponent<GarlarixController> ();
		controller.happyEmot = Asset<Sprite> ("happy");
		controller.button = garlarix.AddComponent<Button> ();
		controller.button.image = garlarix.AddComponent<Image> ();
		controller.button.image.sprite = Asset<Sprite> ("garlarix");

		world = new GameObject ("World").transform;
		PipeSystem system = Make ("Pipe System", world.gameObject).AddComponent<PipeSystem> ();
		pipeSystem = system.transform;
		// Four pipes, each drawing a curve radius in 5..15 and an angle in 20..60 degrees whenever
		// Pipe.Generate runs.
		system.pipes = new Pipe[4];
		for (int i = 0; i < system.pipes.Length; i++) {
			system.pipes[i] = Make ("Pipe", system.gameObject).AddComponent<Pipe> ();
			system.pipes[i].minCurveRadius = 5f;
			system.pipes[i].maxCurveRadius = 15f;
			system.pipes[i].minCurveAngle = 20f;
			system.pipes[i].maxCurveAngle = 60f;
		}
		PlayerForMenu player = new GameObject ("Player").AddComponent<PlayerForMenu> ();
		player.pipeSystem = system;
		player.velocity = 8f;

		GameObject panel = Make ("Main Menu", canvas);
		Make ("Skins", panel).AddComponent<Button> ();
		MainMenu mainMenu = panel.AddComponent<MainMenu> ();
		mainMenu.playerForMenu = player;

		playerMaterial = Asset<Material> ("player");
		// Thirty textures, "skin 1" to "skin 30", shared by InitSkin and the skin select screen so
		// both index the same list.
		Texture[] skins = Assets<Texture> ("skin", 30);
		InitSkin initSkin = new GameObject ("Init Skin").AddComponent<InitSkin> ();
		initSkin.playerMaterial = playerMaterial;
		initSkin.textureSkin = skins;

		GameObject screen = Make ("Skin Select", canvas);
		screen.AddComponent<SwipeDetector> ();
		SkinSelectUI ui = mainMenu.skinSelectUI = screen.AddComponent<SkinSelectUI> ();
		ui.sound = click;
		ui.newSkinSound = Asset<AudioClip> ("new skin");
		ui.mainMenu = mainMenu;
		ui.initSkinManager = initSkin;
		ui.playerMaterial = playerMaterial;
		ui.textureSkin = skins;
		ui.unknownTexture = Asset<Texture> ("unknown");
		ui.normalDiamondCounter = Label ("Normal Diamonds", screen);
		ui.epicDiamondCounter = Label ("Epic Diamonds", screen);
		ui.legendaryDiamondCounter = Label ("Legendary Diamonds", screen);
		ui.skinNumberText = Label ("Skin Number", screen);
		ui.skinTypeText = Label ("Skin Type", screen);
		ui.leftArrow = Make ("Left Arrow", screen);
		ui.rightArrow = Make ("Right Arrow", screen);
		ui.toFirst = Make ("To First", screen);
		ui.toLast = Make ("To Last", screen);
		ui.unlockObject = Make ("Unlock", screen);
		Make ("Play", ui.unlockObject);
		Make ("Diamond", ui.unlockObject).AddComponent<Image> ();
		Label ("Price", ui.unlockObject);
		ui.notEnoughDiamondObject = Label ("Not Enough", screen, "Not enough diamonds!").gameObject;
		// A prefab: an asset, not an object of the scene.
		ui.fireworksParticle = new GameObject ("Fireworks");
		// Taken out of the scene so it gets no frames and is never listed; Instantiate makes a
		// clone named "Fireworks(Clone)" that is.
		Engine.objects.Remove (ui.fireworksParticle);
		ui.shareObject = Make ("Share", screen);
		ui.sphere = Make ("Sphere", screen);
		ui.sphere.AddComponent<Animator> ();
		ui.legendaryAdditions = Names ("Legendary Addition", 5).Select (n => Make (n, ui.sphere)).ToArray ();
		ui.materialLegendaryAdditions = Assets<Material> ("legendary addition", 5);
		ui.textureLegendaryAdditions = Assets<Texture> ("legendary addition", 5);
		ui.purpleColor = new Color { r = 0.5f, b = 1f, a = 1f };
		ui.orangeColor = new Color { r = 1f, g = 0.5f, a = 1f };
		ui.normalDiamondSprite = Asset<Sprite> ("normal diamond");
		ui.epicDiamondSprite = Asset<Sprite> ("epic diamond");
		ui.legendaryDiamondSprite = Asset<Sprite> ("legendary diamond");
		// Hidden until onClickSkins; Engine.Run checks activeInHierarchy before marking a script,
		// so this screen's scripts first get Awake and Start when it is shown.
		screen.SetActive (false);

		ShareApp share = new GameObject ("Share App").AddComponent<ShareApp> ();
		share.sound = click;
		share.closeText = Names ("share text", 5);
	}
}

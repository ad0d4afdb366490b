// The example plays the engine's part: it builds the game's two levels in code, as Unity would load them from their scenes,
// reads keys from standard input, one a line, runs one second of frames after each and prints what the screen shows.
// Sounds, particles and images are blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program {

	/// <summary>
	/// Reads until standard input ends; each line, trimmed and lowercased, is one key press
	/// followed by a second of frames and one printed status line.
	/// </summary>
	static void Main () {
		Begin ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Play (line.Trim ().ToLower ());
			Console.WriteLine (Screen ());
		}
	}

	public static void Begin () { //the menu scene keeps its object, then the game is loaded
		// The builders must be registered first: LoadLevel calls the one for its index at once,
		// and a missing index would throw from the dictionary.
		Engine.levels [1] = Game;
		Engine.levels [2] = Credits;
		new GameObject ("Menu").AddComponent<DontDestroyOnLoad> ();
		Application.LoadLevel (1);
	}

	public static void Play (string key) { //w, a, s, d, space, keypad0, down, escape, l; empty or wait presses nothing
		// TryParse ignores case, so w or keypad0 match KeyCode names, and down is renamed to
		// DownArrow because it is no KeyCode name; a number parses as the enum value, so 0 presses
		// W, while empty or unknown words press nothing.
		if (Enum.TryParse (key == "down" ? "DownArrow" : key, true, out KeyCode code))
			Engine.Press (code);
		// 50 frames of Time.deltaTime 0.02 make one second; the key is down only in the first of
		// them, since each frame clears the keys at its end.
		for (int frame = 0; frame < 50; frame++)
			Engine.Frame ();
	}

	/// <summary>
	/// Level 2 shows only the credits fades; otherwise it looks objects up by the names and types
	/// that Game creates.
	/// </summary>
	static string Screen () {
		if (Engine.level == 2) {
			var credits = Object.FindObjectsOfType<EndScreen> () [0];
			return $"level 2 | credits {credits.creditsCanvasGroup.alpha:0.00} | continue {credits.continueCanvasGroup.alpha:0.00} | music {credits.owlsynthSource.volume:0.00} | black {credits.BlackFade.color.a:0.00}";
		}
		var player = GameObject.Find ("Player");
		var game = Object.FindObjectsOfType<GameController> () [0];
		var door = Object.FindObjectsOfType<DoorScript> () [0];
		var tutorial = player.GetComponent<TutorialScript> ();
		var gui = GameObject.Find ("GUI").GetComponent<CanvasGroup> ();
		// The image number is the index of the first enabled tutorial image, or -1 when none is
		// enabled.
		return $"level 1 | {(game.gameIsRunning ? "running" : "paused")} | player {player.transform.position} {player.GetComponent<PlayerMovement> ().direction}"
			+ $" | ice {string.Join (" ", Object.FindObjectsOfType<CubeMove> ().Select (c => c.transform.position))}"
			+ $" | enemy {string.Join (" ", Object.FindObjectsOfType<EnemyMovement> ().Select (e => e.transform.position + (e.enemyIsMoving ? " moving" : " still")))}"
			+ $" | door {door.currentAmount} hits left, {(door.GetComponent<Collider> ().enabled ? "closed" : "open")}"
			+ $" | bridge {(GameObject.Find ("Bridge").GetComponent<Collider> ().isTrigger ? "walkable" : "solid")}"
			+ $" | checkpoint {game.levelInformation.checkpointScript.gameObject.name} | gui {gui.alpha:0.00} | black {game.blackFade.color.a:0.00}"
			+ $" | tutorial {tutorial.tutorialstate}, image {Array.FindIndex (tutorial.tutorialImages, i => i.enabled)}";
	}

	static GameObject Box (string name, string tag, float x, float y, float z, bool trigger = false) { //a cube of the grid with its collider
		var box = new GameObject (name) { tag = tag };
		box.transform.position = new Vector3 (x, y, z);
		// The collider's box is the transform's position and scale, so a unit cube spans half a
		// unit each way; a trigger box reports touches but lets the player's ray pass.
		box.AddComponent<BoxCollider> ().isTrigger = trigger;
		return box;
	}

	static AudioClip[] Clips (int count) {
		return Enumerable.Range (0, count).Select (i => new AudioClip { name = "clip " + i }).ToArray ();
	}

	static Image Fade (float alpha) {
		var fade = new GameObject ("BlackFade").AddComponent<Image> ();
		fade.color = new Color (0, 0, 0, alpha);
		return fade;
	}

	//level 1, x right, z up: the player starts at the tutorial's checkpoint (3, 0); the door (3..4, 4) behind its blocker opens to the bridge (3, 5),
	//the second checkpoint (3, 7) and the end (3, 9); the enemy walks up from (0, 1) towards the ice cube (0, 4); an ice cube (4, -1) lies before the hole (6, -1)
	static void Game () {
		var particles = new GameObject ("Particles");
		particles.AddComponent<ParticleSystem> ();
		var game = new GameObject ("GameController") { tag = "ControllerCube" }.AddComponent<GameController> ();
		// The game runs from the start, so PlayerMovement reads keys in the first frame.
		game.gameIsRunning = true;
		game.blackFade = Fade (0);

		// With scale 1.1, the contact limit beside a unit cube is (1.1 + 1) / 2 - 0.01 = 1.04,
		// above the 1 unit between neighbouring centres.
		var player = Box ("Player", "Player", 3, 0, 0);
		player.transform.localScale = new Vector3 (1.1f, 1.1f, 1.1f); //as Unity's contact offset: touches what stands next to it
		player.AddComponent<PlayerMovement> ().gameController = game;
		player.AddComponent<AudioSource> ();
		var tutorial = player.AddComponent<TutorialScript> ();
		tutorial.TutAudioClip = new AudioClip ();
		tutorial.tutorialImages = Enumerable.Range (0, 6).Select (i => new GameObject ("TutorialImage" + i).AddComponent<Image> ()).ToArray ();
		foreach (var image in tutorial.tutorialImages.Skip (1))
			image.enabled = false;
		// It is solid and one step up from the player's start, so the ray blocks W there.
		Box ("TutorialBlocker", "TutorialBlocker", 3, 0, 1);
		var trigger = Box ("TutorialTrigger", "TutorialTrigger", 5, 0, -1, true).AddComponent<TutorialTriggers> ();
		trigger.triggerTutState = TutorialScript.Tutorialstate.LochTut;
		trigger.amountNeeded = 1;

		var levels = new [] { Box ("CheckpointTutorial", "Checkpoint", 3, 0, 0, true), Box ("Checkpoint2", "Checkpoint", 3, 0, 7, true) }
			.Select (c => c.AddComponent<LevelInformation> ()).ToArray ();
		foreach (var level in levels) {
			level.checkpointScript = level.gameObject.AddComponent<CheckpointScript> ();
			level.checkpointScript.myCheckpointLevelInformation = level;
			level.checkpointScript.gameController = game;
		}
		// The two checkpoints point at each other, and the second one's collider starts disabled,
		// so it gives no contacts while disabled.
		levels [0].nextCheckpoint = levels [1];
		levels [1].nextCheckpoint = levels [0];
		levels [1].GetComponent<BoxCollider> ().enabled = false;
		// The current level information decides where RestartLevel puts the player and whether it
		// resets the tutorial.
		game.levelInformation = levels [0];

		foreach (var (x, y, z) in new [] { (0, 0, -1), (7, 0, 0), (6, -2, -1) })
			Box ("Wall", "LevelCube", x, y, z);
		Box ("Hole", "LochCube", 6, 0, -1, true);
		// The cubes are kinematic, so the engine's velocity step leaves them still; (3, 2) and (4,
		// 2) stand before the door blocker, (0, 4) is in the enemy's path and (4, -1) is two cells
		// from the hole.
		foreach (var (x, z) in new [] { (3, 2), (4, 2), (5, 0), (0, 4), (4, -1) }) {
			var cube = Box ("IceCube", "EisCube", x, 0, z);
			cube.AddComponent<Rigidbody> ().isKinematic = true;
			cube.AddComponent<AudioSource> ();
			var move = cube.AddComponent<CubeMove> ();
			move.gameController = game;
			move.richtungspeed = 10;
			move.dropspeed = new Vector3 (0, -5, 0);
			move.deathParticles = move.doorHitParticles = particles;
			move.cubeAudioClip = Clips (13);
		}

		// The enemy is a trigger, so its touches arrive as OnTrigger messages and the player's ray
		// does not stop at it.
		var enemyObject = Box ("Enemy", "Enemy", 0, 0, 1, true);
		enemyObject.AddComponent<Rigidbody> ().isKinematic = true;
		enemyObject.AddComponent<AudioSource> ();
		var enemy = enemyObject.AddComponent<EnemyMovement> ();
		enemy.wegweiser = new [] { "u", "u", "u", "u", "u" };
		enemy.enemyspeed = 0.1f;
		enemy.enemyIsMoving = true;
		enemy.gameController = game;
		enemy.deathParticles = particles;
		enemy.enemyAudioClip = Clips (5);

		// The parent is solid, which blocks a step onto (3, 5); the screen counts the bridge as
		// walkable once this parent's collider is a trigger.
		var bridgeParent = Box ("Bridge", "Untagged", 3, 0, 5);
		var bridge = Box ("BridgePlanks", "Untagged", 3, 0, 5, true);
		bridge.transform.parent = bridgeParent.transform;
		bridge.AddComponent<AudioSource> ();
		var bridgeScript = bridge.AddComponent<BridgeScript> ();
		bridgeScript.bridgeParticles = bridge.AddComponent<ParticleSystem> ();
		bridgeScript.appearSpeed = 1;
		bridgeScript.callBridgeDissapearSpeed = 1;
		bridgeScript.bridgeAudioClip = Clips (2);

		// Scale 2 on x makes both boxes span x 2.5 to 4.5, covering columns 3 and 4; the blocker
		// at z 3 is solid, and the door at z 4 is a trigger.
		var blocker = Box ("DoorCubePlayer", "Untagged", 3.5f, 0, 3);
		var doorObject = Box ("Door", "DoorCube", 3.5f, 0, 4, true);
		blocker.transform.localScale = doorObject.transform.localScale = new Vector3 (2, 1, 1);
		doorObject.AddComponent<MeshRenderer> ();
		var door = doorObject.AddComponent<DoorScript> ();
		door.callBridgeAppearSpeed = 1;
		door.bridgeScript = bridgeScript;
		door.DoorCubePlayer = blocker;
		door.amountToOpenDoor = 2;
		door.doorParticles = particles;
		door.doorAudioClip = Clips (4);
		door.gitterDistance = 3;
		door.dividedBy = 4;
		door.CollideAudioSource = doorObject.AddComponent<AudioSource> ();
		door.RumbleAudioSource = doorObject.AddComponent<AudioSource> ();
		door.RumbleAudioSource.Play ();

		Box ("End", "Untagged", 3, 0, 9, true).AddComponent<EndScript> ();
		var water = new GameObject ("Water").AddComponent<WaterParticleScript> ();
		water.myparticles = water.gameObject.AddComponent<ParticleSystem> ();
		var gui = new GameObject ("GUI").AddComponent<UIScript> ();
		gui.gameController = game;
		gui.guiElements = gui.gameObject.AddComponent<CanvasGroup> ();
		gui.guiElements.alpha = 0;
		gui.guiElements.interactable = false;
	}

	//level 2, the credits
	static void Credits () {
		var credits = new GameObject ("EndScreen").AddComponent<EndScreen> ();
		credits.creditsCanvasGroup = new GameObject ("Credits").AddComponent<CanvasGroup> ();
		credits.continueCanvasGroup = new GameObject ("Continue").AddComponent<CanvasGroup> ();
		// Both groups start transparent, the black image opaque and the music silent, so the
		// credits fades start from 0 with black at 1.
		credits.creditsCanvasGroup.alpha = credits.continueCanvasGroup.alpha = 0;
		credits.fadeTimeBlack = credits.fadeTimeCredits = 1;
		credits.creditsMinimumTime = 2;
		credits.BlackFade = Fade (1);
		credits.musicVolume = 0.5f;
		credits.musicFadeSpeed = 2;
		credits.owlsynthSource = credits.gameObject.AddComponent<AudioSource> ();
		credits.owlsynthSource.volume = 0;
		credits.owlsynthClip = new AudioClip ();
	}
}

/*
 * Plays the game through its key handling and checks where objects end up. The constructor calls
 * Program.Begin, and xUnit builds a new instance for every test, so each test starts from that
 * begun state. Keys feeds space-separated tokens to Program.Play one by one, while Engine.Press
 * and Engine.Frame let a test stop inside a slide and check mid-frame state. Assertions find
 * objects by type or by name, and positions are read as (x, 0, z).
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

//the game, played on the example's levels as the example plays them; the engine stand-in is static, so all run in this one class, one at a time
public class JobTests {
	/// <summary>
	/// Tokens are key names except "wait", which the tests use to let time pass.
	/// </summary>
	const string Tutorial = "s w a d"; //moves in all four directions, back at the start (3, 0)
	const string DoorOpened = Tutorial + " w space d w space"; //both ice cubes (3, 2) and (4, 2) pushed into the door; the player at (4, 1)

	public JobTests () {
		Program.Begin ();
	}

	/// <summary>
	/// Tokens must be separated by exactly one space: Split(' ') turns two spaces into an empty
	/// token that is also passed to Play.
	/// </summary>
	static void Keys (string keys) {
		foreach (var key in keys.Split (' '))
			Program.Play (key);
	}

	/// <summary>
	/// The first object found; if there is none, indexing the empty array throws, so the test fails
	/// there.
	/// </summary>
	static T The<T> () where T : Object => Object.FindObjectsOfType<T> () [0];
	static Transform Player => GameObject.Find ("Player").transform;
	/// <summary>
	/// The index comment ties each array slot to the cube's starting (x, z), so these tests depend
	/// on the order FindObjectsOfType returns.
	/// </summary>
	static CubeMove Cube (int index) => Object.FindObjectsOfType<CubeMove> () [index]; //(3, 2), (4, 2), (5, 0), (0, 4), (4, -1)
	/// <summary>
	/// The position of the cube's current clip in its clip array, or -1 if the clip is not in it,
	/// which fails any InRange check.
	/// </summary>
	static int Sound (CubeMove cube) => Array.IndexOf (cube.cubeAudioClip, cube.GetComponent<AudioSource> ().clip);

	[Fact]
	public void WalkStepsTurnsWhenBlockedAndStopsWhenPaused () {
		// The step down moves the player to (3, -1); the step right is blocked.
		Keys ("s d");
		Assert.Equal (new Vector3 (3, 0, -1), Player.position); //the ice cube at (4, -1) blocks the step right
		Assert.Equal (PlayerMovement.Direction.right, Player.GetComponent<PlayerMovement> ().direction);
		// Paused, the step left is ignored, so the position does not change.
		Keys ("escape a");
		Assert.Equal (new Vector3 (3, 0, -1), Player.position);
	}

	[Fact]
	public void PushedIceCubeSlidesToTheWallWithSounds () {
		Keys ("d");
		// Pressing and advancing a single frame catches the cube at the start of its slide, before
		// "wait" lets it reach the wall.
		Engine.Press (KeyCode.Space);
		Engine.Frame ();
		Assert.InRange (Sound (Cube (2)), 3, 7);
		Keys ("wait");
		Assert.Equal (new Vector3 (6, 0, 0), Cube (2).transform.position);
		Assert.InRange (Sound (Cube (2)), 0, 2);
	}

	[Fact]
	public void IceCubeFillsTheHole () {
		Keys ("s d space");
		// Pushed right from (4, -1), the cube stops at x 6 with y lowered to -1.
		Assert.Equal (new Vector3 (6, -1, -1), Cube (4).transform.position);
	}

	[Fact]
	public void DoorThinsThenOpensAndCallsTheBridge () {
		var door = The<DoorScript> ();
		// The player stands at (3, 1) and pushes cube (3, 2) into the door; one cube halves the
		// door's z scale.
		Keys (Tutorial + " w space");
		Assert.Equal (1, door.currentAmount);
		Assert.Equal (0.5f, door.transform.localScale.z, 3);
		// A used cube is moved aside to (20, 0, -1).
		Assert.Equal (new Vector3 (20, 0, -1), Cube (0).transform.position);
		Assert.InRange (Sound (Cube (0)), 8, 12);
		Assert.NotNull (GameObject.Find ("Particles(Clone)"));
		// From (4, 1), the second push opens the door, but the bridge only starts growing after
		// time passes.
		Keys ("d w space");
		Assert.False (door.GetComponent<Collider> ().enabled);
		Assert.False (door.GetComponent<MeshRenderer> ().enabled);
		Assert.True (door.DoorCubePlayer.GetComponent<BoxCollider> ().isTrigger);
		Assert.False (door.RumbleAudioSource.isPlaying);
		Assert.True (door.CollideAudioSource.isPlaying);
		Assert.Equal (0, door.bridgeScript.transform.localScale.x);
		Keys ("wait");
		Assert.True (door.bridgeScript.transform.localScale.x > 0);
	}

	[Fact]
	public void DoorRattlesWhileThePlayerIsInFront () {
		var door = The<DoorScript> ().transform;
		Keys (Tutorial);
		// The door stays at its resting position until the player stands in front of it.
		Assert.Equal (new Vector3 (3.5f, 0, 4), door.position);
		Keys ("w");
		Assert.NotEqual (new Vector3 (3.5f, 0, 4), door.position);
		Assert.True (Vector3.Distance (door.position, new Vector3 (3.5f, 0, 4)) < 0.1f);
	}

	[Fact]
	public void BridgeGrowsIsCrossedThenTurnsSolidAndShrinks () {
		var bridge = The<BridgeScript> ();
		var parent = bridge.transform.parent.GetComponent<BoxCollider> ();
		Keys (DoorOpened + " wait wait");
		Assert.Equal (new Vector3 (1, 1, 1), bridge.transform.localScale);
		Assert.True (parent.isTrigger);
		Assert.True (bridge.GetComponent<AudioSource> ().isPlaying);
		// One step left, then six steps up, carries the player over the bridge from (3, 1) to (3,
		// 7).
		Keys ("a w w w w w w");
		Assert.Equal (new Vector3 (3, 0, 7), Player.position);
		Assert.False (parent.isTrigger);
		Keys ("wait wait");
		Assert.Equal (0, bridge.transform.localScale.x);
	}

	[Fact]
	public void EnemyWalkingUpTurnsBeforeTheIceCube () {
		var enemy = The<EnemyMovement> ();
		// Cube 3 normally sits at (0, 4).
		Cube (3).transform.position = new Vector3 (0, 0, 2); //an ice cube before the path's first step: the enemy waits there until it is gone
		Keys ("wait");
		Assert.Equal (new Vector3 (0, 0, 1), enemy.transform.position);
		Cube (3).transform.position = new Vector3 (0, 0, 4);
		Keys ("wait");
		Assert.True (enemy.transform.position.z > 1);
		// For three more seconds the enemy keeps moving between z 1 and 3, turning back before the
		// cube at z 4.
		for (int second = 0; second < 3; second++) {
			Keys ("wait");
			Assert.True (enemy.enemyIsMoving);
			Assert.InRange (enemy.transform.position.z, 1, 3);
		}
	}

	[Fact]
	public void IceCubeKillsTheEnemy () {
		var enemy = The<EnemyMovement> ();
		Keys ("a w w w w w a a s space");
		// The hit enemy is parked at (20, 0, 0), the same far-off spot as a used cube.
		Assert.Equal (new Vector3 (20, 0, 0), enemy.transform.position);
		Assert.False (enemy.enemyIsMoving);
		Assert.True (enemy.GetComponent<AudioSource> ().isPlaying);
		Assert.Equal (new Vector3 (0, 0, 0), Cube (3).transform.position);
	}

	[Fact]
	public void CaughtRestartsTheLevel () {
		var tutorial = Player.GetComponent<TutorialScript> ();
		// After the restart, player, cube and tutorial state are back to how they start, even
		// though the pushed cube had moved.
		Keys (Tutorial + " d space a a a"); //the ice cube (5, 0) pushed to (6, 0), then the player walks next to the enemy
		Assert.Equal (new Vector3 (3, 0, 0), Player.position);
		Assert.Equal (new Vector3 (5, 0, 0), Cube (2).transform.position);
		Assert.Equal (TutorialScript.Tutorialstate.MoveTut, tutorial.tutorialstate);
		Assert.True (GameObject.Find ("TutorialBlocker").GetComponent<BoxCollider> ().enabled);
		Assert.True (The<EnemyMovement> ().enemyIsMoving);
	}

	[Fact]
	public void CheckpointMakesItsLevelCurrent () {
		var game = The<GameController> ();
		var tutorialCheckpoint = game.levelInformation.checkpointScript;
		// After the door opens, one step left and five steps up reach the second checkpoint.
		Keys (DoorOpened + " wait a w w w w w");
		Assert.Equal ("Checkpoint2", game.levelInformation.checkpointScript.gameObject.name);
		Assert.False (game.levelInformation.GetComponent<BoxCollider> ().enabled);
		Assert.True (tutorialCheckpoint.GetComponent<BoxCollider> ().enabled);
	}

	[Fact]
	public void EscapePausesAndResumes () {
		var game = The<GameController> ();
		var gui = GameObject.Find ("GUI").GetComponent<CanvasGroup> ();
		var water = The<WaterParticleScript> ().myparticles;
		var enemy = The<EnemyMovement> ().transform;
		Keys ("d");
		// Pausing in the middle of the slide freezes the cube between x 5 and 6.
		Engine.Press (KeyCode.Space);
		Engine.Frame ();
		Keys ("escape");
		var enemyPosition = enemy.position;
		Keys ("w");
		Assert.False (game.gameIsRunning);
		Assert.Equal (1, gui.alpha);
		Assert.True (gui.interactable);
		Assert.False (water.isPlaying);
		Assert.Equal (enemyPosition, enemy.position);
		Assert.InRange (Cube (2).transform.position.x, 5.1f, 5.9f);
		Assert.Equal (new Vector3 (4, 0, 0), Player.position);
		Keys ("escape");
		Assert.True (game.gameIsRunning);
		Assert.Equal (0, gui.alpha);
		Assert.False (gui.interactable);
		Assert.True (water.isPlaying);
		// After resuming, the frozen slide completes.
		Assert.Equal (new Vector3 (6, 0, 0), Cube (2).transform.position);
	}

	[Fact]
	public void ReachingTheEndFadesToTheCredits () {
		// Two steps beyond the checkpoint test, the player reaches the end and the black fade is
		// almost opaque.
		Keys (DoorOpened + " wait a w w w w w w w");
		Assert.True (The<GameController> ().blackFade.color.a > 0.9f);
		Keys ("wait");
		Assert.Equal (2, Engine.level);
		Assert.Null (GameObject.Find ("Player"));
	}

	[Fact]
	public void CreditsFadeInWaitThenReturnToTheGame () {
		Application.LoadLevel (2);
		var credits = The<EndScreen> ();
		// Three waits let the fades and the music volume reach their final values.
		Keys ("space wait wait wait"); //space is too early: the continue text is not shown yet
		Assert.Equal (2, Engine.level);
		Assert.Equal (0, credits.BlackFade.color.a);
		Assert.Equal (1, credits.creditsCanvasGroup.alpha);
		Assert.Equal (1, credits.continueCanvasGroup.alpha);
		Assert.Equal (0.5f, credits.owlsynthSource.volume);
		Assert.True (credits.owlsynthSource.isPlaying);
		Keys ("l");
		// "l" loads the scene again, so a new EndScreen instance exists.
		Assert.NotSame (credits, The<EndScreen> ());
		Keys ("wait wait down");
		// Pressing down fades the music out before the game level loads.
		Assert.InRange (The<EndScreen> ().owlsynthSource.volume, 0, 0.05f);
		Keys ("wait");
		Assert.Equal (1, Engine.level);
	}

	[Fact]
	public void TutorialShowsPushThenTheTriggersState () {
		var tutorial = Player.GetComponent<TutorialScript> ();
		Keys (Tutorial);
		Assert.Equal (TutorialScript.Tutorialstate.PushTut, tutorial.tutorialstate);
		// Only the image at index 1 is shown among the six tutorial images.
		Assert.Equal (new [] { 1 }, Enumerable.Range (0, 6).Where (i => tutorial.tutorialImages [i].enabled));
		Assert.False (GameObject.Find ("TutorialBlocker").GetComponent<BoxCollider> ().enabled);
		Keys ("s d space");
		Assert.Equal (TutorialScript.Tutorialstate.LochTut, tutorial.tutorialstate);
		Assert.Equal (new [] { 3 }, Enumerable.Range (0, 6).Where (i => tutorial.tutorialImages [i].enabled));
		Assert.Same (tutorial.TutAudioClip, tutorial.TutAudioSource.clip);
	}

	[Fact]
	public void KeptObjectSurvivesALevelLoad () {
		var kept = Object.FindObjectsOfType<DontDestroyOnLoad> ();
		Application.LoadLevel (2);
		// The same kept instances, in the same order, remain after the load, while the level's
		// Player is gone.
		Assert.Equal (kept, Object.FindObjectsOfType<DontDestroyOnLoad> ());
		Assert.Null (GameObject.Find ("Player"));
	}
}

/*
 * Keeps the running flag, the current checkpoint's level information and the black fade image.
 * RestartLevel moves the player back to that checkpoint and calls Reset on every cube, enemy, door
 * and bridge, while FadeOut fades the image to black and then loads level 2.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameController : MonoBehaviour {

	public bool gameIsRunning;
	public LevelInformation levelInformation; //information zum aktuellen level
	public Image blackFade; //schwarz für fade zu den credits

	public void EnterNextLevel () {
		levelInformation.checkpointScript.Reset ();
	}

	public void RestartLevel () { //spieler wurde gefangen: zurück zum checkpoint, alles zurücksetzen
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		player.transform.position = levelInformation.checkpointScript.transform.position;
		foreach (CubeMove cube in FindObjectsOfType<CubeMove> ()) {
			cube.Reset ();
		}
		foreach (EnemyMovement enemy in FindObjectsOfType<EnemyMovement> ()) {
			enemy.Reset ();
		}
		foreach (DoorScript door in FindObjectsOfType<DoorScript> ()) {
			door.Reset ();
		}
		foreach (BridgeScript bridge in FindObjectsOfType<BridgeScript> ()) {
			bridge.Reset ();
		}
		levelInformation.checkpointScript.Reset ();
		// The tutorial is reset only when the current checkpoint is the one named
		// CheckpointTutorial.
		if (levelInformation.checkpointScript.gameObject.name == "CheckpointTutorial") {
			player.GetComponent<TutorialScript> ().Reset ();
		}
	}

	public void FadeOut () {
		blackFade.DOFade (1, 1).OnComplete (LoadCredits);
	}

	void LoadCredits () {
		Application.LoadLevel (2);
	}
}

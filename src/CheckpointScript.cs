using UnityEngine;

public class CheckpointScript : MonoBehaviour {
	public LevelInformation myCheckpointLevelInformation; //information zum level, das mit dem checkpoint verknuepft ist
	public GameController gameController;

	private BoxCollider myboxcollider;

	void Start () {
		myboxcollider = gameObject.GetComponent<BoxCollider> ();
	}
	

	void Update () {
		
	}

	void OnTriggerEnter(Collider other) {
		if (other.transform.tag == "Player") { //Kollision Player
			gameController.levelInformation = myCheckpointLevelInformation;//current level information auf diesen level information checkpoint setzen
			// Disabling the collider makes this checkpoint fire only once.
			myboxcollider.enabled = false;

			gameController.EnterNextLevel ();
		}
}

	public void Reset(){
		myboxcollider.enabled = false;
		// Re-arms the next checkpoint, so nextCheckpoint must be assigned for every checkpoint
		// that gets reset.
		myCheckpointLevelInformation.nextCheckpoint.checkpointScript.myboxcollider.enabled = true;
	}
}

/*
 * Moves an ice cube the player pushes. Pressing space, keypad 0 or down arrow while touching it
 * starts it sliding in the player's facing direction. It keeps sliding until it hits another ice
 * or level cube, where it snaps to whole grid coordinates and turns kinematic. A door trigger
 * parks it off the field, a hole trigger drops it once it is centred over the hole, and Reset
 * restores its start position. Velocity changes go through myvelocity, which LateUpdate writes
 * back onto the rigidbody every frame while the game runs.
 */
using UnityEngine;

public class CubeMove : MonoBehaviour {

	public GameController gameController;

	/// <summary>
	/// Velocity set when the cube drops into a hole.
	/// </summary>
	public Vector3 dropspeed;
	Vector3 gridposition;

	public float richtungspeed;


	//Variablen für Runden des Vektors
	float posx;
	float posy;
	float posz;
	/// <summary>
	/// Target velocity for the slide; LateUpdate reapplies it each frame, so the speed stays
	/// constant whatever physics did.
	/// </summary>
	Vector3 myvelocity;

	bool playerIsTouching;
	bool readyToDrop;
	Rigidbody myrb;
	PlayerMovement pm;
	GameObject player;

	GameObject collidedLochCube;

	Vector3 startposition;

	public GameObject deathParticles;
	public GameObject doorHitParticles;

	private AudioSource cubeAudioSource;
	public AudioClip[] cubeAudioClip; //0 - 2 eiswuerfelkollision, 3 - 7 wuerfelschieben, 8 - 12 doorsounds

	void Start () {
		startposition = transform.position;
		myrb = GetComponent<Rigidbody> ();
		cubeAudioSource = GetComponent<AudioSource> ();
		player = GameObject.FindGameObjectWithTag ("Player");
		pm = player.GetComponent<PlayerMovement> ();
		playerIsTouching = false;
		readyToDrop = false;
		collidedLochCube = null;
	}

	void LateUpdate(){
		if (gameController.gameIsRunning) {
			myrb.velocity = myvelocity;
			myvelocity = myrb.velocity;
		} else {
			myrb.velocity = Vector3.zero;
		}
	}

	void OnCollisionEnter(Collision kollision)
	{//Sound Abspielen wenn Eiswuerfel anstoeßt
	//Quelle: https://unity3d.com/learn/tutorials/modules/beginner/live-training-archive/collisions

		posx = Mathf.Round(myrb.transform.position.x);
		posy = Mathf.Round(myrb.transform.position.y);
		posz = Mathf.Round(myrb.transform.position.z);

		// Rounding snaps the cube to the unit grid, e.g. a stop at (3.48, 0, 7.02) becomes (3, 0,
		// 7). Kinematic holds it there until the next push.
		if (kollision.gameObject.tag == "EisCube"||kollision.gameObject.tag=="LevelCube") {
			myrb.isKinematic = true;
			Vector3 spawnpos = new Vector3 (posx, posy, posz);
			myrb.position = spawnpos;
			// The integer Random.Range excludes its upper bound, so this picks clips 0 to 2, the
			// collision sounds.
			PlayAudio (Random.Range (0, 3));
		}
		if (kollision.gameObject.tag == "Player") {
			playerIsTouching = true;
		}
	
}
	void OnCollisionExit(Collision kollision){
		if (kollision.gameObject.tag == "Player") {
			playerIsTouching = false;

		}
	}
	void Update () {
		if (playerIsTouching) 
		{
				if (Input.GetKeyDown (KeyCode.Space) ||Input.GetKeyDown(KeyCode.Keypad0)||Input.GetKeyDown(KeyCode.DownArrow)) {
					// A push needs the player beside the cube along the facing axis and within
					// 0.499 on the cross axis, i.e. the same row or column. For example, facing up
					// with the player at z 4 and the cube at z 5 passes, since 4 < 4.6.
					switch (pm.direction) {
					
					case PlayerMovement.Direction.up:
						if (player.transform.position.z < transform.position.z - 0.4f) {
							if (Mathf.Abs (transform.position.x - player.transform.position.x) < 0.499f) {
								WuerfelSchieben (new Vector3 (0.0f, 0.0f, richtungspeed));
							}
						}
						break;
					case PlayerMovement.Direction.down:
						if (player.transform.position.z > transform.position.z + 0.4f) {
							if (Mathf.Abs (transform.position.x - player.transform.position.x) < 0.499f) {
								WuerfelSchieben (new Vector3 (0.0f, 0.0f, -richtungspeed));
							}
						}
						break;
					case PlayerMovement.Direction.left:
						if (player.transform.position.x > transform.position.x + 0.4f) {
							if (Mathf.Abs (transform.position.z - player.transform.position.z) < 0.499f) {
								WuerfelSchieben (new Vector3 (-richtungspeed, 0.0f, 0.0f));
							}
						}
						break;
					case PlayerMovement.Direction.right:
						if (player.transform.position.x < transform.position.x + 0.4f) {
							if (Mathf.Abs (transform.position.z - player.transform.position.z) < 0.499f) {
								WuerfelSchieben (new Vector3 (richtungspeed, 0.0f, 0.0f));
							}
						}
						break;
					}


			}
		}


		if (readyToDrop) 
		{
			// Drops only once the cube is within 0.3 units of the hole cube. It then snaps to the
			// grid so it falls straight down, and readyToDrop is cleared so this runs once.
			if (Vector3.Distance (collidedLochCube.transform.position, myrb.position) < 0.3f) 
			{
				readyToDrop = false;
				posx = Mathf.Round(myrb.transform.position.x);
				posy = Mathf.Round(myrb.transform.position.y);
				posz = Mathf.Round(myrb.transform.position.z);
				gridposition = new Vector3 (posx, posy, posz);
				myrb.position = gridposition;
				myrb.velocity = dropspeed;
				myvelocity = dropspeed;
			}
		}
	}
	public void WuerfelSchieben(Vector3 newdirection){

		// Clearing isKinematic lets the rigidbody move again; clips 3 to 7 are the pushing sounds.
		myrb.isKinematic = false;
		myrb.velocity = newdirection;
		myvelocity = newdirection;
		PlayAudio (Random.Range (3, 8));
	}
	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "DoorCube") {
			Instantiate (deathParticles, transform.position + new Vector3(0,0,0.5f), deathParticles.transform.rotation);
			Instantiate (doorHitParticles, new Vector3(transform.position.x, transform.position.y, other.transform.position.z), 
				doorHitParticles.transform.rotation);
			
			myrb.isKinematic = true;
			// Parks the cube off the field at (20, 0, -1) rather than destroying it; Reset moves
			// it back to startposition.
			transform.position = new Vector3 (20, 0, -1);
			//wenn tür noch nicht komplett geöffnet ist:
			if (other.GetComponent<DoorScript> ().currentAmount >= 0) {
				PlayAudio (Random.Range (8, 13));
			}
		}
		if (other.gameObject.tag == "LochCube") 
		{
			// Only flags the hole here; Update performs the drop once the cube is centred over it.
			readyToDrop = true;
			collidedLochCube = other.gameObject;
		}
	
}

	public void Reset(){
		transform.position = startposition;
		gameObject.GetComponent<Rigidbody> ().velocity = Vector3.zero;
		gameObject.GetComponent<Rigidbody> ().isKinematic = true;
	}

	public void PlayAudio(int clipToPlay){
		// clipToPlay must index cubeAudioClip; the callers use 0 to 12.
		cubeAudioSource.clip = cubeAudioClip [clipToPlay];
		cubeAudioSource.Play ();
	}
}

/*
 * Runs a door that ice cubes must hit amountToOpenDoor times. Each hit thins it along z. The final
 * hit hides it, makes DoorCubePlayer's collider passable, spawns particles and calls the bridge
 * after a delay. While the player approaches within gitterDistance in front of it, FixedUpdate
 * shakes it harder the closer they get, and Reset restores the hit count, scale, collider,
 * renderer and rumble.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DoorScript : MonoBehaviour {

	public float callBridgeAppearSpeed;
	public BridgeScript bridgeScript;
	public GameObject DoorCubePlayer;
	public float amountToOpenDoor;
	public GameObject doorParticles;
	public float currentAmount;
	private Vector3 makeThinnerBy;
	private Vector3 startScale;
	private BoxCollider myboxcollider;
	private MeshRenderer mymeshrenderer;
	public AudioClip[] doorAudioClip; // 0 - 3 open
	private GameObject playerCube;

	public float gitterDistance; //distanz von tür in welcher gitter wackeln beginnt
	public float dividedBy; // divider dafür, aus abstand wert zu machen

	private Vector3 startPos;
	public AudioSource CollideAudioSource; //Sounds wenn Eiswuerfel anstößt
	public AudioSource RumbleAudioSource; //Sounds wenn Spieler nahe am Tor ist

	void Start () {
		startScale = transform.localScale;
		// currentAmount counts the hits still needed.
		currentAmount = amountToOpenDoor;
		// This is float division. With amountToOpenDoor 4 and a starting z scale of 1, three hits
		// leave 0.25 and the fourth opens the door.
		makeThinnerBy = new Vector3 (0, 0, -1 / amountToOpenDoor);
		myboxcollider = gameObject.GetComponent<BoxCollider> ();
		mymeshrenderer = gameObject.GetComponent<MeshRenderer> ();
		playerCube = GameObject.FindGameObjectWithTag ("Player");
		startPos = transform.position;

	}

	void FixedUpdate()
	{
		//gitter 


		//hole player position
		Vector3 playerpos = playerCube.transform.position;


		float playerPosZ = playerpos.z;
		float myPosZ = transform.position.z; 
		// Shakes only while the player is in front of the door, at smaller z and no more than
		// gitterDistance away along z.
		if (currentAmount >= 0 && playerPosZ <= myPosZ && playerPosZ >= myPosZ-gitterDistance) //aktiv wenn Player in der Nähe und nach Passieren der Tür deaktiviert
		{
			float distanceFromPlayer = Vector3.Distance (playerCube.transform.position, transform.position);

			// Amplitude falls with distance squared: distance 2 and dividedBy 10 give 1/4/10 =
			// 0.025 units either way on x and z, while y stays 0.
			float offsetValue = 1 / (distanceFromPlayer * distanceFromPlayer) / dividedBy;
			Vector3 offset = new Vector3 (Random.Range (-offsetValue, offsetValue), Random.Range (0, 0), Random.Range (-offsetValue, offsetValue));
			// The offset is taken from startPos, not the current position, so the shake never
			// drifts.
			transform.position = startPos + offset;
			
		}

	}

	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "EisCube") {
			currentAmount--;
			if (currentAmount<=0) {
				OpenDoor ();
				//Play sound
				PlayAudio(Random.Range(0,3));

				// The rumble stops once the door is open; Reset restarts it.
				RumbleAudioSource.Stop ();

			} 
			else {
				transform.localScale += makeThinnerBy;
			}
				
		}
	}

	void OpenDoor()
	{
		// Turns the player-side door collider into a trigger so the player can walk through.
		DoorCubePlayer.GetComponent<BoxCollider> ().isTrigger = true;
		myboxcollider.enabled = false;
		mymeshrenderer.enabled = false;
		Instantiate (doorParticles, transform.position, doorParticles.transform.rotation);
		// Invoked by method name, so BridgeAppear runs callBridgeAppearSpeed seconds later.
		bridgeScript.Invoke ("BridgeAppear", callBridgeAppearSpeed);
	}
	public void Reset(){
		currentAmount = amountToOpenDoor;
		transform.localScale = startScale;
		gameObject.GetComponent<Collider> ().enabled = true;
		mymeshrenderer.enabled = true;
		RumbleAudioSource.Play ();
	}

	void PlayAudio(int clipToPlay){
		CollideAudioSource.clip = doorAudioClip [clipToPlay];
		CollideAudioSource.Play ();
	}
}

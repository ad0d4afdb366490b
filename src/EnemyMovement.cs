using UnityEngine;

public class EnemyMovement : MonoBehaviour {

	/// <summary>
	/// Each entry is one grid step: "r", "l", "u" (+z) or "d" (-z).
	/// </summary>
	public string[] wegweiser;
	public int positionaufweg;
	public float enemyspeed;
	Vector3 naechsteposition;
	int laufrichtung;
	Vector3 startPosition;

	float posx;
	float posy;
	float posz;

	public bool enemyIsMoving;
	public GameController gameController;

	Vector3 raydirection;
	float rayDistance;
	Rigidbody myrb;

	public GameObject deathParticles;

	private AudioSource enemyAudioSource;
	public AudioClip[] enemyAudioClip;

	// Use this for initialization
	void Start () {
		myrb = GetComponent<Rigidbody> ();
		laufrichtung = 1;
		startPosition = transform.position;
		enemyAudioSource = GetComponent<AudioSource> ();
	}

	void FixedUpdate () 
	{//Bewegung des Feindes muss im fixed Update passieren, damit das auch nach dem Pause in dem Moment weiter geht, wie es aufgehört hat
		if (enemyIsMoving && gameController.gameIsRunning) {
			
			// These are exact float comparisons. MoveTowards lands exactly on its target, so new
			// decisions are only made when the enemy sits on a grid cell.
			if (transform.position.x == Mathf.Round (myrb.transform.position.x)) {
				if (transform.position.z == Mathf.Round (myrb.transform.position.z)) { //prüft ob der Feind auf gleicher position mit Rigidbody ist
					//Anpassung des Ray direction


					posx = Mathf.Round (myrb.transform.position.x);
					posy = Mathf.Round (myrb.transform.position.y);
					posz = Mathf.Round (myrb.transform.position.z);

					// An unknown letter only logs, and raydirection keeps its previous value.
					switch (wegweiser [positionaufweg]) {

					case "r":
						raydirection = Vector3.right;
						break;
					case "l":
						raydirection = Vector3.left;
						break;
					case "u":
						raydirection = Vector3.forward;
						break;
					case "d":
						raydirection = Vector3.back;
						break;
					default:
						Debug.Log ("didn't work out");
						break;
					}
					// If the ray finds a cube, CheckRay reverses the direction and moves the index
					// before the next cell is chosen.
					CheckRay (raydirection * laufrichtung);
					if (positionaufweg < 0 || positionaufweg == wegweiser.Length) {
						//am Anfang oder Ende des Weges kann der Feind nicht umkehren: er bleibt stehen, bis der Weg frei ist
						laufrichtung *= -1;
						positionaufweg += laufrichtung;
						return;
					}
					//anpassung was die naechsteposition ist
					switch (wegweiser [positionaufweg]) {

					case "r":
						// In reverse the same letter is walked backwards, e.g. "r" with
						// laufrichtung -1 moves to x - 1.
						naechsteposition = new Vector3 (posx + 1 * laufrichtung, posy, posz);
						break;
					case "l":
						naechsteposition = new Vector3 (posx - 1 * laufrichtung, posy, posz);
						break;
					case "u":
						naechsteposition = new Vector3 (posx, posy, posz + 1 * laufrichtung);
						break;
					case "d":
						naechsteposition = new Vector3 (posx, posy, posz - 1 * laufrichtung);
						break;
					}

					// At either end only the direction flips and the index stays. With 3 steps the
					// index goes 0, 1, 2, then 2 again in reverse.
					if (laufrichtung == 1 && positionaufweg == wegweiser.Length - 1) {
						//laufrichtung turnaround
						laufrichtung = -1;
					} else if (laufrichtung == -1 && positionaufweg == 0) {
						//laufrichtung turnaround
						laufrichtung = 1;
					} else {
						positionaufweg += laufrichtung;
					}
				}
			}
			// Each physics step moves at most enemyspeed units.
			myrb.MovePosition (Vector3.MoveTowards (transform.position, naechsteposition, enemyspeed));
		}
	}

	void CheckRay(Vector3 direction){
		Debug.DrawRay (transform.position, direction, Color.cyan, 1.0f);
		RaycastHit raycastHit;

		if (Physics.Raycast(transform.position, direction, out raycastHit, 1.0f))
		{

			// Hole cubes block the path the same way ice cubes do.
			if (raycastHit.transform.gameObject.tag == "EisCube"||raycastHit.transform.gameObject.tag == "LochCube") 
			{
				//wenn ein (beweglicher) Eiscube im Weg liegt wird einfach die Laufrichtung umgekehrt
				laufrichtung *= -1;
				positionaufweg += 1 * laufrichtung;

			}
		} 


	}
	public void Reset(){
		transform.position = startPosition;
		// Reset starts the path again from its first step, moving forward.
		positionaufweg = 0;
		laufrichtung = 1;
		enemyIsMoving = true;
	}


	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "EisCube") 
		{
			PlaySound (Random.Range (0, 5));
			Instantiate (deathParticles, transform.position, deathParticles.transform.rotation);
			// The enemy is moved away and stopped rather than destroyed, so Reset can bring it
			// back.
			transform.position = new Vector3 (20, 0, 0);
			enemyIsMoving = false;
		}
		if (other.gameObject.tag == "Player") {
			gameController.RestartLevel ();
		}
	}

	void PlaySound(int clipToSelect){
		enemyAudioSource.clip = enemyAudioClip [clipToSelect];
		enemyAudioSource.Play ();
	}

}

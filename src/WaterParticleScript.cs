/*
 * Keeps a particle system in step with the pause state by polling gameIsRunning each frame and
 * acting only when it changes.
 */
using UnityEngine;

public class WaterParticleScript : MonoBehaviour {

    GameController gameController;
    bool gameIsRunningCache;
    public ParticleSystem myparticles;

	// Use this for initialization
	void Start () {
        gameController = GameObject.FindGameObjectWithTag("ControllerCube").GetComponent<GameController>();
        gameIsRunningCache = gameController.gameIsRunning;
        // Paused at start either way; since the cache matches, it plays only after gameIsRunning
        // next changes to true.
        myparticles.Pause();
    }
	
	// Update is called once per frame
	void Update () {
		if(gameIsRunningCache != gameController.gameIsRunning)
        {
            if (gameController.gameIsRunning)
                myparticles.Play();
            else
                myparticles.Pause();
            gameIsRunningCache = gameController.gameIsRunning;
		}
	}



}

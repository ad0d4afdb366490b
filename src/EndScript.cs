using UnityEngine;

public class EndScript : MonoBehaviour {
	private GameController gm;
	// Use this for initialization
	void Start () {
		// Needs an object named exactly "GameController" in the scene.
		gm = GameObject.Find ("GameController").GetComponent<GameController> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other){//kollision mit player löst weite levels aus
		if (other.gameObject.tag == "Player") {
			gm.FadeOut ();
		}

	}
}

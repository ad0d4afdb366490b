/*
 * Keeps this GameObject alive across scene loads, carrying playWithController.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {

	public bool playWithController;

	void Awake(){
		DontDestroyOnLoad (transform.gameObject);
	}


}

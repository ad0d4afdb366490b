/*
 * Grows a bridge out of nothing with DOTween scale tweens and lets the player through the parent's
 * box collider once it is fully grown. It shrinks again after the player leaves it on the far
 * side. DoorScript starts it by invoking BridgeAppear by name after a delay, and Reset returns it
 * to the hidden state.
 */
using UnityEngine;
using DG.Tweening;
public class BridgeScript : MonoBehaviour {

	public ParticleSystem bridgeParticles;
	public float appearSpeed;
	public float callBridgeDissapearSpeed;
	private Vector3 bridgeStartScale;
	private Vector3 bridgeInvisibleScale;

	private BoxCollider parentboxcollider;


	public AudioClip[] bridgeAudioClip;
	private AudioSource bridgeAudioSource;
	// Use this for initialization
	void Start () {
		bridgeStartScale = gameObject.transform.localScale;
		// Only x and y collapse to zero and z keeps its size, so the appear and disappear tweens
		// animate just those two axes.
		bridgeInvisibleScale = new Vector3 (0,0, bridgeStartScale.z);
		transform.localScale = bridgeInvisibleScale;
		parentboxcollider = transform.parent.GetComponent<BoxCollider> ();
		bridgeAudioSource = GetComponent<AudioSource> ();
	}

	public void BridgeAppear(){
		bridgeParticles.enableEmission = true;
		gameObject.transform.DOScaleY (bridgeStartScale.y, appearSpeed);
		// Both axes tween over appearSpeed, but only the X tween's completion calls MakeWalkable,
		// so the collider stays solid while the bridge grows.
		gameObject.transform.DOScaleX (bridgeStartScale.x, appearSpeed).OnComplete (MakeWalkable);

		PlaySound (0);
	}
	void MakeWalkable(){
		// As a trigger, the parent's collider no longer blocks the player.
		parentboxcollider.isTrigger = true;
	}
	public void BridgeDisappear(){
		bridgeParticles.enableEmission = false;
		gameObject.transform.DOScaleY (0, appearSpeed);
		gameObject.transform.DOScaleX (0, appearSpeed);
		PlaySound (1);

	}
	public void Reset(){
		bridgeParticles.enableEmission = false;
		bridgeParticles.Clear ();
		gameObject.transform.localScale = bridgeInvisibleScale;
		parentboxcollider.isTrigger = false;
	}
	void OnTriggerExit(Collider other){
		if (other.gameObject.tag == "Player") {
			// Only leaving towards larger z than the bridge's centre closes it; stepping back off
			// the near side leaves it open.
			if (other.transform.position.z > transform.position.z) {
				parentboxcollider.isTrigger = false;
				Invoke ("BridgeDisappear", callBridgeDissapearSpeed);
			}
		}
	}

	void PlaySound(int clipToPlay){
		// Clip 0 is the appear sound and clip 1 the disappear sound, so the array needs at least
		// two entries.
		bridgeAudioSource.clip = bridgeAudioClip [clipToPlay];
		bridgeAudioSource.Play ();
	}
}

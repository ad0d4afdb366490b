using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class EndScreen : MonoBehaviour {

	public CanvasGroup creditsCanvasGroup;//canvas group für credits text
	public CanvasGroup continueCanvasGroup;//canvas group für continue text
	public float fadeTimeBlack;//fade von schwarz nach credits dauer
	public float fadeTimeCredits;//fade in von credits dauer
	public float creditsMinimumTime;//minimum amount of time that credits has to display
	private float currentTime; //current time for credits
	private bool done; //ist man fertig?
	public Image BlackFade;//schwarz für fade
	public float musicVolume;//volume for music
	public float musicFadeSpeed;//fade speed for music
	public AudioSource owlsynthSource;//audiosource für owlsynth
	public AudioClip owlsynthClip;//audioclip für owlsynth
	// Use this for initialization
	void Start () {
		// Counts down the minimum credits time before the continue prompt shows.
		currentTime = creditsMinimumTime;
		done = false;
	}
	
	// Update is called once per frame
	void Update () {
		currentTime -= Time.deltaTime;
		// The done flag makes the prompt fade run only once and enables the key check.
		if (currentTime <= 0 && !done) {
			done = true;
			continueCanvasGroup.DOFade (1, 1);
		}
		if (done) {
			if (Input.GetKeyDown (KeyCode.Space) || Input.GetKeyDown (KeyCode.Keypad0) || Input.GetKeyDown (KeyCode.DownArrow)) {
				// The screen fades to black and then loads scene 1. The music fades out over the
				// same time.
				BlackFade.DOFade (1, fadeTimeBlack).OnComplete (BackToGame);
				owlsynthSource.DOFade (0, fadeTimeBlack);

			}
		}

		if (Input.GetKeyDown (KeyCode.L)) {//DEBUG
			Application.LoadLevel (2);
		}

	}

	void OnLevelWasLoaded() {//wenn nach credits zurück geladen wird
		// After loading, the screen fades in from black before the credits appear, and the music
		// rises to musicVolume.
		BlackFade.DOFade(0, fadeTimeBlack).OnComplete(FadeInCredits);
		owlsynthSource.clip = owlsynthClip;
		owlsynthSource.Play();
		owlsynthSource.DOFade (musicVolume, musicFadeSpeed);

	}

	void FadeInCredits(){
		creditsCanvasGroup.DOFade (1, fadeTimeCredits);
	}

	void BackToGame(){
		Application.LoadLevel (1);
	}

}

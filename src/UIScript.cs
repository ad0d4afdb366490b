/*
 * Escape toggles pause by flipping gameController.gameIsRunning, fading the canvas group in when
 * paused and out when resumed, over 0.9 seconds.
 */
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIScript : MonoBehaviour {

    public CanvasGroup guiElements;

    public GameController gameController;

	public void Start ()
	{
	}

    public void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) { //pause an und aus
			gameController.gameIsRunning = !gameController.gameIsRunning;
			if (gameController.gameIsRunning)
				FadeDeactivateGUI ();
			else
				FadeActivateGUI ();
		}
	}

	public void FadeDeactivateGUI()
	{
        // Interactivity is turned off only when the fade completes, so the elements stay clickable
        // while fading.
        guiElements.DOFade(0, 0.9f).OnComplete(Deactivate);
	}

	public void FadeActivateGUI()
	{
        // Made interactable before the fade starts, so it can be used while appearing.
        Activate();
        guiElements.DOFade(1, 0.9f);
	}

	public void Activate()
	{
        guiElements.interactable = true;
	}

	public void Deactivate()
	{
        guiElements.interactable = false;
	}
}

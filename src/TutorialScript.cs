/*
 * Runs a staged tutorial. It records which of the four movement directions the player has used,
 * and once all four are seen it moves to the push stage and turns off the blocker colliders.
 * NextTutorialState is called from Update and from TutorialTriggers. It sets the stage, shows the
 * matching image and plays a clip only at the tutorial checkpoint. Reset undoes all of this and
 * returns to the first stage. Start must run first, because Update and Reset use the components
 * and arrays it caches.
 */
using UnityEngine.UI;
using UnityEngine;

public class TutorialScript : MonoBehaviour
{
    /// <summary>
    /// Current stage; Update records directions only while this is MoveTut.
    /// </summary>
    public Tutorialstate tutorialstate;
    /// <summary>
    /// Indexed by stage: NextTutorialState shows index 0 for MoveTut through 5 for BridgeTut, so
    /// all six stages need at least six images.
    /// </summary>
    public Image[] tutorialImages;

    /// <summary>
    /// shownMoveTut latches so the move-to-push step fires once until Reset clears it.
    /// </summary>
    bool movedUp, movedDown, movedLeft, movedRight, shownMoveTut;

    GameObject player;
    PlayerMovement pm;
    /// <summary>
    /// Both arrays are filled once in Start by tag, so objects tagged later are never reset.
    /// </summary>
    GameObject[] triggersToReset;
    GameObject[] blockersToReset;

    public AudioSource TutAudioSource;
    public AudioClip TutAudioClip;

    private string checkpointName;

    public enum Tutorialstate : int
    {
        MoveTut,
        PushTut,
        EnemyTut,
        LochTut,
        DoorTut,
        BridgeTut
    }

    void Start()
    {
        movedUp = false;
        movedDown = false;
        movedLeft = false;
        movedRight = false;
        shownMoveTut = false;
        player = GameObject.FindGameObjectWithTag("Player");
        pm = player.GetComponent<PlayerMovement>();
        triggersToReset = GameObject.FindGameObjectsWithTag("TutorialTrigger");
        blockersToReset = GameObject.FindGameObjectsWithTag("TutorialBlocker");
        TutAudioSource = gameObject.GetComponent<AudioSource>();

        // Read again in NextTutorialState, because the level's checkpoint can change after Start.
        checkpointName = GameObject.Find("GameController").GetComponent<GameController>().levelInformation.checkpointScript.gameObject.name;
    }


    void Update()
    {
        if (tutorialstate == Tutorialstate.MoveTut)
        {
            if (pm.direction == PlayerMovement.Direction.up)
            {
                movedUp = true;
            }
            if (pm.direction == PlayerMovement.Direction.down)
            {
                movedDown = true;
            }
            if (pm.direction == PlayerMovement.Direction.left)
            {
                movedLeft = true;
            }
            if (pm.direction == PlayerMovement.Direction.right)
            {
                movedRight = true;
            }
        }

        // Checked on every frame in any stage, and shownMoveTut keeps it to a single firing. For
        // example, if the player moves up, left, down, then right over several frames, the push
        // image appears and every blocker collider turns off on the frame the fourth flag becomes
        // true.
        if (movedUp && movedDown && movedRight && movedLeft && !shownMoveTut)
        {
            shownMoveTut = true;
            NextTutorialState(Tutorialstate.PushTut);
            foreach (GameObject currentBlocker in blockersToReset)
            {
                currentBlocker.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }

    public void NextTutorialState(Tutorialstate state)
    {
        tutorialstate = state;
        // Refreshed before the image is shown, so the audio check compares the current
        // checkpoint's name.
        checkpointName = GameObject.Find("GameController").GetComponent<GameController>().levelInformation.checkpointScript.gameObject.name;

        switch (tutorialstate)
        {
            case Tutorialstate.MoveTut:
                tutorialstate = Tutorialstate.MoveTut;
                ShowTutorialImage(0);
                break;
            case Tutorialstate.PushTut:
                tutorialstate = Tutorialstate.PushTut;
                ShowTutorialImage(1);
                break;
            case Tutorialstate.EnemyTut:
                tutorialstate = Tutorialstate.EnemyTut;
                ShowTutorialImage(2);
                break;
            case Tutorialstate.LochTut:
                ShowTutorialImage(3);
                tutorialstate = Tutorialstate.LochTut;
                break;
            case Tutorialstate.DoorTut:
                ShowTutorialImage(4);
                tutorialstate = Tutorialstate.DoorTut;
                break;
            case Tutorialstate.BridgeTut:
                ShowTutorialImage(5);
                tutorialstate = Tutorialstate.BridgeTut;
                break;
        }
    }

    /// <summary>
    /// Hides every image, then enables the one at tutposition; an index past the array's end throws
    /// before the audio check.
    /// </summary>
    void ShowTutorialImage(int tutposition)
    {
        //disable all images
        foreach (Image currentImage in tutorialImages)
        {
            currentImage.enabled = false;
        }
        //enable image of current tutorial
        tutorialImages[tutposition].enabled = true;
		
		// The clip plays only when the checkpoint object is named exactly CheckpointTutorial.
		if(checkpointName == "CheckpointTutorial")
		{
            TutAudioSource.clip = TutAudioClip;
            TutAudioSource.Play();
		}
	}

    public void Reset()
    {
        movedUp = false;
        movedDown = false;
        movedLeft = false;
        movedRight = false;
        shownMoveTut = false;
        //disable all images
        foreach (Image currentImage in tutorialImages)
        {
            currentImage.enabled = false;
        }

        foreach (GameObject g in triggersToReset)
        {
            // Every object tagged TutorialTrigger must carry a TutorialTriggers component, or
            // GetComponent returns null here.
            g.GetComponent<TutorialTriggers>().Reset();
        }

        foreach (GameObject currentBlocker in blockersToReset)
        {
            currentBlocker.GetComponent<BoxCollider>().enabled = true;
        }

        // Sets the stage directly instead of through NextTutorialState, so no clip plays and
        // checkpointName stays as it was.
        tutorialstate = Tutorialstate.MoveTut;
        //enable first image of tutorials
        tutorialImages[0].enabled = true;
    }
}

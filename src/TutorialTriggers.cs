/*
 * Counts EisCube-tagged objects entering this trigger and, after amountNeeded arrivals, sends the
 * Player's TutorialScript to triggerTutState once, until Reset.
 */
using UnityEngine;

public class TutorialTriggers : MonoBehaviour {

    public string nameOfTag;

    TutorialScript ts;
    public TutorialScript.Tutorialstate triggerTutState;
    public int amountNeeded;
    int currentAmount;
    bool collided;

	// Use this for initialization
	void Start () {
        ts = GameObject.Find("Player").GetComponent<TutorialScript>();
        // The count runs down from amountNeeded, so a value of 0 or less fires on the first cube.
        currentAmount = amountNeeded;
        collided = false;
    }
	
	// Update is called once per frame
	void Update () {
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag.Equals("EisCube") && !collided)
        {
            currentAmount--;
            // With amountNeeded 2, the first cube leaves 1 and the second reaches 0, which fires
            // the stage change; collided then stops further counting.
            if(currentAmount <= 0)
            {
                Debug.Log("Done");
                ts.NextTutorialState(triggerTutState);
                collided = true;
            }
        }
    }

    public void Reset()
    {
        currentAmount = amountNeeded;
        collided = false;
    }
}

using UnityEngine;

public class LevelInformation : MonoBehaviour {
	public CheckpointScript checkpointScript; //checkpoint, mit dem dieses level beginnt
	public LevelInformation nextCheckpoint; //information zum naechsten level
}

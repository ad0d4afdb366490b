/*
 * Steps the player one unit for each pressed W, A, S or D while the game runs; all four keys are
 * checked each frame, so several keys in one frame step in that order.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour {

	public enum Direction { up, down, left, right }
	public Direction direction;
	public GameController gameController;

	void Update () {
		if (gameController.gameIsRunning) {
			if (Input.GetKeyDown (KeyCode.W)) {
				Step (Direction.up, Vector3.forward);
			}
			if (Input.GetKeyDown (KeyCode.A)) {
				Step (Direction.left, Vector3.left);
			}
			if (Input.GetKeyDown (KeyCode.S)) {
				Step (Direction.down, Vector3.back);
			}
			if (Input.GetKeyDown (KeyCode.D)) {
				Step (Direction.right, Vector3.right);
			}
		}
	}

	void Step (Direction newdirection, Vector3 step) {
		direction = newdirection; //auch wenn der weg versperrt ist, dreht sich der spieler
		RaycastHit raycastHit;
		// A trigger hit within 1 unit does not block the step; only a solid collider does.
		if (!Physics.Raycast (transform.position, step, out raycastHit, 1.0f) || raycastHit.collider.isTrigger) {
			transform.position += step;
		}
	}
}

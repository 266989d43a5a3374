/*
 * Moves a spider sideways at a random speed between 1 and 3. It starts on the left, or half the
 * time flipped on the right. Each move-down event makes it descend one unit over several frames,
 * and it unsubscribes when destroyed.
 */
using UnityEngine;

public class SpiderScript : MonoBehaviour {

	private float downDelta;
	private float speed;
	private bool ltr = true;

	// Use this for initialization
	void Start () {
		onMoveDownEnable ();
		transform.position = new Vector3 (-4f, 6.5f, 0f);
		speed = Random.Range (1f, 3f);
		if (Random.Range (0f, 1f) > 0.5f) {
			ltr = false;
			transform.Rotate (new Vector3 (0f, 0f, 180f));
			transform.position = new Vector3 (4f, 6f, 0f);
		}
	}

	public void onMoveDownEnable () {
		sceneControllerScript.OnMoveDown += new sceneControllerScript.MoveDownEvent (moveDown);
	}

	public void onMoveDownDisable () {
		sceneControllerScript.OnMoveDown -= new sceneControllerScript.MoveDownEvent (moveDown);
	}

	void OnDestroy () {
		onMoveDownDisable ();
	}

	// Update is called once per frame
	void Update () {
		if (downDelta > 0) {
			float dt = Time.deltaTime * 10f;
			// Clamps the step so the total descent is exactly one unit. After the 180-degree flip,
			// local up points down in world space.
			if (dt > downDelta) {
				dt = downDelta;
			}
			downDelta -= dt;
			if (ltr) {
				transform.Translate(Vector3.down * dt);
			} else {
				transform.Translate(Vector3.up * dt);
			}
		}
		transform.Translate(Vector3.right * Time.deltaTime * speed);
		if (transform.position.y < -10) {
			Destroy (gameObject);
		}
	}

	public void moveDown () {
		downDelta = 1f;
	}
}

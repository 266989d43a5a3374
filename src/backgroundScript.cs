/*
 * Scrolls a cliff background segment one unit down per move-down event with a 0.1-second lerp.
 * Once a segment has moved below y 5, it spawns exactly one new segment stacked above itself.
 * Segments below y -15 are destroyed, which also unsubscribes them.
 */
using UnityEngine;

public class backgroundScript : MonoBehaviour {

	private float lerpTime = 0.1f;
	private float currentLerpTime = 1f;
	private Vector3 startPos;
	private Vector3 endPos;
	private bool backgroundCreated;
	private bool backgroundNeeded;
	public GameObject cliff;

	// Use this for initialization
	void Start () {
		onMoveDownEnable ();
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
		currentLerpTime += Time.deltaTime;
		float perc = currentLerpTime / lerpTime;
		transform.position = Vector3.Lerp(startPos, endPos, perc);
		if (perc > 1f && backgroundNeeded && !backgroundCreated) {
			backgroundCreated = true;
			GameObject newCliff = Instantiate (cliff);
			// Places the new cliff so the edges touch: its center sits half this sprite's height
			// plus half its own height above this center.
			Vector3 newPosition = new Vector3 (0, transform.position.y + GetComponent <SpriteRenderer> ().bounds.size.y / 2 + newCliff.GetComponent <SpriteRenderer> ().bounds.size.y / 2, 0);
			newCliff.transform.position = newPosition;
			// Makes the new cliff's lerp target this spot; otherwise its Update would move it to
			// endPos, which defaults to the origin.
			newCliff.SendMessage ("setPosition", newPosition);
			newCliff.GetComponent<SpriteRenderer>().sprite = GameController.controller.cliffSprites[sceneControllerScript.getBackgroundId()];
		}
		if (transform.position.y < -15) {
			Destroy (gameObject);
		}
	}

	public void moveDown () {
		startPos = transform.position;
		endPos = transform.position + Vector3.down;
		currentLerpTime = 0.0f;
		if (transform.position.y < 5f && !backgroundCreated) {
			backgroundNeeded = true;
		}
	}

	public void setPosition (Vector3 np) {
		endPos = np;
	}
}

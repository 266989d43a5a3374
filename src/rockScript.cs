/*
 * Sets up one rock with a random sprite and scale and possibly a gem. On each move-down event it
 * moves one unit down over 0.1 seconds. Below y -10 it unsubscribes and is destroyed. getGem
 * removes the gem and swaps in a plain sprite.
 */
using UnityEngine;

public class rockScript : MonoBehaviour {

	private float lerpTime = 0.1f;
	private float currentLerpTime = 1f;
	private Vector3 startPos;
	private Vector3 endPos;
	public bool hasGem;
	private bool canMove;
	public SpriteRenderer spriteRenderer;

	public void onMoveDownEnable () {
		sceneControllerScript.OnMoveDown += new sceneControllerScript.MoveDownEvent (setNewPosition);
	}

	public void onMoveDownDisable () {
		sceneControllerScript.OnMoveDown -= new sceneControllerScript.MoveDownEvent (setNewPosition);
	}

	void OnDestroy () {
		onMoveDownDisable ();
	}

	// Use this for initialization
	void Start () {
		// Gem odds rise with the score. Random.Range with int bounds excludes the upper bound, so
		// the gem chance is 1 in 35 at first and 1 in 15 above 700 points.
		int gemRandom = 35;
		if (sceneControllerScript.points > 100) {
			gemRandom = 30;
		}
		if (sceneControllerScript.points > 250) {
			gemRandom = 25;
		}
		if (sceneControllerScript.points > 450) {
			gemRandom = 20;
		}
		if (sceneControllerScript.points > 700) {
			gemRandom = 15;
		}
		spriteRenderer = GetComponent <SpriteRenderer> ();
		if (Random.Range (0, gemRandom) == 1) {
			// Indices 3 and 4 are used for gem rocks and 0 to 2 otherwise, so rockSprites needs at
			// least five entries.
			spriteRenderer.sprite = GameController.controller.rockSprites [Random.Range (3, 5)];
			hasGem = true;
		} else {
			spriteRenderer.sprite = GameController.controller.rockSprites [Random.Range (0, 3)];
		}
		onMoveDownEnable ();
		float scale = Random.Range (0.35f, 0.4f);
		transform.localScale = new Vector3 (scale, scale, scale);
	}
	
	// Update is called once per frame
	void Update () {
		if (canMove) {
			currentLerpTime += Time.deltaTime;
			float perc = currentLerpTime / lerpTime;
			transform.position = Vector3.Lerp (startPos, endPos, perc);
			if (transform.position.y < -10) {
				onMoveDownDisable ();
				Destroy (gameObject);
			}
		}
	}

	public void getGem () {
		hasGem = false;
		spriteRenderer.sprite = GameController.controller.rockSprites [Random.Range (0, 3)];
	}

	public void setNewPosition () {
		startPos = transform.position;
		endPos = transform.position + Vector3.down;
		currentLerpTime = 0.0f;
		canMove = true;
	}


}

/*
 * Moves the player one unit left or right per input with a 0.1-second lerp and judges each
 * landing. A trigger child reports rock contact through touchRock, which marks the player safe. If
 * a move ends unsafe, or the player hits water or a spider, it falls six units over half a second
 * and notifies the scene controller. Once below y -6, it loads the game-over scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class playerScript : MonoBehaviour {
	
	private float lerpTime = 0.1f;
	private float currentLerpTime = 1f;
	private Vector3 startPos;
	private Vector3 endPos;
	private sceneControllerScript sceneController;
	private bool isDead;
	private bool isSafe = true;
	private Animator animator;

	void Start () {
		animator = GetComponent <Animator> ();
		// Loads the animator controller for the saved character number from Resources, for example
		// Animations/Characters/character_2.
		animator.runtimeAnimatorController = Resources.Load("Animations/Characters/character_" + GameController.controller.gameData.getNumber("character")) as RuntimeAnimatorController;
	}

	// Update is called once per frame
	void Update () {
		currentLerpTime += Time.deltaTime;
		float perc = currentLerpTime / lerpTime;
		// The landing is judged once perc passes 1; still being unsafe means no rock was touched
		// during the move.
		if (perc > 1f && !isSafe && !isDead) {
			setGameOver ();
			perc = 0;
		}
		transform.position = Vector3.Lerp(startPos, endPos, perc);
		if (transform.position.y <= -6f) {
			GameController.controller.changeScene ("GameOverScene");
		}
	}

	void setGameOver () {
		isDead = true;
		startPos = transform.position;
		endPos = transform.position + Vector3.down * 6f;
		lerpTime = 0.5f;
		currentLerpTime = 0;
		sceneController.setGameOver ();
	}

	public void setPosition (Vector3 pos) {
		transform.position = pos;
		endPos = pos;
	}

	public void setSceneController (sceneControllerScript sc) {
		sceneController = sc;
	}

	public void moveLeft () {
		// A new move starts only when the previous one has reached its target and the player is
		// alive.
		if (endPos == transform.position && !isDead) {
			startPos = transform.position;
			endPos = transform.position + Vector3.left;
			currentLerpTime = 0;
			isSafe = false;
			animator.SetInteger ("state", 1);
		}
	}

	public void moveRight () {
		if (endPos == transform.position && !isDead) {
			startPos = transform.position;
			endPos = transform.position + Vector3.right;
			currentLerpTime = 0;
			isSafe = false;
			animator.SetInteger ("state", 2);
		}
	}

	public void touchRock (Collider2D other) {
		isSafe = true;
		rockScript r = other.gameObject.GetComponent <rockScript> ();
		if (r.hasGem) {
			GameController.controller.playOnce (13);
			r.getGem ();
			sceneController.addGem ();
		}
		if (animator != null) {
			animator.SetInteger ("state", 0);
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "water") {
			GameController.controller.playOnce (Random.Range(14, 16));
			setGameOver ();
		}
		if (other.tag == "spider") {
			GameController.controller.playOnce (12);
			GameController.controller.gameData.increaseNumber ("spidersTouched", 1);
			setGameOver ();
		}
	}
}

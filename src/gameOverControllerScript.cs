/*
 * Runs the game-over screen from the last run's saved values: score, gems, time and actions per
 * second. It offers a paid resume and shows a video ad every fourth game. restartGame and
 * resumeGame reload the game scene with the slide transition, and resumeGame first sets the
 * resuming flag and deducts the price.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class gameOverControllerScript : MonoBehaviour {

	public Text score;
	public Text highScore;
	public Text gems;
	public Text time;
	public Text aps;
	public Text resumeText;
	private int resumePrice;
	public GameObject resumeButton;

	// Use this for initialization
	void Start () {
		GameController.controller.playLoop (0);
		// Resume costs 5 gems per started 100 points. For example, a last score of 230 gives
		// Ceil(2.3) = 3, so the price is 15 gems.
		resumePrice = (int)Mathf.Ceil(GameController.controller.gameData.getNumber ("lastScore") / 100f) * 5;
		score.text = "SCORE: " + GameController.controller.gameData.getNumber ("lastScore").ToString ();
		highScore.text = "HIGHEST: " + GameController.controller.gameData.getNumber ("highScore").ToString ();
		gems.text = "+" + GameController.controller.gameData.getNumber ("lastGems").ToString ();
		time.text = "TIME: " + GameController.controller.gameData.getNumber ("lastPlaytime").ToString ("F1") + " SEC.";
		aps.text = "ACTIONS PER SECOND: " + (GameController.controller.gameData.getNumber ("lastScore") / GameController.controller.gameData.getNumber ("lastPlaytime")).ToString ("F1");
		resumeText.text = "-" + resumePrice.ToString ();
		// The resume button is hidden when gems fall short or the run scored nothing.
		if (GameController.controller.gameData.getNumber ("gems") < resumePrice || GameController.controller.gameData.getNumber ("lastScore") == 0) {
			resumeButton.SetActive (false);
		}
		// Shows the ad when the games count is a nonzero multiple of 4 and an ad is ready.
		if (GameController.controller.gameData.getNumber ("games") % 4 == 0 && GameController.controller.gameData.getNumber ("games") != 0 && Advertisement.IsReady ()) {
			Advertisement.Show ("video");
		}
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void restartGame () {
		GameController.controller.playOnce (1);
		GameController.controller.changeSceneWithTransition ("GameScene");
	}

	public void resumeGame () {
		GameController.controller.playOnce (1);
		GameController.controller.gameData.setNumber ("resuming", 1f);
		GameController.controller.gameData.setNumber ("gems", GameController.controller.gameData.getNumber ("gems") - resumePrice);
		GameController.controller.changeSceneWithTransition ("GameScene");
	}

	public void mainMenu () {
		GameController.controller.playOnce (1);
		SceneManager.LoadScene ("Menu");
	}
}

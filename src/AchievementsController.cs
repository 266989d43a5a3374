/*
 * Drives the stats and achievements screen. On start it copies saved totals from the game data
 * into text fields. Its public methods play a sound clip and then either swap which of the two
 * views is active or load the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AchievementsController : MonoBehaviour {

	public GameObject statsView;
	public GameObject achievementsView;
	public Text gemsText;
	public Text highscoreNumberText;
	public Text gamesPlayedText;
	public Text totalHeightText;
	public Text totalGemsText;
	public Text spidersText;
	public Text averageHeightText;

	// Use this for initialization
	void Start () {
		gemsText.text = GameController.controller.gameData.getNumber ("gems").ToString();
		highscoreNumberText.text = GameController.controller.gameData.getNumber ("highScore").ToString ();
		gamesPlayedText.text = GameController.controller.gameData.getNumber ("games").ToString ();
		totalHeightText.text = GameController.controller.gameData.getNumber ("totalHeight").ToString ();
		totalGemsText.text = GameController.controller.gameData.getNumber ("totalGems").ToString ();
		spidersText.text = GameController.controller.gameData.getNumber ("spidersTouched").ToString ();
		// The average is computed only when at least one game has been played, which avoids
		// dividing by zero. For example, a total height of 1234 over 10 games gives 123.4, shown
		// as 123 by the F0 format.
		if (GameController.controller.gameData.getNumber ("games") > 0) {
			averageHeightText.text = (GameController.controller.gameData.getNumber ("totalHeight") / GameController.controller.gameData.getNumber ("games")).ToString ("F0");
		} else {
			averageHeightText.text = "0";
		}
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Both view methods set the two views to opposite states, so exactly one is visible after
	/// either call.
	/// </summary>
	public void showAchievements () {
		GameController.controller.playOnce (2);
		statsView.SetActive (false);
		achievementsView.SetActive (true);
	}

	public void showStats () {
		GameController.controller.playOnce (2);
		statsView.SetActive (true);
		achievementsView.SetActive (false);
	}

	public void openMenu () {
		GameController.controller.playOnce (1);
		GameController.controller.changeScene ("Menu");
	}
}

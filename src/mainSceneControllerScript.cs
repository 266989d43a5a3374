/*
 * Runs the main menu. It plays the menu loop, fills the high score and gem texts, and refreshes
 * them whenever GameController reloads data. It also offers a rewarded video worth 20 gems,
 * toggles the saved sound flag, and opens the other scenes through GameController.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class mainSceneControllerScript : MonoBehaviour {

	public Text highScoreText;
	public Text gemsText;
	public GameObject adButton;
	public Button soundButton;
	public Sprite soundOnSprite;
	public Sprite soundOffSprite;

	// Use this for initialization
	void Start () {
		GameController.controller.playLoop (0);
		GameController.controller.OnDataLoad += () => {
			setTexts();
		};
		setTexts ();
	}

	public void setTexts () {
		highScoreText.text = GameController.controller.gameData.getNumber ("highScore").ToString ();
		gemsText.text = GameController.controller.gameData.getNumber ("gems").ToString();
		GameController.controller.playLoop (0);
		// The ad button shows only after more than 10 games, more than 3600 seconds after the last
		// finished ad stored in PlayerPrefs, and while an ad is ready. If no time is stored,
		// GetInt returns 0, so the time check passes.
		if (GameController.controller.gameData.getNumber ("games") > 10 && PlayerPrefs.GetInt("lastAd") + 3600 < getCurrentTime() && Advertisement.IsReady ("rewardedVideo")) {
			adButton.SetActive (true);
		} else {
			adButton.SetActive (false);
		}
		if (GameController.controller.gameData.getNumber ("sound") == 1) {
			soundButton.GetComponent<Image> ().sprite = soundOffSprite;
		} else {
			soundButton.GetComponent<Image> ().sprite = soundOnSprite;
		}
	}

	int getCurrentTime () {
		// Seconds since the Unix epoch in UTC, truncated to int to fit the PlayerPrefs integer.
		System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		return (int)(System.DateTime.UtcNow - epochStart).TotalSeconds;
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void showRewardedAd()
	{
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
	}

	void HandleShowResult( ShowResult result )
	{
		switch( result )
		{
		// Only a fully watched ad hides the button, records the time, adds 20 gems, saves and
		// redraws the texts. Skipped or failed ads change nothing.
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			adButton.SetActive (false);
			PlayerPrefs.SetInt ("lastAd", getCurrentTime ());
			GameController.controller.gameData.increaseNumber ("gems", 20);
			GameController.controller.SaveData ();
			setTexts ();
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

	public void openShop () {
		GameController.controller.playOnce (1);
		GameController.controller.changeScene ("ShopScene");
	}

	public void openAchievements () {
		GameController.controller.playOnce (1);
		GameController.controller.changeScene ("AchievementsScene");
	}

	public void startGame () {
		GameController.controller.playOnce (1);
		GameController.controller.changeSceneWithTransition ("GameScene");
	}

	public void toggleSound () {
		// A sound value of 1 means muted. Muting stops the current audio, unmuting restarts the
		// menu loop, and both choices are saved.
		if (GameController.controller.gameData.getNumber ("sound") == 0) {
			GameController.controller.gameData.setNumber ("sound", 1);
			soundButton.GetComponent<Image> ().sprite = soundOffSprite;
			GameController.controller.stopAudio ();
			GameController.controller.SaveData ();
		} else {
			GameController.controller.gameData.setNumber ("sound", 0);
			soundButton.GetComponent<Image> ().sprite = soundOnSprite;
			GameController.controller.playLoop (0);
			GameController.controller.SaveData ();
		}
	}
}

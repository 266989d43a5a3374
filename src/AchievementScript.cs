/*
 * Shows one achievement card: the medal earned for a saved statistic and progress toward the next
 * threshold in req, or, once every threshold is met, a completion message with the bar hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementScript : MonoBehaviour {

	public Text descriptionText;
	public Text progressText;
	public Image medalImage;
	public Image progressImage;
	public GameObject progressBar;

	public string data;
	public string description;
	public int[] req = new int[4];

	private int medal;
	private float achievementData;
	private static string[] medalNames = new string[] { "None","Bronze","Silver","Gold","Diamond" };

	void Start () {
		achievementData = GameController.controller.gameData.getNumber (data);
		while (true) {
			// Counts how many thresholds are met in a row. For example, req {10,50,100,500} with a
			// value of 60 gives medal 2, text 60/100, fill 0.6 and the next medal name
			// medalNames[3].
			if (medal != req.Length && achievementData >= req [medal]) {
				medal++;
			} else {
				break;
			}
		}
		if (medal != req.Length) {
			progressText.text = achievementData.ToString () + "/" + req [medal].ToString ();
			progressImage.fillAmount = achievementData / req [medal];
			descriptionText.text = description + req [medal].ToString () + " TO GET A " + medalNames[medal+1] + " MEDAL.";
			if (data == "games") {
				descriptionText.text = description + req [medal].ToString () + " TIMES TO GET A " + medalNames[medal+1] + " MEDAL.";
			}
		} else {
			progressBar.SetActive (false);
			descriptionText.text = "YOU HAVE A " + medalNames [req.Length] + " MEDAL IN THIS ACHIEVEMENT";
		}

		// medalsSprites needs one sprite for each medal index from 0 to req.Length.
		medalImage.sprite = GameController.controller.medalsSprites [medal];
	}

	void Update () {
		
	}
}

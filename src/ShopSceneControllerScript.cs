/*
 * Runs the shop screen and shows the gem balance. Its buy and select methods update the game data,
 * raise OnShopChange so the cards refresh, and then save to disk.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShopSceneControllerScript : MonoBehaviour {

	public Text gemsText;
	public event ShopChangeEventHandler OnShopChange;

	// Use this for initialization
	void Start () {
		gemsText.text = GameController.controller.gameData.getNumber ("gems").ToString();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void buyItem (int id, int price) {
		GameController.controller.playOnce (2);
		// A purchase needs gems at least equal to the price; otherwise only the click sound plays.
		// Ownership is stored as character_<id> = 1.
		if (GameController.controller.gameData.getNumber ("gems") >= price) {
			GameController.controller.gameData.setNumber ("gems", GameController.controller.gameData.getNumber ("gems") - price);
			GameController.controller.gameData.setNumber ("character_" + id.ToString(), 1);
			gemsText.text = GameController.controller.gameData.getNumber ("gems").ToString ();
			if (OnShopChange != null) {
				OnShopChange ();
			}
			GameController.controller.SaveData ();
		}
	}

	public void selectCharacter (int id) {
		GameController.controller.playOnce (2);
		GameController.controller.gameData.setNumber ("character", id);
		if (OnShopChange != null) {
			OnShopChange ();
		}
		GameController.controller.SaveData ();
	}

	public void openMain () {
		GameController.controller.playOnce (1);
		SceneManager.LoadScene ("Menu");
	}
}

/*
 * Controls one character card in the shop. It subscribes to the shop controller's change event and
 * redraws itself from the saved ownership and selection values. Its buy and select buttons pass
 * this card's ID and price to the controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemScript : MonoBehaviour {

	public int characterID;
	public int price;
	public Button buyButton;
	public Button selectButton;
	public Image selectedImage;
	public GameObject priceObject;
	public GameObject shopSceneController;
	private ShopSceneControllerScript shopController;

	// Use this for initialization
	void Start () {
		shopController = shopSceneController.GetComponent<ShopSceneControllerScript> ();
		shopController.OnShopChange += () => {
			refreshCard();
		};
		refreshCard ();
		buyButton.onClick.AddListener (() => {
			shopController.buyItem (characterID, price);	
		});
		selectButton.onClick.AddListener (() => {
			shopController.selectCharacter (characterID);	
		});
	}

	void refreshCard () {
		buyButton.gameObject.SetActive (true);
		priceObject.SetActive (true);
		selectButton.gameObject.SetActive (true);
		selectedImage.enabled = true;
		// Character 0 counts as owned. An owned card hides buy and price and shows either the
		// selected image or the select button. An unowned card shows only buy and price.
		if (GameController.controller.gameData.getNumber ("character_" + characterID.ToString ()) != 0 || characterID == 0) {
			buyButton.gameObject.SetActive (false);
			priceObject.SetActive (false);
			if (GameController.controller.gameData.getNumber ("character") == characterID) {
				selectButton.gameObject.SetActive (false);
			} else {
				selectedImage.enabled = false;
			}
		} else {
			selectedImage.enabled = false;
			selectButton.gameObject.SetActive (false);
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}

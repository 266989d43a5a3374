/*
 * Builds each of the five scenes in code: Register maps scene names to builder methods, which the
 * scene manager runs once a load finishes and the old scene's objects are marked destroyed. Each
 * builder makes live objects, adds the game's scripts and fills their fields with placeholder
 * texts, buttons, images and assets; objects made by Template stay off the live list and are only
 * cloned. Awake runs inside AddComponent, before the fields set on the following lines, while
 * Start waits for the next frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The five scenes, built in code with the objects and fields the scripts use, as the engine's scene
/// files would hold them; art is blank named placeholders.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Each name becomes a blank clip, in this order, in the controller's audioClips; the audio
	/// stub records a clip's name when it plays, and the host prints those names under sounds.
	/// </summary>
	static readonly string[] clipNames = { "menuMusic", "click", "select", "hop1", "hop2", "hop3", "hop4", "hop5", "gameMusic1", "gameMusic2", "gameMusic3", "gameMusic4", "spider", "gem", "splash1", "splash2" };

	/// <summary>
	/// Names here must match those passed to LoadScene, and a second Register under the same name
	/// replaces the builder. The loop puts three animator controllers under Resources, character_0
	/// to character_2, one for each shop card.
	/// </summary>
	public static void Register () {
		SceneManager.Register ("Menu", Menu);
		SceneManager.Register ("ShopScene", Shop);
		SceneManager.Register ("AchievementsScene", Achievements);
		SceneManager.Register ("GameScene", Game);
		SceneManager.Register ("GameOverScene", GameOver);
		for (int i = 0; i < 3; i++) {
			Resources.assets ["Animations/Characters/character_" + i] = new RuntimeAnimatorController { name = "character_" + i };
		}
	}

	static GameObject Obj (string name, GameObject parent = null) {
		var o = new GameObject (name);
		o.transform.parent = parent?.transform;
		return o;
	}

	static Text Txt (string name, GameObject parent = null) => Obj (name, parent).AddComponent<Text> ();

	static Button Btn (string name, UnityAction onClick, GameObject parent = null) {
		var button = Obj (name, parent).AddComponent<Button> ();
		button.onClick.AddListener (onClick);
		return button;
	}

	/// <summary>
	/// A null sprite keeps the image out of the host's listing until a script gives it one.
	/// </summary>
	static Image Img (GameObject o, string sprite) {
		var image = o.AddComponent<Image> ();
		image.sprite = sprite == null ? null : new Sprite { name = sprite };
		return image;
	}

	/// <summary>
	/// For example Sprites ("cliff", 9, 6, 10) gives cliff0 to cliff8, each 6 wide and 10 high;
	/// that size is what sprite bounds use.
	/// </summary>
	static Sprite[] Sprites (string name, int count, float width = 1, float height = 1) => Enumerable.Range (0, count).Select (i => new Sprite { name = name + i, size = new Vector2 (width, height) }).ToArray ();

	/// <summary>
	/// A template that scripts clone, with a trigger box where size is given.
	/// </summary>
	static GameObject Template (string name, string tag, Sprite sprite, Vector2? size = null) {
		// As a prefab the object stays out of the engine's list, so it gets no Start, Update or
		// trigger checks. Instantiate copies its tag, its transform values and, shallowly, every
		// component after the Transform.
		var o = new GameObject (name, true) { tag = tag };
		o.AddComponent<SpriteRenderer> ().sprite = sprite;
		if (size != null) {
			o.AddComponent<BoxCollider2D> ().size = size.Value;
		}
		return o;
	}

	static void Menu () {
		var o = Obj ("GameController");
		var controller = o.AddComponent<GameController> ();
		o.AddComponent<AudioSource> ();
		controller.audioClips = clipNames.Select (n => new AudioClip { name = n }).ToArray ();
		controller.rockSprites = Sprites ("rock", 5);
		controller.cliffSprites = Sprites ("cliff", 9, 6, 10);
		controller.medalsSprites = Sprites ("medal", 5);
		controller.texture = new Texture2D { name = "transition" };
		controller.gameData = new GameData ();

		var menu = Obj ("Menu").AddComponent<mainSceneControllerScript> ();
		menu.highScoreText = Txt ("highScore");
		menu.gemsText = Txt ("gems");
		Btn ("play", menu.startGame);
		Btn ("shop", menu.openShop);
		Btn ("achievements", menu.openAchievements);
		menu.soundButton = Btn ("sound", menu.toggleSound);
		// The sound button's image starts blank; the two sprites below exist only as fields for
		// the menu script to put on it.
		Img (menu.soundButton.gameObject, null);
		menu.soundOnSprite = new Sprite { name = "soundOn" };
		menu.soundOffSprite = new Sprite { name = "soundOff" };
		menu.adButton = Btn ("ad", menu.showRewardedAd).gameObject;
	}

	static void Shop () {
		var o = Obj ("Shop");
		var shop = o.AddComponent<ShopSceneControllerScript> ();
		shop.gemsText = Txt ("gems");
		Btn ("menu", shop.openMain);
		int[] prices = { 0, 20, 100 };
		for (int i = 0; i < prices.Length; i++) {
			var card = Obj ("card_" + i).AddComponent<ShopItemScript> ();
			card.characterID = i;
			card.price = prices [i];
			card.shopSceneController = o;
			card.buyButton = Btn ("buy_" + i, null, card.gameObject);
			card.selectButton = Btn ("select_" + i, null, card.gameObject);
			var price = Txt ("price_" + i, card.gameObject);
			price.text = prices [i].ToString ();
			card.priceObject = price.gameObject;
			card.selectedImage = Img (Obj ("selected_" + i, card.gameObject), "selected");
		}
	}

	static void Achievements () {
		var a = Obj ("Achievements").AddComponent<AchievementsController> ();
		a.gemsText = Txt ("gems");
		a.statsView = Obj ("statsView");
		a.highscoreNumberText = Txt ("highScore", a.statsView);
		a.gamesPlayedText = Txt ("gamesPlayed", a.statsView);
		a.totalHeightText = Txt ("totalHeight", a.statsView);
		a.totalGemsText = Txt ("totalGems", a.statsView);
		a.spidersText = Txt ("spidersTouched", a.statsView);
		a.averageHeightText = Txt ("averageHeight", a.statsView);
		a.achievementsView = Obj ("achievementsView");
		// Inactive, so every card under it is hidden and skipped by the frame loop until the view
		// is shown.
		a.achievementsView.SetActive (false);
		Card (a.achievementsView, "highScore", "REACH A HIGH SCORE OF ", 25, 50, 100, 200);
		Card (a.achievementsView, "games", "PLAY ", 10, 25, 50, 100);
		Card (a.achievementsView, "totalGems", "COLLECT GEMS UP TO A TOTAL OF ", 10, 50, 100, 250);
		Card (a.achievementsView, "spidersTouched", "TOUCH SPIDERS UP TO A TOTAL OF ", 5, 10, 25, 50);
		Btn ("achievements", a.showAchievements);
		Btn ("stats", a.showStats);
		Btn ("menu", a.openMenu);
	}

	/// <summary>
	/// Child objects take the data key as prefix, for example highScoreCard and
	/// highScoreDescription; progressText is a child of progressBar, so hiding the bar hides the
	/// text too.
	/// </summary>
	static void Card (GameObject view, string data, string description, params int[] req) {
		var card = Obj (data + "Card", view).AddComponent<AchievementScript> ();
		card.data = data;
		card.description = description;
		card.req = req;
		card.descriptionText = Txt (data + "Description", card.gameObject);
		card.medalImage = Img (Obj (data + "Medal", card.gameObject), null);
		card.progressBar = Obj (data + "Bar", card.gameObject);
		card.progressImage = Img (card.progressBar, "bar");
		card.progressText = Txt (data + "Progress", card.progressBar);
	}

	static void Game () {
		var scene = Obj ("Scene").AddComponent<sceneControllerScript> ();
		scene.scoreText = Txt ("score");
		scene.gemsText = Txt ("gems");

		scene.rock = Template ("rock", "rock", new Sprite { name = "rock" }, new Vector2 (2, 1));
		scene.rock.AddComponent<rockScript> ();
		scene.cliff = Template ("cliff", "Untagged", new Sprite { name = "cliff", size = new Vector2 (6, 10) });
		// The field points at the template itself, and since a clone's components are shallow
		// copies, every cliff cloned from it keeps that same reference.
		scene.cliff.AddComponent<backgroundScript> ().cliff = scene.cliff;
		scene.spiderPrefab = Template ("spider", "spider", new Sprite { name = "spider" }, new Vector2 (0.5f, 0.5f));
		scene.spiderPrefab.AddComponent<SpiderScript> ();

		scene.player = Obj ("player");
		scene.player.AddComponent<playerScript> ();
		scene.player.AddComponent<Animator> ();
		scene.player.AddComponent<BoxCollider2D> ().size = new Vector2 (0.4f, 0.6f);
		// The feet child has its own small trigger box, and its position follows the player's
		// through the parent.
		var feet = Obj ("feet", scene.player);
		feet.AddComponent<TriggerScript> ();
		feet.AddComponent<BoxCollider2D> ().size = new Vector2 (0.2f, 0.2f);

		var water = Obj ("water");
		water.tag = "water";
		water.AddComponent<BoxCollider2D> ().size = new Vector2 (10, 2);
		var w = water.AddComponent<waterScript> ();
		water.transform.position = new Vector3 (0, w.position);
		w.waterText = Txt ("waterDistance");
		w.waterImage = Img (Obj ("waterImage"), null);
		w.waterIconImage = Img (Obj ("waterIcon"), null);
		w.waterBarImage = Img (Obj ("waterBar"), "bar");

		Obj ("camera").AddComponent<gameCameraScript> ();
		var instructions = Obj ("instructions");
		Img (instructions, "instructions");
		instructions.AddComponent<destroyInstructions> ();
		instructions.AddComponent<blink> ();
	}

	static void GameOver () {
		var g = Obj ("GameOver").AddComponent<gameOverControllerScript> ();
		g.score = Txt ("score");
		g.highScore = Txt ("highest");
		g.gems = Txt ("gems");
		g.time = Txt ("time");
		g.aps = Txt ("aps");
		Btn ("restart", g.restartGame);
		g.resumeButton = Btn ("resume", g.resumeGame).gameObject;
		// A child of the resume button, so the price text is hidden whenever the button is.
		g.resumeText = Txt ("resumePrice", g.resumeButton);
		Btn ("menu", g.mainMenu);
	}
}

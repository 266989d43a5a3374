/*
 * Drives each feature through the host's commands and checks the result in the scene name, the
 * host's screen text, the saved data and the stubs' recorders. Each test starts on a fresh save
 * folder. Calling Start partway through restarts the game on that folder, so a value read
 * afterwards must have come from the save on disk. Data and Audio read through
 * GameController.controller, which Start replaces, so both must be read again after it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a feature, played through the host's commands.
/// </summary>
public class PlayTests : GameTest {
	/// <summary>
	/// Resolved on every read, so after Start it belongs to the new controller.
	/// </summary>
	static AudioSource Audio => GameController.controller.GetComponent<AudioSource> ();

	[Fact]
	public void StartOpensTheMenuWithTheSaveAndMusic () {
		Assert.Equal ("Menu", Scene);
		Assert.Contains ("highScore: 0\ngems: 0\n", Host.Show ());
		Assert.True (Audio.isPlaying && Audio.loop && Audio.clip.name == "menuMusic");
		// setNumber only changes memory; SaveData writes it, and the Start at the end proves both
		// values come back from the folder.
		Data.setNumber ("highScore", 42);
		Data.setNumber ("gems", 7);
		GameController.controller.SaveData ();
		var controller = GameController.controller;
		Host.Do ("click shop");
		Host.Do ("click menu");
		// Leaving the menu and coming back keeps the same controller object and leaves exactly one
		// GameController in the scene.
		Assert.Same (controller, GameController.controller);
		Assert.Single (Engine.objects, o => o.GetComponent<GameController> () != null);
		Start ();
		Assert.Contains ("highScore: 42\ngems: 7\n", Host.Show ());
	}

	[Fact]
	public void SoundButtonMutesSavesAndUnmutes () {
		// Muting stops the music, shows soundOff and must survive the restart. The run that
		// follows then records nothing in AudioSource.played.
		Host.Do ("click sound");
		Assert.False (Audio.isPlaying);
		Assert.Contains ("sound: [soundOff]", Host.Show ());
		Start ();
		Host.Do ("click play");
		Hop (false);
		Assert.Empty (AudioSource.played);
		Host.Do ("click menu");
		Host.Do ("click sound");
		Assert.True (Audio.isPlaying);
		Assert.Contains ("sound: [soundOn]", Host.Show ());
	}

	[Fact]
	public void FinishedRewardedAdGivesTwentyGems () {
		// Eleven games is the lowest count that offers the ad, as RuleTests checks with 10. Load
		// rebuilds the menu so the new count is read.
		Data.setNumber ("games", 11);
		Load ("Menu");
		Host.Do ("click ad");
		Assert.Equal (new [] { "rewardedVideo" }, Advertisement.shown);
		Assert.Null (GameObject.Find ("ad"));
		Start ();
		Assert.Equal (20, Data.getNumber ("gems"));
	}

	[Fact]
	public void BuyingAndSelectingACharacterSavesAndTheGameLoadsIt () {
		// Worked case: 25 gems minus the price of 20 for character 1 leaves 5. The card for
		// character 1 then offers select_1 instead of buy_1, and the next card shows a price of
		// 100.
		Data.setNumber ("gems", 25);
		Host.Do ("click shop");
		Host.Do ("click buy_1");
		string screen = Host.Show ();
		Assert.Contains ("gems: 5\nselected_0: [selected]\nprice_2: 100\nbuttons: menu select_1 buy_2\n", screen);
		Host.Do ("click select_1");
		Host.Do ("click menu");
		Assert.Equal ("Menu", Scene);
		Start ();
		// The save must hold 5 gems, ownership of character 1 and character 1 as the selection;
		// play then gives the player the animator named character_1.
		Assert.Equal (new float [] { 5, 1, 1 }, new [] { "gems", "character_1", "character" }.Select (Data.getNumber));
		Host.Do ("click play");
		Assert.Equal ("character_1", GameObject.Find ("player").GetComponent<Animator> ().runtimeAnimatorController.name);
	}

	[Fact]
	public void StatisticsShowTheSavedFigures () {
		// With no games played, the average height shows 0.
		Host.Do ("click achievements");
		Assert.Contains ("averageHeight: 0\n", Host.Show ());
		foreach (var (key, value) in new [] { ("gems", 4), ("highScore", 120), ("games", 3), ("totalHeight", 250), ("totalGems", 9), ("spidersTouched", 2) }) {
			Data.setNumber (key, value);
		}
		Host.Do ("click menu");
		Host.Do ("click achievements");
		// The games key is shown as gamesPlayed. averageHeight is 250 over 3 games, 83.33, shown
		// as 83.
		Assert.Contains ("gems: 4\nhighScore: 120\ngamesPlayed: 3\ntotalHeight: 250\ntotalGems: 9\nspidersTouched: 2\naverageHeight: 83\n", Host.Show ());
		Host.Do ("click menu");
		Assert.Equal ("Menu", Scene);
	}

	[Fact]
	public void AchievementCardsShowMedalProgressAndNextGoal () {
		Data.setNumber ("highScore", 60);
		Data.setNumber ("games", 12);
		// The first click opens the scene on the statistics view. The second click switches to the
		// medal cards, and stats switches back.
		Host.Do ("click achievements");
		Host.Do ("click achievements");
		string screen = Host.Show ();
		// A high score of 60 against a next goal of 100 gives the 60% bar. Twelve games gives a
		// next goal of 25 for Silver.
		Assert.Contains ("highScoreDescription: REACH A HIGH SCORE OF 100 TO GET A Gold MEDAL.\nhighScoreMedal: [medal2]\nhighScoreBar: [bar 60%]\nhighScoreProgress: 60/100\n", screen);
		Assert.Contains ("gamesDescription: PLAY 25 TIMES TO GET A Silver MEDAL.", screen);
		Assert.DoesNotContain ("gamesPlayed", screen);
		Host.Do ("click stats");
		screen = Host.Show ();
		Assert.Contains ("gamesPlayed: 12", screen);
		Assert.DoesNotContain ("Progress", screen);
	}

	[Fact]
	public void TapsHopTheClimberUpTheRowsAndTheCliffStacks () {
		Host.Do ("click play");
		// One of four game tracks is chosen.
		Assert.Matches ("^gameMusic[1-4]$", Audio.clip.name);
		var instructions = GameObject.Find ("instructions").GetComponent<Image> ();
		float alpha = instructions.color.a;
		Host.Do ("wait 0.6");
		Assert.NotEqual (alpha, instructions.color.a);
		// From an alpha of 0.5 the fade must still end, so the wait has to return within five
		// seconds.
		instructions.color = new Color (1, 1, 1, 0.5f);
		Assert.True (Task.Run (() => Host.Do ("wait 0.6")).Wait (5000));
		Transform player = GameObject.Find ("player").transform;
		Vector3 start = player.position;
		var rocks = Engine.objects.Select (o => o.GetComponent<rockScript> ()).Where (r => r != null).ToDictionary (r => r, r => r.transform.position.y);
		// Gives every rock on the next row a gem, so the hop collects one whichever side it lands
		// on.
		foreach (var r in rocks.Keys.Where (r => Math.Abs (rocks [r] - start.y - 1) < 0.1f)) {
			r.hasGem = true;
		}
		int gems = int.Parse (GameObject.Find ("gems").GetComponent<Text> ().text);
		Hop ();
		// One hop moves the player one unit sideways, scores 1 and adds one gem. Every rock
		// scrolls down one unit, and one or two new rocks appear at y 6.
		Assert.Equal (1, Math.Abs (player.position.x - start.x), 3);
		Assert.Contains ($"score: 1\ngems: {gems + 1}\n", Host.Show ());
		Assert.All (rocks, r => Assert.Equal (r.Value - 1, r.Key.transform.position.y, 3));
		Assert.InRange (Engine.objects.Count (o => o.GetComponent<rockScript> () != null && o.transform.position.y == 6), 1, 2);
		var cliffs = Engine.objects.Where (o => o.GetComponent<backgroundScript> () != null).ToList ();
		// Two cliff backgrounds are expected, at y -1 and 9, and the upper one uses the sprite
		// cliff0.
		Assert.Equal (new [] { -1f, 9f }, cliffs.Select (c => c.transform.position.y));
		Assert.Equal ("cliff0", cliffs [1].GetComponent<SpriteRenderer> ().sprite.name);
		// Hop(false) picks the side with no rock, so the run ends. After restart with a high score
		// of 16, no instructions object exists.
		Hop (false);
		Data.setNumber ("highScore", 16);
		Host.Do ("click restart");
		Assert.Null (GameObject.Find ("instructions"));
	}

	[Fact]
	public void AMissedHopEndsTheRunAndSavesItsFigures () {
		// A landed hop followed by a miss ends on GameOverScene. After Start, games is 1,
		// totalHeight and highScore equal lastScore, gems and totalGems equal lastGems, and
		// playtime equals lastPlaytime.
		Host.Do ("click play");
		Hop ();
		Hop (false);
		Assert.Equal ("GameOverScene", Scene);
		Start ();
		float score = Data.getNumber ("lastScore");
		Assert.True (score >= 1);
		Assert.Equal (new [] { 1, score, score, Data.getNumber ("lastGems"), Data.getNumber ("lastGems"), Data.getNumber ("lastPlaytime") },
			new [] { "games", "totalHeight", "highScore", "gems", "totalGems", "playtime" }.Select (Data.getNumber));
		Assert.True (Data.getNumber ("lastPlaytime") > 0);
	}

	[Fact]
	public void WaterRisesFasterAndEachHopPushesItDown () {
		Host.Do ("click play");
		var water = GameObject.Find ("water").GetComponent<waterScript> ();
		// Between the first and the second second, the rise per second must grow. The distance
		// readout is -(position + 6) to one decimal.
		Assert.Equal (4f, water.maxSpeed);
		float y0 = water.position;
		Host.Do ("wait 1");
		float y1 = water.position;
		Host.Do ("wait 1");
		Assert.True (water.position - y1 > y1 - y0);
		Assert.Contains ("waterDistance: " + (-(water.position + 6)).ToString ("F1") + "\nwaterBar: [bar ", Host.Show ());
		// With both speeds at zero only the hop moves the water, and it must push the water down
		// by 0.9 to 1.25 units.
		water.speed = water.maxSpeed = 0;
		y1 = water.position;
		Hop ();
		Assert.InRange (y1 - water.position, 0.9f, 1.25f);
		// At -4 the water lines leave the screen.
		water.position = -4;
		Host.Do ("wait 0");
		Assert.DoesNotContain ("water", Host.Show ());
	}

	[Fact]
	public void GameOverShowsTheRunAndLeadsToRestartAndMenu () {
		Host.Do ("click play");
		Hop ();
		Hop (false);
		float score = Data.getNumber ("lastScore");
		// The score and the highest score both show the run's lastScore. Time and actions per
		// second are each shown with one decimal.
		Assert.Matches ($"score: SCORE: {score}\nhighest: HIGHEST: {score}\ngems: \\+\\d+\ntime: TIME: \\d+\\.\\d SEC.\naps: ACTIONS PER SECOND: \\d+\\.\\d\nbuttons: restart menu\n", Host.Show ());
		Host.Do ("click restart");
		Assert.Equal ("GameScene", Scene);
		Hop (false);
		Host.Do ("click menu");
		Assert.Equal ("Menu", Scene);
	}

	[Fact]
	public void ResumeTakesThePriceAndCarriesTheRunOn () {
		// With 10 gems a low score costs 5 to resume. The resuming flag is back to 0 once the game
		// scene runs.
		Data.setNumber ("gems", 10);
		Host.Do ("click play");
		Hop ();
		Hop (false);
		float score = Data.getNumber ("lastScore"), playtime = Data.getNumber ("lastPlaytime"), gems = Data.getNumber ("gems");
		Host.Do ("click resume");
		Assert.Equal ("GameScene", Scene);
		Assert.Contains ($"score: {score}\n", Host.Show ());
		Assert.Equal (gems - 5, Data.getNumber ("gems"));
		Assert.Equal (0, Data.getNumber ("resuming"));
		Hop (false);
		Assert.True (Data.getNumber ("lastPlaytime") > playtime);
		Assert.True (Data.getNumber ("lastScore") > score);
		// totalHeight and playtime equal the final figures of the resumed run, so the first part
		// of the run is not added a second time.
		Assert.Equal (Data.getNumber ("lastScore"), Data.getNumber ("totalHeight"));
		Assert.Equal (Data.getNumber ("lastPlaytime"), Data.getNumber ("playtime"), 3);
	}

	[Fact]
	public void PlaySlidesTheTransitionAndADoubleTapLoadsOnce () {
		var play = GameObject.Find ("play").GetComponent<Button> ();
		// Two clicks before any frame act as a double tap. After one frame and 0.1 s, the Scene
		// object must be the same one, so only one load happened. The transition texture must be
		// drawn on screen.
		play.onClick.Invoke ();
		play.onClick.Invoke ();
		Engine.Frame (Host.Step);
		var scene = GameObject.Find ("Scene");
		Host.Do ("wait 0.1");
		Assert.Same (scene, GameObject.Find ("Scene"));
		Assert.Contains (GUI.drawn, d => d.texture.name == "transition" && d.rect.y < Screen.height);
	}

	[Fact]
	public void CameraTiltEndsWhereItStarts () {
		Host.Do ("click play");
		var camera = GameObject.Find ("camera");
		Quaternion start = camera.transform.rotation;
		// After 0.2 s the shake has to leave the rotation exactly where it began.
		camera.SendMessage ("shakeCamera");
		Host.Do ("wait 0.2");
		Assert.Equal (start, camera.transform.rotation);
	}
}

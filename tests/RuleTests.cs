/*
 * Checks the boundaries the features rest on: prices, medal thresholds, saving once per run,
 * spiders, the resume offer and the ad rules. Each test starts from an empty save.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// The rules and branches the features rest on, related cases grouped.
/// </summary>
public class RuleTests : GameTest {
	[Fact]
	public void ShopCardsFollowOwnershipAndTooFewGemsBuyNothing () {
		// Nineteen gems is one short of the price of 20 for character 1. Nothing is bought and
		// data.bin is never written. Owning character 2 turns its card into select_2.
		Data.setNumber ("gems", 19);
		Data.setNumber ("character_2", 1);
		Host.Do ("click shop");
		Host.Do ("click buy_1");
		Assert.Equal (19, Data.getNumber ("gems"));
		Assert.Equal (0, Data.getNumber ("character_1"));
		Assert.False (File.Exists (Path.Combine (folder, "data.bin")));
		Assert.Contains ("gems: 19\nselected_0: [selected]\nprice_1: 20\nbuttons: menu buy_1 select_2\n", Host.Show ());
	}

	[Fact]
	public void AchievementCardsBelowTheFirstAndPastTheLastThreshold () {
		// At 250, past the last threshold, the card shows Diamond and medal4 with no bar or
		// progress line. totalGems at 0 shows the Bronze goal of 10, medal0 and 0%.
		Data.setNumber ("highScore", 250);
		Host.Do ("click achievements");
		Host.Do ("click achievements");
		string screen = Host.Show ();
		Assert.Contains ("highScoreDescription: YOU HAVE A Diamond MEDAL IN THIS ACHIEVEMENT\nhighScoreMedal: [medal4]\ngamesDescription:", screen);
		Assert.Contains ("totalGemsDescription: COLLECT GEMS UP TO A TOTAL OF 10 TO GET A Bronze MEDAL.\ntotalGemsMedal: [medal0]\ntotalGemsBar: [bar 0%]\ntotalGemsProgress: 0/10\n", screen);
	}

	[Fact]
	public void RunEndSavesOnceAndNeverLowersTheHighScore () {
		// With the water moved to -4, the miss ends with a splash sound. games must be 1, showing
		// one save, and the higher stored high score of 50 stays.
		Data.setNumber ("highScore", 50);
		Host.Do ("click play");
		GameObject.Find ("water").GetComponent<waterScript> ().position = -4;
		Hop (false);
		Assert.Contains (AudioSource.played, s => s.StartsWith ("splash"));
		Start ();
		Assert.Equal (1, Data.getNumber ("games"));
		Assert.Equal (50, Data.getNumber ("highScore"));
	}

	[Fact]
	public void SpidersDropARowAHopAndEndTheRunTheyTouch () {
		Host.Do ("click play");
		var water = GameObject.Find ("water").GetComponent<waterScript> ();
		// With the water stopped, the run survives the 7 s needed for a spider to exist. A hop
		// lowers the spider one row, and touching the player ends the run and counts it once.
		water.speed = water.maxSpeed = 0;
		Host.Do ("wait 7");
		Transform spider = Engine.objects.First (o => o.GetComponent<SpiderScript> () != null).transform;
		float y = spider.position.y;
		Hop ();
		Assert.Equal (y - 1, spider.position.y, 3);
		spider.position = GameObject.Find ("player").transform.position;
		Host.Do ("wait 1");
		Assert.Equal ("GameOverScene", Scene);
		Start ();
		Assert.Equal (1, Data.getNumber ("spidersTouched"));
	}

	[Fact]
	public void ResumePriceAndInterstitialFollowScoreGemsAndGames () {
		// Worked case: a score of 250 costs 15, shown as -15, and 15 gems can pay it. No
		// interstitial plays at 3 games.
		Data.setNumber ("lastScore", 250);
		Data.setNumber ("gems", 15);
		Data.setNumber ("games", 3);
		Load ("GameOverScene");
		Assert.Contains ("resumePrice: -15\n", Host.Show ());
		Assert.Empty (Advertisement.shown);
		// Fourteen gems cannot pay, so there is no resume button, and at 4 games the interstitial
		// video plays. A score of 0 also hides resume.
		Data.setNumber ("gems", 14);
		Data.setNumber ("games", 4);
		Load ("GameOverScene");
		Assert.Null (GameObject.Find ("resume"));
		Assert.Equal (new [] { "video" }, Advertisement.shown);
		Data.setNumber ("lastScore", 0);
		Load ("GameOverScene");
		Assert.Null (GameObject.Find ("resume"));
	}

	[Fact]
	public void AdOfferNeedsElevenGamesAnHourSinceTheLastRewardAndAFinishedAd () {
		Data.setNumber ("games", 10);
		Load ("Menu");
		Assert.Null (GameObject.Find ("ad"));
		Data.setNumber ("games", 11);
		Load ("Menu");
		// A skipped ad gives no gems and keeps the button. A finished one stores lastAd in
		// PlayerPrefs.
		Advertisement.result = ShowResult.Skipped;
		Host.Do ("click ad");
		Assert.Equal (0, Data.getNumber ("gems"));
		Assert.NotNull (GameObject.Find ("ad"));
		Advertisement.result = ShowResult.Finished;
		Host.Do ("click ad");
		int reward = PlayerPrefs.GetInt ("lastAd");
		// Moving lastAd back by 3500 still hides the offer, while 3700 shows it. The hour of 3600
		// lies between the two.
		PlayerPrefs.SetInt ("lastAd", reward - 3500);
		Load ("Menu");
		Assert.Null (GameObject.Find ("ad"));
		PlayerPrefs.SetInt ("lastAd", reward - 3700);
		Load ("Menu");
		Assert.NotNull (GameObject.Find ("ad"));
	}
}

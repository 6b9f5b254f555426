/*
 * Covers the in-app shop, the back-key quit question, the rewarded-video gift on the result
 * screen, and how the ad reward is sized. Purchases go through GoogleIAB, whose answer to the next
 * purchase is set by answerPaidForTest; World.Start turns that back to unpaid. Dialog text is read
 * back through DialogManager.Instance.ToString, which ends with the offered answers in brackets.
 * Saved levels and points are checked in the PlayerData string kept in PlayerPrefs.
 */
using System;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServiceTests
{
	/// <summary>
	/// Returns the four shop levels, always in the order shop1 to shop4.
	/// </summary>
	static int[] levels() => new[] { "shop1lv", "shop2lv", "shop3lv", "shop4lv" }.Select(k => PlayerData.Instance.shopLv[k]).ToArray();

	static Color image(string name) => GameObject.Find(name).GetComponent<Image>().color;

	[Fact]
	public void InAppRowsFollowTheirMarginAndOnlyAPaidPurchaseAddsLevels() {
		ResultTests.Result(0, 2);
		World.Tap("ButtonShop");
		Host.Wait(0.7f);
		Assert.Equal(1f, image("Button_iap1").r);
		PlayerData.Instance.shopLv["shop1lv"] = 990;
		Host.Step();
		// With shop1 at level 990, rows iap1 and iap5 turn dim (0.75). These are the products that
		// add shop1 levels, as the theory below shows. Row iap2 does not.
		Assert.Equal(0.75f, image("Button_iap1").r);
		Assert.Equal(0.75f, image("Button_iap5").r);
		Assert.Equal(1f, image("Button_iap2").r);
		PlayerData.Instance.shopLv["shop1lv"] = 1;
		Host.Step();
		// GoogleIAB still answers unpaid here, so the click must change no level. A price not yet
		// known shows as "---".
		Host.Click("Button_iap1");
		Assert.Equal(new[] { 1, 1, 1, 1 }, levels());
		Assert.Equal("---", World.Text("Text_Price_iap1"));
		string sku = null;
		// The handler captures the product id of the paid purchase, which then keys the price set
		// below.
		Action<string> paid = s => sku = s;
		GoogleIABManager.purchaseSucceededEvent += paid;
		GoogleIAB.answerPaidForTest(true);
		Host.Click("Button_iap1");
		GoogleIABManager.purchaseSucceededEvent -= paid;
		// A paid iap1 adds 10 shop1 levels, from 1 to 11, and saves them at once.
		Assert.Equal(new[] { 11, 1, 1, 1 }, levels());
		Assert.Contains("\"shop1lv\":11", PlayerPrefs.GetString("PlayerData"));
		Assert.Equal("購入しました！ [OK]", DialogManager.Instance.ToString());
		GlobalData.Instance.shopPrice[sku] = "$0.99";
		Host.Step();
		Assert.Equal("$0.99", World.Text("Text_Price_iap1"));
	}

	[Fact]
	public void APaidPurchaseReachesTheGameOnceAfterARetry() {
		ResultTests.Result();
		World.Tap("ButtonRetry");
		Host.Wait(0.5f);
		Host.Step();
		GoogleIAB.answerPaidForTest(true);
		GoogleIAB.purchaseProduct("app034.002");
		// After a retry into the game, a paid app034.002 raises shop2 from 1 to 2, exactly once.
		Assert.Equal(new[] { 1, 2, 1, 1 }, levels());
	}

	[Theory]
	[InlineData("app034.001", 11, 1, 11, 11)]
	[InlineData("app034.002", 1, 2, 11, 11)]
	[InlineData("app034.003", 1, 1, 21, 11)]
	[InlineData("app034.004", 1, 1, 11, 21)]
	[InlineData("app034.005", 11, 2, 21, 21)]
	[InlineData("unknown", 1, 1, 11, 11)]
	public void EachProductAddsItsLevels(string product, int shop1, int shop2, int shop3, int shop4) {
		Master master = World.Game(shop3: 11, shop4: 11);
		Host.Step();
		master.addIAPitem(product);
		Assert.Equal(new[] { shop1, shop2, shop3, shop4 }, levels());
		Assert.Equal("購入しました！ [OK]", DialogManager.Instance.ToString());
	}

	[Fact]
	public void TheBackKeyAsksOnceAndQuitsOnYes() {
		World.Start("title");
		// Escape is held for 0.1 seconds, yet only one question opens. Answering no closes it
		// without quitting.
		Input.SetKey(KeyCode.Escape, true);
		Host.Wait(0.1f);
		Assert.Equal("終了しますか？ [Yes/No]", DialogManager.Instance.ToString());
		Input.SetKey(KeyCode.Escape, false);
		DialogManager.Instance.Answer(false);
		Host.Step();
		Assert.Null(DialogManager.Instance.text);
		Assert.False(Host.quit);
		// A second press opens the question again, and answering yes sets Host.quit.
		Input.SetKey(KeyCode.Escape, true);
		Host.Step();
		Input.SetKey(KeyCode.Escape, false);
		DialogManager.Instance.Answer(true);
		Assert.True(Host.quit);
	}

	[Fact]
	public void TheGiftPlaysARewardedVideoForPoints() {
		// The third argument sets the saved high score to 400 before the result screen is built.
		// That is why the reward falls between 1200 and 1560.
		ResultTests.Result(0, 2, () => PlayerData.Instance.highScore = 400);
		GameObject gift = GameObject.Find("Gift");
		Assert.Equal(3.4f, gift.transform.position.x);
		Assert.InRange(PlayerData.Instance.adsCount, 3, 5);
		Assert.Equal(DateTime.Today.ToString("d"), PlayerData.Instance.adsDate);
		// Opening the gift moves the camera to x -20, where the ad panel sits. Going back returns
		// the camera and keeps the same reward text, so the reward is not rolled again.
		World.Tap("Gift");
		Assert.Equal(new Vector3(-20, 0, -10).ToString(), Camera.main.transform.position.ToString());
		string reward = World.Text("AdsPointText");
		Host.Click("AdsBack");
		Assert.Null(GameObject.Find("Ads"));
		Assert.Equal(new Vector3(0, 0, -10).ToString(), Camera.main.transform.position.ToString());
		World.Tap("Gift");
		Assert.Equal(reward, World.Text("AdsPointText"));
		int points = PlayerData.Instance.point;
		Host.played.Clear();
		// Playing the video removes the gift and adds the shown reward to the points, saving them.
		// It also puts the score text to the reward and restarts bgm_result. The points text
		// counts up within 2 seconds.
		Host.Click("AdsPlay");
		Assert.True(gift == null);
		Assert.Null(GameObject.Find("Ads"));
		Assert.Equal(new Vector3(0, 0, -10).ToString(), Camera.main.transform.position.ToString());
		int added = PlayerData.Instance.point - points;
		Assert.Equal("+" + World.Master.round(added), reward);
		Assert.InRange(added, 1200, 1560);
		Assert.Contains("\"point\":" + (points + added), PlayerPrefs.GetString("PlayerData"));
		Assert.Equal(World.Master.round(added), World.Text("ScoreText"));
		Assert.Equal("bgm_result", Host.played.Last());
		Host.Wait(2);
		Assert.Equal(World.Master.round(points + added), World.Text("PointText"));
	}

	[Fact]
	public void TheGiftWaitsForTheCountOrANewDayAndForTheTutorial() {
		ResultTests.Result(0, 2, () => {
			PlayerData.Instance.adsCount = 3;
			PlayerData.Instance.adsDate = DateTime.Today.ToString("d");
		});
		Assert.Null(GameObject.Find("Gift"));
		// With 3 views already counted today, no gift shows and the count drops to 2.
		Assert.Equal(2, PlayerData.Instance.adsCount);
		ResultTests.Result(0, 0);
		Assert.Null(GameObject.Find("Gift"));
	}

	[Theory]
	[InlineData(400, 0, 1200, 1560)]
	[InlineData(800, 9, 2000, 2600)]
	[InlineData(2000, 0, 4000, 5200)]
	[InlineData(400, 15, 1800, 2340)]
	[InlineData(400, 25, 2400, 3120)]
	public void TheAdRewardFollowsTheHighScoreAndBestWaveAndIsComputedOnce(int highScore, int wave, int min, int max) {
		Master master = World.Game();
		Host.Step();
		PlayerData.Instance.highScore = highScore;
		PlayerData.Instance.highScoreWave = wave;
		int reward = master.getAdsReward();
		Assert.InRange(reward, min, max);
		// After the high score changes tenfold, a second call still returns the first reward.
		PlayerData.Instance.highScore = highScore * 10;
		Assert.Equal(reward, master.getAdsReward());
	}
}

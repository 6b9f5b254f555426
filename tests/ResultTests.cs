/*
 * Tests of the end of a round and the screens after it, covering the result display and save,
 * retry, ranking, shop purchases and the tutorial pulsing, along with Master's number, price and
 * point helpers. Most tests start from Result, which builds a round through World, ends it with a
 * given score and waits for the result to settle. The tests drive the game through Host (Step,
 * Wait, Click) and World (Tap, Text, Digits). They read the outcome back from PlayerData,
 * PlayerPrefs, Host.played and the scene's objects. The point checks take the balance before a
 * round to be 150.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ResultTests
{
	/// <summary>
	/// Plays a round that scores just the given points (the ball goes once fired) from the saved
	/// data that setup sets, and lets the result settle.
	/// </summary>
	public static Master Result(int score = 25, int tutoNo = 0, System.Action setup = null) {
		Master master = World.Game();
		PlayerData.Instance.tutoNo = tutoNo;
		setup?.Invoke();
		// With the fired ball destroyed at once, only the added score counts; waiting 34 outlasts
		// the 30 that a new round's timer shows, so the round ends and its result settles.
		Object.Destroy(World.Fire());
		master.addScore(score);
		Host.Wait(34);
		return master;
	}

	/// <summary>
	/// An iTween component on the named object is taken as its pulse running.
	/// </summary>
	static bool pulsing(string name) => GameObject.Find(name).GetComponent<iTween>() != null;

	[Fact]
	public void TimeOverStopsTheRoundThenShowsAndSavesTheResult() {
		Master master = World.Game(shop3: 2);
		World.Fire();
		master.addScore(25);
		while (GameObject.Find("Curtain(Clone)") == null) Host.Step();
		// The score as the round ended, read from Master's field; the later checks compare the
		// saved high score, HighScoreText and the points against it.
		int score = World.Field<int>(master, "score");
		Assert.Equal("end", Host.played.Last());
		Assert.DoesNotContain(Object.FindObjectsOfType<AudioSource>(), a => a.isPlaying);
		Assert.All(World.Tagged("Main").Concat(World.Tagged("Enemy")).Concat(World.Tagged("Laser")), o => {
			Assert.Equal(Vector2.zero, o.GetComponent<Rigidbody2D>().velocity);
			Assert.False(o.GetComponent<CircleCollider2D>().enabled);
		});
		Host.Wait(1.5f);
		Assert.Equal("bgm_result", Host.played.Last());
		Assert.Empty(World.Tagged("Enemy").Concat(World.Tagged("Main")));
		Assert.All(new[] { "pointBase(Clone)", "ButtonRetry", "ButtonShop", "ButtonRanking", "IconHighScore(Clone)" }, n => Assert.NotNull(GameObject.Find(n)));
		Assert.Null(GameObject.Find("IconClock"));
		AdfurikunUtility banner = GameObject.Find("AdfurikunUtility").GetComponent<AdfurikunUtility>();
		Assert.True(banner.showing);
		// On the 900 by 1440 screen, the banner rect starts at half height, y 720, and spans the
		// full 900 width.
		Assert.Equal(new Rect(0, 720, 900, 747).ToString(), banner.banner.ToString());
		Assert.Contains("\"highScore\":" + score + ",\"highScoreWave\":", PlayerPrefs.GetString("PlayerData"));
		// The wave shown is the saved highScoreWave plus one.
		Assert.Equal(World.Digits("Wave", 1), (PlayerData.Instance.highScoreWave + 1).ToString());
		Host.Wait(1.5f);
		// Once the points count up, the total is the 150 held before the round plus the score, and
		// ScoreText has counted down to 0.
		Assert.Equal((150 + score).ToString(), World.Text("PointText"));
		Assert.Equal("0", World.Text("ScoreText"));
		Assert.Equal(score.ToString(), World.Text("HighScoreText"));
		Assert.Equal(150 + score, PlayerData.Instance.point);
	}

	[Fact]
	public void RetryHidesTheBannerAndReloadsAFreshRound() {
		Master master = Result();
		World.Tap("ButtonRetry");
		Assert.False(GameObject.Find("AdfurikunUtility").GetComponent<AdfurikunUtility>().showing);
		Host.Wait(0.5f);
		Assert.NotSame(master, World.Master);
		Assert.Equal("30", World.Digits("Timer", 1.5f));
		Assert.Null(GameObject.Find("ButtonRetry"));
		// 150 before the round plus the 25 scored in it.
		Assert.Equal(175, PlayerData.Instance.point);
	}

	[Fact]
	public void RankingSignsInAndShowsTheLeaderboardBestFirst() {
		Result(25);
		string log = World.Log(() => World.Tap("ButtonRanking"));
		Assert.Contains("login: True", log);
		Assert.Contains("local player 25", log);
		// Gathers every score the log prints for the local player and requires them to run from
		// highest to lowest.
		long[] scores = Regex.Matches(log, @"local player (\d+)").Select(m => long.Parse(m.Groups[1].Value)).ToArray();
		Assert.Equal(scores.OrderByDescending(s => s), scores);
	}

	[Fact]
	public void TheShopSellsLevelsForPointsAndShopBackReturns() {
		Result(0);
		World.Tap("ButtonShop");
		// Opening the shop moves the camera from x 0 to x 20 and keeps z at -10.
		Assert.Equal(new Vector3(20, 0, -10).ToString(), Camera.main.transform.position.ToString());
		Assert.False(GameObject.Find("AdfurikunUtility").GetComponent<AdfurikunUtility>().showing);
		Host.Click("Button_shop1");
		Assert.Equal("Lv.1", World.Text("Text_Lv_shop1"));
		Host.Wait(0.4f);
		Host.Click("Button_shop1");
		Assert.Equal("Lv.2", World.Text("Text_Lv_shop1"));
		Assert.Equal("20", World.Text("Text_Price_shop1"));
		// Across both clicks only 10 of the 150 points are spent, and the next level is priced at
		// 20.
		Assert.Equal("140", World.Text("ShopPointText"));
		Assert.Contains("\"point\":140", PlayerPrefs.GetString("PlayerData"));
		Assert.Contains("plvup", Host.played);
		Assert.Equal("100", World.Text("Text_Price_shop2"));
		PlayerData.Instance.point = 50;
		Host.Step();
		// With 50 points the 100-point item can't be bought, so its button and price show in the
		// dimmed colours, and the click below leaves it at level 1.
		Assert.Equal(0.75f, GameObject.Find("Button_shop2").GetComponent<UnityEngine.UI.Image>().color.r);
		Assert.Equal(0.6117647f, GameObject.Find("Text_Price_shop2").GetComponent<UnityEngine.UI.Text>().color.r);
		Host.Click("Button_shop2");
		Assert.Equal(1, PlayerData.Instance.shopLv["shop2lv"]);
		PlayerData.Instance.shopLv["shop2lv"] = 50;
		Host.Step();
		Assert.Equal("MAX!", World.Text("Text_Price_shop2"));
		Host.Click("ShopBack");
		Assert.Null(GameObject.Find("Shop"));
		Assert.Equal(new Vector3(0, 0, -10).ToString(), Camera.main.transform.position.ToString());
		Assert.True(GameObject.Find("AdfurikunUtility").GetComponent<AdfurikunUtility>().showing);
		World.Tap("ButtonRetry");
		Host.Wait(0.5f);
		Host.Step();
		// Waiting 0.5 and one more step lets the new round start before its ball scale is read.
		Assert.Equal(1.15f, World.Master.getTamaScale(), 3);
	}

	[Fact]
	public void TheTutorialPulsesTheShopUntilShopOnePassesLevelFive() {
		Result(0, 0);
		Assert.True(pulsing("ButtonShop"));
		World.Tap("ButtonShop");
		Host.Wait(0.7f);
		Assert.True(pulsing("Button_shop1"));
		PlayerData.Instance.point = 1000;
		// Five shop1 level-ups, paid from the 1000 points, move tutoNo from 0 to 1 and save it;
		// the pulse moves from the shop buttons to Retry and ShopBack, and the next round advances
		// tutoNo to 2.
		for (int i = 0; i < 5; i++) Host.Click("Button_shop1");
		Assert.Equal(1, PlayerData.Instance.tutoNo);
		Assert.Contains("\"tutoNo\":1", PlayerPrefs.GetString("PlayerData"));
		Assert.False(pulsing("Button_shop1"));
		Assert.False(pulsing("ButtonShop"));
		Assert.True(pulsing("ButtonRetry"));
		Assert.True(pulsing("ShopBack"));
		Host.Click("ShopBack");
		World.Tap("ButtonRetry");
		Host.Wait(0.5f);
		Host.Step();
		Assert.Equal(2, PlayerData.Instance.tutoNo);
	}

	[Fact]
	public void AfterTheTutorialTheShopButtonPulsesWhileSomethingCanBeBought() {
		Result(0, 2);
		Assert.True(pulsing("ButtonShop"));
		World.Tap("ButtonShop");
		// 9 points are one short of the cheapest item at 10, so the pulse stops; a round scoring
		// -150 takes the 150 starting points to 0, and the button does not pulse.
		PlayerData.Instance.point = 9;
		Host.Wait(0.1f);
		Assert.False(pulsing("ButtonShop"));
		Result(-150, 2);
		Assert.False(pulsing("ButtonShop"));
	}

	[Fact]
	public void RoundShortensLargeNumbersWithKToT() {
		Master master = World.Game();
		// Values of 1000 and up are divided down by thousands and shown with at most two decimals,
		// trailing zeros dropped, so 1234567 gives 1.23M and 1500000000 gives 1.5B; T is the last
		// suffix, so 5e15 reads 5000T.
		Assert.Equal("999", master.round(999));
		Assert.Equal("1.23K", master.round(1234));
		Assert.Equal("1.23M", master.round(1234567));
		Assert.Equal("1.5B", master.round(1500000000));
		Assert.Equal("2T", master.round(2e12f));
		Assert.Equal("5000T", master.round(5e15f));
	}

	[Fact]
	public void PricesRiseWithTheLevelAndStopAtPointMax() {
		Master master = World.Game(shop1: 5, shop2: 3, shop3: 6, shop4: 100);
		Host.Step();
		// At these levels shop1 (level 5) and shop3 (level 6) cost ten times their level, while
		// shop4 at level 100 costs three times the truncated 100^1.475 × 10.
		Assert.Equal(50, master.getPrice("shop1"));
		Assert.Equal(900, master.getPrice("shop2"));
		Assert.Equal(60, master.getPrice("shop3"));
		Assert.Equal((int)(Mathf.Pow(100, 1.475f) * 10f) * 3, master.getPrice("shop4"));
		PlayerData.Instance.shopLv["shop1lv"] = 8000;
		// A level as high as 8000 gets exactly pointMax, the cap on prices.
		Assert.Equal(Master.pointMax, master.getPrice("shop1"));
	}

	[Fact]
	public void CheckCanBuyNeedsALevelBelowMaxThatThePointsReach() {
		Master master = World.Game();
		Host.Step();
		// At the starting levels, 10 points buy something and 9 do not.
		Assert.False(master.checkCanBuy(9));
		Assert.True(master.checkCanBuy(10));
		foreach (string shop in new[] { "shop1", "shop2", "shop3", "shop4" }) PlayerData.Instance.shopLv[shop + "lv"] = master.getLvMax(shop);
		// With every shop at its maximum level, even pointMax points buy nothing.
		Assert.False(master.checkCanBuy(Master.pointMax));
	}

	[Fact]
	public void AddedPointsStopAtPointMax() {
		Master master = World.Game();
		Host.Step();
		PlayerData.Instance.point = Master.pointMax - 5;
		// Adding 10 to pointMax - 5 would pass the cap by 5, but the balance is held at pointMax.
		master.addPointFunc(10);
		Assert.Equal(Master.pointMax, PlayerData.Instance.point);
	}
}

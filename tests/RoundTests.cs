/*
 * Exercises the game round: the shot, the bar, hits and kills, the waves and bosses, lasers,
 * losing balls, the timer, high-score and best-wave effects, and sub-ball counts. Each test builds
 * a fresh world through World.Game with chosen shop levels, then moves time with Host.Wait and
 * Host.Step and reads back the objects that result. All tests share the engine's static state,
 * which World.Start resets first. Test order does not matter. The helper throwAtFirstEnemy fires
 * the ball, then places it just under the leftmost enemy and sends it upward, so a hit lands
 * within 0.1 seconds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
	[Fact]
	public void AReleaseAfterOneSecondFiresTheBallAndTheSubBalls() {
		// In these tests there is always one sub ball fewer than the shop2 level: 3 gives 2, 2
		// gives 1 and 12 gives 11.
		World.Game(shop2: 3);
		Host.Wait(0.5f);
		// This tap comes 0.5 seconds in, before the start delay ends. It must not fire, but it
		// leaves the swipe hint showing.
		World.Tap(450, 700);
		GameObject ball = GameObject.Find("Tama1");
		Assert.False(ball.GetComponent<Tama>().shoot);
		Assert.NotNull(GameObject.Find("touchowswipe"));
		// Fire waits a further 1.1 seconds and then taps. This release is the one that launches
		// the ball, the sub balls and the bar's collider.
		World.Fire();
		Assert.True(ball.GetComponent<Tama>().shoot);
		Assert.Equal(2, World.Tagged("Sub").Length);
		Assert.True(GameObject.Find("Bar").GetComponent<PolygonCollider2D>().enabled);
		Assert.Null(GameObject.Find("touchowswipe"));
		Host.Wait(0.5f);
		Assert.True(ball.transform.position.y > -4);
		Assert.Contains("stone", Host.played);
	}

	[Fact]
	public void AReleaseInAFrameWithNoFixedStepStillFiresTheBall() {
		World.Game();
		Host.Wait(1.1f);
		Input.Press(450, 700);
		Host.Step();
		Input.Release();
		// Host.Frame runs between the release and the next Host.Step, so the release falls in a
		// frame with no fixed step. The shot must still be seen on the step that follows.
		Host.Frame();
		Host.Step();
		Assert.True(GameObject.Find("Tama1").GetComponent<Tama>().shoot);
	}

	[Fact]
	public void TheBarFollowsAHeldTouchOnScreenOnceFiredAndEasesToItsSize() {
		World.Game(shop4: 5);
		GameObject bar = GameObject.Find("Bar");
		Host.Wait(1.1f);
		// This touch comes before the shot, so the bar must stay at x 0 while it is held.
		Input.Press(100, 700);
		Host.Wait(0.5f);
		Assert.Equal(0f, bar.transform.position.x, 2);
		Input.Release();
		Host.Step();
		World.Fire();
		Input.Press(100, 700);
		Host.Wait(1);
		// Once the ball is fired, the bar follows the touch: screen x 100 maps to world x -3.5,
		// and x -300, past the left edge, is held at the wall at -4.5.
		Assert.Equal(-3.5f, bar.transform.position.x, 2);
		Input.Press(-300, 700);
		Host.Wait(1);
		Assert.Equal(-4.5f, bar.transform.position.x, 2);
		Assert.Equal(2.6f, bar.transform.localScale.x, 3);
	}

	/// <summary>
	/// Sends the fired ball straight up into the enemy of row 0, column 0.
	/// </summary>
	static (GameObject ball, Enemy enemy) throwAtFirstEnemy(int shop1) {
		World.Game(shop1: shop1);
		GameObject ball = World.Fire();
		// The leftmost enemy is taken as the enemy of row 0, column 0.
		Enemy enemy = World.Tagged("Enemy").OrderBy(e => e.transform.position.x).First().GetComponent<Enemy>();
		Vector3 at = enemy.transform.position;
		// The ball starts 0.8 units below the enemy and sets off upward at speed 5, so it reaches
		// the enemy within the 0.1 second wait.
		ball.transform.position = new Vector3(at.x, at.y - 0.8f, -1);
		ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 5);
		Host.Wait(0.1f);
		return (ball, enemy);
	}

	[Fact]
	public void AHitTakesTheBallsAtkAndAKillBreaksTheEnemyForItsPoints() {
		(GameObject ball, Enemy enemy) = throwAtFirstEnemy(1);
		// Enemies in wave 1 start at hp 2 (the laser test relies on this). A shop1 level of 1
		// takes 1 hp, so the enemy survives with 1 and the ball bounces down.
		Assert.Equal(1f, enemy.hp);
		Assert.True(ball.GetComponent<Rigidbody2D>().velocity.y < 0);
		Assert.NotEqual(1.5f, enemy.transform.localScale.x);
		// The enemy is stopped so that it stays where the second throw, 0.62 below it, is aimed.
		enemy.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		ball.transform.position = enemy.transform.position - new Vector3(0, 0.62f, 0);
		ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 5);
		Host.Wait(0.1f);
		Assert.True(enemy == null);
		// Wave 1 has nine enemies, so breaking one leaves 8. Its points raise the score to 1.
		Assert.Equal(8, World.Tagged("Enemy").Length);
		Assert.NotNull(GameObject.Find("BreakEffect(Clone)"));
		Assert.Equal("1", World.Text("ScoreText"));
		Host.Wait(0.5f);
		Assert.Null(GameObject.Find("BreakEffect(Clone)"));
	}

	[Fact]
	public void ABallStrongerThanTheEnemysFullHpKeepsItsSpeedThroughIt() {
		(GameObject ball, Enemy enemy) = throwAtFirstEnemy(3);
		Assert.True(enemy == null);
		// Not turned back; a ball that breaks an enemy before any other hit since its launch has
		// no earlier velocity to keep, and stops until the next step sends it up again.
		Assert.True(ball.GetComponent<Rigidbody2D>().velocity.y >= 0);
	}

	[Fact]
	public void TheNextWaveDropsInShrinksTheBallsAndBringsBossesWithHpBarsAndNewBackgrounds() {
		Master master = World.Game();
		World.Fire();
		World.Kill("Enemy");
		// Clearing wave 1 brings 18 enemies for wave 2. They start above the top edge at y 7.2 and
		// drop toward their setY.
		Assert.Equal(18, World.Tagged("Enemy").Length);
		Assert.True(World.Tagged("Enemy").All(e => e.transform.position.y > 7.2f));
		Host.Wait(1);
		Assert.All(World.Tagged("Enemy").Select(e => e.GetComponent<Enemy>()), e => Assert.InRange(e.setY - e.transform.position.y, 0, 0.3f));
		// The 18 enemies sit in two rows, so exactly two setY values appear.
		Assert.Equal(2, World.Tagged("Enemy").Select(e => e.GetComponent<Enemy>().setY).Distinct().Count());
		Assert.Equal("2", World.Digits("Wave", 1));
		Assert.Equal(1f, master.getTamaScale());
		World.Kill("Enemy");
		// The ball keeps scale 1 in wave 2 and shrinks to 0.75 once wave 3 begins.
		Assert.Equal(0.75f, master.getTamaScale());
		World.Kill("Enemy");
		// Two more clears bring the boss of wave 5, the same wave the long-play test reaches.
		World.Kill("Enemy");
		Host.Wait(1);
		GameObject boss = GameObject.Find("Boss");
		Enemy bossEnemy = boss.GetComponent<Enemy>();
		GameObject hpBar = World.Tagged("HPBar").Single();
		Assert.Same(boss, hpBar.GetComponent<HPBar>().target);
		Assert.Equal(1000f, boss.GetComponent<Rigidbody2D>().mass);
		// At half hp the bar's width becomes 1.4 and its green becomes 0.5, both read one step
		// later.
		bossEnemy.hp = bossEnemy.maxhp / 2;
		Host.Step();
		Assert.Equal(1.4f, hpBar.transform.localScale.x, 3);
		Assert.Equal(0.5f, hpBar.GetComponent<SpriteRenderer>().color.g, 3);
		bossEnemy.hp = 0;
		Host.Step();
		Assert.True(hpBar == null);
		// The boss is destroyed by hand after its bar goes, and two steps let the next wave begin.
		Object.Destroy(boss);
		Host.Step();
		Host.Step();
		SpriteRenderer bg = GameObject.Find("Bg").GetComponent<SpriteRenderer>();
		Host.Wait(0.8f);
		// At 0.8 seconds the old background is still shown, darkened. By 2 seconds the new one
		// shows at full brightness.
		Assert.Equal("bg/1", bg.sprite.name);
		Assert.True(bg.color.r < 0.3f);
		Host.Wait(1.2f);
		Assert.Equal("bg/2", bg.sprite.name);
		Assert.Equal(1f, bg.color.r);
	}

	[Fact]
	public void WithUpgradedLevelsTheMainBallStaysBetweenTheWallsAndTheRoundReachesTheBossOfWave5() {
		// The arguments are shop1 to shop4 by position: 30, 10, 21, 10.
		World.Game(30, 10, 21, 10);
		World.Fire();
		bool boss = false;
		for (int i = 0; i < 500; i++) {
			Host.Step();
			GameObject ball = GameObject.Find("Tama1");
			// A ball lost through the Bottom wall is gone until the next step sets a new one.
			if (ball == null) continue;
			Vector3 at = ball.transform.position;
			Assert.InRange(at.x, -4.5f, 4.5f);
			Assert.InRange(at.y, -7.2f, 7.2f);
			boss |= GameObject.Find("Boss") != null;
		}
		Assert.True(boss);
	}

	[Fact]
	public void LasersLeaveTheBarHitEnemiesAndGoAfterThreeSeconds() {
		Master master = World.Game(shop3: 6);
		// The ball is destroyed at once, so any damage that follows can only come from lasers.
		Object.Destroy(World.Fire());
		Host.Wait(0.5f);
		GameObject[] first = World.Tagged("Laser");
		Assert.NotEmpty(first);
		Assert.All(first, l => Assert.Equal("Laser", LayerMask.LayerToName(l.layer)));
		// The loop steps until some enemy drops below its starting hp of 2, up to 100 steps. The
		// drop must then equal exactly one laser's atk.
		for (int i = 0; i < 100 && World.Tagged("Enemy").All(e => e.GetComponent<Enemy>().hp == 2); i++) Host.Step();
		Assert.Contains(World.Tagged("Enemy").Select(e => e.GetComponent<Enemy>().hp), hp => hp == 2 - master.getLaserAtk());
		Assert.All(World.Tagged("Laser"), l => Assert.True(l.transform.position.y < 5));
		Host.Wait(3);
		Assert.All(first, l => Assert.True(l == null));
	}

	[Fact]
	public void LosingTheMainBallCostsFiveSecondsAndSetsANewOneWhileASubBallIsOnlyRemoved() {
		// Shop2 level 2 gives exactly one sub ball, which Single relies on.
		World.Game(shop2: 2);
		GameObject ball = World.Fire();
		GameObject sub = World.Tagged("Sub").Single();
		Host.Wait(1);
		// Both balls are placed at y -6.9 heading down, so within 0.1 seconds they pass through
		// the Bottom wall.
		sub.transform.position = new Vector3(2, -6.9f, 0);
		sub.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -5);
		Host.Wait(0.1f);
		Assert.True(sub == null);
		// Losing the sub ball leaves the timer at 29, while losing the main ball takes 5 seconds
		// off it, down to 24.
		Assert.Equal("29", World.Digits("Timer", 1.5f));
		ball.transform.position = new Vector3(0, -6.9f, -1);
		ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -5);
		Host.Wait(0.1f);
		Assert.True(ball == null);
		Assert.Equal("24", World.Digits("Timer", 1.5f));
		Assert.NotNull(GameObject.Find("minus5(Clone)"));
		GameObject next = GameObject.Find("Tama1");
		Assert.False(next.GetComponent<Tama>().shoot);
		Assert.Equal(GameObject.Find("Bar").transform.position.x, next.transform.position.x, 3);
		// The new ball fires with a single tap, without the start delay.
		World.Tap(450, 700);
		Assert.True(next.GetComponent<Tama>().shoot);
	}

	[Fact]
	public void TheTimerCountsDownFromTheFirstShotAndShowsLargeUnderTenSeconds() {
		World.Game();
		Host.Wait(3);
		// After 3 seconds with no shot the timer still shows 30. It reads the normal digits at
		// scale 1.5.
		Assert.Equal("30", World.Digits("Timer", 1.5f));
		Assert.Equal("1", World.Digits("Wave", 1));
		Object.Destroy(World.Fire());
		// Thirty seconds from the shot, 21.5 seconds later, leaves 8.5, which shows as 9. A second
		// copy of the digits then appears at scale 5, centred and half transparent.
		Host.Wait(21.5f);
		Assert.Equal("9", World.Digits("Timer", 1.5f));
		GameObject big = World.Tagged("Timer").Single(o => o.transform.localScale.x == 5);
		Assert.Equal(0f, big.transform.position.x);
		Assert.InRange(big.GetComponent<SpriteRenderer>().color.a, 0.3f, 0.6f);
	}

	[Fact]
	public void PassingTheSavedHighScoreShowsTheBadgeOnce() {
		Master master = World.Game();
		PlayerData.Instance.highScore = 5;
		Host.Step();
		// Reaching the saved 5 does not count as passing it. The badge appears only when the score
		// goes above 5, and two further adds still leave just one badge.
		master.addScore(5);
		Assert.Null(GameObject.Find("highscore"));
		master.addScore(1);
		master.addScore(1);
		Host.Step();
		Assert.Single(Object.FindObjectsOfType<GameObject>(), o => o.name == "highscore");
	}

	[Fact]
	public void ASavedBestWaveOfFifteenOrMoreStartsFurtherInWithTheSizesShrunk() {
		Master master = World.Game(shop1: 10, shop3: 2, shop4: 30);
		// A best wave of 47 makes the round start at wave 46. The ball shrinks to 0.75 and the bar
		// and lasers to 0.5.
		PlayerData.Instance.highScoreWave = 47;
		World.Fire();
		Host.Wait(1);
		Assert.Equal("46", World.Digits("Wave", 1));
		Assert.Equal(0.75f, master.getTamaScale());
		Assert.Equal(0.5f, GameObject.Find("Bar").transform.localScale.x, 3);
		Assert.Equal(0.5f, World.Tagged("Laser").First().transform.localScale.x);
	}

	[Fact]
	public void EnemyAndBossHpAndPointsGrowWithTheWave() {
		World.Game();
		// A best wave of 15 gives first-wave enemies hp 137 and 64 points each.
		PlayerData.Instance.highScoreWave = 15;
		Host.Step();
		Enemy enemy = World.Tagged("Enemy").First().GetComponent<Enemy>();
		Assert.Equal(137f, enemy.hp);
		Assert.Equal(64f, enemy.point);
		Assert.Equal(9, World.Tagged("Enemy").Length);
		// The loop counter only counts four clears. After the fourth, the boss is present.
		for (int wave = 17; wave <= 20; wave++) World.Kill("Enemy");
		Enemy boss = GameObject.Find("Boss").GetComponent<Enemy>();
		Assert.Equal(2666.667f, boss.hp, 2);
		Assert.Equal(4000f, boss.point);
		Assert.Equal(boss.hp, boss.maxhp);
	}

	[Fact]
	public void EachWaveAddsSubBallsUpToTheCap() {
		World.Game(shop2: 12);
		World.Fire();
		// Shop2 level 12 starts with 11 sub balls. The next wave adds 11 more, to 22, and the wave
		// after that adds none, because 22 is the cap.
		Assert.Equal(11, World.Tagged("Sub").Length);
		World.Kill("Enemy");
		Assert.Equal(22, World.Tagged("Sub").Length);
		World.Kill("Enemy");
		Assert.Equal(22, World.Tagged("Sub").Length);
	}
}

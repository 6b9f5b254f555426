/*
 * Runs one timed round of a ball-and-paddle shooter as a single MonoBehaviour. Start turns saved
 * shop levels into ball, laser and bar sizes and attack values, and FixedUpdate then drives
 * everything in a fixed order: spawn the next enemy grid when none remain, ease the bar toward the
 * touch, keep the unshot main ball on the bar, fire lasers, redraw the score, wave and timer
 * sprites, and check for time-out. Update only records that the button is held; the fixed step
 * acts on the release, first to shoot the main ball and, after the round ends, to hit-test the
 * result buttons. At zero time the round freezes, a curtain drops, the score is reported and moved
 * into saved points, and the retry, shop, gift and ranking buttons accept taps only while
 * resultSetTouch is true.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using System;
using Prime31;

public class Master : MonoBehaviour {

	/// <summary>
	/// Upper bound for saved points and for any shop price; addPointFunc and getPrice clamp to it.
	/// </summary>
	public const int pointMax = 999999999;
	//要素数
	public const int TamaMax = 2;

	//Tamaサイズ
	public const float TamaScaleMax = 8.5f;
	/// <summary>
	/// The main-ball scale never goes below this after scaleMinusFunc shrinks it; drawWave also
	/// uses it as the wave digits' alpha.
	/// </summary>
	public const float TamaScaleMin = 0.75f;
	/// <summary>
	/// Scale gained per shop1 level; scaleMinusFunc removes six of these per step.
	/// </summary>
	public const float TamaScaleOnce = 0.15f;

	//Tama初速度
	public const float TamaSpeed = 300f;

	/// <summary>
	/// Cap on the sub-ball limit, on the shop2 level (getLvMax), and the level period at which
	/// getPrice triples a price.
	/// </summary>
	public const int SubQtyMaxMax = 50;

	//Laserサイズ
	public const float LaserScaleMax = 5f;
	public const float LaserScaleMin = 0.5f;
	public const float LaserScaleOnce = 0.15f;

	//Barサイズ
	public const float BarScaleMax = 5f;
	public const float BarScaleMin = 0.5f;
	public const float BarScaleOnce = 0.15f;

	/// <summary>
	/// Besides its use through getEnemyInSpeed, this 15 splits waves into tiers: the start-wave
	/// penalty and enemy point formulas divide the wave by it.
	/// </summary>
	public const float enemyInSpeed = 15;

	/// <summary>
	/// Number of background sprites; the background index wraps back by this amount.
	/// </summary>
	private const int bgMax = 31;

	public const float stageWidth = 4.3f;

	/// <summary>
	/// Resources folders whose sprites are indexed by digit value 0-9 when drawing numbers.
	/// </summary>
	private const string NUM_WAVE_PATH = "numberWave";
	private const string NUM_TIMER_PATH = "numberTimer";

	/// <summary>
	/// Range for the number of rounds until the next gift; the upper bound is inclusive because 1
	/// is added before Random.Range.
	/// </summary>
	private int adsCountMaxMin = 3;
	private int adsCountMaxMax = 5;

	/// <summary>
	/// When true, waveController spawns random enemy prefabs in the empty and regular cells and
	/// skips the boss cells.
	/// </summary>
	private bool debugFlag = false;

	private string ADFURIKUN_APPID = "YOUR_ADFURIKUN_APP_ID";

	/// <summary>
	/// Cached gift reward; getAdsReward computes it only while it is zero or less, so the shown and
	/// the granted amounts match.
	/// </summary>
	private int adsPoint = 0;

	/// <summary>
	/// Set by setAdfurikunInitFlag once the movie reward is ready; without it no gift is offered.
	/// </summary>
	private bool adfurikunIMovieOK = false;

	//タマの大きさ補正値
	private float mainScale = 1;
	/// <summary>
	/// subScale always follows mainScale at 90%, recomputed in Start and in scaleMinusFunc.
	/// </summary>
	private float subScale = 1;
	private float mainAtk = 1;
	private float subAtk = 1;
	private float laserAtk = 1;

	//サブ弾数
	private int subQty;
	/// <summary>
	/// Limit on sub balls alive at once; subCreate never brings the count above it.
	/// </summary>
	private int SubQtyMax;

	//レーザーの射出数
	private float laserShootQty;
	/// <summary>
	/// Cap on lasers per half second, reached at shop3 level 241.
	/// </summary>
	private float laserShootQtyMax = 25f;

	//レーザーの大きさ
	private float laserScale;

	//バーの大きさ
	private float barScale;

	//残り時間
	private int maxTimer = 30;
	/// <summary>
	/// Seconds left; counts down only after the first shot and loses 5 each time the main ball is
	/// destroyed.
	/// </summary>
	private float timer;
	/// <summary>
	/// High score at the start of this round, used by addScore to show the new-high banner once.
	/// </summary>
	private int oldscore;
	private int score = 0;
	/// <summary>
	/// dscore and dpoint are the displayed values, eased each step toward score and the saved
	/// points.
	/// </summary>
	private int dscore = 0;
	private int dpoint = 0;

	/// <summary>
	/// Wave counter; it is one ahead of the last cleared wave, which is why the result saves
	/// nowWave - 1.
	/// </summary>
	private int nowWave = 0;

	/// <summary>
	/// World x of the last touch during play; the bar eases toward it.
	/// </summary>
	private float tapPositionX = 0;

	//スタートフラグ
	bool setFlag = false;
	/// <summary>
	/// Set one second after the first fixed step so that an early release can't fire the main ball.
	/// </summary>
	bool startOKFlag = false;

	/// <summary>
	/// Set by Update while the button is held, cleared by crickControllerFix when it handles the
	/// release.
	/// </summary>
	bool buttonUpTiming = false;

	//間隔調整
	bool gameStart = false;

	//ゲーム終了
	bool gameEnd = false;

	//タマが準備完了フラグ
	bool TamaSet = false;

	//タマが回転完了フラグ
	bool TamaShoot = false;

	//ハイスコアフラグ
	bool highScoreSet = false;

	//結果フラグ
	bool resultSet = false;
	/// <summary>
	/// resultSetPoint lets drawPoint start counting points up; resultSetTouch turns true only when
	/// that count has finished.
	/// </summary>
	bool resultSetPoint = false;

	bool resultSetTouch = false;

	/// <summary>
	/// Cleared during the gift reward so that the score display holds the reward amount until
	/// setAdsRewardPoint.
	/// </summary>
	private bool resultScoreUpdate = true;
	/// <summary>
	/// Seconds between the result screen appearing and the score being moved into points.
	/// </summary>
	private float delayResultPoint = 0.5f;

	/// <summary>
	/// Background fade length in fixed steps: half fading to black, the sprite swap, then half
	/// fading back.
	/// </summary>
	private int bgChangeTimerMax = 100;
	int bgChangeTimer = 0;

	/// <summary>
	/// shootInterval is seconds per laser (0 means no lasers); shootIntervalTimer holds the time
	/// carried over between steps.
	/// </summary>
	private float shootInterval = 0;
	private float shootIntervalTimer = 0;

	/// <summary>
	/// The current main ball; recreated by mainBallController after ballDestroy clears TamaSet.
	/// </summary>
	GameObject MainBall;

	/// <summary>
	/// Result curtain, lowered by gameController until it reaches y 0.1.
	/// </summary>
	GameObject Curtain;

	/// <summary>
	/// Digit sprite tables, loaded on the first fixed step and indexed by the digit's value.
	/// </summary>
	Sprite[] numberWaveSprites;
	Sprite[] numberTimerSprites;

	/// <summary>
	/// Unit suffixes used by round: index 0 for thousands, 1 for millions and so on.
	/// </summary>
	private string[] raundText = {
		"K",
		"M",
		"B",
		"T"
	};


	/// <summary>
	/// Prepares the movie reward, the game services platform and the purchase callback, creates the
	/// four shop levels on first run, then derives this round's stats from them.
	/// </summary>
	void Start() {

		GameObject rewardBase = GameObject.Find("AdfurikunMovieRewardUtility");
		AdfurikunMovieRewardUtility amr = rewardBase.GetComponent<AdfurikunMovieRewardUtility>();
		amr.setMovieRewardSrcObject(rewardBase);

		amr.initializeMovieReward();
		amr.reloadMovieReward();

		PlayGamesPlatform.Activate();
		GoogleIABManager.purchaseSucceededEvent += addIAPitem;

		SEPlay("Play");
		BGMPlay("Stage");

		Debug.Log("PlayerData.Instance.highScore : " + PlayerData.Instance.highScore);

		// First run: all four shop levels start at 1 with 150 points, so the lookups below always
		// find their keys.
		if (!PlayerData.Instance.shopLv.ContainsKey("shop1lv")) {
			PlayerData.Instance.shopLv.Add("shop1lv",1);
			PlayerData.Instance.shopLv.Add("shop2lv",1);
			PlayerData.Instance.shopLv.Add("shop3lv",1);
			PlayerData.Instance.shopLv.Add("shop4lv",1);
			PlayerData.Instance.highScoreWave = 0;
			PlayerData.Instance.point = 150;
			PlayerData.Instance.Save();
		}

		if (PlayerData.Instance.tutoNo == 1) {
			PlayerData.Instance.tutoNo = 2;
			PlayerData.Instance.Save();
		}
		
		// Example: shop1 level 5 gives mainScale 1.6, mainAtk 5, subScale 1.44 and subAtk 2.5.
		mainScale = 1 + (PlayerData.Instance.shopLv["shop1lv"] - 1) * TamaScaleOnce;
		mainAtk = PlayerData.Instance.shopLv["shop1lv"];

		//タマのサイズ補正値入れる
		subScale = mainScale * 0.9f;
		subAtk = PlayerData.Instance.shopLv["shop1lv"] * 0.5f;


		// Example: shop2 level 4 gives 3 sub balls per batch and at most 14 alive; the limit
		// reaches 50 at level 40.
		subQty = PlayerData.Instance.shopLv["shop2lv"] - 1;
		SubQtyMax = 10 + PlayerData.Instance.shopLv["shop2lv"];
			if (SubQtyMax >= SubQtyMaxMax) { 
				SubQtyMax = SubQtyMaxMax;
			}

		// At shop3 level 1, laserShootQty stays 0, so FixedUpdate sets no shootInterval and no
		// lasers fire; level 11 gives 2 lasers per half second and laserAtk 2.
		if (PlayerData.Instance.shopLv["shop3lv"] > 1) {
			laserShootQty = 1 + (PlayerData.Instance.shopLv["shop3lv"] - 1) * 0.1f;
			if (laserShootQty >= laserShootQtyMax) { 
				laserShootQty = laserShootQtyMax;
			}
			laserAtk = 1 + (PlayerData.Instance.shopLv["shop3lv"] - 1) * 0.1f;
		} 
		laserScale = 1.5f + (PlayerData.Instance.shopLv["shop3lv"] - 1) * 0.15f;

		barScale = 2 + (PlayerData.Instance.shopLv["shop4lv"] - 1) * 0.15f;

		// Players whose best wave is 15 or more start later: best wave 32 gives floor(2.13) = 2,
		// so the round starts from wave 30 and sizes shrink by ceil(22.5) = 23 steps, which clamps
		// all three to their minimums.
		int wavePenalty = Mathf.FloorToInt(PlayerData.Instance.highScoreWave / enemyInSpeed);

		if (wavePenalty > 0) {
			nowWave = wavePenalty * 15;
			scaleMinusFunc(Mathf.CeilToInt(nowWave * 0.75f));
		}
	}

	/// <summary>
	/// Unsubscribes the purchase handler added in Start so that it never runs on a destroyed
	/// instance.
	/// </summary>
	void OnDestroy() {
		GoogleIABManager.purchaseSucceededEvent -= addIAPitem;
	}

	void Update () {

		crickController();
	}

	/// <summary>
	/// All game logic runs here at the fixed rate; the order matters, since gameController may set
	/// gameEnd and resultSet before drawPoint reads them in the same step.
	/// </summary>
	void FixedUpdate () {

		// One-time setup on the first step. Example: laserShootQty 2 gives an interval of 0.25 s,
		// i.e. four lasers per second.
		if (!setFlag) {
			numberWaveSprites = Resources.LoadAll<Sprite> (NUM_WAVE_PATH);
			numberTimerSprites = Resources.LoadAll<Sprite> (NUM_TIMER_PATH);
			if (laserShootQty > 0) {
				shootInterval = 0.5f / laserShootQty;
			}

			timer = maxTimer;
			dpoint = PlayerData.Instance.point;
			oldscore = PlayerData.Instance.highScore;
			// startOKFlag turns true after one second; the first shot is refused until then.
			Invoke("setStartFlag",1);
			setFlag = true;
		}

		if (!gameEnd) {
			waveController ();
		}

		barController();

		//主タマ
		mainBallController();

		crickControllerFix ();

		//タマ数表示
		drawScore();

		//残り時間表示
		if (!gameEnd) {
			drawWave();
		}
		// resultSet is passed so that, once the result screen is up, the timer digits are cleared
		// and not redrawn.
		drawTimer(resultSet);

		gameController();

		drawPoint(resultSet);


	}

	//指定されたタマを削除する
	public void ballDestroy(string name){
		// Only the main ball costs time; losing it clears both flags so that mainBallController
		// puts a new ball on the bar in the next step, and the timer is clamped at 0 so that
		// gameController ends the round.
		if (name == "Tama1") {
			TamaSet = false;
			TamaShoot = false;
			timer -= 5;

			if (timer <= 0) {
				timer = 0;
			}

			//minus5表示
			GameObject minus5Base = (GameObject)Resources.Load ("Prefabs/minus5");
			Vector3 minus5Pos = minus5Base.transform.position;

			minus5Pos.z = -1;

			Instantiate (minus5Base, minus5Pos, minus5Base.transform.rotation);

		} else {
		}
	}

	//敵の数を確認し、残っていなければ次のWaveへ
	private void waveController() {
		// A new wave is built only when no object is tagged Enemy, so bosses (also tagged Enemy)
		// must be cleared too.
		int enemys = GameObject.FindGameObjectsWithTag ("Enemy").Length;

		if (enemys == 0) {
			nowWave ++;
			// The background changes at waves 6, 11, 16 and so on, starting the fade timer.
			if (nowWave % 5 == 1 && nowWave > 1) {
				bgChangeTimer = bgChangeTimerMax;
			}

			if (gameStart) {
				subCreate();
			}

			// From wave 3 on, every wave shrinks the balls, lasers and bar by one scaleMinusFunc
			// step.
			if (nowWave >= 3) {
				scaleMinusFunc(1);
			}

			Waves waveObj = GetComponent<Waves> ();			
			// Grid cells: 0 is empty, a positive value is a regular enemy prefab number, and a
			// negative value is a boss using the prefab of its absolute value.
			int[,] waveL = waveObj.waveList(nowWave);

			// Each boss counts 1.5 here; boss HP and points are divided by this total so that
			// waves with more bosses split the load.
			float enemyNum = 0;
			for(int i = 0; i< waveL.GetLength(0);i++)
			{
				for(int j = 0; j< waveL.GetLength(1);j++)
				{
					if (waveL [i, j] < 0) {
						enemyNum += 1.5f;
					}
				}
			}

			for(int i = 0; i< waveL.GetLength(0);i++)
			{	
				for(int j = 0; j< waveL.GetLength(1);j++)
				{
					if ((!debugFlag && waveL [i, j] != 0)
						|| (debugFlag && waveL [i, j] >= 0)) { 

						string tname = "Tama" + Mathf.Abs(waveL [i, j]);
						if (debugFlag) { 
							int num = UnityEngine.Random.Range(3, 114);
							tname = "Tama" + num;
						}

						GameObject tamaBase = (GameObject)Resources.Load ("Prefabs/Tama/" + tname);

						// The grid has 9 columns of 0.9555556 units, which sum to 8.6 (twice
						// stageWidth) starting at x -4.3, with each enemy at its cell centre; rows
						// are 0.86 apart going down from the top.
						float tamaX = -4.3f + j * 0.9555556f + 0.4777778f;
						float tamaY = 6.1000004f - i * 0.86f - 0.61428577f;
						float tamaZ = 0;

						GameObject tama = Instantiate (tamaBase ,new Vector3 (tamaX, tamaY, tamaZ), new Quaternion (0, 0, 0, 0)) as GameObject;
						float enemyScale = 1.5f;

						if (waveL [i, j] < 0) {
							enemyScale = 5.0f;

							//HPバー表示
							GameObject HPBarBase = (GameObject)Resources.Load ("Prefabs/HPBar");
							Vector3 hpPos = HPBarBase.transform.position;
							int hps = GameObject.FindGameObjectsWithTag ("HPBar").Length;
							// Each new boss bar is placed 0.11 units below the bars already on
							// screen so that several bosses stack their bars.
							hpPos.y -= hps * 0.11f;

							GameObject hpBase = Instantiate (HPBarBase, hpPos, new Quaternion (0, 0, 0, 0)) as GameObject;
							hpBase.tag = "HPBar";
							HPBar hpBar = hpBase.GetComponent<HPBar>();
							hpBar.target = tama;

							tama.name = "Boss";
						} else {
							tama.name = "Enemy";
						}


						tama.transform.localScale = new Vector2 (enemyScale, enemyScale);


						tama.tag = "Enemy";

						Enemy enePara = tama.GetComponent<Enemy>();
						enePara.setY = tama.transform.position.y;
						if (waveL [i, j] < 0) {
							// Example for wave 10 with one boss: enemyNum 1.5, hp = 5 * 100 / 1.5
							// = 333.3 and point = ceil(750 / 1.5) = 500.
							enePara.hp = 1f / enemyNum * Mathf.Ceil(nowWave * 0.5f) * (Mathf.Pow(Mathf.Ceil(nowWave / 10f), 2) * 100f);
							enePara.point = Mathf.CeilToInt(nowWave * 75 * Mathf.Pow((Mathf.Floor((nowWave - 1) / enemyInSpeed) + 1) ,2) / enemyNum);
							Debug.Log("enepara.hp " + enePara.hp + " " + enemyNum);
						} else {
							// Example for wave 10: hp = 36 + 2 + 2 * 25 = 88 and point = 10 * 1^2
							// = 10; from wave 15 the tier factor becomes 2^2 = 4.
							enePara.hp = 4 * (nowWave - 1) + 2 + Mathf.Floor(nowWave / 5) * 25;
							enePara.point = nowWave * Mathf.Pow((Mathf.Floor(nowWave / enemyInSpeed) + 1), 2);
						}

						enePara.maxhp = enePara.hp;

						//ひゅっと上から
						tama.transform.position = new Vector2 (tama.transform.position.x, tama.transform.position.y + 10f);							
					}
				}
			}

		} else { 
		}

		// Each step every HP bar tracks its boss and is removed once the boss has no HP or is
		// gone.
		GameObject[] hpBars = GameObject.FindGameObjectsWithTag ("HPBar");
		foreach (GameObject hp in hpBars) {
			HPBar bar = hp.GetComponent<HPBar>();
			if (bar != null) {
				if (bar.target != null) {
					Enemy e = bar.target.GetComponent<Enemy> ();
					if (e.hp <= 0) {
						Destroy (hp); 
					} else {
						float update_hp = e.hp / e.maxhp;
						Vector2 hp_scale = hp.transform.localScale;
						// At full HP the bar is 2.8 wide and centred at x 0; at half HP it is 1.4
						// wide at x -2.25, so it shrinks toward the left side of the screen.
						hp_scale.x = update_hp * 2.8f;
						hp.transform.localScale = hp_scale;

						Vector2 hp_pos = hp.transform.position;
						hp_pos.x = -4.5f + 9 * update_hp * 0.5f;
						hp.transform.position = hp_pos;

						SpriteRenderer hpimgRenderer = hp.GetComponent<SpriteRenderer> ();
						Color hpcolor2 = hpimgRenderer.color;
						// Green and blue fall with the HP ratio, so the bar shifts toward the red
						// channel as HP drops.
						hpcolor2.g = update_hp;
						hpcolor2.b = update_hp;
						hpimgRenderer.color = hpcolor2;
					}

				} else {
					Destroy (hp);
				}
			}
		}

		SpriteRenderer bgRenderer = GameObject.FindGameObjectWithTag("Bg").GetComponent<SpriteRenderer>();
		if (bgChangeTimer > 0) { 
			// First half of the fade: steps 100 down to 50 take brightness from 1 to 0.
			if (bgChangeTimer >= bgChangeTimerMax * 0.5f) { 
				Color color = bgRenderer.color;
				float green = (bgChangeTimer - bgChangeTimerMax * 0.5f) / (bgChangeTimerMax * 0.5f);
				color.r = green;
				color.g = green;
				color.b = green;
				bgRenderer.color = color;

				// At the darkest step the sprite is swapped: wave 6 gives bg/2, and a number past
				// 31 wraps back by 31.
				if (bgChangeTimer == Mathf.CeilToInt(bgChangeTimerMax * 0.5f)) {
					int bgNo = Mathf.FloorToInt((nowWave / 5)) + 1;
					if (bgNo > bgMax) {
						bgNo -= bgMax;
					}

					Sprite	image = Resources .Load <Sprite>("bg/"+bgNo);
					bgRenderer.sprite = image;
					bgRenderer.transform.position = new Vector2(0,0);
				}
			} else {
				Color color = bgRenderer.color;
				// Second half: brightness climbs from 0.02 at step 49 back toward 1.
				float green = 1 - (bgChangeTimer / (bgChangeTimerMax * 0.5f));
				color.r = green;
				color.g = green;
				color.b = green;
				bgRenderer.color = color;
			}

			bgChangeTimer--;

			// On the last step brightness is set to exactly 1 so that no tint remains.
			if (bgChangeTimer <= 0) {
				bgChangeTimer = 0;

				Color color = bgRenderer.color;
				float green = 1f;
				color.r = green;
				color.g = green;
				color.b = green;
				bgRenderer.color = color;
			}
		} else {

		}
	}

	private void barController() { 
		//バー移動
		if (setFlag) {
			if (!gameEnd) {
				GameObject barObj = GameObject.FindGameObjectWithTag("Bar");

				if (barObj != null) {
					Bar barScr = barObj.GetComponent<Bar>();
					float barWSize = barScale;
					if (barWSize >= BarScaleMax) { 
						barWSize = BarScaleMax;
					}



					float barWidth = barScr.transform.localScale.x;
					float barHeight = barScr.transform.localScale.y;

					// Size and x each move halfway to their targets every step, which smooths both
					// the bar's growth and its chase of the touch.
					barWidth = barWidth + (barWSize - barWidth) * 0.5f;
					barHeight = barHeight + (barWSize - barHeight) * 0.5f;

					barScr.transform.localScale = new Vector2 (barWidth, barHeight);

					Vector2 barPos = barObj.transform.position;
					barPos.x = barPos.x + (tapPositionX - barPos.x) * 0.5f;
					// Larger bars sit lower, so the top edge stays near the same line.
					barPos.y = -5.25f - barHeight * 0.1625f;
					barScr.transform.position = barPos;
					barScr.transform.rotation = Quaternion.Euler (0, 0, 270);


					barScr.Clamp ();

					// Lasers fire only while the main ball is in flight. The loop fires one laser
					// per elapsed interval, so an interval shorter than the step yields several
					// lasers in that step.
					if (TamaShoot && shootInterval > 0) {
						shootIntervalTimer += Time.deltaTime;

						while (shootIntervalTimer >= shootInterval) {
							shootIntervalTimer -= shootInterval;
							shootLaser (barObj.transform.position);
						}
					}
				}
			} else {
				// After the round ends, the bar stops colliding and moving.
				GameObject barObj = GameObject.FindGameObjectWithTag ("Bar");
				barObj.GetComponent<PolygonCollider2D> ().enabled = false;
				barObj.GetComponent<Rigidbody2D> ().velocity = new Vector3 (0, 0, 0);
			}
		}



	}

	private void mainBallController() { 
		// Before the shot, the first branch spawns the main ball once and the second keeps it
		// riding on the bar.
		if (!TamaShoot) {
			if (!TamaSet) {
				float mTamaScale = mainScale;
				if (mTamaScale >= TamaScaleMax) { 
					mTamaScale = TamaScaleMax;
				}

				GameObject TamaBase = (GameObject)Resources.Load ("Prefabs/Tama/Tama1");
				Vector3 TamaPos = GameObject.FindGameObjectWithTag ("Bar").transform.position;
				// The ball is lifted by 0.5 plus 0.2 per unit of scale so that larger balls don't
				// overlap the bar.
				TamaPos.y = -5.14f + ( 0.5f + 0.2f * mTamaScale);
				TamaPos.z = -1;
				MainBall = Instantiate (TamaBase, TamaPos, TamaBase.transform.rotation) as GameObject;
				MainBall.name = "Tama1";
				MainBall.tag = "Main";
				Tama Tama1 = MainBall.GetComponent<Tama>();
				Tama1.atk = mainAtk;
				Tama1.speed = TamaSpeed;
				Tama1.tamaType = "Main";

				MainBall.transform.localScale = new Vector2 (mTamaScale, mTamaScale);

				TamaSet = true;
			} else if (!TamaShoot && MainBall != null) {
				Tama Tama1 = MainBall.GetComponent<Tama>();
				GameObject barObj = GameObject.FindGameObjectWithTag("Bar");
				float barWSize = Tama1.transform.localScale.y;
				Tama1.transform.localPosition = new Vector3(barObj.transform.position.x, barObj.transform.position.y + (0.5f + 0.2f * barWSize), -1);
			}
		}
	}


	//タマ数を描画
	private void drawScore() { 
		if (resultScoreUpdate && dscore != score) {
			// Eases the shown score by 20% of the gap, rounded up. When the rounded step is 0 (for
			// example with dscore 3 above score, ceil(-0.6) = 0) it steps by -1 instead, so the
			// display counts down to 0 after the score moves into points.
			int plus = Mathf.CeilToInt((score - dscore) * 0.2f);
			if (plus == 0) {
				plus = -1;
			}
			dscore += plus;
		}

		GameObject scoreObj = GameObject.Find("ScoreText");
		if(scoreObj != null){
			string scoreRound = round(dscore);
			scoreObj.GetComponent<Text>().text = scoreRound;
		}
	}

	//wave数を描画
	private void drawWave() { 
		// Digits are rebuilt as sprites every step: old ones are destroyed and new ones are made
		// from the number's characters.
		string waveName = nowWave.ToString();
		int length = waveName.Length;
		string[] array = new string[length];
		for (int i = 0; i < length; i++) {
			array[i] = waveName.Substring(i, 1);
		}

		GameObject[] nums = GameObject.FindGameObjectsWithTag("Wave");
		foreach (GameObject num in nums) {
			Destroy(num); 
		}

		for (int i = array.GetLength(0)-1; i >= 0; i--) { 
			GameObject numObj = (GameObject)Resources.Load ("Prefabs/Number");
			Vector3 numPos = new Vector3 (-4, -6.7f, 0);
			// This works out to x = -4 + 0.475 * i, so the number is left-aligned at x -4 whatever
			// its length.
			numPos.x -= (array.GetLength (0) - 1 - i) * 0.5f * 0.95f - (array.GetLength (0) - 1) * 0.5f * 0.95f;
			GameObject numberObj = Instantiate (numObj ,numPos, numObj.transform.rotation) as GameObject;

			numberObj.tag = "Wave";
			float numScale = 1;
			numberObj.transform.localScale = new Vector2 (numScale, numScale);

			SpriteRenderer wavenumRenderer = numberObj.GetComponent<SpriteRenderer>();
			wavenumRenderer.sprite = numberWaveSprites[int.Parse(array[i])];

			Color color = wavenumRenderer.color;
			color.a = TamaScaleMin;
			wavenumRenderer.color = color;
		}
	}

	//残り時間を計算し描画
	private void drawTimer(bool drawFlag) {
		if (gameStart) {
			// Time runs only after the first shot; the clamp keeps it from going negative.
			timer -= 1f * Time.deltaTime;
		}
		if(timer <= 0) {
			timer = 0;
		}

		// The shown value is rounded up, so 7.3 seconds shows 8.
		int showtime =  Mathf.CeilToInt(timer);
		string timeName = showtime.ToString();
		int length = timeName.Length;
		string[] array = new string[length];
		for (int i = 0; i < length; i++) {
			array[i] = timeName.Substring(i, 1);
		}

		GameObject[] nums = GameObject.FindGameObjectsWithTag("Timer");
		foreach (GameObject num in nums) {
			Destroy(num); 
		}

		if (!drawFlag) {
			
			for (int i = array.GetLength (0) - 1; i >= 0; i--) { 
				GameObject numObj = (GameObject)Resources.Load ("Prefabs/Number");
				Vector3 numPos = new Vector3 (3.9f, 6.5f, 0);
				// Digit i sits 0.75 units left of the next one, so the number is right-aligned at
				// x 3.9.
				numPos.x -= (array.GetLength (0) - 1 - i) * 0.5f * 1.5f;
				GameObject numberObj = Instantiate (numObj, numPos, numObj.transform.rotation) as GameObject;

				numberObj.tag = "Timer";
				float numScale = 1.5f;
				numberObj.transform.localScale = new Vector2 (numScale, numScale);

				SpriteRenderer timenumRenderer = numberObj.GetComponent<SpriteRenderer>();
				timenumRenderer.sprite = numberTimerSprites[int.Parse(array[i])];
			}



			//10秒を切ったら中央に大きく表示
			if (timer <= 10) {		
				// The big centre digits fade with the fractional second: at 7.3 s the "8" is drawn
				// with alpha 0.3 and disappears as the second runs out.
				float numAlpha = timer % 1;

				for (int i = array.GetLength (0) - 1; i >= 0; i--) {
					GameObject numObj = (GameObject)Resources.Load ("Prefabs/Number");
					Vector3 numPos = new Vector3 (0, 0, 0);
					// For two digits this gives x 1.25 and -1.25, centring the number on the
					// screen.
					numPos.x -= (array.GetLength (0) - 1 - i) * 0.5f * 5f - (array.GetLength (0) - 1) * 0.5f * 5f * 0.5f;
					GameObject numberObj = Instantiate (numObj, numPos, numObj.transform.rotation) as GameObject;

					numberObj.tag = "Timer";
					float numScale = 5;
					numberObj.transform.localScale = new Vector2 (numScale, numScale);

					SpriteRenderer timenumRenderer = numberObj.GetComponent<SpriteRenderer> ();
					timenumRenderer.sprite = numberTimerSprites [int.Parse (array [i])];

					Color color = timenumRenderer.color;
					color.a = numAlpha;
					timenumRenderer.color = color;

				}
			}
		}



	}

	//時間切れでゲーム終了、リザルト表示
	private void gameController() {
		// The time-out runs in two stages: once, freeze all balls, enemies and lasers and drop the
		// curtain; then in each step lower the curtain, and when it is down, build the result
		// screen once.
		if (timer <= 0) {
			if (!gameEnd) {
				SEPlay ("TimeOver");
				BGMPlay ("Stop");

				//タマと敵を停止
				string[] stopTags = { "Main", "Sub", "Enemy" };
				foreach (string stopTag in stopTags) {
					GameObject[] stopObjs = GameObject.FindGameObjectsWithTag (stopTag);
					foreach (GameObject stopObj in stopObjs) {
						Tama stopTama = stopObj.GetComponent<Tama>();
						if (stopTama != null) {
							stopTama.Stop ();
						}
						CircleCollider2D stopCollider = stopObj.GetComponent<CircleCollider2D>();
						if (stopCollider != null) {
							stopCollider.enabled = false;
						}
						Rigidbody2D stopBody = stopObj.GetComponent<Rigidbody2D>();
						if (stopBody != null) {
							stopBody.velocity = new Vector3 (0, 0, 0);
						}
					}
				}

				//レーザーを停止
				GameObject[] lasers = GameObject.FindGameObjectsWithTag ("Laser");
				foreach (GameObject laser in lasers) {
					CircleCollider2D laserCollider = laser.GetComponent<CircleCollider2D>();
					if (laserCollider != null) {
						laserCollider.enabled = false;
					}
					Rigidbody2D laserBody = laser.GetComponent<Rigidbody2D>();
					if (laserBody != null) {
						laserBody.velocity = new Vector3 (0, 0, 0);
					}
				}

				GameObject curtainBase = (GameObject)Resources.Load ("Prefabs/Curtain");
				Curtain = Instantiate (curtainBase, curtainBase.transform.position, curtainBase.transform.rotation) as GameObject;
				// Setting gameEnd stops wave spawning, the wave display and bar control from the
				// next step on.
				gameEnd = true;
			}

			if (Curtain != null) {
				if (Curtain.transform.position.y >= 0.1f) {
					Vector3 curtainPos = Curtain.transform.position;
					curtainPos.y -= 0.25f;
					Curtain.transform.position = curtainPos;
				} else {
					if (!resultSet) {
						BGMPlay ("Result");

						// Clearing the playfield before the result also removes HP bars whose
						// bosses are gone.
						string[] clearTags = { "Main", "Sub", "Enemy", "HPBar" };
						foreach (string clearTag in clearTags) {
							GameObject[] clearObjs = GameObject.FindGameObjectsWithTag (clearTag);
							foreach (GameObject clearObj in clearObjs) {
								Destroy (clearObj);
							}
						}

						sendScore (score);

						if (score > PlayerData.Instance.highScore) {
							PlayerData.Instance.highScore = score;
						}
						// The wave still in progress is not counted, so reaching wave 12 saves a
						// best of 11.
						if (nowWave - 1 >= PlayerData.Instance.highScoreWave) {
							PlayerData.Instance.highScoreWave = nowWave - 1;
						}

						GameObject pointBase = (GameObject)Resources.Load ("Prefabs/pointBase");
						Vector3 pointPos = pointBase.transform.position;
						Instantiate (pointBase, pointPos, pointBase.transform.rotation);

						GameObject retryBase = (GameObject)Resources.Load ("Prefabs/ButtonRetry");
						Vector3 retryPos = retryBase.transform.position;
						retryPos.z = -1;
						GameObject retry = Instantiate (retryBase, retryPos, retryBase.transform.rotation) as GameObject;
						retry.name = "ButtonRetry";
						if (PlayerData.Instance.tutoNo == 1) {
							iTween.ScaleTo (retry, iTween.Hash ("time", 0.3f, "x", 1.85f, "y", 1.85f, "looptype", "pingPong", "easeType", "linear"));
						}

						GameObject shopButtonBase = (GameObject)Resources.Load ("Prefabs/ButtonShop");
						Vector3 shopButtonPos = shopButtonBase.transform.position;
						shopButtonPos.z = -1;
						GameObject shopButton = Instantiate (shopButtonBase, shopButtonPos, shopButtonBase.transform.rotation) as GameObject;
						shopButton.name = "ButtonShop";
						// The shop button pulses when an upgrade becomes affordable; score has not
						// yet moved into points here, so it is added to the check.
						if (PlayerData.Instance.tutoNo == 0 || checkCanBuy (PlayerData.Instance.point + score)) {
							iTween.ScaleTo (shopButton, iTween.Hash ("time", 0.3f, "x", 1.4f, "y", 1.4f, "looptype", "pingPong", "easeType", "linear"));
						}

						GameObject rankingBase = (GameObject)Resources.Load ("Prefabs/ButtonRanking");
						Vector3 rankingPos = rankingBase.transform.position;
						rankingPos.z = -1;
						GameObject ranking = Instantiate (rankingBase, rankingPos, rankingBase.transform.rotation) as GameObject;
						ranking.name = "ButtonRanking";

						GameObject iconBase = (GameObject)Resources.Load ("Prefabs/IconHighScore");
						Vector3 iconPos = iconBase.transform.position;
						Instantiate (iconBase, iconPos, iconBase.transform.rotation);

						GameObject clock = GameObject.Find ("IconClock");
						Destroy (clock);

						//動画広告のギフト表示
						PlayerData.Instance.adsCount--;
						DateTime today = DateTime.Today;
						if (adfurikunIMovieOK) {
							if (PlayerData.Instance.adsCount <= 0 || PlayerData.Instance.adsDate != today.ToString ("d")) {
								if (PlayerData.Instance.tutoNo >= 2) {
									PlayerData.Instance.adsCount = UnityEngine.Random.Range (adsCountMaxMin, adsCountMaxMax + 1);
									PlayerData.Instance.adsDate = today.ToString ("d");

									GameObject giftBase = (GameObject)Resources.Load ("Prefabs/Gift");
									Vector3 giftPos = giftBase.transform.position;
									giftPos.x = 5.5f;
									giftPos.y = 3.5f;
									giftPos.z = -1;
									GameObject gift = Instantiate (giftBase, giftPos, giftBase.transform.rotation) as GameObject;
									gift.name = "Gift";
									gift.tag = "Gift";
								}
							}
						}

						// The score moves into points after delayResultPoint seconds, which starts
						// the count-up in drawPoint.
						Invoke ("setResultSetPoint", delayResultPoint);
						showBanner (0);
						resultSet = true;
						PlayerData.Instance.Save ();
					}

					//ギフトを画面内へ移動
					GameObject giftObj = GameObject.FindGameObjectWithTag ("Gift");
					if (giftObj != null) {
						Vector3 giftObjPos = giftObj.transform.position;
						// A gift found at or left of x 0 is put back at its start point before
						// sliding again.
						if (giftObjPos.x <= 0) {
							giftObjPos.x = 5.5f;
							giftObjPos.y = 3.5f;
							Debug.Log ("error");
						}
						// The gift slides in from x 5.5 by 0.2 per step and stops at 3.4.
						if (giftObjPos.x >= 3.4f) {
							giftObjPos.x -= 0.2f;
							if (giftObjPos.x <= 3.4f) {
								giftObjPos.x = 3.4f;
							}
							giftObj.transform.position = giftObjPos;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Before the result, the point and high-score texts are blanked; after it, dpoint eases toward
	/// the saved points with the same 20% rule as drawScore.
	/// </summary>
	private void drawPoint(bool drawFlag) {
		if (drawFlag) { 
			
			if (resultSetPoint) {
				if (dpoint != PlayerData.Instance.point) {
					int plus = Mathf.CeilToInt((PlayerData.Instance.point - dpoint) * 0.2f);
					if (plus == 0) {
						plus = -1;
					}
					dpoint += plus;
					// resultSetTouch is true only when the shown points equal the saved ones, so
					// buttons react only after the count-up ends.
					resultSetTouch = false;
				} else { 
					resultSetTouch = true;
				}	
			} else {
				resultSetTouch = false;
			}

			GameObject pointObj = GameObject.Find("PointText");

			string pointRound = round(dpoint);
			pointObj.GetComponent<Text>().text = pointRound;


			GameObject shoppointObj = GameObject.Find("ShopPointText");
			if (shoppointObj != null) {
				int ppoint = PlayerData.Instance.point;
				string p = round(ppoint);
				shoppointObj.GetComponent<Text>().text = p;
			}

			GameObject highscore = GameObject.Find("HighScoreText");
			string highscoreStr = round(PlayerData.Instance.highScore);
			highscore.GetComponent<Text>().text = highscoreStr;

		} else {
			GameObject pointObj = GameObject.Find("PointText");
			string p;
			p = String.Empty;
			pointObj.GetComponent<Text>().text = p;

			GameObject highscore = GameObject.Find("HighScoreText");
			p = string.Empty;
			highscore.GetComponent<Text>().text = p;
		}
	}

	//クリックorタップでタマを発射してゲーム開始
	void crickController() {
		if (Input.GetMouseButtonDown(0)){
		}if (Input.GetMouseButton(0)){
			buttonUpTiming = true;
		}if (Input.GetMouseButtonUp(0) && buttonUpTiming) {
		}
	}

	void crickControllerFix() {
		if (Input.GetMouseButtonDown(0)){ 
		}
		if (Input.GetMouseButton(0) && !gameEnd){
			// The bar follows the touch only after the first shot, so the ball can't be aimed
			// before play starts.
			if (gameStart) {
				Vector3 mousePosWorld = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1));
				tapPositionX = mousePosWorld.x;
			}
		} else {
		}
		// The release is read from the held state, which every fixed step sees; the one-frame
		// release event is missed in a frame that runs no fixed step.
		if (!Input.GetMouseButton(0) && buttonUpTiming) {
			buttonUpTiming = false;
			if (!gameEnd) {
				// The first accepted release shoots the main ball; the first one of the round also
				// launches the first sub balls and turns on the bar's collider.
				if (TamaSet && !TamaShoot) {
					if (startOKFlag) {
						Tama mTama = MainBall.GetComponent<Tama>();
						mTama.Shoot();
						if (!gameStart) {
							subCreate ();
							GameObject barObj = GameObject.FindGameObjectWithTag ("Bar");
							barObj.GetComponent<PolygonCollider2D> ().enabled = true;
						}
						TamaShoot = true;
						gameStart = true;
						GameObject big = GameObject.Find("touchowswipe");
						Destroy(big);
						SEPlay ("Shoot");
					}
				}
			} else {
				// After the round, the release point is converted to world space at this object's
				// depth and tested against colliders.
				Vector3 screenPos = Camera.main.WorldToScreenPoint (gameObject.transform.position);
				Vector3 vec = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPos.z));
				Vector2 mTapPosition = new Vector2 (vec.x, vec.y);

				Collider2D collision = Physics2D.OverlapPoint (mTapPosition);

				if (collision) { 
					// A zero-length-independent downward raycast from the same point is used to
					// get the collider's object and its name.
					RaycastHit2D hit = Physics2D.Raycast (mTapPosition, -Vector2.up);

					if (hit) { 
						GameObject hitObject = hit.collider.gameObject;
						Debug.Log("collider "+hitObject.name);

						if (resultSetTouch) {
							if (hitObject.name == "ButtonRetry") {
								hideBanner (0);
								// Reloads the "game" scene with a 0.2 s fade out and in.
								FadeManager.Instance.LoadLevel ("game", 0.2f, 0.2f);
							} else if (hitObject.name == "Gift") {
								SEPlay ("Click");

								GameObject adsBase = (GameObject)Resources.Load ("Prefabs/Ads");
								Vector3 adsPos = adsBase.transform.position;

								GameObject ads = Instantiate (adsBase, adsPos, adsBase.transform.rotation) as GameObject;

								ads.name = "Ads";

								// The reward is computed before the ad plays, so the text shows
								// the amount setAdsReward will grant.
								int getPoint = getAdsReward ();

								GameObject adspointObj = GameObject.Find ("AdsPointText");
								string adspointRound = "+" + round (getPoint);
								adspointObj.GetComponent<Text> ().text = adspointRound;

								GameObject cam = GameObject.Find("Main Camera");
								// The camera moves off to x -20 to show the ad panel; setAdsReward
								// moves it back to 0.
								cam.transform.position = new Vector3(-20, 0, -10);

							} else if (hitObject.name == "ButtonShop") {
								SEPlay ("Click");
								hideBanner (0);
								GameObject ShopBase = (GameObject)Resources.Load ("Prefabs/Shop");
								Vector3 ShopPos = ShopBase.transform.position;

								GameObject Shop = Instantiate (ShopBase, ShopPos, ShopBase.transform.rotation) as GameObject;

								Shop.name = "Shop";

								GameObject cam = GameObject.Find("Main Camera");
								cam.transform.position = new Vector3(20, 0, -10);

							} else if (hitObject.name == "ButtonRanking") {
								Social.localUser.Authenticate((bool success) => {
									Debug.Log("login: " + success);
									if (success) {
										Social.ShowLeaderboardUI();
									} else {
										;
									}
								});				
							} else if (hitObject.name == "ButtonDebug") {
							}
						}
					} 
				}

			}
		}
		
	}

	/// <summary>
	/// Shortens numbers of four or more digits to two decimals plus a unit. Example: 12345 has 5
	/// digits, unit index floor(4 / 3) = 1, so floor(12345 / 10) / 100 = 12.34 and the result is
	/// "12.34K". Values below 1000 are returned as plain text.
	/// </summary>
	public string round(float num) {
		string result = string.Empty;
		string numText = num.ToString();
		int digits = 1;
		float value = num;
		while (value >= 10f)
		{
			value *= 0.1f;
			digits++;
		}
		if (digits >= 4)
		{
			float unitIndex = Mathf.Floor((float)((digits - 1) / 3));
			if (unitIndex >= (float)raundText.Length)
			{
				unitIndex = (float)raundText.Length;
			}
			float unitValue = Mathf.Pow(1000f, unitIndex);
			float rounded = (float)Mathf.FloorToInt(num / (unitValue / 100f)) / 100f;
			string unit = raundText[Mathf.FloorToInt(unitIndex - 1f)];
			result = rounded + unit;
		}
		else
		{
			result = numText;
		}
		return result;
	}

	//スタートフラグ
	public void setStartFlag() {
		startOKFlag = true;
	}

	/// <summary>
	/// Returned negated, so callers get -15.
	/// </summary>
	public float getEnemyInSpeed() {
		return -enemyInSpeed;
	}

	public float getLaserAtk() {
		return laserAtk;
	}

	/// <summary>
	/// Both scale getters return the same value that is applied to the balls, capped at
	/// TamaScaleMax.
	/// </summary>
	public float getTamaScale() {
		float outVal = mainScale;
		if (outVal >= TamaScaleMax) { 
			outVal = TamaScaleMax;
		}

		return outVal;
	}

	public float getTamaSubScale() {
		float outVal = subScale;
		if (outVal >= TamaScaleMax) { 
			outVal = TamaScaleMax;
		}
		
		return outVal;
	}

	public float getTamaScaleMax() {
		return TamaScaleMax;
	}

	/// <summary>
	/// Shrinks all three sizes by six shop-levels' worth per unit of adj, clamped at their
	/// minimums. Example: adj 1 takes mainScale 1.6 to 0.7, which clamps to 0.75.
	/// </summary>
	private void scaleMinusFunc(int adj) { 
		mainScale -= TamaScaleOnce * 6 * adj;
		if (mainScale <= TamaScaleMin) { 
			mainScale = TamaScaleMin;
		}

		subScale = mainScale * 0.9f;

		laserScale -= LaserScaleOnce * 6 * adj;
		if (laserScale <= LaserScaleMin) { 
			laserScale = LaserScaleMin;
		}
		
		barScale -= BarScaleOnce * 6 * adj;
		if (barScale <= BarScaleMin) { 
			barScale = BarScaleMin;
		}
	}
	

	/// <summary>
	/// Spawns one laser at the bar and fires it near straight up with a single force push; it is
	/// removed after 3 seconds.
	/// </summary>
	public void shootLaser(Vector3 position) {
		string name = "Pinset";
		
		GameObject laserObj = (GameObject)Resources.Load("Prefabs/" + name);
		position.z = 0;
		GameObject laser = Instantiate (laserObj, position, laserObj.transform.rotation) as GameObject;
		laser.name = "Laser";
		laser.tag = "Laser";
		
		float lScale = laserScale;
		if (lScale >= LaserScaleMax) { 
			lScale = LaserScaleMax;
		}
		
		laser.transform.localScale = new Vector2 (lScale, lScale);
		
		// Bigger lasers fly faster: at scale 2.5 the speed is 300 + 500 * 0.5 = 550.
		float squareScale = lScale / LaserScaleMax;
		
		float speed = TamaSpeed + 500 * squareScale;
		
		// The integer overload returns 82 to 98 degrees, within 8 degrees of vertical.
		float angle = UnityEngine.Random.Range (82, 99);
		float velocityX = speed * Mathf.Cos (Mathf.Deg2Rad * (angle));
		float velocityY = speed * Mathf.Sin (Mathf.Deg2Rad * (angle));
		Vector3 direction = new Vector3 (velocityX, velocityY, 0);

		laser.GetComponent<Rigidbody2D>().AddForce(direction);
		laser.transform.rotation = Quaternion.Euler(0, 0, angle - 150);
		
		Destroy (laser, 3);
	}

	/// <summary>
	/// Needs MainBall to exist, since sub balls are placed using its scale. Example: batch 4, limit
	/// 12 and 10 alive gives only 2 new balls.
	/// </summary>
	public void subCreate() { 
		int lqty = subQty;
		if (subQty + GameObject.FindGameObjectsWithTag ("Sub").Length >= SubQtyMax) { 
			lqty = SubQtyMax - GameObject.FindGameObjectsWithTag ("Sub").Length;
		}
		if (lqty > 0) { 
			for (int i = 0; i < lqty; i++) {
				string name = "Tama2";
				
				GameObject TamaBase3 = (GameObject)Resources.Load ("Prefabs/Tama/" + name);
				Vector3 TamaPos3 = GameObject.FindGameObjectWithTag ("Bar").transform.position;
				TamaPos3.y += ( 0.5f + 0.2f * (MainBall.GetComponent<Tama>().transform.localScale.y));
				TamaPos3.z = 0;
				GameObject subBall = Instantiate (TamaBase3, TamaPos3, TamaBase3.transform.rotation) as GameObject;
				subBall.name = name;
				
				float sTamaScale = subScale;
				if (sTamaScale >= TamaScaleMax) { 
					sTamaScale = TamaScaleMax;
				}
				
				subBall.transform.localScale = new Vector2 (sTamaScale, sTamaScale);

				Tama subTama = subBall.GetComponent<Tama>();
				subTama.Shoot ();
				subTama.atk = subAtk;
				subTama.speed = TamaSpeed;
				subTama.tamaType = "Sub";
				
			}
		}
	}
	
	/// <summary>
	/// Clamps saved points at pointMax; the caller is responsible for saving.
	/// </summary>
	public void addPointFunc(int add) { 
		PlayerData.Instance.point += add;
		if (PlayerData.Instance.point >= pointMax) { 
			PlayerData.Instance.point = pointMax;
		}
	}
	
	public int getPointMax() {
		return pointMax;
	}
	
	/// <summary>
	/// The high-score banner appears the first time this round's score passes the high loaded at
	/// start, and only once per round.
	/// </summary>
	public void addScore(int add) { 
		score += add;

		if (score > oldscore && !highScoreSet) { 
			GameObject scoreObj = (GameObject)Resources.Load ("Prefabs/highscore");
			Vector3 scorePos = scoreObj.transform.position;
			scorePos.z = -2;
			GameObject scoreBase = Instantiate (scoreObj, scorePos, scoreObj.transform.rotation) as GameObject;
			scoreBase.name = "highscore";
			highScoreSet = true;

			Debug.Log("high");
		}
		
	}

	/// <summary>
	/// Runs from Invoke after the result screen appears. It moves the score into points and zeroes
	/// it, so the score display counts down while the point display counts up.
	/// </summary>
	public void setResultSetPoint() { 
		resultSetPoint = true;
		addPointFunc (score);
		score = 0;
		PlayerData.Instance.Save ();

		GameObject scoreObj = GameObject.Find("highscore");
		if (scoreObj != null) {
			Destroy (scoreObj);
		}
	}

	/// <summary>
	/// True when any of the four shops is below its level cap and its next price fits in
	/// totalPoint.
	/// </summary>
	public bool checkCanBuy(int totalPoint) { 
		bool check = false;
		
		for (int i = 1; i <= 4; i++) {
			if (PlayerData.Instance.shopLv["shop"+i+"lv"] < getLvMax("shop"+i) && totalPoint >= getPrice("shop"+i)) { 
				check = true;
				break;
			}
		}

		Debug.Log("checkCanBuy "+ check);
		
		return check;
	}

	/// <summary>
	/// Price from the current level: levels up to 5 cost level * 10, and higher levels use an
	/// exponent above 1 that reaches 2 at level 205. Shop2 is then multiplied by 10 * level (level
	/// 3 costs 30 * 30 = 900), and every 50th level costs triple.
	/// </summary>
	public int getPrice(string listName) { 
		int price = 0;
		
		if (PlayerData.Instance.shopLv[listName+"lv"] <= 5) { 
			price = PlayerData.Instance.shopLv[listName+"lv"] * 10;
		} else {
			float powVal = 1 + 0.005f * (PlayerData.Instance.shopLv[listName+"lv"] - 5) ;
			if (powVal >= 2) { 
				powVal = 2;
			}
			price = (int)((Mathf.Pow(PlayerData.Instance.shopLv[listName+"lv"],powVal))*10f);
		}
		
		if (listName == "shop2") { 
			price = Mathf.CeilToInt(price * 10 * PlayerData.Instance.shopLv[listName+"lv"]);
		}
		
		if (PlayerData.Instance.shopLv[listName+"lv"] % SubQtyMaxMax == 0) { 
			price *= 3;
		}
		
		if (price >= getPointMax()) { 
			price = getPointMax();
		}
		
		return price;
	}
	
	/// <summary>
	/// Unknown names get 0, which makes any level count as maxed.
	/// </summary>
	public int getLvMax(string name) { 
		int outval = 0;
		
		switch (name) { 
		case "shop1":
			outval = 999;
			break;
		case "shop2":
			outval = SubQtyMaxMax;
			break;
		case "shop3":
			outval = 999;
			break;
		case "shop4":
			outval = 999;
			break;
		default:
			break;
		}

		return outval;
	}

	public void setResultSetTouch(bool b) { 
		resultSetTouch = b;
	}

	/// <summary>
	/// Grants the gift after the ad: restores portrait mode and the camera, and shows the reward in
	/// the score display. It adds the points at once, but holds both counters and taps until
	/// setAdsRewardPoint runs after delayResultPoint.
	/// </summary>
	public void setAdsReward() {
		Screen.orientation = ScreenOrientation.Portrait;

		SEPlay ("lvup");

		GameObject cam = GameObject.Find("Main Camera");
		cam.transform.position = new Vector3(0, 0, -10);

		GameObject adsObj = GameObject.Find("Ads");
		if(adsObj != null){
			Destroy(adsObj); 
		}

		int getPoint = getAdsReward ();

		dscore = getPoint;
		addPointFunc(getPoint);
		PlayerData.Instance.Save ();

		resultSetTouch = false;
		resultSetPoint = false;
		resultScoreUpdate = false;
		Invoke("setAdsRewardPoint",delayResultPoint);
	}

	public void setAdsRewardPoint() {
		resultScoreUpdate = true;
		resultSetPoint = true;
	}

	public void setAdfurikunInitFlag() { 
		adfurikunIMovieOK = true;
	}

	/// <summary>
	/// Example: high score 400 with a random factor of 0.15 gives ceil(460) * 3 = 1380; a best wave
	/// of 15 then multiplies by 1.5 to 2070. The wave factor only applies from a best of 10 and
	/// caps at 2.
	/// </summary>
	public int getAdsReward() {
		if (adsPoint <= 0) { 
			int minscore = Mathf.CeilToInt(PlayerData.Instance.highScore * (1 + UnityEngine.Random.value * 0.3f));
			if (PlayerData.Instance.highScore <= 500) { 
				minscore *= 3;
			} else if (PlayerData.Instance.highScore <= 1000) { 
				minscore = Mathf.CeilToInt(minscore * 2.5f);
			} else { 
				minscore *= 2; 
			}

			float multiwave = PlayerData.Instance.highScoreWave * 0.1f;
			if (multiwave >= 1) {
				if (multiwave >= 2) { 
					multiwave = 2;
				}
				minscore = Mathf.CeilToInt(minscore * multiwave);
			}

			adsPoint = minscore;
		}
		return adsPoint;
	}
	
	/// <summary>
	/// On first use it creates a custom banner whose width is whole 300-pixel units (TamaSpeed is
	/// used as that 300): a 1080-pixel screen gives 900 by 747, centred horizontally and starting
	/// at mid-height.
	/// </summary>
	public void showBanner(int index) {
		GameObject adfurikunUtility = GameObject.Find("AdfurikunUtility");
		if(adfurikunUtility != null){
			AdfurikunUtility a_u = adfurikunUtility.GetComponent<AdfurikunUtility>();
			if (a_u != null) { 
				if (!a_u.getInitFlag()) { 
					float bannerWidth = Mathf.Floor(Screen.width / 300) * TamaSpeed;
					if (bannerWidth <= 0) { 
						bannerWidth = TamaSpeed;
					}
					float bannerHeight = bannerWidth * 0.83f;

					float x = (Screen.width - bannerWidth) * 0.5f;
					float y = Mathf.Ceil(Screen.height * 0.5f);

					a_u.addCustomSizeAd(ADFURIKUN_APPID,x,y,bannerWidth, bannerHeight, AdfurikunBannerAd.AndroidTransition.NOTHING,true);
				}
				a_u.showCustomSizeAd (0);
			}
		}
	}
	
	public void hideBanner(int index) {
		GameObject adfurikunUtility = GameObject.Find("AdfurikunUtility");
		if(adfurikunUtility != null){
			AdfurikunUtility a_u = adfurikunUtility.GetComponent<AdfurikunUtility>();
			if (a_u != null) { 
				a_u.hideCustomSizeAd (0);
			}
		}
	}

	/// <summary>
	/// Music and result taps pause while the ad plays; adsEnd restores both.
	/// </summary>
	public void adsInit() { 
		BGMPlay ("Stop");
		setResultSetTouch (false);
	}

	public void adsEnd() { 
		BGMPlay ("Result");
		setResultSetTouch (true);
	}

	public void adsPlay() { 
		GameObject rewardBase = GameObject.Find("AdfurikunMovieRewardUtility");
		AdfurikunMovieRewardUtility amr = rewardBase.GetComponent<AdfurikunMovieRewardUtility>();
		amr.playMovieReward();
	}

	public void SEPlay(string SEcase) {
		switch(SEcase) {
			case("Shoot"):
				AudioManager.Instance.PlaySE("stone");
				break;
			
			case("Click"):
				AudioManager.Instance.PlaySE("click");
				break;

			case("Play"):
				AudioManager.Instance.PlaySE("button");
				break;

			case("TimeOver"):
				AudioManager.Instance.PlaySE("end");
				break;

			case("lvup"):
				AudioManager.Instance.PlaySE("plvup");
				break;

			case("Poyon"):
				AudioManager.Instance.PlaySE("tap");
				break;
		}
	}

	/// <summary>
	/// The current music always stops first, so any case not listed, such as "Stop", just silences
	/// it.
	/// </summary>
	public void BGMPlay(string BGMcase) {
		AudioManager.Instance.StopBGM();

		switch(BGMcase) {
			case("Stage"):
				AudioManager.Instance.PlayBGM("bgm_stage");
				break;
			
			case("Result"):
				AudioManager.Instance.PlayBGM("bgm_result");
				break;
		}
	}

	/// <summary>
	/// Raised by the purchase event subscribed in Start. Each product pair raises shop levels
	/// (shop2 by 1, the others by 10) and saves them, and any purchase, known or not, shows the
	/// confirmation dialog.
	/// </summary>
	public void addIAPitem(string pid) {
		switch (pid) {
			case("nz.co.quanefen.tamablock.iap1"):
			case("app034.001"):
				PlayerData.Instance.shopLv["shop1lv"] += 10;
				PlayerData.Instance.Save();
				break;
			
			case("nz.co.quanefen.tamablock.iap2"):
			case("app034.002"):
				PlayerData.Instance.shopLv["shop2lv"] ++;
				PlayerData.Instance.Save();
				break;
			
			case("nz.co.quanefen.tamablock.iap3"):
			case("app034.003"):
				PlayerData.Instance.shopLv["shop3lv"] += 10;
				PlayerData.Instance.Save();
				break;
			
			case("nz.co.quanefen.tamablock.iap4"):
			case("app034.004"):
				PlayerData.Instance.shopLv["shop4lv"] += 10;
				PlayerData.Instance.Save();
				break;
			
			case("nz.co.quanefen.tamablock.iap5"):
			case("app034.005"):
				PlayerData.Instance.shopLv["shop1lv"] += 10;
				PlayerData.Instance.shopLv["shop2lv"] ++;
				PlayerData.Instance.shopLv["shop3lv"] += 10;
				PlayerData.Instance.shopLv["shop4lv"] += 10;
				PlayerData.Instance.Save();
				break;
		}

		DialogManager.Instance.SetLabel("Yes", "No", "OK");
		DialogManager.Instance.ShowSubmitDialog("購入しました！", (result) =>{
			Debug.Log("submited!");
		});
	}

	/// <summary>
	/// Reports the final score through the Social API, which Start bound to Google Play Games.
	/// </summary>
	public void sendScore(int score) {
		string leaderboardID = string.Empty;

		leaderboardID = "YOUR_LEADERBOARD_ID";
		Social.ReportScore(score, leaderboardID, (bool successb) => {
			if (successb) {
							;
			}
		});
	}

}

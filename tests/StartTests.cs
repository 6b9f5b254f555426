/*
 * Checks the start of the app: the logo fade, the title's drop-in and tap to start, the high-score
 * digits on the title, and saving and loading player data. It also checks that the camera fits the
 * field to any screen shape, and the debug text and button. Every test begins from World.Start,
 * which resets the engine's static state, so saved values set right after it are what the scene
 * starts from.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void LogoFadesInHoldsAndOutThenTheTitleComes() {
		World.Start("logo");
		SpriteRenderer logo = GameObject.Find("Logo").GetComponent<SpriteRenderer>();
		Host.Wait(0.2f);
		// The logo is about half faded in at 0.2 seconds and fully shown by 1.7. By 2.7 it is
		// fading out, and by 3.0 the title scene is loaded.
		Assert.InRange(logo.color.a, 0.4f, 0.6f);
		Host.Wait(1.5f);
		Assert.Equal(1f, logo.color.a, 2);
		Host.Wait(1.0f);
		Assert.Equal("logo", Host.scene);
		Assert.True(logo.color.a < 0.3f);
		Host.Wait(0.3f);
		Assert.Equal("title", Host.scene);
		Assert.Contains("bgm_home", Host.played);
	}

	[Fact]
	public void TitleShowsTheVersionAndATapAfterTheDropInLoadsTheGame() {
		World.Start("title");
		Host.Wait(0.3f);
		// This tap falls during the title's drop-in, so it must not load the game.
		World.Tap(450, 700);
		Host.Wait(0.3f);
		Assert.Equal("title", Host.scene);
		Assert.Equal(0f, GameObject.Find("start").GetComponent<SpriteRenderer>().color.a);
		Host.Wait(0.5f);
		Assert.Equal(1f, GameObject.Find("start").GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(3f, GameObject.Find("title").transform.position.y, 3);
		Assert.Equal("v" + Application.version, World.Text("verText"));
		// World.Start clears the saved data, so a high score of 0 shows no score digits.
		Assert.Empty(World.Tagged("Score"));
		World.Tap(450, 700);
		Host.Wait(0.3f);
		Assert.Equal("game", Host.scene);
	}

	[Fact]
	public void TitleShowsTheSavedHighScoreDigits() {
		World.Start("logo");
		PlayerData.Instance.highScore = 305;
		Host.LoadScene("title");
		Host.Wait(1.2f);
		Assert.Equal("305", World.Digits("Score", 1));
		// The three digits of 305 sit half a unit apart, centred on x 0.
		Assert.Equal(new[] { -0.5f, 0f, 0.5f }, World.Tagged("Score").Select(o => o.transform.position.x).OrderBy(x => x));
		Assert.NotNull(GameObject.Find("highscore_title(Clone)"));
	}

	[Fact]
	public void PlayerDataSavedInOneStartIsReadBackInTheNext() {
		string file = Path.GetTempFileName();
		World.Start("logo");
		Host.saveFile = file;
		PlayerData.Instance.highScore = 42;
		PlayerData.Instance.shopLv["shop1lv"] = 7;
		PlayerData.Instance.adsDate = "2026/12/13";
		// After Save, Reset and Host.Reset, the values are read back from the temporary file set
		// in Host.saveFile.
		PlayerData.Instance.Save();
		PlayerData.Instance.Reset();
		Host.Reset();
		Assert.Equal(42, PlayerData.Instance.highScore);
		Assert.Equal(7, PlayerData.Instance.shopLv["shop1lv"]);
		Assert.Equal("2026/12/13", PlayerData.Instance.adsDate);
		Host.saveFile = null;
		File.Delete(file);
	}

	[Theory]
	[InlineData(900, 1440, 0, 0, 1, 1)]
	[InlineData(1080, 1920, 0, 0.05f, 1, 0.9f)]
	[InlineData(1440, 1440, 0.1875f, 0, 0.625f, 1)]
	public void SetScreenKeepsTheFieldAndBoxesTheRest(int width, int height, float x, float y, float w, float h) {
		World.Start("logo");
		Screen.width = width;
		Screen.height = height;
		Host.Step();
		Camera cam = Camera.main;
		Assert.Equal(7.2f, cam.orthographicSize, 3);
		Assert.Equal(new[] { x, y, w, h }, new[] { cam.rect.x, cam.rect.y, cam.rect.width, cam.rect.height }.Select(f => (float)System.Math.Round(f, 4)));
		Assert.Equal(-4.5f, cam.ViewportToWorldPoint(new Vector3(0, 0, 0)).x, 3);
	}

	[Fact]
	public void DebugViewShowsTheMemoryFigures() {
		World.Game();
		Host.Step();
		// The debug text shows two lines, mono and total memory, each as used over total in kb
		// followed by a percentage.
		Assert.Matches(new Regex(@"^mono:\d+/\d+ kb\(.+%\)\ntotal:\d+/\d+ kb\(.+%\)\n$"), World.Text("DebugText"));
	}

	[Fact]
	public void TheDebugButtonLogsItsPush() {
		World.Game();
		Host.Step();
		Assert.Contains("Button Push !!", World.Log(() => Host.Click("ButtonDebug")));
	}
}

// Tests of what the game does, run through the host's scene as the start runs them.
using System;
using System.Linq;
using MadLevelManager;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each thing the game does, then the rules those rest on; one class, since the engine's state is static.
/// </summary>
public class GameTests {

	/// <summary>
	/// Each instance gets its own writer, so log.ToString() holds only what this test's run has
	/// printed: loads, clips, ads, opened URLs and errors.
	/// </summary>
	readonly System.IO.StringWriter log = new System.IO.StringWriter();

	/// <summary>
	/// xUnit makes a new instance for every test, so each one starts with output captured, a total
	/// of 0, the Android platform and a freshly built Level 3.
	/// </summary>
	public GameTests() {
		Console.SetOut(log);
		PlayerPrefs.SetInt("TotalScore", 0);
		Application.platform = RuntimePlatform.Android;
		Run("level Level 3");
	}

	/// <summary>
	/// Each line runs with its own frames; only the last status is returned, and null if no lines
	/// are given.
	/// </summary>
	static string Run(params string[] lines) {
		string status = null;
		foreach (string line in lines) {
			status = Host.Run(line);
		}
		return status;
	}

	/// <summary>
	/// Find searches active objects only, so this is false for objects that were destroyed or
	/// switched off.
	/// </summary>
	static bool On(string name) {
		return GameObject.Find(name) != null;
	}

	/// <summary>
	/// Throws if nothing active matches or it has no Text, so reading a value also checks that the
	/// object exists.
	/// </summary>
	static string Shown(string path) {
		return GameObject.Find(path).GetComponent<Text>().text;
	}

	[Theory]
	[InlineData(1, 7), InlineData(2, 9), InlineData(3, 8), InlineData(4, 6), InlineData(5, 8), InlineData(6, 6)]
	public void LevelSetsFlagsSpawnAndCheckpoint(int level, int flags) {
		// The trailing space stops "flags 7" from matching a longer count such as 70.
		Assert.Contains("flags " + flags + " ", Run("level Level " + level));
		// Spawn i sits at x = 100 * i, so Level 4 is expected at x = 300.
		Assert.Equal(100 * (level - 1), Host.rider.transform.position.x);
		Assert.Equal(new[] { level - 1 }, Enumerable.Range(0, 6).Where(i => On("Checkpoint " + i)));
	}

	[Fact]
	public void FlagScoresAndCountsDown() {
		// Level 3 starts with 8 flags, so one flag leaves 7 and adds 50.
		Assert.Contains("score 50 | time 1 | flags 7 ", Run("flag"));
		Assert.False(On("Flag"));
		Assert.Contains("Play pickup", log.ToString());
	}

	[Fact]
	public void CoinScores() {
		Assert.Contains("score 50 | time 1 | flags 8 ", Run("coin"));
		Assert.False(On("Coins"));
		Assert.Contains("Play pickup", log.ToString());
	}

	[Fact]
	public void AirBonusEveryHalfSecondUntilContactWhileNearTerrain() {
		// The air command runs one frame itself, so the score is 10 after 0.4 s in the air and 20
		// after 0.6 s.
		Assert.Contains("score 10 ", Run("air", "wait 0.3"));
		Assert.Contains("score 20 ", Run("wait 0.2"));
		Assert.Contains("score 20 ", Run("land", "wait 1"));
		// Leaving the trigger ends the bonus even while the rider stays in the air.
		Host.rider.SendMessage("OnTriggerExit", null);
		Assert.Contains("score 20 ", Run("wait 1"));
		Assert.Contains("score 20 ", Run("land", "air", "wait 1"));
		Host.rider.transform.position.y = -6;
		Assert.Contains("score 20 ", Run("air", "wait 1"));
	}

	[Fact]
	public void WaterFailsAndEachScriptTakesHundredNeverBelowZero() {
		PlayerPrefs.SetInt("TotalScore", 250);
		// A total of 250 with 100 taken by each of two scripts leaves 50.
		Assert.Contains("score 50 | time 0 | flags 8 | panels FAil ", Run("water"));
		// Splitting on a string found twice gives three parts, so "Play win" was printed exactly
		// twice.
		Assert.Equal(3, log.ToString().Split("Play win").Length);
		Run("water");
		// A second splash starting from 50 shows 0 rather than -150.
		Assert.Equal("0", Shown("coins"));
	}

	[Fact]
	public void LastFlagShowsSuccessAndFreezesRider() {
		// Eight flags take Level 3 from 8 to 0; the added second lets delayed work finish before
		// the status is read.
		Assert.Contains("flags 0 | panels Success ", Run(Enumerable.Repeat("flag", 8).Append("wait 1").ToArray()));
		Assert.Equal(2, log.ToString().Split("Play win").Length);
		Assert.Equal(RigidbodyConstraints.FreezeAll, Host.rider.GetComponent<Rigidbody>().constraints);
	}

	[Fact]
	public void ScoreTextsShowTotalAndNegativeTotalResets() {
		string[] texts = { "coins", "points", "/Success/Panel/FinalScore", "/FAil/Panel/Score" };
		PlayerPrefs.SetInt("TotalScore", 120);
		// One frame is enough for all four texts to show the new total.
		Run("wait 0.1");
		Assert.All(texts, t => Assert.Equal("120", Shown(t)));
		PlayerPrefs.SetInt("TotalScore", -5);
		Run("wait 0.2");
		Assert.All(texts, t => Assert.Equal("0", Shown(t)));
	}

	[Fact]
	public void PauseButtonOrEscapeStopTimeUntilResume() {
		Assert.Contains("time 0 | flags 8 | panels Pause ", Run("click Pause"));
		// Nothing follows "panels " when all three canvases are hidden.
		Assert.Contains("time 1 | flags 8 | panels  ", Run("click resume"));
		// RunFrame clears the key after its first frame, so the pause comes from that frame alone.
		Assert.Contains("time 0 | flags 8 | panels Pause ", Run("escape", "wait 0.5"));
		Assert.Contains("time 1 | flags 8 | panels  ", Run("click resume"));
	}

	[Fact]
	public void ClickPlaysTouchThenLoopsDefaultClip() {
		Run("click resume");
		Assert.EndsWith("Play touch\nPlay music\n", log.ToString());
		Assert.True(Host.popup.GetComponent<AudioSource>().loop);
	}

	[Fact]
	public void MenuShowsAdAndBackHidesSuccessBothToMainMenu() {
		Assert.StartsWith("MainMenu", Run("click menu"));
		Assert.Contains("Unity Ads ad shows", log.ToString());
		Run("level Level 3", "click Pause");
		Canvas success = Host.popup.success;
		success.enabled = true;
		Assert.StartsWith("MainMenu | score 0 | time 1", Run("click back"));
		Assert.False(success.enabled);
	}

	[Fact]
	public void NextMarksLevelCompletedAndLoadsLevelSelect() {
		// Cleared first, so the 1 read afterwards can only come from next.
		MadLevelProfile.SetCompleted("Level 3", false);
		Assert.StartsWith("MadLevel | score 0 | time 1", Run("click Pause", "click next"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level 3 completed"));
	}

	[Fact]
	public void RestartRebuildsLevelKeepingScore() {
		Popwindows old = Host.popup;
		Assert.StartsWith("Game | score 50 | time 1 | flags 8 | panels  ", Run("flag", "click restart", "wait 3"));
		// A new Popwindows shows the scene was built again, while the 50 points carry over.
		Assert.NotSame(old, Host.popup);
	}

	[Fact]
	public void InterstitialsOnlyOnIPhoneBuildOutsideEditor() {
		// next and restart leave the Game scene, so Level 3 is loaded again after each.
		string[] nextAndRestart = { "click next", "level Level 3", "click restart", "level Level 3" };
		Run(nextAndRestart);
		Application.isEditor = true;
		Run(nextAndRestart.Prepend("iphone").ToArray());
		Assert.DoesNotContain("interstitial", log.ToString());
		Application.isEditor = false;
		// The platform is still the iPhone from the previous run.
		Run(nextAndRestart);
		Assert.Contains("LeadBolt interstitial shows", log.ToString());
		Assert.Contains("AdMob interstitial shows", log.ToString());
	}

	[Fact]
	public void RateOpensStorePage() {
		Run("click noRate");
		Assert.Contains("Open market://details?id=" + AdNetworkID_Android.PACKAGE_NAME, log.ToString());
	}

	[Fact]
	public void LevelSelectTakesMainLevelElseFirstOtherLevelElseLogs() {
		Assert.StartsWith("MadLevel", Run("click LoadLevelSelectScreen"));
		Assert.Equal("Level Select", MadLevel.currentLevelName);
		// The configuration is static and loaded once, so the first entry is saved here and put
		// back at the end.
		var levels = MadLevel.activeConfiguration.levels;
		var select = levels[0];
		levels[0] = new MadLevelConfiguration.Level { name = "MainLevel", sceneName = "MainMenu" };
		Host.popup.LoadLevelSelectScreen();
		Assert.Equal("MainLevel", MadLevel.currentLevelName);
		levels.RemoveAt(0);
		MadLevel.currentLevelName = "Level 3";
		Host.popup.LoadLevelSelectScreen();
		// It is put back before asserting, so a failed assertion still leaves the shared
		// configuration whole.
		levels.Insert(0, select);
		Assert.Contains("Error: Cannot found level to get back to", log.ToString());
	}

	[Fact]
	public void OnlyPickedBikeAndCameraAreOn() {
		// The pick must be set before the level loads; it goes back to 0 afterwards so later tests
		// get bike 0.
		Run("bike 2", "level Level 3");
		gameplay.count = 0;
		Assert.Equal(new[] { "Bike 2", "Cam 2" }, new[] { "Bike 0", "Bike 1", "Bike 2", "Cam 0", "Cam 1", "Cam 2" }.Where(On));
	}

	[Fact]
	public void UtilsScaleFromReferenceScreenAndReadBackKey() {
		Screen.width = 1600;
		Screen.height = 960;
		// At twice 800x480, each helper doubles its input: 400 gives 800 and 240 gives 480.
		Assert.Equal(new[] { 800f, 800, 480, 480 }, new[] { Utils.getX(400), Utils.percX(400), Utils.getY(240), Utils.percY(240) });
		Screen.width = 800;
		Screen.height = 480;
		Assert.False(new Utils().isBackKeyPressed());
		Input.heldKey = KeyCode.Escape;
		Assert.True(new Utils().isBackKeyPressed());
	}

	[Fact]
	public void StartInitializesUnityAdsWithGameId() {
		// The log is new for this instance, so this line must have been printed during the
		// constructor's level load.
		Assert.Contains("Unity Ads initialized with YOUR_UNITY_ADS_GAME_ID", log.ToString());
		Assert.True(UnityEngine.Advertisements.Advertisement.isReady());
	}
}

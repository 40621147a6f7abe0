/*
 * Drives the game from outside through Program.Run commands. The tests assert on printed output,
 * on PlayerPrefs and on which objects GameObject.Find sees; an inactive object counts as absent.
 * The constructor sends Console output to a StringWriter, clears PlayerPrefs, resets timeScale and
 * shows the menu's first frame. It does not reset static state such as Social.Active, the camera
 * counters or the sign-in, so tests that sign out call Authenticate again. Play walks from the
 * menu to a mode and a level and waits for the level to start. Win adds starting, parking and five
 * seconds of waiting.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the game through the example's scenes and commands, as a player does; each test starts
/// from empty PlayerPrefs and the main menu.
/// </summary>
public class GameTests {
	/// <summary>
	/// The click that closes a level's objective dialog and starts the countdown.
	/// </summary>
	const string Start = "click GamePlayScript.StartButtonClicked";
	readonly StringWriter log = new StringWriter();

	public GameTests() {
		// Console and Debug output both go to log from here on.
		Console.SetOut(log);
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Program.Start();
	}

	/// <summary>Runs the commands and returns what was printed since the last call.</summary>
	string Run(params string[] commands) {
		foreach (string command in commands) Program.Run(command);
		// Console.Out locks itself while writing, and Firebase's continuation writes from another thread.
		lock (Console.Out) {
			string printed = log.ToString();
			// Clearing makes the next call return only what is printed after it.
			log.GetStringBuilder().Clear();
			return printed;
		}
	}

	void Menu() {
		// LoadLevel only marks the scene as pending. The one-frame wait loads the menu and runs
		// its Start.
		Application.LoadLevel(0);
		Run("wait 0.02");
	}

	string Play(int mode, int level, params string[] commands) {
		Menu();
		// The level button takes a zero-based index. For example, level 3 sends 2, and the test
		// below finds 3 stored as CurrentLevel1.
		Run("click MainMenuScript.PlayButtonClicked", "click MainMenuScript.ModeButtonClicked " + mode,
			"click LevelSelectionScript.LevelButtonClicked " + (level - 1), "wait 0.1");
		return Run(commands);
	}

	string Win(int mode, int level) {
		return Play(mode, level, Start, "park", "wait 5");
	}

	static GameObject Find(string name) {
		return GameObject.Find(name);
	}

	static string Text(string name) {
		return Find(name).GetComponent<Text>().text;
	}

	static bool ImageOn(string name) {
		return Find(name).GetComponent<Image>().enabled;
	}

	[Fact]
	public void MenuStartsServicesOnceAndHidesItsDialogs() {
		// Analytics prints from another thread, so the log is polled under the same lock for up to
		// 5000 ms.
		Assert.True(SpinWait.SpinUntil(() => { lock (Console.Out) return log.ToString().Contains("Analytics collection enabled: True"); }, 5000));
		Assert.True(Advertisement.IsReady());
		Assert.True(GameManagerGPGS.Instance.Authenticated);
		Assert.Null(Find("RateUsDialogue"));
		Assert.Null(Find("ExitDialogue"));
		// Once signed out, the next menu visit leaves RateUsDialogue showing and does not sign in
		// again.
		GameManagerGPGS.Instance.SignOut();
		Menu();
		Assert.False(GameManagerGPGS.Instance.Authenticated);
		Assert.NotNull(Find("RateUsDialogue"));
		GameManagerGPGS.Instance.Authenticate();
		// The second call is refused with a printed message while the first one stands.
		GameManagerGPGS.Instance.Authenticate();
		Assert.Contains("Ignoring repeated call to Authenticate()", Run());
		Assert.True(GameManagerGPGS.Instance.Authenticated);
	}

	[Fact]
	public void RatePromptComesBackEveryThirdVisitUntilRated() {
		// With AlreadyRated set to 1, the dialog stays hidden. With it reset to 0, it stays hidden
		// for two more visits and shows on the third.
		PlayerPrefs.SetInt("AlreadyRated", 1);
		Menu();
		Assert.Null(Find("RateUsDialogue"));
		PlayerPrefs.SetInt("AlreadyRated", 0);
		Menu();
		Menu();
		Assert.Null(Find("RateUsDialogue"));
		Menu();
		Assert.NotNull(Find("RateUsDialogue"));
	}

	[Fact]
	public void RateDialogOpensTheStorePageOrWaits() {
		Run("click MainMenuScript.RateButtonClicked");
		Assert.NotNull(Find("RateUsDialogue"));
		// AlreadyRated is set as soon as Rate is clicked, before the player chooses.
		Assert.Equal(1, PlayerPrefs.GetInt("AlreadyRated"));
		Assert.Contains("OpenURL market://details?id=com.example.app", Run("click MainMenuScript.likeItClicked"));
		Assert.Null(Find("RateUsDialogue"));
		Run("click MainMenuScript.RateButtonClicked", "click MainMenuScript.LaterButtonClicked");
		Assert.Null(Find("RateUsDialogue"));
	}

	[Fact]
	public void MoreGamesOpensTheDeveloperPage() {
		Assert.Contains("OpenURL https://play.google.com/store/apps/dev?id=", Run("click MainMenuScript.MoreButtonClicked"));
	}

	[Fact]
	public void EscapeShowsAnAdAndTheExitDialog() {
		// The key is only seen in the frame that follows, hence the wait.
		Assert.Contains("Unity ad shown", Run("key Escape", "wait 0.02"));
		Assert.NotNull(Find("ExitDialogue"));
		Run("click MainMenuScript.noButtonClicked");
		Assert.Null(Find("ExitDialogue"));
		Assert.Contains("Quit", Run("key Escape", "wait 0.02", "click MainMenuScript.yesButtonCliekd"));
		// PlayerLoop.quit is what ends Main's read loop.
		Assert.True(PlayerLoop.quit);
	}

	[Fact]
	public void LeaderboardAndAchievementsShowOnlyWhenSignedIn() {
		Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID", Run("click MainMenuScript.OnHighScores"));
		Assert.Contains("Achievements:", Run("click MainMenuScript.OnAchievements"));
		GameManagerGPGS.Instance.SignOut();
		// Output is collected before signing in again, so only the signed-out calls are checked.
		string shown = Run("click MainMenuScript.OnHighScores", "click MainMenuScript.OnAchievements");
		GameManagerGPGS.Instance.Authenticate();
		Assert.DoesNotContain("Leaderboard YOUR_LEADERBOARD_ID", shown);
		Assert.DoesNotContain("Achievements:", shown);
	}

	[Fact]
	public void PlayOpensTheBusSelection() {
		Run("click MainMenuScript.PlayButtonClicked");
		Assert.NotNull(Find("BusselectionPanel"));
		Assert.Null(Find("MainMenuPanel"));
	}

	[Fact]
	public void ShowcaseCamerasWrapAroundAndEaseToTheMarker() {
		// Turning the last showroom marker lets the test check the camera's rotation as well as
		// its position.
		Find("ShowroomMarker4").transform.eulerAngles = new Vector3(10, 90, 0);
		Run("click MoveCamera.LeftBtnmoveclick", "click FlyCam.LeftBtnmoveclick", "wait 10");
		// Left from the first marker wraps to the last one: 6 for the bus camera and 4 for the
		// showroom camera.
		Assert.Equal(6, MoveCamera.away);
		Assert.Equal(4, FlyCam.away);
		Assert.Equal(110, Find("BusCamera").transform.position.x, 2);
		Assert.Equal(55, Find("ShowroomCamera").transform.position.z, 2);
		Assert.Equal(10, Find("ShowroomCamera").transform.eulerAngles.x, 1);
		Assert.Equal(90, Find("ShowroomCamera").transform.eulerAngles.y, 1);
		Run("click MoveCamera.RightBtnmoveclick", "click FlyCam.RightBtnmoveclick", "wait 0.02");
		Assert.Equal(1, MoveCamera.away);
		Assert.Equal(1, FlyCam.away);
		// One frame after Right, the bus camera lies between its old and new positions, so the
		// move eases rather than jumps.
		Assert.InRange(Find("BusCamera").transform.position.x, 26, 109);
		Run("wait 10");
		Assert.Equal(25, Find("BusCamera").transform.position.x, 2);
		Assert.Equal(224, Find("ShowroomCamera").transform.position.x, 2);
	}

	[Fact]
	public void ModeChoiceOpensTheLevelsUnlockedInThatMode() {
		// Three unlocked levels in mode 2 hide Lock1 to Lock3 and leave Lock4 showing.
		PlayerPrefs.SetInt("totalLevels2", 3);
		Run("click MainMenuScript.PlayButtonClicked", "click MainMenuScript.ModeButtonClicked 2");
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedMode"));
		Assert.NotNull(Find("LevelselectionPanel"));
		Assert.Null(Find("BusselectionPanel"));
		Assert.Null(Find("Lock3"));
		Assert.NotNull(Find("Lock4"));
	}

	[Fact]
	public void LevelPickStoresTheLevelAndLoadsItsScene() {
		Run("click MainMenuScript.PlayButtonClicked", "click MainMenuScript.ModeButtonClicked 1");
		Assert.Contains("Unity ad shown", Run("click LevelSelectionScript.BackButtonClicked"));
		Assert.NotNull(Find("BusselectionPanel"));
		Assert.Null(Find("LevelselectionPanel"));
		Run("click MainMenuScript.ModeButtonClicked 1");
		// The Loading image appears first, and the level scene loads on the next frame.
		Assert.Contains("AdMob interstitial shown", Run("click LevelSelectionScript.LevelButtonClicked 2", "wait 0.02"));
		Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel1"));
		Assert.True(ImageOn("Loading"));
		Run("wait 0.02");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void LevelSetUpFollowsModeAndLevel() {
		// MusicControl 2 leaves the level's music source at volume 0.
		PlayerPrefs.SetInt("MusicControl", 2);
		Play(1, 2);
		Assert.Equal("Night", RenderSettings.skybox.name);
		Assert.Null(Find("Directional light"));
		Assert.NotNull(Find("BUS_terrin_01(Clone)"));
		// The bus takes Level2SpawnPoint's pose, (20, 0, -20) at 60 degrees.
		Assert.Equal(Find("Level2SpawnPoint").transform.position, Find("Busses").transform.position);
		Assert.Equal(Find("Level2SpawnPoint").transform.rotation, Find("Busses").transform.rotation);
		Assert.NotNull(Find("LevelFinishPoint2"));
		Assert.Equal(0, Find("gp").GetComponent<AudioSource>().volume);
		Assert.Equal("Level 2", Text("LevelText"));
		Assert.Equal("60", Text("timetext"));
		Play(1, 1);
		Assert.Equal("Day", RenderSettings.skybox.name);
		Assert.NotNull(Find("Directional light"));
		Play(2, 3);
		// Mode 2 loads scene index 2, ImpossibleLevel1, where the path for the chosen level is
		// active.
		Assert.Equal(2, Application.loadedLevel);
		Assert.NotNull(Find("LEVELS_10(Clone)"));
		Assert.NotNull(Find("LevelPath3"));
	}

	[Fact]
	public void StartClosesTheObjectiveAndRunsTheCountdown() {
		Play(1, 1, Start, "wait 5");
		Assert.Null(Find("objectiveDialogue"));
		Assert.NotNull(Find("GameButton1"));
		Assert.NotNull(Find("GameButton2"));
		Assert.Null(Find("GameButton3"));
		// After five seconds of the 60-second limit, the pattern accepts either "0 : 55" or "0 :
		// 54".
		Assert.Matches("^0 : 5[45]$", Text("timetext"));
	}

	[Fact]
	public void SteeringControlsPickTheGameButtons() {
		PlayerPrefs.SetInt("SteeringControls", 2);
		Play(1, 1, Start);
		Assert.Null(Find("GameButton1"));
		Assert.Null(Find("GameButton2"));
		Assert.NotNull(Find("GameButton3"));
		PlayerPrefs.SetInt("SteeringControls", 3);
		Play(1, 1, Start);
		Assert.Null(Find("GameButton3"));
	}

	[Fact]
	public void TimeOutFailsTheLevel() {
		// 60.2 s is 3010 frames, just past the 60-second limit.
		Play(1, 1, Start, "wait 60.2");
		Assert.True(ImageOn("FailImage"));
		Assert.True(Find("LevelCompleteSound").GetComponent<AudioSource>().isPlaying);
		Assert.Null(Find("waitImg"));
		Run("wait 2");
		Assert.NotNull(Find("waitImg"));
		// Parking after the time-out does not win. The fail dialog shows and time stays stopped.
		Assert.Contains("AdMob interstitial shown", Run("park", "wait 2.5"));
		Assert.False(ImageOn("FailImage"));
		Assert.NotNull(Find("GameFailDialog"));
		Assert.Null(Find("GameCompleteDialog"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void FailDialogRestartsOrGoesHome() {
		// 65 s is well past the limit. Restart reloads scene 1 with timeScale back at 1.
		Play(1, 1, Start, "wait 65", "click GameFailScript.RestartButtonClicked", "wait 0.02");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Find("objectiveDialogue"));
		Assert.Equal(1, Time.timeScale);
		Run(Start, "wait 65");
		Run("click GameFailScript.HomeButtonClicked", "wait 0.02");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void ParkingWinsOnceAndPaysByLevel() {
		// Level 1 of mode 1 pays 500 and unlocks level 2 within 0.8 s.
		Play(1, 1, Start, "park", "wait 0.8");
		Assert.Equal("500", Text("RewardText"));
		Assert.Equal(2, PlayerPrefs.GetInt("totalLevels1"));
		Assert.True(ImageOn("CompleteImage"));
		Assert.Null(Find("GameButton1"));
		Run("wait 1.5");
		Assert.NotNull(Find("waitImg"));
		// A second park is ignored, and the complete dialog follows the wait with an ad and the
		// score post.
		string won = Run("park", "wait 2.2");
		Assert.Contains("AdMob interstitial shown", won);
		Assert.Contains("Call to post score = 500", won);
		Assert.NotNull(Find("GameCompleteDialog"));
		Assert.Equal(1000, PlayerPrefs.GetInt("UserCash"));
	}

	[Fact]
	public void ReplayingALowerLevelUnlocksNothing() {
		// Winning a level below the unlocked count leaves the count at 3.
		PlayerPrefs.SetInt("totalLevels1", 3);
		Win(1, 1);
		Assert.Equal("500", Text("RewardText"));
		Assert.Equal(3, PlayerPrefs.GetInt("totalLevels1"));
	}

	[Fact]
	public void OddLevelsOfModeOneAndEvenOfModeTwoUnlockAnAchievementOnce() {
		// The stub platform remembers unlocked ids, so winning mode 2 level 2 again unlocks
		// nothing more.
		Assert.Contains("Achievement unlocked: YOUR_ACHIEVEMENT_ID_3", Win(1, 3));
		Assert.DoesNotContain("Achievement unlocked", Win(1, 2));
		Assert.Contains("Achievement unlocked: YOUR_ACHIEVEMENT_ID_2", Win(2, 2));
		Assert.DoesNotContain("Achievement unlocked", Win(2, 2));
		Assert.DoesNotContain("Achievement unlocked", Win(2, 1));
		// The expected cash is the sum of the six wins' payouts.
		Assert.Equal(1500 + 500 + 1000 + 1000 + 500 + 1000 + 500 + 500, PlayerPrefs.GetInt("UserCash"));
	}

	[Fact]
	public void CompleteDialogRestartsPlaysNextOrGoesHome() {
		Win(2, 5);
		Run("click GameCompleteScript.RestartButtonClicked", "wait 0.02");
		Assert.NotNull(Find("objectiveDialogue"));
		Assert.Equal("Level 5", Text("LevelText"));
		// Next from level 5 of mode 2 loads scene 2 again, showing Level 6 and LevelPath6.
		Run(Start, "park", "wait 5", "click GameCompleteScript.NextButtonClicked", "wait 0.02");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal("Level 6", Text("LevelText"));
		Assert.NotNull(Find("LevelPath6"));
		Assert.Equal(1, Time.timeScale);
		Run(Start, "park", "wait 5", "click GameCompleteScript.HomeButtonClicked", "wait 0.02");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void NextAfterLevelTenGoesToTheMenu() {
		// Next after the last level returns to the menu.
		Win(1, 10);
		Run("click GameCompleteScript.NextButtonClicked", "wait 0.02");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void PauseStopsTheCountdownUntilResumed() {
		Play(1, 1, Start, "wait 1");
		// Pausing shows an ad, and the timer text stays frozen until Resume.
		Assert.Contains("Unity ad shown", Run("click GamePlayScript.pauseButtonClicked"));
		string paused = Text("timetext");
		Run("wait 2");
		Assert.True(PauseMenuScript.isGamePaused);
		Assert.NotNull(Find("pauseDialogue"));
		Assert.Equal(paused, Text("timetext"));
		Run("click PauseMenuScript.ResumeButtonClicked", "wait 2");
		Assert.False(PauseMenuScript.isGamePaused);
		Assert.Null(Find("pauseDialogue"));
		Assert.NotEqual(paused, Text("timetext"));
	}

	[Fact]
	public void HeadlightToggles() {
		// The headlight object starts active. The first click leaves it showing and the second
		// hides it.
		Play(1, 1, "click GamePlayScript.TurnHeadLightOn");
		Assert.NotNull(Find("Headlight"));
		Run("click GamePlayScript.TurnHeadLightOn");
		Assert.Null(Find("Headlight"));
	}

	[Fact]
	public void PlayGamesPostsHigherScoresUnlocksOnceAndSignsOut() {
		PlayerPrefs.SetInt("UserCash", 1000000);
		GameManagerGPGS.Instance.PostToLeaderboard();
		// A cash value below the posted 1000000 is not reported, so the leaderboard keeps 1000000.
		PlayerPrefs.SetInt("UserCash", 999999);
		GameManagerGPGS.Instance.PostToLeaderboard();
		GameManagerGPGS.Instance.ShowLeaderboardUI();
		GameManagerGPGS.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_9");
		GameManagerGPGS.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_9");
		string printed = Run();
		Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: 1000000", printed);
		Assert.Contains("Not reporting score", printed);
		// Splitting yields two parts only when the text occurs exactly once, so the second unlock
		// printed nothing.
		Assert.Equal(2, printed.Split("Achievement unlocked: YOUR_ACHIEVEMENT_ID_9").Length);
		GameManagerGPGS.Instance.SignOut();
		Assert.False(GameManagerGPGS.Instance.Authenticated);
		// Sign-in is static, so it is restored for the tests that follow.
		GameManagerGPGS.Instance.Authenticate();
	}
}

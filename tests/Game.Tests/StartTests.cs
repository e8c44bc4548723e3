/*
 * Each test starts the game through GameRun, drives it with text commands in Play, and checks the
 * printed log. A `show` command writes a "scene: " line, so splitting the log on that marker
 * yields one part per show. A returning player has a save from an earlier start, while a plain
 * GameRun is a first start.
 */
using System.Text.RegularExpressions;
using Xunit;

// Starting the game, moving between its first screens, quitting, and the save kept between starts.
public class StartTests {
	[Fact]
	public void FirstStartGoesToTheTutorialBattleAndAReturningPlayerToTheMap() {
		using (GameRun run = new GameRun()) {
			string output = run.Play("wait 5", "show");
			Assert.Contains("scene: BattleSceneTutorial\n", output);
			Assert.DoesNotContain("MapScene", output);
			Assert.DoesNotContain("Exception", output);
		}
		using (GameRun run = GameRun.ReturningPlayer()) {
			string output = run.Play("wait 5", "show");
			Assert.Contains("scene: MapScene", output);
			Assert.DoesNotContain("BattleSceneTutorial", output);
			Assert.DoesNotContain("Exception", output);
		}
	}

	[Fact]
	public void TheTutorialHintCoversTheLoadingUntilTheBattleIsIn() {
		using (GameRun run = new GameRun()) {
			// The part before the first show is index 0, so index 1 is the show after one second
			// and index 2 is the show after four.
			string[] shows = run.Play("wait 1", "show", "wait 3", "show").Split("scene: ");
			Assert.StartsWith("BattleSceneTutorial\nBestExperienceManager/HintLabel: ", shows[1]);
			Assert.DoesNotContain("HintLabel", shows[2]);
		}
	}

	[Fact]
	public void TheBackKeyOpensTheQuitPopupWhoseYesQuitsAndNoCloses() {
		using (GameRun run = GameRun.ReturningPlayer()) {
			// The second escape reopens the popup, and Yes is clicked on it without a show in
			// between.
			string[] shows = run.Play("wait 2", "show", "key escape", "show", "click QuitNoButton", "show",
				"key escape", "click QuitYesButton", "wait 1", "show").Split("scene: ");
			const string question = "QuitGamePopup/QuitConfirmPopup/QuitQuestion: ARE YOU SURE YOU WANT TO QUIT?";
			Assert.DoesNotContain(question, shows[1]);
			Assert.Contains(question, shows[2]);
			Assert.DoesNotContain(question, shows[3]);
			Assert.Contains("the game has quit", shows[3]);
			// The show after the quit prints no scene line, so the quit message lands in the third
			// part and the split gives four parts, not five.
			Assert.Equal(4, shows.Length);
		}
	}

	[Fact]
	public void ProgressIsSavedOnPauseAndQuitAndLoadedAtTheNextStart() {
		using (GameRun run = GameRun.ReturningPlayer()) {
			string first = run.Play("pause", "resume", "wait 4", "key escape", "click QuitYesButton", "wait 1");
			// The second Play is the next start on the same save.
			string second = run.Play("pause", "resume");
			// The session counted at the pause is loaded by the next start, for the same player.
			Assert.Contains("\"Total_Sessions\":2", first);
			Assert.Contains("\"Total_Sessions\":3", second);
			// The user id is taken from the first start's log and must appear again in the second.
			string user = Regex.Match(first, "events for user (\\w+)").Groups[1].Value;
			Assert.Matches("events for user " + user, second);
			// The quit saved the time played in the wave since the pause.
			float waveTime = JSONObject.GetNumber(new JSONObject(run.Save(PlayerStats.PLAYER_SAVE_KEY))
				.GetField("GhostWaves").GetField("waves").list[0].GetField("timeSpent"));
			// About five seconds of waiting pass between the resume and the quit, which sets the
			// lower bound.
			Assert.InRange(waveTime, 5f, 60f);
		}
	}
}

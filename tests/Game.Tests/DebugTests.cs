/*
 * Drives the map's debug panel for a returning player by feeding typed commands to a separate game
 * process through GameRun, then reads the results through the game's own save store between
 * starts. Each test gets a fresh data folder from ReturningPlayer; each Play call is a whole new
 * start of the game on that folder, so one Play sees only what the one before it saved. Later runs
 * in a test depend on what earlier runs left there.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using static GameRun;

// The debug tools, on the map's debug panel, used by a returning player.
public class DebugTests {
	[Fact]
	public void TheCurrencyButtonsGiveCashOrBucksAndTheCallButtonsCompleteTheFirstTrackedCallOrEveryCall() {
		using (GameRun run = GameRun.ReturningPlayer()) {
			run.Play("wait 3", "click DebugCashButton", "click DebugBucksButton", "click DebugBucksButton", "click DebugCompleteCallButton");
			JObject player = run.SavedPlayer();
			// The returning player starts with a new player's 500 cash, so one cash click makes it
			// 1500. That same 1000 is the progress of call 1002.
			Assert.Equal(new[] { 1500, 30 }, new[] { (int)player["PLAYER_CURRENCY"], (int)player["PLAYER_PREMIUM_CURRENCY"] });
			// The first tracked call, and the cash call by the cash given.
			Assert.Equal(new[] { "{\"progress\":3,\"over\":false}", "{\"progress\":1000,\"over\":false}", null },
				new[] { "1001", "1002", "1003" }.Select(uid => run.Save(uid)));
			run.Play("wait 3", "click DebugCompleteAllCallsButton");
			// Progress of at least 1 counts as complete for every call from 1001 to 1013.
			for (int uid = 1001; uid <= 1013; uid++) {
				JObject call = run.Saved(uid.ToString());
				Assert.True((float)call["progress"] >= 1, uid + ": " + call);
			}
			Assert.Equal("{\"progress\":2,\"over\":false}", run.Save("1004"));
		}
	}

	[Fact]
	public void TheLevelUpButtonCompletesTwoThreeStarCallsAndTheirRewardsRankThePlayerUp() {
		using (GameRun run = GameRun.ReturningPlayer()) {
			// Ten shows, two seconds apart, so the level-up popup's short-lived screens land in at
			// least one of them.
			string output = run.Play(new[] { "wait 3", "click DebugLevelUpButton" }.Concat(Enumerable.Repeat(new[] { "wait 2", "show" }, 10)
				.SelectMany(look => look)).ToArray());
			// Element zero is the text before the first show; the Contains checks below tolerate
			// it.
			string[] shows = output.Split("scene: ");
			Assert.Contains(shows, show => Labels(show, "Level Up UI(Clone)/MissionCell1/Title").SequenceEqual(new[] { "BUST A GHOST WITH 80% ACCURACY" }));
			Assert.Contains(shows, show => Labels(show, "Level Up UI(Clone)/GetCashAnimator/Title").SequenceEqual(new[] { "RANKING BONUS" }));
			Assert.Contains(shows, show => Labels(show, "Level Up UI(Clone)/ProgressDisplay2/Rank").SequenceEqual(new[] { "TRAINEE" }));
			Assert.True((bool)run.Saved("1008")["over"]);
			Assert.Equal(3, (int)run.Saved("1009")["progress"]);
			// Save returns null for a key never written, so level-up left call 1010 untouched.
			Assert.Null(run.Save("1010"));
			Assert.DoesNotContain("Exception", output);
		}
		using (GameRun run = GameRun.ReturningPlayer()) {
			// Every call done: their stars take the player through every rank to the last.
			string output = run.Play(new[] { "wait 3", "click DebugCompleteAllCallsButton", "wait 1", "click DebugLevelUpButton" }
				.Concat(Enumerable.Repeat(new[] { "wait 3", "show" }, 60).SelectMany(look => look)).ToArray());
			Assert.Contains("Level Up UI(Clone)/ProgressDisplay2/Rank: LEGEND\n", output);
			Assert.DoesNotContain("Exception", output);
		}
	}

	[Fact]
	public void FightNowFightsTheGhostAndTheDifficultyPickedInTheLists() {
		using (GameRun run = GameRun.ReturningPlayer()) {
			string output = run.Play("wait 3", "select DebugGhostList Tank", "select DebugDifficultyList 16", "click DebugFightNowButton", "wait 3", "show");
			// Only one show was requested, so Last is that battle screen.
			string show = output.Split("scene: ").Last();
			Assert.StartsWith("BattleScene\n", show);
			Assert.Equal(new[] { "TANK" }, Labels(show, "RootBattle/UI/HUD/GhostName"));
			// The list's last level's row: 100 + 50 * 15.
			Assert.Equal(new[] { "850" }, Labels(show, "RootBattle/UI/HUD/GhostHealth"));
			Assert.DoesNotContain("Exception", output);
		}
	}

	[Fact]
	public void RemovingTheSaveStartsANewPlayerUnlessTheGameSavesAgainBeforeItEnds() {
		using (GameRun run = GameRun.ReturningPlayer()) {
			// Quitting saves the player again.
			run.Play("wait 3", "click DebugCashButton", "click DebugRemoveSaveButton", "quit");
			Assert.Equal(1500, (int)run.SavedPlayer()["PLAYER_CURRENCY"]);
			// Stopped at once after the removal, the game starts a new player: to the tutorial battle.
			run.PlayAndKill("scene: MapScene", "wait 3", "click DebugRemoveSaveButton", "show");
			// The kill skipped any save on pause or quit, so the removal stands.
			Assert.Null(run.Save(PlayerStats.PLAYER_SAVE_KEY));
			// This next start finds no save and makes a new player's save, with 500 cash.
			string output = run.Play("wait 1", "show");
			Assert.Contains("scene: BattleSceneTutorial\n", output);
			Assert.Equal(500, (int)run.SavedPlayer()["PLAYER_CURRENCY"]);
		}
	}
}

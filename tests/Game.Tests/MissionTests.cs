using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;
using static GameRun;

// The calls (missions) made by play, shown on the calls screen and the map's pull-down, swapped into the
// tracked three; their rewards, stars and rank-ups after a won battle; the prestige screen; achievements. The player
// is a returning one; progress that earlier play would have made is written into the save through the game's own
// store before the start.
public class MissionTests {
	// The first wave's first marker (a mild ghost, 100 petty cash), its popup looked at, then its fight.
	static readonly string[] Fight = { "wait 3", "click GhostMarker(Clone) 1", "show", "click FightNowButton", "wait 1" };
	static readonly string[] Photos = { "click CameraButton", "wait 1", "click CameraButton", "wait 1", "click CameraButton", "wait 1" };
	// The beam held on the raised phone until the ghost is down and trapped, then a look every two seconds through the
	// results (the ghost's moves make the battle's end vary by a few seconds).
	static readonly string[] Win = Join(new[] { "aim 0 0 90", "wait 10", "press BeamButton", "aim 90 0 90", "wait 9", "release BeamButton",
		"wait 10" }, Enumerable.Repeat(new[] { "wait 2", "show" }, 18).SelectMany(look => look).ToArray());
	const string ToCalls = "press MissionsButton", Pane = "RootMapScene/MissionPullDown/TrackedCall";

	[Fact]
	public void TrackedCallsProgressFromABattleAreSavedEachUnderItsIdAndShownOnTheCallsScreenAndTheMap() {
		using (GameRun run = GameRun.ReturningPlayer()) {
			string output = run.Play(Join(new[] { "wait 3", "show" }, Fight, Photos, Win, new[] { "release ContainButton", "wait 12", "show",
				ToCalls, "wait 3", "show" }));
			string[] shows = Shows(output);
			// First the three first calls are tracked, and the pane shows them as new.
			Assert.Equal(new[] { "BUST 3 GHOSTS", "EARN 1000 PETTY CASH", "TAKE 3 PHOTOS IN ONE BATTLE" },
				new[] { 1, 2, 3 }.Select(i => Labels(shows[0], Pane + i + "/Title").Single()));
			Assert.Contains("MissionPullDown/NewCallsGrip/Label: NEW CALLS\n", shows[0]);
			// The win: one ghost busted, three photos, the city's 100 and the photo call's bonus of 100 earned.
			Assert.Equal(1, (int)run.Saved("1001")["progress"]);
			Assert.Equal(200, (int)run.Saved("1002")["progress"]);
			Assert.Equal("{\"progress\":3,\"over\":true}", run.Save("1003"));
			Assert.Null(run.Save("1004"));
			// The done call gives its place on the map to the first one not tracked.
			string map = shows[shows.Length - 2];
			Assert.StartsWith("MapScene", map);
			Assert.Equal(new[] { "1/3", "200/1k", "0/2" }, new[] { 1, 2, 3 }.Select(i => Labels(map, Pane + i + "/Progress").Single()));
			Assert.Equal("BUST 2 ORBS", Labels(map, Pane + "3/Title").Single());
			// The calls screen: each call by its stars, the done one ticked, the untracked ones covered.
			string calls = shows[shows.Length - 1];
			Assert.Equal(new[] { "1/3", "200/1k", "3/3", "0/1" }, Labels(calls, "Missions/MissionCellManager/Calls1Star/MissionCell(Clone)/Progress"));
			Assert.Equal(4, Labels(calls, "Missions/MissionCellManager/Calls2Star/MissionCell(Clone)/Title").Length);
			Assert.Equal(5, Labels(calls, "Missions/MissionCellManager/Calls3Star/MissionCell(Clone)/Title").Length);
			Assert.Equal(13 - 3 - 1, Regex.Matches(calls, "/MissionCell\\(Clone\\)/Foreground/Label: NOT TRACKED").Count);
			Assert.Equal("1001,1002,1004", run.Save(MissionDefines.MISSION_TRACKED_LIST));
			Assert.DoesNotContain("Exception", output);
		}
	}

	[Fact]
	public void ACallNotTrackedSwapsInForThePickedTrackedOneAndCountsAtOnceInItsPlace() {
		using (GameRun run = GameRun.ReturningPlayer()) {
			// The armor call (the fourth one-star cell) for the photo call, the hotels call (the eleventh cell) for the
			// cash call; in the same visit the armor is upgraded and a ghost busted with three photos.
			string output = run.Play(Join(new[] { "wait 3", ToCalls, "wait 3", "click OverlayMissionCell(Clone) 3", "click MissionCell(Clone) 2",
				"click OverlayMissionCell(Clone) 3", "click MissionCell(Clone) 4", "wait 1", "click OverlayMissionCell(Clone) 3", "wait 1",
				"click MissionCell(Clone) 11", "wait 1", "click OverlayMissionCell(Clone) 2", "wait 1", "click OverlayMissionCell(Clone) 1", "show", "click BackButton", "wait 3",
				"show", "click EquipmentButton", "wait 3", "click GearCell(Clone) 1", "click UpgradeButton 1", "wait 4", "click BackButton" }, Fight, Photos, Win));
			string[] shows = Shows(output);
			// The overlay takes taps only from the pick of a call not tracked to the swap: a tracked call opens nothing.
			Assert.Equal(3, Regex.Matches(output, "OverlayMissionCell\\(Clone\\) has no enabled collider").Count);
			Assert.Equal(new[] { "BUST 3 GHOSTS", "BUST 2 GHOSTS AT HOTELS", "UPGRADE YOUR ARMOR TO LEVEL 2" },
				new[] { 1, 2, 3 }.Select(i => Labels(shows[1], Pane + i + "/Title").Single()));
			Assert.Contains("MissionPullDown/NewCallsGrip/Label: NEW CALLS\n", shows[1]);
			// Swapped in, a call counts at once: the armor call is done by the upgrade, the hotels call counts the win at
			// a hotel; the photo call swapped out no longer counts photos.
			string venue = Regex.Match(output, "MarkerPopup/Box/Venue: (.+)").Groups[1].Value;
			Assert.Contains(" Mission: 1013 complete", output);
			Assert.Equal(1, (int)run.Saved("1013")["progress"]);
			Assert.Equal(venue == "Bed & Breakfast" ? "{\"progress\":1,\"over\":false}" : null, run.Save("1010"));
			Assert.Equal(1, (int)run.Saved("1001")["progress"]);
			Assert.Null(run.Save("1003"));
			// The done armor call gave its place to the first call not tracked, the cash call.
			Assert.Equal("1001,1010,1002", run.Save(MissionDefines.MISSION_TRACKED_LIST));
			Assert.DoesNotContain("Exception", output);
		}
	}

	[Fact]
	public void AfterAWinTheLevelUpUITakesTheDoneCallsStarsPaysTheirCashAndAtARankUpTheRankBonusAndUnlocksAUtility() {
		using (GameRun run = GameRun.ReturningPlayer()) {
			// Two calls one step short: this win and its three photos complete two, whose bonuses complete the cash call.
			run.Save("1001", _ => "{\"progress\":2,\"over\":false}");
			run.Save("1002", _ => "{\"progress\":950,\"over\":false}");
			string output = run.Play(Join(Fight, Photos, Win, new[] { "release ContainButton", "wait 12", "press EquipmentButton", "wait 3",
				"press UtilTabButton", "wait 2", "show" }));
			string[] shows = Shows(output);
			const string UI = "Level Up UI(Clone)/";
			// Each done call in turn, its stars flown to the rank display and its bonus paid; the third star fills the
			// first rank: the rank's cash and bucks, then the next rank's display.
			Assert.Equal(new[] { "BUST 3 GHOSTS", "TAKE 3 PHOTOS IN ONE BATTLE", "EARN 1000 PETTY CASH" },
				shows.SelectMany(show => Labels(show, UI + "MissionCell1/Title").Concat(Labels(show, UI + "MissionCell2/Title")))
					.Where(title => title != "").Distinct());
			Assert.Contains(shows, show => Labels(show, UI + "GetCashAnimator/Title").SequenceEqual(new[] { "CALL BONUS" }));
			Assert.Contains(shows, show => Labels(show, UI + "GetCashAnimator/Title").SequenceEqual(new[] { "RANKING BONUS" }));
			Assert.Contains(shows, show => Labels(show, UI + "ProgressDisplay2/Rank").SequenceEqual(new[] { "TRAINEE" }));
			// 500 + the calls' 150, 100 and 100 + the rank's 250 + the city's 100; 10 + the rank's buck.
			JObject player = run.SavedPlayer();
			Assert.Equal(1200, (int)player["PLAYER_CURRENCY"]);
			Assert.Equal(11, (int)player["PLAYER_PREMIUM_CURRENCY"]);
			foreach (string uid in new[] { "1001", "1002", "1003" }) {
				Assert.True((bool)run.Saved(uid)["over"], uid);
			}
			// The second rank unlocks double damage: the utility tab is marked new and its cell has no lock.
			string equipment = shows[shows.Length - 1];
			Assert.Equal("NEW", Labels(equipment, "Equipment/Tabs/UtilTab/NewUtilArrow").Single());
			Assert.Equal(new[] { "3", "4" }, Labels(equipment, "Equipment/Panes/UtilPane/UtilCell(Clone)/Locked/UnlockLevel"));
			Assert.DoesNotContain("Exception", output);
		}
	}

	[Fact]
	public void ThePrestigeScreenStampsItsRewardAndClosesOnceItsDoneButtonTakesTaps() {
		using (GameRun run = GameRun.ReturningPlayer()) {
			string output = run.Play("wait 3", "show", "click DebugPrestigeButton", "wait 1", "show", "click PrestigeDoneButton", "wait 1.5",
				"click PrestigeDoneButton", "wait 1", "show");
			string[] shows = Shows(output);
			Assert.DoesNotContain("Prestige/", shows[0]);
			Assert.Contains("Prestige/PrestigeScreen/Title: PRESTIGE\n", shows[1]);
			Assert.Contains("PrestigeDoneButton has no enabled collider", output);
			Assert.DoesNotContain("Prestige/", shows[2]);
			Assert.DoesNotContain("Exception", output);
		}
	}

	[Fact]
	public void AchievementsSignThePlayerInAtStartAndReportEachCallsProgressWithItsIdAndPercent() {
		using (GameRun run = GameRun.ReturningPlayer()) {
			string output = run.Play(Join(Fight, Photos, Win));
			Assert.Contains("GameCenterBinding: authenticateLocalPlayer (signed in)\n", output);
			// The busting call at one ghost of three, the photo call at each photo of three.
			Assert.Matches("GameCenterBinding: reportAchievement 1001 33\\.3\\d*%\n", output);
			Assert.Contains("GameCenterBinding: reportAchievement 1003 100%\n", output);
		}
	}
}

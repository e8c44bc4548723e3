using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using static GameRun;

// The results after a battle, reached from a wave marker's fight now: a win is busted, paid and contained,
// a loss lets the ghost escape; both return to the map. A mission one capture short of done (as earlier battles
// would have left it) is written into the save through the game's own store before the start.
public class PostBattleTests {
	// The first wave's first marker: a mild ghost (100 health, 100 petty cash).
	static readonly string[] Battle = { "wait 3", "click GhostMarker(Clone) 1", "click FightNowButton", "wait 1" };
	// Raised to the ghost with the beam held, the phone's beam stays on it until it is down; the trap is thrown
	// by itself and the ghost caught. Then a look every two seconds, as the ghost's moves make the battle's end
	// vary by a few seconds.
	static readonly string[] Win = { "aim 0 0 90", "wait 10", "press BeamButton", "aim 90 0 90", "wait 9", "release BeamButton",
		"wait 10", "show", "wait 2", "show", "wait 2", "show", "wait 2", "show", "wait 2", "show", "wait 2", "show", "wait 2", "show",
		"wait 2", "show", "wait 2", "show" };

	// A returning player whose "bust 3 ghosts" mission stands at `progress` of 3.
	static GameRun Player(int progress) {
		GameRun run = GameRun.ReturningPlayer();
		run.Save("1001", text => "{\"progress\":" + progress + ",\"over\":false}");
		return run;
	}

	[Fact]
	public void AWinPaysTheMissionAndTheCityAndIsContainedALossEscapesToHeadquarters() {
		using (GameRun run = Player(2)) {
			string output = run.Play(Join(Battle, Win, new[] { "release ContainButton", "wait 12", "show" }));
			string[] shows = output.Split("scene: ");
			string last = shows[shows.Length - 2];
			// The third capture completes the mission: its reward comes first, then the ghost shows as busted.
			Assert.Contains(shows, show => show.Contains("Level Up UI(Clone)/MissionCell1/Title: BUST 3 GHOSTS\n")
				&& show.Contains("Level Up UI(Clone)/GetCashAnimator/Title: CALL BONUS\n"));
			Assert.DoesNotContain(shows, show => show.Contains("Level Up UI") && show.Contains("BUSTED"));
			Assert.StartsWith("PostBattleScene\n", last);
			Assert.Contains("TopStats/Title: GHOST BUSTED!\n", last);
			Assert.Contains("GetCashAnimator/Title: CITY PAYOUT\n", last);
			Assert.Contains("TopStats/Cash: 750\n", last);
			Assert.Contains("ContainButton/Label: CONTAIN\n", last);
			Assert.DoesNotContain("HEADQUARTERS", last);
			Assert.StartsWith("MapScene", shows[shows.Length - 1]);
			JObject player = run.SavedPlayer();
			Assert.Equal(750, (int)player["PLAYER_CURRENCY"]);
			// Contained, the wave's ghost of that marker counts as captured.
			JArray tuples = (JArray)player["GhostWaves"]["waves"][0]["waveTuples"];
			Assert.Single(tuples, tuple => (bool)tuple["isCaptured"]);
			Assert.Contains("\"over\":true", run.Save("1001"));
			// The results' music, sting and doors are all there.
			Assert.DoesNotContain("Did not find sound", output);
			Assert.DoesNotContain("Exception", output);
		}
		using (GameRun run = Player(3)) {
			string output = run.Play(Join(Battle, new[] { "aim 90 0 90", "wait 180", "show", "click HeadquartersButton", "wait 5", "show" }));
			string[] shows = output.Split("scene: ");
			// Lost: no reward, not even for the mission done earlier; the ghost escapes and HQ leads back.
			Assert.StartsWith("PostBattleScene\n", shows[1]);
			Assert.DoesNotContain("Level Up UI", output);
			Assert.DoesNotContain("BUSTED", shows[1]);
			Assert.DoesNotContain("CONTAIN", shows[1]);
			Assert.Contains("HeadquartersButton/Label: HEADQUARTERS\n", shows[1]);
			Assert.Contains("GetCashAnimator/Title: \n", shows[1]);
			Assert.StartsWith("MapScene", shows[2]);
			JObject player = run.SavedPlayer();
			Assert.Equal(500, (int)player["PLAYER_CURRENCY"]);
			Assert.DoesNotContain(player["GhostWaves"]["waves"][0]["waveTuples"], tuple => (bool)tuple["isCaptured"]);
			Assert.Contains("\"over\":false", run.Save("1001"));
			// The escaped ghost's laugh and the loss's sting are all there.
			Assert.DoesNotContain("Did not find sound", output);
			Assert.DoesNotContain("Exception", output);
		}
	}
}

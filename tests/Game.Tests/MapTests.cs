using System;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

// The map with the wave's ghost markers, a marker's popup and fight now, the wave reward, the boss.
// The player is a returning one; where a test needs what battles won would have saved (a wave's ghosts captured,
// the boss's wave reached), the test writes it into the save through the game's own store before the start.
public class MapTests {
	static readonly string[] Venues = { "Library Ruins", "Old Indian Burial Ground", "Psycho-Kinetic Energy Spike",
		"Battleground Site", "Schoolyard", "Coffee Shop", "Bed & Breakfast", "Abandoned Hospital Grounds",
		"Police Checkpoint", "Apartment Building", "Bungalow", "Office Building", "Bank" };

	// A returning player on wave `wave` (its index) with its first `captured` ghosts caught, the boss locked or
	// not and its countdown at `bossSeconds`, saved just now.
	internal static GameRun Player(int wave, int captured, bool bossLocked = true, int bossSeconds = 0) {
		GameRun run = GameRun.ReturningPlayer();
		run.Save(PlayerStats.PLAYER_SAVE_KEY, text => {
			JObject save = JObject.Parse(text);
			save["GhostWaves"]["current"] = wave;
			save["GhostWaves"]["spLocked"] = bossLocked;
			for (int i = 0; i < captured; i++) {
				save["GhostWaves"]["waves"][wave]["waveTuples"][i]["isCaptured"] = true;
			}
			save["StayPuftStats"]["SECONDS_LEFT_IN_CYCLE"] = bossSeconds;
			save["StayPuftStats"]["TIME_STAMP_ON_PAUSE"] = DateTime.Now.ToBinary().ToString();
			return save.ToString();
		});
		return run;
	}

	// The popup's text for the marker last clicked: venue, level and ghost.
	static string[] Popup(string show) {
		return new[] { Line(show, "MarkerPopup/Box/Venue"), Line(show, "MarkerPopup/Box/Level"), Line(show, "MarkerPopup/Box/GhostName") };
	}

	static string Line(string show, string path) {
		return Regex.Match(show, "/" + Regex.Escape(path) + ": (.*)").Groups[1].Value;
	}

	[Fact]
	public void TheMapShowsAMarkerPerGhostOfTheWaveAndItsControlsWork() {
		using (GameRun run = GameRun.ReturningPlayer()) {
			string output = run.Play("wait 3", "show", "click GhostMarker(Clone) 1", "show", "click GhostMarker(Clone) 2", "show",
				"click GhostMarker(Clone) 3", "show", "click GhostMarker(Clone) 4", "click ZoomInButton", "click ZoomOutButton",
				"press ZoomMenu", "drag ZoomMenu -50 80", "release ZoomMenu", "click CenterButton", "wait 10", "show");
			string[] shows = output.Split("scene: ");
			Assert.Contains("MapScene\n", shows[1]);
			Assert.Contains("RootMapScene/WaveNumber: WAVE 1\n", shows[1]);
			Assert.Contains("RootMapScene/WaveProgress: 0 %\n", shows[1]);
			// The first wave's three ghosts (levels 0, 0, 1), each at a generated venue, none captured yet.
			string[] levels = { "Level: MILD", "Level: MILD", "Level: MODERATE" };
			for (int i = 0; i < 3; i++) {
				string[] popup = Popup(shows[i + 2]);
				Assert.Contains(popup[0], Venues);
				Assert.Equal(levels[i], popup[1]);
				Assert.Equal("Ghost: ???", popup[2]);
			}
			Assert.Contains("no active object GhostMarker(Clone)", output);
			// The news ticker runs headlines about the venues and filler; no first-visit tutorial for this player.
			Assert.Matches("NewsTicker/NewsLabel\\(Clone\\): [^\\[\\n]+ - \n", shows[5]);
			Assert.DoesNotContain("MapTutorial", output);
			Assert.DoesNotContain("Exception", output);
		}
	}

	[Fact]
	public void AMarkersPopupGoesEnRouteOrCancelsAndFightNowLoadsTheBattle() {
		using (GameRun run = GameRun.ReturningPlayer()) {
			// The on-location call (bust ghosts after going en route) is among the tracked ones.
			run.Save(MissionDefines.MISSION_TRACKED_LIST, _ => "1012,1002,1003");
			string output = run.Play("wait 3", "click GhostMarker(Clone) 1", "show", "click EnRouteButton", "click EnRouteButton",
				"click EnRouteButton", "click FightNowButton", "wait 1", "show", "aim 0 0 90", "wait 10", "press BeamButton", "aim 90 0 90",
				"wait 9", "release BeamButton", "wait 20");
			string[] shows = output.Split("scene: ");
			string[] popup = Popup(shows[1]);
			Assert.Contains(popup[0], Venues);
			Assert.Equal("Level: MILD", popup[1]);
			Assert.Equal("Ghost: ???", popup[2]);
			// The right button goes en route, then cancels, then goes en route again; fight now starts the trip.
			Assert.Equal(2, Regex.Matches(output, "SwrveComponent: event Battle.EnRouteClicked").Count);
			Assert.Single(Regex.Matches(output, "SwrveComponent: event Battle.EnRouteStarted"));
			// Fight now leads through the pre-battle cover to the battle; the ghost busted there counts for the on-location call.
			Assert.StartsWith("BattleScene\n", shows[2]);
			Assert.Equal(1, (int)run.Saved("1012")["progress"]);
		}
	}

	[Fact]
	public void CollectingAFullWavesRewardPaysItAndShowsTheNextWave() {
		using (GameRun run = Player(0, 3)) {
			JObject before = run.SavedPlayer();
			string output = run.Play("wait 3", "show", "click CollectRewardButton", "show", "click WaveCompleteCloseButton",
				"wait 2", "click WaveCompleteCloseButton", "wait 3", "show", "click GhostMarker(Clone) 3", "show");
			string[] shows = output.Split("scene: ");
			Assert.Contains("RootMapScene/WaveProgress: 100 %\n", shows[1]);
			Assert.Contains("CollectRewardButton/Label: COLLECT\n", shows[1]);
			// The newspaper: the wave's title, 3 ghosts x 1 buster buck, wave 1 x 100 petty cash.
			Assert.Contains("Wave Complete UI(Clone)/Newspaper/Title: GHOSTS SIGHTED DOWNTOWN\n", shows[2]);
			Assert.Contains("Wave Complete UI(Clone)/Newspaper/PettyCashReward: 100\n", shows[2]);
			Assert.Contains("Wave Complete UI(Clone)/Newspaper/BusterBucksReward: 3\n", shows[2]);
			Assert.DoesNotContain("COLLECT", shows[2]);
			Assert.Contains("WaveCompleteCloseButton has no enabled collider", output);
			Assert.DoesNotContain("Wave Complete UI", shows[3]);
			Assert.Contains("RootMapScene/WaveNumber: WAVE 2\n", shows[3]);
			Assert.Contains("RootMapScene/WaveProgress: 0 %\n", shows[3]);
			// The markers now show the second wave's ghosts.
			Assert.Equal("Level: SEVERE", Popup(shows[4])[1]);
			JObject after = run.SavedPlayer();
			Assert.Equal((int)before["PLAYER_CURRENCY"] + 100, (int)after["PLAYER_CURRENCY"]);
			Assert.Equal((int)before["PLAYER_PREMIUM_CURRENCY"] + 3, (int)after["PLAYER_PREMIUM_CURRENCY"]);
			Assert.Equal(1, (int)after["GhostWaves"]["current"]);
		}
	}

	[Fact]
	public void TheBossIsLockedUntilItsWaveThenCountsDownAndFightNowStartsItsBattle() {
		using (GameRun run = Player(0, 0)) {
			string[] shows = run.Play("wait 3", "click StayPuftButton", "show", "click StayPuftLockedPopupOkButton", "show").Split("scene: ");
			Assert.Contains("StayPuftLockedPopup/Text: ", shows[1]);
			Assert.DoesNotContain("StayPuftButton/", shows[1]);
			Assert.DoesNotContain("StayPuftLockedPopup", shows[2]);
		}
		using (GameRun run = Player(2, 0, false, 30)) {
			string output = run.Play("wait 3", "show", "click StayPuftButton", "show", "click StayPuftTimerPopupOkButton", "wait 30", "show",
				"click StayPuftButton", "wait 3", "show");
			string[] shows = output.Split("scene: ");
			Assert.Contains("StayPuftButton/Timer/Minutes: 00\n", shows[1]);
			Assert.InRange(int.Parse(Line(shows[1], "StayPuftButton/Timer/Seconds")), 20, 27);
			Assert.DoesNotContain("FIGHT NOW!", shows[1]);
			Assert.Contains("StayPuftTimerPopup/Text: ", shows[2]);
			Assert.Contains("StayPuftButton/FightNow: FIGHT NOW!\n", shows[3]);
			Assert.DoesNotContain("StayPuftButton/Timer", shows[3]);
			Assert.StartsWith("BattleScene\n", shows[4]);
			// The fight restarted the boss's cycle (240 s).
			Assert.InRange((int)run.SavedPlayer()["StayPuftStats"]["SECONDS_LEFT_IN_CYCLE"], 200, 240);
		}
	}

	[Fact]
	public void TheRemoteWaveConfigSetsTheGhostsOfTheWavesAhead() {
		using (GameRun run = Player(0, 0)) {
			run.Save("SWRVE.AB_RESOURCES.DATA", _ => "[{\"uid\":\"GHOST.WAVES.CONFIG\",\"WAVE.1\":\"2[1,12][3,10]\"}]");
			string output = run.Play("wait 3", "pause");
			JToken tuples = run.SavedPlayer()["GhostWaves"]["waves"][1]["waveTuples"];
			Assert.Equal(new[] { "1 12", "3 10" }, tuples.Select(t => t["nm"] + " " + t["lv"]));
			Assert.DoesNotContain("Exception", output);
		}
	}

	[Fact]
	public void OnlyCapturedGhostsAreNamedAndAPartWaveOffersNoReward() {
		using (GameRun run = Player(0, 1)) {
			string[] shows = run.Play("wait 3", "show", "click GhostMarker(Clone) 1", "show", "click GhostMarker(Clone) 2", "show",
				"click CollectRewardButton").Split("scene: ");
			Assert.Contains("RootMapScene/WaveProgress: 33 %\n", shows[1]);
			Assert.Equal("Ghost: ORB", Popup(shows[2])[2]);
			Assert.Equal("Ghost: ???", Popup(shows[3])[2]);
			Assert.Contains("no active object CollectRewardButton", shows[3]);
		}
	}

	[Fact]
	public void CollectingTheRewardOfTheWaveBeforeTheBossUnlocksIt() {
		using (GameRun run = Player(1, 3)) {
			string[] shows = run.Play("wait 3", "click CollectRewardButton", "wait 2", "click WaveCompleteCloseButton", "wait 3", "show")
				.Split("scene: ");
			Assert.Contains("RootMapScene/WaveNumber: WAVE 3\n", shows[1]);
			Assert.Contains("StayPuftButton/FightNow: FIGHT NOW!\n", shows[1]);
		}
	}

	[Fact]
	public void TheFinalWavesRewardIsPaidOnceAndTheWaveStartsAgain() {
		using (GameRun run = Player(2, 3, false)) {
			JObject before = run.SavedPlayer();
			string[] shows = run.Play("wait 3", "click CollectRewardButton", "wait 2", "click WaveCompleteCloseButton", "wait 3", "show",
				"click EquipmentButton", "wait 3", "show", "click BackButton", "wait 3", "show").Split("scene: ");
			Assert.Contains("RootMapScene/WaveNumber: WAVE 3\n", shows[1]);
			Assert.Contains("RootMapScene/WaveProgress: 0 %\n", shows[1]);
			Assert.DoesNotContain("COLLECT", shows[1]);
			// Back from the equipment, the map offers no reward again.
			Assert.StartsWith("EquipmentScene\n", shows[2]);
			Assert.StartsWith("MapScene\n", shows[3]);
			Assert.DoesNotContain("COLLECT", shows[3]);
			JObject after = run.SavedPlayer();
			Assert.Equal((int)before["PLAYER_CURRENCY"] + 300, (int)after["PLAYER_CURRENCY"]);
			Assert.Equal((int)before["PLAYER_PREMIUM_CURRENCY"] + 3, (int)after["PLAYER_PREMIUM_CURRENCY"]);
		}
	}
}

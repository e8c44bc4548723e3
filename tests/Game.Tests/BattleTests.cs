using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;
using static GameRun;

// The ghost battle, entered from a ghost marker's fight now on the map by a returning player.
// The device starts lying flat (the camera looks down at the floor): the ghost waits at the horizon until the
// player raises the phone to it (`aim 90 0 90` holds it upright), which is when its free motion starts. A player
// who cannot see the ghost finds it where it waits: holding the phone flat but turned as it will be held
// (`aim 0 0 90`) and then raising it, the beam meets the ghost as it starts to move.
public class BattleTests {
	// The first wave's markers: the first two are mild ghosts (100 health), the third a moderate one (150).
	const string Mild = "click GhostMarker(Clone) 1", Moderate = "click GhostMarker(Clone) 3";

	// The map, a marker, its fight now, then the commands in the battle (which is in after a second).
	static string Fight(GameRun run, string marker, params string[] battle) {
		string[] commands = new string[battle.Length + 4];
		commands[0] = "wait 3";
		commands[1] = marker;
		commands[2] = "click FightNowButton";
		commands[3] = "wait 1";
		battle.CopyTo(commands, 4);
		return run.Play(commands);
	}

	// The ghost waits at the horizon while the gun comes up; raised to it with the beam held, the phone's beam
	// stays on the ghost until it goes down.
	static readonly string[] BeamUntilDown = { "aim 0 0 90", "wait 10", "press BeamButton", "aim 90 0 90", "wait 9",
		"release BeamButton", "wait 1" };

	static string Label(string show, string path) {
		return Regex.Match(show, "\n[^\n]*" + Regex.Escape(path) + ": ([^\n]*)").Groups[1].Value;
	}

	static int Health(string show, string who) {
		return int.Parse(Label(show, "HUD/" + who + "Health"));
	}

	[Fact]
	public void TheIntroPlaysOrIsSkippedAndThenTheGunComesUp() {
		using (GameRun run = GameRun.ReturningPlayer()) {
			string output = Fight(run, Mild, "show", "press BeamButton", "wait 5", "press BeamButton", "wait 4", "press BeamButton");
			string show = output.Split("scene: ")[1];
			Assert.StartsWith("BattleScene\n", show);
			Assert.Equal("100", Label(show, "HUD/PlayerHealth"));
			Assert.Equal("100", Label(show, "HUD/GhostHealth"));
			Assert.Matches("HUD/GhostName: (ORB|TELEPORTER)\n", show);
			// The fire button is not there during the seven seconds of the intro; then the gun comes up.
			Assert.Equal(2, Regex.Matches(output, "no active object BeamButton").Count);
			Assert.DoesNotContain("Exception", output);
		}
		using (GameRun run = GameRun.ReturningPlayer()) {
			string output = Fight(run, Mild, "press BeamButton", "click IntroSkip", "wait 2.5", "press BeamButton", "click IntroSkip");
			Assert.Single(Regex.Matches(output, "no active object BeamButton"));
			// The skip is used once.
			Assert.Contains("IntroSkip has no enabled collider", output);
		}
	}

	[Fact]
	public void RaisingThePhoneToTheGhostSetsItFreeToMoveAndAttackAndRecalibratingTurnsTheViewAhead() {
		using (GameRun run = GameRun.ReturningPlayer()) {
			string[] shows = Fight(run, Mild, "wait 30", "show", "aim 90 0 90", "wait 30", "show").Split("scene: ");
			// Not found, the ghost waits; found, it moves freely and attacks.
			Assert.Equal(100, Health(shows[1], "Player"));
			Assert.True(Health(shows[2], "Player") < 100, shows[2]);
		}
		using (GameRun run = GameRun.ReturningPlayer()) {
			// Found, then the phone lowered to the floor with the beam on: the beam misses the ghost until the
			// recalibration turns the view straight ahead, to it, for a moment.
			string[] shows = Fight(run, Mild, "aim 0 0 90", "wait 10", "aim 90 0 90", "wait 2", "aim 0 0 90", "wait 2", "press BeamButton",
				"wait 1", "show", "click RecalibrationButton", "wait 1", "show").Split("scene: ");
			Assert.Equal(100, Health(shows[1], "Ghost"));
			Assert.True(Health(shows[2], "Ghost") < 100, shows[2]);
		}
		using (GameRun run = new GameRun()) {
			// A new player's tutorial battle: its find-the-ghost popup closes while the ghost is on screen. Turned
			// right away from the ghost (lowered and facing back), the view has it behind: the popup stays until tapped.
			string output = run.Play("wait 2", "aim 90 0 90", "wait 10", "aim -58 0 -90", "wait 8", "click TutorialBackground",
				"wait 1", "click TutorialBackground");
			Assert.Single(Regex.Matches(output, "TutorialBackground has no enabled collider"));
		}
	}

	[Fact]
	public void TheGhostsAttacksWearThePlayerDownUntilTheBattleIsLost() {
		using (GameRun run = GameRun.ReturningPlayer()) {
			string output = Fight(run, Mild, "aim 90 0 90", "wait 45", "show", "wait 150", "show");
			string[] shows = output.Split("scene: ");
			int health = Health(shows[1], "Player");
			Assert.InRange(health, 1, 90);
			Assert.Equal(0, health % 10);
			// At zero the battle is lost: the fade, then the post-battle scene through the loading cover.
			Assert.StartsWith("PostBattleScene\n", shows[2]);
			JObject player = run.SavedPlayer();
			Assert.Equal(1, (int)player["PLAYER_GHOSTS_FOUGHT"]);
			Assert.Equal(0, (int)player["PLAYER_GHOSTS_CAPTURED"]);
			Assert.DoesNotContain("Exception", output);
		}
	}

	[Fact]
	public void TheBeamWearsTheGhostDownAndOverheatsWhenHeldTooLong() {
		using (GameRun run = GameRun.ReturningPlayer()) {
			// Held away from the ghost: ten seconds of heat at most, then the beam is locked a moment.
			string output = Fight(run, Mild, "wait 10", "press BeamButton", "wait 9.8", "show", "wait 0.4", "show", "wait 1", "show",
				"aim 0 0 90", "wait 2", "press BeamButton", "aim 90 0 90", "wait 2", "release BeamButton", "show");
			string[] shows = output.Split("scene: ");
			Assert.DoesNotContain("OverheatSign", shows[1]);
			Assert.Contains("Battle UI/BeamButton/OverheatSign: OVERHEATED\n", shows[2]);
			Assert.DoesNotContain("OverheatSign", shows[3]);
			Assert.Equal(100, Health(shows[3], "Ghost"));
			Assert.InRange(Health(shows[4], "Ghost"), 1, 99);
		}
	}

	[Fact]
	public void TheBeatenGhostIsTrappedBySwipeOrAfterSevenSecondsAndTheCaptureCounted() {
		using (GameRun run = GameRun.ReturningPlayer()) {
			string output = Fight(run, Mild, Join(BeamUntilDown, new[] { "show", "drag TrapButton 0 60", "show", "wait 5", "show", "wait 5", "show" }));
			string[] shows = output.Split("scene: ");
			Assert.Equal(0, Health(shows[1], "Ghost"));
			Assert.Contains("Battle UI/TrapButton/SwipeHint: SWIPE TO THROW THE TRAP\n", shows[1]);
			Assert.DoesNotContain("SwipeHint", shows[2]);
			// The trap opens, the ghost is drawn in: the countdown shows and the capture is won.
			Assert.Contains("HUD/TrapTimer: 0\n", shows[3]);
			Assert.StartsWith("PostBattleScene\n", shows[4]);
			string ghost = Label(shows[1], "HUD/GhostName") == "ORB" ? "Orb" : "Teleporter";
			JObject player = run.SavedPlayer();
			Assert.Equal(1, (int)player["PLAYER_GHOSTS_CAPTURED"]);
			Assert.Contains(ghost, ((string)player["PLAYER_GHOSTS_CAPTURED_NAMES"]).Split('|'));
			Assert.DoesNotContain("Exception", output);
		}
		using (GameRun run = GameRun.ReturningPlayer()) {
			string output = Fight(run, Mild, Join(BeamUntilDown, new[] { "show", "wait 15", "show" }));
			string[] shows = output.Split("scene: ");
			Assert.Contains("SwipeHint", shows[1]);
			Assert.StartsWith("PostBattleScene\n", shows[2]);
		}
	}

	// A returning player at level 4 (five three-star calls done), for whom every power-up is unlocked; one of each
	// is in stock.
	static GameRun Veteran() {
		GameRun run = GameRun.ReturningPlayer();
		foreach (string call in new[] { "1008", "1009", "1010", "1011", "1012" }) {
			run.Save(call, _ => "{\"progress\":1,\"over\":true}");
		}
		return run;
	}

	[Fact]
	public void EachPowerUpDoesItsWorkAndUsesOneFromTheStock() {
		using (GameRun run = Veteran()) {
			// Hit by the ghost, the player takes the health pack; the proton bomb takes half the ghost's health.
			string[] shows = Fight(run, Mild, "aim 90 0 90", "wait 30", "show", "release Health", "show",
				"release Bomb", "wait 2", "show").Split("scene: ");
			Assert.InRange(Health(shows[1], "Player"), 1, 90);
			Assert.Equal("1", Label(shows[1], "PowerUps/Health/Count"));
			Assert.Equal(100, Health(shows[2], "Player"));
			Assert.Equal("0", Label(shows[2], "PowerUps/Health/Count"));
			Assert.Equal("1", Label(shows[2], "PowerUps/Bomb/Count"));
			Assert.Equal(50, Health(shows[3], "Ghost"));
			Assert.Equal("0", Label(shows[3], "PowerUps/Bomb/Count"));
			Assert.Equal("1", Label(shows[3], "PowerUps/DoubleDamage/Count"));
			Assert.Equal("1", Label(shows[3], "PowerUps/Stun/Count"));
		}
		using (GameRun run = Veteran()) {
			// Double damage for two seconds; then the stasis beam holds the ghost, and the beam does no damage while
			// it is on.
			string[] shows = Fight(run, Mild, "aim 0 0 90", "wait 10", "press BeamButton", "aim 90 0 90", "wait 1.5", "show",
				"release DoubleDamage", "wait 1", "release BeamButton", "show", "release Stun", "press BeamButton", "wait 1.5", "show",
				"wait 1.5", "show").Split("scene: ");
			int before = Health(shows[1], "Ghost"), doubled = Health(shows[2], "Ghost");
			// A second of the beam (and the frame of its release) takes 37 at most.
			Assert.True(before - doubled > 45, before + " -> " + doubled);
			Assert.Equal("0", Label(shows[2], "PowerUps/DoubleDamage/Count"));
			Assert.Equal(doubled, Health(shows[3], "Ghost"));
			Assert.Equal("0", Label(shows[3], "PowerUps/Stun/Count"));
			Assert.True(Health(shows[4], "Ghost") < doubled, shows[4]);
		}
	}

	[Fact]
	public void PauseStopsTheBattleResumeGoesOnAndQuitReturnsToTheMap() {
		using (GameRun run = GameRun.ReturningPlayer()) {
			string output = Fight(run, Mild, "aim 90 0 90", "wait 15", "click PauseButton", "show", "wait 60", "show",
				"click ResumeButton", "show", "pause", "resume", "show", "click QuitToHQButton", "wait 4", "show");
			string[] shows = output.Split("scene: ");
			const string paused = "PauseMenu/PausedLabel: PAUSED\n";
			Assert.Contains("PauseMenu/QuitToHQButton: QUIT TO HQ\n", shows[1]);
			// Nothing moves while paused: a minute later the ghost has not struck.
			Assert.Equal(Health(shows[1], "Player"), Health(shows[2], "Player"));
			Assert.DoesNotContain(paused, shows[3]);
			// Coming back from the background pauses the battle too; quitting goes back to the map, the battle unrecorded.
			Assert.Contains(paused, shows[4]);
			Assert.StartsWith("MapScene\n", shows[5]);
			Assert.Equal(0, (int)run.SavedPlayer()["PLAYER_GHOSTS_FOUGHT"]);
			Assert.DoesNotContain("Exception", output);
		}
		using (GameRun run = GameRun.ReturningPlayer()) {
			// A throwing ghost, paused again and again: a projectile in flight lands only while the battle runs.
			string[] cycle = { "click PauseButton", "wait 0.2", "show", "wait 5", "show", "click ResumeButton", "wait 0.5" };
			string output = run.Play(Join(new[] { "wait 3", "select DebugGhostList Tank", "click DebugFightNowButton", "wait 3", "aim 90 0 90",
				"wait 9" }, Enumerable.Repeat(cycle, 150).SelectMany(command => command).ToArray()));
			string[] shows = output.Split("scene: ");
			for (int i = 1; i + 1 < shows.Length; i += 2) {
				Assert.Equal(Label(shows[i], "HUD/PlayerHealth"), Label(shows[i + 1], "HUD/PlayerHealth"));
			}
			Assert.DoesNotContain("Exception", output);
		}
	}

	[Fact]
	public void APhotoTakenInBattleGoesToTheGalleryAsAPictureWhenTheBattleEnds() {
		using (GameRun run = GameRun.ReturningPlayer()) {
			string output = Fight(run, Mild, Join(new[] { "wait 2", "click CameraButton", "wait 2" }, BeamUntilDown, new[] { "drag TrapButton 0 60", "wait 10" }));
			// The battle's own snapshot at its start, then the photo.
			MatchCollection saved = Regex.Matches(output, "EtceteraAndroid: saveImageToGallery (.*GBPicture\\d\\.png) ");
			Assert.Equal(2, saved.Count);
			string photo = saved[1].Groups[1].Value;
			Assert.Equal(Path.Combine(run.DataDir, "cache", "GBPicture1.png"), photo);
		}
	}

	[Fact]
	public void TheMarkersLevelPicksTheGhostsRowAndTheRemoteMultipliersScaleIt() {
		using (GameRun run = GameRun.ReturningPlayer()) {
			// A remote tuning cached by an earlier session online: one and a half times the health for every type.
			run.Save("SWRVE.AB_RESOURCES.DATA", _ => "[" + string.Join(",", new[] { 0, 1, 2, 3 }.Select(type =>
				"{\"uid\":\"DIFFICULTY.MULTIPLIERS." + type + "\",\"HP\":\"1.5\"}")) + "]");
			string[] shows = Fight(run, Mild, "show", "click PauseButton", "click QuitToHQButton", "wait 4", Moderate,
				"click FightNowButton", "wait 1", "show").Split("scene: ");
			// Rows of 100 (mild) and 150 (moderate) health.
			Assert.Equal(150, Health(shows[1], "Ghost"));
			Assert.Equal(225, Health(shows[2], "Ghost"));
		}
	}
}

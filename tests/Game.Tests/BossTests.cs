using Newtonsoft.Json.Linq;
using Xunit;

// The boss battle, from the map's boss "fight now". The boss waits on the horizon and turns up where the
// raised phone finds it, 60 ahead (`aim 30 0 90` holds the phone low, `aim 90 0 90` upright; `aim 55 -90 0` and
// `aim 125 -90 0` turn it 35 degrees right and left, to the boss's arms; `aim 112.6 0 90` raises it to its head).
// Every 11 s after it turns up it swings an arm for 4 s. The boss unlocked by the waves before and its countdown
// over are written into the save through the game's own store before the start.
public class BossTests {
	internal static GameRun BossReady() {
		return MapTests.Player(0, 0, false);
	}

	[Fact]
	public void TheBossTurnsUpSwingsIsBlockedAndWornDownThenPaysItsBonus() {
		using (GameRun run = BossReady()) {
			string output = run.Play("wait 3", "click StayPuftButton", "wait 8", "show",
				// Found: the first swing lands 9 s later.
				"aim 30 0 90", "wait 4", "aim 90 0 90", "wait 9.5", "show",
				// The beam swept over both arms through the second swing blocks it.
				"aim 55 -90 0", "wait 5.9", "press BeamButton", "wait 2", "aim 125 -90 0", "wait 2.5", "show",
				// Then on the head, pressed again after each overheat.
				"aim 112.6 0 90", "wait 6", "press BeamButton", "wait 10.7", "press BeamButton", "wait 10.7", "press BeamButton", "wait 8",
				"show", "release ContainButton", "wait 12", "show");
			string[] shows = output.Split("scene: ");
			Assert.StartsWith("BattleScene\n", shows[1]);
			Assert.Contains("HUD/GhostName: GIANT\n", shows[1]);
			Assert.Contains("HUD/PlayerHealth: 100\n", shows[1]);
			Assert.Contains("HUD/PlayerHealth: 80\n", shows[2]);
			Assert.Contains("StayPuftStateMainHitReacting OnEnter", output);
			Assert.Contains("HUD/PlayerHealth: 80\n", shows[3]);
			// Worn down to zero, the boss is defeated and pays its bonus in buster bucks after the city's payout.
			Assert.StartsWith("PostBattleScene\n", shows[4]);
			Assert.Contains("TopStats/Title: GHOST BUSTED!\n", shows[4]);
			Assert.Contains("GetCashAnimator/Title: STAY PUFT BONUS\n", shows[4]);
			Assert.StartsWith("MapScene", shows[5]);
			JObject player = run.SavedPlayer();
			Assert.InRange((int)player["PLAYER_CURRENCY"], 600, 700);
			Assert.InRange((int)player["PLAYER_PREMIUM_CURRENCY"], 11, 12);
			Assert.Contains("StayPuft", ((string)player["PLAYER_GHOSTS_CAPTURED_NAMES"]).Split('|'));
			// The boss is no wave's ghost: containing it marks none captured.
			Assert.DoesNotContain(player["GhostWaves"]["waves"][0]["waveTuples"], tuple => (bool)tuple["isCaptured"]);
			Assert.DoesNotContain("Exception", output);
		}
	}
}

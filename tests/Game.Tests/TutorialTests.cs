using Xunit;

// The tutorial battle of a new player's first start. Raised upright during the hint (`aim 90 0 90`), the
// phone sees the ghost's intro; it then flies up (`aim 122 0 90` raises the phone 32 degrees to it) and to the left
// (`aim 60 125 -141` turns the phone up and left to it); found twice, it strikes, and the gun comes up. Then the
// profile, and the first visit of the map shows its tutorial popup, once.
public class TutorialTests {
	[Fact]
	public void ANewPlayerFindsTheGhostTwiceShootsAndTrapsItThenMakesAProfileAndMeetsTheMap() {
		using (GameRun run = new GameRun()) {
			string output = run.Play("wait 2", "aim 90 0 90", "wait 10", "show", "aim 122 0 90", "wait 6", "show",
				"aim 60 125 -141", "wait 6", "show", "press BeamButton", "wait 3", "release BeamButton", "show",
				"drag TrapButton 0 60", "wait 10", "show", "submit NameInput alex", "click ConfirmButton", "wait 6", "show",
				"click MapTutorialOkButton", "wait 2", "show");
			// Each part: what a show printed, then what the game logged until the next show.
			string[] shows = output.Split("scene: ");
			Assert.StartsWith("BattleSceneTutorial\n", shows[1]);
			Assert.Contains("TutorialStep.0.CompleteFindGhost1", shows[1]);
			Assert.Contains("TutorialStep.1.CompleteFindGhost2", shows[2]);
			// Found twice, the popups are done with and the ghost strikes; the gun comes up for the beam.
			Assert.DoesNotContain("FindGhostPopup", shows[3]);
			Assert.Contains("HUD/PlayerHealth: 60\n", shows[3]);
			Assert.Contains("TutorialStep.2.CompleteShootGhost", shows[3]);
			Assert.Contains("HUD/GhostHealth: 0\n", shows[4]);
			Assert.Contains("Battle UI/TrapButton/SwipeHint: SWIPE TO THROW THE TRAP\n", shows[4]);
			Assert.Contains("TutorialStep.3.CompleteOpenContainer", shows[4]);
			Assert.Contains("TutorialStep.4.CompleteCatchGhost", shows[4]);
			// Caught: the tutorial leads on to making the profile, not to the results.
			Assert.StartsWith("CreateProfileScene\n", shows[5]);
			Assert.DoesNotContain("PostBattleScene", output);
			Assert.StartsWith("MapScene\n", shows[6]);
			Assert.Contains("MapTutorialPopup/Text: Ghosts are haunting", shows[6]);
			Assert.DoesNotContain("MapTutorialPopup", shows[7]);
			Assert.DoesNotContain("MapTutorialPopup", run.Play("wait 5", "show"));
			Assert.DoesNotContain("Exception", output);
		}
	}
}

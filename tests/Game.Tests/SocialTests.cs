using System;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;
using static GameRun;

// The tweet after a battle, the studio's social pages, the rate prompt, the support e-mail, the other
// games and the ads, analytics and the remote configuration, push and the boss reminder. Every run is offline (the
// integrity check keeps it so, and the placeholder servers do not resolve). The player is a returning one; state
// that earlier play or an earlier session online would have left is written into the save through the game's own
// store before the start.
public class SocialTests {
	const string ToSettings = "click SettingsButton";
	// The first wave's first marker, fought and won, the results looked at once the tweet button is up.
	static readonly string[] Win = { "wait 3", "click GhostMarker(Clone) 1", "click FightNowButton", "wait 1", "aim 0 0 90", "wait 10",
		"press BeamButton", "aim 90 0 90", "wait 9", "release BeamButton", "wait 30" };

	static string Label(string output, string path) {
		return Labels(output, path).First();
	}

	const string Reminder = "AndroidJavaObject: com.ralnerio.common.BRATEVELLocalNotification.Instance().RegisterNotification(";

	[Fact]
	public void ATweetFromTheResultsPostsTheSightingAndPaysOneBuckPerResultsScreen() {
		using (GameRun run = GameRun.ReturningPlayer()) {
			string output = run.Play(Join(Win, new[] { "click TwitterButton", "click TwitterButton", "wait 1", "show", "release ContainButton",
				"wait 12" }, Win.Skip(1).ToArray(), new[] { "click TwitterButton", "wait 1", "show" }));
			string[] shows = output.Split("scene: ");
			// Logged in at the first tweet; each post names the ghost and the venue's page.
			Assert.Single(Regex.Matches(output, "TwitterAndroid: showLoginDialog"));
			Assert.Equal(3, Regex.Matches(output, "TwitterAndroid: postUpdateWithImage \"I caught ORB at https://foursquare.com/v/\\S+ Download").Count);
			Assert.Equal(2, Regex.Matches(output, "toast \"Thanks for Tweeting! Here's a Buster Buck!\"").Count);
			Assert.Single(Regex.Matches(output, "toast \"Thanks for Tweeting!\"\n"));
			Assert.Equal("11", Label(shows[1], "RootPostBattle/TopStats/Bucks"));
			Assert.Equal("12", Label(shows[2], "RootPostBattle/TopStats/Bucks"));
			Assert.Equal(12, (int)run.SavedPlayer()["PLAYER_PREMIUM_CURRENCY"]);
			Assert.Equal(3, Regex.Matches(output, "SwrveComponent: event Community.TWITTERPOSTED").Count);
			Assert.DoesNotContain("Exception", output);
		}
	}

	// A remote value is written with a dot, whatever the device's culture.
	[Fact]
	public void ACachedDifficultyMultiplierIsReadTheSameUnderACultureWithADecimalComma() {
		using (GameRun run = GameRun.ReturningPlayer()) {
			run.Culture = "de_DE.UTF-8";
			run.Save("SWRVE.AB_RESOURCES.DATA", _ => "[" + string.Join(",", Enumerable.Range(0, 4).Select(i =>
				"{\"uid\":\"DIFFICULTY.MULTIPLIERS." + i + "\",\"EXTRAREWARDS.PC\":\"1.5\"}")) + "]");
			// The payout of 100 times 1.5 (not 15) on the 500 held.
			Assert.Equal("650", Label(run.Play(Join(Win, new[] { "show" })), "RootPostBattle/TopStats/Cash"));
		}
	}

	[Fact]
	public void EachSocialPageOpensAtEveryTapAndPaysItsBonusOnceSavedAtTheFirst() {
		using (GameRun run = GameRun.ReturningPlayer()) {
			string output = run.Play("wait 3", ToSettings, "wait 3", "click FacebookButton", "click FacebookButton", "click YouTubeButton");
			Assert.Equal(2, Regex.Matches(output, "EtceteraAndroid: showWebView http://www.facebook.com/examplestudio\n").Count);
			Assert.Contains("EtceteraAndroid: showWebView http://www.youtube.com/examplestudio\n", output);
			JObject player = run.SavedPlayer();
			Assert.Equal(210, (int)player["PLAYER_PREMIUM_CURRENCY"]);
			Assert.Equal("False|True|True", (string)player["PLAYER_SOCIAL_BUSTER_BUCKS"]);
			Assert.Equal(new[] { 0, 2, 1 }, new[] { "Community_Twitter", "Community_Facebook", "Community_Youtube" }.Select(key => (int)player[key]));
			// After a restart the claimed bonus is not paid again; the one left is.
			output = run.Play("wait 3", ToSettings, "wait 3", "click FacebookButton", "click TwitterFollowButton");
			Assert.Contains("EtceteraAndroid: showWebView http://twitter.com/examplestudio\n", output);
			Assert.Equal(310, (int)run.SavedPlayer()["PLAYER_PREMIUM_CURRENCY"]);
		}
	}

	// The rank comes from the calls over (their stars: 3, 4, 5... to each rank); the prompt shows at every second
	// rank past the first that is above the one it last showed at.
	[Theory]
	[InlineData(new[] { "1008" }, 0, false)]
	[InlineData(new[] { "1008", "1009", "1001" }, 0, true)]
	[InlineData(new[] { "1008", "1009", "1001" }, 2, false)]
	public void TheRatePromptShowsAtEverySecondRankOnceAndKeepsItsState(string[] overCalls, int lastShown, bool shown) {
		using (GameRun run = GameRun.ReturningPlayer()) {
			foreach (string uid in overCalls) {
				run.Save(uid, _ => "{\"progress\":5,\"over\":true}");
			}
			if (lastShown > 0) {
				run.Save("APPRATER", _ => "{\"APPRATER_LEVEL\":" + lastShown + ",\"APPRATER_WAVE_KEY\":0}");
			}
			string output = run.Play("wait 3");
			Assert.Equal(shown, output.Contains("EtceteraAndroid: askForReviewNow "));
			Assert.Equal(shown || lastShown > 0 ? "{\"APPRATER_LEVEL\":2,\"APPRATER_WAVE_KEY\":0}" : null, run.Save("APPRATER"));
			Assert.DoesNotContain("askForReviewNow", run.Play("wait 3"));
		}
	}

	[Fact]
	public void SupportWritesAnEmailMoreGamesOpensTheStudiosPageAndTheAdsStart() {
		using (GameRun run = GameRun.ReturningPlayer()) {
			string output = run.Play("wait 3", ToSettings, "wait 3", "click SupportButton", "click MoreGamesButton");
			Assert.Contains("ChartBoostBinding: init YOUR_CHARTBOOST_APP_ID\n", output);
			Assert.Matches("EtceteraAndroid: showEmailComposer to support@studio.example \"[^\"]+ Support Request\" \\(\\d+ characters\\)\n", output);
			Assert.Contains("EtceteraAndroid: showWebView https://studio.example/moregames\n", output);
		}
	}

	[Fact]
	public void AnalyticsEventsReachSwrveAndFlurryAndTheOfflineConfigurationFetchFailsCleanly() {
		using (GameRun run = GameRun.ReturningPlayer()) {
			string cached = "[{\"uid\":\"STAYPUFT.CONFIG\",\"CYCLELENGTH\":\"60\"}]";
			run.Save("SWRVE.AB_RESOURCES.DATA", _ => cached);
			string output = run.Play("wait 3", ToSettings, "wait 3", "click YouTubeButton", "pause", "resume");
			Assert.Contains("FlurryAndroid: onStartSession\n", output);
			Assert.Contains("SwrveComponent: session_start\n", output);
			foreach (string name in new[] { "UI.Flow.MapScene", "UI.Flow.SettingsScene", "Community.YOUTUBE" }) {
				Assert.Contains("SwrveComponent: event " + name + " ", output);
				Assert.Contains("FlurryAndroid: logEvent " + name, output);
			}
			Assert.Contains("SwrveComponent: session_end\n", output);
			Assert.Matches("SwrveComponent: post \\d+ events for user ", output);
			// The fetch ends in its warning and leaves the cached configuration as it was.
			Assert.Contains("Error attempting to fetch Swrve A/B Resource data.\n", output);
			Assert.Equal(cached, run.Save("SWRVE.AB_RESOURCES.DATA"));
			Assert.DoesNotContain("Exception", output);
			// The level stats saved at the pause keep this session's start time (as a float it was hours off).
			DateTime start = DateTime.FromBinary(long.Parse((string)run.Saved("LEVEL_ANALYTICS")["START_TIME"]));
			Assert.InRange(DateTime.Now - start, TimeSpan.Zero, TimeSpan.FromMinutes(10));
		}
	}

	[Fact]
	public void ACachedConfigurationIsAppliedAtStartByTheBossThePlayersUpgradesAndTheShop() {
		using (GameRun run = BossTests.BossReady()) {
			run.Save("SWRVE.AB_RESOURCES.DATA", _ => "[{\"uid\":\"STAYPUFT.CONFIG\",\"CYCLELENGTH\":\"60\"},"
				+ "{\"uid\":\"ARMOUR.UPGRADES\",\"ARMOUR.2\":\"999\"},{\"uid\":\"POWERUP.PACKS\",\"util.health.1\":\"2,7,TWO HEALTH PACKS\"}]");
			string output = run.Play("wait 3", "click EquipmentButton", "wait 3", "click UtilTabButton", "wait 2", "show", "click BackButton", "wait 3", "click StayPuftButton",
				"wait 1");
			// The boss's cycle gives the reminder's time, the armor's next level its health, and the health pack its shop
			// cell.
			Assert.Contains(Reminder + "com.unity3d.player.UnityPlayer.currentActivity, 63)\n", output);
			Assert.Equal("Upgrade health to 999HP", Label(output, "Equipment/Panes/GearPane/GearCell(Clone)/Stats"));
			Assert.Equal("TWO HEALTH PACKS", Label(output, "Equipment/Panes/UtilPane/UtilCell(Clone)/Title"));
		}
	}

	[Fact]
	public void PushRegistersItsTokenOnceAndTheBossReminderIsSetOnlyWithAlertsOn() {
		using (GameRun run = new GameRun()) {
			// The first start: the token is kept before the request to the push server, which fails offline; the
			// same token is not sent again.
			string output = run.Play("wait 3");
			Assert.Matches("AndroidJavaObject: \\S+\\.GCMIntentService\\.getRegId\\(\\)\n", output);
			Assert.Matches("Push token Registration error.*push\\.staging\\.example", output);
			Assert.Equal("standin-push-registration-id", (string)run.SavedPlayer()["PLAYER_PUSH_TOKEN"]);
			Assert.DoesNotContain("Push token Registration error", run.Play("wait 3"));
		}
		using (GameRun run = BossTests.BossReady()) {
			string output = run.Play("wait 3", ToSettings, "wait 3", "click AlertsSwitch", "click BackButton", "wait 3", "click StayPuftButton",
				"wait 1", "show");
			Assert.Matches("scene: (PreBattleLoadingScene|BattleScene)\n", output);
			Assert.DoesNotContain(Reminder, output);
		}
	}
}

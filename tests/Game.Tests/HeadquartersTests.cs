using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;
using static GameRun;

// The profile, the equipment panes, the settings and the gallery, reached from the map by a
// returning player. Money, stats and captured ghosts come from the save, written through the game's own store
// before the start; billing answers unpaid.
public class HeadquartersTests {
	const string ToProfile = "press ProfileButton", ToEquipment = "press EquipmentButton";
	const string ToSettings = "click SettingsButton", ToGallery = "press GalleryButton";
	const string Gear = "Equipment/Panes/GearPane/GearCell(Clone)/", Util = "Equipment/Panes/UtilPane/UtilCell(Clone)/";

	// A returning player who made a profile after the tutorial (the third avatar), with these save fields.
	static GameRun Player(params object[] fields) {
		GameRun run = GameRun.ReturningPlayer();
		run.Save(PlayerStats.PLAYER_SAVE_KEY, text => {
			JObject save = JObject.Parse(text);
			save["PLAYER_AVATAR_INDEX"] = 2;
			save["PLAYER_AVATAR_IMAGE_NAME"] = "02";
			for (int i = 0; i + 1 < fields.Length; i += 2) {
				save[(string)fields[i]] = JToken.FromObject(fields[i + 1]);
			}
			return save.ToString();
		});
		return run;
	}

	static string Label(string show, string path) {
		return Labels(show, path).SingleOrDefault();
	}

	[Fact]
	public void TheNameAndAvatarChosenInTheProfileEditorAreSavedAndShownAfterARestart() {
		using (GameRun run = Player()) {
			string[] shows = Shows(run.Play("wait 3", ToProfile, "wait 3", "press EditProfileButton", "wait 3", "show",
				"submit NameInput  venkman ", "press AvatarSwipe", "drag AvatarSwipe -60 0", "release AvatarSwipe",
				"press AvatarSwipe", "drag AvatarSwipe -60 0", "release AvatarSwipe", "press AvatarSwipe", "drag AvatarSwipe 60 0",
				"release AvatarSwipe", "click ConfirmButton", "wait 3", "show"));
			// The editor starts from the profile (no name yet); confirming goes back to the profile.
			Assert.Equal("NEW RECRUIT", Label(shows[0], "ProfileCreation/NameInput/Label"));
			Assert.StartsWith("ProfileScene", shows[1]);
			Assert.Equal("VENKMAN", Label(shows[1], "Profile/Progress/Name"));
			JObject save = run.SavedPlayer();
			Assert.Equal(new object[] { "VENKMAN", "03", 3 },
				new object[] { (string)save["PLAYER_NAME"], (string)save["PLAYER_AVATAR_IMAGE_NAME"], (int)save["PLAYER_AVATAR_INDEX"] });

			// After a restart: shown again and offered for editing; an empty name is shown as the default one.
			shows = Shows(run.Play("wait 3", ToProfile, "wait 3", "show", "press EditProfileButton", "wait 3", "show",
				"submit NameInput", "click ConfirmButton", "wait 3", "show"));
			Assert.Equal("VENKMAN", Label(shows[0], "Profile/Progress/Name"));
			Assert.Equal("VENKMAN", Label(shows[1], "ProfileCreation/NameInput/Label"));
			Assert.Equal("NEW RECRUIT", Label(shows[2], "Profile/Progress/Name"));
			Assert.Equal("", (string)run.SavedPlayer()["PLAYER_NAME"]);
		}
	}

	[Fact]
	public void TheProfileShowsTheRankTheStatsAndTheWallet() {
		using (GameRun run = Player("PLAYER_CURRENCY", 1234, "PLAYER_PREMIUM_CURRENCY", 56, "PLAYER_EARNED_CURRENCY", 4000,
			"PLAYER_GHOSTS_FOUGHT", 5, "PLAYER_GHOSTS_CAPTURED", 3, "PLAYER_AVERAGE_ACCURACY", 350, "PLAYER_BEST_ACCURACY", 90,
			"PLAYER_QUICKEST_BATTLE", 3725, "PLAYER_UTILITIES_DEPLOYED", 4)) {
			// Three calls over, of 1, 1 and 2 stars: one star past the first rank's three.
			foreach (string uid in new[] { "1001", "1002", "1004" }) {
				run.Save(uid, old => "{\"progress\":1000,\"over\":true}");
			}
			string show = Shows(run.Play("wait 3", ToProfile, "wait 3", "show"))[0];
			string[] paths = { "Progress/LevelNumber", "Progress/LevelTitle", "Stats/AverageAccuracy", "Stats/BestAccuracy",
				"Stats/CallsCompleted", "Stats/GhostsCaptured", "Stats/GhostsEscaped", "Stats/GhostsFought", "Stats/QuickestBattle",
				"Stats/TotalCurrency", "Stats/UtilitiesDeployed", "Wallet/Cash", "Wallet/Bucks" };
			Assert.Equal(new[] { "02", "TRAINEE", "70%", "90%", "3", "3", "2", "5", "1Hr 2 min 5 sec", "4000 PC", "4", "1,234", "56" },
				paths.Select(path => Label(show, "Profile/" + path)));
		}
	}

	[Fact]
	public void GearIsUpgradedWithEnoughCashAndWithTooLittleTheFundsPaneLeadsToTheBank() {
		using (GameRun run = Player()) {
			string output = run.Play("wait 3", ToEquipment, "wait 3", "show", "click GearCell(Clone) 1", "click UpgradeButton 1", "wait 4",
				"show", "click UpgradeButton 1", "wait 1", "show", "click ContinueButton", "wait 2", "click ContinueButton",
				// The bank tab is open: tapping it again moves no pane (the cover that blocks taps while panes move stays off).
				"press BankTabButton", "click Panes");
			string[] shows = Shows(output);
			Assert.Equal(new[] { "ARMOR", "GUN NOZZLE", "PROTON PACK", "GHOST TRAP" }, Labels(shows[0], Gear + "Title"));
			Assert.Equal(new[] { "350", "500", "400", "300" }, Labels(shows[0], Gear + "Cost"));
			Assert.Equal("Upgrade health to 125HP", Labels(shows[0], Gear + "Stats")[0]);
			// Armor bought for 350 of the 500: the cell shows the next level's cost and stats.
			Assert.Equal("150", Label(shows[1], "Equipment/Wallet/Cash"));
			Assert.Equal(new[] { "700", "500", "400", "300" }, Labels(shows[1], Gear + "Cost"));
			Assert.Equal("Upgrade health to 150HP", Labels(shows[1], Gear + "Stats")[0]);
			Assert.Equal(2, (int)run.SavedPlayer()["Armor"]);
			Assert.Equal(new[] { "INSUFFICIENT FUNDS", "Visit the bank to get more cash" },
				new[] { Label(shows[2], "Equipment/FundsPane/Top"), Label(shows[2], "Equipment/FundsPane/Bottom") });
			Assert.Equal("150", Label(shows[2], "Equipment/Wallet/Cash"));
			Assert.Contains("ContinueButton has no enabled collider", output);
			Assert.Contains("Panes has no enabled collider", output);
		}
	}

	[Fact]
	public void TheLastLevelOfAnUpgradeHasNoCostAndNoUpgradeButton() {
		using (GameRun run = Player("PLAYER_CURRENCY", 2000, "Armor", 3)) {
			string output = run.Play("wait 3", ToEquipment, "wait 3", "click UpgradeButton 1", "wait 4", "show", "click UpgradeButton 4");
			string show = Shows(output)[0];
			Assert.Equal(new[] { "--", "500", "400", "300" }, Labels(show, Gear + "Cost"));
			Assert.Equal("600", Label(show, "Equipment/Wallet/Cash"));
			Assert.Contains("no active object UpgradeButton", output);
			Assert.Equal(4, (int)run.SavedPlayer()["Armor"]);
		}
	}

	// Loss counts listed "3,6,10": the prompt needs a battle lost since the last one and the escapes at a listed count.
	[Theory]
	[InlineData(3, true, true)]
	[InlineData(4, true, false)]
	[InlineData(3, false, false)]
	public void TheUpgradePromptShowsAfterALostBattleAtTheListedLossCounts(int escapes, bool lostSinceLastPrompt, bool shown) {
		using (GameRun run = Player("PLAYER_GHOSTS_FOUGHT", escapes, "PLAYER_PROMPT_AT_LOSS_COUNT", lostSinceLastPrompt)) {
			string[] shows = Shows(run.Play("wait 3", ToEquipment, "wait 3", "show", "click NoticeOkButton", "show"));
			Assert.Equal(shown ? "UPGRADE YOUR GEAR" : null, Label(shows[0], "Equipment/UpgradeNotice/Popup"));
			Assert.Null(Label(shows[1], "Equipment/UpgradeNotice/Popup"));
			JObject save = run.SavedPlayer();
			Assert.Equal(shown ? 1 : 0, (int)save["PLAYER_TOTAL_UPGRADE_PROMPTS_SHOWN"]);
			Assert.False((bool)save["PLAYER_PROMPT_AT_LOSS_COUNT"]);
		}
	}

	[Fact]
	public void UtilityPacksAreBoughtWithBucksAndALockedPackShowsItsUnlockLevel() {
		using (GameRun run = Player("PLAYER_PREMIUM_CURRENCY", 3)) {
			string[] shows = Shows(run.Play("wait 3", ToEquipment, "wait 3", "press UtilTabButton", "wait 2", "show",
				"click UtilCell(Clone) 1", "click BuyUtilButton 1", "wait 1", "show", "click BuyUtilButton 1", "wait 1", "show"));
			// Only the health pack is unlocked at the first rank; the others show their unlock level instead of a count.
			Assert.Equal(new[] { "1" }, Labels(shows[0], Util + "Count/Label"));
			Assert.Equal(new[] { "2", "3", "4" }, Labels(shows[0], Util + "Locked/UnlockLevel"));
			Assert.Equal(new[] { "2", "1" }, new[] { Label(shows[1], Util + "Count/Label"), Label(shows[1], "Equipment/Wallet/Bucks") });
			Assert.Equal(new[] { "2", "1" }, new[] { Label(shows[2], Util + "Count/Label"), Label(shows[2], "Equipment/Wallet/Bucks") });
			Assert.Equal("Visit the Bank to Purchase More Buster Bucks", Label(shows[2], "Equipment/FundsPane/Bottom"));
			JObject save = run.SavedPlayer();
			Assert.Equal(new[] { 2, 1 }, new[] { (int)save["Health"], (int)save["PLAYER_PREMIUM_CURRENCY"] });
		}
	}

	[Fact]
	public void TheBankSendsRealMoneyPacksToBillingWhichLeavesThemUnpaidAndConvertsBucksToCash() {
		using (GameRun run = Player()) {
			string output = run.Play("wait 3", ToEquipment, "wait 3", "press BankTabButton", "wait 2",
				"click BuyBankButton 1", "click BuyBankButton 1", "wait 1", "show", "click BuyBankButton 1", "wait 1",
				"click BuyBankButton 3", "wait 1", "show", "click BuyBankButton 4", "wait 1", "click OkButton", "wait 1", "click OkButton");
			string[] shows = Shows(output);
			// Each tap asks billing once; the button is dead until the (unpaid) answer, then works again.
			Assert.Equal(2, Regex.Matches(output, "IABAndroid: purchaseProduct bucks.10 ").Count);
			Assert.Equal(2, Regex.Matches(output, "purchaseFailedEvent bucks.10 ").Count);
			Assert.Single(Regex.Matches(output, "BuyBankButton has no enabled collider"));
			Assert.Equal(new[] { "500", "10" }, new[] { Label(shows[0], "Equipment/Wallet/Cash"), Label(shows[0], "Equipment/Wallet/Bucks") });
			// 5 bucks to 500 cash; the 20-buck conversion is refused with the one-button pane.
			Assert.Equal(new[] { "1,000", "5" }, new[] { Label(shows[1], "Equipment/Wallet/Cash"), Label(shows[1], "Equipment/Wallet/Bucks") });
			Assert.Single(Regex.Matches(output, "OkButton has no enabled collider"));
			JObject save = run.SavedPlayer();
			Assert.Equal(new[] { 1000, 5 }, new[] { (int)save["PLAYER_CURRENCY"], (int)save["PLAYER_PREMIUM_CURRENCY"] });
		}
	}

	[Fact]
	public void EachSettingTogglesAndIsSaved() {
		using (GameRun run = Player()) {
			string[] shows = Shows(run.Play("wait 3", ToSettings, "wait 3", "click MusicSwitch", "click SoundSwitch", "click VibrationSwitch",
				"click OfflineSwitch", "click AlertsSwitch", "click BackButton", "wait 3", "show"));
			Assert.StartsWith("MapScene", shows[0]);
			Assert.Equal("{\"vibrationOn\":false,\"sfxOn\":false,\"musicOn\":false,\"forceOfflineMode\":true,\"alerts\":false}",
				run.SavedPlayer()["PLAYER_SETTINGS"].ToString(Newtonsoft.Json.Formatting.None));
			run.Play("wait 3", ToSettings, "wait 3", "click MusicSwitch", "click OfflineSwitch");
			Assert.Equal("{\"vibrationOn\":false,\"sfxOn\":false,\"musicOn\":true,\"forceOfflineMode\":false,\"alerts\":false}",
				run.SavedPlayer()["PLAYER_SETTINGS"].ToString(Newtonsoft.Json.Formatting.None));
		}
	}

	[Fact]
	public void TheGalleryShowsEachCapturedGhostAndBackClearsTheNewMarks() {
		using (GameRun run = Player("PLAYER_GHOSTS_CAPTURED_NAMES", "Tank|Orb|Teleporter|Evader", "PLAYER_NEW_GHOSTS_CAPTURED_NAMES", "Tank")) {
			string[] shows = Shows(run.Play("wait 3", "show", ToGallery, "wait 3", "show", "click BackButton", "wait 3", "show",
				ToGallery, "wait 3", "show"));
			const string Badge = "HeadquartersMenu/GalleryButton/NewGalleryArrow";
			Assert.Equal("NEW", Label(shows[0], Badge));
			// Catalogue order, three to a row; only the tank is new.
			Assert.Equal(new[] { "ORB", "TELEPORTER", "TANK", "EVADER" },
				Regex.Matches(shows[1], "/GalleryRow\\(Clone\\)/Tile\\d/Name: (.*)").Select(m => m.Groups[1].Value));
			Assert.Equal(new[] { "NEW" }, Labels(shows[1], "Gallery/GalleryScroll/GalleryRow(Clone)/Tile3/New"));
			Assert.StartsWith("MapScene", shows[2]);
			Assert.Null(Label(shows[2], Badge));
			Assert.Empty(Regex.Matches(shows[3], "/New: "));
			Assert.Equal("", (string)run.SavedPlayer()["PLAYER_NEW_GHOSTS_CAPTURED_NAMES"]);
		}
	}
}

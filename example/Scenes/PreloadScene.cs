// The first scene (PreloadScene): PreloadManager, which routes the player, and the persistent managers every
// screen relies on, as children of one root kept across level loads (DontDestroyOnLoad). The managers' serialized
// data (upgrades, power-ups, missions, levels, packs, waves, difficulty rows, sounds, loading covers) is plain
// placeholder balance, sized for what the tests play.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every manager below is made when this scene loads, and most are made under one root, so they
/// outlive later scene loads.
/// </summary>
public static class PreloadScene {
	// Ghost names: a wave's `nm` is an index into this list (GhostNameEnum.Orb = 0).
	static readonly string[] Ghosts = { "Orb", "Teleporter", "Tank", "Evader", "StayPuft" };
	// GhostManager's sound-name suffix of each voice, by GhostGender (Female, Male, Boss).
	public static readonly string[] Voices = { "_F", "", "_SP" };
	/// <summary>
	/// The number of stat rows in each upgrade path built in Player; row i holds the values for
	/// index i, so armor's row 2 is 100 + 25 * 2 = 150 health.
	/// </summary>
	const int Levels = 5;
	// Difficulty rows per ghost type: the debug list offers levels 1-16.
	const int GhostLevels = 16;

	[Scene("PreloadScene")]
	static void Load() {
		GameObject root = Build.Object("PersistentManagers");
		// The root is marked before its children are added, and the marking still covers them
		// because they are parented under it.
		UnityEngine.Object.DontDestroyOnLoad(root);
		Build.Object("ManagerFactory", root).AddComponent<ManagerFactory>();
		Build.Object("SceneManager", root).AddComponent<SceneManager>();
		// The new player's first save (PlayerStats.Awake) holds the waves and the boss timer: these wake first.
		Waves(Build.Object("GhostWaveManager", root));
		// The boss appears after wave 1 and cycles every 240 seconds, which is four minutes.
		Build.Add<StayPuftStats>(Build.Object("StayPuftStats", root), "stayPuftAppearsAfterWave", 1, "cycleInSeconds", 240f);
		Player(Build.Object("Player", root, GOTagDefines.PLAYER_TAG));
		GameObject analytics = Build.Object("AnalyticsManager", root);
		Build.Object("SwrveComponent", analytics).AddComponent<SwrveComponent>();
		analytics.AddComponent<AnalyticsManager>();
		// The same Mission components go to MissionController here and to AchievementManager
		// below, so both managers share one set of objects.
		Mission[] missions = Missions(Build.Object("MissionController", root));
		Packs(Build.Object("PurchasableManager", root));
		Build.Object("QualitySettingsManager", root).AddComponent<QualitySettingsManager>();
		Build.Add<AchievementManager>(Build.Object("AchievementManager", root), "achievements", missions);
		Build.Object("AppraterController", root).AddComponent<AppraterController>();
		Build.Object("ChartBoostStarter", root).AddComponent<ChartBoostStarter>();
		Difficulty(Build.Object("DifficultyManager", root, GOTagDefines.DIFFICULTY_OBJECT_TAG));
		// The name arrays and colours are parallel. ghostNames and ghostDisplayNames follow
		// GhostNameEnum order, and each of the five levelNames takes the colour at the same index.
		// For example, LEGENDARY is paired with purple (0.6, 0, 1).
		Build.Add<GhostManager>(Build.Object("GhostManager", root, GOTagDefines.GHOST_MANAGER),
			"ghostNames", Ghosts,
			"ghostDisplayNames", new[] { "ORB", "TELEPORTER", "TANK", "EVADER", "GIANT" },
			"genderNames", Voices,
			"levelNames", new[] { "MILD", "MODERATE", "SEVERE", "EXTREME", "LEGENDARY" },
			"levelColours", new object[] { Color.green, new Color(1f, 1f, 0f, 1f), new Color(1f, 0.5f, 0f, 1f), Color.red, new Color(0.6f, 0f, 1f, 1f) });
		Build.Object("UnityHelper", root).AddComponent<UnityHelper>();
		Build.Object("InputTransformer", root).AddComponent<InputTransformer>();
		MenuSounds(Build.Object("MenusAudioManager", root, GOTagDefines.MENUS_AUDIO_MANAGER));
		Covers(Build.Object("TransitionUI", root, GOTagDefines.TRANSITION_UI));
		// PreloadManager has no parent, so unlike the managers it is not under the kept root. It
		// is added last, after every manager above already exists.
		Build.Object("PreloadManager").AddComponent<PreloadManager>();
	}

	// Health 100 (CommonStats' defaults); four upgrades of 4 levels each (the gear cell's level bar has four steps)
	// with their stat paths; four power-ups.
	static void Player(GameObject go) {
		go.AddComponent<CommonStats>();
		PlayerStats stats = go.AddComponent<PlayerStats>();
		// The new player starts with 500 petty cash and 10 buster bucks. The loss counts are given
		// as strings because the list field holds strings.
		Build.Set(stats, "currency", 500, "premiumCurrency", 10, "upgradePopupLossCount", new List<string> { "3", "6", "10" });
		// Each upgradeName here ("Proton Pack", "Trap", "Gun Nozzle", "Armor") is the same string
		// given to the matching path below and to mission 1013, so all of them must stay spelled
		// alike.
		Build.Set(stats.PlayerUpgrades, "upgradeLevels", new object[] {
			Upgrade("Proton Pack", "PROTON PACK", "Fire longer before the pack overheats.", 400, 800, 1600),
			Upgrade("Trap", "GHOST TRAP", "Pull weakened ghosts in faster.", 300, 600, 1200),
			Upgrade("Gun Nozzle", "GUN NOZZLE", "A stronger beam wears ghosts down sooner.", 500, 1000, 2000),
			Upgrade("Armor", "ARMOR", "Take more slime before going down.", 350, 700, 1400) });
		ArmorUpgradePath armor = new ArmorUpgradePath { upgradeName = "Armor" };
		GunNozzleUpgradePath gun = new GunNozzleUpgradePath { upgradeName = "Gun Nozzle" };
		ProtonPackUpgradePath pack = new ProtonPackUpgradePath { upgradeName = "Proton Pack" };
		TrapUpgradePath trap = new TrapUpgradePath { upgradeName = "Trap" };
		armor.armorStats = new ArmorUpgradePath.ArmorStats[Levels];
		gun.gunStats = new GunNozzleUpgradePath.GunNozzleStats[Levels];
		pack.protonPackStats = new ProtonPackUpgradePath.ProtonPackStats[Levels];
		trap.trapStats = new TrapUpgradePath.TrapStats[Levels];
		// The stats grow with each row. At i = 4 they give 200 armor health and 75 beam damage.
		// The pack reaches an overheat limit of 9 with 0.3 s recovery, and the trap's suck factor
		// reaches 2. At i = 0 both trap offsets are 0.
		for (int i = 0; i < Levels; i++) {
			armor.armorStats[i] = new ArmorUpgradePath.ArmorStats { armorHealth = 100 + 25 * i };
			gun.gunStats[i] = new GunNozzleUpgradePath.GunNozzleStats { beamDamage = 35f + 10f * i };
			pack.protonPackStats[i] = new ProtonPackUpgradePath.ProtonPackStats { overheatLimit = 5f + i, overheatRecoveryTime = 0.5f - 0.05f * i };
			trap.trapStats[i] = new TrapUpgradePath.TrapStats { ghostMovementOffset = 0.1f * i, ghostTimeOffset = 0.5f * i, accelMovementSpeed = 1f, SuckSpeedFactor = 1f + 0.25f * i };
		}
		Build.Set(stats, "armorUpgradePath", armor, "gunNozzleUpgradePath", gun, "protonPackUpgradePath", pack, "trapUpgradePath", trap);
		// These powerUpName values ("Health", "DoubleDamage", "Stun", "Bomb") match the names used
		// by the shop's purchase data and unlock levels in Packs.
		Build.Set(stats.PowerUps, "powerUpQuantities", new object[] {
			PowerUp("Health", "HEALTH PACK", "Restores full health.", "Patch up and keep busting."),
			PowerUp("DoubleDamage", "DOUBLE DAMAGE", "Doubles the beam's damage for a while.", "Cross the streams. Carefully."),
			PowerUp("Stun", "STASIS BEAM", "Freezes the ghost in place.", "Hold still, spook."),
			PowerUp("Bomb", "PROTON BOMB", "A blast that hurts every ghost in range.", "Clear the room.") });
	}

	/// <summary>
	/// maxLevel is one more than the number of costs, with one cost for each step up. Three costs
	/// give levels 1 to 4, and the item starts at level 1.
	/// </summary>
	static UpgradeLevels.UpgradeLevelStruct Upgrade(string name, string title, string description, params int[] costs) {
		return new UpgradeLevels.UpgradeLevelStruct { upgradeName = name, title = title, description = description, currentLevel = 1, maxLevel = costs.Length + 1, levelCosts = costs };
	}

	/// <summary>
	/// Every power-up starts with one held and caps at nine.
	/// </summary>
	static PlayerStats.PowerUpStruct PowerUp(string name, string title, string description, string flavour) {
		return new PlayerStats.PowerUpStruct { powerUpName = name, title = title, description = description, flavorText = flavour, powerUpAmount = 1, maxPowerUpAmount = 9 };
	}

	// One mission of each kind (numeric UIDs; the first three are tracked at first) and six player levels.
	static Mission[] Missions(GameObject go) {
		// The arguments after the title are stars, petty cash reward and maxProgress. The star
		// column adds up to 27. Mission 1009 times its busts over 86400 seconds, which is one day.
		// Mission 1013's nested ItemUpgradeDetails is built through Build.Nested, since its type
		// is declared inside ItemUpgradeMission.
		Mission[] missions = {
			Mission<BustNGhostsMission>(go, "1001", "BUST 3 GHOSTS", 1, 150, 3),
			Mission<EarnNPettyCashMission>(go, "1002", "EARN 1000 PETTY CASH", 1, 100, 1000),
			Mission<TakeNPhotosMission>(go, "1003", "TAKE 3 PHOTOS IN ONE BATTLE", 1, 100, 3),
			Mission<BustNGhostsMission>(go, "1004", "BUST 2 ORBS", 2, 250, 2, "ghostType", GhostNameEnum.Orb),
			Mission<BustNGhostsInRowMission>(go, "1005", "BUST 3 GHOSTS IN A ROW", 2, 300, 3),
			Mission<BustNGhostsNoOverheatMission>(go, "1006", "BUST 2 GHOSTS WITHOUT OVERHEATING", 2, 300, 2),
			Mission<BustNGhostsWithHealthMission>(go, "1007", "BUST A GHOST WITH 75% HEALTH LEFT", 2, 300, 1, "healthPercentValue", 75f),
			Mission<BustNGhostsWithStatsMission>(go, "1008", "BUST A GHOST WITH 80% ACCURACY", 3, 400, 1, "statsType", 0, "statValue", 80f),
			Mission<BustNGhostsInNTimeMission>(go, "1009", "BUST 3 GHOSTS IN ONE DAY", 3, 400, 3, "catchGhostsInSeconds", 86400f),
			Mission<BustNGhostsAtLocationsMission>(go, "1010", "BUST 2 GHOSTS AT HOTELS", 3, 500, 2, "bustingLocations", new[] { "Hotel" }),
			Mission<BustNGhostsInNTimeInDangerZoneMission>(go, "1011", "BUST 2 GHOSTS IN THE DANGER ZONE", 3, 500, 2),
			Mission<CompleteNGoToLocationMission>(go, "1012", "BUST 2 GHOSTS ON LOCATION", 3, 500, 2),
			Mission<ItemUpgradeMission>(go, "1013", "UPGRADE YOUR ARMOR TO LEVEL 2", 1, 200, 1,
				"upgrades", new object[] { Build.Nested(typeof(ItemUpgradeMission), "ItemUpgradeDetails", "upgradeName", "Armor", "upgradeLevel", 2) }) };
		string[] ranks = { "ROOKIE", "TRAINEE", "BUSTER", "SENIOR BUSTER", "VETERAN", "LEGEND" };
		// The stars to the next rank: the calls' 27 stars reach the last rank, and no rank needs more than the rank
		// display's 7.
		int[] stars = { 3, 4, 6, 7, 7, 7 };
		// stars is indexed by the same i as ranks, so it needs at least as many entries. Rank i
		// pays 250 * (i + 1) cash and i + 1 bucks, so LEGEND (i = 5) pays 1500 cash and 6 bucks.
		object[] levels = new object[ranks.Length];
		for (int i = 0; i < ranks.Length; i++) {
			levels[i] = Build.Set(new MissionController.LevelData(), "levelName", ranks[i], "starsToLevel", stars[i], "pettyCashReward", 250 * (i + 1), "busterBucksReward", i + 1);
		}
		Build.Add<MissionController>(go, "missions", missions, "playerLevels", levels);
		return missions;
	}

	/// <summary>
	/// The description repeats the title. The extra name/value pairs in more, such as ghostType or
	/// statValue, are set after the shared fields, so a key given there replaces the shared value.
	/// </summary>
	static T Mission<T>(GameObject parent, string uid, string title, int stars, int cash, float max, params object[] more) where T : Mission {
		T mission = Build.Add<T>(Build.Object("Mission " + uid, parent), "uID", uid, "title", title, "description", title,
			"stars", stars, "pettyCash", cash, "maxProgress", max);
		Build.Set(mission, more);
		return mission;
	}

	// Utility packs (buster bucks), buster buck packs (real money) and conversions, and each utility's unlock level.
	static void Packs(GameObject go) {
		// Each power-up pack names its item by the powerUpName used in Player. The two conversions
		// pay 100 and 125 cash per buck (500/5 and 2500/20), so the bigger one is the better rate.
		Build.Add<PurchasableManager>(go,
			"powerUpPurchasables", new object[] {
				Build.Set(new PurchasableManager.PowerUpPurchaseData(), "ID", "util.health.1", "powerUpName", "Health", "displayName", "HEALTH PACK", "quantity", 1, "cost", 2),
				Build.Set(new PurchasableManager.PowerUpPurchaseData(), "ID", "util.damage.1", "powerUpName", "DoubleDamage", "displayName", "DOUBLE DAMAGE", "quantity", 1, "cost", 3),
				Build.Set(new PurchasableManager.PowerUpPurchaseData(), "ID", "util.stun.3", "powerUpName", "Stun", "displayName", "STASIS BEAM x3", "quantity", 3, "cost", 5),
				Build.Set(new PurchasableManager.PowerUpPurchaseData(), "ID", "util.bomb.3", "powerUpName", "Bomb", "displayName", "PROTON BOMB x3", "quantity", 3, "cost", 8) },
			"busterBuckPurchasables", new object[] {
				Build.Set(new PurchasableManager.BusterBuckPurchaseData(), "ID", "bucks.10", "quantity", 10, "title", "HANDFUL OF BUCKS", "flavorText", "10 buster bucks"),
				Build.Set(new PurchasableManager.BusterBuckPurchaseData(), "ID", "bucks.50", "quantity", 50, "title", "STACK OF BUCKS", "flavorText", "50 buster bucks") },
			"busterBuckConversions", new object[] {
				Build.Set(new PurchasableManager.BusterBuckToPettyCashConversionData(), "ID", "convert.5", "busterBuckQuantity", 5, "pettyCashQuantity", 500, "title", "SMALL CONVERSION", "flavorText", "5 bucks for 500 cash"),
				Build.Set(new PurchasableManager.BusterBuckToPettyCashConversionData(), "ID", "convert.20", "busterBuckQuantity", 20, "pettyCashQuantity", 2500, "title", "BIG CONVERSION", "flavorText", "20 bucks for 2500 cash") },
			"unlockLevels", new object[] { Unlock("Health", 1), Unlock("DoubleDamage", 2), Unlock("Stun", 3), Unlock("Bomb", 4) });
	}

	/// <summary>
	/// The unlock level is paired with the power-up by name only.
	/// </summary>
	static PurchasableManager.PowerUpUnlockLevel Unlock(string name, int level) {
		return new PurchasableManager.PowerUpUnlockLevel { name = name, level = level };
	}

	// Three waves of three ghosts (GhostNameEnum index, difficulty level), each with its newspaper title.
	static void Waves(GameObject go) {
		// Each pair is (GhostNameEnum index, difficulty level). For example, the first wave is Orb
		// at level 0, Teleporter at level 0 and Tank at level 1. All levels used (0 to 4) fall
		// within the 16 difficulty rows.
		List<GhostWave> waves = new List<GhostWave> {
			Wave("GHOSTS SIGHTED DOWNTOWN", 0, 0, 1, 0, 2, 1),
			Wave("SPOOK WAVE HITS THE CITY", 3, 1, 2, 1, 1, 2),
			Wave("CITY UNDER SIEGE", 2, 2, 3, 3, 3, 4) };
		Build.Add<GhostWaveManager>(go, "waveList", waves);
	}

	static GhostWave Wave(string title, params int[] ghostAndLevel) {
		List<GhostLevelTuple> tuples = new List<GhostLevelTuple>();
		// The loop reads values two at a time. An odd trailing value is dropped, and no values
		// give an empty wave.
		for (int i = 0; i + 1 < ghostAndLevel.Length; i += 2) {
			tuples.Add(Build.Set(new GhostLevelTuple(), "ghostName", ghostAndLevel[i], "ghostLevel", ghostAndLevel[i + 1]));
		}
		return Build.Set(new GhostWave(), "newsPaperTitle", title, "ghostLevelTupleList", tuples);
	}

	// A row of DifficultyStats per ghost type (in GhostType order) and difficulty level; the boss swings at every
	// chance and pays its bonus at every level.
	static void Difficulty(GameObject go) {
		go.AddComponent<CommonStats>();
		go.AddComponent<DifficultyMultipliers>();
		// One entry is made per GhostType up to Size, and the entries are indexed by the type's
		// int value.
		object[] types = new object[(int)GhostType.Size];
		for (int type = 0; type < types.Length; type++) {
			object[] rows = new object[GhostLevels];
			bool boss = type == (int)GhostType.StayPuft;
			// The base health is 300 for the boss and 100 for every other type. Each level adds
			// 50, so row 15 has 1050 health for the boss and 850 for the others.
			int health = boss ? 300 : 100;
			for (int level = 0; level < GhostLevels; level++) {
				// The petty cash reward is 100 + 50 * level. Bucks use integer division, so level
				// 3 gives 1 + 3 / 2 = 2. Non-boss ghosts pay bucks only from row 3 on.
				rows[level] = Build.Set(new DifficultyStats(),
					"freeMotionFloating", new DifficultyStats.FreeMotionFloatingStats(),
					"freeMotionTravelling", new DifficultyStats.FreeMotionTravellingStats(),
					"freeMotionAttacking", new DifficultyStats.FreeMotionAttackingStats(),
					"trapping", new DifficultyStats.TrappingStats(),
					"idleStatsStayPuft", Build.Set(new DifficultyStats.IdleStateStatsStayPuft(), "attackChance", 100f),
					"attackingStatsStayPuft", new DifficultyStats.AttackingStateStatsStayPuft(),
					"hitReactStatsStayPuft", new DifficultyStats.HitReactStateStatsStayPuft(),
					"tauntReactStatsStayPuft", new DifficultyStats.TauntReactStateStatsStayPuft(),
					"maxHealth", health + 50 * level, "pettyCashReward", 100 + 50 * level,
					"busterBucksReward", 1 + level / 2, "hasBusterBucksReward", boss || level >= 3);
			}
			// ghostType is stored as the loop's int, so entry order and the enum values line up.
			types[type] = Build.Set(new DifficultyManager.GhostBehaviourDifficulties(), "ghostType", type, "difficultyStats", rows);
		}
		Build.Add<DifficultyManager>(go, "behaviourDifficultiesList", types);
	}

	// The menus' sounds: the menu music and every sound the menus play.
	static void MenuSounds(GameObject go) {
		// DOOR_CLOSE is also listed in the post-battle sounds. Each manager gets its own copy of
		// it to play.
		string[] names = { AudioManager.GB_MENU_SOUND, AudioManager.ECTO_1_INTRO, AudioManager.CASH_TRANSACTION, AudioManager.LEVEL_UP,
			AudioManager.CINEMATIC_IMPACT_FAST, AudioManager.CINEMATIC_IMPACT_SLOW, AudioManager.CANCEL_PURCHASE, AudioManager.MAKE_PURCHASE,
			AudioManager.DOOR_CLOSE, AudioManager.NO_BACK, AudioManager.GB_UI_08, AudioManager.GENERAL_CLICK, AudioManager.MARKER_SOUND,
			AudioManager.LOCKED_CALL, AudioManager.FIGHT_NOW_STAYPUFT, AudioManager.NO_POWERUP, AudioManager.NOTIFICATION_PULLDOWN,
			AudioManager.NOTIFICATION_PUSHUP, AudioManager.TELEPHONE, AudioManager.UPGRADE_CUE };
		BattleScene.Sounds(go, names, 1);
	}

	// The two loading covers: the logo (its main sprite reports the end of the fade in) and the vehicle, each with
	// three loading dots.
	static void Covers(GameObject go) {
		// Each cover pairs a background sprite with a foreground one. Only the logo cover's
		// foreground is a MainTransitionSprite.
		Build.Add<TransitionUIManager>(go,
			"logoTransitionSprites", new object[] { Cover<TransitionSprite>(go, "LogoBackground"), Cover<MainTransitionSprite>(go, "Logo") },
			"loadingDotsLogo", Dots(go, "LogoDot"),
			"ecto1TransitionSprites", new object[] { Cover<TransitionSprite>(go, "Ecto1Background"), Cover<TransitionSprite>(go, "Ecto1") },
			"loadingDotsEcto1", Dots(go, "Ecto1Dot"));
	}

	static T Cover<T>(GameObject parent, string name) where T : TransitionSprite {
		GameObject go = Build.Object(name, parent);
		// The sprite name comes from the lowercased object name, so "Ecto1Background" uses
		// "gb_loading_ecto1background".
		Build.Add<UISprite>(go, "spriteName", "gb_loading_" + name.ToLowerInvariant());
		return go.AddComponent<T>();
	}

	// Hidden until a cover animates them.
	static object[] Dots(GameObject parent, string name) {
		object[] dots = new object[3];
		for (int i = 0; i < dots.Length; i++) {
			// The dots are named with a 1-based suffix, for example LogoDot1 to LogoDot3.
			GameObject dot = Build.Object(name + (i + 1), parent);
			dots[i] = Build.Add<UISprite>(dot, "spriteName", "gb_loading_dot");
			dot.active = false;
		}
		return dots;
	}
}

// Stand-in for the Game Center plug-in's binding (its static API): no Game Center. authenticateLocalPlayer
// signs a player in at once; reportAchievement keeps each report (test-only list) as a GameCenterAchievement;
// showAchievements only prints. Each call prints one line.
using System;
using System.Collections.Generic;
using System.Globalization;

public class GameCenterBinding {
	// Test-only: every achievement report, in order.
	public static readonly List<GameCenterAchievement> ReportedAchievements = new List<GameCenterAchievement>();

	private static bool authenticated;

	public static bool isPlayerAuthenticated() {
		Console.WriteLine("GameCenterBinding: isPlayerAuthenticated -> " + authenticated);
		return authenticated;
	}

	public static void authenticateLocalPlayer() {
		authenticated = true;
		Console.WriteLine("GameCenterBinding: authenticateLocalPlayer (signed in)");
	}

	public static void reportAchievement(string identifier, float percent) {
		GameCenterAchievement achievement = new GameCenterAchievement();
		achievement.identifier = identifier;
		achievement.percentComplete = percent;
		achievement.completed = percent >= 100f;
		ReportedAchievements.Add(achievement);
		Console.WriteLine("GameCenterBinding: reportAchievement " + identifier + " "
			+ percent.ToString(CultureInfo.InvariantCulture) + "%");
	}

	public static void showAchievements() {
		Console.WriteLine("GameCenterBinding: showAchievements (" + ReportedAchievements.Count + " reports)");
	}
}

// Stand-in for the Game Center plug-in's binding (its static API): no Game Center. authenticateLocalPlayer
// signs a player in at once; reportAchievement and showAchievements only print.
// Each call prints one line.
using System;
using System.Globalization;

public class GameCenterBinding {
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
		Console.WriteLine("GameCenterBinding: reportAchievement " + identifier + " "
			+ percent.ToString(CultureInfo.InvariantCulture) + "%");
	}

	public static void showAchievements() {
		Console.WriteLine("GameCenterBinding: showAchievements");
	}
}

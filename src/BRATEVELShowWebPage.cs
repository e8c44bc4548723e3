/// <summary>
/// Opens the studio's web pages in the in-app web view.
/// </summary>
public class BRATEVELShowWebPage {
	
	private const string MORE_GAMES_URL = "https://studio.example/moregames";
	
	public static void ShowMoreGames() {
		EtceteraAndroid.showWebView(MORE_GAMES_URL);
	}
}

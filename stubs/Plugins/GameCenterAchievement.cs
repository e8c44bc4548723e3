// Stand-in for the Game Center plug-in's achievement record: an achievement's identifier, progress and completion.
public class GameCenterAchievement {
	public string identifier;
	public float percentComplete;
	public bool completed;
}

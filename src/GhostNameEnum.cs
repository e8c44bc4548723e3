/// <summary>
/// Ghost kinds as the waves store them: a value is an index into GhostManager.GhostNames, and its
/// name is the ghost's object name. NoName stands for any ghost and is no index.
/// </summary>
public enum GhostNameEnum {
	NoName = -1,
	Orb = 0
}

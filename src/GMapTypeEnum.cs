/// <summary>
/// Map types of the static maps API; the name is sent as the maptype parameter, and the first is
/// the default.
/// </summary>
public enum GMapTypeEnum {
	roadmap,
	satellite,
	terrain,
	hybrid
}

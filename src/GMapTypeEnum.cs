/// <summary>
/// Map types of the static maps API; the name is sent as the maptype parameter.
/// </summary>
public enum GMapTypeEnum {
	roadmap
}

/// <summary>
/// Shared constants.
/// </summary>
public static class Utils {
	
	public const float HalfPI = (float)(System.Math.PI / 2.0);
}

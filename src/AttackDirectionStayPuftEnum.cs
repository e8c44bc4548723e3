/// <summary>
/// The arm the boss attacks with; picked by casting a random 0 or 1, so the values are fixed.
/// </summary>
public enum AttackDirectionStayPuftEnum {
	Left = 0,
	Right = 1
}

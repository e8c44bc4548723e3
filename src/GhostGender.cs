/// <summary>
/// The voice set of a ghost; GhostManager turns it into the suffix of the ghost's sound names.
/// </summary>
public enum GhostGender {
	Female,
	Male,
	Boss
}

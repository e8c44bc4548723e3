/// <summary>
/// Enumerations for upgrades, ghost types and rotation fallback modes.
/// </summary>
public enum UpgradeNamesEnum
{
	ProtonPack,
	Trap,
	GunNozzle,
	Armor
}
public enum GhostType
{
	Teleporter,
	Tank,
	Evader,
	StayPuft,
	/// <summary>
	/// Takes the value 4, the count of members above it.
	/// </summary>
	Size
}
public enum RotationFallbackType
{
	RotationQuaternion,
	OrientationAndAcceleration,
	MagneticField
}

/*
 * Base for per-upgrade stat tables; each subclass turns a level into description text.
 */
using UnityEngine;

public abstract class UpgradePath 
{
	public string upgradeName = string.Empty;
	public abstract string GetStatsTextForLevel(int level);
}

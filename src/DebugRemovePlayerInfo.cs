/*
 * Debug button that deletes the PlayerPrefs entry stored under PlayerStats.PLAYER_SAVE_KEY.
 */
using UnityEngine;

public class DebugRemovePlayerInfo : MonoBehaviour
{
	void OnClick()
	{
	    PlayerPrefs.DeleteKey(PlayerStats.PLAYER_SAVE_KEY);
	}
}

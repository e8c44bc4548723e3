/*
 * Key strings for mission data: progress, the over flag, ghost-busted timestamps and the list of
 * tracked missions.
 */
using UnityEngine;

public class MissionDefines 
{
    public static readonly string MISSION_PROGRESS = "progress";
    public static readonly string MISSION_OVER = "over";
    public static readonly string MISSION_GHOST_BUSTED_TIMESTAMPS = "gbtime";
    public static readonly string MISSION_TRACKED_LIST = "missionTrackedList";

}

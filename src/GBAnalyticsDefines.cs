/*
 * Holds string keys for analytics properties in two groups, one prefixed UP_ and one prefixed EP_.
 */
using UnityEngine;

public class GBAnalyticsDefines : MonoBehaviour
{
    /// <summary>
    /// The string values are the keys that get stored, and several differ from their field names.
    /// For example, UP_TOTAL_GHOST_FOUGHT holds "Total_Ghosts_Fought" and UP_MISSIONS_COMPLETED
    /// holds "Total_Missions_Completed". Renaming a field leaves the key unchanged, but editing a
    /// value changes the key.
    /// </summary>
    public static readonly string UP_TOTAL_SESSIONS = "Total_Sessions";
    public static readonly string UP_TOTAL_MONEY_SPENT = "Total_Money_Spent";
    public static readonly string UP_TOTAL_TIME_PLAYED= "Total_Time_Played";
    /// <summary>
    /// The first launch date is split into three separate keys for day, month and year.
    /// </summary>
    public static readonly string UP_FIRST_LAUNCH_DAY = "First_Launch_Day";
    public static readonly string UP_FIRST_LAUNCH_MONTH = "First_Launch_Month";
    public static readonly string UP_FIRST_LAUNCH_YEAR = "First_Launch_Year";
    public static readonly string UP_PLAYER_LEVEL = "Player_Level";
    public static readonly string UP_TOTAL_GHOST_FOUGHT = "Total_Ghosts_Fought";
    public static readonly string UP_TOTAL_GHOST_DEFEATED = "Total_Ghosts_Defeated";
    public static readonly string UP_MISSIONS_COMPLETED = "Total_Missions_Completed";
    /// <summary>
    /// Fought and defeated counts are kept as separate keys for each ghost kind: evader,
    /// teleporter, tank and the StayPuft entry.
    /// </summary>
    public static readonly string UP_GHOST_DEFEATED_EVADER = "Ghosts_Defeated_Evader";
    public static readonly string UP_GHOST_FOUGHT_EVADER = "Ghosts_Fought_Evader";
    public static readonly string UP_GHOST_DEFEATED_TELEPORTER = "Ghosts_Defeated_Teleporter";
    public static readonly string UP_GHOST_FOUGHT_TELEPORTER = "Ghosts_Fought_Teleporter";
    public static readonly string UP_GHOST_DEFEATED_TANK = "Ghosts_Defeated_Tank";
    public static readonly string UP_GHOST_FOUGHT_TANK = "Ghosts_Fought_Tank";
    public static readonly string UP_GHOST_DEFEATED_STAYPUFT = "Ghosts_Defeated_StayPuft";
    public static readonly string UP_GHOST_FOUGHT_STAYPUFT = "Ghosts_Fought_StayPuft";
    public static readonly string UP_TOTAL_BB_EARNED = "Total_BB_Earned";
    public static readonly string UP_TOTAL_PC_EARNED = "Total_PC_Earned";

    public static readonly string UP_COMMUNITY_YOUTUBE = "Community_Youtube";
    public static readonly string UP_COMMUNITY_TWITTER = "Community_Twitter";
    public static readonly string UP_COMMUNITY_FACEBOOK = "Community_Facebook";
    public static readonly string UP_FEATURE_GALLERY = "Feature_Gallery";
    /// <summary>
    /// The field name and the stored key differ here.
    /// </summary>
    public static readonly string UP_APPLICATION_HACKED = "IsHackedDevice";
    public static readonly string UP_WAVE_REACHED = "WaveReached";
    public static readonly string UP_TOTAL_EQUIPMENT_ARMOUR_PURCHASED = "Total_Equipment_Armour_Purchased";
    public static readonly string UP_TOTAL_EQUIPMENT_GUNNOZZLE_PURCHASED = "Total_Equipment_GunNozzle_Purchased";
    public static readonly string UP_TOTAL_EQUIPMENT_PROTONPACK_PURCHASED = "Total_Equipment_ProtonPack_Purchased";
    public static readonly string UP_TOTAL_EQUIPMENT_TRAP_PURCHASED = "Total_Equipment_Trap_Purchased";
    /// <summary>
    /// Both upgrade-notice keys use the field spelling UPGADENOTICES, while their values spell it
    /// out in full.
    /// </summary>
    public static readonly string UP_TOTAL_EQUIPMENT_UPGADENOTICES_BEFORE_OK = "Total_Equipment_UpgradeNotices_Before_Ok_Pressed";
    public static readonly string UP_TOTAL_EQUIPMENT_UPGADENOTICES_SHOWN = "Total_Equipment_UpgradeNotices_Seen";

    /// <summary>
    /// Unlike the UP_ group, these values carry no Total_ prefix, and the armour key's value is
    /// spelled "Armor".
    /// </summary>
    public static readonly string EP_POWERUPS_USED = "PowerupsUsed";
    public static readonly string EP_ARMOUR_LEVEL = "Armor";
    public static readonly string EP_GUNNOZZLE_LEVEL = "Gunnozzle";
    public static readonly string EP_PROTONPACK_LEVEL = "ProtonPack";
    public static readonly string EP_TRAP_LEVEL = "Trap";    
    public static readonly string EP_MIN_PLAYED = "MinutesPlayed";    
    public static readonly string EP_STASIS_USED = "StasisUsed";
    public static readonly string EP_BOMBS_USED = "BombUsed";


}

/*
 * Scene name strings; each must match a scene name in the project's build for a load by name to
 * find it.
 */
using UnityEngine;

public class SceneNameDefines 
{
    public static readonly string FIRE_HALL_SCENE = "FireHallScene";

    public static readonly string MAP_SCENE = "MapScene";
    
    public static readonly string BATTLE_SCENE = "BattleScene";
    
    /// <summary>
    /// The tutorial battle has its own scene, separate from BATTLE_SCENE.
    /// </summary>
    public static readonly string BATTLE_SCENE_TUTORIAL = "BattleSceneTutorial";
    
    public static readonly string POST_BATTLE_SCENE = "PostBattleScene";
    
    public static readonly string PRE_BATTLE_LOADING_SCENE = "PreBattleLoadingScene";

    /// <summary>
    /// Unlike the other values, this one has no Scene suffix.
    /// </summary>
    public static readonly string STATIC_MAP_ASYNC_LOADER = "StaticMapAsyncLoader";

    /// <summary>
    /// The value's word order differs from the constant: CreateProfileScene.
    /// </summary>
    public static readonly string PROFILE_CREATION_SCENE = "CreateProfileScene";

    public static readonly string EQUIPMENT_SCENE = "EquipmentScene";

    public static readonly string MISSION_SCENE = "MissionScene";

    public static readonly string TRANSITION_SCENE = "TransitionScene";

    public static readonly string PROFILE_SCENE = "ProfileScene";

    public static readonly string SETTINGS_SCENE = "SettingsScene";

    public static readonly string GALLERY_SCENE = "GalleryScene";

    public static readonly string BEST_EXPERIENCE_SCENE = "BestExperienceScene";
}

/*
 * Names of particular scene game objects, kept together so lookups by name share one spelling,
 * plus LogError, which reports that a given name no longer matches an object.
 */
using UnityEngine;

public sealed class GONameDefines 
{
    public static readonly string CAPSULE_LIGHT_NAME = "FX_GhostCapture_Lightning";

    public static readonly string FX_STUN_SPARKS_NAME = "FX_Stun_Sparks";

    public static readonly string FX_GUN_SPARKS_NAME = "FX_Target_Sparks";

    public static readonly string FX_COLLATERAL_SPARKS_NAME = "Collateral_Damage";

    public static readonly string PARTICLES_LIGH_BEAM = "Light_Beams";

    public static readonly string DIRECTION_CONTROL_NAME = "DirectionControl";

    public static readonly string LIGHTNING_BEAM = "LightningUPBeam";

    /// <summary>
    /// Differs from GOTagDefines.MAIN_SCENE, whose tag value has no space.
    /// </summary>
    public static readonly string MAIN_SCENE = "Main Scene";

    public static readonly string GUN_BEAM_ANIM = "BeamCycles_05";

    public static readonly string BATTLE_UI_NAME = "Battle UI";

    /// <summary>
    /// Only logs the name with a fixed message; it does not throw.
    /// </summary>
    public static void LogError(string name)
    {
        Debug.LogError(name + " name of the game object has changed, reference is not set properly. Fix it now! ");
    }
}

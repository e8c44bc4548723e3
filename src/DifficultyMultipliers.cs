/*
 * Holds per-ghost-type difficulty multipliers and refreshes them from remote item parameters. Each
 * multiplier is a float array indexed by the integer value of a GhostType. All the public getters
 * read the slot chosen by CurrentType, so callers set CurrentType first and then read. Values
 * start at 1.0, or at what the Inspector serialized, and are loaded once in Start and again
 * whenever AnalyticsManager raises ItemsConfigurationUpdated. Loading walks every ghost type,
 * fetches one JSON object per type, and overwrites only the fields that are present and parse as
 * numbers, raising negatives to zero.
 */
using UnityEngine;
using System.Globalization;

// This class contains difficulty multipliers for the game
public class DifficultyMultipliers : MonoBehaviour
{
  // Resources and variables parser
  #region Private Members
  private const string AB_DIFFICULTY_MULTIPLIERS_PREFIX = "DIFFICULTY.MULTIPLIERS.";
  /// <summary>
  /// These are field names looked up inside each per-type JSON object, and each key feeds exactly
  /// one array below. For example, EXTRAREWARDS.BB feeds busterBucksRewardMultiplier and
  /// EXTRAREWARDS.PC feeds pettyCashRewardMultiplier. Changing a constant's text changes which
  /// remote field is read.
  /// </summary>
  private const string AB_HP = "HP";
  private const string AB_ATTACK_FREQUENCY = "ATTACK.FREQUENCY";
  private const string AB_ATTACK_DAMAGE = "ATTACK.DAMAGE";
  private const string AB_ACCELERATION = "ACCELERATION";
  private const string AB_FLOAT_TIME = "FLOAT.TIME";
  private const string AB_TELEPORT_TIME = "TELEPORT.TIME";
  private const string AB_CIRCLE_HEIGHT = "CIRCLE.HEIGHT";
  private const string AB_ANGLE_RANGE = "ANGLE.RANGE";
  private const string AB_TOTAL_TRAP_TIME = "TOTAL.TRAP.TIME";
  private const string AB_CAPTURE_GHOST_SPEED = "CAPTURE.GHOST.SPEED";
  private const string AB_CAPTURE_GHOST_ACCEL = "CAPTURE.GHOST.ACCEL";
  private const string AB_EXTRAREWARDS_BB = "EXTRAREWARDS.BB";
  private const string AB_EXTRAREWARDS_PC = "EXTRAREWARDS.PC";

  // Parameters used in SP
  private const string AB_ATTACK_CHANCE_SP = "ATTACK.CHANCE";
  /// <summary>
  /// These keys are read from the same per-type object as the keys above, in the same pass of
  /// ResourcesUpdated, and are stored at the same index i.
  /// </summary>
  private const string AB_DAMAGE_HIGH_ATTACK_SP = "DAMAGE.HIGH.ATTACK";
  private const string AB_DAMAGE_LOW_ATTACK_SP = "DAMAGE.LOW.ATTACK";
  private const string AB_DAMAGE_HIGH_IDLE_SP = "DAMAGE.HIGH.IDLE";
  private const string AB_DAMAGE_LOW_IDLE_SP = "DAMAGE.LOW.IDLE";
  private const string AB_DAMAGE_HIGH_HIT_REACT_SP = "DAMAGE.HIGH.HIT.REACT";
  private const string AB_DAMAGE_LOW_HIT_REACT_SP = "DAMAGE.LOW.HIT.REACT";
  private const string AB_DAMAGE_HIGH_TAUNT_REACT_SP = "DAMAGE.HIGH.TAUNT.REACT";
  private const string AB_DAMAGE_LOW_TAUNT_REACT_SP = "DAMAGE.LOW.TAUNT.REACT";
  private const string AB_DAMAGE_TIME_BLOCK_SP = "DAMAGE.TIME.BLOCK";
  private const string AB_RECOVERY_TIME_SP = "RECOVERY.TIME";
  #endregion
  
  // Singleton property
  #region Singleton
  private static DifficultyMultipliers s_Instance;
  /// <summary>
  /// Returns the component registered by the most recent Awake. If none has run, it logs an error
  /// and still returns null, so a caller running in its own Awake may get null, depending on script
  /// execution order.
  /// </summary>
  public static DifficultyMultipliers Instance
  {
    get
    {
      // Unity's overloaded equality also reports a destroyed component as null, so this check
      // fires both before setup and after the registered object has been destroyed.
      if (s_Instance == null)
      {
        Debug.LogError("You are trying to access the difficulty multipliers " +
          "before they are set up!");
      }
      return s_Instance;
    }
  }
  #endregion

  // Multipliers variables
  #region Internal Members
  [SerializeField] private float[] hpMultiplier = new float[4] { 1.0f, 1.0f, 1.0f, 1.0f };
  /// <summary>
  /// Each array holds one multiplier per ghost type, indexed by (int)GhostType, and the 1.0
  /// defaults apply until a remote value arrives. Because the arrays are serialized, Inspector
  /// values replace these initializers. An array resized there to fewer than (int)GhostType.Size
  /// entries makes both the getters and ResourcesUpdated throw IndexOutOfRangeException.
  /// </summary>
  [SerializeField] private float[] attackFrequencyMultiplier = new float[4] { 1.0f, 1.0f, 1.0f, 1.0f };
  [SerializeField] private float[] attackDamageMultiplier = new float[4] { 1.0f, 1.0f, 1.0f, 1.0f };
  [SerializeField] private float[] accelerationMultiplier = new float[4] { 1.0f, 1.0f, 1.0f, 1.0f };
  [SerializeField] private float[] floatTimeMultiplier = new float[4] { 1.0f, 1.0f, 1.0f, 1.0f };
  [SerializeField] private float[] teleportTimeMultiplier = new float[4] { 1.0f, 1.0f, 1.0f, 1.0f };
  [SerializeField] private float[] circleHeightMultiplier = new float[4] { 1.0f, 1.0f, 1.0f, 1.0f };
  [SerializeField] private float[] angleRangeMultiplier = new float[4] { 1.0f, 1.0f, 1.0f, 1.0f };
  [SerializeField] private float[] totalTrapTimeMultiplier = new float[4] { 1.0f, 1.0f, 1.0f, 1.0f };
  [SerializeField] private float[] captureGhostSpeedMultiplier = new float[4] { 1.0f, 1.0f, 1.0f, 1.0f };
  [SerializeField] private float[] captureGhostAccelMultiplier = new float[4] { 1.0f, 1.0f, 1.0f, 1.0f };
  [SerializeField] private float[] pettyCashRewardMultiplier = new float[4] { 1.0f, 1.0f, 1.0f, 1.0f };
  [SerializeField] private float[] busterBucksRewardMultiplier = new float[4] { 1.0f, 1.0f, 1.0f, 1.0f };

  // SP multipliers
  [SerializeField] private float[] attackChanceMultiplierSP = new float[4] { 1.0f, 1.0f, 1.0f, 1.0f };
  /// <summary>
  /// The SP arrays follow the same layout and loading rules: one slot per ghost type, a default of
  /// 1.0, and an overwrite only by a successfully parsed remote value.
  /// </summary>
  [SerializeField] private float[] damageHighAttackMultiplierSP = new float[4] { 1.0f, 1.0f, 1.0f, 1.0f };
  [SerializeField] private float[] damageLowAttackMultiplierSP = new float[4] { 1.0f, 1.0f, 1.0f, 1.0f };
  [SerializeField] private float[] damageHighIdleMultiplierSP = new float[4] { 1.0f, 1.0f, 1.0f, 1.0f };
  [SerializeField] private float[] damageLowIdleMultiplierSP = new float[4] { 1.0f, 1.0f, 1.0f, 1.0f };
  [SerializeField] private float[] damageHighHitReactMultiplierSP = new float[4] { 1.0f, 1.0f, 1.0f, 1.0f };
  [SerializeField] private float[] damageLowHitReactMultiplierSP = new float[4] { 1.0f, 1.0f, 1.0f, 1.0f };
  [SerializeField] private float[] damageHighTauntReactMultiplierSP = new float[4] { 1.0f, 1.0f, 1.0f, 1.0f };
  [SerializeField] private float[] damageLowTauntReactMultiplierSP = new float[4] { 1.0f, 1.0f, 1.0f, 1.0f };
  [SerializeField] private float[] damageTimeBlockMultiplierSP = new float[4] { 1.0f, 1.0f, 1.0f, 1.0f };
  [SerializeField] private float[] recoveryTimeMultiplierSP = new float[4] { 1.0f, 1.0f, 1.0f, 1.0f };
  
  /// <summary>
  /// This selector is shared by every getter. It starts at Evader, so reads made before anything
  /// assigns CurrentType use the Evader slot.
  /// </summary>
  private GhostType currentType = GhostType.Evader;
  #endregion

  /// <summary>
  /// Assigning a type reloads nothing; it only moves every getter to another index of the already
  /// loaded arrays. For example, after assigning a type whose integer value is 2, GetHPMultiplier
  /// returns hpMultiplier[2].
  /// </summary>
  public GhostType CurrentType
  {
    get { return currentType; }
    set { currentType = value; }
  }

  #region MonoBehaviour
  private void Awake()
  {
    // Registration happens in Awake, so the Start methods of objects present at scene load can
    // already reach Instance. If two of these components exist, the one whose Awake ran last is
    // kept.
    s_Instance = this;
    // Subscribing before the first load in Start means any configuration update raised from this
    // point on re-runs the full parse.
    AnalyticsManager.ItemsConfigurationUpdated += ResourcesUpdated;
  }
  
  private void Start()
  {
    // Loads once at startup, so the arrays reflect whatever AnalyticsManager returns at this point
    // even if no update event is raised later.
    ResourcesUpdated();
  }

  private void OnDestroy()
  {
    // The event is reached through the type, so it keeps a reference to this handler until the
    // handler is removed. Removing it here stops a destroyed component from being called on later
    // updates.
    AnalyticsManager.ItemsConfigurationUpdated -= ResourcesUpdated;
  }
  #endregion

  #region Public methods
  /// <summary>
  /// Every getter follows this pattern: no range or null check, just the slot for CurrentType. An
  /// enum value at or beyond the array length therefore throws IndexOutOfRangeException.
  /// </summary>
  public float GetHPMultiplier()
  {
    return this.hpMultiplier[(int)this.currentType];
  }

  public float GetAttackFrequencyMultiplier()
  {
    return this.attackFrequencyMultiplier[(int)this.currentType];
  }

  public float GetAttackDamageMultiplier()
  {
    return this.attackDamageMultiplier[(int)this.currentType];
  }

  public float GetAccelerationMultiplier()
  {
    return this.accelerationMultiplier[(int)this.currentType];
  }

  public float GetFloatTimeMultiplier()
  {
    return this.floatTimeMultiplier[(int)this.currentType];
  }

  public float GetTeleportTimeMultiplier()
  {
    return this.teleportTimeMultiplier[(int)this.currentType];
  }

  public float GetCircleHeightMultiplier()
  {
    return this.circleHeightMultiplier[(int)this.currentType];
  }

  public float GetAngleRangeMultiplier()
  {
    return this.angleRangeMultiplier[(int)this.currentType];
  }
  
  public float GetTotalTrapTimeMultiplier()
  {
    return this.totalTrapTimeMultiplier[(int)this.currentType];
  }
  
  public float GetCaptureGhostSpeedMultiplier()
  {
    return this.captureGhostSpeedMultiplier[(int)this.currentType];
  }

  public float GetCaptureGhostAccelMultiplier()
  {
    return this.captureGhostAccelMultiplier[(int)this.currentType];
  }
  
  /// <summary>
  /// Reads the array fed by EXTRAREWARDS.BB.
  /// </summary>
  public float GetBusterBucksRewardMultiplier()
  {
    return this.busterBucksRewardMultiplier[(int)this.currentType];
  }
  
  /// <summary>
  /// Reads the array fed by EXTRAREWARDS.PC.
  /// </summary>
  public float GetPettyCashRewardMultiplier()
  {
    return this.pettyCashRewardMultiplier[(int)this.currentType];
  }

  /// <summary>
  /// The SP getters use the same CurrentType index as the others, so one assignment of CurrentType
  /// selects both groups at once.
  /// </summary>
  public float GetAttackChanceMultiplierSP()
  {
    return this.attackChanceMultiplierSP[(int)this.currentType];
  }

  public float GetDamageHighAttackMultiplierSP()
  {
    return this.damageHighAttackMultiplierSP[(int)this.currentType];
  }

  public float GetDamageLowAttackMultiplierSP()
  {
    return this.damageLowAttackMultiplierSP[(int)this.currentType];
  }

  public float GetDamageHighIdleMultiplierSP()
  {
    return this.damageHighIdleMultiplierSP[(int)this.currentType];
  }

  public float GetDamageLowIdleMultiplierSP()
  {
    return this.damageLowIdleMultiplierSP[(int)this.currentType];
  }

  public float GetDamageHighHitReactMultiplierSP()
  {
    return this.damageHighHitReactMultiplierSP[(int)this.currentType];
  }

  public float GetDamageLowHitReactMultiplierSP()
  {
    return this.damageLowHitReactMultiplierSP[(int)this.currentType];
  }

  public float GetDamageHighTauntReactMultiplierSP()
  {
    return this.damageHighTauntReactMultiplierSP[(int)this.currentType];
  }

  public float GetDamageLowTauntReactMultiplierSP()
  {
    return this.damageLowTauntReactMultiplierSP[(int)this.currentType];
  }

  public float GetDamageTimeBlockMultiplierSP()
  {
    return this.damageTimeBlockMultiplierSP[(int)this.currentType];
  }

  /// <summary>
  /// Like the other getters, this one reflects the most recent successful parse for the selected
  /// type, or the default when none has happened.
  /// </summary>
  public float GetRecoveryTimeMultiplierSP()
  {
    return this.recoveryTimeMultiplierSP[(int)this.currentType];
  }
  #endregion

  #region Private methods
  /// <summary>
  /// Update the difficulty multipliers
  /// </summary>
  private void ResourcesUpdated()
  {
    // Four keys are read, "DIFFICULTY.MULTIPLIERS.0" to "DIFFICULTY.MULTIPLIERS.3", and index i
    // also indexes every multiplier array. The bound must match both the array lengths and the
    // GhostType values the getters cast to an index.
    for (int i = 0; i < (int)GhostType.Size; ++i)
    {
      // Get the json object
      JSONObject difficultyMultipliersObject = AnalyticsManager.GetItemParams(AB_DIFFICULTY_MULTIPLIERS_PREFIX + i);
      // A missing object for one type only logs a warning. That type keeps all its current values,
      // and the loop continues with the next index, so one absent key does not block the other
      // types.
      if (difficultyMultipliersObject == null)
        Debug.LogWarning("The difficulty multipliers resource does not exist.");
      else
      {
        // Get HP multiplier that is greater than zero
        JSONObject HPObject = difficultyMultipliersObject.GetField (AB_HP);
        // An absent field leaves hpMultiplier[i] as it was, which is either the serialized default
        // or the value from an earlier update.
        if (HPObject != null) 
        {
          float HPParam;
          // Remote values are written with a dot decimal, so they are read with the invariant
          // culture on any device. A string that fails to parse leaves the old value in place.
          bool succeeded = float.TryParse (JSONObject.GetString(HPObject), NumberStyles.Float, CultureInfo.InvariantCulture, out HPParam);
          // Clamp uses the parsed value as its own maximum, so it only raises negatives to zero:
          // "1.25" stores 1.25, "0" stores 0 and "-0.5" stores 0. A string that fails to parse,
          // such as "abc", writes nothing.
          if (succeeded) 
            this.hpMultiplier[i] = Mathf.Clamp(HPParam, 0.0f, HPParam);
        }

        // Get attack frequency multiplier that is greater than zero
        JSONObject attackFreqObject = difficultyMultipliersObject.GetField (AB_ATTACK_FREQUENCY);
        // Each block from here repeats the HP steps for its own key and array. The fields are
        // independent, so a bad value in one does not stop the rest of the object from loading.
        if (attackFreqObject != null) 
        {
          float attackFreqParam;
          bool succeeded = float.TryParse (JSONObject.GetString(attackFreqObject), NumberStyles.Float, CultureInfo.InvariantCulture, out attackFreqParam);
          if (succeeded) 
            this.attackFrequencyMultiplier[i] = Mathf.Clamp(attackFreqParam, 0.0f, attackFreqParam);
        }

        // Get attack damage multiplier that is greater than zero
        JSONObject attackDmgObject = difficultyMultipliersObject.GetField (AB_ATTACK_DAMAGE);
        if (attackDmgObject != null) 
        {
          float attackDmgParam;
          bool succeeded = float.TryParse (JSONObject.GetString(attackDmgObject), NumberStyles.Float, CultureInfo.InvariantCulture, out attackDmgParam);
          // For example, "2" under ATTACK.DAMAGE sets attackDamageMultiplier[i] to 2 for the type
          // at index i only; the other types keep their own values.
          if (succeeded) 
            this.attackDamageMultiplier[i] = Mathf.Clamp(attackDmgParam, 0.0f, attackDmgParam);
        }

        // Get acceleration multiplier that is greater than zero
        JSONObject accelObject = difficultyMultipliersObject.GetField (AB_ACCELERATION);
        if (accelObject != null) 
        {
          float accelParam;
          bool succeeded = float.TryParse (JSONObject.GetString(accelObject), NumberStyles.Float, CultureInfo.InvariantCulture, out accelParam);
          // NumberStyles.Float accepts exponent forms, so "1e-1" parses to 0.1 here.
          if (succeeded) 
            this.accelerationMultiplier[i] = Mathf.Clamp(accelParam, 0.0f, accelParam);
        }

        // Get float time multiplier that is greater than zero
        JSONObject floatTimeObject = difficultyMultipliersObject.GetField (AB_FLOAT_TIME);
        if (floatTimeObject != null) 
        {
          float floatTimeParam;
          bool succeeded = float.TryParse (JSONObject.GetString(floatTimeObject), NumberStyles.Float, CultureInfo.InvariantCulture, out floatTimeParam);
          // NumberStyles.Float allows leading and trailing whitespace, so " 0.8 " stores 0.8. It
          // does not allow thousands separators, so "1,000" fails and leaves the old value.
          if (succeeded) 
            this.floatTimeMultiplier[i] = Mathf.Clamp(floatTimeParam, 0.0f, floatTimeParam);
        }

        // Get teleport time multiplier that is greater than zero
        JSONObject teleportTimeObject = difficultyMultipliersObject.GetField (AB_TELEPORT_TIME);
        if (teleportTimeObject != null) 
        {
          float teleportTimeParam;
          bool succeeded = float.TryParse (JSONObject.GetString(teleportTimeObject), NumberStyles.Float, CultureInfo.InvariantCulture, out teleportTimeParam);
          // TryParse sets the local to 0 when parsing fails, but the local is only used when
          // succeeded is true, so a failed parse never writes that 0.
          if (succeeded) 
            this.teleportTimeMultiplier[i] = Mathf.Clamp(teleportTimeParam, 0.0f, teleportTimeParam);
        }

        // Get circle height multiplier that is greater than zero
        JSONObject circleHgtObject = difficultyMultipliersObject.GetField (AB_CIRCLE_HEIGHT);
        if (circleHgtObject != null) 
        {
          float circleHgtParam;
          bool succeeded = float.TryParse (JSONObject.GetString(circleHgtObject), NumberStyles.Float, CultureInfo.InvariantCulture, out circleHgtParam);
          // Zero is stored rather than rejected, so "0" sets circleHeightMultiplier[i] to 0.
          if (succeeded) 
            this.circleHeightMultiplier[i] = Mathf.Clamp(circleHgtParam, 0.0f, circleHgtParam);
        }

        // Get angle range multiplier that is greater than zero
        JSONObject angleRangeObject = difficultyMultipliersObject.GetField (AB_ANGLE_RANGE);
        if (angleRangeObject != null) 
        {
          float angleRangeParam;
          bool succeeded = float.TryParse (JSONObject.GetString(angleRangeObject), NumberStyles.Float, CultureInfo.InvariantCulture, out angleRangeParam);
          if (succeeded) 
            this.angleRangeMultiplier[i] = Mathf.Clamp(angleRangeParam, 0.0f, angleRangeParam);
        }
        
        // Get total trap time multiplier that is greater than zero
        JSONObject totalTrapTimeObject = difficultyMultipliersObject.GetField (AB_TOTAL_TRAP_TIME);
        if (totalTrapTimeObject != null) 
        {
          float totalTrapTimeParam;
          bool succeeded = float.TryParse (JSONObject.GetString(totalTrapTimeObject), NumberStyles.Float, CultureInfo.InvariantCulture, out totalTrapTimeParam);
          if (succeeded) 
            this.totalTrapTimeMultiplier[i] = Mathf.Clamp(totalTrapTimeParam, 0.0f, totalTrapTimeParam);
        }
        
        // Get capture ghost speed multiplier that is greater than zero
        JSONObject captureGhostSpeedObject = difficultyMultipliersObject.GetField (AB_CAPTURE_GHOST_SPEED);
        if (captureGhostSpeedObject != null) 
        {
          float captureGhostSpeed;
          bool succeeded = float.TryParse (JSONObject.GetString(captureGhostSpeedObject), NumberStyles.Float, CultureInfo.InvariantCulture, out captureGhostSpeed);
          if (succeeded) 
            this.captureGhostSpeedMultiplier[i] = Mathf.Clamp(captureGhostSpeed, 0.0f, captureGhostSpeed);
        }
        
        // Get capture ghost acceleration multiplier that is greater than zero
        JSONObject captureGhostAccelObject = difficultyMultipliersObject.GetField (AB_CAPTURE_GHOST_ACCEL);
        if (captureGhostAccelObject != null) 
        {
          float captureGhostAccel;
          bool succeeded = float.TryParse (JSONObject.GetString(captureGhostAccelObject), NumberStyles.Float, CultureInfo.InvariantCulture, out captureGhostAccel);
          if (succeeded) 
            this.captureGhostAccelMultiplier[i] = Mathf.Clamp(captureGhostAccel, 0.0f, captureGhostAccel);
        }

        // Get busterbucks reward multiplier that is greater than zero
        JSONObject extraBBObject = difficultyMultipliersObject.GetField (AB_EXTRAREWARDS_BB);
        if (extraBBObject != null) 
        {
          float extraBBParam;
          bool succeeded = float.TryParse (JSONObject.GetString(extraBBObject), NumberStyles.Float, CultureInfo.InvariantCulture, out extraBBParam);
          if (succeeded) 
            this.busterBucksRewardMultiplier[i] = Mathf.Clamp(extraBBParam, 0.0f, extraBBParam);
        }

        // Get pettycash reward multiplier that is greater than zero
        JSONObject extraPCObject = difficultyMultipliersObject.GetField (AB_EXTRAREWARDS_PC);
        if (extraPCObject != null) 
        {
          float extraPCParam;
          bool succeeded = float.TryParse (JSONObject.GetString(extraPCObject), NumberStyles.Float, CultureInfo.InvariantCulture, out extraPCParam);
          if (succeeded) 
            this.pettyCashRewardMultiplier[i] = Mathf.Clamp(extraPCParam, 0.0f, extraPCParam);
        }

        // Get attack chance multiplier for SP
        JSONObject attackChanceMultiplierObject = difficultyMultipliersObject.GetField (AB_ATTACK_CHANCE_SP);
        // The SP keys are looked up in the same object as the keys above. There is no separate SP
        // resource, so a missing DIFFICULTY.MULTIPLIERS object leaves both groups unchanged for
        // that type.
        if (attackChanceMultiplierObject != null) 
        {
          float attackChanceMultiplierParam;
          bool succeeded = float.TryParse (JSONObject.GetString(attackChanceMultiplierObject), NumberStyles.Float, CultureInfo.InvariantCulture, out attackChanceMultiplierParam);
          if (succeeded) 
            this.attackChanceMultiplierSP[i] = Mathf.Clamp(attackChanceMultiplierParam, 0.0f, attackChanceMultiplierParam);
        }

        // Get high attack damage multiplier for SP
        JSONObject damageHighAttackObject = difficultyMultipliersObject.GetField (AB_DAMAGE_HIGH_ATTACK_SP);
        if (damageHighAttackObject != null) 
        {
          float damageHighAttackParam;
          bool succeeded = float.TryParse (JSONObject.GetString(damageHighAttackObject), NumberStyles.Float, CultureInfo.InvariantCulture, out damageHighAttackParam);
          // Large values are not capped: "100" stores 100, because the upper bound of the clamp is
          // the value itself.
          if (succeeded) 
            this.damageHighAttackMultiplierSP[i] = Mathf.Clamp(damageHighAttackParam, 0.0f, damageHighAttackParam);
        }

        // Get low attack damage multiplier for SP
        JSONObject damageLowAttackObject = difficultyMultipliersObject.GetField (AB_DAMAGE_LOW_ATTACK_SP);
        if (damageLowAttackObject != null) 
        {
          float damageLowAttackParam;
          bool succeeded = float.TryParse (JSONObject.GetString(damageLowAttackObject), NumberStyles.Float, CultureInfo.InvariantCulture, out damageLowAttackParam);
          if (succeeded) 
            this.damageLowAttackMultiplierSP[i] = Mathf.Clamp(damageLowAttackParam, 0.0f, damageLowAttackParam);
        }

        // Get high idle damage multiplier for SP
        JSONObject damageHighIdleObject = difficultyMultipliersObject.GetField (AB_DAMAGE_HIGH_IDLE_SP);
        if (damageHighIdleObject != null) 
        {
          float damageHighIdleParam;
          bool succeeded = float.TryParse (JSONObject.GetString(damageHighIdleObject), NumberStyles.Float, CultureInfo.InvariantCulture, out damageHighIdleParam);
          if (succeeded) 
            this.damageHighIdleMultiplierSP[i] = Mathf.Clamp(damageHighIdleParam, 0.0f, damageHighIdleParam);
        }

        // Get low idle damage multiplier for SP
        JSONObject damageLowIdleObject = difficultyMultipliersObject.GetField (AB_DAMAGE_LOW_IDLE_SP);
        if (damageLowIdleObject != null) 
        {
          float damageLowIdleParam;
          bool succeeded = float.TryParse (JSONObject.GetString(damageLowIdleObject), NumberStyles.Float, CultureInfo.InvariantCulture, out damageLowIdleParam);
          if (succeeded) 
            this.damageLowIdleMultiplierSP[i] = Mathf.Clamp(damageLowIdleParam, 0.0f, damageLowIdleParam);
        }

        // Get high hit react damage multiplier for SP
        JSONObject damageHighHitReactObject = difficultyMultipliersObject.GetField (AB_DAMAGE_HIGH_HIT_REACT_SP);
        if (damageHighHitReactObject != null) 
        {
          float damageHighHitReactParam;
          bool succeeded = float.TryParse (JSONObject.GetString(damageHighHitReactObject), NumberStyles.Float, CultureInfo.InvariantCulture, out damageHighHitReactParam);
          if (succeeded) 
            this.damageHighHitReactMultiplierSP[i] = Mathf.Clamp(damageHighHitReactParam, 0.0f, damageHighHitReactParam);
        }

        // Get low hit react damage multiplier for SP
        JSONObject damageLowHitReactObject = difficultyMultipliersObject.GetField (AB_DAMAGE_LOW_HIT_REACT_SP);
        if (damageLowHitReactObject != null) 
        {
          float damageLowHitReactParam;
          bool succeeded = float.TryParse (JSONObject.GetString(damageLowHitReactObject), NumberStyles.Float, CultureInfo.InvariantCulture, out damageLowHitReactParam);
          if (succeeded) 
            this.damageLowHitReactMultiplierSP[i] = Mathf.Clamp(damageLowHitReactParam, 0.0f, damageLowHitReactParam);
        }

        // Get high taunt react damage multiplier for SP
        JSONObject damageHighTauntReactObject = difficultyMultipliersObject.GetField (AB_DAMAGE_HIGH_TAUNT_REACT_SP);
        if (damageHighTauntReactObject != null) 
        {
          float damageHighTauntReactParam;
          bool succeeded = float.TryParse (JSONObject.GetString(damageHighTauntReactObject), NumberStyles.Float, CultureInfo.InvariantCulture, out damageHighTauntReactParam);
          // A value written here is visible at once to any later call of
          // GetDamageHighTauntReactMultiplierSP while CurrentType selects index i.
          if (succeeded) 
            this.damageHighTauntReactMultiplierSP[i] = Mathf.Clamp(damageHighTauntReactParam, 0.0f, damageHighTauntReactParam);
        }

        // Get low taunt react damage multiplier for SP
        JSONObject damageLowTauntReactObject = difficultyMultipliersObject.GetField (AB_DAMAGE_LOW_TAUNT_REACT_SP);
        if (damageLowTauntReactObject != null) 
        {
          float damageLowTauntReactParam;
          bool succeeded = float.TryParse (JSONObject.GetString(damageLowTauntReactObject), NumberStyles.Float, CultureInfo.InvariantCulture, out damageLowTauntReactParam);
          if (succeeded) 
            this.damageLowTauntReactMultiplierSP[i] = Mathf.Clamp(damageLowTauntReactParam, 0.0f, damageLowTauntReactParam);
        }

        // Get time block damage multiplier for SP
        JSONObject damageTimeBlockObject = difficultyMultipliersObject.GetField (AB_DAMAGE_TIME_BLOCK_SP);
        if (damageTimeBlockObject != null) 
        {
          float damageTimeBlockParam;
          bool succeeded = float.TryParse (JSONObject.GetString(damageTimeBlockObject), NumberStyles.Float, CultureInfo.InvariantCulture, out damageTimeBlockParam);
          if (succeeded) 
            this.damageTimeBlockMultiplierSP[i] = Mathf.Clamp(damageTimeBlockParam, 0.0f, damageTimeBlockParam);
        }

        // Get recovery time multiplier for SP
        JSONObject recoveryTimeObject = difficultyMultipliersObject.GetField (AB_RECOVERY_TIME_SP);
        if (recoveryTimeObject != null) 
        {
          float recoveryTimeParam;
          bool succeeded = float.TryParse (JSONObject.GetString(recoveryTimeObject), NumberStyles.Float, CultureInfo.InvariantCulture, out recoveryTimeParam);
          // This is the last field. When the loop ends, each slot holds either its previous value
          // or the newest parsed one, so a partial remote object produces a mix of old and new
          // multipliers.
          if (succeeded) 
            this.recoveryTimeMultiplierSP[i] = Mathf.Clamp(recoveryTimeParam, 0.0f, recoveryTimeParam);
        }
      }
    }
  }
  #endregion
}

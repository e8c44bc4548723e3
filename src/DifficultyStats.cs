/*
 * Holds serialized tuning values for one enemy, grouped into nested classes for floating,
 * travelling, attacking and trapping, and for the Stay Puft idle, attacking, hit-react and
 * taunt-react states. Most getters multiply the stored base by a factor from
 * DifficultyMultipliers.Instance at the moment of reading. Results therefore follow the current
 * difficulty while the serialized numbers stay unchanged, and setters store the raw base. Some
 * values, such as the floating speed vectors, several timers and the travel distances, are
 * returned unscaled.
 */
using UnityEngine;
using System;

[Serializable]
public class DifficultyStats
{
    /// <summary>
    /// Each nested group is exposed through a getter only. Callers change its values through the
    /// group's own setters, where it has them.
    /// </summary>
    [SerializeField]
    private FreeMotionFloatingStats freeMotionFloating;
    public FreeMotionFloatingStats FreeMotionFloating
    {
        get
        {
            return freeMotionFloating;
        }
    }
	
	[SerializeField]
	private FreeMotionTravellingStats freeMotionTravelling;
    public FreeMotionTravellingStats FreeMotionTravelling
    {
        get
        {
            return freeMotionTravelling;
        }
    }
	
	[SerializeField]
	private FreeMotionAttackingStats freeMotionAttacking;
    public FreeMotionAttackingStats FreeMotionAttacking
    {
        get
        {
            return freeMotionAttacking;
        }
    }
	
	[SerializeField]
	private TrappingStats trapping;
    public TrappingStats Trapping
    {
        get
        {
            return trapping;
        }
    }
	
	
    [SerializeField]
    private int maxHealth = 100;
    public int MaxHealth
    {
        get
        {
            // Scaled and rounded on each read, so a base of 100 with a multiplier of 1.25 gives
            // 125. Mathf.RoundToInt rounds halves to the nearest even number.
            return Mathf.RoundToInt(maxHealth * DifficultyMultipliers.Instance.GetHPMultiplier());
        }
        set
        {
            // Stores the unscaled base, so a value written here is scaled again when it is read
            // back.
            maxHealth = value;
        }
    }
    [SerializeField]
    private int pettyCashReward = 100;
    public int PettyCashReward
    {
        get
        {
            // Same scheme as MaxHealth but with the petty cash reward multiplier. There is no
            // setter, so only serialized data sets the base.
            return Mathf.RoundToInt(pettyCashReward * DifficultyMultipliers.Instance.GetPettyCashRewardMultiplier());
        }
    }
	
	[SerializeField]
	private int busterBucksReward = 2;
	public int BusterBucksReward
	{
		get
		{
			// With the default base of 2, a multiplier of 1.25 gives 2.5, which rounds to 2, while
			// 1.5 gives 3.
			return Mathf.RoundToInt(busterBucksReward * DifficultyMultipliers.Instance.GetBusterBucksRewardMultiplier());
		}
	}
	
	/// <summary>
	/// A plain flag that is not scaled and not tied to busterBucksReward, whose base stays 2 even
	/// when this is false.
	/// </summary>
	[SerializeField]
	private bool hasBusterBucksReward;
	/// <summary>
	/// Check to see if this ghost is able to give BUSTER BUCKS.
	/// </summary>
	public bool HasBusterBucksReward
	{
		get
		{
			return hasBusterBucksReward;
		}
	}
    
	/// <summary>
	/// The four Stay Puft state groups below supply per-state damage area factors and timings, each
	/// scaled by its own multiplier.
	/// </summary>
	[SerializeField]
	IdleStateStatsStayPuft idleStatsStayPuft;
	public IdleStateStatsStayPuft IdleStatsStayPuft
    {
        get
        {
            return idleStatsStayPuft;
        }
    }
	
	[SerializeField]
	AttackingStateStatsStayPuft attackingStatsStayPuft;
	public AttackingStateStatsStayPuft AttackingStatsStayPuft
    {
        get
        {
            return attackingStatsStayPuft;
        }
    }
	
	[SerializeField]
	HitReactStateStatsStayPuft hitReactStatsStayPuft;
	public HitReactStateStatsStayPuft HitReactStatsStayPuft
    {
        get
        {
            return hitReactStatsStayPuft;
        }
    }
	
	[SerializeField]
	TauntReactStateStatsStayPuft tauntReactStatsStayPuft;
	public TauntReactStateStatsStayPuft TauntReactStatsStayPuft
    {
        get
        {
            return tauntReactStatsStayPuft;
        }
    }
	
    /// <summary>
    /// Values for floating free motion. The movement bounds and the per-axis speed, acceleration
    /// and deceleration vectors are returned unscaled, while the travel time is scaled by
    /// difficulty.
    /// </summary>
    [Serializable]
    public class FreeMotionFloatingStats
    {
        [SerializeField]
        private Vector3 maxPos = new Vector3(4, 4, 2);
        public Vector3 MaxPos
        {
            get
            {
                return maxPos;
            }
            set
            {
                maxPos = value;
            }
        }
		
        [SerializeField]
        private float travelToLocationInSeconds = 4f;
        public float TravelToLocationInSeconds
        {
            get
            {
                // Scaled by the float-time multiplier, so 4 seconds with 0.75 gives 3.
                return travelToLocationInSeconds * DifficultyMultipliers.Instance.GetFloatTimeMultiplier();
            }
            set
            {
                travelToLocationInSeconds = value;
            }
        }
		
        public float PortalTransitionTime
        {
            get
            {
                // Reads the same travelToLocationInSeconds base with the teleport-time multiplier,
                // so setting TravelToLocationInSeconds changes this value too.
                return travelToLocationInSeconds * DifficultyMultipliers.Instance.GetTeleportTimeMultiplier();
            }
        }

        [SerializeField]
        private Vector3 maxSpeed = new Vector3(0.5f, 0.5f, 0.5f);
        public Vector3 MaxSpeed
        {
            get
            {
                return maxSpeed;
            }
            set
            {
                maxSpeed = value;
            }
        }
		
        [SerializeField]
        private Vector3 acceleration = new Vector3(20, 20, 20);
        public Vector3 Acceleration
        {
            get
            {
                return acceleration;
            }
            set
            {
                acceleration = value;
            }
        }

        [SerializeField]
        private Vector3 deceleration = new Vector3(40, 40, 40);
        public Vector3 Deceleration
        {
            get
            {
                return deceleration;
            }
            set
            {
                deceleration = value;
            }
        }

        [SerializeField]
        private float disableDirectionTimer = 2f;
        public float DisableDirectionTimer
        {
            get
            {
                return disableDirectionTimer;
            }
        }
    }

	/// <summary>
	/// Values for travelling free motion: acceleration and deceleration, circle height and angle
	/// range, radius, maximum angle and an arrival distance.
	/// </summary>
	[Serializable]
	public class FreeMotionTravellingStats
	{
		/// <summary>
		/// Preferably default to this value:
		/// Stay Puft Targets - 100
		/// </summary>
		[SerializeField]
		private float acceleration = 100;
        public float Acceleration
        {
            get
            {
                // Only acceleration is scaled by difficulty here; Deceleration below returns its
                // base unchanged.
                return acceleration * DifficultyMultipliers.Instance.GetAccelerationMultiplier();
            }
            set
            {
                acceleration = value;
            }
        }
		
		/// <summary>
		/// Preferably default to this value:
		/// Stay Puft Targets - 250
		/// </summary>
		[SerializeField]
		private float deceleration = 250;
        public float Deceleration
        {
            get
            {
                return deceleration;
            }
            set
            {
                deceleration = value;
            }
        }
		
		[SerializeField]
		private Vector2 nearFarZTravelOffset = new Vector2(20, 10);
        public Vector2 NearFarZTravelOffset {
			get {
				// Divided by 5 on every read, so the default (20, 10) yields (4, 2).
				return nearFarZTravelOffset / 5;
			}
		}
		
		/// <summary>
		/// Exposed unscaled and read-only through Radius below.
		/// </summary>
		[SerializeField]
		private float radius = 40;
		
		
		[SerializeField]
		private float circleHeight = 1;
		public float CircleHeight 
		{
            get
            {
                return circleHeight * DifficultyMultipliers.Instance.GetCircleHeightMultiplier();
            }
			set
			{
				circleHeight = value;
			}
		}
        
		[SerializeField]
		private Vector2 angleRange = new Vector2(-12, 12);		
		public Vector2 AngleRange
		{
            get
            {
                // Both components are multiplied by the same factor, so (-12, 12) with 1.5 becomes
                // (-18, 18) and a symmetric range stays symmetric.
                return angleRange * DifficultyMultipliers.Instance.GetAngleRangeMultiplier();
            }
            set
            {
                angleRange = value;
            }
        }
        
        /// <summary>
        /// Has no field or setter of its own. It is computed from circleHeight with the
        /// circle-height multiplier, the same expression CircleHeight uses.
        /// </summary>
        public float CircleWidth
        {
            get
            {
                return circleHeight * DifficultyMultipliers.Instance.GetCircleHeightMultiplier();
            }
        }
        
		[SerializeField]
		private float maxAngleInRad = Mathf.PI * 2;
		public float MaxAngle 
		{
			get {
				return maxAngleInRad;
			}
		}
		
		public float Radius{
			get {
				return radius;
			}
		}
		
		
		/// <summary>
		/// Preferably default to this value:
		/// Stay Puft Targets - 15
		/// </summary>
		[SerializeField]
		private float arrivalToDestinationDistance = 15;
		public float ArrivalToDestinationDistance{
			get {
				return arrivalToDestinationDistance;
			}
		}
		
	}

	
	/// <summary>
	/// Attack timing, chance and damage for each attack type. Each damage getter scales its base by
	/// the shared attack damage multiplier and rounds to an int, while the charge settings are
	/// returned unscaled.
	/// </summary>
	[Serializable]
	public class FreeMotionAttackingStats
	{
		public enum AttackTypeEnum
		{
			PROJECTILE,
			MELEE,
			RANGED,
			CHARGE
		}
		
		
		[SerializeField]
		private float attackFrequencyInSeconds = 2;
		public float AttackFrequencyInSeconds
		{
			get
			{
				// Uses the same attack frequency multiplier as IdleStateStatsStayPuft, so 2
				// seconds with 0.5 gives 1.
				return attackFrequencyInSeconds * DifficultyMultipliers.Instance.GetAttackFrequencyMultiplier();
			}
			set
			{
				attackFrequencyInSeconds = value;
			}
		}
		
		
		[SerializeField]
		private float attackChance = 50;
		public float AttackChance
		{
			get
			{
				// Unlike the idle state's AttackChance, this one is returned without any
				// difficulty factor.
				return attackChance;
			}
			set
			{
				attackChance = value;
			}
		}
		
		
		[SerializeField]
		// Used for Stay Puft Ball - damage that he deals to the player!
		private int attackDamageProjectile = 10;
		public int AttackDamageProjectile
		{
			get
			{
				// Rounded like MaxHealth, so 10 with a multiplier of 1.25 gives 12.5, which rounds
				// to 12.
				return Mathf.RoundToInt(attackDamageProjectile * DifficultyMultipliers.Instance.GetAttackDamageMultiplier());
			}
			set
			{
				attackDamageProjectile = value;
			}
		}

		[SerializeField]
		// Used for - melee attack - damage that he deals to the player!
		private int attackDamageMelee = 5;
		public int AttackDamageMelee
		{
			get
			{
				// A base of 5 with a multiplier of 1.5 gives 7.5, which rounds to 8.
				return Mathf.RoundToInt(attackDamageMelee * DifficultyMultipliers.Instance.GetAttackDamageMultiplier());
			}
			set
			{
				attackDamageMelee = value;
			}
		}
		
		[SerializeField]
		private int attackDamageCharge = 10;
		public int AttackDamageCharge
		{
			get
			{
				return Mathf.RoundToInt(attackDamageCharge * DifficultyMultipliers.Instance.GetAttackDamageMultiplier());
			}
			set
			{
				attackDamageCharge = value;
			}
		}
		
		[SerializeField]
		private int attackDamageRanged = 10;
		public int AttackDamageRanged
		{
			get
			{
				return Mathf.RoundToInt(attackDamageRanged * DifficultyMultipliers.Instance.GetAttackDamageMultiplier());
			}
			set
			{
				attackDamageRanged = value;
			}
		}
		
		
		// stay puft's melee rand, used to determine how many times he hits the player
		[SerializeField]
		private int minNumOfMeleeAttacks = 2;
		public int MinNumOfMeleeAttacks
		{
			get
			{
				// Mathf.Clamp only raises values below 1, because the upper bound is the value
				// itself. A base of 0 or less reads as 1, while 5 stays 5.
				return Mathf.Clamp(minNumOfMeleeAttacks, 1, minNumOfMeleeAttacks);
			}
			set
			{
				minNumOfMeleeAttacks = value;
			}
		}
		
		[SerializeField]
		private int maxNumOfMeleeAttacks = 3;
		public int MaxNumOfMeleeAttacks
		{
			get
			{
				// Same floor of 1 as MinNumOfMeleeAttacks, with no upper limit.
				return Mathf.Clamp(maxNumOfMeleeAttacks, 1, maxNumOfMeleeAttacks);
			}
			set
			{
				maxNumOfMeleeAttacks = value;
			}
		}
		
		/// <summary>
		/// Preferably default to this value:
        /// Stay Puft Targets - 100
		/// </summary>
		[SerializeField]
		private float attackChargeAcceleration = 100;
		/// <summary>
		/// This value and the two charge values after it have no setters and no difficulty factor,
		/// so only serialized data changes them.
		/// </summary>
		public float AttackChargeAcceleration 
		{
			get {
				return attackChargeAcceleration;
			}
		}
		
		/// <summary>
        /// Preferably default to this value:
        /// Stay Puft Targets - 1
		/// </summary>
		[SerializeField]
		private float attackChargeRespawnTimer = 1;
		public float AttackChargeRespawnTimer 
		{
			get {
				return attackChargeRespawnTimer;
			}
		}
		
		/// <summary>
        /// Preferably default to this value:
        /// Stay Puft Targets - 20 - to account for CameraForward's VectorOffset of 20!
		/// </summary>
		[SerializeField]
		private float minChargeDistanceFromCamera = 20;
		public float MinChargeDistanceFromCamera 
		{
			get {
				return minChargeDistanceFromCamera;
			}
		}	
	}
	
	/// <summary>
	/// Movement and timing of a ghost during trapping. Speeds and acceleration use capture
	/// multipliers, the switch timers and direction chance are returned unscaled, and the total
	/// trap time has its own multiplier.
	/// </summary>
	[Serializable]
	public class TrappingStats
	{
		
		[SerializeField]
		private float ghostMovementSpeedMax = 8;
		public float GhostMovementSpeedMax{
			get{
				// Max and min share the capture speed multiplier, so the default range of -8 to 8
				// with a multiplier of 1.5 becomes -12 to 12.
				return ghostMovementSpeedMax * DifficultyMultipliers.Instance.GetCaptureGhostSpeedMultiplier();
			}
			set {
				ghostMovementSpeedMax = value;
			}
		}
		
		
		[SerializeField]
		private float ghostMovementSpeedMin = -8;
		public float GhostMovementSpeedMin{
			get{
				return ghostMovementSpeedMin * DifficultyMultipliers.Instance.GetCaptureGhostSpeedMultiplier();
			}
			set {
				ghostMovementSpeedMin = value;
			}
		}
		
		[SerializeField]
		private float ghostAcceleration = 6;
		public float GhostAcceleration{
			get{
				return ghostAcceleration * DifficultyMultipliers.Instance.GetCaptureGhostAccelMultiplier();
			}
			set {
				ghostAcceleration = value;
			}
		}		
		
		
		[SerializeField]
		private float timeToSwitchSpeedMin = 1;
		public float TimeToSwitchSpeedMin{
			get{
				return timeToSwitchSpeedMin;
			}
			set {
				timeToSwitchSpeedMin = value;
			}
		}
		
		
		[SerializeField]
		private float timeToSwitchSpeedMax = 1.5f;
		public float TimeToSwitchSpeedMax{
			get{
				return timeToSwitchSpeedMax;
			}
			set {
				timeToSwitchSpeedMax = value;
			}
		}
		
		[SerializeField]
		private float chanceToChangeDirection = 35;
		public float ChanceToChangeDirection{
			get{
				return chanceToChangeDirection;
			}
			set {
				chanceToChangeDirection = value;
			}
		}
		
		
		[SerializeField]
		private float totalTimeToTrap = 10; 
		public float TotalTimeToTrap{
			get{
				// Scaled by the total trap time multiplier, so 10 seconds with 1.2 gives 12.
				return totalTimeToTrap * DifficultyMultipliers.Instance.GetTotalTrapTimeMultiplier();
			}
			set {
				totalTimeToTrap = value;
			}
		}
	}


	/// <summary>
	/// Idle-state values for Stay Puft. The attack frequency uses the shared multiplier, the attack
	/// chance uses a Stay Puft multiplier, and the high and low damage area factors each use their
	/// own idle multiplier.
	/// </summary>
	[Serializable]
	public class IdleStateStatsStayPuft
	{
		[SerializeField]
		private float attackFrequencyInSeconds = 4;
		public float AttackFrequencyInSeconds
		{
			get
			{
				return attackFrequencyInSeconds * DifficultyMultipliers.Instance.GetAttackFrequencyMultiplier();
			}
			set
			{
				attackFrequencyInSeconds = value;
			}
		}
		
		
		[SerializeField]
		private float attackChance = 50;
		public float AttackChance
		{
			get
			{
				// A base of 50 with a multiplier of 1.2 reads as 60.
				return attackChance * DifficultyMultipliers.Instance.GetAttackChanceMultiplierSP();
			}
			set
			{
				attackChance = value;
			}
		}
		
		[SerializeField]
		private float highDamageAreaFactor = 1.0f;
		public float HighDamageAreaFactor
		{
			get{
				return highDamageAreaFactor * DifficultyMultipliers.Instance.GetDamageHighIdleMultiplierSP();
			}
			set{
				highDamageAreaFactor = value;
			}
		}
		
		[SerializeField]
		private float lowDamageAreaFactor = 0.2f;
		public float LowDamageAreaFactor
		{
			get{
				return lowDamageAreaFactor * DifficultyMultipliers.Instance.GetDamageLowIdleMultiplierSP();
			}
			set{
				lowDamageAreaFactor = value;
			}
		}
		
	}
	
	/// <summary>
	/// Attacking-state values: a rounded attack damage using the shared damage multiplier, damage
	/// area factors with attack-state multipliers, and a block time scaled by its own multiplier.
	/// </summary>
	[Serializable]
	public class AttackingStateStatsStayPuft
	{
		[SerializeField]
		private int attackDamage = 20;
		public int AttackDamage
		{
			get
			{
				return Mathf.RoundToInt(attackDamage * DifficultyMultipliers.Instance.GetAttackDamageMultiplier());
			}
			set
			{
				attackDamage = value;
			}
		}
		
		
		[SerializeField]
		private float highDamageAreaFactor = 0.2f;
		public float HighDamageAreaFactor
		{
			get{
				return highDamageAreaFactor * DifficultyMultipliers.Instance.GetDamageHighAttackMultiplierSP();;
			}
			set{
				highDamageAreaFactor = value;
			}
		}
		
		[SerializeField]
		private float lowDamageAreaFactor = 0.2f;
		public float LowDamageAreaFactor
		{
			get{
				return lowDamageAreaFactor * DifficultyMultipliers.Instance.GetDamageLowAttackMultiplierSP();;
			}
			set{
				lowDamageAreaFactor = value;
			}
		}
		
		[SerializeField] 
		private float damageTimeToBlock = 0.5f;
		public float DamageTimeToBlock
		{
			get{
				// A base of 0.5 seconds with a multiplier of 2 gives 1 second.
				return damageTimeToBlock * DifficultyMultipliers.Instance.GetDamageTimeBlockMultiplierSP();
			}
			set{
				damageTimeToBlock = value;
			}
		}
	}
	
	/// <summary>
	/// Hit-react values: recovery time and damage area factors, each scaled by its own hit-react
	/// multiplier at read time.
	/// </summary>
	[System.Serializable]
	public class HitReactStateStatsStayPuft 
	{	
		[SerializeField]
		private float recoveryTime = 3f;
		public float RecoveryTime
		{
			get{
				return recoveryTime * DifficultyMultipliers.Instance.GetRecoveryTimeMultiplierSP();
			}
			set{
				recoveryTime = value;
			}
		}
		
		[SerializeField]
		private float highDamageAreaFactor = 1.5f;
		public float HighDamageAreaFactor
		{
			get{
				return highDamageAreaFactor * DifficultyMultipliers.Instance.GetDamageHighHitReactMultiplierSP();
			}
			set{
				highDamageAreaFactor = value;
			}
		}
		
		[SerializeField]
		private float lowDamageAreaFactor = 0.4f;
		public float LowDamageAreaFactor
		{
			get{
				return lowDamageAreaFactor * DifficultyMultipliers.Instance.GetDamageLowHitReactMultiplierSP();
			}
			set{
				lowDamageAreaFactor = value;
			}
		}
	}
	/// <summary>
	/// Taunt-react damage area factors, the smallest defaults in this class, each scaled by its own
	/// taunt-react multiplier.
	/// </summary>
	[System.Serializable]
	public class TauntReactStateStatsStayPuft 
	{
		[SerializeField]
		private float highDamageAreaFactor = 0.1f;
		public float HighDamageAreaFactor
		{
			get{
				return highDamageAreaFactor * DifficultyMultipliers.Instance.GetDamageHighTauntReactMultiplierSP();
			}
			set{
				highDamageAreaFactor = value;
			}
		}
		
		[SerializeField]
		private float lowDamageAreaFactor = 0.05f;
		public float LowDamageAreaFactor
		{
			get{
				return lowDamageAreaFactor * DifficultyMultipliers.Instance.GetDamageLowTauntReactMultiplierSP();
			}
			set{
				lowDamageAreaFactor = value;
			}
		}

	}
}

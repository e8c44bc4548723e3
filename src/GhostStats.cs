/*
 * Exposes per-ghost settings edited in the Unity inspector as read-only properties: gender, type,
 * transparency, attack flags, portal options, trap and post-battle placement, and screen effects.
 * The settings are grouped into nested serializable classes, and each group lives in a serialized
 * field on this component, so Unity saves it with the object. Other code reads these values only
 * through getters, and nothing in this class changes them at runtime. The display name is the one
 * value not stored here; it is looked up by the game object's name.
 */
using UnityEngine;

//Base class containing fields shared by all ghosts
public class GhostStats : MonoBehaviour
{
    public GhostType GhostType
    {
        get
        {
            return ghostType;
        }
    }

    public GhostGender Gender
    {
        get
        {
            return gender;
        }
    }

    public string DisplayName
    {
        get
        {
            // Resolved on every read by asking the GhostManager singleton with this game object's
            // name, so renaming the object changes the lookup key.
            return GhostManager.Instance.GetDisplayNameForGhost(gameObject.name);
        }
    }  

    public float TransparencyPercentage
    {
        get
        {
            // The stored value is clamped only when read: an inspector value of 120 reads as 100,
            // -5 reads as 0, and the default 56 passes through unchanged.
            return Mathf.Clamp(transparencyPercentage, 0, 100);
        }
    }

    public PortalingConfiguration PortallingConfig
    {
        get
        {
            return portalingConfig;
        }
    }

    public AttacksConfiguration AttacksConfig
    {
        get
        {
            return attacksConfig;
        }
    }

    public TrappingPhaseStats TrappingStats
    {
        get
        {
            return trappingStats;
        }
    }

    public PostBattlePhaseStats PostBattleStats
    {
        get
        {
            return postBattleStats;
        }
    }

    public EffectsConfiguration EffectsConfig
    {
        get
        {
            return effectsConfig;
        }
    }

    public bool CanTrapGhost
    {
        get
        {
            return canTrapGhost;
        }
    }


    public bool HasGreenSlimeTexture
    {
        get
        {
            return hasGreenSlimeTexture;
        }
    }


	//---------serialized---------

    [SerializeField]
    private GhostGender gender;


    [SerializeField]
    private GhostType ghostType;

    /// <summary>
    /// Marked serializable so Unity stores its private fields inline in the owning GhostStats and
    /// shows them in the inspector.
    /// </summary>
    [System.Serializable]
    public class PortalingConfiguration
    {
        public bool HasPortalBehavior
        {
            get
            {
                return hasPortalBehavior;
            }
        }

        public string PortalPrefabName
        {
            get
            {
                return portalPrefabName;
            }
        }

        public bool PortalsDuringIntro
        {
            get
            {
                // portalsDuringIntro counts only when portal behavior is on; with
                // hasPortalBehavior false this returns false whatever the other flag holds.
                return HasPortalBehavior && portalsDuringIntro;
            }
        }

        [SerializeField]
        private bool hasPortalBehavior = false;
        [SerializeField]
        private bool portalsDuringIntro = false;
        [SerializeField]
        private string portalPrefabName = "Portal";
    }

    /// <summary>
    /// Unity serializes this nested instance together with the component, which is how inspector
    /// edits reach these values.
    /// </summary>
    [SerializeField]
    private PortalingConfiguration portalingConfig;


    /// <summary>
    /// Holds four independent attack flags. By default charge and ranged attacks are on, and
    /// projectile and melee attacks are off.
    /// </summary>
    [System.Serializable]
    public class AttacksConfiguration
    {
        public bool ChargeAttack
        {
            get
            {
                return chargeAttack;
            }
        }

        public bool RangedAttack
        {
            get
            {
                return rangedAttack;
            }
        }

        public bool MeleeAttack
        {
            get
            {
                return meleeAttack;
            }
        }

        public bool ProjectileAttack
        {
            get
            {
                return projectileAttack;
            }
        }

        public Vector3 MeleeAttackLocalPosition
        {
            get
            {
                return meleeAttackLocalPosition;
            }
        }

        public float MeleeGoToInitialPositionSpeed
        {
            get
            {
                return meleeGoToInitialPositionSpeed;
            }
        }

        public float MeleeGoToTargetSpeed
        {
            get
            {
                return meleeGoToTargetSpeed;
            }
        }
       

        [SerializeField]
        private bool projectileAttack = false;
        [SerializeField]
        private bool meleeAttack = false;
        [SerializeField]
        private bool chargeAttack = true;
        [SerializeField]
        private bool rangedAttack = true;

        [SerializeField]    //melee attack target
        private Vector3 meleeAttackLocalPosition = new Vector3(0, -0.225f, 28.3f);


        /// <summary>
        /// Speeds for the melee move toward the target and back to the starting position; both
        /// default to 0.5.
        /// </summary>
        [SerializeField]
        private float meleeGoToTargetSpeed = .5f;
        [SerializeField]
        private float meleeGoToInitialPositionSpeed = .5f;
    }

    [SerializeField]
    private AttacksConfiguration attacksConfig;


    /// <summary>
    /// Every field here has an inspector default except trapPoint, which has no initializer and so
    /// starts as the zero vector.
    /// </summary>
    [System.Serializable]
    public class TrappingPhaseStats
    {
        [SerializeField]
        private Vector3 trapPoint;

        public Vector3 TrapPoint
        {
            get
            {
                return trapPoint; 
            }
        }

        [SerializeField]
        private Vector3 zoomedInTrapScale = new Vector3(12, 12, 12);

        public Vector3 ZoomedInTrapScale
        {
            get
            {
                return zoomedInTrapScale;
            }
        }

        [SerializeField]
        private float ghostVelocity = 10;

        public float GhostVelocity
        {
            get
            {
                // Multiplies the stored velocity by velocityOffset. With the default 10 and the
                // offset at 1, this returns 10.
                return ghostVelocity * velocityOffset;
            }
        }

        [SerializeField]
        private Vector3 rotationFactor = new Vector3(0, 10, 0);

        public Vector3 RotationFactor
        {
            get
            {
                return rotationFactor;
            }
        }

        [SerializeField]
        private Vector3 scalingFactor = new Vector3(-1, -1, -1);

        public Vector3 ScalingFactor
        {
            get
            {
                return scalingFactor;
            }
        }

        [SerializeField]
        private float zoomInSpeed = 0.02f;

        public float ZoomInSpeed
        {
            get
            {
                return zoomInSpeed;
            }
        }

        /// <summary>
        /// Left out of Unity serialization, so each instance starts at 1 regardless of saved data,
        /// and nothing in this class changes it.
        /// </summary>
        private float velocityOffset = 1;           
    }

    [SerializeField]
    private TrappingPhaseStats trappingStats;


    /// <summary>
    /// The defaults place the ghost at z 4.5, with a zero rotation vector and unit scale.
    /// </summary>
    [System.Serializable]
    public class PostBattlePhaseStats 
    {
        [SerializeField]
        private Vector3 position = new Vector3(0, 0, 4.5f);

        public Vector3 Position
        {
            get
            {
                return position;
            }

        }

        [SerializeField]
        private Vector3 rotation = Vector3.zero;

        public Vector3 Rotation
        {
            get
            {
                return rotation;
            }
        }

        [SerializeField]
        private Vector3 scale = Vector3.one;

        public Vector3 Scale
        {
            get
            {
                return scale;
            }
        }
    }

    [SerializeField]
    private PostBattlePhaseStats postBattleStats;


    /// <summary>
    /// Bullet-hole and screen-crack effects each pair an enable flag with a directory path and an
    /// array of prefab names. Both flags default to false, while the paths and names carry defaults
    /// of their own.
    /// </summary>
    [System.Serializable]
    public class EffectsConfiguration
    {
        public string BulletDirPath
        {
            get
            {
                return bulletDirPath;
            }
        }

        public bool HasBulletEffect
        {
            get
            {
                return hasBulletEffect;
            }
        }

        /// <summary>
        /// Returns the stored array itself, so a caller that edits an element also edits this
        /// configuration.
        /// </summary>
        public string[] BulletPrefabNameArray
        {
            get
            {
                return bulletPrefabNameArray;
            }
        }

        public string ScreenCrackDirPath
        {
            get
            {
                return screenCrackDirPath;
            }
        }

        public bool HasScreenCrackEffect
        {
            get
            {
                return hasScreenCrackEffect;
            }
        }

        public string[] ScreenCrackPrefabNameArray
        {
            get
            {
                return screenCrackPrefabNameArray;
            }
        }

        [SerializeField]
        private bool hasBulletEffect = false;
        [SerializeField]
        private bool hasScreenCrackEffect = false;

        [SerializeField]
        private string bulletDirPath = "FX/Gangster/BulletHoles";

        [SerializeField]
        private string[] bulletPrefabNameArray = new string[] { "Bullet Holes_01", "Bullet Holes_02", "Bullet Holes_03" };

        [SerializeField]
        private string screenCrackDirPath = "FX/Butcher/CrackedGlass";

        [SerializeField]
        private string[] screenCrackPrefabNameArray = new string[] { "Cracked_Glass_Bottom_Left", "Cracked_Glass_Bottom_Right", "Cracked_Glass_Top_Left", "Cracked_Glass_Top_Right" };
    }    

    [SerializeField]
    private EffectsConfiguration effectsConfig;


    [SerializeField]
    private float transparencyPercentage = 56;  //min 0

    [SerializeField]
    private bool canTrapGhost = true;

    [SerializeField]
    private bool hasGreenSlimeTexture = true;

}

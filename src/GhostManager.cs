using UnityEngine;

/// <summary>
/// Catalogue of the ghosts (names, display names, voices, prefabs) and of the difficulty levels'
/// names and colours; spawns the chosen ghost into the battle. Lives on the persistent managers
/// object, so the map and the battle reach the same instance.
/// </summary>
public class GhostManager : BRATEVELBehaviour {
	
	private static GhostManager instance;
	
	//Ghost object names; a wave's GhostNameEnum value is an index into this array
	[SerializeField]
	private string[] ghostNames = new string[0];
	//Names shown to the player, paired by index with ghostNames
	[SerializeField]
	private string[] ghostDisplayNames = new string[0];
	//Ghost prefabs are loaded from Resources at this folder plus the ghost's name
	[SerializeField]
	private string ghostResourceFolder = "Ghosts/";
	//Suffix of the sound names for each GhostGender value, indexed by that value
	[SerializeField]
	private string[] genderNames = new string[0];
	//Name and colour of each difficulty level, indexed by the level
	[SerializeField]
	private string[] levelNames = new string[0];
	[SerializeField]
	private Color[] levelColours = new Color[0];
	
	//Set by the map (marker, boss, debug list); an empty value means the first ghost
	private string ghostToGenerate = string.Empty;
	
	private GameObject spawnedGhost;
	
	public static GhostManager Instance {
		get { return instance; }
	}
	
	public string[] GhostNames {
		get { return ghostNames; }
	}
	
	public string GhostToGenerate {
		set { ghostToGenerate = value; }
	}
	
	/// <summary>
	/// Sound-name suffix for the voice of the ghost in the battle (none while no ghost is there).
	/// </summary>
	public string GhostGenderName {
		get {
			GhostStats ghostStats = CurrentGhostStats();
			if (ghostStats == null) {
				return string.Empty;
			}
			return genderNames[(int)ghostStats.Gender];
		}
	}
	
	private void Awake() {
		instance = this;
	}
	
	/// <summary>
	/// Spawns the chosen ghost, named exactly like the ghost, since that name is recorded as the
	/// captured ghost. It is kept through the load of the post-battle scene, where it hangs on that
	/// scene's camera and goes with it.
	/// </summary>
	public override void Init() {
		base.Init();
		
		// A ghost left from an earlier battle is hidden at once so the tag lookups that follow
		// find only the new one.
		if (spawnedGhost != null) {
			spawnedGhost.SetActiveRecursively(false);
			Destroy(spawnedGhost);
			spawnedGhost = null;
		}
		
		string ghostName = GhostNameToGenerate();
		Object ghostPrefab = Resources.Load(ghostResourceFolder + ghostName);
		if (ghostPrefab == null) {
			Debug.LogError("GhostManager: no ghost prefab at Resources/" + ghostResourceFolder + ghostName);
			return;
		}
		
		GameObject ghost = (GameObject)Instantiate(ghostPrefab);
		ghost.name = ghostName;
		// Marked while it is still a root, so the mark stays on the ghost and not on the battle
		// root: the ghost is a root again when the battle ends and so outlives the scene.
		DontDestroyOnLoad(ghost);
		
		// A ghost that throws projectiles goes under the battle root, where RootBattleScript
		// initialises the projectile; any other ghost stays a root, as the boss expects when it
		// marks itself DontDestroyOnLoad. The prefab's pose is kept relative to the new parent.
		GameObject rootBattle = GameObject.FindGameObjectWithTag(GOTagDefines.ROOT_BATTLE_TAG);
		if (rootBattle != null && ghost.GetComponentInChildren<ProjectileMotion>() != null) {
			Transform ghostTransform = ghost.transform;
			Vector3 localPosition = ghostTransform.localPosition;
			Quaternion localRotation = ghostTransform.localRotation;
			Vector3 localScale = ghostTransform.localScale;
			ghostTransform.parent = rootBattle.transform;
			ghostTransform.localPosition = localPosition;
			ghostTransform.localRotation = localRotation;
			ghostTransform.localScale = localScale;
		}
		
		spawnedGhost = ghost;
	}
	
	/// <summary>
	/// The display name paired with that ghost name; a name not in the catalogue is shown as it is.
	/// </summary>
	public string GetDisplayNameForGhost(string ghostName) {
		int ghostIndex = System.Array.IndexOf(ghostNames, ghostName);
		if (ghostIndex >= 0 && ghostIndex < ghostDisplayNames.Length && !string.IsNullOrEmpty(ghostDisplayNames[ghostIndex])) {
			return ghostDisplayNames[ghostIndex];
		}
		return ghostName;
	}
	
	/// <summary>
	/// Levels past the end of the list take the last name.
	/// </summary>
	public string GetLevelNameForNumber(int level) {
		return levelNames[Mathf.Clamp(level, 0, levelNames.Length - 1)];
	}
	
	/// <summary>
	/// Levels past the end of the list take the last colour.
	/// </summary>
	public Color GetLevelColourForNumber(int level) {
		return levelColours[Mathf.Clamp(level, 0, levelColours.Length - 1)];
	}
	
	private string GhostNameToGenerate() {
		if (string.IsNullOrEmpty(ghostToGenerate) && ghostNames.Length > 0) {
			return ghostNames[0];
		}
		return ghostToGenerate;
	}
	
	/// <summary>
	/// The spawned ghost, or else a ghost placed in the scene (the tutorial's); null when neither is
	/// there.
	/// </summary>
	private GhostStats CurrentGhostStats() {
		GameObject ghost = spawnedGhost;
		if (ghost == null) {
			ghost = GameObject.FindGameObjectWithTag(GOTagDefines.GHOST_TAG);
		}
		if (ghost == null) {
			return null;
		}
		return ghost.GetComponent<GhostStats>();
	}
}

/*
 * Starts the battle scene by calling Init on each battle component in a fixed order, found by tag
 * or among this object's children, and records the ghost's name in the battle results. Outside
 * tutorial mode the back button pauses the game through the child pause button.
 */
using UnityEngine;

public class RootBattleScript : MonoBehaviour {
	
	private PauseButton pauseButton;
	
	public PauseButton BattlePauseButton {
		get { return pauseButton; }
	}
	
	// Use this for initialization
	private void Start () {
		// Init runs before the pause button is looked up, and BackButtonPressed needs pauseButton
		// to be set.
		Init();
		
		pauseButton = gameObject.GetComponentInChildren<PauseButton>();
		
		if (!PlayerStats.Instance.TutorialMode) {
			SceneManager.Instance.BackButtonPressed += BackButtonPressed;
		}
	}
	
	private void OnDestroy() {
		// Removing a handler that was never added, as happens in tutorial mode, does nothing for a
		// C# event.
		SceneManager.Instance.BackButtonPressed -= BackButtonPressed;
	}
	
	/// <summary>
	/// Order matters: audio, trap and player come first, then the ghost manager hook, and the
	/// ghost's type goes to DifficultyManager before the ghost is enabled and initialised. The
	/// lock-on manager and beam scene are enabled before their Init. Every tagged lookup except the
	/// ghost render parent assumes its object exists.
	/// </summary>
	protected virtual void Init() {
		GameObject.FindGameObjectWithTag(GOTagDefines.BATTLE_AUDIO_MANAGER).GetComponent<BRATEVELBehaviour>().Init();
		GameObject.FindGameObjectWithTag(GOTagDefines.TRAP_TAG).GetComponent<BRATEVELBehaviour>().Init();
		GameObject.FindGameObjectWithTag(GOTagDefines.PLAYER_TAG).GetComponent<BRATEVELBehaviour>().Init();
		InitGhostManager();
		GhostStats ghostStats = GameObject.FindGameObjectWithTag(GOTagDefines.GHOST_TAG).GetComponent<GhostStats>();
		DifficultyManager.Instance.GhostType = ghostStats.GhostType;
		BRATEVELBehaviour ghostBehaviour = GameObject.FindGameObjectWithTag(GOTagDefines.GHOST_TAG).GetComponent<BRATEVELBehaviour>();
		ghostBehaviour.enabled = true;
		ghostBehaviour.Init();
		GameObject.FindGameObjectWithTag(GOTagDefines.EFFECTS_GUI_MANAGER_TAG).GetComponent<BRATEVELBehaviour>().Init();
		GameObject.FindGameObjectWithTag(GOTagDefines.ATTACK_SPRITE_TAG).GetComponent<BRATEVELBehaviour>().Init();
		GameObject ghostRenderParent = GameObject.FindGameObjectWithTag(GOTagDefines.GHOST_RENDER_PARENT);
		if (ghostRenderParent) {
			ghostRenderParent.GetComponent<BRATEVELBehaviour>().Init();
		}
		GameObject.FindGameObjectWithTag(GOTagDefines.MAIN_SCENE).GetComponent<BRATEVELBehaviour>().Init();
		GameObject.FindGameObjectWithTag(GOTagDefines.GHOST_BATTLE_INDICATOR).GetComponent<BRATEVELBehaviour>().Init();
		GameObject.FindGameObjectWithTag(GOTagDefines.TRAP_TIMER).GetComponent<BRATEVELBehaviour>().Init();
		// Every object tagged as a name label is initialised, not just the first one found.
		GameObject[] nameLabels =  GameObject.FindGameObjectsWithTag(GOTagDefines.NAME_LABEL);
		foreach (GameObject nameLabel in nameLabels) {
			nameLabel.GetComponent<BRATEVELBehaviour>().Init();
		}
		BRATEVELBehaviour lockOnBehaviour = GameObject.FindGameObjectWithTag(GOTagDefines.LOCK_ON_MANAGER_TAG).GetComponent<BRATEVELBehaviour>();
		lockOnBehaviour.enabled = true;
		lockOnBehaviour.Init();
		BRATEVELBehaviour beamSceneBehaviour = GameObject.FindGameObjectWithTag(GOTagDefines.GUN_BEAM_SCENE_PARENT).GetComponent<BRATEVELBehaviour>();
		beamSceneBehaviour.enabled = true;
		beamSceneBehaviour.Init();
		ProjectileMotion[] projectiles = gameObject.GetComponentsInChildren<ProjectileMotion>();
		foreach (ProjectileMotion projectileMotion in projectiles) {
			projectileMotion.Init();
		}
		HealthLabel[] healthLabels = gameObject.GetComponentsInChildren<HealthLabel>();
		foreach (HealthLabel healthLabel in healthLabels) {
			healthLabel.Init();
		}
		HealthSlider[] healthSliders = gameObject.GetComponentsInChildren<HealthSlider>();
		foreach (HealthSlider healthSlider in healthSliders) {
			healthSlider.Init();
		}
		BattleResultData battleResult = GameObject.FindGameObjectWithTag(GOTagDefines.BATTLE_RESULT_DATA_TAG).GetComponent<BattleResultData>();
		// The stored name is the ghost game object's name.
		battleResult.SetValueWithKey(BattleResultData.GHOST_NAME, ghostStats.name);
	}
	
	/// <summary>
	/// Virtual, so a subclass can change how the ghost manager is started.
	/// </summary>
	protected virtual void InitGhostManager() {
		GameObject.FindGameObjectWithTag(GOTagDefines.GHOST_MANAGER).GetComponent<BRATEVELBehaviour>().Init();
	}
	
	private void BackButtonPressed() {
		pauseButton.Pause();
	}
}

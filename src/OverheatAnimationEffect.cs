/*
 * Each frame, scales the lens flare's brightness by the beam's normalized overheat time times 1.2,
 * and shows the spray particles while the beam is overheated.
 */
using UnityEngine;

public class OverheatAnimationEffect : MonoBehaviour {
	[SerializeField]
	private Animation myOverHeatAnimation;
	[SerializeField]
	private LensFlare flare;
	[SerializeField]
	private GameObject sprayParticles;
	private BeamButtonClick beamButtonClick;
	private float brightnessScaleOverTimeFactor = 1.2f; 
	
	private void Start () {
		beamButtonClick = GameObject.Find(GONameDefines.BATTLE_UI_NAME).GetComponentsInChildren<BeamButtonClick>(true)[0];
	}

	private void Update() {
		flare.brightness = beamButtonClick.OverheatTimeNormalized * brightnessScaleOverTimeFactor;
		EnableSprayParticles(beamButtonClick.IsOverheated);
	}
	
	private void EnableSprayParticles(bool isOverheated) {
		// Activation changes only when the overheat state differs from the particles' current
		// state, not every frame.
		if ( isOverheated != sprayParticles.active) {
			sprayParticles.SetActiveRecursively(isOverheated);
		}
	}
}

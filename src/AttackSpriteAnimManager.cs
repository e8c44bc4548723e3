/*
 * Plays a slime splash over this object on a hit. Init loads the slime prefab from Resources,
 * parents it here, and caches its Animation along with every skinned mesh renderer under this
 * object, inactive ones included. Show starts a coroutine that plays the hit sound, resets the
 * colours, activates the slime, plays the clip and hides the slime after the clip's length.
 * Meanwhile Update fades the renderers. Show, Hide and the fade all do nothing on the lowest
 * quality tier.
 */
using UnityEngine;
using System.Collections;

public class AttackSpriteAnimManager : BRATEVELBehaviour {

	private Animation animComponent;
	private SkinnedMeshRenderer[] meshRenderers;
	
	[SerializeField] private string animClip = "idle";
	private float fadeOutTimeNormalized = 0.4f;
	
	private string slimePrefabName = "SlimeTexturePrefab";
	private bool isSlimeActive = false;
	
	private AudioManager audioManger;
	
	public override void Init() {
		GameObject slime = (GameObject)Instantiate(Resources.Load("BattleFX/"+slimePrefabName));
		slime.transform.parent = gameObject.transform;
		slime.transform.localPosition = Vector3.zero;
		slime.transform.localScale = Vector3.one;
		animComponent = slime.GetComponentInChildren<Animation>();
		meshRenderers = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
		ResetColor();
		// The slime is kept hidden until Show is called; renderers are gathered with inactive
		// ones included so the later fade reaches them.
		slime.SetActiveRecursively(false);
		audioManger = GameObject.FindGameObjectWithTag(GOTagDefines.BATTLE_AUDIO_MANAGER).GetComponent<AudioManager>();
	}
	
	private void Update() {
		if (QualitySettingsManager.Instance.IsLowestEnd() == false && isSlimeActive) {
			float t = animComponent[animClip].normalizedTime;
			if (t >= fadeOutTimeNormalized) {
				Color newColor = Color.white;
				// The fade is linear from fadeOutTimeNormalized onward. With 0.4, t = 0.6 gives
				// alpha 1 - 0.2/0.4 = 0.5, and t = 0.8 gives 0.
				newColor.a = 1.0f - (t - fadeOutTimeNormalized)/fadeOutTimeNormalized;
				SetColor(newColor);
			}
		}
	}
	
	public void Show(){
		if (QualitySettingsManager.Instance.IsLowestEnd() == false) {
			StartCoroutine(ShowAttackSprite());
		}
	}
	
	public void Hide(){
		if (QualitySettingsManager.Instance.IsLowestEnd() == false) {
			isSlimeActive = false;
			// Stopping the coroutines keeps a pending ShowAttackSprite from toggling the slime
			// again after this hide.
			StopAllCoroutines();
			animComponent.gameObject.SetActiveRecursively(false);
		}
	}
	
	private void ResetColor() {
		foreach (Renderer mr in meshRenderers) {
			mr.material.color = Color.white;
		}
	}
	
	private void SetColor(Color newColor) {
		foreach (Renderer mr in meshRenderers) {
			mr.material.color = newColor;
		}
	}
	
	private IEnumerator ShowAttackSprite() {
		audioManger.PlayAudio(AudioManager.SLIME_HIT);
		ResetColor();
		isSlimeActive = true;
		animComponent.gameObject.SetActiveRecursively(true);
		float delay = animComponent[animClip].length;
		animComponent.Play(animClip);
		yield return new WaitForSeconds(delay);
		animComponent.gameObject.SetActiveRecursively(false);
		isSlimeActive = false;
	}
}

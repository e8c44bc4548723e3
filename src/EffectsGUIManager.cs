/*
 * Spawns the ghost's screen effects as children of this object, except on the lowest quality tier.
 * After one frame it reads the effects configuration from the ghost's GhostStats. For the bullet
 * and screen-crack effects it loads each named prefab from its Resources directory, resets the
 * prefab's scale, and makes its UI sprites pixel perfect but disabled.
 */
using System.Collections;
using UnityEngine;

public class EffectsGUIManager : BRATEVELBehaviour {
	private GhostStats.EffectsConfiguration effectsConfig;
	
	public override void Init() {
		if (QualitySettingsManager.Instance.IsLowestEnd() == false) {
			StartCoroutine(LoadEffectsCoroutine());
		}
	}
	
	private IEnumerator LoadEffectsCoroutine() {
		yield return null;
		GameObject ghostGameObject = GameObject.FindGameObjectWithTag(GOTagDefines.GHOST_TAG);
		effectsConfig = ghostGameObject.GetComponentInChildren<GhostStats>().EffectsConfig;
		LoadEffect(effectsConfig.HasBulletEffect, effectsConfig.BulletPrefabNameArray, effectsConfig.BulletDirPath);
		LoadEffect(effectsConfig.HasScreenCrackEffect, effectsConfig.ScreenCrackPrefabNameArray, effectsConfig.ScreenCrackDirPath);
	}
	
	/// <summary>
	/// Each resource path is the directory, a slash, then the prefab name. Nothing loads when
	/// hasEffect is false.
	/// </summary>
	private void LoadEffect(bool hasEffect, string[] effectPrefabArray, string directoryPath) {
		if (hasEffect) {
			foreach (string effectName in effectPrefabArray) {
				GameObject effect = (GameObject)Instantiate(Resources.Load(directoryPath + "/" + effectName));
				effect.transform.parent = gameObject.transform;
				effect.transform.localScale = Vector3.one;
				UISprite[] uiSprites = effect.GetComponentsInChildren<UISprite>();
				foreach (UISprite uiSprite in uiSprites) {
					if (uiSprite != null) {
						uiSprite.MakePixelPerfect();
						uiSprite.enabled = false;
					}
				}
			}
		}
	}
}

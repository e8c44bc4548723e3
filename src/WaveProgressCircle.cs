/*
 * Wave progress ring drawn through the material's _Cutoff value. Start shows the collect-reward
 * button if the wave is complete and sets the cutoff to 1. After MAP_IS_READY, Update springs the
 * cutoff toward 1 minus WaveProgress/100 and stops near the target.
 */
using UnityEngine;

public class WaveProgressCircle : MonoBehaviour {
    [SerializeField] GameObject collectRewardGO;

    float timeCount;
    bool animateToPos;

	[SerializeField] Transform lifebarIndicatorTransform;
	
	float springLerpStrength = 2.0f;
	
    void Start () {
        BRATEVELEventManager.Instance.AddListener(MapLoaded, BRATEVELEventDefines.MAP_IS_READY);
        
        if(GhostWaveManager.Instance.IsWaveComplete) {
            collectRewardGO.SetActiveRecursively(true);
        }
		// The ring starts at cutoff 1 and the lifebar indicator is hidden.
		SetRendererValue (1.0f);
		lifebarIndicatorTransform.gameObject.SetActiveRecursively (false);
    }
    
    void OnDestroy() {
        BRATEVELEventManager.Instance.DetachListener(MapLoaded, BRATEVELEventDefines.MAP_IS_READY);
    }
    
    void Update () {
        if(animateToPos) {
            timeCount += Time.deltaTime;
            
            //From 0 -> 1 <- note: the shader is inversed
            float posToChangeTo = GhostWaveManager.Instance.WaveProgress / 100.0f;
            
            //From 0 -> 1
            float posChanging = 1 - NGUIMath.SpringLerp(0, posToChangeTo, springLerpStrength, timeCount);
            
            SetRendererValue(posChanging);
            
			// Zero progress stops the animation at once.
			if (posToChangeTo == 0) {
				animateToPos = false;
			}
			
			//Stop the animation when it is fairly close to it's destination, set flags to final location
            if(posToChangeTo >= 0.99f) {
                // Progress of 99% or more jumps straight to the final value; otherwise the
                // animation stops within 0.01. Progress 40 targets a cutoff of 0.6.
                animateToPos = false;
                SetRendererValue(1 - posToChangeTo);
            } else if(Mathf.Abs(posChanging - (1- posToChangeTo)) <= 0.01f) {
                animateToPos = false;
                SetRendererValue(posChanging);
            }
        }
    }
    
    void SetRendererValue (float newVal) {
		if (newVal <= 0.0f) {
			// Values of zero or below become 0.1, so 100% progress, which gives 0, is drawn at
			// 0.1.
			newVal = 0.1f; 
		}
        renderer.material.SetFloat ("_Cutoff", newVal);
    }
	
	void RotateLifeBarIndicator (float newRenderVal) {
		Vector3 newRotation = lifebarIndicatorTransform.localRotation.eulerAngles;
		newRotation.z = 360.0f * newRenderVal; 
		lifebarIndicatorTransform.localRotation = Quaternion.Euler (newRotation);
	}
    
    bool MapLoaded (object mapLoaded) {
        animateToPos = true;
        return false;
    }
}

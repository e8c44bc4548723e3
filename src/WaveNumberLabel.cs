/*
 * WaveLabelBase redraws its label at Start and whenever WAVE_REWARD_COLLECTED fires, and
 * subclasses supply the text through UpdateLabel. WaveNumberLabel shows the current wave counted
 * from one.
 */
using UnityEngine;

public abstract class WaveLabelBase : MonoBehaviour {
	protected UILabel label;
	
   	void Start() {
        BRATEVELEventManager.Instance.AddListener(WaveRewardCollectedListener, BRATEVELEventDefines.WAVE_REWARD_COLLECTED);
        UpdateLabel();
    }
    
    void OnDestroy() {
        BRATEVELEventManager.Instance.DetachListener(WaveRewardCollectedListener, BRATEVELEventDefines.WAVE_REWARD_COLLECTED);
    }
    
    bool WaveRewardCollectedListener(object obj)
    {
        UpdateLabel();
        return false;
    }
    
    protected abstract void UpdateLabel();
}

public class WaveNumberLabel : WaveLabelBase {
    protected override void UpdateLabel() {
		label = gameObject.GetComponent<UILabel>();
        // A CurrentWaveIndex of 0 shows "WAVE 1".
        label.text = "WAVE " + (GhostWaveManager.Instance.CurrentWaveIndex+1);
    }
}

/*
 * Shows the current wave's progress as a percentage, refreshed through WaveLabelBase.
 */
using UnityEngine;

public class WaveProgressLabel : WaveLabelBase {
    protected override void UpdateLabel() {
		label = gameObject.GetComponent<UILabel>();
        label.text = GhostWaveManager.Instance.WaveProgress + " %";
    }
}

/*
 * A click completes the current wave and either shows the wave-complete screen or, on the lowest
 * quality, adds the rewards directly. It then hides the button and queues WAVE_REWARD_COLLECTED,
 * which refreshes the wave labels.
 */
using UnityEngine;

public class WaveCollectReward : MonoBehaviour {
    
    void OnClick()
    {
		GhostWaveManager.Instance.CurrentWaveCompleted();
		ShowWaveCompletePopup();
        gameObject.SetActiveRecursively(false);
        BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.WAVE_REWARD_COLLECTED);
    }
    
    void ShowWaveCompletePopup ()
    {
		if(!QualitySettingsManager.Instance.IsLowestEnd()) {
			NGUIAtlasReplacementManager.Call("LoadLocker");
			
			Instantiate( Resources.Load("Wave Complete UI") );
		}
		else {
			//Auto-collect rewards on 'low' quality
			GhostWave justCompletedWave = GhostWaveManager.Instance.JustCompletedWave;
	        // Rewards come from JustCompletedWave because CurrentWaveCompleted has already run.
	        PlayerStats.Instance.PremiumCurrency += justCompletedWave.BusterBucksReward;
	        PlayerStats.Instance.Currency += justCompletedWave.PettyCashReward;
		}
    }
}

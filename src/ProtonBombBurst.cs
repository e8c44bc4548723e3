using UnityEngine;
using System.Collections;

/*----------------------------------------------------------------
*  file: ProtonBombBurst.cs  
*  
*  desc: This class implements the bomb explosion at the beginning of the trap battle.
*----------------------------------------------------------------*/
public class ProtonBombBurst : MonoBehaviour {
    
    [SerializeField] private ParticleSystem protonBombParticleSystem;
    [SerializeField] private float burstTime = 0.3f;
    
    public void Show() {    
        // StartCoroutine cannot run on an inactive object, so the burst is skipped when this one
        // is off.
        if(gameObject.active) {
            StartCoroutine(ShowEffectCoroutine());
        }
    }
	
    /// <summary>
    /// Emits particles for burstTime seconds, then stops emitting; particles already out finish on
    /// their own.
    /// </summary>
    private IEnumerator ShowEffectCoroutine() {
        protonBombParticleSystem.enableEmission = true;
        yield return new WaitForSeconds(burstTime);
        protonBombParticleSystem.enableEmission = false;
    }
}

/*
 * Plays a particle explosion at the position sent with each proton-bomb explosion-start event.
 * Emission is turned on for explosionTime seconds, then off. Only instances with
 * doesNotifyOnExplosionEnd set then trigger the explosion-end event.
 */
using UnityEngine;
using System.Collections;

/*----------------------------------------------------------------
*  file: ProtonBombExplosion.cs
*  
*  desc: this class implements the explosion of the proton bomb.
*----------------------------------------------------------------*/
public class ProtonBombExplosion : MonoBehaviour
{
    [SerializeField] private ParticleSystem myParticleSystem;
    /// <summary>
    /// When several explosions listen to the same event, only the flagged ones send the end event.
    /// </summary>
    [SerializeField] private bool doesNotifyOnExplosionEnd;
    
    public float explosionTime = 0.3f;
    
    private void Start() {
        BRATEVELEventManager.Instance.AddListener (ExplosionStarted, BRATEVELEventDefines.PROTON_BOMB_EXPLOSION_START);
	}

	private void OnDestroy() {
        BRATEVELEventManager.Instance.DetachListener (ExplosionStarted, BRATEVELEventDefines.PROTON_BOMB_EXPLOSION_START);
	}
    
    private IEnumerator Explode() {
        myParticleSystem.enableEmission = true;
        yield return new WaitForSeconds(explosionTime);
        myParticleSystem.enableEmission = false;
        if(doesNotifyOnExplosionEnd) {
            BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.PROTON_BOMB_EXPLOSION_END);
        }
    }
    
    private bool ExplosionStarted(object obj) {
        // The payload must be a boxed Vector3, as ProtonBomb sends; anything else throws on this
        // cast.
        Vector3 targetPosition = (Vector3)obj;
        transform.position = targetPosition;
        StartCoroutine(Explode());
        return false;
    }
}

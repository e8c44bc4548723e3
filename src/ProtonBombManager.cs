/*
 * Starts the proton bomb when the powerup-enabled event names the bomb powerup. It shows the burst
 * effect and sends the bomb from the start transform to the end transform.
 */
using UnityEngine;

/*----------------------------------------------------------------
*  file: ProtonBombManager.cs
*  
*  desc: this class is responsible for starting the animation of the proton bomb whenever the buff
*   was activated.
*----------------------------------------------------------------*/
public class ProtonBombManager : MonoBehaviour {

    [SerializeField] private ProtonBombBurst burst;
    [SerializeField] private ProtonBomb bomb;
    
    [SerializeField] private Transform endPointTransform;
    [SerializeField] private Transform startPointTransform; 
    
    private void Start() {
        BRATEVELEventManager.Instance.AddListener(ProtonBombReleased, BRATEVELEventDefines.POWERUP_ENABLED);
    }

    private void OnDestroy() {
        BRATEVELEventManager.Instance.DetachListener (ProtonBombReleased, BRATEVELEventDefines.POWERUP_ENABLED);
    }
    
    private bool ProtonBombReleased(object obj) {
        // The payload must be a boxed int powerup id; ids other than the bomb powerup are ignored.
        int powerUpId = (int)obj;
        if(powerUpId == (int)PowerUpEnum.PowerUpsEnum.BOMB) {
            burst.Show();
            bomb.Move(startPointTransform.position, endPointTransform.position);
        }
        return false;
    }
}

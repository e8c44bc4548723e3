/*
 * Flies a proton bomb from a start to a target position and announces its explosion. Move places
 * the bomb, resets the clock and enables the listed components. Update then eases it toward the
 * target until it is within minDistance, when it disables the components again and triggers the
 * explosion-start event with the target position as payload.
 */
using UnityEngine;

/*----------------------------------------------------------------
*  file: ProtonBomb.cs
*  
*  desc: This class implements the moving proton bomb.
*----------------------------------------------------------------*/
public class ProtonBomb : MonoBehaviour {
    
    [SerializeField] private Behaviour[] bombComponentsArray;
    private bool isMoving;
    private float timeToTarget;
    private float speed = 0.9f;
    private Vector3 targetPosition = Vector3.zero;
    
    private readonly float minDistance = 2;
    
    private void Start(){
        // Bomb components stay disabled until Move is called.
        EnableComponents(false);
    }

    private void Update () {
        if(isMoving == true) {
            timeToTarget += Time.deltaTime;
            // Each frame interpolates from the current position, not the start, with the third
            // argument growing by 0.9 per second of flight.
            transform.position = MathFx.Hermite(transform.position, targetPosition, timeToTarget * speed);
            // With minDistance 2, the flight ends as soon as the bomb is within 2 units of the
            // target, so it never has to land exactly on it.
            if(Vector3.Distance(transform.position, targetPosition) <= minDistance) {
                isMoving = false;
                timeToTarget = 0f;
                EnableComponents(false);
                BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.PROTON_BOMB_EXPLOSION_START, targetPosition);
            } 
        }
    }
    
    private void EnableComponents(bool isEnabled){
        foreach(Behaviour bombComponent in bombComponentsArray){
            bombComponent.enabled = isEnabled;
        }
    }
    
    public void Move(Vector3 startPosition, Vector3 targetWorldPosition) {
        isMoving = true;
        timeToTarget = 0f;
        targetPosition = targetWorldPosition;
        // Move restarts the flight from startPosition, with no elapsed time even when called
        // mid-flight.
        transform.position = startPosition;
        EnableComponents(true);
    }
}

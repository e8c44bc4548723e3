/*
 * Keeps the object's local x and y between -boundsMin and boundsMax, easing it back over several
 * frames rather than jumping.
 */
using UnityEngine;

public class MapPlaneBoundCheck : MonoBehaviour {

    [SerializeField]
    private Vector2 boundsMax = new Vector2(150, 140);
    [SerializeField]
    private Vector2 boundsMin = new Vector2(150, 140);
    [SerializeField]
    private float snapSpeed = 2f;

    private float timeToSnap = 0;

	void LateUpdate () {
        Vector3 myPos = transform.localPosition;

        if(transform.localPosition.x > boundsMax.x) {
            myPos.x = boundsMax.x;
        }
        else if(transform.localPosition.x < -boundsMin.x) {
            myPos.x = -boundsMin.x;
        }

        if(transform.localPosition.y > boundsMax.y) {
            myPos.y = boundsMax.y;
        }
        else if(transform.localPosition.y < -boundsMin.y) {
            myPos.y = -boundsMin.y;
        }

        if(transform.localPosition != myPos) {
            // timeToSnap grows while the object is out of bounds, so the Lerp factor reaches 1 and
            // lands on the bound after 1/snapSpeed seconds, which is 0.5 s at the default of 2.
            timeToSnap += Time.deltaTime;
            transform.localPosition = Vector3.Lerp(transform.localPosition, myPos, timeToSnap * snapSpeed);

        }
        else {
            timeToSnap = 0;
        }
	}
}

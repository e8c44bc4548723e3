/*
 * At start, places the object at the serialized x and y in its parent's local space, with z set to
 * 0.
 */
using UnityEngine;

public class BulletHole : MonoBehaviour {
	[SerializeField] private Vector2 position = new Vector2(100.0f, 100.0f);

	private void Start () {
		var tmpPosition = transform.localPosition;
		tmpPosition.x = position.x;
		tmpPosition.y = position.y;
		tmpPosition.z = 0;
		transform.localPosition = tmpPosition;

	}
}

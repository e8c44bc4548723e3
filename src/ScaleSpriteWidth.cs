/*
 * Once at start, multiplies only the x scale by NoScaleSprite.globalScale.
 */
using UnityEngine;

public class ScaleSpriteWidth : MonoBehaviour {
	
	private void Start () {
		Vector3 localScale = transform.localScale;
		transform.localScale = new Vector3(localScale.x * NoScaleSprite.globalScale, localScale.y, localScale.z);
	}
}

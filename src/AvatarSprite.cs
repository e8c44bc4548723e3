/*
 * Sets the attached sprite to the base name plus the player's avatar number; avatar 3 gives
 * gb_call_Avatar3.
 */
using UnityEngine;

public class AvatarSprite : MonoBehaviour {
    [SerializeField]
    string baseImgName = "gb_call_Avatar";

	// Use this for initialization
	void Start () {
        GetComponent<UISprite>().spriteName = baseImgName + PlayerStats.Instance.AvatarImageNumber;
	}
}

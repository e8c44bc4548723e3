/*
 * Places the object half a screen width right of its parent's origin at Start, or left when set to
 * Left. With a 1024-pixel screen, x becomes 512 or -512.
 */
using UnityEngine;

public class DoorPositioning : MonoBehaviour {
    
    private enum DoorSideEnum
    {
        Left,
        Right
    }
    [SerializeField]
    private DoorSideEnum doorSide = DoorSideEnum.Right;

    void Start ()
    {
        Vector3 pos = new Vector3(Screen.width / 2, 0, 0);

        if (doorSide == DoorSideEnum.Left)
        {
            pos.x *= -1;
        }

        transform.localPosition = pos;
    }
}

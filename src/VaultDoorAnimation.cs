using UnityEngine;
using System.Collections;

public delegate void DoorCloseDelegate();

[RequireComponent(typeof(UISprite))]
public class VaultDoorAnimation : MonoBehaviour
{
    private UISprite sprite;

    [SerializeField]
    private Vector3 endPosition;
    private float elapsedTime;
    /// <summary>
    /// The lerp factor reaches 1 after 5 s, making the position exactly equal to endPosition so the
    /// equality check can pass.
    /// </summary>
    private float speedFactor = 0.2f;
    private bool animPlay;
    [SerializeField]
    private float zOffset = -10.0f;

    private DoorCloseDelegate doorCloseDelegate;

    /// <summary>
    /// Waits one frame so other objects' setup finishes before positions are read.
    /// </summary>
    private IEnumerator Start()
    {
        //  Wait for everything to initialize first
        yield return null;

        sprite = gameObject.GetComponent<UISprite>();

        Vector3 initialPosition = sprite.transform.localPosition;
        //  Needed because sprites are positioned by their transform.
        initialPosition.x -= Screen.width / 2;
        sprite.transform.localPosition = initialPosition;
        //  Keep the end position Z the same as to not clip with other objects
        endPosition.z = sprite.transform.localPosition.z + zOffset;
    }

    void Update()
    {
        if (animPlay)
        {
            elapsedTime += Time.deltaTime;

            sprite.transform.localPosition = Vector3.Lerp(sprite.transform.localPosition, endPosition, (elapsedTime * speedFactor));

            if (sprite.transform.localPosition == endPosition)
            {
                animPlay = false;
                if (doorCloseDelegate != null)
                {
                    doorCloseDelegate();
                }                   
            }
        }
    }

    /// <summary>
    /// Launches animation to close the doors, with optional callback
    /// </summary>
    public void CloseDoor(DoorCloseDelegate doorCloseDelegate = null)
    {
        sprite.enabled = true;
        this.doorCloseDelegate = doorCloseDelegate;
        animPlay = true;
    }
}

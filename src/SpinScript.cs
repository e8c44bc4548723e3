/*
 * Turns the object's local Euler angles linearly from their starting value to a target over
 * animationDuration, either once or repeating. Setting On to true resets both the timer and the
 * rotation to the start. The start rotation is captured in Start, so spins begun earlier use a
 * zero vector.
 */
using UnityEngine;

public class SpinScript : MonoBehaviour {
    [SerializeField]
    private bool on = false;
    public bool On
    {
        get { return on; }
        set 
        { 
            on = value;
            if( on )
            {
                timeSoFar = 0f;
                Quaternion rot = transform.localRotation;
                rot.eulerAngles = originalRotation;
                transform.localRotation = rot;
            }
        }
    }

    [SerializeField]
    private bool repeating = false;
    public bool Repeating
    {
        get { return repeating; }
        set
        {
            repeating = value;
            if( repeating )
            {
                // Turning on repeating also starts the spin through On.
                On = true;
            }
        }
    }

    private float timeSoFar = 0;

    [SerializeField]
    private float animationDuration = 0.3f;

    private Vector3 originalRotation;
    [SerializeField]
    private Vector3 rotation = new Vector3(0f,0f,360f); 
    
	// Use this for initialization
	void Start () {
        originalRotation = transform.localRotation.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () {
        if( On )
        {
            // Interpolation uses the time before this frame's increment. For example, with
            // duration 0.3 and a spin from z 0 to 360, the z is 180 at 0.15 s.
            Vector3 expected = rotation - originalRotation;
            expected = (expected * timeSoFar /animationDuration);
            Vector3 eulerRotation = originalRotation + expected;

            timeSoFar += Time.deltaTime;
            // At the end the exact target is applied and the timer resets. A repeating spin
            // restarts from the original rotation next frame; a one-shot spin switches off and
            // stays at the target.
            if( timeSoFar >= animationDuration )
            {
                eulerRotation = rotation;
                timeSoFar = 0f;
                if( !Repeating )
                {
                    On = false;
                }
            }
            
            Quaternion rot = transform.localRotation;
            rot.eulerAngles = eulerRotation;
            transform.localRotation = rot;
        }
	}
}

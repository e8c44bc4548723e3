/*
 * A vertical pane that can be dragged down to open and snaps to open or closed when released.
 * While it is not being dragged, it springs toward its goal each frame, and two sprites fade in
 * proportion to how far it is pulled. While dragging, touch movement and time are summed. On
 * release, those sums decide between a flick and a distance-based snap. Open and Close play a
 * sound and notify listeners by SendMessage. A bounce animation, started when tracked missions
 * have updated, suspends the spring, and any press stops it.
 */
using UnityEngine;

public class PullDownPane : MonoBehaviour {
    [SerializeField]
    private GameObject[] listeners;

    [SerializeField]
    private string openCallFunctionName = "PaneOpened";

    [SerializeField]
    private string closeCallFunctionName = "PaneClosed";

    [SerializeField]
    private float dragDistance = 400f;

    [SerializeField]
    private float springStrength = 10f;

    [SerializeField]
    private float threshold = 7f;

    [SerializeField]
    private float snapSpeed = 800f;

    [SerializeField]
    private GameObject fadeInOnPull;
    [SerializeField]
    private GameObject fadeOutOnPull;

    [SerializeField]
    private GameObject normalGrip;
    [SerializeField]
    private GameObject updatedGrip;

    private float touchTime = 0f;
    private Vector2 touchDelta;
    private bool dragging = false;
    private float offset = 0f;
    private float initialPosition;
    private float initialPanePosition;
    private float desiredOffset = 0f;
    
    private BounceScript bounceScript;

    private AudioManager audioManager;

	// Use this for initialization
	void Start () 
    {
        // The audio manager found here by tag is needed by Open and Close.
        audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponentInChildren<AudioManager>();
        initialPosition = this.transform.localPosition.y;
        
        bounceScript = GetComponent<BounceScript>();

        // In the updated state the pane bounces repeatedly and shows the alternate grip; otherwise
        // only the normal grip is shown.
        if (bounceScript && MissionController.Instance.HaveTrackedMissionsUpdated)
        {
            bounceScript.BeginRepeating();
            normalGrip.SetActiveRecursively(false);
            updatedGrip.SetActiveRecursively(true);
        }
        else
        {
            normalGrip.SetActiveRecursively(true);
            updatedGrip.SetActiveRecursively(false);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
	    if( dragging == false )
        {
            // While the bounce script is active it drives the pane, so the spring step is skipped
            // and offset keeps its last value.
            if (!bounceScript || !bounceScript.IsActivated())
            {
                Vector3 current = this.gameObject.transform.localPosition;
                Vector3 goalPos = this.gameObject.transform.localPosition;
                float goal = (initialPosition + desiredOffset);
                goalPos.y = goal;
                // Close to the goal, the pane jumps there, so the spring's ever-shrinking steps
                // end. For example, with threshold 7, a pane 5 units away lands exactly on the
                // goal.
                if( Mathf.Abs( goal - current.y ) < threshold )
                {
                    this.gameObject.transform.localPosition = goalPos;
                }
                else
                {
                    this.gameObject.transform.localPosition = NGUIMath.SpringLerp( current, goalPos, springStrength, Time.deltaTime );
                }
                // Offset is recomputed from the actual position, so the fades below follow the
                // spring motion.
                offset = this.gameObject.transform.localPosition.y - initialPosition;
            }
        }
        // Alpha runs from 0 when closed to 1 when fully open. For example, offset -200 with
        // dragDistance 400 gives 0.5, so the fade-in sprite gets alpha 0.45 and the fade-out
        // sprite 0.5.
        float alpha = Mathf.Abs(offset / dragDistance);
        if( fadeInOnPull )
        {
            UISprite sprite = fadeInOnPull.GetComponent<UISprite>();
            Color c = sprite.color;
            c.a = alpha * 0.9f;
            sprite.color = c;
        }
        if( fadeOutOnPull )
        {
            Color c = Color.white;
            c.a = (1.0f - alpha);
            UISprite sprite = fadeOutOnPull.GetComponent<UISprite>();
            sprite.color = c;
        }
	}

    public void Open()
    {
        audioManager.PlayAudio(AudioManager.NOTIFICATION_PULLDOWN, false);
        // Open is a negative offset: the pane rests dragDistance below its starting y.
        desiredOffset = -dragDistance;
        foreach( GameObject go in listeners )
        {
            go.SendMessage(openCallFunctionName);
        }
    }

    public void Close()
    {
        audioManager.PlayAudio(AudioManager.NOTIFICATION_PUSHUP, false);
        desiredOffset = 0f;
        foreach( GameObject go in listeners )
        {
            go.SendMessage(closeCallFunctionName);
        }
    }

    void OnPress( bool down)
    {
        if( down )
        {
            touchTime = 0f;
            touchDelta = new Vector2(0f,0f);
            dragging = true;
            if (bounceScript)
            {
                //ignore any click, this is our cancel event
                bounceScript.Stop();
            }
        }
        else
        {
            dragging = false;
            // This is the average vertical speed over the drag. For example, 300 units in 0.25 s
            // gives 1200, which is above the default snapSpeed of 800, so it counts as a flick.
            float velocity = Mathf.Abs(touchDelta.y / touchTime);
            if( velocity > snapSpeed )
            {
                // A fast flick opens the pane downward or closes it upward, whatever distance it
                // has covered.
                if( touchDelta.y < 0 )
                {
                    Open();
                }
                else
                {
                    Close();
                }
            }
            else
            {
                // A slow release snaps to the nearer end. With dragDistance 400, an offset of -150
                // closes the pane and -250 opens it.
                if( Mathf.Abs( offset ) < Mathf.Abs(dragDistance / 2))
                {
                    Close();
                }
                else
                {
                    Open();
                }
            }
        }
    }

    void OnDrag( Vector2 delta)
    {
        // Movement is divided by NoScaleSprite.globalScale before it is added up, and touchTime
        // sums the frame times of drag events.
        touchDelta += (delta / NoScaleSprite.globalScale);
        touchTime += Time.deltaTime;
        Vector3 newLocal = base.transform.localPosition;
        // The drag is measured from the current rest point, desiredOffset, which is 0 or
        // -dragDistance. It is clamped so the pane never rises above closed or goes past fully
        // open.
        offset = Mathf.Clamp( desiredOffset + touchDelta.y, -dragDistance, 0 );
        newLocal.y = initialPosition + offset;
        base.transform.localPosition = newLocal;
    }
}

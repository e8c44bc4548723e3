using UnityEngine;

/// <summary>
/// Grows a marker from almost zero, past overScale and back to 1, then glows it when later pings
/// reach it.
/// </summary>
public class MapMarkerAnimator : MonoBehaviour {

    private bool animating = false;//if the ring is currently animating between states
    private bool fullSize = false;//whether or not the ring is scaled to size
    private bool overSize = false;//whether or not the smaller probe is through
    [SerializeField]
    private Vector3 overScale = new Vector3(1.3f, 1.3f, 1f);//how much bigger the ring should be when growing
    [SerializeField]
    private float snapTolerence = 0.02f;//inf vs 0 scale values are too far off, we need a snapping value
    [SerializeField]
    private float springStrength = 10f;//how springly the springlerp is

    public Color glowMask = Color.green;//the color to set the colliders to
    [SerializeField]
    private float glowAnimationDuration = 0.5f; //how quickly to animate to greeen and back to white
    
    [SerializeField]
    private Color fadeColourMask = Color.clear;

    BounceScript bounceScript;
    UISprite[] sprites;
    bool stayHighlighted = false;
    bool faded = false;

    public bool StayHighlighted
    {
        get { return stayHighlighted;}
        set {
            stayHighlighted = value;
            
            if(value)
            {
                ColourChangePartOne();
            }
            else
            {
                ColourChangePartTwo();
            }
        }
    }

    public bool Faded
    {
        get { return faded;}
        set {
            faded = value;
            Color colourToUse = Color.white;

            if(faded)
            {
                colourToUse = fadeColourMask;
            }

            foreach (UISprite sp in sprites)
            {
                TweenColor.Begin(sp.gameObject, glowAnimationDuration, colourToUse);
            }
            
            this.GetComponent<BoxCollider>().enabled = !faded;
        }
    }

	// Use this for initialization
	void Start () {
        if(!fullSize)
        {//if the ring is empty, start the scale at a low value (inf seems to cause problems)
            // A near-zero scale is used instead of 0 so the spring lerp has a non-zero start.
            transform.localScale = new Vector3(0.001f, 0.001f, 1f);
        }

        bounceScript = GetComponent<BounceScript>();
        sprites = GetComponentsInChildren<UISprite>();
    }
	
	// Update is called once per frame
	void Update () {
        float dt = Time.deltaTime;

        if(animating) {
            bool snapped = false;
            if(fullSize) {
                animating = false;
            }
            else {
                Vector3 target;

                if(overSize) {
                    target = Vector3.one;
                }
                else {
                    target = overScale;
                }
                Vector3 currentScale = NGUIMath.SpringLerp(transform.localScale, target, springStrength, dt);

                // Only x is checked for the snap, so x and y are assumed to scale together.
                if(Mathf.Abs(target.x - transform.localScale.x) < snapTolerence) {
                    currentScale = target;
                    snapped = true;
                }
                transform.localScale = currentScale;

                // The first snap reaches the overshoot; the second settles at full size.
                if(snapped) {
                    if(!overSize) {
                        overSize = true;
                    }
                    else{
                        animating = false;
                        fullSize = true;
                    }
                }
            }
        }
	}

    void OnTriggerEnter(Collider other) {
        GameObject go = other.gameObject;

        // Faded markers and markers that are still animating ignore pings.
        if(!animating && !faded)
        {
            if(go.tag == GOTagDefines.REFRESH_PING_COLLIDER_TAG) {//refresh pings only grow, base marker logic
                animating = true;

                if(bounceScript && !fullSize)
                {
                    bounceScript.Bounce();
                }

            } else if(go.tag == GOTagDefines.RECURRING_PING_COLLIDER_TAG && fullSize){
                animating = true;

                ColourChangePartOne();
            }
        }
    }

    public void SkipGrow() {
        transform.localScale = Vector3.one;
        overSize = true;
        fullSize = true;
        animating = false;
    }

    public void Reset() {
        transform.localScale = new Vector3(0.001f, 0.001f, 1f);
        overSize = false;
        fullSize = false;
        animating = false;
    }

    void ColourChangePartOne(){
        if(!faded)
        {
            TweenColor tc = TweenColor.Begin(gameObject, glowAnimationDuration, glowMask);
            tc.eventReceiver = gameObject;
            // Chains the glow back to white; FinishGlow clears the animating flag after the second
            // half.
            tc.callWhenFinished = "ColourChangePartTwo";
        }
    }

    void ColourChangePartTwo() {
        // While the marker stays highlighted the colour stays on and animating stays true.
        if(!stayHighlighted && !faded)
        {
            TweenColor tc = TweenColor.Begin(gameObject, glowAnimationDuration, Color.white);
            tc.eventReceiver = gameObject;
            tc.callWhenFinished = "FinishGlow";
        }
    }

    void FinishGlow() {
        animating = false;
    }
}

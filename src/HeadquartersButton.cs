/*
 * Ends the post-battle scene by pulling the ghost render parent toward a camera offset. Its
 * collider stays disabled until the LEVEL_UP_UI_DISABLED event, after which a click or a
 * post-battle back-button event looks up both tagged objects and sets chargePlayer. Update then
 * moves the ghost each frame until it is within one unit of the offset. At that point it fires
 * POST_BATTLE_END, deactivates itself and loads the map.
 */
using UnityEngine;

public class HeadquartersButton : MonoBehaviour
{
    [SerializeField]
    private float chargeSpeed = 0.5f;

    /// <summary>
    /// Also guards OnClick, so a second click or back-button event does not search for the objects
    /// again.
    /// </summary>
    private bool chargePlayer;
    private GameObject ghostGO;
    private Transform mainCameraChargeOffset;
    private float chargeTime;

    private BoxCollider box;

	// Use this for initialization
	void Awake ()
	{
        box = GetComponent<BoxCollider>();
	    if (box != null)
	    {
	        box.enabled = false;
	    }
        BRATEVELEventManager.Instance.AddListener(EnableTouch, BRATEVELEventDefines.LEVEL_UP_UI_DISABLED);  
	}

    private void OnEnable()
    {
        BRATEVELEventManager.Instance.AddListener(BackButtonPressedPostBattle, BRATEVELEventDefines.BACK_BUTTON_PRESSED_POST_BATTLE);
    }

    private void OnDisable()
    {
        BRATEVELEventManager.Instance.DetachListener(BackButtonPressedPostBattle, BRATEVELEventDefines.BACK_BUTTON_PRESSED_POST_BATTLE);
    }

    private void OnDestroy()
    {
        BRATEVELEventManager.Instance.DetachListener(EnableTouch, BRATEVELEventDefines.LEVEL_UP_UI_DISABLED);
    }

    private bool BackButtonPressedPostBattle(object obj)
    {
        OnClick();
        return false;
    }

	// Button click
	void OnClick ()
	{
	    // Both tag lookups run only here, so Update can use ghostGO and mainCameraChargeOffset
	    // only after a click.
	    if (!chargePlayer)
	    {
	        ghostGO = GameObject.FindGameObjectWithTag(GOTagDefines.GHOST_RENDER_PARENT_POST_BATTLE);
	        mainCameraChargeOffset = GameObject.FindGameObjectWithTag(GOTagDefines.MAIN_CAMERA_CHARGE_OFFSET).transform;
            chargePlayer = true;
	    }
	}

    void Update()
    {
        if (chargePlayer)
        {
            chargeTime += Time.deltaTime;
            // The interpolation factor grows with elapsed time. With chargeSpeed 0.5 it reaches 1
            // after 2 s, and Lerp then places the ghost exactly on the target, which guarantees
            // the distance check passes.
            ghostGO.transform.position = Vector3.Lerp(ghostGO.transform.position, mainCameraChargeOffset.position, chargeSpeed * chargeTime);
            if (Vector3.Distance(ghostGO.transform.position, mainCameraChargeOffset.position) < 1.0f)
            {
                BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.POST_BATTLE_END);
                // Deactivating the object stops Update, so the end event and the scene transition
                // happen only once.
                gameObject.SetActiveRecursively(false);
                SceneManager.Instance.TransitionToMap(SceneNameDefines.POST_BATTLE_SCENE);
            }
        }
    }

    private bool EnableTouch(object o)
    {
        BRATEVELEventManager.Instance.DetachListener(EnableTouch, BRATEVELEventDefines.LEVEL_UP_UI_DISABLED);
        if (box != null)
        {
            box.enabled = true;
        }
        return false;
    }
}

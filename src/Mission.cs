/*
 * Base component for a tracked mission that stores its progress and its over flag as JSON under
 * its uID in an encrypted save field. On Awake it loads and deserializes that saved state, and
 * subclasses can override Serialize and Deserialize to add their own data. Assigning
 * CurrentProgress saves and then raises MissionUpdated, while assigning IsOver only saves.
 * Subclasses call VerifyComplete, which runs their Cleanup through End once progress reaches
 * maxProgress.
 */
using UnityEngine;

public abstract class Mission : MonoBehaviour {

    public delegate void MissionUpdatedDelegate(Mission updatedMission);
    /// <summary>
    /// Starts with an empty handler, so MissionUpdated(this) can be invoked with no null check even
    /// when nothing has subscribed.
    /// </summary>
    public event MissionUpdatedDelegate MissionUpdated = (updatedMission) => { };

    // identifier
    [SerializeField] string uID; // will be defined as script name, this is so we know what to create on mission complete
    [SerializeField] string title = "Insert catch phrase here";

    protected PlayerStats player;

    [SerializeField] int pettyCash;
    [SerializeField] int stars;
    float currentProgress;
    [SerializeField] float maxProgress;

    
    public string UID { get { return uID; } }
    public string Title { get { return title; } }

    public int PettyCash { get { return pettyCash;} }
    public int Stars     { get { return stars; } }
    
    public float CurrentProgress { get { return currentProgress; } set { currentProgress = value; SaveMission(); MissionUpdated(this); } }
    public float MaxProgress { get { return maxProgress; } }

    /// <summary>
    /// Progress as a percentage clamped to 0..100; for example, progress 3 of max 4 gives 75, and
    /// progress 6 of max 4 is capped at 100.
    /// </summary>
    public float PercentComplete { get { return Mathf.Clamp((CurrentProgress / MaxProgress) * 100.0f, 0.0f, 100.0f); } }

    // if we need to display any extra info on the HUD
    [SerializeField] string description = "PUT DESCRIPTION HERE";
    public string Description { get { return description; } }

    public bool IsCompleted { get { return currentProgress >= maxProgress; } }

    bool isOver;
    public bool IsOver { get { return isOver; } set { isOver = value; SaveMission(); } }
    void Awake() {
        LoadMission();
    }

    void Start () {
        player = PlayerStats.Instance;
	}


    public virtual void Deserialize(JSONObject jMission) {
        // Sets the backing fields directly instead of going through the setters, so loading
        // neither saves again nor raises MissionUpdated.
        currentProgress = (float)JSONObject.GetNumber(jMission.GetField(MissionDefines.MISSION_PROGRESS));
        isOver =  JSONObject.GetBoolean(jMission.GetField(MissionDefines.MISSION_OVER));
    }

    public virtual JSONObject Serialize() {

        JSONObject jMission = new JSONObject(JSONObject.Type.OBJECT);
        jMission.AddField(MissionDefines.MISSION_PROGRESS, CurrentProgress);
        jMission.AddField(MissionDefines.MISSION_OVER, IsOver);

        return jMission;
    }

    void SaveMission() {
        JSONObject j = Serialize();
        BRATEVELSaveLoadUtils.Instance.SaveEncryptedField(UID, j.ToString());
    }
    void LoadMission() {        
        string encryptedData = BRATEVELSaveLoadUtils.Instance.LoadEncryptedField(UID, string.Empty);

        var j = new JSONObject( encryptedData);

        Deserialize(j);
    }


    // Methods used for initialization and cleanup
    
    public abstract void Setup();
    public abstract void Cleanup();

    // called to ensure completion
    protected void VerifyComplete() {
        // if condition is met
        if (IsCompleted) {
            Debug.Log(" Mission: " + uID + " complete");
            End();
        }        
    }

    protected void End() {
        Cleanup();
    }
}

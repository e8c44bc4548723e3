/*
 * Caches the battle result data at Start. On an NGUI click, it reads the location ID, ghost name
 * and outcome, and turns the ghost name into a display name through GhostManager. It then posts a
 * Foursquare update with a random stored picture path.
 */
using UnityEngine;

public class TwitterButton : MonoBehaviour
{
    private const string foursquareDefaultID = "4b4b78bcf964a520ff9c26e3";

    private BattleResultData battleResultData;

    // Use this for initialization
    void Start ()
    {
        battleResultData = GameObject.FindGameObjectWithTag(GOTagDefines.BATTLE_RESULT_DATA_TAG).GetComponent<BattleResultData>();
    }

    //  NGUI button press
    private void OnClick()
    {
        string locationID = battleResultData.GetValueWithKey(BattleResultData.BATTLE_CATEGORY_LOCATION_ID);
        string ghostName = battleResultData.GetValueWithKey(BattleResultData.GHOST_NAME);
        string displayName = GhostManager.Instance.GetDisplayNameForGhost(ghostName);

        // A null or empty location ID is replaced with the fixed default venue ID.
        if ( string.IsNullOrEmpty(locationID) )
        {
            locationID = foursquareDefaultID;
        }

        // Counts as a win only when the stored outcome is exactly "true".
        bool win = battleResultData.GetValueWithKey(BattleResultData.BATTLE_OUTCOME) == "true" ? true : false;

        SocialNetworkManager.Instance.PostFoursquareUpdate(locationID, PictureStorage.Instance.GetRandomPicturePath(), win, displayName);
        
        Debug.Log("TwitterButton OnClick Called");
    }
}

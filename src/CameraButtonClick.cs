/*
 * Handles the camera button. A click hides the configured UI objects, asks the AR camera's manager
 * for a snapshot and increments the photo count in the battle result data at once, without waiting
 * for the shot. When the snapshot callback fires, the UI is shown again and, one second later, the
 * picture feedback animation plays.
 */
using UnityEngine;
using System.Collections;

public class CameraButtonClick : MonoBehaviour
{
    private MobileCameraManager cameraManager;

    [SerializeField]
    private PictureTakingAnimation pictureAnim;

    [SerializeField]
    private GameObject[] gameObjectsToDisableOnShot;

    private BattleResultData battleResultData;
    
    private void Start()
    {
        // Needs objects with these tags at Start; the camera manager may sit on a child of the
        // tagged object.
        cameraManager = GameObject.FindGameObjectWithTag(GOTagDefines.AR_CAMERA).GetComponentInChildren<MobileCameraManager>();
        battleResultData = GameObject.FindGameObjectWithTag(GOTagDefines.BATTLE_RESULT_DATA_TAG).GetComponent<BattleResultData>();
    }

    private void OnClick()
    {

        EnableUIElements(false);
        // The callback re-enables the hidden UI, so the objects stay hidden until the manager
        // calls it.
        cameraManager.TakeSnapShot(ShapShotTakenDelegate);
        StoreNumPicturesTaken();        
    }

    private void EnableUIElements(bool isEnabled)
    {
        foreach (GameObject go in gameObjectsToDisableOnShot)
        {        
            go.SetActiveRecursively(isEnabled);
        }
    }

    private void ShapShotTakenDelegate()
    {
        EnableUIElements(true);
        StartCoroutine(AnimateUserFeedback());
    }

    private void StoreNumPicturesTaken()
    {
        // The stored value must parse as an integer, or the click throws after the snapshot
        // request.
        int numPicturesTaken = int.Parse(battleResultData.GetValueWithKey(BattleResultData.PHOTOS_TAKEN).ToString());
        numPicturesTaken++;
        battleResultData.SetValueWithKey(BattleResultData.PHOTOS_TAKEN, numPicturesTaken.ToString());
    }

    private IEnumerator AnimateUserFeedback()
    {
        yield return new WaitForSeconds(1f);
        pictureAnim.Animate();
    }

}

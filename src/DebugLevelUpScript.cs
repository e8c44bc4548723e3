/*
 * After one second it initialises the menus audio manager, fills progress on up to number
 * Star3Missions, then levels the player up through MissionController.
 */
using UnityEngine;
using System.Collections;

public class DebugLevelUpScript : MonoBehaviour
{
    [SerializeField]
    private int number = 5;

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(1);

        GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>().Init();

        foreach (Mission star3Mission in MissionController.Instance.Star3Missions)
        {
            // The decrement comes before the check, so 5 completes exactly five missions; a start
            // value of 0 or below never reaches 0 and completes every one.
            number--;
            star3Mission.CurrentProgress = star3Mission.MaxProgress;

            if (number == 0)
            {
                break;
            }
        }

        MissionController.Instance.LevelUp();
    }
}

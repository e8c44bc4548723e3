/*
 * Debug button that, on click, fills progress to the maximum on either every uncompleted mission
 * (allMissions) or the one tracked mission at index missionToComplete.
 */
using UnityEngine;

public class DebugCompleteMission : MonoBehaviour
{
    [SerializeField]
    private bool allMissions  = false;

    [SerializeField]
    private int missionToComplete = 0;

    private MissionController missions;

	
	void Start ()
	{
        missions = MissionController.Instance;	
	}

    private void OnClick()
    {
        if (allMissions)
        {
            foreach (Mission mission in missions.Missions)
            {
                if (!mission.IsCompleted)
                {
                    mission.CurrentProgress = mission.MaxProgress;
                }
            }
        }
        else
        {
            // missionToComplete must be a valid index into TrackedMissions.
            Mission mission = missions.TrackedMissions[missionToComplete];

            if (!mission.IsCompleted)
            {
                mission.CurrentProgress = mission.MaxProgress;
            }
        }
    }
}

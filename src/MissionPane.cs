/*
 * Fills each assigned MissionCell with the tracked mission at the same index when the scene
 * starts.
 */
using UnityEngine;

public class MissionPane : MonoBehaviour {
    [SerializeField] MissionCell[] cells;

	// Use this for initialization
	void Start ()
    {
        for (int i = 0; i < cells.Length; i++) {
            cells[i].Mission = MissionController.Instance.TrackedMissions[i];
        }
	}
}

/*
 * Builds the mission selection screen and the tracked-mission overlay. Start places one cell per
 * mission into three scroll views by star tier. It also stacks an overlay cell for each tracked
 * mission and hides the overlay instantly. Clicking an eligible scroll cell loads it into a spare
 * "untracked" cell and fades the overlay in. Clicking a tracked overlay cell then swaps the two
 * missions with slide animations and fades the overlay out when the slide ends.
 */
using UnityEngine;

public class MissionCellManager : MonoBehaviour {

    [SerializeField]
    private ScrollView[] scrollViews;
    [SerializeField]
    private GameObject missionCellPrefab;
    [SerializeField]
    private GameObject overLayMissionCellPrefab;
    [SerializeField]
    private GameObject trackedMissionOverlay;
    [SerializeField]
    private float overlayCellSpacing = 190f;

    private MissionCell[] trackedMissionCells = new MissionCell[3];
    private MissionCell untrackedCell;
    /// <summary>
    /// Most recently clicked scroll view cell, refreshed after a swap so its look matches the new
    /// tracking state.
    /// </summary>
    private MissionCell lastCellClicked;

	// Use this for initialization
	void Start () {
        System.Collections.Generic.List<Mission> star1Missions = MissionController.Instance.Star1Missions;
        System.Collections.Generic.List<Mission> star2Missions = MissionController.Instance.Star2Missions;
        System.Collections.Generic.List<Mission> star3Missions = MissionController.Instance.Star3Missions;

        foreach (Mission m in star1Missions) {
            scrollViews[0].AddCell(CreateScrollViewCell(m));
        }
        foreach (Mission m in star2Missions) {
            scrollViews[1].AddCell(CreateScrollViewCell(m));
        }
        foreach (Mission m in star3Missions) {
            scrollViews[2].AddCell(CreateScrollViewCell(m));
        }
        Mission[] trackedMissions = MissionController.Instance.TrackedMissions;
        // Assumes no more than three tracked missions, the size of trackedMissionCells.
        for (int i = 0; i < trackedMissions.Length; i++) {
            trackedMissionCells[i] = CreateMissionCell(trackedMissions[i]);
        }
        Vector3 overLayLocalPos = new Vector3(0, overLayMissionCellPrefab.transform.localPosition.y, 0);
        foreach (MissionCell m in trackedMissionCells) {
            m.transform.parent = trackedMissionOverlay.transform;
            m.transform.localPosition = overLayLocalPos;
            // Cells stack downward from the prefab's height. With spacing 190 and prefab y 0, the
            // cells sit at 0, -190 and -380.
            overLayLocalPos.y -= overlayCellSpacing;
        }
        FadeOverlay(true, false);
        trackedMissionOverlay.transform.localPosition = Vector3.zero;
    }

    private ScrollViewCell CreateScrollViewCell(Mission mission) {
        GameObject obj = Instantiate(missionCellPrefab) as GameObject;
        obj.transform.parent = this.transform;
        obj.transform.localScale = Vector3.one;
        MissionCell cell = obj.GetComponent<MissionCell>();
        cell.Mission = mission;
        return obj.GetComponent<ScrollViewCell>();
    }

    private MissionCell CreateMissionCell(Mission mission) {
        GameObject obj = Instantiate(overLayMissionCellPrefab) as GameObject;
        obj.transform.parent = overLayMissionCellPrefab.transform.parent;
        obj.transform.localScale = Vector3.one;
        MissionCell cell = obj.GetComponent<MissionCell>();
        cell.Mission = mission;
        // Overlay cells report clicks to this object, which arrive at MissionCellClicked.
        cell.responder = this.gameObject;
        return cell;
    }

    /// <summary>
    /// Alpha is either 0 or 1, set at once or tweened over 0.5 seconds. Colliders are enabled only
    /// when fading in, so a hidden overlay receives no clicks.
    /// </summary>
    private void FadeOverlay(bool instant, bool fadeIn) {
        UIWidget[] widgets = trackedMissionOverlay.GetComponentsInChildren<UIWidget>();
        float alpha = Color.clear.a;
        if (fadeIn) {
            alpha = Color.white.a;
        }
        foreach (UIWidget widget in widgets) {
            Color c = widget.color;
            c.a = alpha;
            if (instant) {
                widget.color = c;
            } else {
                TweenColor.Begin(widget.gameObject, 0.5f, c);
            }
        }
        BoxCollider[] colliders = trackedMissionOverlay.GetComponentsInChildren<BoxCollider>();
        foreach (BoxCollider collider in colliders) {
            collider.enabled = fadeIn;
        }
    }

    private void MissionCellClicked(MissionCell cell) {
        int swapIndex = -1;
        int currIndex = 0;
        // swapIndex stays -1 if the clicked cell is not one of the tracked cells.
        foreach (MissionCell m in trackedMissionCells) {
            if (m == cell) {
                swapIndex = currIndex;
            }
            currIndex += 1;
        }
        Vector3 offScreenPos = cell.transform.localPosition;
        offScreenPos.x = -700f;
        // The untracked cell jumps to x -700 at the clicked cell's height and slides into its
        // slot, while the clicked cell slides out to x 700.
        untrackedCell.transform.localPosition = offScreenPos;
        offScreenPos = cell.transform.localPosition;
        TweenPosition.Begin(untrackedCell.gameObject, 0.5f, offScreenPos);
        offScreenPos.x = 700f;
        TweenPosition t = TweenPosition.Begin(cell.gameObject, 0.5f, offScreenPos);
        // Fading the overlay out waits for the slide to finish, through CellSwapFinished.
        t.callWhenFinished = "CellSwapFinished";
        t.eventReceiver = this.gameObject;
        MissionController.Instance.SwapTrackedMission(swapIndex, untrackedCell.Mission);
        cell.Mission.Cleanup();
        MissionController.Instance.SetupNewlyTrackedMissions();
        // The array is updated only after these refreshes, so here swapIndex still refers to the
        // clicked cell.
        trackedMissionCells[swapIndex].RefreshCell(trackedMissionCells[swapIndex].Mission.UID);
        untrackedCell.RefreshCell(untrackedCell.Mission.UID);
        lastCellClicked.RefreshCell(lastCellClicked.Mission.UID);
        foreach (ScrollView s in scrollViews) {
            s.RefreshCells(trackedMissionCells[swapIndex].Mission.UID);
        }
        // The clicked cell becomes the new spare, reused by CellClicked next time.
        trackedMissionCells[swapIndex] = untrackedCell;
        untrackedCell = cell;
    }

    private void CellClicked(ScrollViewCell scrollCell) {
        MissionCell cell = scrollCell.GetComponent<MissionCell>();
        lastCellClicked = cell;
        // Completed missions and missions already tracked cannot be selected for swapping.
        if (cell.Mission.IsCompleted) {
            return;
        }
        foreach (MissionCell m in trackedMissionCells) {
            if (m.Mission == cell.Mission) {
                return;
            }
        }
        if (untrackedCell == null) {
            untrackedCell = CreateMissionCell(cell.Mission);
        } else {
            untrackedCell.Mission = cell.Mission;
        }
        untrackedCell.transform.parent = trackedMissionOverlay.transform;
        // Parked off screen at x 1000 until MissionCellClicked slides it into place.
        untrackedCell.transform.localPosition = new Vector3(1000f, 0, 0);
        FadeOverlay(false, true);

        return;
    }

    private void CellSwapFinished() {
        FadeOverlay(false, false);
    }

}

/*
 * A scroll pane for ExpandableCells that stacks cells top-down by their current heights and
 * scrolls so a newly opened cell is in view. Layout runs while dirtyBit is set. SetCellPositions
 * sets dirtyBit again whenever any cell moved, so the list is laid out again every frame while
 * cell heights are still easing.
 */
using UnityEngine;

public class ExpandableDragPane : ScrollView
{
	[SerializeField]
	private int visibleCellRange = 2;
	[SerializeField]
	private float topOffset = 150;
	
	private bool dirtyBit;
	void Start()
	{
		SetCellPositions();
		if (QualitySettingsManager.Instance.IsIPad()) {
			visibleCellRange--;
		}
	}
	void LateUpdate()
	{
		if (dirtyBit)
		{
			SetCellPositions();
		}
	}
	
	public void Click(ExpandableCell cell, bool opening)
	{
		dirtyBit = true;
		if (opening)
		{
			float height = cell.getHeight();
			int i = 0;
			for (; i < cells.Count; i++)
			{
				if (cells[i] == cell)
				{
					break;
				}
			}
			
			// Uses the clicked cell's height for every row. With height 170, index 5,
			// visibleCellRange 2 and desiredOffset 0, the second test gives 510 and the pane
			// scrolls there.
			if (height * i < desiredOffset)
			{
				desiredOffset = height * i;
			}
			else if (height * (i - visibleCellRange) > desiredOffset)
			{
				desiredOffset = height * (i - visibleCellRange);
			}
		}
	}
	
	public void CloseAllElse(ExpandableCell open)
	{
		dirtyBit = true;
		foreach(ExpandableCell c in cells)
		{
			if (c != open)
			{
				c.Expanded = false;
			}
		}
	}
	
	public override void AddCell(ScrollViewCell cell)
	{
		dirtyBit = true;
		cell.gameObject.SetActiveRecursively(true);
		base.AddCell(cell);
		UIWidget[] uiw = cell.GetComponentsInChildren<UIWidget>();
		foreach (UIWidget wid in uiw)
		{
			// Raises every widget depth by the cell count read after adding, so a count of 3 adds
			// 30 and later cells draw above earlier ones.
			wid.depth += (cells.Count * 10);
		}
	}
	
	private void SetCellPositions()
	{
		int depth = 0;
		float offset = -topOffset;
		dirtyBit = false;
		foreach (ExpandableCell cell in cells)
		{
			GameObject go = cell.gameObject;
			Vector3 pos = go.transform.localPosition;
			pos.y = offset;
			pos.z = -(depth++)/10f;
			if (go.transform.localPosition != pos)
			{
				dirtyBit = true;
			}
			go.transform.localPosition = pos;
			// The last cell's height is not added, so totalSize ends at the last cell's top.
			// Heights 170 and 310 followed by a last cell give y values of -150, -320 and -630,
			// and a totalSize of 630.
			if (cell != cells[cells.Count-1])
			{
				offset -= (cell.getHeight());
			}
		}
		totalSize = Mathf.Abs(offset);
	}
}

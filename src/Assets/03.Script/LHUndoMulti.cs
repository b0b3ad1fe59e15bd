/*
 * Keeps undo/redo snapshots of a grid. AddNowStatus first drops any entries after the current
 * position, then copies the floor's grid into a new entry and makes that entry current. Undo and
 * Redo move the position, invoke the callback, then recreate units on a picking plane from the
 * snapshot at the new position. Only floor slot 0 of each entry is ever filled or read.
 */
using UnityEngine;
using System.Collections.Generic;

public class LHGridDataAll
{
	public LHUnit.LHUnitInfo[,] m_MainGrid;
	public LHGridDataAll()
	{
	}
}

public class LHGridDataAllMulti
{
	public LHGridDataAll[] m_Floors = new LHGridDataAll[2];
}

public class LHUndoMulti {
#region History
	public List<LHGridDataAllMulti> m_History = new List<LHGridDataAllMulti>();
	/// <summary>
	/// Index of the current snapshot. It starts at 0 even while the history is empty.
	/// </summary>
	int m_NowPos;
#endregion


#region Initialize
	void Initialize()
	{
	}
#endregion


#region Record
	public void AddNowStatus(LHGridPreFab floor)
	{
		// Recording after an undo discards the entries that redo would have reached.
		if (IsNowPosLast() == false)
		{
			Debug.Log("Clean");
			ClearForwardHistory();
		}
		
		LHGridDataAllMulti history_now = new LHGridDataAllMulti();
		
		// Floor
		history_now.m_Floors[0] = new LHGridDataAll();
		LHDataHandler.CopyUnitDataToUnitInfo(floor._GridData, ref history_now.m_Floors[0].m_MainGrid);
		
		m_History.Add(history_now);
		// For example, with three earlier entries the new one sits at index 3, and m_NowPos
		// becomes 3.
		m_NowPos = m_History.Count - 1;
	}
#endregion


#region Restore Function
	/// <summary>
	/// Walks the grid column by column and skips null cells and cells whose type is None. For each
	/// remaining cell it sets the manager's unit color and creates a unit at (row, col).
	/// </summary>
	void PatchDataFromGridInfo(LHUnit.LHUnitInfo[,] mainGrid, LHPickingPlane pickingPlane)
	{
		Debug.Log("mainGrid ------------------------------\n");
		for (int col = 0; col < mainGrid.GetLength(1); col++)
		{
			for (int row = 0; row < mainGrid.GetLength(0); row++)
			{
				if (mainGrid[row, col] != null)
				{
					if (mainGrid[row, col].UnitType == eUnitType.None)
						continue;
					
					LHUnitManager.SetUnitColor(mainGrid[row, col].UnitColor, mainGrid[row, col].UnitType);
					pickingPlane.CreateUnit_GridPos(new LHPoint2D(row, col), mainGrid[row, col]);
				}
			}
		}
	}
	void RestoreNowDataFromHistory(LHPickingPlane floor)
	{
		Debug.Log("LHUndoMulti.RestoreNowDataFromHistory()\nm_NowPos : " + m_NowPos);

		PatchDataFromGridInfo(m_History[m_NowPos].m_Floors[0].m_MainGrid, floor);
	}
#endregion
	
	
#region Undo
	public void Undo(LHPickingPlane floor, CallBackLambda2 callback)
	{
		// A position of 0 means there is no earlier snapshot. For example, with pos 2 of 3
		// entries, undo moves to 1.
		if (0 >= m_NowPos || m_NowPos > m_History.Count)
		{
			Debug.Log("Can't execute undo!\nBackward history is empty.");
			return;
		}
		
		// The callback runs after the position changes but before the snapshot is rebuilt.
		m_NowPos--;
		callback.Invoke();
		RestoreNowDataFromHistory(floor);
	}
#endregion


#region Redo
	public void Redo(LHPickingPlane floor, CallBackLambda2 callback)
	{
		if (IsNowPosLast())
		{
			Debug.Log("Can't execute redo!\nForward history is empty.");
			return;
		}
		
		m_NowPos++;
		callback.Invoke();
		RestoreNowDataFromHistory(floor);
	}
#endregion


#region Modify Internal Data
	public bool IsNowPosLast()
	{
		// Also true for an empty history, since Count - 1 is -1 there.
		if (m_History.Count - 1 <= m_NowPos)
			return true;
			
		return false;
	}
	public void ClearForwardHistory()
	{
		while(true)
		{
			// For example, Count 5 and pos 2 remove indexes 4 and 3, which leaves 3 entries.
			if (m_History.Count <= m_NowPos + 1)
				break;
				
			Debug.Log("RemoveAt" + (m_History.Count - 1));
			m_History.RemoveAt(m_History.Count - 1);
		}
	}
#endregion


#region For Debug
	void OnGUI()
	{
		string str = string.Empty;
	}
	string GetDataInHistory(int pos)
	{
		if (pos < 0 || m_History.Count - 1 < pos)
		{
			return "Pos is out of range : " + pos;
		}
		
		return m_History[pos].ToString();
	}
#endregion
}

/*
 * Keeps a process-wide map from row controls to their cell controls and turns the rows into a
 * front-division model. Rows call NextCellNumber before making a cell, and AddCell and RemoveCell
 * keep the map in step with the panels. BuildDivisions reads each row's current panel cells
 * through GetCells, not the stored lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Priteza.Datamodel.Priteza.Datamodel.IDM;

namespace SanitaryBrowser
{
  internal class DivisionCache
  {
    /// <summary>
    /// Static, so every row shares it; BuildDivisions emits rows in its enumeration order.
    /// </summary>
    public static readonly Dictionary<DivisionRowControl, List<DivisionCellControl>> RowCells = new Dictionary<DivisionRowControl, List<DivisionCellControl>>();

    public static void AddCell(DivisionRowControl row, DivisionCellControl cell)
    {
      // The first cell for a row creates its list; a cell added twice is stored twice.
      if (!RowCells.ContainsKey(row))
      {
        RowCells.Add(row, new List<DivisionCellControl>(){cell});
        return;
      }

      RowCells[row].Add(cell);
    }

    public static DivisionRowControl RemoveCell(DivisionCellControl cell)
    {
      foreach (var item in RowCells)
      {
        // Matches by reference against the row's panel cells, then removes from the stored list;
        // null when no row shows the cell.
        var cells = item.Key.GetCells();

        DivisionCellControl found = null;

        foreach (var cellControl in cells)
        {
          if (cellControl == cell)
          {
            found = cellControl;
          }
        }

        if (found != null)
        {
          item.Value.Remove(found);
          return item.Key;
        }
      }

      return null;
    }

    public static uint NextCellNumber()
    {
      // One past the highest FRONT_CELL_NO on screen: numbers 3 and 7 give 8, no rows give 1, rows
      // without cells give 2.
      uint cellCount = 1;
      bool hasRows = false;

      foreach (var item in RowCells)
      {
        hasRows = true;
        
        foreach (var cellControl in item.Key.GetCells())
        {
          var cell = cellControl.GetFrontCell();
          if (cell.FRONT_CELL_NO > cellCount)
          {
            cellCount = cell.FRONT_CELL_NO;
          }
        }
      }

      if (hasRows)
      {
        cellCount++;
      }

      return cellCount;
    }

    public static IDMFrontDivisions BuildDivisions()
    {
      var divisions = new IDMFrontDivisions();

      var group = new IDMFrontGroup();
      group.FRONT_GROUP_NO = 0;

      var division = new IDMFrontDivision();

      foreach (var item in RowCells)
      {
        var cells = item.Key.GetCells();

        if (cells.Count == 1)
        {
          var cellControl = cells.FirstOrDefault();
          var z = cellControl.GetCellHeight();
          var frontCell = cellControl.GetFrontCell();
          // One cell of height 250 numbered 4 gives Z250[4].
          division.FRONT_DIVISION_DEF += "Z" + z + "[" + frontCell.FRONT_CELL_NO + "]";
          division.FRONT_CELL.Add(frontCell);
        }
        
        else if (cells.Count > 1)
        {
          // Height comes from the first panel cell before reversing; panel cells 2 and 3 of width
          // 500 give Z250(S500[3]S500[2]). Reversing only touches the fresh list from GetCells.
          int z = cells.FirstOrDefault().GetCellHeight();

          division.FRONT_DIVISION_DEF += "Z" + z + "(";

          cells.Reverse();

          foreach (var cellControl in cells)
          {
            var frontCell = cellControl.GetFrontCell();
            division.FRONT_CELL.Add(frontCell);
            uint height = cellControl.GetCellWidth();
            division.FRONT_DIVISION_DEF += "S" + height + "[" + frontCell.FRONT_CELL_NO + "]";
          }

          division.FRONT_DIVISION_DEF += ")";
        }
      }

      // Every row lands in this one division of group 0.
      group.FRONT_DIVISION.Add(division);

      divisions.FRONT_GROUP.Add(group);

      return divisions;
    }
  }
}

/*
 * A row of cell controls in a filling panel beside an Add Subitem button docked right. The button
 * builds a numbered cell and hands it to AddedSubItem subscribers rather than placing it;
 * PrependCell is what puts a cell into the panel and wires its clicks. Clicks from cells, or on an
 * empty panel, surface as ControlClick with the row as sender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework.Skin.Controls;
using System.Drawing;

namespace SanitaryBrowser
{
  public class DivisionRowControl : UserControl
  {
    private System.ComponentModel.IContainer components;
    private AdvancedButton m_buttonAddSubItem;
    private Panel m_panelMain;

    public DivisionRowControl()
    {
      this.InitializeComponent();
    }

    public event EventHandler ControlClick;

    public event EventHandler<DivisionCellControl> AddedSubItem;

    public void PrependCell(DivisionCellControl cell)
    {
      // Clearing and re-adding the old cells after the new one puts it at index zero of the panel,
      // so GetCells and this_Click see it first; only DivisionCellControl children survive.
      cell.Dock = DockStyle.Left;
      cell.ControlClick += this.uc_ControlClick;

      var controls = new List<DivisionCellControl>();

      foreach (var item in this.m_panelMain.Controls)
      {
        var c = item as DivisionCellControl;
        if (c != null)
        {
          controls.Add(c);
        }
      }

      var controls2 = controls.ToArray();

      this.m_panelMain.Controls.Clear();

      this.m_panelMain.Controls.Add(cell);
      this.m_panelMain.Controls.AddRange(controls2);
    }

    public void DetachCell(DivisionCellControl cell)
    {
      // Only the panel changes; DivisionCache.RowCells is left as is.
      this.m_panelMain.Controls.Remove(cell);
    }

    public List<DivisionCellControl> GetCells()
    {
      // A new list in panel order, so callers may reorder it without moving controls.
      var items = new List<DivisionCellControl>();

      foreach (var item in this.m_panelMain.Controls)
      {
        var c = item as DivisionCellControl;
        if (c != null)
        {
          items.Add(c);
        }
      }

      return items;
    }

    void buttonAddSubItem_Click(object sender, EventArgs e)
    {
      var cell = new DivisionCellControl();
      cell.BackColor = FrontDivisionControl.FrontDivisionCellControlBackColor;
      cell.Margin = new Padding(10);
      // The number is counted over all rows; height follows the first panel cell, or 250 for an
      // empty row.
      var cellCount = DivisionCache.NextCellNumber();

      var items = GetCells();

      uint lastZ = 250;

      if (items.Count > 0)
      {
        var itm = items.FirstOrDefault();
        var z = itm.GetCellHeight();
        lastZ = (uint)z;
      }

      cell.SetCellData(cellCount, lastZ, 500, IDMFrontCellTypes.LIFT_TRUCK_AISLE, 101, 1, 2, 0, 0);

      // With no subscriber the cell is built and dropped.
      AddedSubItem?.Invoke(this, cell);
    }

    void uc_ControlClick(object sender, EventArgs e)
    {
      // Re-raised with the row, not the cell, as sender.
      this.ControlClick?.Invoke(this, e);
    }

    void this_Click(object sender, EventArgs e)
    {
      // Clicking the panel selects its first cell when it has one; only an empty panel raises
      // ControlClick directly.
      bool cellClicked = false;

      foreach (var item in this.m_panelMain.Controls)
      {
        var cell = item as DivisionCellControl;
        if (cell != null)
        {
          cell.PerformControlClick();
          cellClicked = true;
          break;
        }
      }

      if (!cellClicked)
      {
        this.ControlClick?.Invoke(this, e);
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.m_buttonAddSubItem = new Priteza.Framework.Skin.Controls.AdvancedButton();
      this.m_panelMain = new System.Windows.Forms.Panel();
      this.SuspendLayout();
      // 
      // m_buttonAddSubItem
      // 
      this.m_buttonAddSubItem.ActiveTextColor = false;
      this.m_buttonAddSubItem.AdvancedMode = false;
      this.m_buttonAddSubItem.AutoCheck = false;
      this.m_buttonAddSubItem.AutoScaleIcon = false;
      this.m_buttonAddSubItem.BackColor = System.Drawing.Color.Transparent;
      this.m_buttonAddSubItem.BackColorGradient = System.Drawing.Color.White;
      this.m_buttonAddSubItem.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.m_buttonAddSubItem.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_buttonAddSubItem.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_buttonAddSubItem.BottomColorGradient = System.Drawing.Color.Empty;
      this.m_buttonAddSubItem.Checked = false;
      this.m_buttonAddSubItem.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.m_buttonAddSubItem.Description = "";
      this.m_buttonAddSubItem.DisabledIcon = null;
      this.m_buttonAddSubItem.Dock = System.Windows.Forms.DockStyle.Right;
      this.m_buttonAddSubItem.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.m_buttonAddSubItem.Icon = null;
      this.m_buttonAddSubItem.IconMouseDown = null;
      this.m_buttonAddSubItem.IconMouseOver = null;
      this.m_buttonAddSubItem.Id = null;
      this.m_buttonAddSubItem.IgnoreSkin = false;
      this.m_buttonAddSubItem.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.m_buttonAddSubItem.Location = new System.Drawing.Point(770, 0);
      this.m_buttonAddSubItem.Name = "m_buttonAddSubItem";
      this.m_buttonAddSubItem.OneLine = false;
      this.m_buttonAddSubItem.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.m_buttonAddSubItem.ShowDialogIndicator = false;
      this.m_buttonAddSubItem.ShowMenuIndicator = false;
      this.m_buttonAddSubItem.ShowSettingsIndicator = false;
      this.m_buttonAddSubItem.Size = new System.Drawing.Size(50, 109);
      this.m_buttonAddSubItem.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Button;
      this.m_buttonAddSubItem.TabIndex = 20;
      this.m_buttonAddSubItem.Text = "Add Subitem";
      this.m_buttonAddSubItem.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.m_buttonAddSubItem.TextAntiAlias = false;
      this.m_buttonAddSubItem.TextOffset = 0;
      this.m_buttonAddSubItem.UseOverline = false;
      this.m_buttonAddSubItem.UseRightLine = false;
      this.m_buttonAddSubItem.UseVisualStyleBackColor = false;
      this.m_buttonAddSubItem.Click += new System.EventHandler(this.buttonAddSubItem_Click);
      // 
      // m_panelMain
      // 
      this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_panelMain.Location = new System.Drawing.Point(0, 0);
      this.m_panelMain.Margin = new System.Windows.Forms.Padding(2);
      this.m_panelMain.Name = "m_panelMain";
      this.m_panelMain.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
      this.m_panelMain.Size = new System.Drawing.Size(770, 109);
      this.m_panelMain.TabIndex = 21;
      this.m_panelMain.Click += new System.EventHandler(this.this_Click);
      // 
      // IDMFrontDivisionRowCellsContainerControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.m_panelMain);
      this.Controls.Add(this.m_buttonAddSubItem);
      this.Margin = new System.Windows.Forms.Padding(2);
      this.Name = "IDMFrontDivisionRowCellsContainerControl";
      this.Size = new System.Drawing.Size(820, 109);
      this.ResumeLayout(false);

    }
    #endregion
  }
}

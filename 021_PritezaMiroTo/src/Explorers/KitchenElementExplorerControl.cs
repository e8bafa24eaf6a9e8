/*
 * Room element tree explorer with a search, group and collapse bar docked on top. The bar's events
 * are wired in the constructor, but the tree itself is created only when the base holder first
 * shows the explorer, so every handler skips the call while the tree is null. The grouping choice
 * is also saved in user settings, apart from other lists' grouping.
 */
using CommonClasses;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Datamodel;
using Priteza.MiroTo;

using WPFControls.Explorers;
using System.Windows.Threading;

namespace Priteza.MiroTo.Explorers
{
  public partial class KitchenElementExplorerControl : ExplorerControlHolder<WPFControls.RoomElementsExplorer.RoomElementsTreeControl>, IExplorer
  {
    private System.ComponentModel.IContainer components;
    private SortExplorerControl sortExplorerControl1;

    #region Constructor
    public KitchenElementExplorerControl()
      : base()
      {
        InitializeComponent();

        // These can fire before the tree exists; until then the null checks in the handlers drop
        // them.
        sortExplorerControl1.SearchTextChanged += sortExplorerControl1_SearchTextChanged;
        sortExplorerControl1.GroupModeChanged += sortExplorerControl1_GroupModeChanged;
        sortExplorerControl1.CollapseChanged += sortExplorerControl1_CollapseChanged;
      }
    #endregion Constructor

    #region IExplorer Members

    /// <summary>
    /// Identifies this explorer as the room category one.
    /// </summary>
    public ExplorerType Type
    {
      get
      {
        return ExplorerType.RoomCategory;
      }
    }

    #endregion IExplorer Members

    #region Methods

    internal void UpdateExplorerControl()
    {
      // Refreshes the bar's captions in the current language; the tree is not touched.
      sortExplorerControl1.InitializeLanguage();
    }

    private void sortExplorerControl1_SearchTextChanged(string searchText)
    {
      m_tWPFControl?.Search(searchText);
    }

    /// <summary>
    /// The kitchen list has its own saved grouping setting, stored before the list regroups.
    /// </summary>
    private void sortExplorerControl1_GroupModeChanged(bool group)
    {
      Get.PritezaSettings.CurrentUserSettings.GroupObjectsInSideExplorerKitchen = group;
      m_tWPFControl?.Group(group);
    }

    private void sortExplorerControl1_CollapseChanged(bool collapse)
    {
      // Collapses or expands the tree's nodes as the bar asks.
      m_tWPFControl?.Collapse(collapse);
    }
    #endregion Methods

    #region Windows Form Designer generated code

    protected override void Dispose(bool disposing)
    {
      if( disposing )
        if (components != null)
          components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// The bar is added here, before the base holder adds the filling host in InitColtrol and
    /// brings it to the front.
    /// </summary>
    private void InitializeComponent()
    {
      sortExplorerControl1 = new SortExplorerControl();
      this.SuspendLayout();
      // 
      // sortExplorerControl1
      // 
      this.sortExplorerControl1.Dock = System.Windows.Forms.DockStyle.Top;
      this.sortExplorerControl1.Location = new System.Drawing.Point(0, 0);
      this.sortExplorerControl1.Name = "sortExplorerControl1";
      this.sortExplorerControl1.Size = new System.Drawing.Size(221, 30);
      this.sortExplorerControl1.TabIndex = 0;
      this.Controls.Add(this.sortExplorerControl1);

      // 
      // RoomElementExplorerControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.Name = "RoomElementExplorerControl";
      this.Size = new System.Drawing.Size(221, 471);
      this.ResumeLayout(false);

    }

    #endregion
  }
}

/*
 * Materials list explorer whose top bar offers sorting by name or by newly added in place of
 * grouping. The sort options are built in InitColtrol, after the base creates the hosted list,
 * with the saved default order preselected. Choosing an order saves it as the new default and
 * re-sorts the list; search text goes straight to the list, and both are skipped while the list
 * does not yet exist.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.Datamodel;
using Priteza.Framework;
using Priteza.MiroTo;
using WPFControls;

using WPFControls.Explorers;
using WPFControls.Explorers.MaterialsExplorer;
using Priteza.Datamodel.Priteza.Datamodel.Materials;

namespace Priteza.MiroTo.Explorers
{
  public partial class MaterialsExplorerControl : ExplorerControlHolder<WPFControls.Explorers.MaterialsExplorer.MaterialsListControl>, IExplorer
  {
    private System.ComponentModel.IContainer components;
    private SortExplorerControl sortExplorerControl1;

    #region Constructor
    public MaterialsExplorerControl()
    {
      InitializeComponent();

      sortExplorerControl1.SortModeChanged += new SortExplorerControl.SortModeChangedHandler(SortExplorerControl_SortModeChanged);
      sortExplorerControl1.SearchTextChanged += sortExplorerControl1_SearchTextChanged;
    }

    /// <summary>
    /// Runs once, on first show, through the base ShowExplorer.
    /// </summary>
    public override void InitColtrol()
    {
      base.InitColtrol();

      // Materials have no grouping, so only sort and search are offered.
      sortExplorerControl1.IsGroupingButtonVisible = false;

      List<object> materialSortOptions = new List<object>();

      // Each option's Tag holds its sorting type, which SortExplorerControl_SortModeChanged reads
      // back; the list order matches the index chosen below.
      materialSortOptions.Add( new TranslatedStringObject( () => FrameworkStrings.NAME ) { Tag = MaterialSortingTypes.BY_MATERIAL_NAME } );
      materialSortOptions.Add( new TranslatedStringObject( () => ControlsStrings.NEWLY_ADDED ) { Tag = MaterialSortingTypes.NEWLY_ADDED } );

      // The index follows the option order above: name gives 0, newly added gives 1, and any other
      // saved value leaves -1.
      int selIndex = -1;
      switch ( Get.PritezaSettings.CurrentUserSettings.DefaultMaterialSortingType )
      {
        case MaterialSortingTypes.BY_MATERIAL_NAME:
            selIndex = 0;
            break;

        case MaterialSortingTypes.NEWLY_ADDED:
          selIndex = 1;
          break;
      }

      sortExplorerControl1.AttachSortingModel( materialSortOptions, selIndex );

      //ova forma nije zakacena za portal hosta, nego je samo klasica wpf forma i ovaj redosled je bitan i napomene su smestene ovde da se ne bi u buducnosti pomerao
      this.sortExplorerControl1.SendToBack();

    }
    #endregion Constructor
    internal void UpdateExplorerControl()
    {
      sortExplorerControl1.InitializeLanguage();
    }

    /// <summary>
    /// The chosen order is stored as the default before the list is rebuilt.
    /// </summary>
    private void SortExplorerControl_SortModeChanged(object sorting)
    {
      // The argument must be one of the option objects built in InitColtrol; any other type fails
      // the cast.
      var sortingType = (MaterialSortingTypes)((TranslatedStringObject)sorting).Tag;
      Get.PritezaSettings.CurrentUserSettings.DefaultMaterialSortingType = sortingType;
      m_tWPFControl?.Sort(sortingType);
    }

    private void sortExplorerControl1_SearchTextChanged(string searchText)
    {
      m_tWPFControl?.Search(searchText);
    }

    #region IExplorer Members

    #region IExplorer Members

    /// <summary>
    /// Identifies this explorer as the materials one.
    /// </summary>
    public ExplorerType Type
    {
      get
      {
        return ExplorerType.Materials;
      }
    }
    #endregion IExplorer Members

    #endregion IExplorer Members

    #region Windows Form Designer generated code

    protected override void Dispose(bool disposing)
    {
      if( disposing )
        if (components != null)
          components.Dispose();
      base.Dispose(disposing);
    }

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
      // TileExplorerControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "TileExplorerControl";
      this.Size = new System.Drawing.Size(221, 471);
      this.ResumeLayout(false);

      this.BackColor = System.Drawing.Color.White;
    }

    #endregion

  }
}

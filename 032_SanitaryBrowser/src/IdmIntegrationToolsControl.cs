/*
 * Hosts a tab control of IDM tool pages (objects, DB variations, object variations, materials,
 * styles, restrictions, price groups), each holding one child control except Price Groups. The
 * host pushes the current database and product selection in through ApplySelection and
 * ApplyProductGroup. These cache it in private properties and reload only the control on the
 * visible tab, and only when a reference changed or a reload is forced. Switching tabs forces a
 * reload, so a newly shown tab picks up the cached context. Selection events from the child
 * controls are passed outward, and a GoToMaterial request jumps to the materials tab.
 */
using System;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework.UI;
using Priteza.Framework.Util;

namespace SanitaryBrowser
{
  /// <summary>
  /// Used for IDM integration tools (definition of classes, attributes)
  /// </summary>
  public class IdmIntegrationToolsControl : UserControl
  {
    /// <summary>
    /// Raised when either the objects list or the object variations control reports a selected
    /// sanitary object; the sender passed on is the child control, not this control.
    /// </summary>
    public EventHandler<ISanitary> SanitarySelected;

    /// <summary>
    /// Raised with the material reported by the materials list's MaterialChanged event.
    /// </summary>
    public EventHandler<IDMMaterial> MaterialSelected;

    private System.ComponentModel.IContainer components;
    private Priteza.Framework.Skin.Controls.AdvancedTabControl m_tabControlKitchenIntegrationTools;
    private System.Windows.Forms.TabPage m_tabPageMaterials;
    private System.Windows.Forms.TabPage m_tabPageFeaturesToOptions;
    private MaterialsListViewControl m_idmMaterialViewControl;
    private VariationFeatureOptionsControl m_idmVariationFeatureOptionsControl;
    private System.Windows.Forms.TabPage m_tabPageProductGroupFeatureClasses;
    private FeatureClassesControl m_idmProductGroupFeatureClassControl;
    private System.Windows.Forms.TabPage m_tabPageObjects;
    private IdmObjectsControl m_idmObjectsListViewControl;
    private System.Windows.Forms.TabPage m_tabPageStyles;
    private IdmStylesListControl m_idmStylesListControl;
    private System.Windows.Forms.TabPage m_tabPageRestrictions;
    private RestrictionsViewControl m_idmRestrictionsViewControl;
    private System.Windows.Forms.TabPage m_tabPagePriceGroup;
    /// <summary>
    /// The context from the last Apply call, kept so that a tab switch can replay it; all of it is
    /// compared by reference, not by value.
    /// </summary>
    private ISanitaryDatabase CurrentDatabase { get; set; }
    private ISanitarySeries CurrentProductGroup { get; set; }
    private ISanitaryProductType CurrentProductType { get; set; }
    private ISanitaryProductLine CurrentProductLine { get; set; }
    private IDMCombinationObjectFilter CurrentIdmCombinationObjectFilter { get; set; }

    public IdmIntegrationToolsControl()
    {
      InitializeComponent();
      // At any DPI other than 96 the designer's 160x36 tab size is replaced by a DPI-compensated
      // 170x34.
      if (DeviceDpi != 96)
      {
        m_tabControlKitchenIntegrationTools.ItemSize = DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(170, 34));
      }

      // Both the objects list and the feature class list route into the same handler and the same
      // outgoing event.
      m_idmObjectsListViewControl.ObjectSelected += OnObjectSelected;
      m_idmProductGroupFeatureClassControl.SelectedIndexChanged += OnObjectSelected;
      m_idmMaterialViewControl.MaterialChanged += OnMaterialChanged;
      m_idmVariationFeatureOptionsControl.GoToMaterial += OnGoToMaterial;
    }

    private void OnGoToMaterial(object sender, IDMMaterial material)
        {
      using (new WaitCursor())
      {
        // The tab is switched first because a change of SelectedTab raises SelectedIndexChanged,
        // which loads the cached database into the materials list before the material is selected
        // in it.
        m_tabControlKitchenIntegrationTools.SelectedTab = m_tabPageMaterials;
        m_idmMaterialViewControl.SelectMaterialItem(material);
      }
    }

    private void OnMaterialChanged(object sender, IDMMaterial material)
        {
      MaterialSelected?.Invoke(sender, material);
    }

    private void OnObjectSelected(object sender, ISanitary sanitary)
        {
      SanitarySelected?.Invoke(sender, sanitary);
    }

    // Used to load additional stuff
    public void ApplySelection(ISanitaryDatabase database, ISanitarySeries productGroup, ISanitaryProductLine productLine, ISanitaryProductType productType, IDMCombinationObjectFilter filter, bool forceReload = false)
        {
      // The non-short-circuit | evaluates every comparison, but any changed reference or
      // forceReload is enough to update all five cached values. The database and product group are
      // passed through "as" casts, so objects of non-IDM types reach the child controls as null.
      if (CurrentDatabase != database || CurrentProductGroup != productGroup || CurrentProductType != productType || CurrentProductLine != productLine || (object)CurrentIdmCombinationObjectFilter != (object)filter | forceReload)
      {
        CurrentDatabase = database;
        CurrentProductGroup = productGroup;
        CurrentProductType = productType;
        CurrentProductLine = productLine;
        CurrentIdmCombinationObjectFilter = filter;
        // Only the visible tab's control is loaded; the other tabs catch up through the forced
        // reload when they are selected, and Price Groups receives nothing.
        if ((object)m_tabControlKitchenIntegrationTools.SelectedTab == (object)m_tabPageMaterials)
        {
          m_idmMaterialViewControl.ShowDatabase(database as IDMSanitaryDatabase, "", null);
        }
        else if ((object)m_tabControlKitchenIntegrationTools.SelectedTab == (object)m_tabPageFeaturesToOptions)
        {
          m_idmVariationFeatureOptionsControl.SetDatabase(database as IDMSanitaryDatabase);
        }
        else if ((object)m_tabControlKitchenIntegrationTools.SelectedTab == (object)m_tabPageObjects)
        {
          m_idmObjectsListViewControl.SetCurrentContext(database, productGroup, productLine, productType, filter);
        }
        else if ((object)m_tabControlKitchenIntegrationTools.SelectedTab == (object)m_tabPageProductGroupFeatureClasses)
        {
          m_idmProductGroupFeatureClassControl.SetProductGroup(productGroup as IDMSanitarySeriesProductGroup);
        }
        else if ((object)m_tabControlKitchenIntegrationTools.SelectedTab == (object)m_tabPageStyles)
        {
          m_idmStylesListControl.SetDatabase(database as IDMSanitaryDatabase, "");
        }
        else if ((object)m_tabControlKitchenIntegrationTools.SelectedTab == (object)m_tabPageRestrictions)
        {
          m_idmRestrictionsViewControl.SetDatabase(database as IDMSanitaryDatabase, "");
        }
      }
    }

    /// <summary>
    /// A narrower update that caches only the product group and refreshes only the object
    /// variations tab.
    /// </summary>
    public void ApplyProductGroup(ISanitarySeries productGroup, bool forceReload = false)
    {
      if (!((object)CurrentProductGroup == (object)productGroup) | forceReload)
      {
        CurrentProductGroup = productGroup;
        if ((object)m_tabControlKitchenIntegrationTools.SelectedTab == (object)m_tabPageProductGroupFeatureClasses)
        {
          m_idmProductGroupFeatureClassControl.SetProductGroup(productGroup as IDMSanitarySeriesProductGroup);
        }
      }
    }

    /// <summary>
    /// Both calls are forced, so on the object variations tab SetProductGroup runs twice, once from
    /// each call.
    /// </summary>
    private void OnTabSelectedIndexChanged(object sender, EventArgs e)
        {
      ApplySelection(CurrentDatabase, CurrentProductGroup, CurrentProductLine, CurrentProductType, CurrentIdmCombinationObjectFilter, true);
      ApplyProductGroup(CurrentProductGroup, true);
    }

    protected override void Dispose(bool disposing)
        {
      if (disposing && components is not null)
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    // Required by the Windows Form Designer
    private void InitializeComponent()
        {
      this.m_tabControlKitchenIntegrationTools = new Priteza.Framework.Skin.Controls.AdvancedTabControl();
      this.m_tabPageObjects = new System.Windows.Forms.TabPage();
      this.m_idmObjectsListViewControl = new IdmObjectsControl();
      this.m_tabPageFeaturesToOptions = new System.Windows.Forms.TabPage();
      this.m_idmVariationFeatureOptionsControl = new VariationFeatureOptionsControl();
      this.m_tabPageProductGroupFeatureClasses = new System.Windows.Forms.TabPage();
      this.m_idmProductGroupFeatureClassControl = new FeatureClassesControl();
      this.m_tabPageMaterials = new System.Windows.Forms.TabPage();
      this.m_idmMaterialViewControl = new MaterialsListViewControl();
      this.m_tabPageStyles = new System.Windows.Forms.TabPage();
      this.m_idmStylesListControl = new IdmStylesListControl();
      this.m_tabPageRestrictions = new System.Windows.Forms.TabPage();
      this.m_idmRestrictionsViewControl = new RestrictionsViewControl();
      this.m_tabPagePriceGroup = new System.Windows.Forms.TabPage();
      this.m_tabControlKitchenIntegrationTools.SuspendLayout();
      this.m_tabPageObjects.SuspendLayout();
      this.m_tabPageFeaturesToOptions.SuspendLayout();
      this.m_tabPageProductGroupFeatureClasses.SuspendLayout();
      this.m_tabPageMaterials.SuspendLayout();
      this.m_tabPageStyles.SuspendLayout();
      this.m_tabPageRestrictions.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_tabControlKitchenIntegrationTools
      // 
      this.m_tabControlKitchenIntegrationTools.ActiveBackgroundColor = System.Drawing.SystemColors.Control;
      this.m_tabControlKitchenIntegrationTools.BackColorGradient = System.Drawing.Color.Silver;
      this.m_tabControlKitchenIntegrationTools.BackColorGradientSelected = System.Drawing.Color.LightGray;
      this.m_tabControlKitchenIntegrationTools.BoldFont = true;
      this.m_tabControlKitchenIntegrationTools.ControlColor = System.Drawing.SystemColors.Control;
      this.m_tabControlKitchenIntegrationTools.Controls.Add(this.m_tabPageObjects);
      this.m_tabControlKitchenIntegrationTools.Controls.Add(this.m_tabPageFeaturesToOptions);
      this.m_tabControlKitchenIntegrationTools.Controls.Add(this.m_tabPageProductGroupFeatureClasses);
      this.m_tabControlKitchenIntegrationTools.Controls.Add(this.m_tabPageMaterials);
      this.m_tabControlKitchenIntegrationTools.Controls.Add(this.m_tabPageStyles);
      this.m_tabControlKitchenIntegrationTools.Controls.Add(this.m_tabPageRestrictions);
      this.m_tabControlKitchenIntegrationTools.Controls.Add(this.m_tabPagePriceGroup);
      this.m_tabControlKitchenIntegrationTools.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_tabControlKitchenIntegrationTools.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
      this.m_tabControlKitchenIntegrationTools.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
      this.m_tabControlKitchenIntegrationTools.ForeColorGradientSelected = System.Drawing.Color.FromArgb(180, 180, 180);
      this.m_tabControlKitchenIntegrationTools.HotTrack = true;
      this.m_tabControlKitchenIntegrationTools.ItemSize = new System.Drawing.Size(160, 36);
      this.m_tabControlKitchenIntegrationTools.LeftActiveLine = false;
      this.m_tabControlKitchenIntegrationTools.LeftBorder = false;
      this.m_tabControlKitchenIntegrationTools.LineActiveStatusColor = System.Drawing.Color.FromArgb(235, 93, 11);
      this.m_tabControlKitchenIntegrationTools.LineStatusColor = System.Drawing.Color.FromArgb(213, 213, 213);
      this.m_tabControlKitchenIntegrationTools.Location = new System.Drawing.Point(0, 0);
      this.m_tabControlKitchenIntegrationTools.Margin = new System.Windows.Forms.Padding(0);
      this.m_tabControlKitchenIntegrationTools.MouseOverBackgroundColor = System.Drawing.Color.FromArgb(222, 222, 222);
      this.m_tabControlKitchenIntegrationTools.MouseOverLineStatusColor = System.Drawing.Color.FromArgb(178, 178, 178);
      this.m_tabControlKitchenIntegrationTools.Multiline = true;
      this.m_tabControlKitchenIntegrationTools.Name = "m_tabControlKitchenIntegrationTools";
      this.m_tabControlKitchenIntegrationTools.Padding = new System.Drawing.Point(6, 8);
      this.m_tabControlKitchenIntegrationTools.SelectedIndex = 0;
      this.m_tabControlKitchenIntegrationTools.Size = new System.Drawing.Size(2242, 1125);
      this.m_tabControlKitchenIntegrationTools.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
      this.m_tabControlKitchenIntegrationTools.Style = Priteza.Framework.Skin.Controls.AdvancedTabControlStyle.Default;
      this.m_tabControlKitchenIntegrationTools.TabButtonBackColor = System.Drawing.Color.FromArgb(235, 235, 235);
      this.m_tabControlKitchenIntegrationTools.TabIndex = 7;
      this.m_tabControlKitchenIntegrationTools.TextColor = System.Drawing.Color.FromArgb(0, 0, 0);
      this.m_tabControlKitchenIntegrationTools.SelectedIndexChanged += this.OnTabSelectedIndexChanged;
      // 
      // m_tabPageObjects
      // 
      this.m_tabPageObjects.BackColor = System.Drawing.SystemColors.Control;
      this.m_tabPageObjects.Controls.Add(this.m_idmObjectsListViewControl);
      this.m_tabPageObjects.Location = new System.Drawing.Point(4, 40);
      this.m_tabPageObjects.Margin = new System.Windows.Forms.Padding(4);
      this.m_tabPageObjects.Name = "m_tabPageObjects";
      this.m_tabPageObjects.Padding = new System.Windows.Forms.Padding(4);
      this.m_tabPageObjects.Size = new System.Drawing.Size(2234, 1081);
      this.m_tabPageObjects.TabIndex = 10;
      this.m_tabPageObjects.Text = "Objects";
      // 
      // m_idmObjectsListViewControl
      // 
      this.m_idmObjectsListViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_idmObjectsListViewControl.Location = new System.Drawing.Point(4, 4);
      this.m_idmObjectsListViewControl.Margin = new System.Windows.Forms.Padding(2);
      this.m_idmObjectsListViewControl.Name = "m_idmObjectsListViewControl";
      this.m_idmObjectsListViewControl.Size = new System.Drawing.Size(2226, 1073);
      this.m_idmObjectsListViewControl.TabIndex = 0;
      // 
      // m_tabPageFeaturesToOptions
      // 
      this.m_tabPageFeaturesToOptions.BackColor = System.Drawing.SystemColors.Control;
      this.m_tabPageFeaturesToOptions.Controls.Add(this.m_idmVariationFeatureOptionsControl);
      this.m_tabPageFeaturesToOptions.Location = new System.Drawing.Point(4, 40);
      this.m_tabPageFeaturesToOptions.Margin = new System.Windows.Forms.Padding(4);
      this.m_tabPageFeaturesToOptions.Name = "m_tabPageFeaturesToOptions";
      this.m_tabPageFeaturesToOptions.Padding = new System.Windows.Forms.Padding(4);
      this.m_tabPageFeaturesToOptions.Size = new System.Drawing.Size(2234, 1081);
      this.m_tabPageFeaturesToOptions.TabIndex = 8;
      this.m_tabPageFeaturesToOptions.Text = "DB Variations";
      // 
      // m_idmVariationFeatureOptionsControl
      // 
      this.m_idmVariationFeatureOptionsControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_idmVariationFeatureOptionsControl.Location = new System.Drawing.Point(4, 4);
      this.m_idmVariationFeatureOptionsControl.Margin = new System.Windows.Forms.Padding(2);
      this.m_idmVariationFeatureOptionsControl.Name = "m_idmVariationFeatureOptionsControl";
      this.m_idmVariationFeatureOptionsControl.Size = new System.Drawing.Size(2226, 1073);
      this.m_idmVariationFeatureOptionsControl.TabIndex = 0;
      // 
      // m_tabPageProductGroupFeatureClasses
      // 
      this.m_tabPageProductGroupFeatureClasses.BackColor = System.Drawing.SystemColors.Control;
      this.m_tabPageProductGroupFeatureClasses.Controls.Add(this.m_idmProductGroupFeatureClassControl);
      this.m_tabPageProductGroupFeatureClasses.Location = new System.Drawing.Point(4, 40);
      this.m_tabPageProductGroupFeatureClasses.Margin = new System.Windows.Forms.Padding(4);
      this.m_tabPageProductGroupFeatureClasses.Name = "m_tabPageProductGroupFeatureClasses";
      this.m_tabPageProductGroupFeatureClasses.Padding = new System.Windows.Forms.Padding(4);
      this.m_tabPageProductGroupFeatureClasses.Size = new System.Drawing.Size(2234, 1081);
      this.m_tabPageProductGroupFeatureClasses.TabIndex = 9;
      this.m_tabPageProductGroupFeatureClasses.Text = "Object Variations";
      // 
      // m_idmProductGroupFeatureClassControl
      // 
      this.m_idmProductGroupFeatureClassControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_idmProductGroupFeatureClassControl.Location = new System.Drawing.Point(4, 4);
      this.m_idmProductGroupFeatureClassControl.Margin = new System.Windows.Forms.Padding(2);
      this.m_idmProductGroupFeatureClassControl.Name = "m_idmProductGroupFeatureClassControl";
      this.m_idmProductGroupFeatureClassControl.Size = new System.Drawing.Size(2226, 1073);
      this.m_idmProductGroupFeatureClassControl.TabIndex = 2;
      // 
      // m_tabPageMaterials
      // 
      this.m_tabPageMaterials.BackColor = System.Drawing.SystemColors.Control;
      this.m_tabPageMaterials.Controls.Add(this.m_idmMaterialViewControl);
      this.m_tabPageMaterials.Location = new System.Drawing.Point(4, 40);
      this.m_tabPageMaterials.Margin = new System.Windows.Forms.Padding(4);
      this.m_tabPageMaterials.Name = "m_tabPageMaterials";
      this.m_tabPageMaterials.Padding = new System.Windows.Forms.Padding(4);
      this.m_tabPageMaterials.Size = new System.Drawing.Size(2234, 1081);
      this.m_tabPageMaterials.TabIndex = 7;
      this.m_tabPageMaterials.Text = "Materials";
      // 
      // m_idmMaterialViewControl
      // 
      this.m_idmMaterialViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_idmMaterialViewControl.Location = new System.Drawing.Point(4, 4);
      this.m_idmMaterialViewControl.Margin = new System.Windows.Forms.Padding(4);
      this.m_idmMaterialViewControl.Name = "m_idmMaterialViewControl";
      this.m_idmMaterialViewControl.Size = new System.Drawing.Size(2226, 1073);
      this.m_idmMaterialViewControl.TabIndex = 0;
      // 
      // m_tabPageStyles
      // 
      this.m_tabPageStyles.BackColor = System.Drawing.SystemColors.Control;
      this.m_tabPageStyles.Controls.Add(this.m_idmStylesListControl);
      this.m_tabPageStyles.Location = new System.Drawing.Point(4, 40);
      this.m_tabPageStyles.Margin = new System.Windows.Forms.Padding(4);
      this.m_tabPageStyles.Name = "m_tabPageStyles";
      this.m_tabPageStyles.Padding = new System.Windows.Forms.Padding(4);
      this.m_tabPageStyles.Size = new System.Drawing.Size(2234, 1081);
      this.m_tabPageStyles.TabIndex = 11;
      this.m_tabPageStyles.Text = "Styles";
      // 
      // m_idmStylesListControl
      // 
      this.m_idmStylesListControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_idmStylesListControl.Location = new System.Drawing.Point(4, 4);
      this.m_idmStylesListControl.Margin = new System.Windows.Forms.Padding(2);
      this.m_idmStylesListControl.Name = "m_idmStylesListControl";
      this.m_idmStylesListControl.Size = new System.Drawing.Size(2226, 1073);
      this.m_idmStylesListControl.TabIndex = 0;
      // 
      // m_tabPageRestrictions
      // 
      this.m_tabPageRestrictions.Controls.Add(this.m_idmRestrictionsViewControl);
      this.m_tabPageRestrictions.Location = new System.Drawing.Point(4, 40);
      this.m_tabPageRestrictions.Margin = new System.Windows.Forms.Padding(4);
      this.m_tabPageRestrictions.Name = "m_tabPageRestrictions";
      this.m_tabPageRestrictions.Size = new System.Drawing.Size(2234, 1081);
      this.m_tabPageRestrictions.TabIndex = 12;
      this.m_tabPageRestrictions.Text = "Restrictions";
      this.m_tabPageRestrictions.UseVisualStyleBackColor = true;
      // 
      // m_idmRestrictionsViewControl
      // 
      this.m_idmRestrictionsViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_idmRestrictionsViewControl.Location = new System.Drawing.Point(0, 0);
      this.m_idmRestrictionsViewControl.Name = "m_idmRestrictionsViewControl";
      this.m_idmRestrictionsViewControl.Size = new System.Drawing.Size(2234, 1081);
      this.m_idmRestrictionsViewControl.TabIndex = 0;
      // 
      // m_tabPagePriceGroup
      // 
      this.m_tabPagePriceGroup.Location = new System.Drawing.Point(4, 40);
      this.m_tabPagePriceGroup.Name = "m_tabPagePriceGroup";
      this.m_tabPagePriceGroup.Padding = new System.Windows.Forms.Padding(3);
      this.m_tabPagePriceGroup.Size = new System.Drawing.Size(2234, 1081);
      this.m_tabPagePriceGroup.TabIndex = 13;
      this.m_tabPagePriceGroup.Text = "Price Groups";
      this.m_tabPagePriceGroup.UseVisualStyleBackColor = true;
      // 
      // IDMIntegrationToolsControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(12.0f, 25.0f);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.m_tabControlKitchenIntegrationTools);
      this.Margin = new System.Windows.Forms.Padding(4);
      this.Name = "IDMIntegrationToolsControl";
      this.Size = new System.Drawing.Size(2242, 1125);
      this.m_tabControlKitchenIntegrationTools.ResumeLayout(false);
      this.m_tabPageObjects.ResumeLayout(false);
      this.m_tabPageFeaturesToOptions.ResumeLayout(false);
      this.m_tabPageProductGroupFeatureClasses.ResumeLayout(false);
      this.m_tabPageMaterials.ResumeLayout(false);
      this.m_tabPageStyles.ResumeLayout(false);
      this.m_tabPageRestrictions.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}

#if OTHER_VERSION // a namespace nowhere in the commit
using Priteza.Framework.Skin.Core;
#endif
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Util;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Framework;
using Priteza.Datamodel.Drametro;
#if OTHER_VERSION // a namespace nowhere in the commit
using Priteza.Datamodel.Wand.WandData3D;
#endif

namespace SanitaryBrowser;

/// <summary>
/// Hosts a tab per catalogue view and reloads only the active tab when the product selection or the
/// tab changes.
/// </summary>
public class DrametroIntegrationToolsControl : UserControl
{
    /// <summary>
    /// Public delegate fields rather than events, so any holder can also assign or invoke them
    /// directly.
    /// </summary>
    public EventHandler<ISanitary> SanitarySelected;
    public EventHandler<Object3D> Object3DSelected;
    public EventHandler<Material> MaterialSelected;
    private IContainer components = null;
    private AdvancedTabControl m_tabControlDRAMETROIntegrationTools;
    private TabPage m_tabPageObjects;
    private TabPage m_tabPageBaugruppes;
    private BaugruppeTreeControl m_drametroBaugrupeTreeListViewControl;
    private TabPage m_tabPageVariationsGroup;
    private TabPage m_tabPageMaterials;
    private TabPage m_tabPageOrderNumberSchema;
    private TabPage m_tabPageGeometries;
    private TabPage m_tabPagePunktTyp;
    private TabPage m_tabPageGeoVariation;
    private MaterialListViewControl m_drametroMaterialListViewControl;
    private DrametroObjectsListViewControl m_drametroObjectsListViewControl;
    private GeometryListView m_drametroGeometriesListViewControl;
    private OrderNumberSchemaListControl m_drametroOrderNumberSchemaControl;
    private DrametroVariationGroupsListControl m_drametroVariationGroupsControl;
    private PunktTypListControl m_drametroPunktTypListControl;
    private GeoVariationListViewControl m_drametroGeoVariationListViewControl;
    private ISanitaryDatabase CurrentDatabase { get; set; } = null;


    private ISanitarySeries CurrentProductGroup { get; set; } = null;


    private ISanitaryProductType CurrentProductType { get; set; } = null;


    private ISanitaryProductLine CurrentProductLine { get; set; } = null;

    public DrametroIntegrationToolsControl()
    {
        InitializeComponent();
        // Tab item size is only rescaled off the 96 DPI baseline; at 96 the designer size from
        // InitializeComponent stays.
        if (base.DeviceDpi != 96)
        {
            m_tabControlDRAMETROIntegrationTools.ItemSize = DpiCompensateHelper.CompensateDpi(new Size(170, 34));
        }

        // Child selections are forwarded through this control's own events, so hosts subscribe
        // here instead of to each list.
        m_drametroObjectsListViewControl.SanitaryItemSelected += new EventHandler<ISanitary>(OnSanitaryItemSelected);
        m_drametroBaugrupeTreeListViewControl.Object3DSelected += new EventHandler<Object3D>(OnObject3DSelected);
        m_drametroMaterialListViewControl.MaterialSelected += new EventHandler<Material>(OnMaterialSelected);
        m_drametroGeometriesListViewControl.GeometrySelected += new EventHandler<Geometrie>(OnGeometrySelected);
    }

    private void OnSanitaryItemSelected(object sender, ISanitary sanitary)
    {
        SanitarySelected?.Invoke(sender, sanitary);
    }
    private void OnObject3DSelected(object sender, Object3D object3D)
    {
        Object3DSelected?.Invoke(sender, object3D);
    }
    private void OnMaterialSelected(object sender, Material material)
    {
        MaterialSelected?.Invoke(sender, material);
    }

    private void OnGeometrySelected(object sender, Geometrie geometry)
    {
        using (new WaitCursor(this))
        {
            // The cast yields null when the current database is not an DrametroDatabase or none was
            // set yet, and the DrametroDb access below then throws.
            DrametroDatabase dataBase = CurrentDatabase as DrametroDatabase;
            // The preview is built even when no one subscribes to Object3DSelected; the null check
            // comes after the build.
            Object3D object3D = PreviewBuilder.BuildDummyGeometry(geometry, dataBase.DrametroDb);
            // Copied to a local so a handler removed between the check and the call cannot leave a
            // null delegate.
            EventHandler<Object3D> eventHandler = Object3DSelected;
            if (eventHandler == null)
            {
                return;
            }

            eventHandler(sender, object3D);
        }
    }

    public void UpdateSelection(ISanitaryDatabase database, ISanitarySeries series, ISanitaryProductLine productLine, ISanitaryProductType productType, bool forceUpdate = false)
    {
        // Non-short-circuit | so forceUpdate is always evaluated; the refresh runs when any of the
        // four selection values changed by reference or when forced. The stored context is updated
        // before the tab check so a later tab switch can replay it.
        if ((CurrentDatabase != database || CurrentProductGroup != series || CurrentProductType != productType || CurrentProductLine != productLine) | forceUpdate)
        {
            CurrentDatabase = database;
            CurrentProductGroup = series;
            CurrentProductType = productType;
            CurrentProductLine = productLine;
            // Only the visible tab is reloaded; other tabs stay stale until
            // OnTabSelectedIndexChanged replays the stored context with forceUpdate set.
            if (m_tabControlDRAMETROIntegrationTools.SelectedTab == m_tabPageObjects)
            {
                m_drametroObjectsListViewControl.SetCurrentContext(database, series, productLine, productType);
            }
            else if (m_tabControlDRAMETROIntegrationTools.SelectedTab == m_tabPageBaugruppes)
            {
                m_drametroBaugrupeTreeListViewControl.SetDatabase(database);
            }
            else if (m_tabControlDRAMETROIntegrationTools.SelectedTab == m_tabPageVariationsGroup)
            {
                m_drametroVariationGroupsControl.ShowSanitaryDatabase(database, series);
            }
            else if (m_tabControlDRAMETROIntegrationTools.SelectedTab == m_tabPageMaterials)
            {
                // The materials and order number schema lists get only the database; series and
                // product line are not passed.
                m_drametroMaterialListViewControl.SetDatabase(database, null);
            }
            else if (m_tabControlDRAMETROIntegrationTools.SelectedTab == m_tabPageOrderNumberSchema)
            {
                m_drametroOrderNumberSchemaControl.LoadFromSanitaryDatabase(database, null);
            }
            else if (m_tabControlDRAMETROIntegrationTools.SelectedTab == m_tabPageGeometries)
            {
                m_drametroGeometriesListViewControl.SetDatabase(database);
            }
            else if (m_tabControlDRAMETROIntegrationTools.SelectedTab == m_tabPagePunktTyp)
            {
                m_drametroPunktTypListControl.SetDatabase(database);
            }
            else if (m_tabControlDRAMETROIntegrationTools.SelectedTab == m_tabPageGeoVariation)
            {
                m_drametroGeoVariationListViewControl.SetDatabase(database);
            }
        }
    }

    private void OnTabSelectedIndexChanged(object sender, EventArgs e)
    {
        using WaitCursor waitCursor = new WaitCursor();
        // Forced, because the context has not changed on a tab switch and the equality check would
        // otherwise skip loading the newly shown tab.
        UpdateSelection(CurrentDatabase, CurrentProductGroup, CurrentProductLine, CurrentProductType, true);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }
    private void InitializeComponent()
    {
        m_tabControlDRAMETROIntegrationTools = new AdvancedTabControl();
        m_tabPageObjects = new TabPage();
        m_tabPageBaugruppes = new TabPage();
        m_tabPageVariationsGroup = new TabPage();
        m_tabPageMaterials = new TabPage();
        m_tabPageOrderNumberSchema = new TabPage();
        m_tabPageGeometries = new TabPage();
        m_tabPagePunktTyp = new TabPage();
        m_tabPageGeoVariation = new TabPage();
        m_drametroObjectsListViewControl = new DrametroObjectsListViewControl();
        m_drametroBaugrupeTreeListViewControl = new BaugruppeTreeControl();
        m_drametroVariationGroupsControl = new DrametroVariationGroupsListControl();
        m_drametroMaterialListViewControl = new MaterialListViewControl();
        m_drametroOrderNumberSchemaControl = new OrderNumberSchemaListControl();
        m_drametroGeometriesListViewControl = new GeometryListView();
        m_drametroPunktTypListControl = new PunktTypListControl();
        m_drametroGeoVariationListViewControl = new GeoVariationListViewControl();
        m_tabControlDRAMETROIntegrationTools.SuspendLayout();
        m_tabPageObjects.SuspendLayout();
        m_tabPageBaugruppes.SuspendLayout();
        m_tabPageVariationsGroup.SuspendLayout();
        m_tabPageMaterials.SuspendLayout();
        m_tabPageOrderNumberSchema.SuspendLayout();
        m_tabPageGeometries.SuspendLayout();
        m_tabPagePunktTyp.SuspendLayout();
        m_tabPageGeoVariation.SuspendLayout();
        SuspendLayout();
        m_tabControlDRAMETROIntegrationTools.ActiveBackgroundColor = SystemColors.Control;
        m_tabControlDRAMETROIntegrationTools.BackColorGradient = Color.Silver;
        m_tabControlDRAMETROIntegrationTools.BackColorGradientSelected = Color.LightGray;
        m_tabControlDRAMETROIntegrationTools.BoldFont = true;
        m_tabControlDRAMETROIntegrationTools.ControlColor = SystemColors.Control;
        m_tabControlDRAMETROIntegrationTools.Controls.Add(m_tabPageObjects);
        m_tabControlDRAMETROIntegrationTools.Controls.Add(m_tabPageBaugruppes);
        m_tabControlDRAMETROIntegrationTools.Controls.Add(m_tabPageVariationsGroup);
        m_tabControlDRAMETROIntegrationTools.Controls.Add(m_tabPageMaterials);
        m_tabControlDRAMETROIntegrationTools.Controls.Add(m_tabPageOrderNumberSchema);
        m_tabControlDRAMETROIntegrationTools.Controls.Add(m_tabPageGeometries);
        m_tabControlDRAMETROIntegrationTools.Controls.Add(m_tabPagePunktTyp);
        m_tabControlDRAMETROIntegrationTools.Controls.Add(m_tabPageGeoVariation);
        m_tabControlDRAMETROIntegrationTools.Dock = DockStyle.Fill;
        m_tabControlDRAMETROIntegrationTools.DrawMode = TabDrawMode.OwnerDrawFixed;
        m_tabControlDRAMETROIntegrationTools.DrawTabItemButton = true;
        m_tabControlDRAMETROIntegrationTools.ForeColorGradient = Color.FromArgb(233, 229, 224);
        m_tabControlDRAMETROIntegrationTools.ForeColorGradientSelected = Color.FromArgb(180, 180, 180);
        m_tabControlDRAMETROIntegrationTools.HotTrack = true;
        m_tabControlDRAMETROIntegrationTools.ItemSize = new Size(160, 36);
        m_tabControlDRAMETROIntegrationTools.LeftActiveLine = false;
        m_tabControlDRAMETROIntegrationTools.LeftBorder = false;
        m_tabControlDRAMETROIntegrationTools.LineActiveStatusColor = Color.FromArgb(235, 93, 11);
        m_tabControlDRAMETROIntegrationTools.LineStatusColor = Color.FromArgb(213, 213, 213);
        m_tabControlDRAMETROIntegrationTools.Location = new Point(0, 0);
        m_tabControlDRAMETROIntegrationTools.Margin = new Padding(0);
        m_tabControlDRAMETROIntegrationTools.MouseOverBackgroundColor = Color.FromArgb(222, 222, 222);
        m_tabControlDRAMETROIntegrationTools.MouseOverLineStatusColor = Color.FromArgb(178, 178, 178);
        m_tabControlDRAMETROIntegrationTools.Multiline = true;
        m_tabControlDRAMETROIntegrationTools.Name = "m_tabControlDRAMETROIntegrationTools";
        m_tabControlDRAMETROIntegrationTools.Padding = new Point(6, 8);
        m_tabControlDRAMETROIntegrationTools.SelectedIndex = 0;
        m_tabControlDRAMETROIntegrationTools.Size = new Size(2555, 1383);
        m_tabControlDRAMETROIntegrationTools.SizeMode = TabSizeMode.Fixed;
        m_tabControlDRAMETROIntegrationTools.Style = AdvancedTabControlStyle.StatusUnderTab;
        m_tabControlDRAMETROIntegrationTools.TabButtonBackColor = Color.FromArgb(235, 235, 235);
        m_tabControlDRAMETROIntegrationTools.TabIndex = 8;
        m_tabControlDRAMETROIntegrationTools.TextColor = Color.FromArgb(0, 0, 0);
        m_tabControlDRAMETROIntegrationTools.SelectedIndexChanged += new EventHandler(OnTabSelectedIndexChanged);
        m_tabPageObjects.BackColor = SystemColors.Control;
        m_tabPageObjects.Controls.Add(m_drametroObjectsListViewControl);
        m_tabPageObjects.Location = new Point(4, 40);
        m_tabPageObjects.Margin = new Padding(4);
        m_tabPageObjects.Name = "m_tabPageObjects";
        m_tabPageObjects.Padding = new Padding(4);
        m_tabPageObjects.Size = new Size(2547, 1339);
        m_tabPageObjects.TabIndex = 10;
        m_tabPageObjects.Text = "Objects";
        m_tabPageBaugruppes.Controls.Add(m_drametroBaugrupeTreeListViewControl);
        m_tabPageBaugruppes.Location = new Point(4, 40);
        m_tabPageBaugruppes.Name = "m_tabPageBaugruppes";
        m_tabPageBaugruppes.Padding = new Padding(3);
        m_tabPageBaugruppes.Size = new Size(2547, 1339);
        m_tabPageBaugruppes.TabIndex = 11;
        m_tabPageBaugruppes.Text = "Baugruppes";
        m_tabPageBaugruppes.UseVisualStyleBackColor = true;
        m_tabPageVariationsGroup.Controls.Add(m_drametroVariationGroupsControl);
        m_tabPageVariationsGroup.Location = new Point(4, 40);
        m_tabPageVariationsGroup.Name = "m_tabPageVariationsGroup";
        m_tabPageVariationsGroup.Size = new Size(2547, 1339);
        m_tabPageVariationsGroup.TabIndex = 12;
        m_tabPageVariationsGroup.Text = "DB Variations";
        m_tabPageVariationsGroup.UseVisualStyleBackColor = true;
        m_tabPageMaterials.Controls.Add(m_drametroMaterialListViewControl);
        m_tabPageMaterials.Location = new Point(4, 40);
        m_tabPageMaterials.Name = "m_tabPageMaterials";
        m_tabPageMaterials.Size = new Size(2547, 1339);
        m_tabPageMaterials.TabIndex = 13;
        m_tabPageMaterials.Text = "Materials";
        m_tabPageMaterials.UseVisualStyleBackColor = true;
        m_tabPageOrderNumberSchema.Controls.Add(m_drametroOrderNumberSchemaControl);
        m_tabPageOrderNumberSchema.Location = new Point(4, 40);
        m_tabPageOrderNumberSchema.Name = "m_tabPageOrderNumberSchema";
        m_tabPageOrderNumberSchema.Size = new Size(2547, 1339);
        m_tabPageOrderNumberSchema.TabIndex = 14;
        m_tabPageOrderNumberSchema.Text = "Schema";
        m_tabPageOrderNumberSchema.UseVisualStyleBackColor = true;
        m_tabPageGeometries.Controls.Add(m_drametroGeometriesListViewControl);
        m_tabPageGeometries.Location = new Point(4, 40);
        m_tabPageGeometries.Name = "m_tabPageGeometries";
        m_tabPageGeometries.Size = new Size(2547, 1339);
        m_tabPageGeometries.TabIndex = 15;
        m_tabPageGeometries.Text = "Geometries";
        m_tabPageGeometries.UseVisualStyleBackColor = true;
        m_tabPagePunktTyp.Controls.Add(m_drametroPunktTypListControl);
        m_tabPagePunktTyp.Location = new Point(4, 40);
        m_tabPagePunktTyp.Name = "m_tabPagePunktTyp";
        m_tabPagePunktTyp.Size = new Size(2547, 1339);
        m_tabPagePunktTyp.TabIndex = 16;
        m_tabPagePunktTyp.Text = "PunktTyp";
        m_tabPagePunktTyp.UseVisualStyleBackColor = true;
        m_tabPageGeoVariation.Controls.Add(m_drametroGeoVariationListViewControl);
        m_tabPageGeoVariation.Location = new Point(4, 40);
        m_tabPageGeoVariation.Name = "m_tabPageGeoVariation";
        m_tabPageGeoVariation.Padding = new Padding(3);
        m_tabPageGeoVariation.Size = new Size(2547, 1339);
        m_tabPageGeoVariation.TabIndex = 17;
        m_tabPageGeoVariation.Text = "Geo Variation";
        m_tabPageGeoVariation.UseVisualStyleBackColor = true;
        m_drametroObjectsListViewControl.Dock = DockStyle.Fill;
        m_drametroObjectsListViewControl.Location = new Point(4, 4);
        m_drametroObjectsListViewControl.Name = "m_drametroObjectsListViewControl";
        m_drametroObjectsListViewControl.ShowActionButtons = true;
        m_drametroObjectsListViewControl.Size = new Size(2539, 1331);
        m_drametroObjectsListViewControl.TabIndex = 2;
        m_drametroBaugrupeTreeListViewControl.Dock = DockStyle.Fill;
        m_drametroBaugrupeTreeListViewControl.Location = new Point(3, 3);
        m_drametroBaugrupeTreeListViewControl.Name = "m_drametroBaugrupeTreeListViewControl";
        m_drametroBaugrupeTreeListViewControl.Size = new Size(2541, 1333);
        m_drametroBaugrupeTreeListViewControl.SupportDependendObjects = true;
        m_drametroBaugrupeTreeListViewControl.TabIndex = 0;
        m_drametroVariationGroupsControl.Dock = DockStyle.Fill;
        m_drametroVariationGroupsControl.Location = new Point(0, 0);
        m_drametroVariationGroupsControl.Margin = new Padding(4);
        m_drametroVariationGroupsControl.Name = "m_drametroVariationGroupsControl";
        m_drametroVariationGroupsControl.Size = new Size(2547, 1339);
        m_drametroVariationGroupsControl.TabIndex = 0;
        m_drametroMaterialListViewControl.Dock = DockStyle.Fill;
        m_drametroMaterialListViewControl.Location = new Point(0, 0);
        m_drametroMaterialListViewControl.Name = "m_drametroMaterialListViewControl";
        m_drametroMaterialListViewControl.Size = new Size(2547, 1339);
        m_drametroMaterialListViewControl.TabIndex = 0;
        m_drametroOrderNumberSchemaControl.Dock = DockStyle.Fill;
        m_drametroOrderNumberSchemaControl.Location = new Point(0, 0);
        m_drametroOrderNumberSchemaControl.Name = "m_drametroOrderNumberSchemaControl";
        m_drametroOrderNumberSchemaControl.Size = new Size(2547, 1339);
        m_drametroOrderNumberSchemaControl.TabIndex = 0;
        m_drametroGeometriesListViewControl.Dock = DockStyle.Fill;
        m_drametroGeometriesListViewControl.Location = new Point(0, 0);
        m_drametroGeometriesListViewControl.Name = "m_drametroGeometriesListViewControl";
        m_drametroGeometriesListViewControl.Size = new Size(2547, 1339);
        m_drametroGeometriesListViewControl.TabIndex = 0;
        m_drametroPunktTypListControl.Dock = DockStyle.Fill;
        m_drametroPunktTypListControl.Location = new Point(0, 0);
        m_drametroPunktTypListControl.Name = "m_drametroPunktTypListControl";
        m_drametroPunktTypListControl.Size = new Size(2547, 1339);
        m_drametroPunktTypListControl.TabIndex = 0;
        m_drametroGeoVariationListViewControl.Dock = DockStyle.Fill;
        m_drametroGeoVariationListViewControl.Location = new Point(3, 3);
        m_drametroGeoVariationListViewControl.Name = "m_drametroGeoVariationListViewControl";
        m_drametroGeoVariationListViewControl.Size = new Size(2541, 1333);
        m_drametroGeoVariationListViewControl.TabIndex = 0;
        base.AutoScaleDimensions = new SizeF(12f, 25f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.Controls.Add(m_tabControlDRAMETROIntegrationTools);
        base.Name = "DrametroIntegrationToolsControl";
        base.Size = new Size(2555, 1383);
        m_tabControlDRAMETROIntegrationTools.ResumeLayout(false);
        m_tabPageObjects.ResumeLayout(false);
        m_tabPageBaugruppes.ResumeLayout(false);
        m_tabPageVariationsGroup.ResumeLayout(false);
        m_tabPageMaterials.ResumeLayout(false);
        m_tabPageOrderNumberSchema.ResumeLayout(false);
        m_tabPageGeometries.ResumeLayout(false);
        m_tabPagePunktTyp.ResumeLayout(false);
        m_tabPageGeoVariation.ResumeLayout(false);
        ResumeLayout(false);
    }
}

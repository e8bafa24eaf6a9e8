/*
 * Lets the user pick kitchen style variations for a brand database and a cabinet layer, previews
 * them on clones of the room's cabinets, and applies them to the current room. The map of brand
 * layers is the shared state: ShowCurrentRoomVariations builds it when the dialog is shown,
 * OnVariationChanged updates it from the variation control, and ApplyKitchenOptions writes it into
 * the document and the manager defaults. ApplyKitchenOptions then regenerates plinths, front
 * elements, cornices, ceiling fillers, worktops and mounting heights through commands. Callers set
 * the database with SetExternalDatabase and then, optionally, the layers with
 * SetExternalBrandLayers, before the dialog is shown. OK and Cancel only hide the dialog, so its
 * state is kept for the next showing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Priteza.ElneNo;
using DralaVan;
using ApertureCommands;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Variation;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.Sanitary.IDM.Variation;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Geom3D;

namespace SanitaryBrowser
{
  /// <summary>
  /// Summary description for IDMKitchenOptionDialog.
  /// </summary>
  public partial class KitchenOptionDialog : PritezaDialog
  {
    /// <value> Gets/sets map brand - default variation properties layers. </value>
    private Dictionary<string, IDMBrandVariationPropertiesLayers> MapBrandsVariationPropertiesLayers { get; set; } = new Dictionary<string, IDMBrandVariationPropertiesLayers>();
    /// <value> Gets the currentlu selected brand. </value>
    private IDMSanitaryDatabase CurrentSelectedBrand { get; set; }
    /// <value> Gets/sets the currently selected cabinet layer type. </value>
    private IDMTypeKeys SelectedCabinetVariationLayerType { get; set; }
    /// <value> Cabinet layer types shown in the layer list. </value>
    private readonly List<CabinetTypeItem> m_cabinetVariationLayers = new List<CabinetTypeItem>();
    /// <value> Gets/sets the externally proposed brand variation layers. </value>
    private IDMBrandVariationPropertiesLayers m_selectedDatabaseDefaultMapVariationsLayers;
    /// <value> Gets/sets selected database. </value>
    private IDMSanitaryDatabase m_selectedDatabase;

    #region private variables
    /// <value> Stores if the object is being loaded. </value>
    private bool m_cargando;
    /// <value> Preview object clones by room object id. </value>
    private Dictionary<int, IDMObject> m_idmObjeas;
    /// <value> Sanitary tab. </value>
    private IdmSanitaryControl m_sanitaryTab;
    /// <value> Electrical appliance tab. </value>
    private ElectricalApplianceControl m_electricalApplianceTab;
    /// <value> Generated parts tab. </value>
    private IdmWorktopAndPlintsControl m_generatedPartsTab;
    #endregion private variables

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the IDMKitchenOptionDialog class
    /// </summary>
    public KitchenOptionDialog()
    {
      // Must run first: every later line in the constructor uses controls that the designer code
      // creates.
      InitializeComponent();
      OverrideFullScreenMode = true;

      // Resize height tabs
      if (DeviceDpi != 96)
      {
        // The tab strip uses fixed-size headers (SizeMode Fixed), so their size does not scale by
        // itself. At any DPI other than 96 it is compensated here by hand.
        m_tabControlKitchenOption.ItemSize = DpiCompensateHelper.CompensateDpi(m_tabControlKitchenOption.ItemSize);
      }

      // Events
      Get.SkinManager.SkinThemeChanged += new EventHandler(SkinThemeChange);
      // The document handlers keep the stored brand layers in step with the main document: closing
      // clears them and loading replaces them with the document's saved layers.
      Get.DocumentManager.OnClosedMainDocument += new Priteza.Framework.Document.DocumentManager.MainDocumentHandler(OnClosedMainDocument);
      Get.DocumentManager.OnDocumentLoaded += new EventHandler(OnDocumentLoaded);

      // The wall cabinet mounting field and its label stay hidden. ShowCurrentRoomVariations still
      // writes the builder's default into the field.
      m_numericWallCabinetMopuningHeight.Visible = false;
      m_labelMountingWallCabinet.Visible = false;

      // Electrical Appliance Tab
      m_electricalApplianceTab = new ElectricalApplianceControl();
      m_electricalApplianceTab.Dock = DockStyle.Fill;
      m_tabPageElectricalAppliance.Controls.Add(m_electricalApplianceTab);

      // Sanitary Tab
      m_sanitaryTab = new IdmSanitaryControl();
      m_sanitaryTab.Dock = DockStyle.Fill;
      m_tabPageSanitary.Controls.Add(m_sanitaryTab);

      // Generated Parts
      m_generatedPartsTab = new IdmWorktopAndPlintsControl();
      m_generatedPartsTab.Dock = DockStyle.Fill;
      m_tabPageGeneratedParts.Controls.Add(m_generatedPartsTab);

      m_elementHostApply.Visible = false;

      // The variation control has its own OK, Apply and Cancel buttons. They are forwarded to the
      // same handlers as the dialog's bottom-panel buttons, so both sets share one path.
      m_kitchenVariationsControl.ApplyButtonClick += OnApplyButtonClick;
      m_kitchenVariationsControl.OKButtonClick += OnCloseOkClick;
      m_kitchenVariationsControl.CancelButtonClick += OnCloseCancelClick;
      // Each change made in the variation control arrives here as a complete layer and is stored
      // in the brand layer map.
      m_kitchenVariationsControl.VariationChanged += OnVariationChanged;
    }

    #endregion Constructor

    /// <summary>
    /// Subscribed to the edition-loaded event in InitForm. The body is empty, so an edition change
    /// has no effect on the dialog.
    /// </summary>
    private void OnActiveEditionChanged() { }

    /// <summary>
    /// These three handlers only adapt the variation control's button events to the dialog's button
    /// handlers.
    /// </summary>
    private void OnCloseCancelClick(object sender, EventArgs e)
    {
      buttonCancel_Click(sender, e);
    }

    private void OnCloseOkClick(object sender, EventArgs e)
    {
      buttonOk_Click(sender, e);
    }

    private void OnApplyButtonClick(object sender, EventArgs e)
    {
      buttonApply_Click(sender, e);
    }

    /// <summary>
    /// Returns the layer key of the item selected in the layer list. A missing selection, or an
    /// item that is not a CabinetTypeItem, yields None, the default layer.
    /// </summary>
    private IDMTypeKeys GetCurrentSelectedTypeKey()
    {
      var currSelectedCabVar = m_comboBoxCabinetType.SelectedItem as CabinetTypeItem;
      if (currSelectedCabVar == null)
      {
        return IDMTypeKeys.None;
      }

      return currSelectedCabVar.TypeKey;
    }

    /// <summary>
    /// Initializes the form.
    /// </summary>
    protected override void InitForm()
    {
      // The base form is initialised before the icons and lists are set up.
      base.InitForm();
      UpdateUI();
      Get.EditionManager.EditionLoadedEvent += new Priteza.Framework.Edition.EditionLoadedDelegate(OnActiveEditionChanged);

      // The variation control is initialised before any variations are loaded into it by
      // LoadVariations.
      m_kitchenVariationsControl.InitializeControls();

      // The order of these four entries matters. The ApplyCurrentVariationsToEachLayer methods
      // walk this list in order, so the None layer, which applies to every object, is applied
      // first. The cabinet-type layers follow it and are applied only to objects of their own base
      // type.
      this.m_cabinetVariationLayers.Add(new CabinetTypeItem(IDMTypeKeys.None));
      this.m_cabinetVariationLayers.Add(new CabinetTypeItem(IDMTypeKeys.BaseCabinet));
      this.m_cabinetVariationLayers.Add(new CabinetTypeItem(IDMTypeKeys.WallCabinet));
      this.m_cabinetVariationLayers.Add(new CabinetTypeItem(IDMTypeKeys.TopCabinet));

      // Places the hosted element a DPI-compensated 155 pixels from the form's right edge, at the
      // top.
      m_elementHostApply.Location = new System.Drawing.Point(Width - DpiCompensateHelper.CompensateDpi(155), 0);
      // This is necessary to show correctly the button but explicitly avoid the background has to be transparent
      m_buttonHostApply.Background = System.Windows.Media.Brushes.Transparent;
      m_buttonHostApply.Opacity = 50;

      // Fills the worktop corner connection list and selects the builder's current connection
      // type.
      InitWorktopCornerMountingCtrl();
    }

    private void InitWorktopCornerMountingCtrl()
    {
      // The three items are added in the same order that
      // WorktopConnectionTypeCtrl_SelectedIndexChanged maps from the index: 0 is Left, 1 is Right,
      // 2 is Diagonal. The two methods must change together.
      m_comboBoxWorktopConnectionTypes.Items.Clear();
      m_comboBoxWorktopConnectionTypes.BeginUpdate();
      m_comboBoxWorktopConnectionTypes.Items.Add(FrameworkStrings.WORKTOP_CONNECTION_LEFT);
      m_comboBoxWorktopConnectionTypes.Items.Add(FrameworkStrings.WORKTOP_CONNECTION_RIGHT);
      m_comboBoxWorktopConnectionTypes.Items.Add(FrameworkStrings.WORKTOP_CONNECTION_DIAGONAL);

      // Setting SelectedIndex raises the list's change handler, which writes the same value back
      // to the builder. A connection type outside the three cases leaves nothing selected.
      switch (IDMDatabaseBuilder.Instance.WorktopConnectionType)
      {
        case IDMWorktopConnectionTypes.Left:
          m_comboBoxWorktopConnectionTypes.SelectedIndex = 0;
          break;
        case IDMWorktopConnectionTypes.Right:
          m_comboBoxWorktopConnectionTypes.SelectedIndex = 1;
          break;
        case IDMWorktopConnectionTypes.Diagonal:
          m_comboBoxWorktopConnectionTypes.SelectedIndex = 2;
          break;
      }

      m_comboBoxWorktopConnectionTypes.EndUpdate();
    }

    /// <summary>
    /// Called when the skin theme is changed.
    /// </summary>
    private void SkinThemeChange(object sender, EventArgs e)
    {
      // Icons come from the skin, so they are reloaded whenever the theme changes.
      UpdateUI();
    }

    /// <summary>
    /// Called when an IDMDocument has been closed.
    /// </summary>
    private void OnClosedMainDocument()
    {
      // Clears stored variations
      MapBrandsVariationPropertiesLayers.Clear();
      // Resetting the layer type makes FillVariationLayers select the default layer the next time
      // the lists are filled.
      SelectedCabinetVariationLayerType = IDMTypeKeys.None;
    }

    /// <summary>
    /// On Document Loaded Event
    /// </summary>
    private void OnDocumentLoaded(object sender, EventArgs e)
    {
      // Update IDM variations (to the last saved by the user) when a document is opened.
      if (Get.Document.MapIDMBrandVariationPropertiesLayers != null)
      {
        // For each brand saved in the document, a clone of its layers replaces the manager's
        // registered layers. An unregistered brand is simply added; a registered one is removed
        // first and then added again.
        foreach (var idmBrandVariation in Get.Document.MapIDMBrandVariationPropertiesLayers)
        {
          if (IDMVariationManager.GetBrandVariationPropertiesLayers(idmBrandVariation.Value.DatabaseID) == null)
          {
            IDMVariationManager.AddBrandVariationPropertiesLayers(idmBrandVariation.Value.Clone());
            continue;
          }

          IDMVariationManager.RemoveBrandVariationPropertiesLayers(idmBrandVariation.Value.DatabaseID);
          IDMVariationManager.AddBrandVariationPropertiesLayers(idmBrandVariation.Value.Clone());
        }

        // The room is re-read only while the dialog is visible. A hidden dialog re-reads it anyway
        // in OnShown.
        if (Visible)
        {
          // recalculate...
          this.ShowCurrentRoomVariations();
        }
      }
    }

    /// <summary>
    /// Updates the UI.
    /// </summary>
    private void UpdateUI()
    {
      // Also called from InitForm and on each theme change, so the icons always follow the active
      // skin.
      m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
      m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
      m_buttonApply.Icon = Get.SkinManager.GetIconById(@"Main\Apply_to_all_48.ico", 32);
      m_buttonAddToFavorites.Icon = Get.SkinManager.GetIconById(@"Menu\AddToFavorites.ico", 32);

      // Updates the electrical appliance tab icons
      m_electricalApplianceTab?.SetButtonIcon();
    }

    /// <summary>
    /// OnVisibleChanged event handler
    /// </summary>
    protected override void OnVisibleChanged(EventArgs e)
    {
      // Hiding the dialog stores its size and position. Showing it restores them and moves it back
      // onto a screen if it would appear off every screen.
      base.OnVisibleChanged(e);
      // Stores size and current location
      if (!Visible)
      {
        // Runs whenever the dialog is hidden, which is how OK and Cancel end it. The next showing
        // therefore reopens it at the same place.
        ModuleProperties.Instance.IDMKitchenStylingDialogSizeLocationSettings = FormPositionSettings.ConvertToString(this);
      }

      // Restores size and last location
      else
      {
        if (!string.IsNullOrEmpty(ModuleProperties.Instance.IDMKitchenStylingDialogSizeLocationSettings))
        {
          // Skipped while nothing has been stored yet, so the first showing keeps the designer's
          // CenterParent position.
          FormPositionSettings.ApplyFormSettings(ModuleProperties.Instance.IDMKitchenStylingDialogSizeLocationSettings, this);
        }

        // If the dialog is not over any screen then it is moved to the main screen
        if (!UIManager.IsOnScreen(this))
        {
          // Only reached when, after restoring, no screen contains the dialog.
          UIManager.ResizeFormToScreen(this, 50, null);
        }
      }
    }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);

      // The WPF brush is built channel by channel from the tab control's button color, so the
      // hosted control blends with the tab strip.
      var tabButtonBackColor = m_tabControlKitchenOption.TabButtonBackColor;
      m_buttonHostApply.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(tabButtonBackColor.A, tabButtonBackColor.R, tabButtonBackColor.G, tabButtonBackColor.B));

      // The wait cursor stays for all the work below and is restored when the using block ends,
      // even after an exception.
      using (new WaitCursor())
      {
        try
        {
          // reset to the first tab page
          m_tabControlKitchenOption.SelectedTab = m_tabPageCabinetsStyleDetails;
          // To initilize the databases list correctly
          this.ShowCurrentRoomVariations();

          // The debug tab exists only in developer mode. The Contains checks stop a second add and
          // a removal of a tab that is not there.
          if (!Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
          {
            if (m_tabControlKitchenOption.Contains(m_tabPageDebug))
            {
              m_tabControlKitchenOption.TabPages.Remove(m_tabPageDebug);
            }
          }
          else if (!m_tabControlKitchenOption.Contains(m_tabPageDebug))
          {
            m_tabControlKitchenOption.TabPages.Add(m_tabPageDebug);
          }

          // Settings tab
          m_checkBoxGenerateRecessElement.Checked = IDMDatabaseBuilder.Instance.CanGenerateRecessElement;
          // Setting Checked raises CheckedChanged, whose handlers write the same values back to
          // the builder.
          m_checkBoxGenerateCeilingFiller.Checked = IDMDatabaseBuilder.Instance.CanGenerateCeilingFiller;
        }
        catch (Exception ex)
        {
          // A failure is reported to the user and the dialog stays open with whatever was filled
          // before it.
          PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.Error, true, null);
        }
      }
    }

    /// <summary>
    /// Shows the current room variations
    /// </summary>
    private void ShowCurrentRoomVariations()
    {
      // This is the database given through SetExternalDatabase. It is null when none was set or
      // when the one given was not an IDM database.
      var currDatabase = FindSelectedDatabase();
      SanitaryRegistry.Instance.ClearAll();

      try
      {
        // The flag makes both list handlers return early, so filling the lists triggers no
        // loading. The finally block clears it even after an exception.
        m_cargando = true;
        this.FillBrandDatabases(currDatabase);
        // Resetting the layer type here makes FillVariationLayers select the default layer.
        SelectedCabinetVariationLayerType = IDMTypeKeys.None;
        this.FillVariationLayers();
      }
      finally
      {
        m_cargando = false;
      }

      // Both fields start from the builder's defaults. The base field may be overwritten below
      // from the room's own cabinets.
      m_numericBaseCabinetMopuningHeight.Value = (decimal)IDMDatabaseBuilder.Instance.DefaultBaseCabinetMounting;
      m_numericWallCabinetMopuningHeight.Value = (decimal)IDMDatabaseBuilder.Instance.DefaultWallCabinetMounting;

      // Clears stored variations
      MapBrandsVariationPropertiesLayers.Clear();

      // Without layers from the caller, a brand entry is built from the manager's default layer
      // for each of the four keys, cloned, and missing defaults are skipped. With layers from the
      // caller, that same instance is stored, so later changes made through OnVariationChanged
      // land in the caller's object.
      if (m_selectedDatabaseDefaultMapVariationsLayers == null)
      {
        var mapBrandDefaultLayers = new IDMBrandVariationPropertiesLayers(currDatabase.BrandID);

        var variationPropertiesLayer = IDMVariationManager.GetDefaultVariationPropertiesLayer(currDatabase, IDMTypeKeys.None);
        if (variationPropertiesLayer != null)
        {
          mapBrandDefaultLayers.Add(IDMTypeKeys.None, variationPropertiesLayer.Clone());
        }

        variationPropertiesLayer = IDMVariationManager.GetDefaultVariationPropertiesLayer(currDatabase, IDMTypeKeys.BaseCabinet);
        if (variationPropertiesLayer != null)
        {
          mapBrandDefaultLayers.Add(IDMTypeKeys.BaseCabinet, variationPropertiesLayer.Clone());
        }

        variationPropertiesLayer = IDMVariationManager.GetDefaultVariationPropertiesLayer(currDatabase, IDMTypeKeys.WallCabinet);
        if (variationPropertiesLayer != null)
        {
          mapBrandDefaultLayers.Add(IDMTypeKeys.WallCabinet, variationPropertiesLayer.Clone());
        }

        variationPropertiesLayer = IDMVariationManager.GetDefaultVariationPropertiesLayer(currDatabase, IDMTypeKeys.TopCabinet);
        if (variationPropertiesLayer != null)
        {
          mapBrandDefaultLayers.Add(IDMTypeKeys.TopCabinet, variationPropertiesLayer.Clone());
        }

        // This entry is keyed by the database's ID. The later lookups use BrandID and the layer's
        // Database.ID.
        MapBrandsVariationPropertiesLayers.Add(currDatabase.Database.ID, mapBrandDefaultLayers);
      }
      else
      {
        MapBrandsVariationPropertiesLayers.Add(m_selectedDatabaseDefaultMapVariationsLayers.ID, m_selectedDatabaseDefaultMapVariationsLayers);
      }

      // LoadVariations also merges the room objects' selected variations into the default layer
      // before the variation control shows it.
      if (currDatabase != null)
      {
        // we load the selected database variations and refill databases list
        this.LoadVariations(currDatabase);
      }

      CurrentSelectedBrand = currDatabase;
      if (CurrentSelectedBrand != null)
      {
        // determine the object base cabinet moounting height value for the selected 
        var roomObjectVariations = this.FindCurrentRoomVariations(CurrentSelectedBrand);
        // The room's own base cabinet mounting height replaces the default in the field, but only
        // when some objects of this brand exist and the height found is above zero.
        if (roomObjectVariations.Count > 0)
        {
          double currBaseCabinetMountingHeight = IDMUtils.GetBaseCabinetMoutingHeight(roomObjectVariations.Keys.ToList());
          if (currBaseCabinetMountingHeight > 0)
          {
            m_numericBaseCabinetMopuningHeight.Value = (decimal)currBaseCabinetMountingHeight;
          }
        }
      }

      // Rebuilds the preview clones in the background. The preview is refreshed once they are
      // ready.
      UpdateExampleTopView();
    }

    /// <summary>
    ///  Finds the current room variations
    /// </summary>
    private Dictionary<RoomObject, IDMVariationProperties> FindCurrentRoomVariations(IDMSanitaryDatabase selectedDatabase, bool orderByPositionZ = false, bool orderByFrontConnection = false, bool orderByRightConnection = false)
    {
      // Returns each IDM room object of the given brand with a clone of its selected variation
      // properties. The dictionary is empty when there is no room. The three flags are passed on
      // to the sorter, which groups the objects by their connections.
      var currRoomVariations = new Dictionary<RoomObject, IDMVariationProperties>();
      if (Get.CurRoom == null || Get.CurRoom.RoomObjects == null)
      {
        return currRoomVariations;
      }

      var currRoomObjects = new List<RoomObject>();
      foreach (RoomObject currRoomObject in Get.CurRoom.RoomObjects)
      {
        // Objects with no sanitary object, objects from non-IDM databases and objects of other
        // brands are left out.
        if (currRoomObject.SanitaryObject == null ||
            currRoomObject.SanitaryObject.DatabaseType != SanitaryDatabaseTypes.IDM ||
            currRoomObject.SanitaryObject.Series.Database.BrandID != selectedDatabase.BrandID)
        {
          continue;
        }

        currRoomObjects.Add(currRoomObject);
      }

      // The sorter returns groups, which are flattened in the order it gives them, so the
      // connection order sets the order in which the dictionary is filled.
      var orderedRoomObjects = IDMGeometryBuilder.Instance.SortIDMObjectsByLeftRightConnection(currRoomObjects, orderByPositionZ, orderByFrontConnection, orderByRightConnection);
      currRoomObjects = new List<RoomObject>();
      foreach (var group in orderedRoomObjects)
      {
        currRoomObjects.AddRange(group);
      }

      foreach (var currRoomObject in currRoomObjects)
      {
        // ApplyKitchenOptions edits these values and writes them back to the objects with
        // ApplyVariationPropertiesCommand.
        var currVariation = currRoomObject.SanitaryObject.CloneSelectedVariationProperties() as IDMVariationProperties;
        currRoomVariations.Add(currRoomObject, currVariation);
      }

      return currRoomVariations;
    }

    /// <summary>
    /// Loads the variations
    /// </summary>
    private void LoadVariations(IDMSanitaryDatabase idmSanitaryDatabase, IDMTypeKeys typeKey = IDMTypeKeys.None)
    {
      // The features are sorted with the manager's comparer and then reversed, so the variation
      // control receives them in the reverse of the comparer's order.
      List<IDMFeature> currVariations = IDMVariationManager.Instance.GetFeatures(idmSanitaryDatabase.Database, false);
      // Ordering current variations to put the variations in priority order
      currVariations.Sort(new IDMVariationManager.IDMFeatureComparer());
      currVariations.Reverse();

      // Set Variation properties for specific cabient type layer
      IDMVariationPropertiesLayer currentPropertiesLayer = IDMVariationManager.GetVariationPropertiesLayer(idmSanitaryDatabase, typeKey, MapBrandsVariationPropertiesLayers);
      if (currentPropertiesLayer == null)
      {
        currentPropertiesLayer = IDMVariationManager.CreateVariationPropertiesLayerFromDefault(idmSanitaryDatabase, typeKey, MapBrandsVariationPropertiesLayers, false);
      }

      // Room objects add the variations the layer does not yet set, so values the layer already
      // holds are kept.
      ApplyCurrentVariationsToCurrentRoomObjects(currentPropertiesLayer);

      // The control shows the features with the layer's current values. Edits made in the control
      // come back through OnVariationChanged.
      m_kitchenVariationsControl.LoadVariations(idmSanitaryDatabase.Database, currVariations, currentPropertiesLayer);
    }

    /// <summary>
    /// Adds the variations of the room objects missing in the given layer
    /// </summary>
    private void ApplyCurrentVariationsToCurrentRoomObjects(IDMVariationPropertiesLayer variationPropertiesLayer)
    {
      // Without a room there is nothing to merge, and the layer is left as it is.
      if (Get.CurRoom == null)
      {
        return;
      }

      // Fills in the layer's missing keys from each IDM room object's selected variation IDs.
      // Existing keys are kept and the first object holding a key wins. Example: layer {A:1},
      // object one {A:2, B:3}, object two {B:4} gives {A:1, B:3}.
      foreach (RoomObject currRoomObject in Get.CurRoom.RoomObjects)
      {
        var idmObjectData = currRoomObject.SanitaryObject as IDMObjectData;
        if (idmObjectData == null)
        {
          continue;
        }

        // add variationNomaliser
        foreach (var roomObjectVaration in idmObjectData.IDMObject.SelectedVariationIDs)
        {
          if (!variationPropertiesLayer.Variations.ContainsKey(roomObjectVaration.Key))
          {
            variationPropertiesLayer.Variations.Add(roomObjectVaration.Key, roomObjectVaration.Value);
          }
        }
      }
    }

    /// <summary>
    /// Fills the cabinet layers list
    /// </summary>
    private void FillVariationLayers()
    {
      // The list is cleared and then refilled from the four layer entries.
      m_comboBoxCabinetType.Items.Clear();
      m_comboBoxCabinetType.BeginUpdate();
      foreach (var idmKcitchenVariation in m_cabinetVariationLayers)
      {
        m_comboBoxCabinetType.Items.Add(idmKcitchenVariation);
      }

      // The last chosen layer is selected again by its key. With None, the first entry, the
      // default layer, is selected. The change handler is not suppressed here; callers that set
      // m_cargando avoid the reload.
      if (SelectedCabinetVariationLayerType != IDMTypeKeys.None)
      {
        foreach (var idmKcitchenVariation in m_cabinetVariationLayers)
        {
          if (idmKcitchenVariation.TypeKey == SelectedCabinetVariationLayerType)
          {
            m_comboBoxCabinetType.SelectedItem = idmKcitchenVariation;
            break;
          }
        }
      }
      else
      {
        m_comboBoxCabinetType.SelectedItem = m_cabinetVariationLayers.FirstOrDefault();
      }

      m_comboBoxCabinetType.EndUpdate();
    }

    /// <summary>
    /// Fills the brands list
    /// </summary>
    private void FillBrandDatabases(IDMSanitaryDatabase currSelectedDatabase)
    {
      // Only IDM databases are listed. The list control is sorted, so items appear in the order of
      // their text, not in the order added.
      IEnumerable<ISanitaryDatabase> databaseList = SanitaryDatabaseManager.Instance.GetAllUniqueDatabases(true)?.Where(a => a.DatabaseType == SanitaryDatabaseTypes.IDM);

      m_comboBoxDatabases.Items.Clear();
      m_comboBoxDatabases.BeginUpdate();

      foreach (ISanitaryDatabase currDatabase in databaseList)
      {
        m_comboBoxDatabases.Items.Add(currDatabase);
        // Each database with the selected brand's ID is selected in turn, so when several share a
        // brand, the last one added stays selected.
        if (currDatabase.BrandID == currSelectedDatabase.BrandID)
        {
          m_comboBoxDatabases.SelectedItem = currDatabase;
        }
      }

      m_comboBoxDatabases.EndUpdate();
    }

    /// <summary>
    /// Gets the selected IDM database for the selected type
    /// </summary>
    private IDMSanitaryDatabase FindSelectedDatabase()
    {
      // Returns only what SetExternalDatabase stored; nothing here looks at the room or the list.
      return this.m_selectedDatabase;
    }

    /// <summary>
    /// Gets the default IDM sanitary database of the current document
    /// </summary>
    public static IDMSanitaryDatabase GetMainDatabaseOfDocument()
    {
      // A static pass-through, so callers can find the current document's main IDM database
      // without an instance of the dialog.
      return Priteza.Framework.Sanitary.IDM.Helpers.IDMUtils.GetMainDatabaseOfCurrentDocument();
    }

    /// <summary>
    /// Called when a variation is changed.
    /// </summary>
    private void OnVariationChanged(object sender, IDMVariationPropertiesLayer variationLayer)
    {
      // A clone of the changed layer is stored under its database ID, replacing the layer of the
      // same key or adding it, and then the preview is refreshed. An unknown database gets a new
      // brand entry holding only this layer, and the preview is not refreshed.
      if (MapBrandsVariationPropertiesLayers.ContainsKey(variationLayer.Database.ID))
      {
        if (MapBrandsVariationPropertiesLayers[variationLayer.Database.ID].ContainsKey(variationLayer.TypeKey))
        {
          MapBrandsVariationPropertiesLayers[variationLayer.Database.ID].SetVariationLayer(variationLayer.TypeKey, variationLayer.Clone());
        }
        else
        {
          MapBrandsVariationPropertiesLayers[variationLayer.Database.ID].Add(variationLayer.TypeKey, variationLayer.Clone());
        }

        ApplyCurrentVariationsToEachLayer();
      }
      else
      {
        var newVariationPropertiesLayer = new IDMBrandVariationPropertiesLayers(variationLayer.Database.ID, variationLayer.Clone());
        MapBrandsVariationPropertiesLayers.Add(variationLayer.Database.ID, newVariationPropertiesLayer);
      }

      // A plinth height that parses as a non-zero unsigned integer is copied into the base cabinet
      // mounting field. Example: "150" sets the field to 150; a value of "0" or a non-numeric
      // value leaves the field unchanged.
      if (variationLayer.Variations.ContainsKey(IDMVariationTypes.PlinthHeight_402) &&
          uint.TryParse(variationLayer.Variations.GetValue(IDMVariationTypes.PlinthHeight_402), out uint plinthHeight) &&
          plinthHeight != 0)
      {
        this.m_numericBaseCabinetMopuningHeight.Value = plinthHeight;
      }
    }

    /// <summary>
    /// On Tab change event
    /// </summary>
    private void m_tabControlKitchenOption_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The style tab hosts the variation control, whose own buttons are forwarded in the
      // constructor, so the bottom buttons are hidden there. Every other tab shows them and
      // reloads its items each time it is selected. The debug tab leaves the panel as it was.
      if (m_tabControlKitchenOption.SelectedTab == m_tabPageCabinetsStyleDetails)
      {
        m_panelBottom.Visible = false;
      }
      else if (m_tabControlKitchenOption.SelectedTab == m_tabPageElectricalAppliance)
      {
        m_panelBottom.Visible = true;
        m_electricalApplianceTab.LoadProjectItems();
      }
      else if (m_tabControlKitchenOption.SelectedTab == m_tabPageSanitary)
      {
        m_panelBottom.Visible = true;
        m_sanitaryTab.LoadItems();
      }
      else if (m_tabControlKitchenOption.SelectedTab == m_tabPageGeneratedParts)
      {
        m_panelBottom.Visible = true;
        m_generatedPartsTab.LoadItems();
      }
      else if (m_tabControlKitchenOption.SelectedTab == m_tabPageSettings)
      {
        m_panelBottom.Visible = true;
      }
      else if (m_tabControlKitchenOption.SelectedTab == m_tabPageDebug)
      {
        // The debug view is pointed at the brand currently shown.
        m_idmDebugVariationControl.SelectBrand(CurrentSelectedBrand);
      }
    }

    /// <summary>
    /// Triggered when the current selected db changes
    /// </summary>
    private void OnCabinetDatabaseSelectedIndexChanged(object sender, EventArgs e)
    {
      // Ignored while ShowCurrentRoomVariations fills the lists.
      if (m_cargando)
      {
        return;
      }

      var currDatabase = m_comboBoxDatabases.SelectedItem as IDMSanitaryDatabase;
      // Reselecting the current brand, or an item that is not an IDM database, changes nothing.
      if (currDatabase == null || currDatabase == CurrentSelectedBrand)
      {
        return;
      }

      // The preview clones and the preview are rebuilt for the new brand before its variations are
      // loaded into the control.
      CurrentSelectedBrand = currDatabase;
      this.UpdateExampleTopView();
      this.ApplyCurrentVariationsToEachLayer();

      using (new WaitCursor())
      {
        // and we load the selected database variations and refills databases list
        this.LoadVariations(currDatabase);
      }
    }

    /// <summary>
    /// Triggered when the current selected cabinet variation changes
    /// </summary>
    private void OnCabinetTypeSelectedIndexChanged(object sender, EventArgs e)
    {
      // Ignored while loading and until a brand is known. The variations are reloaded only when
      // the layer key really changes.
      if (m_cargando)
      {
        return;
      }

      if (CurrentSelectedBrand == null)
      {
        return;
      }

      var selectedKitchenItem = this.GetCurrentSelectedTypeKey();
      if (SelectedCabinetVariationLayerType != selectedKitchenItem)
      {
        SelectedCabinetVariationLayerType = selectedKitchenItem;
        using (new WaitCursor())
        {
          // and we load the selected cabinet variations and refill databases list
          this.LoadVariations(CurrentSelectedBrand, selectedKitchenItem);
        }
      }
    }

    /// <summary>
    /// OnClick OK button Event handler
    /// </summary>
    private void buttonOk_Click(object sender, EventArgs e)
    {
      // OK applies the options only when the selected brand has a manufacturer database manager.
      // Without one, a message is shown and the dialog stays open.
      IDMManufacturerDBManager manager = null;
      if (CurrentSelectedBrand != null)
      {
        manager = IDMDbManager.Instance.GetManufacturerDBManager(CurrentSelectedBrand.BrandID);
      }

      if (manager == null)
      {
        PritezaMessageBox.Show("Please, install database first");
        return;
      }

      using (new WaitCursor())
      {
        try
        {
          // The three flags are passed to the connection sorter; the same values are used by Apply
          // and by the preview.
          var curRoomVariations = this.FindCurrentRoomVariations(CurrentSelectedBrand, false, true, true);

          // Apply the new kitchen options to all kitchen objects in the room.
          ApplyKitchenOptions(curRoomVariations);
          // The room is refreshed after all the commands of ApplyKitchenOptions have run.
          this.RefreshRoomObjects();
        }
        catch (Exception ex)
        {
          PritezaMessageBox.Show(ex.Message);
        }
      }

      // Only hide this window
      Hide();
    }

    /// <summary>
    /// OnClick Apply button Event handler
    /// </summary>
    private void buttonApply_Click(object sender, EventArgs e)
    {
      // Does the same as OK but leaves the dialog open for further changes.
      IDMManufacturerDBManager manager = null;
      if (CurrentSelectedBrand != null)
      {
        manager = IDMDbManager.Instance.GetManufacturerDBManager(CurrentSelectedBrand.BrandID);
      }

      if (manager == null)
      {
        PritezaMessageBox.Show("Please, install database first");
        return;
      }

      using (new WaitCursor())
      {
        try
        {
          var curRoomVariations = this.FindCurrentRoomVariations(CurrentSelectedBrand, false, true, true);

          // Apply the new kitchen options to all kitchen objects in the room.
          ApplyKitchenOptions(curRoomVariations);
          this.RefreshRoomObjects();
        }
        catch (Exception ex)
        {
          PritezaMessageBox.Show(ex.Message);
        }
      }
    }

    /// <summary>
    /// Applies the selected variation values to the room variations.
    /// </summary>
    private void ApplyCurrentVariationsToEachLayer(Dictionary<RoomObject, IDMVariationProperties> roomVariations)
    {
      // Writes each non-empty layer into the given room variations, in the order of the layer
      // list. The None layer goes to every object; a cabinet-type layer goes only to objects of
      // that base type. Example: a base cabinet gets the None values, then the base cabinet
      // values; a wall cabinet gets the None values, then the wall cabinet values.
      if (MapBrandsVariationPropertiesLayers.ContainsKey(CurrentSelectedBrand.BrandID))
      {
        var variations = MapBrandsVariationPropertiesLayers[CurrentSelectedBrand.BrandID];
        foreach (var currVariation in m_cabinetVariationLayers)
        {
          if (variations.ContainsKey(currVariation.TypeKey))
          {
            var currPropertiesLayer = variations[currVariation.TypeKey];
            if (!currPropertiesLayer.Variations.IsEmpty())
            {
              foreach (var currRoomVariation in roomVariations)
              {
                // The dictionary comes from FindCurrentRoomVariations, which keeps only IDM
                // objects, so this cast is expected to succeed.
                var currIdmObjectData = currRoomVariation.Key.SanitaryObject as IDMObjectData;
                if (currPropertiesLayer.TypeKey == IDMTypeKeys.None || currIdmObjectData.IDMObject.BaseType == currPropertiesLayer.TypeKey)
                {
                  currRoomVariation.Value.SetVariationProperties(currPropertiesLayer.Variations);
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Stores the current brand layers as the default layers.
    /// </summary>
    private void SetCurrentBrandLayersAsDefault()
    {
      // Pushes each of the four layers that the brand map holds for the current brand to the
      // manager as that brand's default. Keys with no layer are skipped.
      var currDatabase = CurrentSelectedBrand;

      var variationPropertiesLayer = IDMVariationManager.GetVariationPropertiesLayer(currDatabase, IDMTypeKeys.None, MapBrandsVariationPropertiesLayers);
      if (variationPropertiesLayer != null)
      {
        IDMVariationManager.SetDefaultVariationPropertiesLayer(currDatabase, IDMTypeKeys.None, variationPropertiesLayer);
      }

      variationPropertiesLayer = IDMVariationManager.GetVariationPropertiesLayer(currDatabase, IDMTypeKeys.BaseCabinet, MapBrandsVariationPropertiesLayers);
      if (variationPropertiesLayer != null)
      {
        IDMVariationManager.SetDefaultVariationPropertiesLayer(currDatabase, IDMTypeKeys.BaseCabinet, variationPropertiesLayer);
      }

      variationPropertiesLayer = IDMVariationManager.GetVariationPropertiesLayer(currDatabase, IDMTypeKeys.WallCabinet, MapBrandsVariationPropertiesLayers);
      if (variationPropertiesLayer != null)
      {
        IDMVariationManager.SetDefaultVariationPropertiesLayer(currDatabase, IDMTypeKeys.WallCabinet, variationPropertiesLayer);
      }

      variationPropertiesLayer = IDMVariationManager.GetVariationPropertiesLayer(currDatabase, IDMTypeKeys.TopCabinet, MapBrandsVariationPropertiesLayers);
      if (variationPropertiesLayer != null)
      {
        IDMVariationManager.SetDefaultVariationPropertiesLayer(currDatabase, IDMTypeKeys.TopCabinet, variationPropertiesLayer);
      }
    }

    /// <summary>
    /// Stores the given brand layers as the default layers.
    /// </summary>
    private void SetBrandLayersAsDefault(IDMBrandVariationPropertiesLayers brandVariationPropertiesLayers)
    {
      // The given layers must belong to the current brand, otherwise an exception is thrown. The
      // None layer is read directly; the other three are set only when present.
      var currDatabase = CurrentSelectedBrand;
      if (currDatabase.BrandID != brandVariationPropertiesLayers.DatabaseID)
      {
        throw new Exception("currDatabase.BrandID != mapBrandDefaultLayers.DatabaseID");
      }

      IDMVariationManager.SetDefaultVariationPropertiesLayer(currDatabase, IDMTypeKeys.None, brandVariationPropertiesLayers.MapVariationPropertiesLayers[IDMTypeKeys.None]);

      if (brandVariationPropertiesLayers.MapVariationPropertiesLayers.ContainsKey(IDMTypeKeys.BaseCabinet))
      {
        IDMVariationManager.SetDefaultVariationPropertiesLayer(currDatabase, IDMTypeKeys.BaseCabinet, brandVariationPropertiesLayers.MapVariationPropertiesLayers[IDMTypeKeys.BaseCabinet]);
      }

      if (brandVariationPropertiesLayers.MapVariationPropertiesLayers.ContainsKey(IDMTypeKeys.WallCabinet))
      {
        IDMVariationManager.SetDefaultVariationPropertiesLayer(currDatabase, IDMTypeKeys.WallCabinet, brandVariationPropertiesLayers.MapVariationPropertiesLayers[IDMTypeKeys.WallCabinet]);
      }

      if (brandVariationPropertiesLayers.MapVariationPropertiesLayers.ContainsKey(IDMTypeKeys.TopCabinet))
      {
        IDMVariationManager.SetDefaultVariationPropertiesLayer(currDatabase, IDMTypeKeys.TopCabinet, brandVariationPropertiesLayers.MapVariationPropertiesLayers[IDMTypeKeys.TopCabinet]);
      }
    }

    /// <summary>
    /// Updates the idm document variations.
    /// </summary>
    private void UpdateBrandVariationLayers(IDMBrandVariationPropertiesLayers brandVariationPropertiesLayers)
    {
      // The document map is created lazily. An existing entry is replaced by a copy of the
      // given layers.
      if (Get.Document.MapIDMBrandVariationPropertiesLayers == null)
      {
        Get.Document.MapIDMBrandVariationPropertiesLayers = new Dictionary<string, IDMBrandVariationPropertiesLayers>();
        Get.Document.MapIDMBrandVariationPropertiesLayers.Add(brandVariationPropertiesLayers.DatabaseID, brandVariationPropertiesLayers.Clone());
        return;
      }

      if (!Get.Document.MapIDMBrandVariationPropertiesLayers.ContainsKey(brandVariationPropertiesLayers.DatabaseID))
      {
        Get.Document.MapIDMBrandVariationPropertiesLayers.Add(brandVariationPropertiesLayers.DatabaseID, brandVariationPropertiesLayers.Clone());
        return;
      }

      Get.Document.MapIDMBrandVariationPropertiesLayers[brandVariationPropertiesLayers.DatabaseID] = brandVariationPropertiesLayers.Clone();
    }

    /// <summary>
    /// Uses the indexer without a key check. OnAddToFavoritesClick checks the key before it calls
    /// this.
    /// </summary>
    public IDMBrandVariationPropertiesLayers GetCurrentBrandLayers()
    {
      return MapBrandsVariationPropertiesLayers[CurrentSelectedBrand.BrandID];
    }

    /// <summary>
    /// Stores a copy of the current brand's layers as a favourite style under the next free name.
    /// </summary>
    private void OnAddToFavoritesClick(object sender, EventArgs e)
    {
      // Nothing is stored without a brand, or while the brand has no layers in the map.
      if (CurrentSelectedBrand == null || !MapBrandsVariationPropertiesLayers.ContainsKey(CurrentSelectedBrand.BrandID))
      {
        return;
      }

      // A clone of the layers is saved, under the next style name that the favourites manager
      // gives for it.
      var favorite = GetCurrentBrandLayers().Clone();
      IDMFavoritesStylesManager.Instance.AddToFavorite(favorite, IDMFavoritesStylesManager.Instance.GetNextStyleName(favorite), null);
    }

    /// <summary>
    /// Applies the selected kitchen options to the kitchen objects of the current room.
    /// </summary>
    private void ApplyKitchenOptions(Dictionary<RoomObject, IDMVariationProperties> curRoomVariations)
    {
      // Does nothing without room variations or without a room.
      if (curRoomVariations == null || Get.CurRoom == null)
      {
        return;
      }

      // When the brand has layers in the map, they are applied and stored and the generated parts
      // are rebuilt. Otherwise only the manager defaults are updated.
      if (MapBrandsVariationPropertiesLayers.ContainsKey(CurrentSelectedBrand.BrandID))
      {
        var variations = MapBrandsVariationPropertiesLayers[CurrentSelectedBrand.BrandID];

        // Sets selected variation to each room object
        this.ApplyCurrentVariationsToEachLayer(curRoomVariations);

        // The old default is kept so that changes can be measured against it. The field's value
        // becomes the new default.
        double curBaseMountingHeight = IDMDatabaseBuilder.Instance.DefaultBaseCabinetMounting;
        IDMDatabaseBuilder.Instance.DefaultBaseCabinetMounting = (double)m_numericBaseCabinetMopuningHeight.Value;

        // The previous types are read from the document before it is updated below, so that each
        // change can be detected. With no stored entry they remain empty, so any non-empty new
        // value counts as a change.
        string currPreviousWorktopType = "";
        string currPreviousPlinthType = "";
        string currPreviousCorniceType = "";
        string currPreviousFrontElementType = "";
        string currPreviousCeilingFillerType = "";
        if (Get.Document.MapIDMBrandVariationPropertiesLayers != null &&
            Get.Document.MapIDMBrandVariationPropertiesLayers.ContainsKey(CurrentSelectedBrand.BrandID))
        {
          currPreviousWorktopType = Get.Document.MapIDMBrandVariationPropertiesLayers[CurrentSelectedBrand.BrandID]?.MapVariationPropertiesLayers[IDMTypeKeys.None]?.Variations?.GetValue(IDMVariationTypes.WorktopType_750);
          currPreviousPlinthType = Get.Document.MapIDMBrandVariationPropertiesLayers[CurrentSelectedBrand.BrandID]?.MapVariationPropertiesLayers[IDMTypeKeys.None]?.Variations?.GetValue(IDMVariationTypes.PlinthType_400);
          currPreviousCorniceType = Get.Document.MapIDMBrandVariationPropertiesLayers[CurrentSelectedBrand.BrandID]?.MapVariationPropertiesLayers[IDMTypeKeys.None]?.Variations?.GetValue(IDMVariationTypes.CorniceType_550);
          currPreviousFrontElementType = Get.Document.MapIDMBrandVariationPropertiesLayers[CurrentSelectedBrand.BrandID]?.MapVariationPropertiesLayers[IDMTypeKeys.None]?.Variations?.GetValue(IDMVariationTypes.BottomFrontElement_551);
          currPreviousCeilingFillerType = Get.Document.MapIDMBrandVariationPropertiesLayers[CurrentSelectedBrand.BrandID]?.MapVariationPropertiesLayers[IDMTypeKeys.None]?.Variations?.GetValue(IDMVariationTypes.CeilingFiller_507);
        }

        // Updates stored variations...
        this.UpdateBrandVariationLayers(variations);
        // The document gets a clone of the layers and the manager gets them as defaults, before
        // any regeneration reads them.
        this.SetBrandLayersAsDefault(variations);

        // When a plinth variant is registered, its height becomes the default mounting and the
        // matching plinth height option is selected in the None layer. Example: a plinth height of
        // 150 selects the option whose key parses to 150.
        ISanitary plinthSanitary = SanitaryRegistry.Instance.GetVariantSanitary(IDMTypeKeys.Plinth, "1");
        if (plinthSanitary != null)
        {
          IDMDatabaseBuilder.Instance.DefaultBaseCabinetMounting = plinthSanitary.Height;
          var noneLayer = IDMVariationManager.GetVariationPropertiesLayer(CurrentSelectedBrand, IDMTypeKeys.None, MapBrandsVariationPropertiesLayers);
          foreach (IDMOption option in m_kitchenVariationsControl.PlinthHeightFeature.Options)
          {
            if (uint.TryParse(option.OptionKey, out uint optionHeight) && optionHeight == plinthSanitary.Height)
            {
              noneLayer.Variations.Set((uint)IDMVariationTypes.PlinthHeight_402, option.OptionKey);
            }
          }
          // The None layer was changed after the first store, so the document is updated again
          // with a fresh clone.
          this.UpdateBrandVariationLayers(variations);
        }
        else
        {
          // Only a change to or from "W" counts as a plinth type change. Example: "A" to "W"
          // counts; "A" to "B" does not.
          string plinthType = variations.GetValue(IDMTypeKeys.None)?.Variations?.GetValue(IDMVariationTypes.PlinthType_400);
          bool plinthTypeChanged =
            plinthType != currPreviousPlinthType &&
            (plinthType == "W" || currPreviousPlinthType == "W");

          // After a mounting or plinth type change, each plinth proxy in the room gets the plinth
          // object for the new height, keeping the proxy's variation properties.
          if (!curBaseMountingHeight.Equals(IDMDatabaseBuilder.Instance.DefaultBaseCabinetMounting) ||
               plinthTypeChanged)
          {
            var currIDMObject = IDMDefaultEquipmentsManager.Instance.GetPlinthObject(CurrentSelectedBrand.BrandID, IDMDatabaseBuilder.Instance.DefaultBaseCabinetMounting);
            if (currIDMObject != null)
            {
              // The room's objects are copied into a list first, so the commands below can change
              // the room while it is being walked.
              var currRoomObjectList = new List<RoomObject>(Get.CurRoom.RoomObjects);
              foreach (RoomObject currRoomObject in currRoomObjectList)
              {
                var idmObjectData = currRoomObject.SanitaryObject?.GetIDMObjectData();
                if (idmObjectData == null)
                {
                  continue;
                }

                if (idmObjectData.IDMObject is IDMEquipmentProxy idmEquipment)
                {
                  if (idmEquipment.BaseType != IDMTypeKeys.Plinth)
                  {
                    continue;
                  }

                  // The new original takes the proxy's variation properties before it is swapped
                  // in, so the proxy keeps its chosen options.
                  currIDMObject.SetVariarionProperties(((IDMObject)idmEquipment).GetVariarionPropertiesCopy());
                  var changeIdmCommand = new SetProxyOriginalCommand(currRoomObject, currIDMObject, false);
                  changeIdmCommand.Invoke(true);
                }
              }
            }
          }
        }

        // Apply the default base cabinet mounting height value
        if (!curBaseMountingHeight.Equals(IDMDatabaseBuilder.Instance.DefaultBaseCabinetMounting))
        {
          // we need to resize the elements to preserve the mounting height when default base cabinet mounting differs
          double baseCabinetMountingHeightCI = IDMUtils.GetBaseCabinetMoutingHeight(curRoomVariations.Keys.ToList());
          // The mounting height read from the room's objects is used; when it is zero, the old
          // default is used instead.
          if (baseCabinetMountingHeightCI == 0)
          {
            baseCabinetMountingHeightCI = curBaseMountingHeight;
          }

          // For each object, its offset from the default mounting it would get at the old height
          // is measured, the default is restored, and the new default mounting is computed.
          // Independent objects, and special columns with extractor units, keep that offset.
          // Example: at 100, default 900 and actual 950 give an offset of 50; a new default of 950
          // moves an independent object to 1000.
          foreach (var keyValuePair in curRoomVariations)
          {
            // The builder default is changed only for the measurement. The finally block restores
            // it even when a command throws.
            double currPreviousDefaultBaseCabinetMouting = IDMDatabaseBuilder.Instance.DefaultBaseCabinetMounting;
            try
            {
              RoomObject currRoomObject = keyValuePair.Key;
              double prevHeight = currRoomObject.Height;

              IDMDatabaseBuilder.Instance.DefaultBaseCabinetMounting = baseCabinetMountingHeightCI;
              double baseCabinetMouting = keyValuePair.Key.SanitaryObject.GetDefaultMountingHeight(prevHeight);
              double mountingCorrection = currRoomObject.MountingHeight - baseCabinetMouting;
              IDMDatabaseBuilder.Instance.DefaultBaseCabinetMounting = currPreviousDefaultBaseCabinetMouting;

              double newMountingHeight = keyValuePair.Key.SanitaryObject.GetDefaultMountingHeight(prevHeight);

              var idmObject = currRoomObject.SanitaryObject?.GetIDMObjectData()?.IDMObject;
              if (idmObject?.Parent == null)// independent object
              {
                newMountingHeight += mountingCorrection;
              }
              else if (idmObject?.BaseType == IDMTypeKeys.SpecialColumns)
              {
                // Among objects that have a parent, only special columns with a chimney or
                // integrated extractor unit keep their offset. The others take the new default
                // mounting height as it is.
                if (idmObject.HasEquipmentsAny(new List<IDMEquipmentTypes>() { IDMEquipmentTypes.ExtractorUnitChimney, IDMEquipmentTypes.ExtractorUnitIntegrated }))
                {
                  newMountingHeight += mountingCorrection;
                }
              }

              var cmd = new SetMountingHeightCommand(CommandsStrings.SET_ELEMENT_MOUNTINGHEIGHT, keyValuePair.Key, newMountingHeight, true, true);
              cmd.Invoke(true);
            }
            finally
            {
              IDMDatabaseBuilder.Instance.DefaultBaseCabinetMounting = currPreviousDefaultBaseCabinetMouting;
            }
          }
        }

        // The cornice and front element types are read from the None layer of the layers just
        // stored.
        string corniceType = variations.GetValue(IDMTypeKeys.None)?.Variations?.GetValue(IDMVariationTypes.CorniceType_550);
        string frontElementType = variations.GetValue(IDMTypeKeys.None)?.Variations?.GetValue(IDMVariationTypes.BottomFrontElement_551);

        // Front elements are rebuilt only when they are switched on or off, that is when one side
        // is empty and the two differ. Example: "" to "X" rebuilds; "X" to "Y" does not.
        if (string.IsNullOrEmpty(currPreviousFrontElementType) || string.IsNullOrEmpty(frontElementType))
        {
          if (currPreviousFrontElementType != frontElementType)
          {
            foreach (var currentVariationkeyValuePair in curRoomVariations)
            {
              var currRoomObject = currentVariationkeyValuePair.Key;
              // Frontal:
              var currRoomObjectIdmObject = currRoomObject.SanitaryObject?.GetIDMObjectData()?.IDMObject;

              // Rebuilt for base cabinets, and for drawer base cabinets with bottom front element
              // equipment. A grouped object rebuilds its whole group; otherwise the object is
              // rebuilt alone.
              if (currRoomObjectIdmObject.BaseType == IDMTypeKeys.BaseCabinet ||
                  (currRoomObjectIdmObject.BaseType == IDMTypeKeys.DrawerBaseCabinet &&
                  currRoomObjectIdmObject.HasEquipmentsAny(CabinetPlacementBase.FrontElementEquipmentBottom)))
              {
                if (currRoomObject.Group != null)
                {
                  var cmd = new RebuildIdmGeneratedPartsCommand(currRoomObject.Group);
                  cmd.Invoke(true);
                }
                else
                {
                  var cmd = new RebuildIdmGeneratedPartsCommand(new List<RoomObject>() { currRoomObject });
                  cmd.Invoke(true);
                }
              }
            }

            // We must refresh variations.... because the objects in scene are re generated and we need the new objects to remember
            Dictionary<RoomObject, IDMVariationProperties> newObjectsVariations = this.FindCurrentRoomVariations(CurrentSelectedBrand, false, false, false);
            // Rebuilding replaces objects in the room. When the number of objects has changed, the
            // variations are read again and the layers are applied again, so the values written at
            // the end reach the new objects.
            if (newObjectsVariations.Count != curRoomVariations.Count)
            {
              curRoomVariations = newObjectsVariations;
              this.ApplyCurrentVariationsToEachLayer(curRoomVariations);
            }
          }
        }

        // Any change of the cornice type, including to or from empty, swaps each cornice proxy's
        // original for the one matching the proxy, keeping its variation properties.
        if (currPreviousCorniceType != corniceType)
        {
          var currRoomObjectList = new List<RoomObject>(Get.CurRoom.RoomObjects);
          foreach (var currRoomObject in currRoomObjectList)
          {
            var idmObjectData = currRoomObject.SanitaryObject?.GetIDMObjectData();
            if (idmObjectData == null)
            {
              continue;
            }

            if (idmObjectData.IDMObject is IDMEquipmentProxy idmEquipment)
            {
              if (idmEquipment.BaseType != IDMTypeKeys.Cornice)
              {
                continue;
              }

              var currentOriginalObject = IDMDefaultEquipmentsManager.Instance.GetGeneratedPartOriginObject(idmObjectData.IDMObject, IDMTypeKeys.Cornice);
              if (currentOriginalObject != null)
              {
                currentOriginalObject.SetVariarionProperties(((IDMObject)idmEquipment).GetVariarionPropertiesCopy());

                var changeIdmCommand = new SetProxyOriginalCommand(currRoomObject, currentOriginalObject, false);
                changeIdmCommand.Invoke(true);
              }
            }
          }
        }

        // Ceiling fillers follow the same on or off rule as front elements. They are recreated for
        // wall, top and pantry cabinets, taken in connection order, and all the commands are run
        // together as one cumulative command.
        string ceilingFillerType = variations.GetValue(IDMTypeKeys.None)?.Variations?.GetValue(IDMVariationTypes.CeilingFiller_507);
        if (string.IsNullOrEmpty(currPreviousCeilingFillerType) || string.IsNullOrEmpty(ceilingFillerType))
        {
          if (currPreviousCeilingFillerType != ceilingFillerType)
          {
            var currRoomObjects = new List<RoomObject>(curRoomVariations.Keys);
            var orderedRoomObjects = IDMGeometryBuilder.Instance.SortIDMObjectsByLeftRightConnection(currRoomObjects, true, false, true);

            currRoomObjects = new List<RoomObject>();
            var listCmds = new CumulativeCommand(CommandsStrings.RECREATE_CEILING_FILLERS);
            foreach (var group in orderedRoomObjects)
            {
              currRoomObjects.AddRange(group);
            }

            foreach (var currRoomObject in currRoomObjects)
            {
              var idmObject = currRoomObject.SanitaryObject?.GetIDMObjectData()?.IDMObject;
              if (idmObject.BaseType == IDMTypeKeys.WallCabinet ||
                  idmObject.BaseType == IDMTypeKeys.TopCabinet ||
                  idmObject.BaseType == IDMTypeKeys.PantryCabinet)
              {
                listCmds.Add(new RecreateCeilingFillersCommand(currRoomObject, null, null));
              }
            }

            // The filler commands run together, and then the room variations are refreshed as
            // after the front element rebuild.
            listCmds.Invoke(true);
            {
              // We must refresh variations.... because the objects in scene are re generated and we need the new objects to remember
              var newObjectsVariations = this.FindCurrentRoomVariations(CurrentSelectedBrand, true, false, false);
              if (newObjectsVariations.Count != curRoomVariations.Count)
              {
                curRoomVariations = newObjectsVariations;
                this.ApplyCurrentVariationsToEachLayer(curRoomVariations);
              }
            }
          }
        }

        // Worktops are handled here only when no worktop variant is registered, and only when the
        // worktop type has changed.
        if (SanitaryRegistry.Instance.GetVariantSanitary(IDMTypeKeys.Worktop, "1") == null)
        {
          string worktopType = variations.GetValue(IDMTypeKeys.None)?.Variations?.GetValue(IDMVariationTypes.WorktopType_750);
          // Each worktop proxy gets the worktop object for the new type. Carcase heights are
          // compared, using a fixed 39 when there is no previous type or original. While no
          // worktop has yet differed by more than 1, diff is recomputed; the first one that does
          // sets regenerateGeometry and fixes diff for the rest.
          if (currPreviousWorktopType != worktopType)
          {
            bool regenerateGeometry = false;
            // removes and resizes if needed
            var currRoomObjectList = new List<RoomObject>(Get.CurRoom.RoomObjects);
            var connectionWorktops = new List<RoomObject>();
            var mountingDistanceWorktops = new List<RoomObject>();
            double diff = 0;
            foreach (var currRoomObject in currRoomObjectList)
            {
              var idmObjectData = currRoomObject.SanitaryObject?.GetIDMObjectData();
              if (idmObjectData != null)
              {
                if (idmObjectData.IDMObject is IDMEquipmentProxy idmEquipment && idmEquipment.BaseType == IDMTypeKeys.Worktop)
                {
                  var currentOriginalObject = IDMDefaultEquipmentsManager.Instance.GetWorktop(idmObjectData.IDMObject, worktopType);
                  if (currentOriginalObject != null)
                  {
                    currentOriginalObject.SetVariarionProperties(((IDMObject)idmEquipment).GetVariarionPropertiesCopy());

                    if (!regenerateGeometry)
                    {
                      double initialWidth = idmEquipment.OriginalIDMObject == null
                          || string.IsNullOrEmpty(currPreviousWorktopType)
                          ? 39
                          : idmEquipment.OriginalIDMObject.GetCarcaseHeight();

                      double finalWidth = currentOriginalObject.GetCarcaseHeight();

                      regenerateGeometry = Math.Abs(initialWidth - finalWidth) > 1.0;

                      diff = initialWidth > 0
                        ? initialWidth - finalWidth
                        : 0;
                    }

                    var idmWorktop = (IDMWorktopObject)idmEquipment;
                    bool enableWorktopConnection = idmWorktop.EnabledWorktopConnection();
                    // A mounting distance applies only to standard worktops whose parent holds a
                    // hob or a sink appliance.
                    bool enableMountingDistance = idmWorktop.WorktopType == IDMWorktopObject.WorktopTypes.Standard
                                                  && idmEquipment.Parent != null
                                                  && idmEquipment.Parent.HasEquipmentsAny(new List<IDMEquipmentTypes>() { IDMEquipmentTypes.HobAppliance, IDMEquipmentTypes.SinkAppliance });
                    if (enableWorktopConnection || enableMountingDistance)
                    {
                      // Here the reference is 0 when there is no previous type or original, so any
                      // new height above 1 puts the worktop in the lists.
                      double currWidthReference = idmEquipment.OriginalIDMObject == null
                        || string.IsNullOrEmpty(currPreviousWorktopType)
                        ? 0.0
                        : idmEquipment.OriginalIDMObject.GetCarcaseHeight();

                      var finalWidthReference = currentOriginalObject.GetCarcaseHeight();

                      if (Math.Abs(currWidthReference - finalWidthReference) > 1.0)
                      {
                        if (enableWorktopConnection)
                        {
                          connectionWorktops.Add(currRoomObject);
                        }

                        if (enableMountingDistance)
                        {
                          mountingDistanceWorktops.Add(currRoomObject);
                        }
                      }
                    }

                    // The proxy's original is swapped before any move, so the move below acts on
                    // the new worktop.
                    var changeIdmCommand = new SetProxyOriginalCommand(currRoomObject, currentOriginalObject, false);
                    changeIdmCommand.Invoke(true);

                    // With a left corner connection, a height difference above 1 moves the worktop
                    // by diff: along Y for a Right worktop on an "R" edge, along X for a Standard
                    // worktop elsewhere. Example: diff 2 moves it 2 units along the chosen axis.
                    if (Math.Abs(diff) > 1 &&
                        IDMWorktopObject.EnabledWorktopConnection(idmWorktop.Parent) &&
                        idmWorktop.Parent.WorktopConnectionType == IDMWorktopConnectionTypes.Left)
                    {
                      bool isRightedge = idmWorktop.Parent.CONSTRUCTION_ID == "R";
                      Point3D orLocation = idmEquipment.Location;
                      if (isRightedge && idmWorktop.WorktopType == IDMWorktopObject.WorktopTypes.Right)
                      {
                        var cmd = new IdmLocationCommand(CommandsStrings.SET_ELEMENT_YDISTANCE, currRoomObject, orLocation + (diff * Vector3D.OrtY));
                        cmd.InvokeWithUndo(true);
                      }
                      else if (!isRightedge && idmWorktop.WorktopType == IDMWorktopObject.WorktopTypes.Standard)
                      {
                        var cmd = new IdmLocationCommand(CommandsStrings.SET_ELEMENT_XDISTANCE, currRoomObject, orLocation + (diff * Vector3D.OrtX));
                        cmd.InvokeWithUndo(true);
                      }
                    }
                  }
                }
              }
            }

            // The connection and hole commands each run once, after the loop, on all the worktops
            // collected.
            if (connectionWorktops.Count > 0)
            {
              var cmd = new WorktopConnectionCommand(CommandsStrings.CREATE_ROOM_OBJECT, connectionWorktops);
              cmd.Invoke(true);
            }

            if (mountingDistanceWorktops.Count > 0)
            {
              var cmd = new WorktopHoleCommand(CommandsStrings.CREATE_ROOM_OBJECT, mountingDistanceWorktops);
              cmd.Invoke(true);
            }

            // Mounting heights are recomputed for the room objects only when a worktop height
            // changed by more than 1.
            if (regenerateGeometry)
            {
              SanitaryRegistry.SetMountingHeights(curRoomVariations.Keys.ToList());
            }
          }
        }

        // Last, the room variations edited above are written back to their objects in a single
        // command.
        var list = new List<Tuple<RoomObject, ISanitaryVariationProperties>>();
        foreach (var currentVariationkeyValuePair in curRoomVariations)
        {
          list.Add(new Tuple<RoomObject, ISanitaryVariationProperties>(currentVariationkeyValuePair.Key, currentVariationkeyValuePair.Value));
        }

        var applyCmd = new ApplyVariationPropertiesCommand(list);
        applyCmd.Invoke(false);
      }
      else
      {
        // stores the current layers as default values
        this.SetCurrentBrandLayersAsDefault();
      }
    }

    /// <summary>
    /// Refreshes the room objects.
    /// </summary>
    private void RefreshRoomObjects()
    {
      // Called after OK or Apply, once all commands have run.
      SanitaryRegistry.Instance.ApplyRoomChanges(null);
    }

    /// <summary>
    /// OnClick Cancel button Event handler
    /// </summary>
    private void buttonCancel_Click(object sender, EventArgs e)
    {
      // Only hides the dialog: the brand layers and the lists are kept.
      Hide();
    }

    /// <summary>
    /// Called when the worktop connection type changes.
    /// </summary>
    private void WorktopConnectionTypeCtrl_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The index mapping must match the item order set in InitWorktopCornerMountingCtrl. No
      // selection, at index -1, leaves the setting unchanged.
      switch (m_comboBoxWorktopConnectionTypes.SelectedIndex)
      {
        case 0:
          IDMDatabaseBuilder.Instance.WorktopConnectionType = IDMWorktopConnectionTypes.Left;
          break;
        case 1:
          IDMDatabaseBuilder.Instance.WorktopConnectionType = IDMWorktopConnectionTypes.Right;
          break;
        case 2:
          IDMDatabaseBuilder.Instance.WorktopConnectionType = IDMWorktopConnectionTypes.Diagonal;
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// Sets the selected database.
    /// </summary>
    public void SetExternalDatabase(ISanitaryDatabase selectedDatabase)
    {
      // A database that is not an IDM database is stored as null. Layers set earlier are dropped,
      // so SetExternalBrandLayers must be called after this method.
      m_selectedDatabase = selectedDatabase as IDMSanitaryDatabase;
      m_selectedDatabaseDefaultMapVariationsLayers = null;
    }

    /// <summary>
    /// Sets the brand variation layers used when the dialog is shown.
    /// </summary>
    public void SetExternalBrandLayers(IDMBrandVariationPropertiesLayers brandVariationPropertiesLayers)
    {
      // The instance itself is kept and is placed into the brand map the next time the dialog is
      // shown.
      m_selectedDatabaseDefaultMapVariationsLayers = brandVariationPropertiesLayers;
    }

    /// <summary>
    /// Called when the generate recess element option is changed.
    /// </summary>
    private void OnGenerateRecessElementChanged(object sender, EventArgs e)
    {
      // Writes straight to the builder, so the setting takes effect without OK or Apply.
      IDMDatabaseBuilder.Instance.CanGenerateRecessElement = this.m_checkBoxGenerateRecessElement.Checked;
    }

    /// <summary>
    /// Called when the generate ceiling filler element option is changed.
    /// </summary>
    private void OnGenerateCeilingFillerChanged(object sender, EventArgs e)
    {
      // Writes straight to the builder, so the setting takes effect without OK or Apply.
      IDMDatabaseBuilder.Instance.CanGenerateCeilingFiller = this.m_checkBoxGenerateCeilingFiller.Checked;
    }

    /// <summary>
    /// Updates the top view.
    /// </summary>
    private void UpdateExampleTopView()
    {
      // Without a room, the preview clones are not rebuilt.
      if (Get.CurRoom == null || Get.CurRoom.RoomObjects == null)
      {
        return;
      }

      // A new dictionary is created on each call. The worker fills its own instance, which
      // replaces the current one on the UI thread.
      this.m_idmObjeas = new Dictionary<int, IDMObject>();
      // The worker fills this local dictionary and a snapshot of the room's objects, so it never
      // walks the live room collection. Duplicate object IDs are added once.
      var idmObjeas = new Dictionary<int, IDMObject>();
      RoomObjectCollection copyRoom = new RoomObjectCollection();
      copyRoom.AddRange(Get.CurRoom.RoomObjects);

      Task.Run(() =>
      {
        foreach (var o in copyRoom)
        {
          var data = o.SanitaryObject?.GetIDMObjectData();
          if (data != null && data.BrandID == this.CurrentSelectedBrand.BrandID && !idmObjeas.ContainsKey(o.ID))
          {
            idmObjeas.Add(o.ID, data.IDMObject.Clone());
          }
        }

        // The results are handed back to the UI thread through the variation control, where the
        // clones are stored and the preview is refreshed.
        this.m_kitchenVariationsControl.BeginInvoke((MethodInvoker)delegate ()
        {
          this.m_idmObjeas = idmObjeas;
          this.ApplyCurrentVariationsToEachLayer();
        });
      });
    }

    /// <summary>
    /// Applies the selected variation values to the idm objects.
    /// </summary>
    private void ApplyCurrentVariationsToEachLayer()
    {
      // Matches the room variations of the current brand against the preview clones. When no clone
      // matches, a single preview object from the variation control receives all the layers
      // instead.
      Dictionary<RoomObject, IDMVariationProperties> roomVariations = this.FindCurrentRoomVariations(this.CurrentSelectedBrand, false, true, true);
      var idmObjects = this.ApplyCurrentVariationsToEachLayerCore(roomVariations);
      if (idmObjects.Count == 0)
      {
        // The built preview object is cloned before the layers are applied, and the list holding
        // it becomes the control's preview objects.
        IDMObject currIDMObject = this.m_kitchenVariationsControl.BuildPreviewObject(null);
        if (currIDMObject != null)
        {
          currIDMObject = currIDMObject.Clone();
          this.SetCurrentVariationLayersToIdmObject(currIDMObject);
          idmObjects.Add(currIDMObject);
          m_kitchenVariationsControl.ObjectsClones = idmObjects;
          return;
        }
      }

      this.m_kitchenVariationsControl.ObjectsClones = idmObjects;
    }

    /// <summary>
    /// Applies the selected variation values to the idm objects.
    /// </summary>
    private void SetCurrentVariationLayersToIdmObject(IDMObject idmObject)
    {
      // Applies every non-empty layer of the current brand to the one object, in the order of the
      // layer list, whatever the object's base type.
      if (MapBrandsVariationPropertiesLayers.ContainsKey(CurrentSelectedBrand.BrandID))
      {
        var variations = MapBrandsVariationPropertiesLayers[CurrentSelectedBrand.BrandID];
        foreach (var currVariation in m_cabinetVariationLayers)
        {
          if (variations.ContainsKey(currVariation.TypeKey))
          {
            var currPropertiesLayer = variations[currVariation.TypeKey];
            if (!currPropertiesLayer.Variations.IsEmpty())
            {
              idmObject.SetVariarionProperties(currPropertiesLayer.Variations);
            }
          }
        }
      }
    }

    /// <summary>
    /// Applies the selected variation values to the idm objects.
    /// </summary>
    private List<IDMObject> ApplyCurrentVariationsToEachLayerCore(Dictionary<RoomObject, IDMVariationProperties> roomVariations)
    {
      // Uses the same layer and type rules as the dictionary overload but writes into the preview
      // clones by room object ID. A clone is added once per matching layer, so a base cabinet
      // appears twice: once for None and once for its own layer.
      var idmObjeas = new List<IDMObject>();
      if (MapBrandsVariationPropertiesLayers.ContainsKey(CurrentSelectedBrand.BrandID))
      {
        var variations = MapBrandsVariationPropertiesLayers[CurrentSelectedBrand.BrandID];
        foreach (var currVariation in m_cabinetVariationLayers)
        {
          if (variations.ContainsKey(currVariation.TypeKey))
          {
            var currPropertiesLayer = variations[currVariation.TypeKey];
            if (!currPropertiesLayer.Variations.IsEmpty())
            {
              foreach (var currRoomVariation in roomVariations)
              {
                var currIdmObjectData = currRoomVariation.Key.SanitaryObject as IDMObjectData;
                if (currPropertiesLayer.TypeKey == IDMTypeKeys.None || currIdmObjectData.IDMObject.BaseType == currPropertiesLayer.TypeKey)
                {
                  // Room objects with no clone yet, for example before the background worker has
                  // finished, are skipped.
                  if (this.m_idmObjeas != null && this.m_idmObjeas.ContainsKey(currRoomVariation.Key.ID))
                  {
                    var currIdmObj = this.m_idmObjeas[currRoomVariation.Key.ID];
                    currIdmObj.SetVariarionProperties(currPropertiesLayer.Variations);
                    idmObjeas.Add(currIdmObj);
                  }
                }
              }
            }
          }
        }
      }

      return idmObjeas;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // The designer's container is disposed before the base class releases the form.
      if (disposing && components != null)
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel m_panelBottom;
    private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;
    private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOk;
    private System.Windows.Forms.Panel m_panelMain;
    private System.Windows.Forms.Splitter m_splitterRight;
    private System.Windows.Forms.Panel m_panelTop;
    private System.Windows.Forms.Label m_labelDatabase;
    private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxDatabases;
    private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonApply;
    private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxCabinetType;
    private System.Windows.Forms.Label m_labelCabinetType;
    private Priteza.Framework.Skin.Controls.AdvancedTabControl m_tabControlKitchenOption;
    private System.Windows.Forms.TabPage m_tabPageCabinetsStyleDetails;
    private System.Windows.Forms.TabPage m_tabPageElectricalAppliance;
    private System.Windows.Forms.TabPage m_tabPageSanitary;
    private System.Windows.Forms.TabPage m_tabPageGeneratedParts;
    private KitchenVariationsControl m_kitchenVariationsControl;
    private System.Windows.Forms.Integration.ElementHost m_elementHostApply;
    /// <summary>
    /// Hosted in m_elementHostApply. Its background is set in InitForm and again in OnShown.
    /// </summary>
    private Priteza.MiroTo.Configurator.CustomColumns.TopViewControl m_buttonHostApply;
    private System.Windows.Forms.TabPage m_tabPageSettings;
    private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericWallCabinetMopuningHeight;
    private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericBaseCabinetMopuningHeight;
    private System.Windows.Forms.Label m_labelPlinthHeight;
    private System.Windows.Forms.Label m_labelMountingWallCabinet;
    private System.Windows.Forms.Panel m_panelSettings;
    private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonAddToFavorites;
    private System.Windows.Forms.TabPage m_tabPageDebug;
    private IdmVariationControl m_idmDebugVariationControl;
    private System.Windows.Forms.Label m_labelWorktopConnectionTypes;
    private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxWorktopConnectionTypes;
    private System.Windows.Forms.CheckBox m_checkBoxGenerateCeilingFiller;
    private System.Windows.Forms.CheckBox m_checkBoxGenerateRecessElement;

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.m_panelBottom = new System.Windows.Forms.Panel();
      this.m_buttonApply = new Priteza.Framework.Skin.Controls.AdvancedButton();
      this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
      this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
      this.m_panelMain = new System.Windows.Forms.Panel();
      this.m_kitchenVariationsControl = new KitchenVariationsControl();
      this.m_splitterRight = new System.Windows.Forms.Splitter();
      this.m_panelTop = new System.Windows.Forms.Panel();
      this.m_buttonAddToFavorites = new Priteza.Framework.Skin.Controls.AdvancedButton();
      this.m_comboBoxCabinetType = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
      this.m_labelCabinetType = new System.Windows.Forms.Label();
      this.m_comboBoxDatabases = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
      this.m_labelDatabase = new System.Windows.Forms.Label();
      this.m_comboBoxWorktopConnectionTypes = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
      this.m_labelWorktopConnectionTypes = new System.Windows.Forms.Label();
      this.m_tabControlKitchenOption = new Priteza.Framework.Skin.Controls.AdvancedTabControl();
      this.m_tabPageCabinetsStyleDetails = new System.Windows.Forms.TabPage();
      this.m_tabPageElectricalAppliance = new System.Windows.Forms.TabPage();
      this.m_tabPageSanitary = new System.Windows.Forms.TabPage();
      this.m_tabPageGeneratedParts = new System.Windows.Forms.TabPage();
      this.m_tabPageSettings = new System.Windows.Forms.TabPage();
      this.m_panelSettings = new System.Windows.Forms.Panel();
      this.m_checkBoxGenerateCeilingFiller = new System.Windows.Forms.CheckBox();
      this.m_checkBoxGenerateRecessElement = new System.Windows.Forms.CheckBox();
      this.m_numericBaseCabinetMopuningHeight = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
      this.m_numericWallCabinetMopuningHeight = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
      this.m_labelMountingWallCabinet = new System.Windows.Forms.Label();
      this.m_labelPlinthHeight = new System.Windows.Forms.Label();
      this.m_tabPageDebug = new System.Windows.Forms.TabPage();
      this.m_idmDebugVariationControl = new IdmVariationControl();
      this.m_elementHostApply = new System.Windows.Forms.Integration.ElementHost();
      this.m_buttonHostApply = new Priteza.MiroTo.Configurator.CustomColumns.TopViewControl();
      this.m_panelBottom.SuspendLayout();
      this.m_panelMain.SuspendLayout();
      this.m_panelTop.SuspendLayout();
      this.m_tabControlKitchenOption.SuspendLayout();
      this.m_tabPageCabinetsStyleDetails.SuspendLayout();
      this.m_tabPageSettings.SuspendLayout();
      this.m_panelSettings.SuspendLayout();
      this.m_tabPageDebug.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_panelBottom
      // 
      this.m_panelBottom.Controls.Add(this.m_buttonApply);
      this.m_panelBottom.Controls.Add(this.m_buttonCancel);
      this.m_panelBottom.Controls.Add(this.m_buttonOk);
      this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.m_panelBottom.Location = new System.Drawing.Point(0, 1480);
      this.m_panelBottom.Margin = new System.Windows.Forms.Padding(2);
      this.m_panelBottom.Name = "m_panelBottom";
      this.m_panelBottom.Size = new System.Drawing.Size(2228, 122);
      this.m_panelBottom.TabIndex = 1;
      this.m_panelBottom.Visible = false;
      // 
      // m_buttonApply
      // 
      this.m_buttonApply.ActiveTextColor = false;
      this.m_buttonApply.AdvancedMode = false;
      this.m_buttonApply.AutoCheck = false;
      this.m_buttonApply.AutoScaleIcon = false;
      this.m_buttonApply.BackColor = System.Drawing.Color.Transparent;
      this.m_buttonApply.BackColorGradient = System.Drawing.Color.White;
      this.m_buttonApply.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.m_buttonApply.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_buttonApply.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_buttonApply.BottomColorGradient = System.Drawing.Color.Empty;
      this.m_buttonApply.Checked = false;
      this.m_buttonApply.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
      this.m_buttonApply.Description = "";
      this.m_buttonApply.DisabledIcon = null;
      this.m_buttonApply.Dock = System.Windows.Forms.DockStyle.Right;
      this.m_buttonApply.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
      this.m_buttonApply.Icon = null;
      this.m_buttonApply.IconMouseDown = null;
      this.m_buttonApply.IconMouseOver = null;
      this.m_buttonApply.Id = null;
      this.m_buttonApply.IgnoreSkin = false;
      this.m_buttonApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.m_buttonApply.Location = new System.Drawing.Point(1744, 0);
      this.m_buttonApply.Margin = new System.Windows.Forms.Padding(6);
      this.m_buttonApply.Name = "m_buttonApply";
      this.m_buttonApply.OneLine = false;
      this.m_buttonApply.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.m_buttonApply.ShowDialogIndicator = false;
      this.m_buttonApply.ShowMenuIndicator = false;
      this.m_buttonApply.ShowSettingsIndicator = false;
      this.m_buttonApply.Size = new System.Drawing.Size(196, 122);
      this.m_buttonApply.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
      this.m_buttonApply.TabIndex = 5;
      this.m_buttonApply.Text = "Apply";
      this.m_buttonApply.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.m_buttonApply.TextAntiAlias = false;
      this.m_buttonApply.TextOffset = 0;
      this.m_buttonApply.UseOverline = false;
      this.m_buttonApply.UseRightLine = false;
      this.m_buttonApply.UseVisualStyleBackColor = false;
      this.m_buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
      // 
      // m_buttonCancel
      // 
      this.m_buttonCancel.ActiveTextColor = false;
      this.m_buttonCancel.AdvancedMode = false;
      this.m_buttonCancel.AutoCheck = false;
      this.m_buttonCancel.AutoScaleIcon = false;
      this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
      this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
      this.m_buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
      this.m_buttonCancel.Checked = false;
      this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
      this.m_buttonCancel.Description = "";
      this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.m_buttonCancel.DisabledIcon = null;
      this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
      this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
      this.m_buttonCancel.Icon = null;
      this.m_buttonCancel.IconMouseDown = null;
      this.m_buttonCancel.IconMouseOver = null;
      this.m_buttonCancel.Id = null;
      this.m_buttonCancel.IgnoreSkin = false;
      this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.m_buttonCancel.Location = new System.Drawing.Point(1940, 0);
      this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(6);
      this.m_buttonCancel.Name = "m_buttonCancel";
      this.m_buttonCancel.OneLine = false;
      this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.m_buttonCancel.ShowDialogIndicator = false;
      this.m_buttonCancel.ShowMenuIndicator = false;
      this.m_buttonCancel.ShowSettingsIndicator = false;
      this.m_buttonCancel.Size = new System.Drawing.Size(144, 122);
      this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
      this.m_buttonCancel.TabIndex = 4;
      this.m_buttonCancel.Text = "Cancel";
      this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.m_buttonCancel.TextAntiAlias = false;
      this.m_buttonCancel.TextOffset = 0;
      this.m_buttonCancel.UseOverline = false;
      this.m_buttonCancel.UseRightLine = false;
      this.m_buttonCancel.UseVisualStyleBackColor = false;
      this.m_buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // m_buttonOk
      // 
      this.m_buttonOk.ActiveTextColor = false;
      this.m_buttonOk.AdvancedMode = false;
      this.m_buttonOk.AutoCheck = false;
      this.m_buttonOk.AutoScaleIcon = false;
      this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
      this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
      this.m_buttonOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
      this.m_buttonOk.Checked = false;
      this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
      this.m_buttonOk.Description = "";
      this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.m_buttonOk.DisabledIcon = null;
      this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
      this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
      this.m_buttonOk.Icon = null;
      this.m_buttonOk.IconMouseDown = null;
      this.m_buttonOk.IconMouseOver = null;
      this.m_buttonOk.Id = null;
      this.m_buttonOk.IgnoreSkin = false;
      this.m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.m_buttonOk.Location = new System.Drawing.Point(2084, 0);
      this.m_buttonOk.Margin = new System.Windows.Forms.Padding(6);
      this.m_buttonOk.Name = "m_buttonOk";
      this.m_buttonOk.OneLine = false;
      this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.m_buttonOk.ShowDialogIndicator = false;
      this.m_buttonOk.ShowMenuIndicator = false;
      this.m_buttonOk.ShowSettingsIndicator = false;
      this.m_buttonOk.Size = new System.Drawing.Size(144, 122);
      this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
      this.m_buttonOk.TabIndex = 3;
      this.m_buttonOk.Text = "OK";
      this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.m_buttonOk.TextAntiAlias = false;
      this.m_buttonOk.TextOffset = 0;
      this.m_buttonOk.UseOverline = false;
      this.m_buttonOk.UseRightLine = false;
      this.m_buttonOk.UseVisualStyleBackColor = false;
      this.m_buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
      // 
      // m_panelMain
      // 
      this.m_panelMain.Controls.Add(this.m_kitchenVariationsControl);
      this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_panelMain.Location = new System.Drawing.Point(0, 91);
      this.m_panelMain.Margin = new System.Windows.Forms.Padding(4);
      this.m_panelMain.Name = "m_panelMain";
      this.m_panelMain.Size = new System.Drawing.Size(2210, 1345);
      this.m_panelMain.TabIndex = 2;
      // 
      // m_kitchenVariationsControl
      // 
      this.m_kitchenVariationsControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_kitchenVariationsControl.Location = new System.Drawing.Point(0, 0);
      this.m_kitchenVariationsControl.Margin = new System.Windows.Forms.Padding(6);
      this.m_kitchenVariationsControl.Name = "m_kitchenVariationsControl";
      this.m_kitchenVariationsControl.Size = new System.Drawing.Size(2210, 1345);
      this.m_kitchenVariationsControl.TabIndex = 0;
      // 
      // m_splitterRight
      // 
      this.m_splitterRight.Dock = System.Windows.Forms.DockStyle.Right;
      this.m_splitterRight.Location = new System.Drawing.Point(2218, 0);
      this.m_splitterRight.Margin = new System.Windows.Forms.Padding(4);
      this.m_splitterRight.Name = "m_splitterRight";
      this.m_splitterRight.Size = new System.Drawing.Size(10, 1480);
      this.m_splitterRight.TabIndex = 4;
      this.m_splitterRight.TabStop = false;
      this.m_splitterRight.Visible = false;
      // 
      // m_panelTop
      // 
      this.m_panelTop.Controls.Add(this.m_buttonAddToFavorites);
      this.m_panelTop.Controls.Add(this.m_comboBoxCabinetType);
      this.m_panelTop.Controls.Add(this.m_labelCabinetType);
      this.m_panelTop.Controls.Add(this.m_comboBoxDatabases);
      this.m_panelTop.Controls.Add(this.m_labelDatabase);
      this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
      this.m_panelTop.Location = new System.Drawing.Point(0, 0);
      this.m_panelTop.Margin = new System.Windows.Forms.Padding(4);
      this.m_panelTop.Name = "m_panelTop";
      this.m_panelTop.Size = new System.Drawing.Size(2210, 91);
      this.m_panelTop.TabIndex = 5;
      // 
      // m_buttonAddToFavorites
      // 
      this.m_buttonAddToFavorites.ActiveTextColor = false;
      this.m_buttonAddToFavorites.AdvancedMode = false;
      this.m_buttonAddToFavorites.AutoCheck = false;
      this.m_buttonAddToFavorites.AutoScaleIcon = false;
      this.m_buttonAddToFavorites.BackColor = System.Drawing.Color.Transparent;
      this.m_buttonAddToFavorites.BackColorGradient = System.Drawing.Color.White;
      this.m_buttonAddToFavorites.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.m_buttonAddToFavorites.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_buttonAddToFavorites.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_buttonAddToFavorites.BottomColorGradient = System.Drawing.Color.Empty;
      this.m_buttonAddToFavorites.Checked = false;
      this.m_buttonAddToFavorites.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
      this.m_buttonAddToFavorites.Description = "";
      this.m_buttonAddToFavorites.DisabledIcon = null;
      this.m_buttonAddToFavorites.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
      this.m_buttonAddToFavorites.Icon = null;
      this.m_buttonAddToFavorites.IconMouseDown = null;
      this.m_buttonAddToFavorites.IconMouseOver = null;
      this.m_buttonAddToFavorites.Id = null;
      this.m_buttonAddToFavorites.IgnoreSkin = false;
      this.m_buttonAddToFavorites.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.m_buttonAddToFavorites.Location = new System.Drawing.Point(875, 17);
      this.m_buttonAddToFavorites.Margin = new System.Windows.Forms.Padding(6);
      this.m_buttonAddToFavorites.Name = "m_buttonAddToFavorites";
      this.m_buttonAddToFavorites.OneLine = false;
      this.m_buttonAddToFavorites.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.m_buttonAddToFavorites.ShowDialogIndicator = false;
      this.m_buttonAddToFavorites.ShowMenuIndicator = false;
      this.m_buttonAddToFavorites.ShowSettingsIndicator = false;
      this.m_buttonAddToFavorites.Size = new System.Drawing.Size(246, 60);
      this.m_buttonAddToFavorites.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
      this.m_buttonAddToFavorites.TabIndex = 14;
      this.m_buttonAddToFavorites.Text = "Add to favorites";
      this.m_buttonAddToFavorites.TextAntiAlias = false;
      this.m_buttonAddToFavorites.TextOffset = 0;
      this.m_buttonAddToFavorites.UseOverline = false;
      this.m_buttonAddToFavorites.UseRightLine = false;
      this.m_buttonAddToFavorites.UseVisualStyleBackColor = false;
      this.m_buttonAddToFavorites.Click += new System.EventHandler(this.OnAddToFavoritesClick);
      // 
      // m_comboBoxCabinetType
      // 
      this.m_comboBoxCabinetType.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
      this.m_comboBoxCabinetType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.m_comboBoxCabinetType.DrawText = true;
      this.m_comboBoxCabinetType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_comboBoxCabinetType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_comboBoxCabinetType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.m_comboBoxCabinetType.FormattingEnabled = true;
      this.m_comboBoxCabinetType.ItemImageShift = 0;
      this.m_comboBoxCabinetType.ItemTextShift = 0F;
      this.m_comboBoxCabinetType.Location = new System.Drawing.Point(621, 29);
      this.m_comboBoxCabinetType.Margin = new System.Windows.Forms.Padding(4);
      this.m_comboBoxCabinetType.Name = "m_comboBoxCabinetType";
      this.m_comboBoxCabinetType.Size = new System.Drawing.Size(198, 33);
      this.m_comboBoxCabinetType.TabIndex = 13;
      this.m_comboBoxCabinetType.SelectedIndexChanged += new System.EventHandler(this.OnCabinetTypeSelectedIndexChanged);
      // 
      // m_labelCabinetType
      // 
      this.m_labelCabinetType.Location = new System.Drawing.Point(490, 23);
      this.m_labelCabinetType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.m_labelCabinetType.Name = "m_labelCabinetType";
      this.m_labelCabinetType.Size = new System.Drawing.Size(123, 44);
      this.m_labelCabinetType.TabIndex = 12;
      this.m_labelCabinetType.Text = "Layer:";
      this.m_labelCabinetType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_comboBoxDatabases
      // 
      this.m_comboBoxDatabases.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
      this.m_comboBoxDatabases.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.m_comboBoxDatabases.DrawText = true;
      this.m_comboBoxDatabases.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_comboBoxDatabases.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_comboBoxDatabases.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.m_comboBoxDatabases.FormattingEnabled = true;
      this.m_comboBoxDatabases.ItemImageShift = 0;
      this.m_comboBoxDatabases.ItemTextShift = 0F;
      this.m_comboBoxDatabases.Location = new System.Drawing.Point(200, 27);
      this.m_comboBoxDatabases.Margin = new System.Windows.Forms.Padding(4);
      this.m_comboBoxDatabases.Name = "m_comboBoxDatabases";
      this.m_comboBoxDatabases.Size = new System.Drawing.Size(284, 33);
      this.m_comboBoxDatabases.Sorted = true;
      this.m_comboBoxDatabases.TabIndex = 9;
      this.m_comboBoxDatabases.SelectedIndexChanged += new System.EventHandler(this.OnCabinetDatabaseSelectedIndexChanged);
      // 
      // m_labelDatabase
      // 
      this.m_labelDatabase.Location = new System.Drawing.Point(12, 23);
      this.m_labelDatabase.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.m_labelDatabase.Name = "m_labelDatabase";
      this.m_labelDatabase.Size = new System.Drawing.Size(182, 44);
      this.m_labelDatabase.TabIndex = 0;
      this.m_labelDatabase.Text = "Database:";
      this.m_labelDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_comboBoxWorktopConnectionTypes
      // 
      this.m_comboBoxWorktopConnectionTypes.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
      this.m_comboBoxWorktopConnectionTypes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.m_comboBoxWorktopConnectionTypes.DrawText = true;
      this.m_comboBoxWorktopConnectionTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_comboBoxWorktopConnectionTypes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_comboBoxWorktopConnectionTypes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.m_comboBoxWorktopConnectionTypes.FormattingEnabled = true;
      this.m_comboBoxWorktopConnectionTypes.ItemImageShift = 0;
      this.m_comboBoxWorktopConnectionTypes.ItemTextShift = 0F;
      this.m_comboBoxWorktopConnectionTypes.Location = new System.Drawing.Point(430, 132);
      this.m_comboBoxWorktopConnectionTypes.Margin = new System.Windows.Forms.Padding(4);
      this.m_comboBoxWorktopConnectionTypes.Name = "m_comboBoxWorktopConnectionTypes";
      this.m_comboBoxWorktopConnectionTypes.Size = new System.Drawing.Size(224, 33);
      this.m_comboBoxWorktopConnectionTypes.TabIndex = 18;
      this.m_comboBoxWorktopConnectionTypes.SelectedIndexChanged += new System.EventHandler(this.WorktopConnectionTypeCtrl_SelectedIndexChanged);
      // 
      // m_labelWorktopConnectionTypes
      // 
      this.m_labelWorktopConnectionTypes.Location = new System.Drawing.Point(6, 119);
      this.m_labelWorktopConnectionTypes.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.m_labelWorktopConnectionTypes.Name = "m_labelWorktopConnectionTypes";
      this.m_labelWorktopConnectionTypes.Size = new System.Drawing.Size(416, 58);
      this.m_labelWorktopConnectionTypes.TabIndex = 17;
      this.m_labelWorktopConnectionTypes.Text = "Worktop corner connection types:";
      this.m_labelWorktopConnectionTypes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_tabControlKitchenOption
      // 
      this.m_tabControlKitchenOption.ActiveBackgroundColor = System.Drawing.Color.FromArgb(250, 250, 250);
      this.m_tabControlKitchenOption.BackColorGradient = System.Drawing.Color.Silver;
      this.m_tabControlKitchenOption.BackColorGradientSelected = System.Drawing.Color.LightGray;
      this.m_tabControlKitchenOption.BoldFont = true;
      this.m_tabControlKitchenOption.ControlColor = System.Drawing.Color.FromArgb(250, 250, 250);
      this.m_tabControlKitchenOption.Controls.Add(this.m_tabPageCabinetsStyleDetails);
      this.m_tabControlKitchenOption.Controls.Add(this.m_tabPageGeneratedParts);
      this.m_tabControlKitchenOption.Controls.Add(this.m_tabPageSanitary);
      this.m_tabControlKitchenOption.Controls.Add(this.m_tabPageElectricalAppliance);
      this.m_tabControlKitchenOption.Controls.Add(this.m_tabPageSettings);
      this.m_tabControlKitchenOption.Controls.Add(this.m_tabPageDebug);
      this.m_tabControlKitchenOption.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_tabControlKitchenOption.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
      this.m_tabControlKitchenOption.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
      this.m_tabControlKitchenOption.ForeColorGradientSelected = System.Drawing.Color.FromArgb(180, 180, 180);
      this.m_tabControlKitchenOption.HotTrack = true;
      this.m_tabControlKitchenOption.ItemSize = new System.Drawing.Size(160, 36);
      this.m_tabControlKitchenOption.LeftActiveLine = false;
      this.m_tabControlKitchenOption.LeftBorder = false;
      this.m_tabControlKitchenOption.LineActiveStatusColor = System.Drawing.Color.FromArgb(235, 93, 11);
      this.m_tabControlKitchenOption.LineStatusColor = System.Drawing.Color.FromArgb(213, 213, 213);
      this.m_tabControlKitchenOption.Location = new System.Drawing.Point(0, 0);
      this.m_tabControlKitchenOption.Margin = new System.Windows.Forms.Padding(0);
      this.m_tabControlKitchenOption.MouseOverBackgroundColor = System.Drawing.Color.FromArgb(222, 222, 222);
      this.m_tabControlKitchenOption.MouseOverLineStatusColor = System.Drawing.Color.FromArgb(178, 178, 178);
      this.m_tabControlKitchenOption.Multiline = true;
      this.m_tabControlKitchenOption.Name = "m_tabControlKitchenOption";
      this.m_tabControlKitchenOption.Padding = new System.Drawing.Point(6, 8);
      this.m_tabControlKitchenOption.SelectedIndex = 0;
      this.m_tabControlKitchenOption.Size = new System.Drawing.Size(2218, 1480);
      this.m_tabControlKitchenOption.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
      this.m_tabControlKitchenOption.Style = Priteza.Framework.Skin.Controls.AdvancedTabControlStyle.Default;
      this.m_tabControlKitchenOption.TabButtonBackColor = System.Drawing.Color.FromArgb(235, 235, 235);
      this.m_tabControlKitchenOption.TabIndex = 6;
      this.m_tabControlKitchenOption.TextColor = System.Drawing.Color.FromArgb(0, 0, 0);
      this.m_tabControlKitchenOption.SelectedIndexChanged += new System.EventHandler(this.m_tabControlKitchenOption_SelectedIndexChanged);
      // 
      // m_tabPageCabinetsStyleDetails
      // 
      this.m_tabPageCabinetsStyleDetails.BackColor = System.Drawing.SystemColors.ActiveBorder;
      this.m_tabPageCabinetsStyleDetails.Controls.Add(this.m_panelMain);
      this.m_tabPageCabinetsStyleDetails.Controls.Add(this.m_panelTop);
      this.m_tabPageCabinetsStyleDetails.Location = new System.Drawing.Point(4, 40);
      this.m_tabPageCabinetsStyleDetails.Margin = new System.Windows.Forms.Padding(0);
      this.m_tabPageCabinetsStyleDetails.Name = "m_tabPageCabinetsStyleDetails";
      this.m_tabPageCabinetsStyleDetails.Size = new System.Drawing.Size(2210, 1436);
      this.m_tabPageCabinetsStyleDetails.TabIndex = 1;
      this.m_tabPageCabinetsStyleDetails.Text = "Style details";
      // 
      // m_tabPageElectricalAppliance
      // 
      this.m_tabPageElectricalAppliance.BackColor = System.Drawing.SystemColors.ActiveBorder;
      this.m_tabPageElectricalAppliance.Location = new System.Drawing.Point(4, 40);
      this.m_tabPageElectricalAppliance.Margin = new System.Windows.Forms.Padding(0);
      this.m_tabPageElectricalAppliance.Name = "m_tabPageElectricalAppliance";
      this.m_tabPageElectricalAppliance.Size = new System.Drawing.Size(2210, 1436);
      this.m_tabPageElectricalAppliance.TabIndex = 2;
      this.m_tabPageElectricalAppliance.Text = "Electrical Appliance";
      // 
      // m_tabPageSanitary
      // 
      this.m_tabPageSanitary.Location = new System.Drawing.Point(4, 40);
      this.m_tabPageSanitary.Name = "m_tabPageSanitary";
      this.m_tabPageSanitary.Size = new System.Drawing.Size(2210, 1436);
      this.m_tabPageSanitary.TabIndex = 3;
      this.m_tabPageSanitary.Text = "Sanitary";
      this.m_tabPageSanitary.UseVisualStyleBackColor = true;
      // 
      // m_tabPageGeneratedParts
      // 
      this.m_tabPageGeneratedParts.Location = new System.Drawing.Point(4, 40);
      this.m_tabPageGeneratedParts.Name = "m_tabPageGeneratedParts";
      this.m_tabPageGeneratedParts.Size = new System.Drawing.Size(2210, 1436);
      this.m_tabPageGeneratedParts.TabIndex = 4;
      this.m_tabPageGeneratedParts.Text = "Generated Parts";
      this.m_tabPageGeneratedParts.UseVisualStyleBackColor = true;
      // 
      // m_tabPageSettings
      // 
      this.m_tabPageSettings.Controls.Add(this.m_panelSettings);
      this.m_tabPageSettings.Location = new System.Drawing.Point(4, 40);
      this.m_tabPageSettings.Name = "m_tabPageSettings";
      this.m_tabPageSettings.Padding = new System.Windows.Forms.Padding(3);
      this.m_tabPageSettings.Size = new System.Drawing.Size(2210, 1436);
      this.m_tabPageSettings.TabIndex = 5;
      this.m_tabPageSettings.Text = "Settings";
      this.m_tabPageSettings.UseVisualStyleBackColor = true;
      // 
      // m_panelSettings
      // 
      this.m_panelSettings.Controls.Add(this.m_checkBoxGenerateCeilingFiller);
      this.m_panelSettings.Controls.Add(this.m_checkBoxGenerateRecessElement);
      this.m_panelSettings.Controls.Add(this.m_numericBaseCabinetMopuningHeight);
      this.m_panelSettings.Controls.Add(this.m_numericWallCabinetMopuningHeight);
      this.m_panelSettings.Controls.Add(this.m_labelMountingWallCabinet);
      this.m_panelSettings.Controls.Add(this.m_labelPlinthHeight);
      this.m_panelSettings.Controls.Add(this.m_comboBoxWorktopConnectionTypes);
      this.m_panelSettings.Controls.Add(this.m_labelWorktopConnectionTypes);
      this.m_panelSettings.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_panelSettings.Location = new System.Drawing.Point(3, 3);
      this.m_panelSettings.Name = "m_panelSettings";
      this.m_panelSettings.Size = new System.Drawing.Size(2204, 1430);
      this.m_panelSettings.TabIndex = 16;
      // 
      // m_checkBoxGenerateCeilingFiller
      // 
      this.m_checkBoxGenerateCeilingFiller.AutoSize = true;
      this.m_checkBoxGenerateCeilingFiller.Checked = true;
      this.m_checkBoxGenerateCeilingFiller.CheckState = System.Windows.Forms.CheckState.Checked;
      this.m_checkBoxGenerateCeilingFiller.Location = new System.Drawing.Point(430, 297);
      this.m_checkBoxGenerateCeilingFiller.Name = "m_checkBoxGenerateCeilingFiller";
      this.m_checkBoxGenerateCeilingFiller.Size = new System.Drawing.Size(258, 29);
      this.m_checkBoxGenerateCeilingFiller.TabIndex = 20;
      this.m_checkBoxGenerateCeilingFiller.Text = "Generate Ceiling Filler";
      this.m_checkBoxGenerateCeilingFiller.UseVisualStyleBackColor = true;
      this.m_checkBoxGenerateCeilingFiller.CheckedChanged += new System.EventHandler(this.OnGenerateCeilingFillerChanged);
      // 
      // m_checkBoxGenerateRecessElement
      // 
      this.m_checkBoxGenerateRecessElement.AutoSize = true;
      this.m_checkBoxGenerateRecessElement.Checked = true;
      this.m_checkBoxGenerateRecessElement.CheckState = System.Windows.Forms.CheckState.Checked;
      this.m_checkBoxGenerateRecessElement.Location = new System.Drawing.Point(430, 237);
      this.m_checkBoxGenerateRecessElement.Name = "m_checkBoxGenerateRecessElement";
      this.m_checkBoxGenerateRecessElement.Size = new System.Drawing.Size(295, 29);
      this.m_checkBoxGenerateRecessElement.TabIndex = 19;
      this.m_checkBoxGenerateRecessElement.Text = "Generate Recess Element";
      this.m_checkBoxGenerateRecessElement.UseVisualStyleBackColor = true;
      this.m_checkBoxGenerateRecessElement.CheckedChanged += new System.EventHandler(this.OnGenerateRecessElementChanged);
      // 
      // m_numericBaseCabinetMopuningHeight
      // 
      this.m_numericBaseCabinetMopuningHeight.DecimalPlaces = 1;
      this.m_numericBaseCabinetMopuningHeight.Empty = false;
      this.m_numericBaseCabinetMopuningHeight.Increment = new decimal(new int[] { 1, 0, 0, 0 });
      this.m_numericBaseCabinetMopuningHeight.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
      this.m_numericBaseCabinetMopuningHeight.IsIncrementOnMouseWheel = true;
      this.m_numericBaseCabinetMopuningHeight.ListIncrement = new decimal[] {
        new decimal(new int[] { 1, 0, 0, 65536 }),
        new decimal(new int[] { 5, 0, 0, 65536 }),
        new decimal(new int[] { 1, 0, 0, 0 }),
        new decimal(new int[] { 5, 0, 0, 0 }),
        new decimal(new int[] { 10, 0, 0, 0 }),
        new decimal(new int[] { 50, 0, 0, 0 }),
        new decimal(new int[] { 100, 0, 0, 0 })};
      this.m_numericBaseCabinetMopuningHeight.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
      this.m_numericBaseCabinetMopuningHeight.Location = new System.Drawing.Point(430, 52);
      this.m_numericBaseCabinetMopuningHeight.Margin = new System.Windows.Forms.Padding(4);
      this.m_numericBaseCabinetMopuningHeight.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
      this.m_numericBaseCabinetMopuningHeight.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
      this.m_numericBaseCabinetMopuningHeight.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.m_numericBaseCabinetMopuningHeight.MinimumSize = new System.Drawing.Size(0, 19);
      this.m_numericBaseCabinetMopuningHeight.Name = "m_numericBaseCabinetMopuningHeight";
      this.m_numericBaseCabinetMopuningHeight.QuickMode = false;
      this.m_numericBaseCabinetMopuningHeight.ReadOnly = false;
      this.m_numericBaseCabinetMopuningHeight.Size = new System.Drawing.Size(224, 37);
      this.m_numericBaseCabinetMopuningHeight.SizeButtons = new System.Drawing.Size(262140, 20);
      this.m_numericBaseCabinetMopuningHeight.TabIndex = 14;
      this.m_numericBaseCabinetMopuningHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.m_numericBaseCabinetMopuningHeight.UnitID = Priteza.Framework.Unit.UnitID.None;
      this.m_numericBaseCabinetMopuningHeight.UseUnitsFromSettings = true;
      this.m_numericBaseCabinetMopuningHeight.Value = new decimal(new int[] { 100, 0, 0, 0 });
      this.m_numericBaseCabinetMopuningHeight.ValueHidden = false;
      this.m_numericBaseCabinetMopuningHeight.VisibleButtons = false;
      this.m_numericBaseCabinetMopuningHeight.VisibleIncrementButton = false;
      this.m_numericBaseCabinetMopuningHeight.VisibleUnit = true;
      // 
      // m_numericWallCabinetMopuningHeight
      // 
      this.m_numericWallCabinetMopuningHeight.DecimalPlaces = 1;
      this.m_numericWallCabinetMopuningHeight.Empty = false;
      this.m_numericWallCabinetMopuningHeight.Increment = new decimal(new int[] { 1, 0, 0, 0 });
      this.m_numericWallCabinetMopuningHeight.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
      this.m_numericWallCabinetMopuningHeight.IsIncrementOnMouseWheel = true;
      this.m_numericWallCabinetMopuningHeight.ListIncrement = new decimal[] {
        new decimal(new int[] { 1, 0, 0, 65536 }),
        new decimal(new int[] { 5, 0, 0, 65536 }),
        new decimal(new int[] { 1, 0, 0, 0 }),
        new decimal(new int[] { 5, 0, 0, 0 }),
        new decimal(new int[] { 10, 0, 0, 0 }),
        new decimal(new int[] { 50, 0, 0, 0 }),
        new decimal(new int[] { 100, 0, 0, 0 })};
      this.m_numericWallCabinetMopuningHeight.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/8\"",
        "1/4\"",
        "1/2\"",
        "1\"",
        "4\"",
        "12\"",
        "48\""};
      this.m_numericWallCabinetMopuningHeight.Location = new System.Drawing.Point(333, 1015);
      this.m_numericWallCabinetMopuningHeight.Margin = new System.Windows.Forms.Padding(4);
      this.m_numericWallCabinetMopuningHeight.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
      this.m_numericWallCabinetMopuningHeight.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
      this.m_numericWallCabinetMopuningHeight.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.m_numericWallCabinetMopuningHeight.MinimumSize = new System.Drawing.Size(0, 19);
      this.m_numericWallCabinetMopuningHeight.Name = "m_numericWallCabinetMopuningHeight";
      this.m_numericWallCabinetMopuningHeight.QuickMode = false;
      this.m_numericWallCabinetMopuningHeight.ReadOnly = false;
      this.m_numericWallCabinetMopuningHeight.Size = new System.Drawing.Size(138, 40);
      this.m_numericWallCabinetMopuningHeight.SizeButtons = new System.Drawing.Size(805306368, 20);
      this.m_numericWallCabinetMopuningHeight.TabIndex = 15;
      this.m_numericWallCabinetMopuningHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.m_numericWallCabinetMopuningHeight.UnitID = Priteza.Framework.Unit.UnitID.None;
      this.m_numericWallCabinetMopuningHeight.UseUnitsFromSettings = true;
      this.m_numericWallCabinetMopuningHeight.Value = new decimal(new int[] { 1400, 0, 0, 0 });
      this.m_numericWallCabinetMopuningHeight.ValueHidden = false;
      this.m_numericWallCabinetMopuningHeight.VisibleButtons = false;
      this.m_numericWallCabinetMopuningHeight.VisibleIncrementButton = false;
      this.m_numericWallCabinetMopuningHeight.VisibleUnit = true;
      // 
      // m_labelMountingWallCabinet
      // 
      this.m_labelMountingWallCabinet.Location = new System.Drawing.Point(21, 1006);
      this.m_labelMountingWallCabinet.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.m_labelMountingWallCabinet.Name = "m_labelMountingWallCabinet";
      this.m_labelMountingWallCabinet.Size = new System.Drawing.Size(304, 58);
      this.m_labelMountingWallCabinet.TabIndex = 13;
      this.m_labelMountingWallCabinet.Text = "Mounting Wall Cabinet :";
      this.m_labelMountingWallCabinet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_labelPlinthHeight
      // 
      this.m_labelPlinthHeight.Location = new System.Drawing.Point(4, 40);
      this.m_labelPlinthHeight.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.m_labelPlinthHeight.Name = "m_labelPlinthHeight";
      this.m_labelPlinthHeight.Size = new System.Drawing.Size(418, 58);
      this.m_labelPlinthHeight.TabIndex = 12;
      this.m_labelPlinthHeight.Text = "Plinth height :";
      this.m_labelPlinthHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_tabPageDebug
      // 
      this.m_tabPageDebug.Controls.Add(this.m_idmDebugVariationControl);
      this.m_tabPageDebug.Location = new System.Drawing.Point(4, 40);
      this.m_tabPageDebug.Name = "m_tabPageDebug";
      this.m_tabPageDebug.Size = new System.Drawing.Size(2210, 1436);
      this.m_tabPageDebug.TabIndex = 6;
      this.m_tabPageDebug.Text = "Debug Info";
      this.m_tabPageDebug.UseVisualStyleBackColor = true;
      // 
      // m_idmDebugVariationControl
      // 
      this.m_idmDebugVariationControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_idmDebugVariationControl.Location = new System.Drawing.Point(0, 0);
      this.m_idmDebugVariationControl.Name = "m_idmDebugVariationControl";
      this.m_idmDebugVariationControl.Size = new System.Drawing.Size(2210, 1436);
      this.m_idmDebugVariationControl.TabIndex = 0;
      // 
      // m_elementHostApply
      // 
      this.m_elementHostApply.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.m_elementHostApply.BackColor = System.Drawing.Color.Transparent;
      this.m_elementHostApply.Location = new System.Drawing.Point(1883, -18);
      this.m_elementHostApply.Margin = new System.Windows.Forms.Padding(6);
      this.m_elementHostApply.Name = "m_elementHostApply";
      this.m_elementHostApply.Size = new System.Drawing.Size(345, 74);
      this.m_elementHostApply.TabIndex = 12;
      this.m_elementHostApply.Child = this.m_buttonHostApply;
      // 
      // IDMKitchenOptionDialog
      // 
      this.AcceptButton = this.m_buttonOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.m_buttonCancel;
      this.ClientSize = new System.Drawing.Size(2228, 1602);
      this.Controls.Add(this.m_elementHostApply);
      this.Controls.Add(this.m_tabControlKitchenOption);
      this.Controls.Add(this.m_splitterRight);
      this.Controls.Add(this.m_panelBottom);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
      this.Margin = new System.Windows.Forms.Padding(4);
      this.MaximizeBox = true;
      this.MinimumSize = new System.Drawing.Size(1000, 1500);
      this.Name = "IDMKitchenOptionDialog";
      this.ShowInTaskbar = true;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Kitchen Options";
      this.m_panelBottom.ResumeLayout(false);
      this.m_panelMain.ResumeLayout(false);
      this.m_panelTop.ResumeLayout(false);
      this.m_tabControlKitchenOption.ResumeLayout(false);
      this.m_tabPageCabinetsStyleDetails.ResumeLayout(false);
      this.m_tabPageSettings.ResumeLayout(false);
      this.m_panelSettings.ResumeLayout(false);
      this.m_panelSettings.PerformLayout();
      this.m_tabPageDebug.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    /// <summary>
    /// Cabinet layer entry of the layer list.
    /// </summary>
    protected class CabinetTypeItem
    {
      /// <summary>
      /// Entry of the layer list; the list shows the text returned by ToString.
      /// </summary>
      public CabinetTypeItem(IDMTypeKeys typeKey)
      {
        TypeKey = typeKey;
      }

      public IDMTypeKeys TypeKey { get; }

      public override string ToString()
      {
        // The None key is shown as the default layer; every other key uses its type-key name.
        if (TypeKey == IDMTypeKeys.None)
        {
          return FrameworkStrings.DEFAULT;
        }

        return IDMStringHelper.GetTypeKeyName((uint)TypeKey);
      }
    }
  }
}

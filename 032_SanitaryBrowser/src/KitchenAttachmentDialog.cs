using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
#if OTHER_VERSION
using Priteza.Datamodel.Architect.Collections;
using Priteza.Datamodel.Architect.Editing;
using Priteza.Datamodel.Architect.Kitchen;
#endif
using Priteza.Datamodel.Architect.SanitaryObjects;
#if OTHER_VERSION
using Priteza.Datamodel.Priteza.Datamodel.Architect.Collections;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Kitchen;
#endif
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Variation;
#if OTHER_VERSION
using Priteza.Datamodel.Priteza.Datamodel.Math;
#endif
using Priteza.Framework;
#if OTHER_VERSION
using Priteza.Framework.Architect.Editing;
using Priteza.Framework.Common;
#endif
using Priteza.Framework.DB.IDM;
using Priteza.Framework.Edition;
#if OTHER_VERSION
using Priteza.Framework.Extensions;
using Priteza.Framework.Kitchen;
using Priteza.Framework.Kitchen.Config;
using Priteza.Framework.KnownRooms;
using Priteza.Framework.KnownRooms.IDM;
#endif
using Priteza.Framework.Sanitary;
using Priteza.Framework.Sanitary.IDM;
#if OTHER_VERSION
using Priteza.Framework.Sanitary.IDM.AR;
#endif
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.Sanitary.IDM.Variation;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using static Priteza.Framework.Unit;
using Priteza.Framework.Util;

namespace SanitaryBrowser
{
    public class KitchenAttachmentDialog : PritezaDialog
    {
        private IdmSanitaryControl m_idmSanitaryControl;
        private ElectricalApplianceControl m_electricalApplianceControl;
        private IdmWorktopAndPlintsControl m_idmWorktopAndPlintsControl;
        private IDMSanitaryDatabase m_defaultDatabase;
        private bool m_isFillingDatabases;
        private System.ComponentModel.IContainer components = null;
        private Panel m_panelBottom;
        private AdvancedButton m_buttonCancel;
        private AdvancedButton m_buttonOk;
        private Splitter m_splitterRight;
        private AdvancedButton m_buttonApply;
        private AdvancedTabControl m_tabControlKitchenOption;
        private TabPage m_tabPageElectricalAppliance;
        private TabPage m_tabPageSanitary;
        private TabPage m_tabPageGeneratedParts;
        private TabPage m_tabPageSettings;
        private NumericUpDownEx m_numericWallCabinetMopuningHeight;
        private NumericUpDownEx m_numericBaseCabinetMopuningHeight;
        private Label m_labelPlinthHeight;
        private Label m_labelMountingWallCabinet;
        private Panel m_panelSettings;
        private TabPage m_tabPageDebug;
        private IdmVariationControl m_idmDebugVariationControl;
        private Label m_labelWorktopConnectionTypes;
        private AdvancedComboBox m_comboBoxWorktopConnectionTypes;
        private CheckBox m_checkBoxGenerateCeilingFiller;
        private CheckBox m_checkBoxGenerateRecessElement;
        private Panel m_panelTop;
        private AdvancedComboBox m_comboBoxDatabases;
        private AdvancedButton m_buttonGeneratedParts;
        private AdvancedButton m_buttonElectricalAppliance;
        private AdvancedButton m_buttonSettings;
        private AdvancedButton m_buttonDebug;
        private AdvancedButton m_buttonSanitary;
        private CheckBox m_checkBoxAutomaticallyCreateTileRegion;

        private IDMSanitaryDatabase CurrentSelectedBrand { get; set; }

        public IDMBrandVariationPropertiesLayers GetBrandVariationLayers()
        {
            return null;
        }

        public KitchenAttachmentDialog()
        {
            InitializeComponent();
            OverrideFullScreenMode = true;
            // Tab headers are shrunk to 1x1 and left undrawn, so the only way to switch pages is
            // the button row in the top panel. OnTabSelectedIndexChanged keeps those buttons in
            // step with the page.
            m_tabControlKitchenOption.ItemSize = new Size(1, 1);
            m_tabControlKitchenOption.DrawTabItemButton = false;

            // These handlers are attached once here, in the constructor, and the dialog is hidden
            // rather than closed, so they stay attached for the life of the instance.
            Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;
            Get.DocumentManager.OnDocumentLoaded += OnDocumentLoaded;

            // The wall cabinet height is hidden, but ReloadData still fills it from the builder
            // default.
            m_numericWallCabinetMopuningHeight.Visible = false;
            m_labelMountingWallCabinet.Visible = false;
            m_electricalApplianceControl = new ElectricalApplianceControl()
            {
                Dock = DockStyle.Fill
            };
            m_tabPageElectricalAppliance.Controls.Add(m_electricalApplianceControl);
            m_idmSanitaryControl = new IdmSanitaryControl()
            {
                Dock = DockStyle.Fill
            };
            m_tabPageSanitary.Controls.Add(m_idmSanitaryControl);
            m_idmWorktopAndPlintsControl = new IdmWorktopAndPlintsControl()
            {
                Dock = DockStyle.Fill
            };
            m_tabPageGeneratedParts.Controls.Add(m_idmWorktopAndPlintsControl);

            // The form starts fully transparent. OnVisibleChanged sets opacity to 1 only after the
            // form has been resized and centred, so it is never seen at its designer size.
            Opacity = 0;
        }

        private void OnSkinThemeChanged(object sender, EventArgs e)
        {
            UpdateIcons();
        }

        private void UpdateIcons()
        {
            m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
            m_buttonApply.Icon = Get.SkinManager.GetIconById("Main\\Apply_to_all_48.ico", 32);
            m_buttonElectricalAppliance.Icon = Get.SkinManager.GetIconById("RoomEditor\\KitchenAttachment_64.ico", 64);
            m_buttonGeneratedParts.Icon = Get.SkinManager.GetIconById("RoomEditor\\KitchenObject.ico", 64);
            m_buttonSanitary.Icon = Get.SkinManager.GetIconById("Sanitary\\Types\\washbasin.ico", 64);
            m_buttonSettings.Icon = Get.SkinManager.GetIconById("Main\\settings_s.ico", 64);

            m_electricalApplianceControl?.SetButtonIcon();
        }

        private void OnEditionLoaded()
        {

        }

        protected override void InitForm()
        {
            base.InitForm();

            UpdateIcons();

            Get.EditionManager.EditionLoadedEvent += OnEditionLoaded;

            FillWorktopConnectionTypes();
        }

        /// <summary>
        /// The order of these items must match the indices used in OnWorktopConnectionTypeChanged.
        /// A builder value outside the three cases leaves no item selected.
        /// </summary>
        private void FillWorktopConnectionTypes()
        {
            m_comboBoxWorktopConnectionTypes.Items.Clear();
            m_comboBoxWorktopConnectionTypes.BeginUpdate();
            m_comboBoxWorktopConnectionTypes.Items.Add(FrameworkStrings.WORKTOP_CONNECTION_LEFT);
            m_comboBoxWorktopConnectionTypes.Items.Add(FrameworkStrings.WORKTOP_CONNECTION_RIGHT);
            m_comboBoxWorktopConnectionTypes.Items.Add(FrameworkStrings.WORKTOP_CONNECTION_DIAGONAL);

            // Setting SelectedIndex raises OnWorktopConnectionTypeChanged, which writes the same
            // value back to the builder.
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
        /// For each brand stored in the loaded document, any layers held by the variation manager
        /// are replaced with a clone, so the manager and the document do not share one instance.
        /// The dialog reloads only if it is on screen; otherwise OnShown reloads it later.
        /// </summary>
        private void OnDocumentLoaded(object sender, EventArgs e)
        {
            if (Get.Document.MapIDMBrandVariationPropertiesLayers != null)
            {
                foreach (var kvp in Get.Document.MapIDMBrandVariationPropertiesLayers)
                {
                    if (IDMVariationManager.GetBrandVariationPropertiesLayers(kvp.Value.DatabaseID) == null)
                    {
                        IDMVariationManager.AddBrandVariationPropertiesLayers(kvp.Value.Clone());
                    }
                    else
                    {
                        IDMVariationManager.RemoveBrandVariationPropertiesLayers(kvp.Value.DatabaseID);
                        IDMVariationManager.AddBrandVariationPropertiesLayers(kvp.Value.Clone());
                    }
                }

                if (Visible)
                {
                    ReloadData();
                }
            }

            // The backsplash checkbox follows the loaded document even when it has no brand
            // layers.
            m_checkBoxAutomaticallyCreateTileRegion.Checked = Get.Document.CreateKitchenBacksplashRegion;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            try
            {
                if (!Visible)
                    return;

                // The form is first fitted to the screen with a DPI-scaled margin. Then its width
                // is cut to 85 percent, so a 2000 px wide form ends up 1700 px wide.
                UIManager.ResizeFormToScreen(this, DpiCompensateHelper.CompensateDpi(130));

                int maxWidth = Convert.ToInt32(Width * 0.85f);
                if (maxWidth < Width)
                {
                    Width = maxWidth;
                }
                CenterToParent();
                // The debug button is shown only in developer mode. This is checked again each
                // time the dialog appears.
                m_buttonDebug.Visible = Get.PritezaSettings.CurrentUserSettings.DevelopersMode;
                m_checkBoxAutomaticallyCreateTileRegion.Checked = Get.Document.CreateKitchenBacksplashRegion;
            }
            finally
            {
                // Opacity is set in finally so the form still becomes visible if resizing or
                // reading settings throws.
                if (Visible)
                {
                    Opacity = 1;
                }
                else
                {
                    Opacity = 0;
                }
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            using (new WaitCursor())
            {
                try
                {
                    ReloadData();

                    // Setting these checkboxes raises their CheckedChanged handlers, which write
                    // the same values back to the builder.
                    m_checkBoxGenerateRecessElement.Checked = IDMDatabaseBuilder.Instance.CanGenerateRecessElement;
                    m_checkBoxGenerateCeilingFiller.Checked = IDMDatabaseBuilder.Instance.CanGenerateCeilingFiller;
                }
                catch (Exception ex)
                {
                    // Load errors are shown as a warning and the dialog stays usable.
                    PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.Warning);
                }
            }
        }

        private void ReloadData()
        {
            var brand = GetDefaultDatabase();

            // The registry is cleared before the brand list is rebuilt. Anything the sub-controls
            // registered earlier is dropped on every reload.
            SanitaryRegistry.Instance.ClearAll();
            try
            {
                // Setting SelectedItem while filling raises SelectedIndexChanged. This flag makes
                // OnDatabaseSelectedIndexChanged ignore it, and CurrentSelectedBrand is assigned
                // below instead.
                m_isFillingDatabases = true;

                FillDatabases(brand);
            }
            finally
            {
                m_isFillingDatabases = false;
            }

            m_tabControlKitchenOption.SelectedTab = m_tabPageElectricalAppliance;

            m_electricalApplianceControl.LoadProjectItems();

            // The builder defaults are written first. A height read from objects already placed
            // for the current brand replaces the base value only when it is greater than zero.
            m_numericBaseCabinetMopuningHeight.Value = (decimal)IDMDatabaseBuilder.Instance.DefaultBaseCabinetMounting;
            m_numericWallCabinetMopuningHeight.Value = (decimal)IDMDatabaseBuilder.Instance.DefaultWallCabinetMounting;

            // The brand comes from SetDefaultDatabase, not from the combo box. With no default
            // set, it stays null and OK and Apply refuse to run.
            CurrentSelectedBrand = brand;
            if (CurrentSelectedBrand != null)
            {
                // The three sort flags are all false here, so this uses the builder's default
                // grouping.
                var signedVariationProperties = GetSignedVariationProperties(CurrentSelectedBrand, false, false, false);
                if (signedVariationProperties.Count > 0)
                {
                    var baseCabinetMoutingHeight = IDMUtils.GetBaseCabinetMoutingHeight(signedVariationProperties.Keys.ToList());
                    if (baseCabinetMoutingHeight > 0)
                    {
                        m_numericBaseCabinetMopuningHeight.Value = ((decimal)baseCabinetMoutingHeight);
                    }
                }
            }
        }

        /// <summary>
        /// Collects the IDM objects of the given brand in the current room, sorted into left/right
        /// connection groups. Each is mapped to a clone of its selected variation properties, so
        /// callers can read them without touching the objects. The result is empty when there is no
        /// room or room object list.
        /// </summary>
        private Dictionary<RoomObject, IDMVariationProperties> GetSignedVariationProperties(IDMSanitaryDatabase brand, bool firstSortOption, bool secondSortOption, bool thirdSortOption)
        {
            var result = new Dictionary<RoomObject, IDMVariationProperties>();

            if (Get.CurRoom == null || Get.CurRoom.RoomObjects == null)
            {
                return result;
            }

            var roomObjects = new List<RoomObject>();

            foreach (RoomObject roomObject in Get.CurRoom.RoomObjects)
            {
                // Only IDM sanitary objects whose series database has the same BrandID as brand
                // are taken. brand must not be null here.
                if (roomObject.SanitaryObject != null && roomObject.SanitaryObject.DatabaseType == SanitaryDatabaseTypes.IDM && roomObject.SanitaryObject.Series.Database.BrandID == brand.BrandID)
                {
                    roomObjects.Add(roomObject);
                }
            }

            var sortedGroups = IDMGeometryBuilder.Instance.SortIDMObjectsByLeftRightConnection(roomObjects, firstSortOption, secondSortOption, thirdSortOption);
            // The groups are flattened in the order the builder returns them, so objects of the
            // same run stay next to each other.
            roomObjects = new List<RoomObject>();
            foreach (List<RoomObject> group in sortedGroups)
            {
                roomObjects.AddRange(group);
            }

            foreach (RoomObject roomObject in roomObjects)
            {
                result.Add(roomObject, roomObject.SanitaryObject.CloneSelectedVariationProperties() as IDMVariationProperties);
            }

            return result;
        }

        /// <summary>
        /// Rebuilds the brand combo box from the IDM databases only. The box is sorted, so items
        /// are not shown in insertion order. The item whose BrandID matches brand becomes selected;
        /// if none matches, nothing is selected.
        /// </summary>
        private void FillDatabases(IDMSanitaryDatabase brand)
        {
            var databases = SanitaryDatabaseManager.Instance.GetAllUniqueDatabases(true)?
                .Where(dd => dd.DatabaseType == SanitaryDatabaseTypes.IDM);

            m_comboBoxDatabases.Items.Clear();
            m_comboBoxDatabases.BeginUpdate();

            foreach (var database in databases)
            {
                m_comboBoxDatabases.Items.Add(database);

                if (database.BrandID == brand?.BrandID)
                {
                    m_comboBoxDatabases.SelectedItem = database;
                }
            }

            m_comboBoxDatabases.EndUpdate();
        }

        private IDMSanitaryDatabase GetDefaultDatabase()
        {
            return m_defaultDatabase;
        }

        public static IDMSanitaryDatabase GetMainDatabase()
        {
            return IDMUtils.GetMainDatabaseOfCurrentDocument();
        }

        private void OnDatabaseSelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores selection changes raised while FillDatabases repopulates the list.
            if (m_isFillingDatabases) return;

            IDMSanitaryDatabase brand = m_comboBoxDatabases.SelectedItem as IDMSanitaryDatabase;
            // A null selection never clears the current brand.
            if (brand != null && brand != CurrentSelectedBrand)
            {
                CurrentSelectedBrand = brand;
            }
        }

        /// <summary>
        /// Needs a manufacturer database installed for the selected brand; otherwise it shows a
        /// message and the dialog stays open. The backsplash choice is stored on the document
        /// before generation so CreateObjects can see it. The dialog is hidden even when generation
        /// fails, and it is hidden rather than closed so the same instance can be shown again.
        /// </summary>
        private void OnOkClick(object sender, EventArgs e)
        {
            IDMManufacturerDBManager dbManager = null;
            if (CurrentSelectedBrand != null)
            {
                dbManager = IDMDbManager.Instance.GetManufacturerDBManager(CurrentSelectedBrand.BrandID);
            }

            if (dbManager == null)
            {
                PritezaMessageBox.Show("Please, install database first");
                return;
            }

            Get.Document.CreateKitchenBacksplashRegion = m_checkBoxAutomaticallyCreateTileRegion.Checked;

            using (new WaitCursor())
            {
                try
                {
                    CreateObjects();
                }
                catch (Exception ex)
                {
                    PritezaMessageBox.Show(ex.Message);
                }
            }

            Hide();
        }

        private void CreateObjects()
        {
            SanitaryRegistry.Instance.ApplyRoomChanges(null);
        }

        /// <summary>
        /// Same checks and generation as OK, but the dialog stays open for more edits.
        /// </summary>
        private void OnApplyClick(object sender, EventArgs e)
        {
            IDMManufacturerDBManager dbManager = null;
            if (CurrentSelectedBrand != null)
            {
                dbManager = IDMDbManager.Instance.GetManufacturerDBManager(CurrentSelectedBrand.BrandID);
            }

            if (dbManager == null)
            {
                PritezaMessageBox.Show("Please, install database first");
                return;
            }

            Get.Document.CreateKitchenBacksplashRegion = m_checkBoxAutomaticallyCreateTileRegion.Checked;

            using (new WaitCursor())
            {
                try
                {
                    CreateObjects();
                }
                catch (Exception ex)
                {
                    PritezaMessageBox.Show(ex.Message);
                }
            }
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// Writes the picked corner join straight to the shared builder. No OK is needed, and
        /// Cancel does not undo it.
        /// </summary>
        private void OnWorktopConnectionTypeChanged(object sender, EventArgs e)
        {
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
            }
        }

        public void SetDefaultDatabase(ISanitaryDatabase database)
        {
            // A database that is not an IDMSanitaryDatabase is stored as null, which leaves no
            // brand selected.
            m_defaultDatabase = database as IDMSanitaryDatabase;
        }

        public void OnBrandLayersChanged(IDMBrandVariationPropertiesLayers layers)
        {

        }

        /// <summary>
        /// The ceiling filler and recess checkboxes push their state to the shared builder as soon
        /// as they change.
        /// </summary>
        private void OnGenerateRecessElementCheckedChanged(object sender, EventArgs e)
        {
            IDMDatabaseBuilder.Instance.CanGenerateRecessElement = m_checkBoxGenerateRecessElement.Checked;
        }

        private void OnGenerateCeilingFillerCheckedChanged(object sender, EventArgs e)
        {
            IDMDatabaseBuilder.Instance.CanGenerateCeilingFiller = m_checkBoxGenerateCeilingFiller.Checked;
        }

        /// <summary>
        /// All buttons are cleared first so that exactly one, the one for the current page, shows
        /// as checked.
        /// </summary>
        private void OnTabSelectedIndexChanged(object sender, EventArgs e)
        {
            m_buttonElectricalAppliance.Checked = false;
            m_buttonGeneratedParts.Checked = false;
            m_buttonSanitary.Checked = false;
            m_buttonSettings.Checked = false;
            m_buttonDebug.Checked = false;

            if (m_tabControlKitchenOption.SelectedTab == m_tabPageElectricalAppliance)
            {
                m_buttonElectricalAppliance.Checked = true;
            }
            else if (m_tabControlKitchenOption.SelectedTab == m_tabPageSanitary)
            {
                m_buttonSanitary.Checked = true;
            }
            else if (m_tabControlKitchenOption.SelectedTab == m_tabPageGeneratedParts)
            {
                m_buttonGeneratedParts.Checked = true;
            }
            else if (m_tabControlKitchenOption.SelectedTab == m_tabPageSettings)
            {
                m_buttonSettings.Checked = true;
            }
            else if (m_tabControlKitchenOption.SelectedTab == m_tabPageDebug)
            {
                m_buttonDebug.Checked = true;
            }
        }

        /// <summary>
        /// Each page button reloads its control on every click, so the list reflects the current
        /// project.
        /// </summary>
        private void OnElectricalApplianceClick(object sender, EventArgs e)
        {
            m_tabControlKitchenOption.SelectedTab = m_tabPageElectricalAppliance;
            m_electricalApplianceControl.LoadProjectItems();
        }

        private void OnGeneratedPartsClick(object sender, EventArgs e)
        {
            m_tabControlKitchenOption.SelectedTab = m_tabPageGeneratedParts;
            m_idmWorktopAndPlintsControl.LoadItems();
        }

        private void OnSanitaryClick(object sender, EventArgs e)
        {
            m_tabControlKitchenOption.SelectedTab = m_tabPageSanitary;
            m_idmSanitaryControl.LoadItems();
        }

        private void OnSettingsClick(object sender, EventArgs e)
        {
            m_tabControlKitchenOption.SelectedTab = m_tabPageSettings;
        }

        private void OnDebugClick(object sender, EventArgs e)
        {
            m_tabControlKitchenOption.SelectedTab = m_tabPageDebug;
            m_idmDebugVariationControl.SelectBrand(CurrentSelectedBrand);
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
            m_panelBottom = new Panel();
            m_buttonApply = new AdvancedButton();
            m_buttonCancel = new AdvancedButton();
            m_buttonOk = new AdvancedButton();
            m_splitterRight = new Splitter();
            m_comboBoxWorktopConnectionTypes = new AdvancedComboBox();
            m_labelWorktopConnectionTypes = new Label();
            m_tabControlKitchenOption = new AdvancedTabControl();
            m_tabPageElectricalAppliance = new TabPage();
            m_tabPageGeneratedParts = new TabPage();
            m_tabPageSanitary = new TabPage();
            m_tabPageSettings = new TabPage();
            m_panelSettings = new Panel();
            m_checkBoxGenerateCeilingFiller = new CheckBox();
            m_checkBoxGenerateRecessElement = new CheckBox();
            m_numericBaseCabinetMopuningHeight = new NumericUpDownEx();
            m_numericWallCabinetMopuningHeight = new NumericUpDownEx();
            m_labelMountingWallCabinet = new Label();
            m_labelPlinthHeight = new Label();
            m_tabPageDebug = new TabPage();
            m_idmDebugVariationControl = new IdmVariationControl();
            m_panelTop = new Panel();
            m_buttonDebug = new AdvancedButton();
            m_buttonSettings = new AdvancedButton();
            m_buttonSanitary = new AdvancedButton();
            m_buttonGeneratedParts = new AdvancedButton();
            m_buttonElectricalAppliance = new AdvancedButton();
            m_comboBoxDatabases = new AdvancedComboBox();
            m_checkBoxAutomaticallyCreateTileRegion = new CheckBox();
            m_panelBottom.SuspendLayout();
            m_tabControlKitchenOption.SuspendLayout();
            m_tabPageSettings.SuspendLayout();
            m_panelSettings.SuspendLayout();
            m_tabPageDebug.SuspendLayout();
            m_panelTop.SuspendLayout();
            SuspendLayout();
            // 
            // m_panelBottom
            // 
            m_panelBottom.Controls.Add(m_buttonApply);
            m_panelBottom.Controls.Add(m_buttonCancel);
            m_panelBottom.Controls.Add(m_buttonOk);
            m_panelBottom.Dock = DockStyle.Bottom;
            m_panelBottom.Location = new Point(0, 1480);
            m_panelBottom.Margin = new Padding(2);
            m_panelBottom.Name = "m_panelBottom";
            m_panelBottom.Size = new Size(2228, 122);
            m_panelBottom.TabIndex = 1;
            // 
            // m_buttonApply
            // 
            m_buttonApply.ActiveTextColor = false;

            m_buttonApply.AdvancedMode = false;
            m_buttonApply.AutoCheck = false;
            m_buttonApply.AutoScaleIcon = false;
            m_buttonApply.BackColor = Color.Transparent;
            m_buttonApply.BackColorGradient = Color.White;
            m_buttonApply.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonApply.BorderStyleLeft = BorderStyles.Normal;
            m_buttonApply.BorderStyleRight = BorderStyles.Normal;
            m_buttonApply.BottomColorGradient = Color.Empty;
            m_buttonApply.Checked = false;
            m_buttonApply.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonApply.Description = "";
            m_buttonApply.DisabledIcon = null;
            m_buttonApply.Dock = DockStyle.Right;
            m_buttonApply.ForeColorGradient = Color.FromArgb(168, 155, 140);
            m_buttonApply.Icon = null;
            m_buttonApply.IconMouseDown = null;
            m_buttonApply.IconMouseOver = null;
            m_buttonApply.Id = null;
            m_buttonApply.IgnoreSkin = false;
            m_buttonApply.ImageAlign = ContentAlignment.MiddleLeft;
            m_buttonApply.Location = new Point(1744, 0);
            m_buttonApply.Margin = new Padding(6);
            m_buttonApply.Name = "m_buttonApply";
            m_buttonApply.OneLine = false;
            m_buttonApply.Orientation = Orientation.Horizontal;
            m_buttonApply.ShowDialogIndicator = false;
            m_buttonApply.ShowMenuIndicator = false;
            m_buttonApply.ShowSettingsIndicator = false;
            m_buttonApply.Size = new Size(196, 122);
            m_buttonApply.Style = ButtonStyles.Normal;
            m_buttonApply.TabIndex = 5;
            m_buttonApply.Text = "Apply";
            m_buttonApply.TextAlign = ContentAlignment.BottomCenter;
            m_buttonApply.TextAntiAlias = false;
            m_buttonApply.TextOffset = 0;
            m_buttonApply.UseOverline = false;
            m_buttonApply.UseRightLine = false;
            m_buttonApply.UseVisualStyleBackColor = false;
            m_buttonApply.Click += OnApplyClick;
            // 
            // m_buttonCancel
            // 
            m_buttonCancel.ActiveTextColor = false;

            m_buttonCancel.AdvancedMode = false;
            m_buttonCancel.AutoCheck = false;
            m_buttonCancel.AutoScaleIcon = false;
            m_buttonCancel.BackColor = Color.Transparent;
            m_buttonCancel.BackColorGradient = Color.White;
            m_buttonCancel.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonCancel.BorderStyleLeft = BorderStyles.Normal;
            m_buttonCancel.BorderStyleRight = BorderStyles.Normal;
            m_buttonCancel.BottomColorGradient = Color.Empty;
            m_buttonCancel.Checked = false;
            m_buttonCancel.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonCancel.Description = "";
            m_buttonCancel.DialogResult = DialogResult.Cancel;
            m_buttonCancel.DisabledIcon = null;
            m_buttonCancel.Dock = DockStyle.Right;
            m_buttonCancel.ForeColorGradient = Color.FromArgb(168, 155, 140);
            m_buttonCancel.Icon = null;
            m_buttonCancel.IconMouseDown = null;
            m_buttonCancel.IconMouseOver = null;
            m_buttonCancel.Id = null;
            m_buttonCancel.IgnoreSkin = false;
            m_buttonCancel.ImageAlign = ContentAlignment.MiddleLeft;
            m_buttonCancel.Location = new Point(1940, 0);
            m_buttonCancel.Margin = new Padding(6);
            m_buttonCancel.Name = "m_buttonCancel";
            m_buttonCancel.OneLine = false;
            m_buttonCancel.Orientation = Orientation.Horizontal;
            m_buttonCancel.ShowDialogIndicator = false;
            m_buttonCancel.ShowMenuIndicator = false;
            m_buttonCancel.ShowSettingsIndicator = false;
            m_buttonCancel.Size = new Size(144, 122);
            m_buttonCancel.Style = ButtonStyles.Normal;
            m_buttonCancel.TabIndex = 4;
            m_buttonCancel.Text = "Cancel";
            m_buttonCancel.TextAlign = ContentAlignment.BottomCenter;
            m_buttonCancel.TextAntiAlias = false;
            m_buttonCancel.TextOffset = 0;
            m_buttonCancel.UseOverline = false;
            m_buttonCancel.UseRightLine = false;
            m_buttonCancel.UseVisualStyleBackColor = false;
            m_buttonCancel.Click += OnCancelClick;
            // 
            // m_buttonOk
            // 
            m_buttonOk.ActiveTextColor = false;

            m_buttonOk.AdvancedMode = false;
            m_buttonOk.AutoCheck = false;
            m_buttonOk.AutoScaleIcon = false;
            m_buttonOk.BackColor = Color.Transparent;
            m_buttonOk.BackColorGradient = Color.White;
            m_buttonOk.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonOk.BorderStyleLeft = BorderStyles.Normal;
            m_buttonOk.BorderStyleRight = BorderStyles.Normal;
            m_buttonOk.BottomColorGradient = Color.Empty;
            m_buttonOk.Checked = false;
            m_buttonOk.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonOk.Description = "";
            m_buttonOk.DialogResult = DialogResult.OK;
            m_buttonOk.DisabledIcon = null;
            m_buttonOk.Dock = DockStyle.Right;
            m_buttonOk.ForeColorGradient = Color.FromArgb(168, 155, 140);
            m_buttonOk.Icon = null;
            m_buttonOk.IconMouseDown = null;
            m_buttonOk.IconMouseOver = null;
            m_buttonOk.Id = null;
            m_buttonOk.IgnoreSkin = false;
            m_buttonOk.ImageAlign = ContentAlignment.MiddleLeft;
            m_buttonOk.Location = new Point(2084, 0);
            m_buttonOk.Margin = new Padding(6);
            m_buttonOk.Name = "m_buttonOk";
            m_buttonOk.OneLine = false;
            m_buttonOk.Orientation = Orientation.Horizontal;
            m_buttonOk.ShowDialogIndicator = false;
            m_buttonOk.ShowMenuIndicator = false;
            m_buttonOk.ShowSettingsIndicator = false;
            m_buttonOk.Size = new Size(144, 122);
            m_buttonOk.Style = ButtonStyles.Normal;
            m_buttonOk.TabIndex = 3;
            m_buttonOk.Text = "OK";
            m_buttonOk.TextAlign = ContentAlignment.BottomCenter;
            m_buttonOk.TextAntiAlias = false;
            m_buttonOk.TextOffset = 0;
            m_buttonOk.UseOverline = false;
            m_buttonOk.UseRightLine = false;
            m_buttonOk.UseVisualStyleBackColor = false;
            m_buttonOk.Click += OnOkClick;
            // 
            // m_splitterRight
            // 
            m_splitterRight.Dock = DockStyle.Right;
            m_splitterRight.Location = new Point(2218, 0);
            m_splitterRight.Margin = new Padding(4);
            m_splitterRight.Name = "m_splitterRight";
            m_splitterRight.Size = new Size(10, 1480);
            m_splitterRight.TabIndex = 4;
            m_splitterRight.TabStop = false;
            m_splitterRight.Visible = false;
            // 
            // m_comboBoxWorktopConnectionTypes
            // 
            m_comboBoxWorktopConnectionTypes.BackColor = Color.FromArgb(215, 215, 215);
            m_comboBoxWorktopConnectionTypes.DrawMode = DrawMode.OwnerDrawVariable;
            m_comboBoxWorktopConnectionTypes.DrawText = true;
            m_comboBoxWorktopConnectionTypes.DropDownStyle = ComboBoxStyle.DropDownList;
            m_comboBoxWorktopConnectionTypes.FlatStyle = FlatStyle.Flat;
            m_comboBoxWorktopConnectionTypes.Font = new Font("Microsoft Sans Serif", 8.25F);
            m_comboBoxWorktopConnectionTypes.FormattingEnabled = true;
            m_comboBoxWorktopConnectionTypes.ItemImageShift = 0;
            m_comboBoxWorktopConnectionTypes.ItemTextShift = 0F;
            m_comboBoxWorktopConnectionTypes.Location = new Point(430, 132);
            m_comboBoxWorktopConnectionTypes.Margin = new Padding(4);
            m_comboBoxWorktopConnectionTypes.Name = "m_comboBoxWorktopConnectionTypes";
            m_comboBoxWorktopConnectionTypes.Size = new Size(224, 33);
            m_comboBoxWorktopConnectionTypes.TabIndex = 18;
            m_comboBoxWorktopConnectionTypes.SelectedIndexChanged += OnWorktopConnectionTypeChanged;
            // 
            // m_labelWorktopConnectionTypes
            // 
            m_labelWorktopConnectionTypes.Location = new Point(6, 119);
            m_labelWorktopConnectionTypes.Margin = new Padding(4, 0, 4, 0);
            m_labelWorktopConnectionTypes.Name = "m_labelWorktopConnectionTypes";
            m_labelWorktopConnectionTypes.Size = new Size(416, 58);
            m_labelWorktopConnectionTypes.TabIndex = 17;
            m_labelWorktopConnectionTypes.Text = "Worktop corner connection types:";
            m_labelWorktopConnectionTypes.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_tabControlKitchenOption
            // 
            m_tabControlKitchenOption.ActiveBackgroundColor = Color.FromArgb(250, 250, 250);
            m_tabControlKitchenOption.BackColorGradient = Color.Silver;
            m_tabControlKitchenOption.BackColorGradientSelected = Color.LightGray;
            m_tabControlKitchenOption.BoldFont = true;
            m_tabControlKitchenOption.ControlColor = Color.FromArgb(250, 250, 250);
            m_tabControlKitchenOption.Controls.Add(m_tabPageElectricalAppliance);
            m_tabControlKitchenOption.Controls.Add(m_tabPageGeneratedParts);
            m_tabControlKitchenOption.Controls.Add(m_tabPageSanitary);
            m_tabControlKitchenOption.Controls.Add(m_tabPageSettings);
            m_tabControlKitchenOption.Controls.Add(m_tabPageDebug);
            m_tabControlKitchenOption.Dock = DockStyle.Fill;
            m_tabControlKitchenOption.DrawMode = TabDrawMode.OwnerDrawFixed;
            m_tabControlKitchenOption.DrawTabItemButton = true;
            m_tabControlKitchenOption.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_tabControlKitchenOption.ForeColorGradientSelected = Color.FromArgb(180, 180, 180);
            m_tabControlKitchenOption.HotTrack = true;
            m_tabControlKitchenOption.ItemSize = new Size(160, 36);
            m_tabControlKitchenOption.LeftActiveLine = false;
            m_tabControlKitchenOption.LeftBorder = false;
            m_tabControlKitchenOption.LineActiveStatusColor = Color.FromArgb(235, 93, 11);
            m_tabControlKitchenOption.LineStatusColor = Color.FromArgb(213, 213, 213);
            m_tabControlKitchenOption.Location = new Point(0, 209);
            m_tabControlKitchenOption.Margin = new Padding(0);
            m_tabControlKitchenOption.MouseOverBackgroundColor = Color.FromArgb(222, 222, 222);
            m_tabControlKitchenOption.MouseOverLineStatusColor = Color.FromArgb(178, 178, 178);
            m_tabControlKitchenOption.Multiline = true;
            m_tabControlKitchenOption.Name = "m_tabControlKitchenOption";
            m_tabControlKitchenOption.Padding = new Point(6, 8);
            m_tabControlKitchenOption.SelectedIndex = 0;
            m_tabControlKitchenOption.Size = new Size(2228, 1271);
            m_tabControlKitchenOption.SizeMode = TabSizeMode.Fixed;
            m_tabControlKitchenOption.Style = AdvancedTabControlStyle.Default;
            m_tabControlKitchenOption.TabButtonBackColor = Color.FromArgb(235, 235, 235);
            m_tabControlKitchenOption.TabIndex = 6;
            m_tabControlKitchenOption.TextColor = Color.FromArgb(0, 0, 0);
            m_tabControlKitchenOption.SelectedIndexChanged += OnTabSelectedIndexChanged;
            // 
            // m_tabPageElectricalAppliance
            // 
            m_tabPageElectricalAppliance.BackColor = SystemColors.ActiveBorder;
            m_tabPageElectricalAppliance.Location = new Point(4, 40);
            m_tabPageElectricalAppliance.Margin = new Padding(0);
            m_tabPageElectricalAppliance.Name = "m_tabPageElectricalAppliance";
            m_tabPageElectricalAppliance.Size = new Size(2220, 1227);
            m_tabPageElectricalAppliance.TabIndex = 2;
            m_tabPageElectricalAppliance.Text = "Electrical Appliance";
            // 
            // m_tabPageGeneratedParts
            // 
            m_tabPageGeneratedParts.Location = new Point(4, 40);
            m_tabPageGeneratedParts.Name = "m_tabPageGeneratedParts";
            m_tabPageGeneratedParts.Size = new Size(2220, 1227);
            m_tabPageGeneratedParts.TabIndex = 4;
            m_tabPageGeneratedParts.Text = "Generated Parts";
            m_tabPageGeneratedParts.UseVisualStyleBackColor = true;
            // 
            // m_tabPageSanitary
            // 
            m_tabPageSanitary.Location = new Point(4, 40);
            m_tabPageSanitary.Name = "m_tabPageSanitary";
            m_tabPageSanitary.Size = new Size(2220, 1227);
            m_tabPageSanitary.TabIndex = 3;
            m_tabPageSanitary.Text = "Sanitary";
            m_tabPageSanitary.UseVisualStyleBackColor = true;
            // 
            // m_tabPageSettings
            // 
            m_tabPageSettings.Controls.Add(m_panelSettings);
            m_tabPageSettings.Location = new Point(4, 40);
            m_tabPageSettings.Name = "m_tabPageSettings";
            m_tabPageSettings.Padding = new Padding(3);
            m_tabPageSettings.Size = new Size(2220, 1227);
            m_tabPageSettings.TabIndex = 5;
            m_tabPageSettings.Text = "Settings";
            m_tabPageSettings.UseVisualStyleBackColor = true;
            // 
            // m_panelSettings
            // 
            m_panelSettings.Controls.Add(m_checkBoxAutomaticallyCreateTileRegion);
            m_panelSettings.Controls.Add(m_checkBoxGenerateCeilingFiller);
            m_panelSettings.Controls.Add(m_checkBoxGenerateRecessElement);
            m_panelSettings.Controls.Add(m_numericBaseCabinetMopuningHeight);
            m_panelSettings.Controls.Add(m_numericWallCabinetMopuningHeight);
            m_panelSettings.Controls.Add(m_labelMountingWallCabinet);
            m_panelSettings.Controls.Add(m_labelPlinthHeight);
            m_panelSettings.Controls.Add(m_comboBoxWorktopConnectionTypes);
            m_panelSettings.Controls.Add(m_labelWorktopConnectionTypes);
            m_panelSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            m_panelSettings.Location = new Point(3, 3);

            m_panelSettings.Name = "m_panelSettings";
            m_panelSettings.Size = new Size(2214, 1221);
            m_panelSettings.TabIndex = 16;
            // 
            // m_checkBoxGenerateCeilingFiller
            // 
            m_checkBoxGenerateCeilingFiller.AutoSize = true;
            m_checkBoxGenerateCeilingFiller.Checked = true;
            m_checkBoxGenerateCeilingFiller.CheckState = CheckState.Checked;
            m_checkBoxGenerateCeilingFiller.Location = new Point(430, 502);
            m_checkBoxGenerateCeilingFiller.Name = "m_checkBoxGenerateCeilingFiller";
            m_checkBoxGenerateCeilingFiller.Size = new Size(258, 29);
            m_checkBoxGenerateCeilingFiller.TabIndex = 20;
            m_checkBoxGenerateCeilingFiller.Text = "Generate Ceiling Filler";
            m_checkBoxGenerateCeilingFiller.UseVisualStyleBackColor = true;
            m_checkBoxGenerateCeilingFiller.Visible = false;
            m_checkBoxGenerateCeilingFiller.CheckedChanged += OnGenerateCeilingFillerCheckedChanged;
            // 
            // m_checkBoxGenerateRecessElement
            // 
            m_checkBoxGenerateRecessElement.AutoSize = true;
            m_checkBoxGenerateRecessElement.Checked = true;
            m_checkBoxGenerateRecessElement.CheckState = CheckState.Checked;
            m_checkBoxGenerateRecessElement.Location = new Point(430, 442);
            m_checkBoxGenerateRecessElement.Name = "m_checkBoxGenerateRecessElement";
            m_checkBoxGenerateRecessElement.Size = new Size(295, 29);
            m_checkBoxGenerateRecessElement.TabIndex = 19;
            m_checkBoxGenerateRecessElement.Text = "Generate Recess Element";
            m_checkBoxGenerateRecessElement.UseVisualStyleBackColor = true;
            m_checkBoxGenerateRecessElement.Visible = false;
            m_checkBoxGenerateRecessElement.CheckedChanged += OnGenerateRecessElementCheckedChanged;
            // 
            // m_numericBaseCabinetMopuningHeight
            // 
            m_numericBaseCabinetMopuningHeight.DecimalPlaces = 1;
            m_numericBaseCabinetMopuningHeight.DefaultIncrement = null;
            m_numericBaseCabinetMopuningHeight.Empty = false;
            m_numericBaseCabinetMopuningHeight.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            m_numericBaseCabinetMopuningHeight.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
            m_numericBaseCabinetMopuningHeight.IsIncrementOnMouseWheel = true;
            m_numericBaseCabinetMopuningHeight.ListIncrement = new decimal[] { new decimal(new int[] { 1, 0, 0, 65536 }), new decimal(new int[] { 5, 0, 0, 65536 }), new decimal(new int[] { 1, 0, 0, 0 }), new decimal(new int[] { 5, 0, 0, 0 }), new decimal(new int[] { 10, 0, 0, 0 }), new decimal(new int[] { 50, 0, 0, 0 }), new decimal(new int[] { 100, 0, 0, 0 }) };
            m_numericBaseCabinetMopuningHeight.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            m_numericBaseCabinetMopuningHeight.Location = new Point(430, 52);
            m_numericBaseCabinetMopuningHeight.Margin = new Padding(4);
            m_numericBaseCabinetMopuningHeight.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            m_numericBaseCabinetMopuningHeight.MeasurementSystem = MeasurementSystem.Metric;
            m_numericBaseCabinetMopuningHeight.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            m_numericBaseCabinetMopuningHeight.MinimumSize = new Size(0, 19);
            m_numericBaseCabinetMopuningHeight.Name = "m_numericBaseCabinetMopuningHeight";
            m_numericBaseCabinetMopuningHeight.QuickMode = false;
            m_numericBaseCabinetMopuningHeight.ReadOnly = false;
            m_numericBaseCabinetMopuningHeight.Size = new Size(224, 37);
            m_numericBaseCabinetMopuningHeight.SizeButtons = new Size(8388480, 20);
            m_numericBaseCabinetMopuningHeight.TabIndex = 14;
            m_numericBaseCabinetMopuningHeight.TextAlign = HorizontalAlignment.Left;
            m_numericBaseCabinetMopuningHeight.UnitID = UnitID.Meter;
            m_numericBaseCabinetMopuningHeight.UseUnitsFromSettings = true;
            m_numericBaseCabinetMopuningHeight.Value = new decimal(new int[] { 100, 0, 0, 0 });
            m_numericBaseCabinetMopuningHeight.ValueHidden = false;
            m_numericBaseCabinetMopuningHeight.VisibleButtons = false;
            m_numericBaseCabinetMopuningHeight.VisibleIncrementButton = false;
            m_numericBaseCabinetMopuningHeight.VisibleUnit = true;
            // 
            // m_numericWallCabinetMopuningHeight
            // 
            m_numericWallCabinetMopuningHeight.DecimalPlaces = 1;
            m_numericWallCabinetMopuningHeight.DefaultIncrement = null;
            m_numericWallCabinetMopuningHeight.Empty = false;
            m_numericWallCabinetMopuningHeight.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            m_numericWallCabinetMopuningHeight.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
            m_numericWallCabinetMopuningHeight.IsIncrementOnMouseWheel = true;
            m_numericWallCabinetMopuningHeight.ListIncrement = new decimal[] { new decimal(new int[] { 1, 0, 0, 65536 }), new decimal(new int[] { 5, 0, 0, 65536 }), new decimal(new int[] { 1, 0, 0, 0 }), new decimal(new int[] { 5, 0, 0, 0 }), new decimal(new int[] { 10, 0, 0, 0 }), new decimal(new int[] { 50, 0, 0, 0 }), new decimal(new int[] { 100, 0, 0, 0 }) };
            m_numericWallCabinetMopuningHeight.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/8\"", "1/4\"", "1/2\"", "1\"", "4\"", "12\"", "48\"" };
            m_numericWallCabinetMopuningHeight.Location = new Point(333, 1015);
            m_numericWallCabinetMopuningHeight.Margin = new Padding(4);
            m_numericWallCabinetMopuningHeight.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            m_numericWallCabinetMopuningHeight.MeasurementSystem = MeasurementSystem.Metric;
            m_numericWallCabinetMopuningHeight.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            m_numericWallCabinetMopuningHeight.MinimumSize = new Size(0, 19);
            m_numericWallCabinetMopuningHeight.Name = "m_numericWallCabinetMopuningHeight";
            m_numericWallCabinetMopuningHeight.QuickMode = false;
            m_numericWallCabinetMopuningHeight.ReadOnly = false;
            m_numericWallCabinetMopuningHeight.Size = new Size(138, 40);
            m_numericWallCabinetMopuningHeight.SizeButtons = new Size(0, 20);
            m_numericWallCabinetMopuningHeight.TabIndex = 15;
            m_numericWallCabinetMopuningHeight.TextAlign = HorizontalAlignment.Left;
            m_numericWallCabinetMopuningHeight.UnitID = UnitID.Meter;
            m_numericWallCabinetMopuningHeight.UseUnitsFromSettings = true;
            m_numericWallCabinetMopuningHeight.Value = new decimal(new int[] { 1400, 0, 0, 0 });
            m_numericWallCabinetMopuningHeight.ValueHidden = false;
            m_numericWallCabinetMopuningHeight.VisibleButtons = false;
            m_numericWallCabinetMopuningHeight.VisibleIncrementButton = false;
            m_numericWallCabinetMopuningHeight.VisibleUnit = true;
            // 
            // m_labelMountingWallCabinet
            // 
            m_labelMountingWallCabinet.Location = new Point(21, 1006);
            m_labelMountingWallCabinet.Margin = new Padding(4, 0, 4, 0);
            m_labelMountingWallCabinet.Name = "m_labelMountingWallCabinet";
            m_labelMountingWallCabinet.Size = new Size(304, 58);
            m_labelMountingWallCabinet.TabIndex = 13;
            m_labelMountingWallCabinet.Text = "Mounting Wall Cabinet :";
            m_labelMountingWallCabinet.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_labelPlinthHeight
            // 
            m_labelPlinthHeight.Location = new Point(4, 40);
            m_labelPlinthHeight.Margin = new Padding(4, 0, 4, 0);
            m_labelPlinthHeight.Name = "m_labelPlinthHeight";
            m_labelPlinthHeight.Size = new Size(418, 58);
            m_labelPlinthHeight.TabIndex = 12;
            m_labelPlinthHeight.Text = "Plinth height :";
            m_labelPlinthHeight.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_tabPageDebug
            // 
            m_tabPageDebug.Controls.Add(m_idmDebugVariationControl);
            m_tabPageDebug.Location = new Point(4, 40);
            m_tabPageDebug.Name = "m_tabPageDebug";
            m_tabPageDebug.Size = new Size(2220, 1227);
            m_tabPageDebug.TabIndex = 6;
            m_tabPageDebug.Text = "Debug Info";
            m_tabPageDebug.UseVisualStyleBackColor = true;
            // 
            // m_idmDebugVariationControl
            // 
            m_idmDebugVariationControl.Dock = DockStyle.Fill;
            m_idmDebugVariationControl.Location = new Point(0, 0);
            m_idmDebugVariationControl.Margin = new Padding(6, 6, 6, 6);
            m_idmDebugVariationControl.Name = "m_idmDebugVariationControl";
            m_idmDebugVariationControl.Size = new Size(2220, 1227);
            m_idmDebugVariationControl.TabIndex = 0;
            // 
            // m_panelTop
            // 
            m_panelTop.Controls.Add(m_buttonDebug);
            m_panelTop.Controls.Add(m_buttonSettings);
            m_panelTop.Controls.Add(m_buttonSanitary);
            m_panelTop.Controls.Add(m_buttonGeneratedParts);
            m_panelTop.Controls.Add(m_buttonElectricalAppliance);
            m_panelTop.Controls.Add(m_comboBoxDatabases);
            m_panelTop.Dock = DockStyle.Top;
            m_panelTop.Location = new Point(0, 0);
            m_panelTop.Margin = new Padding(4);
            m_panelTop.Name = "m_panelTop";
            m_panelTop.Size = new Size(2228, 209);
            m_panelTop.TabIndex = 5;
            // 
            // m_ButtonDebug
            // 
            m_buttonDebug.ActiveTextColor = false;

            m_buttonDebug.AdvancedMode = false;
            m_buttonDebug.AutoCheck = false;
            m_buttonDebug.AutoScaleIcon = false;
            m_buttonDebug.BackColor = Color.Transparent;
            m_buttonDebug.BackColorGradient = Color.White;
            m_buttonDebug.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonDebug.BorderStyleLeft = BorderStyles.Normal;
            m_buttonDebug.BorderStyleRight = BorderStyles.Normal;
            m_buttonDebug.BottomColorGradient = Color.Empty;
            m_buttonDebug.Checked = false;
            m_buttonDebug.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonDebug.Description = "";
            m_buttonDebug.DisabledIcon = null;
            m_buttonDebug.Font = new Font("Microsoft Sans Serif", 7.875F, FontStyle.Bold, GraphicsUnit.Point, 0);
            m_buttonDebug.ForeColorGradient = Color.FromArgb(168, 155, 140);
            m_buttonDebug.Icon = null;
            m_buttonDebug.IconMouseDown = null;
            m_buttonDebug.IconMouseOver = null;
            m_buttonDebug.Id = null;
            m_buttonDebug.IgnoreSkin = false;
            m_buttonDebug.ImageAlign = ContentAlignment.MiddleLeft;
            m_buttonDebug.Location = new Point(1198, 22);
            m_buttonDebug.Margin = new Padding(6);
            m_buttonDebug.Name = "m_ButtonDebug";
            m_buttonDebug.OneLine = false;
            m_buttonDebug.Orientation = Orientation.Horizontal;
            m_buttonDebug.ShowDialogIndicator = false;
            m_buttonDebug.ShowMenuIndicator = false;
            m_buttonDebug.ShowSettingsIndicator = false;
            m_buttonDebug.Size = new Size(273, 165);
            m_buttonDebug.Style = ButtonStyles.Normal;
            m_buttonDebug.TabIndex = 13;
            m_buttonDebug.Text = "Debug";
            m_buttonDebug.TextAlign = ContentAlignment.BottomCenter;
            m_buttonDebug.TextAntiAlias = false;
            m_buttonDebug.TextOffset = 0;
            m_buttonDebug.UseOverline = false;
            m_buttonDebug.UseRightLine = false;
            m_buttonDebug.UseVisualStyleBackColor = false;
            m_buttonDebug.Visible = false;
            m_buttonDebug.Click += OnDebugClick;
            // 
            // m_buttonSettings
            // 
            m_buttonSettings.ActiveTextColor = false;

            m_buttonSettings.AdvancedMode = false;
            m_buttonSettings.AutoCheck = false;
            m_buttonSettings.AutoScaleIcon = false;
            m_buttonSettings.BackColor = Color.Transparent;
            m_buttonSettings.BackColorGradient = Color.White;
            m_buttonSettings.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonSettings.BorderStyleLeft = BorderStyles.Normal;
            m_buttonSettings.BorderStyleRight = BorderStyles.Normal;
            m_buttonSettings.BottomColorGradient = Color.Empty;
            m_buttonSettings.Checked = false;
            m_buttonSettings.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonSettings.Description = "";
            m_buttonSettings.DisabledIcon = null;
            m_buttonSettings.Font = new Font("Microsoft Sans Serif", 7.875F, FontStyle.Bold, GraphicsUnit.Point, 0);
            m_buttonSettings.ForeColorGradient = Color.FromArgb(168, 155, 140);
            m_buttonSettings.Icon = null;
            m_buttonSettings.IconMouseDown = null;
            m_buttonSettings.IconMouseOver = null;
            m_buttonSettings.Id = null;
            m_buttonSettings.IgnoreSkin = false;
            m_buttonSettings.ImageAlign = ContentAlignment.MiddleLeft;
            m_buttonSettings.Location = new Point(922, 22);
            m_buttonSettings.Margin = new Padding(6);
            m_buttonSettings.Name = "m_ButtonSettings";
            m_buttonSettings.OneLine = false;
            m_buttonSettings.Orientation = Orientation.Horizontal;
            m_buttonSettings.ShowDialogIndicator = false;
            m_buttonSettings.ShowMenuIndicator = false;
            m_buttonSettings.ShowSettingsIndicator = false;
            m_buttonSettings.Size = new Size(273, 165);
            m_buttonSettings.Style = ButtonStyles.Normal;
            m_buttonSettings.TabIndex = 13;
            m_buttonSettings.Text = "Settings";
            m_buttonSettings.TextAlign = ContentAlignment.BottomCenter;
            m_buttonSettings.TextAntiAlias = false;
            m_buttonSettings.TextOffset = 0;
            m_buttonSettings.UseOverline = false;
            m_buttonSettings.UseRightLine = false;
            m_buttonSettings.UseVisualStyleBackColor = false;
            m_buttonSettings.Click += OnSettingsClick;
            // 
            // m_buttonSanitary
            // 
            m_buttonSanitary.ActiveTextColor = false;

            m_buttonSanitary.AdvancedMode = false;
            m_buttonSanitary.AutoCheck = false;
            m_buttonSanitary.AutoScaleIcon = false;
            m_buttonSanitary.BackColor = Color.Transparent;
            m_buttonSanitary.BackColorGradient = Color.White;
            m_buttonSanitary.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonSanitary.BorderStyleLeft = BorderStyles.Normal;
            m_buttonSanitary.BorderStyleRight = BorderStyles.Normal;
            m_buttonSanitary.BottomColorGradient = Color.Empty;
            m_buttonSanitary.Checked = false;
            m_buttonSanitary.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonSanitary.Description = "";
            m_buttonSanitary.DisabledIcon = null;
            m_buttonSanitary.Font = new Font("Microsoft Sans Serif", 7.875F, FontStyle.Bold, GraphicsUnit.Point, 0);
            m_buttonSanitary.ForeColorGradient = Color.FromArgb(168, 155, 140);
            m_buttonSanitary.Icon = null;
            m_buttonSanitary.IconMouseDown = null;
            m_buttonSanitary.IconMouseOver = null;
            m_buttonSanitary.Id = null;
            m_buttonSanitary.IgnoreSkin = false;
            m_buttonSanitary.ImageAlign = ContentAlignment.MiddleLeft;
            m_buttonSanitary.Location = new Point(646, 22);
            m_buttonSanitary.Margin = new Padding(6);
            m_buttonSanitary.Name = "m_ButtonSanitary";
            m_buttonSanitary.OneLine = false;
            m_buttonSanitary.Orientation = Orientation.Horizontal;
            m_buttonSanitary.ShowDialogIndicator = false;
            m_buttonSanitary.ShowMenuIndicator = false;
            m_buttonSanitary.ShowSettingsIndicator = false;
            m_buttonSanitary.Size = new Size(273, 165);
            m_buttonSanitary.Style = ButtonStyles.Normal;
            m_buttonSanitary.TabIndex = 12;
            m_buttonSanitary.Text = "Sanitary";
            m_buttonSanitary.TextAlign = ContentAlignment.BottomCenter;
            m_buttonSanitary.TextAntiAlias = false;
            m_buttonSanitary.TextOffset = 0;
            m_buttonSanitary.UseOverline = false;
            m_buttonSanitary.UseRightLine = false;
            m_buttonSanitary.UseVisualStyleBackColor = false;
            m_buttonSanitary.Click += OnSanitaryClick;
            // 
            // m_buttonGeneratedParts
            // 
            m_buttonGeneratedParts.ActiveTextColor = false;

            m_buttonGeneratedParts.AdvancedMode = false;
            m_buttonGeneratedParts.AutoCheck = false;
            m_buttonGeneratedParts.AutoScaleIcon = false;
            m_buttonGeneratedParts.BackColor = Color.Transparent;
            m_buttonGeneratedParts.BackColorGradient = Color.White;
            m_buttonGeneratedParts.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonGeneratedParts.BorderStyleLeft = BorderStyles.Normal;
            m_buttonGeneratedParts.BorderStyleRight = BorderStyles.Normal;
            m_buttonGeneratedParts.BottomColorGradient = Color.Empty;
            m_buttonGeneratedParts.Checked = false;
            m_buttonGeneratedParts.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonGeneratedParts.Description = "";
            m_buttonGeneratedParts.DisabledIcon = null;
            m_buttonGeneratedParts.Font = new Font("Microsoft Sans Serif", 7.875F, FontStyle.Bold, GraphicsUnit.Point, 0);
            m_buttonGeneratedParts.ForeColorGradient = Color.FromArgb(168, 155, 140);
            m_buttonGeneratedParts.Icon = null;
            m_buttonGeneratedParts.IconMouseDown = null;
            m_buttonGeneratedParts.IconMouseOver = null;
            m_buttonGeneratedParts.Id = null;
            m_buttonGeneratedParts.IgnoreSkin = false;
            m_buttonGeneratedParts.ImageAlign = ContentAlignment.MiddleLeft;
            m_buttonGeneratedParts.Location = new Point(371, 22);
            m_buttonGeneratedParts.Margin = new Padding(6);
            m_buttonGeneratedParts.Name = "m_buttonGeneratedParts";
            m_buttonGeneratedParts.OneLine = false;
            m_buttonGeneratedParts.Orientation = Orientation.Horizontal;
            m_buttonGeneratedParts.ShowDialogIndicator = false;
            m_buttonGeneratedParts.ShowMenuIndicator = false;
            m_buttonGeneratedParts.ShowSettingsIndicator = false;
            m_buttonGeneratedParts.Size = new Size(273, 165);
            m_buttonGeneratedParts.Style = ButtonStyles.Normal;
            m_buttonGeneratedParts.TabIndex = 11;
            m_buttonGeneratedParts.Text = "Generated Parts";
            m_buttonGeneratedParts.TextAlign = ContentAlignment.BottomCenter;
            m_buttonGeneratedParts.TextAntiAlias = false;
            m_buttonGeneratedParts.TextOffset = 0;
            m_buttonGeneratedParts.UseOverline = false;
            m_buttonGeneratedParts.UseRightLine = false;
            m_buttonGeneratedParts.UseVisualStyleBackColor = false;
            m_buttonGeneratedParts.Click += OnGeneratedPartsClick;
            // 
            // m_buttonElectricalAppliance
            // 
            m_buttonElectricalAppliance.ActiveTextColor = false;

            m_buttonElectricalAppliance.AdvancedMode = false;
            m_buttonElectricalAppliance.AutoCheck = false;
            m_buttonElectricalAppliance.AutoScaleIcon = false;
            m_buttonElectricalAppliance.BackColor = Color.Transparent;
            m_buttonElectricalAppliance.BackColorGradient = Color.White;
            m_buttonElectricalAppliance.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonElectricalAppliance.BorderStyleLeft = BorderStyles.Normal;
            m_buttonElectricalAppliance.BorderStyleRight = BorderStyles.Normal;
            m_buttonElectricalAppliance.BottomColorGradient = Color.Empty;
            m_buttonElectricalAppliance.Checked = false;
            m_buttonElectricalAppliance.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonElectricalAppliance.Description = "";
            m_buttonElectricalAppliance.DisabledIcon = null;
            m_buttonElectricalAppliance.Font = new Font("Microsoft Sans Serif", 7.875F, FontStyle.Bold, GraphicsUnit.Point, 0);
            m_buttonElectricalAppliance.ForeColorGradient = Color.FromArgb(168, 155, 140);
            m_buttonElectricalAppliance.Icon = null;
            m_buttonElectricalAppliance.IconMouseDown = null;
            m_buttonElectricalAppliance.IconMouseOver = null;
            m_buttonElectricalAppliance.Id = null;
            m_buttonElectricalAppliance.IgnoreSkin = false;
            m_buttonElectricalAppliance.ImageAlign = ContentAlignment.MiddleLeft;
            m_buttonElectricalAppliance.Location = new Point(95, 22);
            m_buttonElectricalAppliance.Margin = new Padding(6);
            m_buttonElectricalAppliance.Name = "m_buttonElectricalAppliance";
            m_buttonElectricalAppliance.OneLine = false;
            m_buttonElectricalAppliance.Orientation = Orientation.Horizontal;
            m_buttonElectricalAppliance.ShowDialogIndicator = false;
            m_buttonElectricalAppliance.ShowMenuIndicator = false;
            m_buttonElectricalAppliance.ShowSettingsIndicator = false;
            m_buttonElectricalAppliance.Size = new Size(273, 165);
            m_buttonElectricalAppliance.Style = ButtonStyles.Normal;
            m_buttonElectricalAppliance.TabIndex = 10;
            m_buttonElectricalAppliance.Text = "Electrical Appliance";
            m_buttonElectricalAppliance.TextAlign = ContentAlignment.BottomCenter;
            m_buttonElectricalAppliance.TextAntiAlias = false;
            m_buttonElectricalAppliance.TextOffset = 0;
            m_buttonElectricalAppliance.UseOverline = false;
            m_buttonElectricalAppliance.UseRightLine = false;
            m_buttonElectricalAppliance.UseVisualStyleBackColor = false;
            m_buttonElectricalAppliance.Click += OnElectricalApplianceClick;
            // 
            // m_comboBoxDatabases
            // 
            m_comboBoxDatabases.BackColor = Color.FromArgb(215, 215, 215);
            m_comboBoxDatabases.DrawMode = DrawMode.OwnerDrawFixed;
            m_comboBoxDatabases.DrawText = true;
            m_comboBoxDatabases.DropDownStyle = ComboBoxStyle.DropDownList;
            m_comboBoxDatabases.FlatStyle = FlatStyle.Flat;
            m_comboBoxDatabases.Font = new Font("Microsoft Sans Serif", 8.25F);
            m_comboBoxDatabases.FormattingEnabled = true;
            m_comboBoxDatabases.ItemImageShift = 0;
            m_comboBoxDatabases.ItemTextShift = 0F;
            m_comboBoxDatabases.Location = new Point(1900, 32);
            m_comboBoxDatabases.Margin = new Padding(4);
            m_comboBoxDatabases.Name = "m_comboBoxDatabases";
            m_comboBoxDatabases.Size = new Size(284, 33);
            m_comboBoxDatabases.Sorted = true;
            m_comboBoxDatabases.TabIndex = 9;
            m_comboBoxDatabases.Visible = false;
            m_comboBoxDatabases.SelectedIndexChanged += OnDatabaseSelectedIndexChanged;
            // 
            // m_checkBoxAutomaticallyСreateTileRegion
            // 
            m_checkBoxAutomaticallyCreateTileRegion.AutoSize = true;
            m_checkBoxAutomaticallyCreateTileRegion.Checked = false;
            m_checkBoxAutomaticallyCreateTileRegion.CheckState = CheckState.Checked;
            m_checkBoxAutomaticallyCreateTileRegion.Location = new Point(430, 231);
            m_checkBoxAutomaticallyCreateTileRegion.Name = "m_checkBoxAutomaticallyСreateTileRegion";
            m_checkBoxAutomaticallyCreateTileRegion.Size = new Size(559, 29);
            m_checkBoxAutomaticallyCreateTileRegion.TabIndex = 21;
            m_checkBoxAutomaticallyCreateTileRegion.Text = "Automatically create tile region for kitchen backsplash";
            m_checkBoxAutomaticallyCreateTileRegion.UseVisualStyleBackColor = true;
            // 
            // IDMKitchenAttachmentDialog
            // 
            AcceptButton = m_buttonOk;
            AutoScaleDimensions = new SizeF(12F, 25F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = m_buttonCancel;
            ClientSize = new Size(2228, 1602);
            Controls.Add(m_tabControlKitchenOption);
            Controls.Add(m_panelTop);
            Controls.Add(m_panelBottom);
            FormBorderStyle = FormBorderStyle.Sizable;
            Margin = new Padding(4);
            MaximizeBox = true;
            MinimumSize = new Size(1000, 1500);
            Name = "IDMKitchenAttachmentDialog";
            ShowInTaskbar = true;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Kitchen Project Equipment";
            m_panelBottom.ResumeLayout(false);
            m_tabControlKitchenOption.ResumeLayout(false);
            m_tabPageSettings.ResumeLayout(false);
            m_panelSettings.ResumeLayout(false);
            m_panelSettings.PerformLayout();
            m_tabPageDebug.ResumeLayout(false);
            m_panelTop.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}

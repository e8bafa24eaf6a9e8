/*
 * Runs a dialog for choosing and editing door and window apertures. A folder tree of the aperture
 * library on the left fills a thumbnail list, the selected list item becomes the current aperture,
 * tab pages on the right edit it, and a 3D preview or a scrollable 2D view below shows it.
 * Selection flows from the tree through OnFolderTreeAfterSelect into the list, then through
 * OnListViewSelectedItemsChanged and SelectItem into ShowAperture, which stores m_currentAperture,
 * rebuilds the tab pages and redraws the previews. Tab edits come back through ModifiedAperture,
 * which redraws and enables saving. The UpdatingControls flag stops list selections made in code
 * from rebuilding the aperture, and living-wall commands are reached only through OperationManager
 * by signature strings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using ApertureEditor;
using ApertureMaterialTools;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures.Util;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.AddOn;
using static Priteza.Framework.Get;
using Priteza.Framework.ObjectShells;
using Priteza.Framework.Settings;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.LevelEditor;
using _3DObjectViewer;
using Priteza.Geom3D.Objects3d;
using ConstructiveApertureSerializer = Priteza.LevelEditor.ApertureConstructor.XMLDescriptor.ApertureSerializer;

namespace ApertureDialogs
{
    public partial class ApertureConstructorForm : StandardDialog
    {
        /// <summary>
        /// Only the list cell size is compensated for DPI; the other thumbnail and preview sizes
        /// are used as given.
        /// </summary>
        private static readonly Size m_leftListViewCellSize = DpiCompensateHelper.CompensateDpi(new Size(150, 150));
        public static readonly Size thumbnailSize = new Size(150, 150);
        public static readonly Size largeThumbnailSize = new Size(150, 150);

        public static readonly Size previewImageSize = new Size(85, 151);

        private DoorWindowView m_aperture2DView;
        private Panel m_aperture2DPanel;
        private Alignment m_currentClass;
        private Aperture m_currentAperture;
        private IContainer components;

        #region constructors

        /// <summary>
        /// The layout is built first so that m_tabControl exists before its tab size is changed
        /// below.
        /// </summary>
        public ApertureConstructorForm()
        {
            InitializeComponent();

            // At a factor of exactly 1 the designer's 80 by 40 tab size is kept; any other factor
            // replaces it with the compensated size.
            if (DpiCompensateHelper.GetDpiFactor() != 1)
                m_tabControl.ItemSize = DpiCompensateHelper.CompensateDpi(new Size(80, 40));

            // Closing the main document clears this dialog's aperture, previews, pages and list
            // through the handler below.
            DocumentManager.OnCloseMainDocument += DocumentManager_OnCloseMainDocument;
        }

        /// <summary>
        /// Both preview calls use null-conditional access because the 3D control is set to null
        /// once disposed, and the 2D view exists only after 2D mode was first shown. Clearing
        /// m_currentAperture first means later calls such as ModifiedAperture find nothing to
        /// redraw.
        /// </summary>
        private void DocumentManager_OnCloseMainDocument()
        {
            m_currentAperture = null;
            ((IViewer3D)m_aperturePreview)?.SetDisplayObject(null);
            m_aperture2DView?.SetAperture(null);
            CleanSettingsDialogs();
            ClearListView();
        }

        /// <summary>
        /// Sets up the folder tree of the aperture library.
        /// </summary>
        private void SetIconsSize()
        {
            int treeSize = DpiCompensateHelper.CompensateDpi(24);
            m_apertureTypesControl.RootPath = GetAperturesPath();
            m_apertureTypesControl.ImageSize = new Size(treeSize, treeSize);
            m_apertureTypesControl.EnableSpecialItems = true;
            m_apertureTypesControl.TranslateName = TranslateName;

            // Fill runs only outside the designer. SelectFolder's callers run this method right
            // after setting CurrentFolderPath, so Fill always runs with the folder just chosen
            // already in place.
            if (!DesignMode)
                m_apertureTypesControl.Fill();
        }

        /// <summary>
        /// Return the path where all user level doors and windows are stored.
        /// </summary>
        public static string GetAperturesPath()
        {
            // The trailing backslash lets callers append a relative folder; Path.Combine in the
            // save handler accepts it too, so the root plus "Doors\Sliding" gives
            // root\Doors\Sliding without a doubled separator.
            return AllUsersDataPaths.AperturesDirectoryPath + @"\";
        }

        #endregion constructors

        /// <summary>
        /// Initializes this dlg.
        /// </summary>
        protected override void InitForm()
        {
            // Important: Base
            base.InitForm();

            // Resize to fit in screen 30%
            Priteza.Framework.UI.UIManager.ResizeFormToScreen(this, 30);

            m_buttonSave.Visible = false;

            // Reset all labels
            m_buttonFitToAll.Text = string.Empty;

            m_buttonZoomIn.Visible = false;
            m_buttonZoomOut.Visible = false;
            m_buttonSnap.Visible = false;

            // The 3D preview is created once here, before the tree is filled; a later call finds
            // it already set and returns.
            CreateAperturePreviewControl();
            SetIconsSize();

            // Events
            m_tabControl.PropertiesChanged += TabPropertiesValueChangedHandler;
            // Switching the tab control's view mode sets CurrentClass, which picks the 2D or the
            // 3D preview through UpdateAlignment.
            m_tabControl.ViewModeChange += TabControlViewModeChangeHandler;

            // Let the form know when a door or window has been selected
            DoorWindowSelectTool.DoorWindowSelected += SetAperture;
            // KeyPreview lets the form's KeyDown handler see the Delete key even while a child
            // control has focus, so Delete reaches the 2D view from anywhere in the dialog.
            KeyPreview = true;

            // The apply-to-all button copies the OK button's row, height and style, so OkButton
            // must already be laid out when this runs.
            CreateButtonApplyToAll();
            m_buttonRefreshConstructiveAperture.Visible = false;
        }

        protected override void InitSkinResources()
        {
            base.InitSkinResources();

            m_buttonFitToAll.Icon = SkinManager.GetIconById(@"Common\zoom-reset16-o.ico", 16);
            m_buttonZoomIn.Icon = SkinManager.GetIconById(@"Common\zoom-in16-o.ico", 16);
            m_buttonZoomOut.Icon = SkinManager.GetIconById(@"Common\zoom-out16-o.ico", 16);
            m_buttonSaveToLibrary.Icon = SkinManager.GetIconById(@"Main\saveDocument.ico", 24);
            m_buttonDeleteFromLibrary.Icon = SkinManager.GetIconById(@"Main\delete.ico", 24);
            m_buttonApplyToAll.Icon = SkinManager.GetIconById(@"Main\apply_all_32_b.ico", 24);
            m_buttonRefreshConstructiveAperture.Icon = SkinManager.GetIconById(@"Explorer\Refresh_Active.ico", 24);
        }

        /// <summary>
        /// Adding the button to BottomPanel takes it out of the preview panel where
        /// InitializeComponent placed it, since a control has one parent. It sits 12 pixels from
        /// the left on the OK button's row and stays in the bottom-left corner when the dialog is
        /// resized.
        /// </summary>
        private void CreateButtonApplyToAll()
        {
            BottomPanel.Controls.Add(m_buttonApplyToAll);
            m_buttonApplyToAll.Location = new Point(12, OkButton.Location.Y);
            m_buttonApplyToAll.Size = new Size(m_buttonApplyToAll.Size.Width, OkButton.Size.Height);
            m_buttonApplyToAll.Style = OkButton.Style;
            m_buttonApplyToAll.TextAlign = OkButton.TextAlign;
            m_buttonApplyToAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            m_buttonApplyToAll.Click += m_buttonApplyToAll_Click;
        }

        #region accessors

        private bool m_bInside_Outside = true;

        /// <summary>
        /// The flag starts true and the button shows the other side, so with true it reads OUTSIDE.
        /// Only a real change updates the label and redraws the preview; setting the same value
        /// does nothing.
        /// </summary>
        private bool Inside_Outside
        {
            get => m_bInside_Outside;
            set
            {
                if (m_bInside_Outside != value)
                {
                    m_bInside_Outside = value;
                    m_buttonInsideOutside.Text = m_bInside_Outside ? LevelStrings.OUTSIDE : LevelStrings.INSIDE;
                    ModifiedAperture();
                }
            }
        }

        private AdvancedPanel m_panel2;
        private Splitter m_splitterTopBottom;
        private AdvancedPanel m_panelApertureCategories;
        private AdvancedPanel m_panelAperturesList;
        private ListViewEx m_listViewApertures;
        private AdvancedPanel m_panelTreeTools;
        private AdvancedButton m_buttonDeleteFromLibrary;
        private AdvancedButton m_buttonSave;
        private AdvancedButton m_buttonSaveToLibrary;
        private AdvancedPanel m_panelPreview;
        private ApertureTabControl m_tabControl;
        private AdvancedButton m_buttonShowDoorOnLivingWall;
        private TabPage m_tabPageDoor;
        private TabPage m_tabPageFrame;
        private TabPage m_tabPageLeaf;
        private TabPage m_tabPageHandle;
        private TabPage m_tabPageSightWindow;
        private TabPage m_tabPageDoorWindow;
        private AdvancedButton m_buttonInsideOutside;
        private AdvancedButton m_button3DViewMode;
        private AdvancedButton m_button2DViewMode;
        private AdvancedButton m_buttonSnap;
        private AdvancedButton m_buttonApplyToAll;
        private AdvancedButton m_buttonZoomIn;
        private AdvancedButton m_buttonZoomOut;
        private AdvancedButton m_buttonFitToAll;
        private FoldersTreeControl m_apertureTypesControl;
        private AdvancedButton m_buttonOneToOneMode;
        private AdvancedButton m_buttonRefreshConstructiveAperture;

        /// <summary>
        /// Setting the same class again is ignored, so the preview view is switched only when the
        /// class changes.
        /// </summary>
        public Alignment CurrentClass
        {
            get => m_currentClass;
            set
            {
                if (m_currentClass != value)
                {
                    m_currentClass = value;
                    UpdateAlignment(m_currentClass);
                }
            }
        }

        /// <summary>
        /// True while code selects list items itself, so the list's selection handler returns at
        /// once instead of loading the item.
        /// </summary>
        private bool UpdatingControls { get; set; }

        public Aperture SelectedAperture => m_currentAperture;

        public void SetMode(Orientation2 mode)
        {
            Mode = mode;
        }

        public Orientation2 Mode { get; private set; }
        /// <summary>
        /// Static, so the 1:1 choice is shared by every instance of this form and stays set when
        /// the dialog is opened again in the same process.
        /// </summary>
        private static bool OneToOneMode { get; set; }

        #endregion accessors

        /// <summary>
        /// Makes an aperture the dialog's current one and, unless skipSelection is set, brings the
        /// library tree and list in line with it. With a null aperture the library opens on
        /// apertureType and a new aperture of that type is only previewed, so the current one stays
        /// null. With an aperture and mode None its folder is opened too. With any aperture the
        /// pages are rebuilt and SelectItem is run for it.
        /// </summary>
        public void SetAperture(Aperture aperture, Orientation2 mode, ApertureTypes apertureType, bool skipSelection)
        {
            // A corner window keeps the left and right corner switches of the previous window, so
            // replacing one window with another in window mode does not reset them.
            if (mode == Orientation2.Window && m_currentAperture != null && aperture != null && ApertureEditor2.IsCornerWindow(aperture.Type))
            {
                aperture.EnabledLeftCorner = m_currentAperture.EnabledLeftCorner;
                aperture.EnabledRightCorner = m_currentAperture.EnabledRightCorner;
            }

            m_currentAperture = aperture;

            // Mode is only updated when the incoming mode is not None; a None argument leaves the
            // stored mode as it is.
            if (mode != Orientation2.None)
                Mode = mode;

            // With skipSelection the aperture and mode are stored, but the tree, list, pages and
            // previews are left as they are.
            if (skipSelection)
                return;

            if (aperture == null)
                SelectApertureType(apertureType);

            // SelectFolder dereferences the aperture, so it runs only when there is one.
            if (aperture != null && mode == Orientation2.None)
                SelectFolder(aperture);

            if (m_currentAperture == null)
                UpdatePreviews(apertureType, true, false);

            if (m_currentAperture == null)
                return;

            // Pages and previews are rebuilt here. SelectItem then acts only on wrappers and
            // constructive apertures and returns false for other kinds, which this call has
            // already shown.
            UpdateTabPages();
            SelectItem(m_currentAperture, true);
        }

        private Control m_aperturePreview;

        /// <summary>
        /// The aperture the dialog hands back: the one shown and edited.
        /// </summary>
        public Aperture GetResultAperture()
        {
            return m_currentAperture;
        }

        /// <summary>
        /// True when the aperture loaded from the database is the custom aperture already current
        /// in the level.
        /// </summary>
        public bool CheckAperture(ApertureDatabaseObject item)
        {
            // Both sides must exist. Constructive apertures are matched by file name and any other
            // pair by Type, as traced in AreTheSameCustomAperture.
            return CurAperture != null && m_currentAperture != null && AreTheSameCustomAperture(CurAperture, m_currentAperture);
        }

        /// <summary>
        /// The aperture to place: a copy of the current one when it is the same custom aperture,
        /// so its own settings are kept, otherwise the loaded one.
        /// </summary>
        public Aperture BuildAperture(Aperture current, bool isSame)
        {
            // With isSame true a copy is returned, so the placed aperture and the dialog's
            // aperture are separate objects; with false the dialog's own object is returned.
            return isSame ? current.Copy() : m_currentAperture;
        }

        private void UpdatePreviews(ConstructiveAperture aperture)
        {
            ShowAperture(aperture);
        }

        private void UpdatePreviews(ApertureWrapper apertureWrapper)
        {
            ShowAperture(apertureWrapper.Aperture);
        }

        /// <summary>
        /// The aperture becomes the dialog's one: its pages and previews are shown.
        /// </summary>
        private void ShowAperture(Aperture aperture)
        {
            m_currentAperture = aperture;
            UpdateTabPages();
        }

        /// <summary>
        /// Builds an aperture of the type. With previewOnly it is only shown and does not become
        /// the dialog's aperture.
        /// </summary>
        private void UpdatePreviews(ApertureTypes apertureType, bool previewOnly, bool setMode)
        {
            if (apertureType == ApertureTypes.None)
                return;

            Aperture aperture = new ApertureConstructor(apertureType, string.Empty).Construct(null);
            // Mode follows the built aperture: Door for doors, Window for anything else.
            if (setMode)
                Mode = DetermineModeFromAperture(aperture);
            if (previewOnly)
                ShowPreview(aperture);
            else
                ShowAperture(aperture);
        }

        private void ShowPreview(Aperture aperture)
        {
            // Geometry is constructed before the full geometry is read, so the 3D view reflects
            // the aperture's current settings. A null aperture leaves geometry null and clears
            // both views.
            Object3D geometry = null;
            if (aperture != null)
            {
                aperture.ConstructGeometry();
                geometry = aperture.GetFullGeometry();
            }
            ((IViewer3D)m_aperturePreview)?.SetDisplayObject(geometry);
            m_aperture2DView?.SetAperture(aperture);
        }

        /// <summary>
        /// The tab pages are built again for the dialog's aperture, and the previews show it.
        /// </summary>
        private void UpdateTabPages()
        {
            // Old pages are disposed and removed first, so every rebuild starts from an empty tab
            // control. With no aperture the control stays empty and the previews are cleared.
            CleanSettingsDialogs();
            if (m_currentAperture != null)
                m_tabControl.TabPages.AddRange(new ApertureTabFactory2(m_currentAperture).CreateTabs());
            ShowPreview(m_currentAperture);
        }

        /// <summary>
        /// A page changed the aperture: the previews show it again and it may be saved.
        /// </summary>
        private void ModifiedAperture()
        {
            // There is nothing to redraw or save when the current aperture was cleared, for
            // example after the main document closed.
            if (m_currentAperture == null)
                return;

            ShowPreview(m_currentAperture);
            m_buttonSaveToLibrary.Enabled = true;
        }

        private void TabPropertiesValueChangedHandler(object sender, EventArgs e)
        {
            ModifiedAperture();
        }

        private void TabControlViewModeChangeHandler(Alignment mode)
        {
            CurrentClass = mode;
        }

        /// <summary>
        /// A door pane picked in the 2D view: the pages show its values.
        /// </summary>
        private void SetAperture(Priteza.Datamodel.Architect.Apertures.Elements.DoorWindow doorWindow)
        {
            // The picked pane is not used here. Each aperture page reloads its controls, and pages
            // of other types are skipped.
            foreach (TabPage page in m_tabControl.TabPages)
                (page as ApertureTabPage)?.RefreshControls();
        }

        /// <summary>
        /// The pages editing door panes and sight windows work in the 2D view, the others show the
        /// 3D preview.
        /// </summary>
        private void UpdateAlignment(Alignment mode)
        {
            Show2DView(mode == Alignment.Selection || mode == Alignment.SightWindow);
        }

        private void Show2DView(bool show2D)
        {
            // The 2D view is created once and reused. Showing it brings its panel above the 3D
            // preview in the same docked area, and hiding only removes the panel, so the view
            // keeps its state for the next switch. The zoom and snap buttons appear only together
            // with the 2D view, which is why their handlers can use m_aperture2DView directly.
            if (show2D)
            {
                CreateAperture2DView();
                m_aperture2DView.SetAperture(m_currentAperture);
                m_panelPreview.Controls.Add(m_aperture2DPanel);
                m_aperture2DPanel.BringToFront();
            }
            else if (m_aperture2DPanel != null)
            {
                m_panelPreview.Controls.Remove(m_aperture2DPanel);
            }

            m_button2DViewMode.Checked = show2D;
            m_button3DViewMode.Checked = !show2D;
            m_buttonZoomIn.Visible = show2D;
            m_buttonZoomOut.Visible = show2D;
            m_buttonSnap.Visible = show2D;
        }

        private void m_button2DViewMode_Click(object sender, EventArgs e)
        {
            Show2DView(true);
        }

        private void m_button3DViewMode_Click(object sender, EventArgs e)
        {
            Show2DView(false);
        }

        private void OnFitToAllClick(object sender, EventArgs e)
        {
            // The 2D button's checked state tells which view is in front. In 3D the camera goes
            // back to 250, the same distance the preview starts with.
            if (m_button2DViewMode.Checked)
                m_aperture2DView?.FitToAll();
            else
                ((IViewer3D)m_aperturePreview)?.SetCameraDistance(250f);
        }

        private void m_buttonInsideOutside_Click(object sender, EventArgs e)
        {
            Inside_Outside = !Inside_Outside;
        }

        private void m_buttonOneToOneMode_Click(object sender, EventArgs e)
        {
            // Toggling 1:1 only updates a living wall that is already visible. RefreshLivingWall
            // is told the constructor is not asking for it, so a hidden wall is not opened.
            OneToOneMode = !OneToOneMode;
            m_buttonOneToOneMode.Checked = OneToOneMode;
            if (m_currentAperture != null)
                RefreshLivingWall(m_currentAperture.GetFullGeometry(), false, m_currentAperture.OpeningType);
        }

        private void m_buttonShowDoorOnLivingWall_Click(object sender, EventArgs e)
        {
            // Asks for the living wall to be opened if it is hidden, then shows the aperture's
            // full geometry on it.
            if (m_currentAperture != null)
                RefreshLivingWall(m_currentAperture.GetFullGeometry(), true, m_currentAperture.OpeningType);
        }

        /// <summary>
        /// Every aperture of the same kind on the level takes the settings of the dialog's one.
        /// </summary>
        private void m_buttonApplyToAll_Click(object sender, EventArgs e)
        {
            if (m_currentAperture != null)
                ApertureEditor2.ApplyDoorWindowStyleToAllModules(m_currentAperture, false);
        }

        /// <summary>
        /// Saves the aperture with the name, description and folder chosen in the save dialog,
        /// then lists the folder again.
        /// </summary>
        private void OnClickSaveToLibraryButton(object sender, EventArgs e)
        {
            if (m_currentAperture == null)
                return;

            // The save dialog is a shared instance. It gets the current aperture before it is
            // shown, and its name, description, preview bitmap and folder are read only after OK;
            // any other result leaves the library untouched.
            ViewCache dialog = global::App.Apertures.ViewInstances.ViewCacheInstance;
            dialog.SetAperture(m_currentAperture);
            if (dialog.ShowDialog(this) != DialogResult.OK)
                return;

            string name = dialog.GetApertureName();
            string description = dialog.GetApertureDescription();
            // The destination is a folder relative to the library root, such as "Windows\PVC"
            // under GetAperturesPath(). The same name and description go both into the wrapper and
            // to the serializer.
            ApertureSerializer.Instance.SaveCustomAperture(new ApertureWrapper(m_currentAperture, name, description), dialog.GetPreviewBitmap(),
                Path.Combine(GetAperturesPath(), dialog.GetDialogDestinationPath()), name, description);
            // Running the tree handler again with a null sender reloads the list for the selected
            // folder, so the saved entry appears.
            OnFolderTreeAfterSelect(null, EventArgs.Empty);
        }

        private void CleanSettingsDialogs()
        {
            // Each aperture page's own controls are disposed before the pages are cleared; other
            // pages are only removed.
            foreach (var page in m_tabControl.TabPages)
                (page as ApertureTabPage)?.DisposeControls();

            m_tabControl.TabPages.Clear();
        }

        private void SelectFolder(ApertureTypes apertureType)
        {
            // Chooses the library folder for a type. For constructive doors the saved user path
            // picks the subfolder by substring, and "Sliding" is tested before "Balcony", so a
            // path containing both goes to Doors\Sliding. A constructive door path containing
            // neither leaves the current folder unchanged.
            if (apertureType == ApertureTypes.ConstructiveDoor)
            {
                var doorPath = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.ConstructiveDoorPath;
                if (doorPath.Contains("Sliding"))
                {
                    m_apertureTypesControl.CurrentFolderPath = @"Doors\Sliding";
                    return;
                }

                if (doorPath.Contains("Balcony"))
                {
                    m_apertureTypesControl.CurrentFolderPath = @"Doors\Balcony";
                    return;
                }
            }
            else if (apertureType == ApertureTypes.ConstructiveWindow)
            {
                // Only the directory part of the saved window path is tested. A path ending in
                // Windows\Wooden\frame.cap gives a folder containing "Wooden", which selects
                // Windows\Wooden. PVC is tested first, then Wooden, then Roof, and no match keeps
                // the current folder.
                var windowFolder = Path.GetDirectoryName(Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.ConstructiveWindowPath);
                if (!string.IsNullOrWhiteSpace(windowFolder))
                {
                    if (windowFolder.Contains("PVC"))
                    {
                        m_apertureTypesControl.CurrentFolderPath = @"Windows\PVC";
                        return;
                    }

                    if (windowFolder.Contains("Wooden"))
                    {
                        m_apertureTypesControl.CurrentFolderPath = @"Windows\Wooden";
                        return;
                    }

                    if (windowFolder.Contains("Roof"))
                    {
                        m_apertureTypesControl.CurrentFolderPath = @"Windows\Roof";
                        return;
                    }
                }
            }
            else
            {
                // Other types only pick the top Doors or Windows folder; a type that is neither
                // leaves the folder as it is.
                if (ApertureTypeHelper.IsDoor(apertureType))
                {
                    m_apertureTypesControl.CurrentFolderPath = "Doors";
                    return;
                }

                if (ApertureTypeHelper.IsWindow(apertureType))
                    m_apertureTypesControl.CurrentFolderPath = "Windows";
            }
        }

        private void SelectFolder(Aperture aperture)
        {
            SelectFolder(aperture.Type);
            SetIconsSize();
            OnFolderTreeAfterSelect(null, EventArgs.Empty);
        }

        private void SelectApertureType(ApertureTypes apertureType)
        {
            SelectFolder(apertureType);
            SetIconsSize();
            OnFolderTreeAfterSelect(null, EventArgs.Empty);

            // None selects the first listed item, if there is one. That selection is handled by
            // the list handler as usual, because UpdatingControls is not set here.
            if (apertureType == ApertureTypes.None)
            {
                if (m_listViewApertures.Items.Count > 0)
                {
                    m_listViewApertures.SelectedItems.Clear();
                    m_listViewApertures.Items[0].Selected = true;
                }
                return;
            }

            try
            {
                // The flag stops OnListViewSelectedItemsChanged from loading the item while it is
                // selected here. The finally block resets the flag even on the early return after
                // the first matching item.
                UpdatingControls = true;
                foreach (ListViewItem item in m_listViewApertures.Items)
                {
                    if (item.Tag is ApertureTypes itemType && itemType == apertureType)
                    {
                        m_listViewApertures.SelectedItems.Clear();
                        item.Selected = true;
                        return;
                    }
                }
            }
            finally
            {
                UpdatingControls = false;
            }
        }

        public void SelectAperture(Aperture aperture)
        {
            if (aperture == null)
                return;

            // Does the same folder refresh as SelectFolder(Aperture), with a null guard and no
            // change to the current aperture.
            SelectFolder(aperture.Type);
            SetIconsSize();
            OnFolderTreeAfterSelect(null, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposePreviews();
                // The static DoorWindowSelected event is unhooked so it stops calling this form.
                // The 3D preview is removed and disposed just before.
                DoorWindowSelectTool.DoorWindowSelected -= SetAperture;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The SetChildIndex calls at the end leave the preview panel frontmost and the properties
        /// panel backmost. WinForms docks from the back, so the properties panel takes the right
        /// edge, the categories panel and then the splitter take the top, and the preview panel
        /// fills what remains. The apply-to-all button placed in the preview panel here is moved
        /// later by CreateButtonApplyToAll.
        /// </summary>
        private void InitializeComponent()
        {
            m_panel2 = new AdvancedPanel();
            m_tabControl = new ApertureTabControl();
            m_tabPageDoor = new TabPage();
            m_tabPageFrame = new TabPage();
            m_tabPageLeaf = new TabPage();
            m_tabPageHandle = new TabPage();
            m_tabPageSightWindow = new TabPage();
            m_tabPageDoorWindow = new TabPage();
            m_panelApertureCategories = new AdvancedPanel();
            m_panelAperturesList = new AdvancedPanel();
            m_listViewApertures = new ListViewEx();
            m_panelTreeTools = new AdvancedPanel();
            m_buttonDeleteFromLibrary = new AdvancedButton();
            m_buttonSave = new AdvancedButton();
            m_buttonSaveToLibrary = new AdvancedButton();
            m_buttonRefreshConstructiveAperture = new AdvancedButton();
            m_apertureTypesControl = new FoldersTreeControl();
            m_splitterTopBottom = new Splitter();
            m_panelPreview = new AdvancedPanel();
            m_buttonOneToOneMode = new AdvancedButton();
            m_buttonApplyToAll = new AdvancedButton();
            m_button2DViewMode = new AdvancedButton();
            m_buttonSnap = new AdvancedButton();
            m_button3DViewMode = new AdvancedButton();
            m_buttonInsideOutside = new AdvancedButton();
            m_buttonShowDoorOnLivingWall = new AdvancedButton();
            m_buttonZoomIn = new AdvancedButton();
            m_buttonZoomOut = new AdvancedButton();
            m_buttonFitToAll = new AdvancedButton();
            m_panel2.SuspendLayout();
            m_tabControl.SuspendLayout();
            m_panelApertureCategories.SuspendLayout();
            m_panelAperturesList.SuspendLayout();
            m_panelTreeTools.SuspendLayout();
            m_panelPreview.SuspendLayout();
            SuspendLayout();
            //
            // m_panel2
            //
            m_panel2.Advanced3DBorder = false;
            m_panel2.BackColorGradient = Color.White;
            m_panel2.Controls.Add(m_tabControl);

            m_panel2.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_panel2.Dock = DockStyle.Right;
            m_panel2.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_panel2.IsCurrent = false;
            m_panel2.Location = new Point(974, 0);
            m_panel2.Name = "m_panelApertureProperties";
            m_panel2.NeedPaintDeepness = false;
            m_panel2.Size = new Size(450, 663);
            m_panel2.TabIndex = 6;
            m_panel2.UseGradient = false;
            //
            // m_tabControl
            //
            m_tabControl.BackColorGradient = Color.White;
            m_tabControl.BackColorGradientSelected = Color.White;
            m_tabControl.BoldFont = false;
            m_tabControl.Controls.Add(m_tabPageDoor);
            m_tabControl.Controls.Add(m_tabPageFrame);
            m_tabControl.Controls.Add(m_tabPageLeaf);
            m_tabControl.Controls.Add(m_tabPageHandle);
            m_tabControl.Controls.Add(m_tabPageSightWindow);
            m_tabControl.Controls.Add(m_tabPageDoorWindow);
            m_tabControl.Dock = DockStyle.Fill;
            m_tabControl.DrawMode = TabDrawMode.OwnerDrawFixed;
            m_tabControl.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_tabControl.ForeColorGradientSelected = Color.FromArgb(180, 180, 180);
            m_tabControl.HotTrack = true;
            m_tabControl.ItemSize = new Size(80, 40);
            m_tabControl.Location = new Point(0, 0);
            m_tabControl.Name = "m_tabControl";
            m_tabControl.SelectedIndex = 0;
            m_tabControl.Size = new Size(450, 663);
            m_tabControl.SizeMode = TabSizeMode.Fixed;
            m_tabControl.Style = AdvancedTabControlStyle.Style1;
            m_tabControl.TabIndex = 0;
            //
            // m_tabPageDoor
            //
            m_tabPageDoor.Location = new Point(4, 44);
            m_tabPageDoor.Margin = new Padding(0);
            m_tabPageDoor.Name = "tabPage1";
            m_tabPageDoor.Size = new Size(442, 615);
            m_tabPageDoor.TabIndex = 0;
            m_tabPageDoor.Text = "Door";
            m_tabPageDoor.UseVisualStyleBackColor = true;
            //
            // m_tabPageFrame
            //
            m_tabPageFrame.Location = new Point(4, 44);
            m_tabPageFrame.Name = "tabPage2";
            m_tabPageFrame.Padding = new Padding(3);
            m_tabPageFrame.Size = new Size(437, 615);
            m_tabPageFrame.TabIndex = 1;
            m_tabPageFrame.Text = "Frame";
            m_tabPageFrame.UseVisualStyleBackColor = true;
            //
            // m_tabPageLeaf
            //
            m_tabPageLeaf.Location = new Point(4, 44);
            m_tabPageLeaf.Name = "tabPage3";
            m_tabPageLeaf.Padding = new Padding(3);
            m_tabPageLeaf.Size = new Size(437, 615);
            m_tabPageLeaf.TabIndex = 2;
            m_tabPageLeaf.Text = "Leaf";
            m_tabPageLeaf.UseVisualStyleBackColor = true;
            //
            // m_tabPageHandle
            //
            m_tabPageHandle.Location = new Point(4, 44);
            m_tabPageHandle.Name = "tabPage4";
            m_tabPageHandle.Padding = new Padding(3);
            m_tabPageHandle.Size = new Size(437, 615);
            m_tabPageHandle.TabIndex = 3;
            m_tabPageHandle.Text = "Handle";
            m_tabPageHandle.UseVisualStyleBackColor = true;
            //
            // m_tabPageSightWindow
            //
            m_tabPageSightWindow.Location = new Point(4, 44);
            m_tabPageSightWindow.Name = "tabPage5";
            m_tabPageSightWindow.Padding = new Padding(3);
            m_tabPageSightWindow.Size = new Size(437, 615);
            m_tabPageSightWindow.TabIndex = 4;
            m_tabPageSightWindow.Text = "Sight Window";
            m_tabPageSightWindow.UseVisualStyleBackColor = true;
            //
            // m_tabPageDoorWindow
            //
            m_tabPageDoorWindow.Location = new Point(4, 44);
            m_tabPageDoorWindow.Name = "tabPage6";
            m_tabPageDoorWindow.Padding = new Padding(3);
            m_tabPageDoorWindow.Size = new Size(437, 615);
            m_tabPageDoorWindow.TabIndex = 5;
            m_tabPageDoorWindow.Text = "Door Window";
            m_tabPageDoorWindow.UseVisualStyleBackColor = true;
            //
            // m_panelApertureCategories
            //
            m_panelApertureCategories.Advanced3DBorder = false;
            m_panelApertureCategories.BackColorGradient = Color.White;
            m_panelApertureCategories.Controls.Add(m_panelAperturesList);
            m_panelApertureCategories.Controls.Add(m_panelTreeTools);
            m_panelApertureCategories.Controls.Add(m_apertureTypesControl);
            m_panelApertureCategories.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_panelApertureCategories.Dock = DockStyle.Top;
            m_panelApertureCategories.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_panelApertureCategories.IsCurrent = false;
            m_panelApertureCategories.Location = new Point(0, 0);
            m_panelApertureCategories.Name = "m_panelApertureCategories";
            m_panelApertureCategories.NeedPaintDeepness = false;
            m_panelApertureCategories.Size = new Size(974, 489);
            m_panelApertureCategories.TabIndex = 8;
            m_panelApertureCategories.UseGradient = false;
            //
            // m_panelAperturesList
            //
            m_panelAperturesList.Advanced3DBorder = false;
            m_panelAperturesList.BackColor = Color.White;
            m_panelAperturesList.BackColorGradient = Color.White;
            m_panelAperturesList.Controls.Add(m_listViewApertures);
            m_panelAperturesList.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_panelAperturesList.Dock = DockStyle.Fill;
            m_panelAperturesList.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_panelAperturesList.IsCurrent = false;
            m_panelAperturesList.Location = new Point(190, 0);
            m_panelAperturesList.Name = "m_panelAperturesList";
            m_panelAperturesList.NeedPaintDeepness = false;
            m_panelAperturesList.Size = new Size(784, 405);
            m_panelAperturesList.TabIndex = 2;
            m_panelAperturesList.UseGradient = false;
            //
            // m_listViewApertures
            //
            m_listViewApertures.BottomTextMargin = 1;
            m_listViewApertures.Dock = DockStyle.Fill;
            m_listViewApertures.GradientLightenPercentage = 50;
            m_listViewApertures.HideSelectionAdvanced = true;
            m_listViewApertures.Location = new Point(0, 0);
            m_listViewApertures.NAImg = null;
            m_listViewApertures.Name = "m_listViewApertures";
            m_listViewApertures.ShadowHeight = 4;
            m_listViewApertures.ShadowStartColor = Color.FromArgb(100, 100, 100);
            m_listViewApertures.ShadowWidth = 4;
            m_listViewApertures.Size = new Size(784, 405);
            m_listViewApertures.TabIndex = 0;
            m_listViewApertures.TopImageMargin = 1;
            m_listViewApertures.UseCompatibleStateImageBehavior = false;
            m_listViewApertures.SelectedIndexChanged += OnListViewSelectedItemsChanged;
            m_listViewApertures.DoubleClick += OnListViewApertures_DoubleClick;
            //
            // m_panelTreeTools
            //
            m_panelTreeTools.Advanced3DBorder = false;
            m_panelTreeTools.BackColorGradient = Color.White;
            m_panelTreeTools.Controls.Add(m_buttonSave);
            m_panelTreeTools.Controls.Add(m_buttonRefreshConstructiveAperture);
            m_panelTreeTools.Controls.Add(m_buttonSaveToLibrary);
            m_panelTreeTools.Controls.Add(m_buttonDeleteFromLibrary);
            m_panelTreeTools.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_panelTreeTools.Dock = DockStyle.Bottom;
            m_panelTreeTools.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_panelTreeTools.IsCurrent = false;
            m_panelTreeTools.Location = new Point(190, 404);
            m_panelTreeTools.Name = "m_panelTreeTools";
            m_panelTreeTools.NeedPaintDeepness = false;
            m_panelTreeTools.Size = new Size(784, 40);
            m_panelTreeTools.TabIndex = 1;
            m_panelTreeTools.UseGradient = false;
            //
            // m_buttonDeleteFromLibrary
            //
            m_buttonDeleteFromLibrary.AdvancedMode = false;
            m_buttonDeleteFromLibrary.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_buttonDeleteFromLibrary.AutoCheck = false;
            m_buttonDeleteFromLibrary.BackColor = Color.Transparent;
            m_buttonDeleteFromLibrary.BackColorGradient = Color.White;
            m_buttonDeleteFromLibrary.BorderStyleLeft = BorderStyles.NoBorder;
            m_buttonDeleteFromLibrary.BorderStyleRight = BorderStyles.NoBorder;
            m_buttonDeleteFromLibrary.BottomColorGradient = Color.Empty;
            m_buttonDeleteFromLibrary.Checked = false;
            m_buttonDeleteFromLibrary.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonDeleteFromLibrary.Description = "";
            m_buttonDeleteFromLibrary.DisabledIcon = null;
            m_buttonDeleteFromLibrary.Dock = DockStyle.Right;
            m_buttonDeleteFromLibrary.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonDeleteFromLibrary.Icon = null;
            m_buttonDeleteFromLibrary.IconMouseDown = null;
            m_buttonDeleteFromLibrary.IconMouseOver = null;
            m_buttonDeleteFromLibrary.Location = new Point(698, 6);
            m_buttonDeleteFromLibrary.Name = "m_buttonDeleteFromLibrary";
            m_buttonDeleteFromLibrary.Orientation = Orientation.Horizontal;
            m_buttonDeleteFromLibrary.ShowDialogIndicator = false;
            m_buttonDeleteFromLibrary.ShowSettingsIndicator = false;
            m_buttonDeleteFromLibrary.Size = new Size(130, 35);
            m_buttonDeleteFromLibrary.Style = ButtonStyles.Style0;
            m_buttonDeleteFromLibrary.TabIndex = 2;
            m_buttonDeleteFromLibrary.Text = "Delete";
            m_buttonDeleteFromLibrary.TextAlign = ContentAlignment.MiddleCenter;
            m_buttonDeleteFromLibrary.TextAntiAlias = false;
            m_buttonDeleteFromLibrary.TextOffset = 0;
            m_buttonDeleteFromLibrary.UseVisualStyleBackColor = false;
            m_buttonDeleteFromLibrary.Click += OnDeleteApertureClick;
            //
            // m_buttonSave
            //
            m_buttonSave.AdvancedMode = false;
            m_buttonSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_buttonSave.AutoCheck = false;
            m_buttonSave.BackColor = Color.Transparent;
            m_buttonSave.BackColorGradient = Color.White;
            m_buttonSave.BorderStyleLeft = BorderStyles.NoBorder;
            m_buttonSave.BorderStyleRight = BorderStyles.NoBorder;
            m_buttonSave.BottomColorGradient = Color.Empty;
            m_buttonSave.Checked = false;
            m_buttonSave.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonSave.Description = "";
            m_buttonSave.DisabledIcon = null;
            m_buttonSave.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonSave.Icon = null;
            m_buttonSave.IconMouseDown = null;
            m_buttonSave.IconMouseOver = null;
            m_buttonSave.Location = new Point(351, 6);
            m_buttonSave.Name = "advancedButton1";
            m_buttonSave.Orientation = Orientation.Horizontal;
            m_buttonSave.ShowDialogIndicator = false;
            m_buttonSave.ShowSettingsIndicator = false;
            m_buttonSave.Size = new Size(80, 72);
            m_buttonSave.Style = ButtonStyles.Style0;
            m_buttonSave.TabIndex = 0;
            m_buttonSave.Text = "Save";
            m_buttonSave.TextAlign = ContentAlignment.BottomCenter;
            m_buttonSave.TextAntiAlias = false;
            m_buttonSave.TextOffset = 0;
            m_buttonSave.UseVisualStyleBackColor = false;
            //
            // m_buttonSaveToLibrary
            //
            m_buttonSaveToLibrary.AdvancedMode = false;
            m_buttonSaveToLibrary.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_buttonSaveToLibrary.AutoCheck = false;
            m_buttonSaveToLibrary.BackColor = Color.Transparent;
            m_buttonSaveToLibrary.BackColorGradient = Color.White;
            m_buttonSaveToLibrary.BorderStyleLeft = BorderStyles.NoBorder;
            m_buttonSaveToLibrary.BorderStyleRight = BorderStyles.NoBorder;
            m_buttonSaveToLibrary.BottomColorGradient = Color.Empty;
            m_buttonSaveToLibrary.Checked = false;
            m_buttonSaveToLibrary.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonSaveToLibrary.Description = "";
            m_buttonSaveToLibrary.DisabledIcon = null;
            m_buttonSaveToLibrary.Dock = DockStyle.Right;
            m_buttonSaveToLibrary.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonSaveToLibrary.Icon = null;
            m_buttonSaveToLibrary.IconMouseDown = null;
            m_buttonSaveToLibrary.IconMouseOver = null;
            m_buttonSaveToLibrary.Location = new Point(612, 6);
            m_buttonSaveToLibrary.Name = "m_buttonSaveToLibrary";
            m_buttonSaveToLibrary.Orientation = Orientation.Horizontal;
            m_buttonSaveToLibrary.ShowDialogIndicator = false;
            m_buttonSaveToLibrary.ShowSettingsIndicator = false;
            m_buttonSaveToLibrary.Size = new Size(135, 35);
            m_buttonSaveToLibrary.Style = ButtonStyles.Style0;
            m_buttonSaveToLibrary.TabIndex = 1;
            m_buttonSaveToLibrary.Text = "Save to Library...";
            m_buttonSaveToLibrary.TextAlign = ContentAlignment.MiddleCenter;
            m_buttonSaveToLibrary.TextAntiAlias = false;
            m_buttonSaveToLibrary.TextOffset = 0;
            m_buttonSaveToLibrary.UseVisualStyleBackColor = false;
            m_buttonSaveToLibrary.Click += OnClickSaveToLibraryButton;

            //
            // m_buttonRefreshConstructiveAperture
            //
            m_buttonRefreshConstructiveAperture.AdvancedMode = false;
            m_buttonRefreshConstructiveAperture.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_buttonRefreshConstructiveAperture.AutoCheck = false;
            m_buttonRefreshConstructiveAperture.BackColor = Color.Transparent;
            m_buttonRefreshConstructiveAperture.BackColorGradient = Color.White;
            m_buttonRefreshConstructiveAperture.BorderStyleLeft = BorderStyles.NoBorder;
            m_buttonRefreshConstructiveAperture.BorderStyleRight = BorderStyles.NoBorder;
            m_buttonRefreshConstructiveAperture.BottomColorGradient = Color.Empty;
            m_buttonRefreshConstructiveAperture.Checked = false;
            m_buttonRefreshConstructiveAperture.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonRefreshConstructiveAperture.Description = "";
            m_buttonRefreshConstructiveAperture.DisabledIcon = null;
            m_buttonRefreshConstructiveAperture.Dock = DockStyle.Right;
            m_buttonRefreshConstructiveAperture.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonRefreshConstructiveAperture.Icon = null;
            m_buttonRefreshConstructiveAperture.IconMouseDown = null;
            m_buttonRefreshConstructiveAperture.IconMouseOver = null;
            m_buttonRefreshConstructiveAperture.Location = new Point(526, 6);
            m_buttonRefreshConstructiveAperture.Name = "m_buttonRefreshConstructiveAperture";
            m_buttonRefreshConstructiveAperture.Orientation = Orientation.Horizontal;
            m_buttonRefreshConstructiveAperture.ShowDialogIndicator = false;
            m_buttonRefreshConstructiveAperture.ShowSettingsIndicator = false;
            m_buttonRefreshConstructiveAperture.Size = new Size(135, 35);
            m_buttonRefreshConstructiveAperture.Style = ButtonStyles.Style0;
            m_buttonRefreshConstructiveAperture.TabIndex = 1;
            m_buttonRefreshConstructiveAperture.Text = "Refresh";
            m_buttonRefreshConstructiveAperture.TextAlign = ContentAlignment.MiddleCenter;
            m_buttonRefreshConstructiveAperture.TextAntiAlias = false;
            m_buttonRefreshConstructiveAperture.TextOffset = 0;
            m_buttonRefreshConstructiveAperture.UseVisualStyleBackColor = false;
            m_buttonRefreshConstructiveAperture.Click += OnRefreshConstructiveApertureClick;
            //
            // m_apertureTypesControl
            //
            m_apertureTypesControl.AllowDrop = true;
            m_apertureTypesControl.BackColor = SystemColors.ControlLightLight;
            m_apertureTypesControl.CurrentFolderPath = "";
            m_apertureTypesControl.Dock = DockStyle.Left;
            m_apertureTypesControl.EnableSpecialItems = true;
            m_apertureTypesControl.ImageSize = new Size(25, 25);
            m_apertureTypesControl.Location = new Point(0, 0);
            m_apertureTypesControl.MinimumSize = new Size(160, 0);
            m_apertureTypesControl.Name = "m_apertureTypesControl";
            m_apertureTypesControl.NetworkFolderWorker = null;
            m_apertureTypesControl.NewFolderName = "New folder";
            m_apertureTypesControl.RootPath = "";
            m_apertureTypesControl.ShowRootNode = false;
            m_apertureTypesControl.ShowToolbar = true;
            m_apertureTypesControl.Size = new Size(250, 489);
            m_apertureTypesControl.TabIndex = 0;
            m_apertureTypesControl.AfterSelect += OnFolderTreeAfterSelect;
            //
            // m_splitterTopBottom
            //
            m_splitterTopBottom.Dock = DockStyle.Top;
            m_splitterTopBottom.Location = new Point(0, 489);
            m_splitterTopBottom.MinExtra = 200;
            m_splitterTopBottom.MinSize = 200;
            m_splitterTopBottom.Name = "m_splitterTopBottom";
            m_splitterTopBottom.Size = new Size(974, 5);
            m_splitterTopBottom.TabIndex = 1;
            m_splitterTopBottom.TabStop = false;
            //
            // m_panelPreview
            //
            m_panelPreview.Advanced3DBorder = false;
            m_panelPreview.BackColorGradient = Color.White;
            m_panelPreview.Controls.Add(m_buttonOneToOneMode);
            m_panelPreview.Controls.Add(m_buttonApplyToAll);
            m_panelPreview.Controls.Add(m_button2DViewMode);
            m_panelPreview.Controls.Add(m_buttonSnap);
            m_panelPreview.Controls.Add(m_button3DViewMode);
            m_panelPreview.Controls.Add(m_buttonInsideOutside);
            m_panelPreview.Controls.Add(m_buttonShowDoorOnLivingWall);
            m_panelPreview.Controls.Add(m_buttonZoomIn);
            m_panelPreview.Controls.Add(m_buttonZoomOut);
            m_panelPreview.Controls.Add(m_buttonFitToAll);
            m_panelPreview.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_panelPreview.Dock = DockStyle.Fill;
            m_panelPreview.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_panelPreview.IsCurrent = false;
            m_panelPreview.Location = new Point(0, 494);
            m_panelPreview.Name = "m_panelPreview";
            m_panelPreview.NeedPaintDeepness = false;
            m_panelPreview.Size = new Size(974, 169);
            m_panelPreview.TabIndex = 2;
            m_panelPreview.UseGradient = false;
            //
            // m_buttonOneToOneMode
            //
            m_buttonOneToOneMode.AdvancedMode = false;
            m_buttonOneToOneMode.AutoCheck = false;
            m_buttonOneToOneMode.BackColor = Color.FromArgb(233, 229, 224);
            m_buttonOneToOneMode.BackColorGradient = Color.White;
            m_buttonOneToOneMode.BorderStyleLeft = BorderStyles.NoBorder;
            m_buttonOneToOneMode.BorderStyleRight = BorderStyles.NoBorder;
            m_buttonOneToOneMode.BottomColorGradient = Color.Empty;
            m_buttonOneToOneMode.Checked = false;
            m_buttonOneToOneMode.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonOneToOneMode.Description = "";
            m_buttonOneToOneMode.DisabledIcon = null;
            m_buttonOneToOneMode.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonOneToOneMode.Icon = null;
            m_buttonOneToOneMode.IconMouseDown = null;
            m_buttonOneToOneMode.IconMouseOver = null;
            m_buttonOneToOneMode.Location = new Point(196, 6);
            m_buttonOneToOneMode.Name = "m_buttonOneToOneMode";
            m_buttonOneToOneMode.Orientation = Orientation.Horizontal;
            m_buttonOneToOneMode.ShowDialogIndicator = false;
            m_buttonOneToOneMode.ShowSettingsIndicator = false;
            m_buttonOneToOneMode.Size = new Size(44, 35);
            m_buttonOneToOneMode.Style = ButtonStyles.Style1;
            m_buttonOneToOneMode.TabIndex = 3;
            m_buttonOneToOneMode.Text = "1:1";
            m_buttonOneToOneMode.TextAntiAlias = false;
            m_buttonOneToOneMode.TextOffset = 0;
            m_buttonOneToOneMode.UseVisualStyleBackColor = false;
            m_buttonOneToOneMode.Click += m_buttonOneToOneMode_Click;
            //
            // m_buttonApplyToAll
            //
            m_buttonApplyToAll.AdvancedMode = false;
            m_buttonApplyToAll.AutoCheck = false;
            m_buttonApplyToAll.BackColor = Color.Transparent;
            m_buttonApplyToAll.BackColorGradient = Color.White;
            m_buttonApplyToAll.BorderStyleLeft = BorderStyles.NoBorder;
            m_buttonApplyToAll.BorderStyleRight = BorderStyles.NoBorder;
            m_buttonApplyToAll.BottomColorGradient = Color.Empty;
            m_buttonApplyToAll.Checked = false;
            m_buttonApplyToAll.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonApplyToAll.Description = "";
            m_buttonApplyToAll.DisabledIcon = null;
            m_buttonApplyToAll.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonApplyToAll.Icon = null;
            m_buttonApplyToAll.IconMouseDown = null;
            m_buttonApplyToAll.IconMouseOver = null;
            m_buttonApplyToAll.Location = new Point(263, 211);
            m_buttonApplyToAll.Name = "m_buttonApplyToAll";
            m_buttonApplyToAll.Orientation = Orientation.Horizontal;
            m_buttonApplyToAll.ShowDialogIndicator = false;
            m_buttonApplyToAll.ShowSettingsIndicator = false;
            m_buttonApplyToAll.Size = new Size(74, 74);
            m_buttonApplyToAll.Style = ButtonStyles.Style0;
            m_buttonApplyToAll.TabIndex = 7;
            m_buttonApplyToAll.Text = "Apply to all";
            m_buttonApplyToAll.TextAntiAlias = false;
            m_buttonApplyToAll.TextOffset = 0;
            m_buttonApplyToAll.UseVisualStyleBackColor = false;
            //
            // m_button2DViewMode
            //
            m_button2DViewMode.AdvancedMode = false;
            m_button2DViewMode.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_button2DViewMode.AutoCheck = false;
            m_button2DViewMode.BackColor = Color.FromArgb(233, 229, 224);
            m_button2DViewMode.BackColorGradient = Color.White;
            m_button2DViewMode.BorderStyleLeft = BorderStyles.NoBorder;
            m_button2DViewMode.BorderStyleRight = BorderStyles.NoBorder;
            m_button2DViewMode.BottomColorGradient = Color.Empty;
            m_button2DViewMode.Checked = false;
            m_button2DViewMode.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_button2DViewMode.Description = "";
            m_button2DViewMode.DisabledIcon = null;
            m_button2DViewMode.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_button2DViewMode.Icon = null;
            m_button2DViewMode.IconMouseDown = null;
            m_button2DViewMode.IconMouseOver = null;
            m_button2DViewMode.Location = new Point(775, 6);
            m_button2DViewMode.Name = "m_button2DViewMode";
            m_button2DViewMode.Orientation = Orientation.Horizontal;
            m_button2DViewMode.ShowDialogIndicator = false;
            m_button2DViewMode.ShowSettingsIndicator = false;
            m_button2DViewMode.Size = new Size(40, 35);
            m_button2DViewMode.Style = ButtonStyles.Style1;
            m_button2DViewMode.TabIndex = 2;
            m_button2DViewMode.Text = "2D";
            m_button2DViewMode.TextAntiAlias = false;
            m_button2DViewMode.TextOffset = 0;
            m_button2DViewMode.UseVisualStyleBackColor = true;
            m_button2DViewMode.Click += m_button2DViewMode_Click;
            //
            // m_buttonSnap
            //
            m_buttonSnap.AdvancedMode = false;
            m_buttonSnap.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_buttonSnap.AutoCheck = false;
            m_buttonSnap.BackColor = Color.FromArgb(233, 229, 224);
            m_buttonSnap.BackColorGradient = Color.White;
            m_buttonSnap.BorderStyleLeft = BorderStyles.NoBorder;
            m_buttonSnap.BorderStyleRight = BorderStyles.NoBorder;
            m_buttonSnap.BottomColorGradient = Color.Empty;
            m_buttonSnap.Checked = true;
            m_buttonSnap.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonSnap.Description = "";
            m_buttonSnap.DisabledIcon = null;
            m_buttonSnap.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonSnap.Icon = null;
            m_buttonSnap.IconMouseDown = null;
            m_buttonSnap.IconMouseOver = null;
            m_buttonSnap.Location = new Point(847, 47);
            m_buttonSnap.Name = "m_buttonSnap";
            m_buttonSnap.Orientation = Orientation.Horizontal;
            m_buttonSnap.ShowDialogIndicator = false;
            m_buttonSnap.ShowSettingsIndicator = false;
            m_buttonSnap.Size = new Size(99, 35);
            m_buttonSnap.Style = ButtonStyles.Style1;
            m_buttonSnap.TabIndex = 6;
            m_buttonSnap.Text = "Snap";
            m_buttonSnap.TextAntiAlias = false;
            m_buttonSnap.TextOffset = 0;
            m_buttonSnap.UseVisualStyleBackColor = true;
            m_buttonSnap.Click += m_buttonSnap_Click;
            //
            // m_button3DViewMode
            //
            m_button3DViewMode.AdvancedMode = false;
            m_button3DViewMode.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_button3DViewMode.AutoCheck = false;
            m_button3DViewMode.BackColor = Color.FromArgb(233, 229, 224);
            m_button3DViewMode.BackColorGradient = Color.White;
            m_button3DViewMode.BorderStyleLeft = BorderStyles.NoBorder;
            m_button3DViewMode.BorderStyleRight = BorderStyles.NoBorder;
            m_button3DViewMode.BottomColorGradient = Color.Empty;
            m_button3DViewMode.Checked = true;
            m_button3DViewMode.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_button3DViewMode.Description = "";
            m_button3DViewMode.DisabledIcon = null;
            m_button3DViewMode.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_button3DViewMode.Icon = null;
            m_button3DViewMode.IconMouseDown = null;
            m_button3DViewMode.IconMouseOver = null;
            m_button3DViewMode.Location = new Point(729, 6);
            m_button3DViewMode.Name = "m_button3DViewMode";
            m_button3DViewMode.Orientation = Orientation.Horizontal;
            m_button3DViewMode.ShowDialogIndicator = false;
            m_button3DViewMode.ShowSettingsIndicator = false;
            m_button3DViewMode.Size = new Size(40, 35);
            m_button3DViewMode.Style = ButtonStyles.Style1;
            m_button3DViewMode.TabIndex = 1;
            m_button3DViewMode.Text = "3D";
            m_button3DViewMode.TextAntiAlias = false;
            m_button3DViewMode.TextOffset = 0;
            m_button3DViewMode.UseVisualStyleBackColor = true;
            m_button3DViewMode.Click += m_button3DViewMode_Click;
            //
            // m_buttonInsideOutside
            //
            m_buttonInsideOutside.AdvancedMode = false;
            m_buttonInsideOutside.AutoCheck = false;
            m_buttonInsideOutside.BackColor = Color.FromArgb(233, 229, 224);
            m_buttonInsideOutside.BackColorGradient = Color.White;
            m_buttonInsideOutside.BorderStyleLeft = BorderStyles.NoBorder;
            m_buttonInsideOutside.BorderStyleRight = BorderStyles.NoBorder;
            m_buttonInsideOutside.BottomColorGradient = Color.Empty;
            m_buttonInsideOutside.Checked = false;
            m_buttonInsideOutside.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonInsideOutside.Description = "";
            m_buttonInsideOutside.DisabledIcon = null;
            m_buttonInsideOutside.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonInsideOutside.Icon = null;
            m_buttonInsideOutside.IconMouseDown = null;
            m_buttonInsideOutside.IconMouseOver = null;
            m_buttonInsideOutside.Location = new Point(108, 6);
            m_buttonInsideOutside.Name = "m_buttonInsideOutside";
            m_buttonInsideOutside.Orientation = Orientation.Horizontal;
            m_buttonInsideOutside.ShowDialogIndicator = false;
            m_buttonInsideOutside.ShowSettingsIndicator = false;
            m_buttonInsideOutside.Size = new Size(82, 35);
            m_buttonInsideOutside.Style = ButtonStyles.Style1;
            m_buttonInsideOutside.TabIndex = 0;
            m_buttonInsideOutside.Text = "Outside";
            m_buttonInsideOutside.TextAntiAlias = false;
            m_buttonInsideOutside.TextOffset = 0;
            m_buttonInsideOutside.UseVisualStyleBackColor = true;
            m_buttonInsideOutside.Click += m_buttonInsideOutside_Click;
            //
            // m_buttonShowDoorOnLivingWall
            //
            m_buttonShowDoorOnLivingWall.AdvancedMode = false;
            m_buttonShowDoorOnLivingWall.AutoCheck = false;
            m_buttonShowDoorOnLivingWall.BackColor = Color.FromArgb(233, 229, 224);
            m_buttonShowDoorOnLivingWall.BackColorGradient = Color.White;
            m_buttonShowDoorOnLivingWall.BorderStyleLeft = BorderStyles.NoBorder;
            m_buttonShowDoorOnLivingWall.BorderStyleRight = BorderStyles.NoBorder;
            m_buttonShowDoorOnLivingWall.BottomColorGradient = Color.Empty;
            m_buttonShowDoorOnLivingWall.Checked = false;
            m_buttonShowDoorOnLivingWall.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonShowDoorOnLivingWall.Description = "";
            m_buttonShowDoorOnLivingWall.DisabledIcon = null;
            m_buttonShowDoorOnLivingWall.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonShowDoorOnLivingWall.Icon = null;
            m_buttonShowDoorOnLivingWall.IconMouseDown = null;
            m_buttonShowDoorOnLivingWall.IconMouseOver = null;
            m_buttonShowDoorOnLivingWall.Location = new Point(12, 6);
            m_buttonShowDoorOnLivingWall.Name = "m_buttonShowDoorOnLivingWall";
            m_buttonShowDoorOnLivingWall.Orientation = Orientation.Horizontal;
            m_buttonShowDoorOnLivingWall.ShowDialogIndicator = false;
            m_buttonShowDoorOnLivingWall.ShowSettingsIndicator = false;
            m_buttonShowDoorOnLivingWall.Size = new Size(90, 35);
            m_buttonShowDoorOnLivingWall.Style = ButtonStyles.Style1;
            m_buttonShowDoorOnLivingWall.TabIndex = 0;
            m_buttonShowDoorOnLivingWall.Text = "Show on Living Wall";
            m_buttonShowDoorOnLivingWall.TextAntiAlias = false;
            m_buttonShowDoorOnLivingWall.TextOffset = 0;
            m_buttonShowDoorOnLivingWall.UseVisualStyleBackColor = true;
            m_buttonShowDoorOnLivingWall.Click += m_buttonShowDoorOnLivingWall_Click;
            //
            // m_buttonZoomIn
            //
            m_buttonZoomIn.AdvancedMode = true;
            m_buttonZoomIn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_buttonZoomIn.AutoCheck = false;
            m_buttonZoomIn.BackColor = Color.Transparent;
            m_buttonZoomIn.BackColorGradient = Color.White;
            m_buttonZoomIn.BorderStyleLeft = BorderStyles.NoBorder;
            m_buttonZoomIn.BorderStyleRight = BorderStyles.NoBorder;
            m_buttonZoomIn.BottomColorGradient = Color.Empty;
            m_buttonZoomIn.Checked = false;
            m_buttonZoomIn.DarkShadeColor = Color.Transparent;
            m_buttonZoomIn.Description = "Zoom In";
            m_buttonZoomIn.DisabledIcon = null;
            m_buttonZoomIn.ForeColorGradient = Color.Transparent;
            m_buttonZoomIn.Icon = null;
            m_buttonZoomIn.IconMouseDown = null;
            m_buttonZoomIn.IconMouseOver = null;
            m_buttonZoomIn.Location = new Point(847, 6);
            m_buttonZoomIn.Name = "m_buttonZoomIn";
            m_buttonZoomIn.Orientation = Orientation.Horizontal;
            m_buttonZoomIn.ShowDialogIndicator = false;
            m_buttonZoomIn.ShowSettingsIndicator = false;
            m_buttonZoomIn.Size = new Size(33, 35);
            m_buttonZoomIn.Style = ButtonStyles.Style2;
            m_buttonZoomIn.TabIndex = 3;
            m_buttonZoomIn.TextAntiAlias = false;
            m_buttonZoomIn.TextOffset = 0;
            m_buttonZoomIn.UseVisualStyleBackColor = false;
            m_buttonZoomIn.Click += OnZoomInClick;
            //
            // m_buttonZoomOut
            //
            m_buttonZoomOut.AdvancedMode = true;
            m_buttonZoomOut.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_buttonZoomOut.AutoCheck = false;
            m_buttonZoomOut.BackColor = Color.Transparent;
            m_buttonZoomOut.BackColorGradient = Color.White;
            m_buttonZoomOut.BorderStyleLeft = BorderStyles.NoBorder;
            m_buttonZoomOut.BorderStyleRight = BorderStyles.NoBorder;
            m_buttonZoomOut.BottomColorGradient = Color.Empty;
            m_buttonZoomOut.Checked = false;
            m_buttonZoomOut.DarkShadeColor = Color.Transparent;
            m_buttonZoomOut.Description = "Zoom Out";
            m_buttonZoomOut.DisabledIcon = null;
            m_buttonZoomOut.ForeColorGradient = Color.Transparent;
            m_buttonZoomOut.Icon = null;
            m_buttonZoomOut.IconMouseDown = null;
            m_buttonZoomOut.IconMouseOver = null;
            m_buttonZoomOut.Location = new Point(880, 6);
            m_buttonZoomOut.Name = "m_buttonZoomOut";
            m_buttonZoomOut.Orientation = Orientation.Horizontal;
            m_buttonZoomOut.ShowDialogIndicator = false;
            m_buttonZoomOut.ShowSettingsIndicator = false;
            m_buttonZoomOut.Size = new Size(33, 35);
            m_buttonZoomOut.Style = ButtonStyles.Style2;
            m_buttonZoomOut.TabIndex = 4;
            m_buttonZoomOut.TextAntiAlias = false;
            m_buttonZoomOut.TextOffset = 0;
            m_buttonZoomOut.UseVisualStyleBackColor = false;
            m_buttonZoomOut.Click += OnZoomOutClick;
            //
            // m_buttonFitToAll
            //
            m_buttonFitToAll.AdvancedMode = true;
            m_buttonFitToAll.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_buttonFitToAll.AutoCheck = false;
            m_buttonFitToAll.BackColor = Color.Transparent;
            m_buttonFitToAll.BackColorGradient = Color.White;
            m_buttonFitToAll.BorderStyleLeft = BorderStyles.NoBorder;
            m_buttonFitToAll.BorderStyleRight = BorderStyles.NoBorder;
            m_buttonFitToAll.BottomColorGradient = Color.Empty;
            m_buttonFitToAll.Checked = false;
            m_buttonFitToAll.DarkShadeColor = Color.Transparent;
            m_buttonFitToAll.Description = "Reset Zoom";
            m_buttonFitToAll.DisabledIcon = null;
            m_buttonFitToAll.ForeColorGradient = Color.Transparent;
            m_buttonFitToAll.Icon = null;
            m_buttonFitToAll.IconMouseDown = null;
            m_buttonFitToAll.IconMouseOver = null;
            m_buttonFitToAll.Location = new Point(913, 6);
            m_buttonFitToAll.Name = "m_buttonFitToAll";
            m_buttonFitToAll.Orientation = Orientation.Horizontal;
            m_buttonFitToAll.ShowDialogIndicator = false;
            m_buttonFitToAll.ShowSettingsIndicator = false;
            m_buttonFitToAll.Size = new Size(33, 35);
            m_buttonFitToAll.Style = ButtonStyles.Style2;
            m_buttonFitToAll.TabIndex = 5;
            m_buttonFitToAll.TextAntiAlias = false;
            m_buttonFitToAll.TextOffset = 0;
            m_buttonFitToAll.UseVisualStyleBackColor = false;
            m_buttonFitToAll.Click += OnFitToAllClick;
            //
            // ApertureConstructorForm
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1424, 747);
            Controls.Add(m_panelPreview);
            Controls.Add(m_splitterTopBottom);
            Controls.Add(m_panelApertureCategories);
            Controls.Add(m_panel2);
            FormBorderStyle = FormBorderStyle.Sizable;
            MinimumSize = new Size(913, 560);
            Name = "ApertureConstructorForm";
            Text = "Door/Window Assistant";
            KeyDown += ApertureConstructorForm_KeyDown;
            Controls.SetChildIndex(m_panel2, 0);
            Controls.SetChildIndex(m_panelApertureCategories, 0);
            Controls.SetChildIndex(m_splitterTopBottom, 0);
            Controls.SetChildIndex(m_panelPreview, 0);
            m_panel2.ResumeLayout(false);
            m_tabControl.ResumeLayout(false);
            m_panelApertureCategories.ResumeLayout(false);
            m_panelAperturesList.ResumeLayout(false);
            m_panelTreeTools.ResumeLayout(false);
            m_panelPreview.ResumeLayout(false);
            ResumeLayout(false);
        }

        private void CreateAperture2DView()
        {
            // Created once; later calls keep the same view and panel.
            if (m_aperture2DView != null)
                return;

            m_aperture2DView = new DoorWindowView
            {
                AutoSize = true,
                Dock = DockStyle.Fill,
                Location = new Point(0, 0),
                Name = "m_aperture2DView",
                TabIndex = 0
            };

            // The panel scrolls when the view inside it is larger than the preview area.
            m_aperture2DPanel = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            m_aperture2DPanel.Controls.Add(m_aperture2DView);
        }

        private void DisposePreviews()
        {
            DisposeAperturePreviewControl();
        }

        private void DisposeAperturePreviewControl()
        {
            if (m_aperturePreview == null)
                return;

            // The control is removed from the panel before disposal and then set to null, so a
            // second call returns early and the null-conditional preview calls elsewhere do
            // nothing.
            m_panelPreview.Controls.Remove(m_aperturePreview);
            m_aperturePreview.Dispose();
            m_aperturePreview = null;
        }

        private void CreateAperturePreviewControl()
        {
            if (m_aperturePreview != null)
                return;

            // Built once per form. The camera starts at 250, the distance that fit-to-all returns
            // to, and the preview is started with nothing to display until an aperture is shown.
            var preview = new Preview3DControl(true);
            ((IViewer3D)preview).SetCameraDistance(250f);
            preview.Dock = DockStyle.Fill;
            preview.Location = new Point(0, 0);
            ((IViewer3D)preview).SetCameraMode(IViewer3D.CameraMode.ApertureMode);
            preview.Name = "m_aperture3DPreview";
            preview.Size = new Size(286, 278);
            preview.TabIndex = 0;
            preview.BackColor = Color.White;
            m_aperturePreview = preview;

            m_panelPreview.Controls.Add(m_aperturePreview);

            ((IViewer3D)m_aperturePreview).SetDisplayObject(null);
            ((IViewer3D)m_aperturePreview).Start();
        }

        private void RefreshLivingWall(Object3D aperture, bool isVisibleConstructor, OpeningType openingType)
        {
            // Living-wall commands are called through OperationManager by signature string. If the
            // show command is not registered, the method does nothing.
            if (!OperationManager.Exist(@"void LivingWall::ShowDoorWindow(Object3D,bool,ApertureTypes)"))
                return;

            var visibleLivingWall = (bool) OperationManager.Execute(@"bool LivingWall::IsVisible(void)", null);

            // Hidden and requested: the wall is started with this form as parent and then shows
            // the geometry. Visible: the geometry is shown whether or not it was requested. Hidden
            // and not requested, as with the 1:1 toggle: nothing happens.
            if (!visibleLivingWall && isVisibleConstructor) 
                OperationManager.Execute(@"void LivingWall::Start(Form parent)", this);

            if (visibleLivingWall || isVisibleConstructor)
                OperationManager.Execute(@"void LivingWall::ShowDoorWindow(Object3D,bool,ApertureTypes)", aperture, OneToOneMode, openingType);
        }

        private bool CheckIfLivingWallIsVisible()
        {
            // When the add-on with this id is not registered, the visibility query is not run and
            // the result is false.
            return AddOnsManager.IsAddonRegistered(10000012u) &&
                                                   (bool)OperationManager.Execute(@"bool LivingWall::IsVisible(void)", null);
        }

        public void ActivateLivingWallSelectMode()
        {
            if (!CheckIfLivingWallIsVisible())
                return;

            // Runs when the dialog is hidden, from OnVisibleChanged, and only with a visible
            // living wall and a registered toolbar command.
            if ( OperationManager.Exist( @"void LivingWall::SetSelectetModeInToolBar(void)" ) ) 
                OperationManager.Execute( @"void LivingWall::SetSelectetModeInToolBar(void)" );
        }

        private static string TranslateName( string tag )
        {
            // Tags are matched after upper-casing with the invariant culture, so "Sliding" and
            // "sliding" both match SLIDING.
            switch (tag.ToUpper(CultureInfo.InvariantCulture))
            {
                case "DOORS":
                    return LevelStrings.APERTURES_TREE_VIEW_DOORS;
                case "WINDOWS":
                    return LevelStrings.APERTURES_TREE_VIEW_WINDOWS;
                case "CUSTOM":
                    return LevelStrings.APERTURES_TREE_VIEW_CUSTOM;
                case "SLIDING":
                    return LevelStrings.APERTURES_TREE_VIEW_SLIDING_DOORS;
                case "PVC":
                    return LevelStrings.APERTURES_TREE_VIEW_PLASTIC_WINDOWS;
                case "WOODEN":
                    return LevelStrings.APERTURES_TREE_VIEW_WOODEN_WINDOWS;
                case "BALCONY":
                    return LevelStrings.APERTURES_TREE_VIEW_BALCONY_DOORS;
                case "ROOF":
                    return LevelStrings.APERTURES_TREE_VIEW_ROOF_WINDOWS;
            }
            // Any other folder name is shown as it stands.
            return tag;
        }

        
        private void OnFolderTreeAfterSelect(object sender, EventArgs e)
        {
            var selectedNode = m_apertureTypesControl.SelectedNode;
            if (selectedNode == null)
                return;

            // Delete stays disabled until SelectItem loads a library wrapper.
            m_buttonDeleteFromLibrary.Enabled = false;
            var iIndex = selectedNode.Index;

            // Top-level nodes are handled by position. Index 0 lists its folder's png apertures
            // and then the door and window items under it, index 1 the door catalog and index 2
            // the window catalog. Any other top-level index changes nothing.
            if (selectedNode.Parent == null)
            {
                switch (iIndex)
                {
                    case 0:
                        DoNodeSelection(selectedNode);

                        var sFolder0 = selectedNode.Tag as string;
                        if (sFolder0 != null)
                        {
                            UpdateListView(sFolder0, OpeningType.Door);
                            UpdateListView(sFolder0, OpeningType.Window);
                        }
                        break;
                    case 1:
                        UpdateListViewByType();
                        break;
                    case 2:
                        UpdateListViewByInsideOutside();
                        break;
                }
            }
            else
            {
                DoNodeSelection(selectedNode);

                var sFolder = selectedNode.Tag as string;
                if (sFolder != null)
                {
                    // DoNodeSelection has already cleared the list and attached a thumbnail list.
                    // When no png in the folder produced an aperture, the list is empty and that
                    // image list is replaced by one at the cell size before the loader adds its
                    // images.
                    if (m_listViewApertures.Items.Count == 0)
                    {
                        m_listViewApertures.LargeImageList = new ImageList
                        {
                            ColorDepth = ColorDepth.Depth32Bit,
                            ImageSize = m_leftListViewCellSize,
                        };
                    }
                    UpdateListView(sFolder, OpeningType.Door);
                    UpdateListView(sFolder, OpeningType.Window);
                }
            }
        }

        private void DoNodeSelection( TreeNode treeNode)
        {
            using (new WaitCursor())
            {
                ClearListView();

                // The node's Tag is expected to hold a folder path. Each png in that folder is
                // read both as a thumbnail and as a custom aperture.
                var sFolder = (string)treeNode.Tag;
                var oThumbnails = new ImageList
                {
                    ImageSize = previewImageSize,
                    ColorDepth = ColorDepth.Depth32Bit
                };

                m_listViewApertures.LargeImageList = oThumbnails;
                m_listViewApertures.SmallImageList = oThumbnails;
                m_listViewApertures.View = System.Windows.Forms.View.LargeIcon;

                var oDir = new DirectoryInfo(sFolder);
                foreach (var pngFile in oDir.GetFiles("*.png"))
                {
                    var img = Image.FromFile(pngFile.FullName);
                    oThumbnails.Images.Add(img);

                    var aperture = ApertureShell.ReadCustomAperture(pngFile.FullName);
                    if (aperture != null)
                    {
                        // Count - 1 is the index of the image just added. Images are added even
                        // when a file yields no aperture, so the third png gets index 2 even if
                        // the second produced no item.
                        var li = new ListViewItem(aperture.Name, oThumbnails.Images.Count - 1) { Tag = aperture };
                        m_listViewApertures.Items.Add(li);
                    }
                }
            }
        }

        #region filling list (types,custom)

        private static ApertureWrapper ReadCustomAperture(string filePath)
        {
            var loadAperture = ConstructiveApertureSerializer.Instance.LoadAperture(filePath);
            return new ApertureWrapper(loadAperture, loadAperture.Name, string.Empty);
        }

        private void ClearListView()
        {
            m_listViewApertures.Clear();
        }

        private void UpdateListViewByType()
        {
            ClearListView();
            // Only the Doors folder is used. Its loaded items go first, then the catalog's door
            // types are appended, each tagged with its ApertureTypes value so that SelectItem
            // builds a new aperture of that type.
            var path = AllUsersDataPaths.AperturesDirectoryPath + @"\Doors";
            var oImageList = new ImageList { ImageSize = m_leftListViewCellSize, ColorDepth = ColorDepth.Depth32Bit };

            m_listViewApertures.LargeImageList = oImageList;
            m_listViewApertures.SmallImageList = oImageList;
            m_listViewApertures.View = System.Windows.Forms.View.LargeIcon;

            // UpdateListView adds its images to LargeImageList, which the lines above have just
            // attached.
            UpdateListView(path, OpeningType.Door);

            foreach (var (apertureType, name, thumbnail) in ApertureCatalog.GetDoorApertureItems(path))
            {
                oImageList.Images.Add(LoadImage(thumbnail));
                var li = new ListViewItem(name, oImageList.Images.Count - 1) { Tag = apertureType };
                m_listViewApertures.Items.Add(li);
            }
        }

        private void UpdateListView(string path, OpeningType openingType)
        {
            // Expects LargeImageList to be attached already, since every item's image is added to
            // it; every caller shown sets one first.
            var list = ApertureLoader.LoadApertureItems(path, openingType);

            foreach (var item in list)
            {
                if (item.Item1 != null)
                {
                    m_listViewApertures.LargeImageList.Images.Add(item.Item1);
                    // The item's image index is the position just added: with four images present,
                    // the new one gets index 4. Items without an image keep the index the loader
                    // gave them.
                    item.Item2.ImageIndex = m_listViewApertures.LargeImageList.Images.Count - 1;
                }
                
                if (item.Item2.Tag is ConstructiveAperture aperture)
                    SetCustomApertureAttributes(aperture);

                // Inserting at 0 puts loaded items above everything already listed and reverses
                // the loader's order, so A, B, C shows as C, B, A. Window items loaded after door
                // items end up above them.
                m_listViewApertures.Items.Insert(0, item.Item2);
            }
        }

        private void UpdateListViewByInsideOutside()
        {
            ClearListView();
            var path = AllUsersDataPaths.AperturesDirectoryPath + @"\Windows";
            var imageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = m_leftListViewCellSize };

            m_listViewApertures.LargeImageList = imageList;
            m_listViewApertures.SmallImageList = imageList;
            m_listViewApertures.View = System.Windows.Forms.View.LargeIcon;

            UpdateListView(path, OpeningType.Window);

            foreach (var (apertureType, name, thumbnail) in ApertureCatalog.GetWindowApertureItems(path))
            {
                imageList.Images.Add(LoadImage(thumbnail));

                var li = new ListViewItem(name, imageList.Images.Count - 1) { Tag = apertureType };
                m_listViewApertures.Items.Add(li);
            }
        }

        private static Image LoadImage(string folder, string fileName)
        {
            return LoadImage(folder + @"\" + fileName);
        }

        #endregion filling list (types,custom)

        /// <summary>
        /// When the aperture is a window, sets its mounting height to the default window mounting height.
        /// </summary>
        /// <param name="constructiveAperture"></param>
        private void SetCustomApertureAttributes(ConstructiveAperture constructiveAperture)
        {
            var apertureType = constructiveAperture.OpeningType;
            if (apertureType != OpeningType.Window)
                return;

            // This runs for each constructive window as it is listed, so the height loaded from
            // its file is replaced before the item can be selected.
            constructiveAperture.MountingHeight = ApertureConstructor.DefaultWindowMountingHeight;
        }

        /// <summary>
        /// Loads image and returns the default image (NothingFound.png) if exception is rised
        /// </summary>
        private static Image LoadImage(string thumbnail)
        {
            try
            {
                // Any failure to read the file gives the skin's placeholder image instead of an
                // exception, so the list still gets an image at the index it counts on.
                return Image.FromFile(thumbnail);
            }
            catch (Exception)
            {
                return SkinManager.GetImageById(@"NothingFound.png");
            }
        }
        

        #region listview event handlers

        private void OnListViewSelectedItemsChanged(object sender, EventArgs e)
        {
            // Ignores selections made by SelectApertureType, and also multi-selection and
            // deselection.
            if (UpdatingControls)
                return;

            if (m_listViewApertures.SelectedItems.Count != 1)
                return;

            using (new WaitCursor())
            {
                var listViewItem = m_listViewApertures.SelectedItems[0];
                // Delete is disabled here and enabled again by SelectItem only for library
                // wrappers; saving is allowed for any selection.
                m_buttonDeleteFromLibrary.Enabled = false;
                m_buttonSaveToLibrary.Enabled = true;
                SelectItem(listViewItem.Tag, false);
            }
            m_listViewApertures.Focus();
        }

        internal bool SelectItem(object o, bool bSetMode)
        {
            // Accepts a wrapper, a constructive aperture or an ApertureTypes value; anything else,
            // null included, returns false and changes nothing. Wrappers and constructive
            // apertures become the current aperture directly, while a type builds a new aperture.
            // bSetMode makes Mode follow the loaded aperture.
            if (o is ApertureWrapper apertureWrapper)
            {
                if (apertureWrapper.Aperture is ConstructiveAperture cAperture)
                {
                    if (bSetMode)
                        Mode = DetermineModeFromAperture(cAperture);
                    UpdatePreviews(cAperture);
                }
                else
                {
                    UpdatePreviews(apertureWrapper);
                }
                // Only apertures held in wrappers, which come from library files, can be deleted.
                m_buttonDeleteFromLibrary.Enabled = true;
                return true;
            }

            if (o is ConstructiveAperture aperture)
            {
                if (bSetMode)
                    Mode = DetermineModeFromAperture(aperture);
                UpdatePreviews(aperture);
                return true;
            }

            if (o is ApertureTypes)
            {
                UpdatePreviews((ApertureTypes)o, false, bSetMode);
                return true;
            }

            return false;
        }

        public void LoadFromDatabase(ApertureDatabaseObject item)
        {
            object value = null;

            // The extension picks the loader: ".cap" uses the constructive serializer and
            // ".aperture" the aperture serializer. Other paths fall back to the item's type; with
            // type None the value stays null and SelectItem ignores it.
            if (Path.GetExtension(item.Path) == ".cap")
                value = ConstructiveApertureSerializer.Instance.LoadAperture(item.Path);
            else if (IsApertureFile(item))
                value = ApertureSerializer.Instance.LoadAperture(item.Path);
            else if (item.ApertureType != ApertureTypes.None)
                value = item.ApertureType;

            // Mode is set from what was loaded, since bSetMode is true.
            SelectItem(value, true);
        }

        protected internal bool IsApertureFile( ApertureDatabaseObject item )
        {
            return Path.GetExtension( item.Path ) == ".aperture";
        }

        private static Orientation2 DetermineModeFromAperture(Aperture aperture)
        {
            // Only doors give Door; windows and every other opening type give Window.
            switch (aperture.OpeningType)
            {
                case OpeningType.Door:
                    return Orientation2.Door;
                case OpeningType.Window:
                    return Orientation2.Window;
                default:
                    return Orientation2.Window;
            }
        }

        private bool AreTheSameCustomAperture(Aperture first, Aperture second)
        {
            var aperture1 = first as ConstructiveAperture;
            var aperture2 = second as ConstructiveAperture;

            // Two constructive apertures are compared by file name. If one or neither is
            // constructive, the Types are compared, so a constructive and a plain aperture of the
            // same Type count as the same.
            if (aperture1 != null && aperture2 != null)
                return AreTheSameCustomAperture(aperture1, aperture2);

            return (first.Type == second.Type);
        }

        private bool AreTheSameCustomAperture(ConstructiveAperture aperture, ConstructiveAperture aperture2)
        {
            if (aperture == null || aperture2 == null)
                return false;

            if (string.IsNullOrEmpty(aperture.OriginalFileName) || string.IsNullOrEmpty(aperture2.OriginalFileName))
                return false;

            // Folder and extension are ignored and the comparison is case-sensitive:
            // "C:\Lib\Door1.cap" and "D:\Other\Door1.cap" match, while "door1.cap" and "Door1.cap"
            // do not. A missing file name on either side gives false.
            var fileName1 = Path.GetFileNameWithoutExtension(aperture.OriginalFileName);
            var fileName2 = Path.GetFileNameWithoutExtension(aperture2.OriginalFileName);

            if (string.IsNullOrEmpty(fileName1) || string.IsNullOrEmpty(fileName2))
                return false;

            return fileName1.Equals(fileName2);
        }

        #endregion listview event handlers

        private void OnDeleteApertureClick(object sender, EventArgs e)
        {
            if (m_listViewApertures.SelectedItems.Count != 1)
                return;

            var selectedListViewItem = m_listViewApertures.SelectedItems[0];
            // The path comes from the wrapper or from a string tag. Type and constructive tags
            // give a null path, so nothing is deleted and no error is shown.
            var filePath = string.Empty;
            var wrapper = selectedListViewItem.Tag as ApertureWrapper;
            if (wrapper != null)
                filePath = wrapper.FullPath;

            if (string.IsNullOrEmpty(filePath))
                filePath = selectedListViewItem.Tag as string;

            // A failed delete shows an error; the list is reloaded either way.
            if (filePath != null && !ApertureSerializer.Instance.DeleteAperture(filePath))
                PritezaMessageBox.Show(LevelStrings.ERROR_DELETING_APERTURE);

            OnFolderTreeAfterSelect(null, EventArgs.Empty);
        }

        private void OnListViewApertures_DoubleClick(object sender, EventArgs e)
        {
            // The double-click is passed to OnOkClick with the same sender and arguments.
            OnOkClick(sender, e);
        }

        /// <summary>
        /// Reloads the selected constructive aperture from its file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRefreshConstructiveApertureClick(object sender, EventArgs e)
        {
            if (m_listViewApertures.SelectedItems.Count == 0)
                return;

            var aperture = m_listViewApertures.SelectedItems[0].Tag as ConstructiveAperture;
            if (aperture == null || string.IsNullOrWhiteSpace(aperture.OriginalFileName))
                return;

            // The file is read again, and the result becomes the current aperture through
            // ShowAperture, with pages and previews rebuilt.
            var reloadedAperture = ConstructiveApertureSerializer.Instance.LoadAperture(aperture.OriginalFileName);
            UpdatePreviews(reloadedAperture);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            m_listViewApertures.Focus();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Hiding the dialog returns a visible living wall to its selection mode.
            if (!Visible)
                ActivateLivingWallSelectMode();
        }

        private void OnZoomInClick(object sender, EventArgs e)
        {
            // The view exists here, since the zoom buttons become visible only after
            // Show2DView(true) has created it.
            m_aperture2DView.ZoomIn();
        }

        private void OnZoomOutClick(object sender, EventArgs e)
        {
            m_aperture2DView.ZoomOut();
        }

        private void m_buttonSnap_Click(object sender, EventArgs e)
        {
            // Snap starts checked. The button and the view's snapping setting are toggled
            // together, so they stay in step.
            m_buttonSnap.Checked = !m_buttonSnap.Checked;
            m_aperture2DView.SetSnappingEnabled(m_buttonSnap.Checked);
        }

        private void ApertureConstructorForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Until the 2D view is first created, this does nothing.
                m_aperture2DView?.DeleteSelectedDoorWindow();
            }
        }
    }
}

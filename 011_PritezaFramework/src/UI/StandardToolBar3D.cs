/*
 * Builds and drives the button strip along the bottom of the 3D view. It is a one-row table of
 * skinned buttons whose visibility, enabled state, icons and labels follow the current work mode,
 * view mode, selection and user settings. The constructor and InitializeComponent create the
 * controls and menus. InitForm subscribes to manager and selection events, which mostly funnel
 * into UpdateToolBar, and that method ends in UpdateButtonSizes, which picks labelled or icon-only
 * widths from the space available. Clicks forward named operations to the operation manager or
 * write user settings. The shared m_isInternalCheck flag stops Checked changes made by code from
 * feeding back into settings or locate-parameter events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Viewpoints;
using Priteza.Datamodel.Priteza.Datamodel.Viewpoints;
using static Priteza.Framework.Forms.CommonForms;
using Priteza.Framework.HiddenElements;
using Priteza.Framework.Rendering;
using Priteza.Framework.Settings;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Framework.UI;
using Priteza.Framework.UI.ToolBars;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Messages;
using Priteza.Framework.Util;
using Priteza.Framework.Util.ViewPoint;
using Priteza.Geom3D;
using Priteza.Framework.Edition;

namespace Priteza.Framework.UI
{
    public class StandardToolBar3D : PritezaPanelForm
    {
        /// <summary>
        /// Cached by InitSkinResources so the animate and fly-around buttons can switch between
        /// their idle icon and the shared stop icon without another skin lookup.
        /// </summary>
        private Icon m_buttonAnimateIcon;
        /// <summary>
        /// Stop icon shared by both animation buttons; UpdateAnimateButton(true) and
        /// UpdateFlyAroundRoomButton(true) put it in place of the idle icon.
        /// </summary>
        private Icon m_buttonStopAnimationIcon;
        private Icon m_buttonFlyAroundRoomIcon;
        

        #region private readonly fields
  
        /// <summary>
        /// Its Checked state is reloaded from user settings each time the auto-hide walls
        /// right-click menu opens, and its click handler stores the negation of that state.
        /// </summary>
        private readonly ToolStripMenuItem m_menuItemHideSani;
        private readonly ToolStripMenuItem m_menuItemHideMurals;
        /// <summary>
        /// Right-click menu of the auto-hide walls button; InitControls fills it with the two "hide
        /// connected" items.
        /// </summary>
        private readonly ContextMenuStrip m_contextMenuHideSani;
        /// <summary>
        /// The two zoom items show opposite values of one boolean setting; which setting depends on
        /// the work mode when the menu opens.
        /// </summary>
        private readonly ToolStripMenuItem m_menuItemZoomAndChangeViewpoint;
        private readonly ToolStripMenuItem m_menuItemZoomAndMoveToCenter;
        private readonly ContextMenuStrip m_contextMenuZoom;
       
        /// <summary>
        /// Floating panel with the Ctrl, Alt and Shift snap buttons and a snap distance control.
        /// The constructor adds it to Controls, and ShowLocateParamsPanel positions and shows it.
        /// The three buttons are kept mutually exclusive by their CheckedChanged handlers.
        /// </summary>
        private readonly LocateParamsControl m_locateParamsControl;
        /// <summary>
        /// True only while the 3D place tool is both active and editable; IsEditButtonVisible reads
        /// it in aperture mode and OnPlaceTool3DStateChanged uses it to disable align and
        /// zoom-to-selection.
        /// </summary>
        private bool m_isPlaceTool3DActive;

        /// <summary>
        /// Holds exactly two items in a fixed order: index 0 shows all hidden items, index 1 the
        /// last hidden one. OnHideObjectRightButtonClicked rewrites their text by index, so that
        /// order must be kept.
        /// </summary>
        private readonly ContextMenuStrip m_contextHideObjects;
        #endregion

        #region private fields
        /// <summary>
        /// Rebuilt from the document's viewpoints each time the viewpoints button opens it, and
        /// emptied when the main document closes.
        /// </summary>
        private readonly ContextMenuStrip m_contextMenuViewpoints;
        private readonly ContextMenuStrip m_contextMenuSaveMedia;
        private readonly ContextMenuStrip m_contextMenuSwitchLight;
        /// <summary>
        /// Decides whether the next animate click starts or stops animation; UpdateAnimateButton
        /// also resets it on every toolbar refresh.
        /// </summary>
        private bool m_animationEnabled;
        /// <summary>
        /// Set while code changes Checked states or values itself. The CheckedChanged and
        /// ValueChanged handlers return early while it is set, so programmatic changes don't write
        /// settings back or raise the locate-parameter events.
        /// </summary>
        private bool m_isInternalCheck;
        /// <summary>
        /// Starts at 40 and is DPI-compensated once in InitForm. It is the horizontal inset on each
        /// side of the parent: with a value of 40 and a parent 1000 wide, the toolbar starts 40
        /// pixels in and is 920 wide.
        /// </summary>
        private int m_height = 40;
        /// <summary>
        /// Full-label widths keyed by the designer Name of each button (such as "m_buttonTopVp"),
        /// not by field name; GetButtonWidth falls back to the default width for names not listed.
        /// </summary>
        private Dictionary<string, int> m_buttonWidthDictionary;
        /// <summary>
        /// Set when a single modifier key is reported, so that the following release (Keys.None) is
        /// handled once to clear the snap buttons; a release without such a press is ignored.
        /// </summary>
        private bool m_prevWasShiftUp;
        /// <summary>
        /// Modes stored by CheckViewpointsButton. While set, a viewpoints click restores these
        /// modes instead of opening the menu. A work mode change clears it; a view mode change only
        /// unchecks the button.
        /// </summary>
        private Tuple<SidePanelWorkModes, WorkModes, ViewModes> m_viewpointsSettings;
        private ToolStripMenuItem m_menuItemAnimate;
        private ToolStripMenuItem m_menuItemFly360;
        private ToolStripMenuItem m_menuItemPanarama;
        private ToolStripSeparator m_separator;
        private ToolStripMenuItem m_menuItemFastPhotoTuning;
        private ToolStripMenuItem m_menuItemPhotoTuning;
        private ToolStripMenuItem m_menuItemRenderingQueue;
        /// <summary>
        /// Set for the duration of the save-media and photo-tuning menu actions; OnUltraFrame
        /// ignores clicks while it is set.
        /// </summary>
        private bool m_controlDown;
        private ToolStripMenuItem m_menuItemSwitchOnlyLight;
        private ToolStripMenuItem m_menuItemSwitchEnvironmentLight;
        private IContainer m_components;
        /// <summary>
        /// A checkable button despite its name. Checking it opens the visualization settings popup,
        /// and right-clicking it toggles the visualization effects setting.
        /// </summary>
        private Skin.Controls.AdvancedButton panelVisSettings;
        private Skin.Controls.AdvancedButton btnZoomApply;
        private Skin.Controls.AdvancedButton btnZoomWindow;
        private TableLayoutPanel m_tableLayoutPanel;
        private Skin.Controls.AdvancedButton btnCenterVp;
        private Skin.Controls.VerticalSeparator verticalSeparator1;
        private Skin.Controls.AdvancedButton btnTopVp;
        private Skin.Controls.AdvancedButton btnSnapping;
        private Skin.Controls.AdvancedButton btnAlignToCenter;
        private Skin.Controls.AdvancedButton btnShowIn2D;
        private Skin.Controls.VerticalSeparator verticalSeparator2;
        private Skin.Controls.AdvancedButton btnHighlightSelection;
        private Skin.Controls.AdvancedButton btnEdit;
        private Skin.Controls.VerticalSeparator verticalSeparator3;
        private Skin.Controls.AdvancedButton btnViewpoints;
        private Skin.Controls.AdvancedButton btnFreePosition;
        private Skin.Controls.AdvancedButton btnHideObject;
        private Skin.Controls.AdvancedButton btnAnimate;
        private Skin.Controls.AdvancedButton btnAutoHideWalls;
        private Skin.Controls.AdvancedButton btnLayers;
        private Skin.Controls.AdvancedButton btnFlyAroundRoom;
        private Skin.Controls.AdvancedButton btnUltraFrame;
        private Skin.Controls.AdvancedButton btnSwitchLight;


        #endregion
        /// <summary>
        /// Creates the context menus and the hide and zoom menu items before InitializeComponent.
        /// Anything that reads button fields or their Names comes after it, such as the width
        /// dictionary and the save-media items.
        /// </summary>
        public StandardToolBar3D()
        {
            m_contextMenuViewpoints = new ContextMenuStrip();
            m_contextMenuViewpoints.Name = "m_contextMenuViewpoints";

            m_contextMenuSaveMedia = new ContextMenuStrip();
            m_contextMenuSaveMedia.Name = "m_contextMenuSaveMedia";
            m_contextMenuSwitchLight = new ContextMenuStrip();
            m_contextMenuSwitchLight.Name = "m_contextMenuSwitchLight";

            m_contextHideObjects = new ContextMenuStrip();
            m_contextHideObjects.Name = "m_contextHideObjects";


            m_contextMenuHideSani = new ContextMenuStrip();
            m_contextMenuHideSani.Name = "m_contextMenuHideSani";

            // Each item is given its click handler here; its Text is set again by
            // InitMenuItemsName whenever the language changes.
            m_menuItemHideSani = new AdvancedToolStripMenuItem(FrameworkStrings.HIDE_CONNECTED_SANI, null, OnMenuItemSaniHideClick);
            m_menuItemHideSani.Name = "m_menuItemHideSani";

            m_menuItemHideMurals = new AdvancedToolStripMenuItem(FrameworkStrings.HIDE_CONNECTED_MURALS, null, OnMenuItemMuralsHideClick);
            m_menuItemHideMurals.Name = "m_menuItemHideMurals";

            m_contextMenuZoom = new ContextMenuStrip();
            m_contextMenuZoom.Name = "m_contextMenuZoom";

            m_menuItemZoomAndChangeViewpoint = new AdvancedToolStripMenuItem(FrameworkStrings.ZOOM_AND_CHANGE_VIEWPOINT, null, OnMenuItemZoomAndChangeViewpointClick);
            m_menuItemZoomAndChangeViewpoint.Name = "m_menuItemZoomAndChangeViewpoint";

            m_menuItemZoomAndMoveToCenter = new AdvancedToolStripMenuItem(FrameworkStrings.ZOOM_AND_MOVE_TO_CENTER, null, OnMenuItemZoomAndMoveClick);
            m_menuItemZoomAndMoveToCenter.Name = "m_menuItemZoomAndMoveToCenter";

            // Creates the buttons and the table layout; every later line that touches a btn field
            // depends on this call.
            InitializeComponent();

            m_locateParamsControl = new LocateParamsControl();
            // The panel's buttons and distance control report back through these handlers, which
            // translate them into the public locate properties and events.
            m_locateParamsControl.CtrlButton.CheckedChanged += OnSnapCtrlButtonCheckedChanged;
            m_locateParamsControl.AltButton.CheckedChanged += OnSnapAltButtonCheckedChanged;
            m_locateParamsControl.ShiftButton.CheckedChanged += OnSnapShiftButtonCheckedChanged;
            m_locateParamsControl.SnapDistanceControl.ValueChanged += OnObjectToObjectSnapDistanceValueChanged;
            
            // Both fullscreen and consultation mode changes go to the same handler, which only
            // unchecks the layers and visualization buttons.
            Get.UIManager.ChangeFullscreenViewModeEvent += OnSwitchToFullscreenView;
            Get.UIManager.ChangeConsultationModeEvent += OnSwitchToFullscreenView;
            // The panel is added as a child here but only shown where ShowLocateParamsPanel places
            // it.
            Controls.Add(m_locateParamsControl);
            // Must run after InitializeComponent, since the dictionary keys are the Names the
            // designer code assigns.
            InitButtonWidthDictionary();
            // Despite the field name, this item saves a picture; the field named for video saves a
            // video, and the one named for panorama opens the panorama render form.
            m_menuItemAnimate = new AdvancedToolStripMenuItem(FrameworkStrings.SAVE_PICTURE + "...", null, OnSavePictureClick);
            m_menuItemAnimate.Name = "m_menuItemSavePicture";
            m_menuItemFly360 = new AdvancedToolStripMenuItem(FrameworkStrings.SAVE_VIDEO + "...", null, OnSaveVideoClick);
            m_menuItemFly360.Name = "m_menuItemSaveVideo";
            m_menuItemPanarama = new AdvancedToolStripMenuItem(FrameworkStrings.SAVE_PANORAMA + "...", null, OnPhotoTuningRenderFullSize);
            m_menuItemPanarama.Name = "m_menuItemSavePanorama";
            m_separator = new ToolStripSeparator();
            m_menuItemFastPhotoTuning = new AdvancedToolStripMenuItem(FrameworkStrings.PHOTOTUNING_FAST, null, OnMenuItemFastPhotoTuning);
            m_menuItemFastPhotoTuning.Name = "m_menuItemFastPhotoTuning";
            // ShortcutKeyDisplayString only shows the text beside the item; it does not bind the
            // key to the item.
            m_menuItemFastPhotoTuning.ShortcutKeyDisplayString = @"Ctrl+F10";
            m_menuItemPhotoTuning = new AdvancedToolStripMenuItem(FrameworkStrings.MATERIAL_CATEGORY_PHOTOTUNING + "...", null, OnMenuItemPhotoTuning);
            m_menuItemPhotoTuning.Name = "m_menuItemPhotoTuning";
            m_menuItemPhotoTuning.ShortcutKeyDisplayString = @"F10";
            m_menuItemRenderingQueue = new AdvancedToolStripMenuItem(FrameworkStrings.RENDERING_QUEUE + "...", null, OnMenuItemRenderingQueue);
            m_menuItemRenderingQueue.Name = "m_menuItemRenderingQueue";

            m_menuItemSwitchOnlyLight = new AdvancedToolStripMenuItem(FrameworkStrings.LIGHTING_MODE_NIGHTLIGHT, null, OnMenuItemNightLight);
            m_menuItemSwitchOnlyLight.Name = "m_menuItemInsideLight";

            m_menuItemSwitchEnvironmentLight = new AdvancedToolStripMenuItem(FrameworkStrings.LIGHTING_MODE_DAYLIGHT, null, OnMenuItemSunlight);
            m_menuItemSwitchEnvironmentLight.Name = "m_menuItemSunLight";
        }

        /// <summary>
        /// Runs after construction. It sets up button state and menus, subscribes to managers and
        /// to every current-selection change, and compensates the inset height for DPI. Selection
        /// changes all route to UpdateToolBar, which returns at once while the toolbar is hidden or
        /// the view is not a 3D or output-picture view.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();
            InitControls();
            InitMenuItemsName();
            Get.EditionManager.EditionLoadedEvent += OnEditionLoaded;
            Get.UIManager.PlaceTool3DStateChanged += OnPlaceTool3DStateChanged;
            Get.PritezaSettings.SettingChanged += OnUserSettingsChanged;
            Get.UIManager.WorkModeChanged += OnWorkModeChange;
            Priteza.Datamodel.Document.Updator.CurMural.Change += UpdateToolBar;
            Priteza.Datamodel.Document.Updator.CurRoomObject.Change += UpdateToolBar;
            Priteza.Datamodel.Document.Updator.CurEdge.Change += UpdateToolBar;
            Priteza.Datamodel.Document.Updator.CurRegion.Change += UpdateToolBar;
            Priteza.Datamodel.Document.Updator.CurAperture.Change += UpdateToolBar;
            Priteza.Datamodel.Document.Updator.CurWall.Change += UpdateToolBar;
            Get.UIManager.ViewModeChanged += OnViewModeChanged;
            Get.DocumentManager.OnClosedMainDocument += OnMainDocumentClosed;
            Get.UIManager.ChangeLanguageEvent += OnChangeLanguage;

            // Done here and not in the constructor, so GetFormLocation and GetWidth use the raw
            // value of 40 if called before InitForm.
            m_height = DpiCompensateHelper.CompensateDpi(m_height);

            // Lite mode hides these two buttons once here; UpdateToolBar also keeps the layers
            // button hidden in lite mode on each refresh.
            if (Get.UIManager.IsLiteMode)
            {
                panelVisSettings.Visible = false;
                btnLayers.Visible = false;
            }

        }

        private void OnChangeLanguage()
        {
            InitMenuItemsName();
        }

        /// <summary>
        /// Loads every button icon at 24 pixels from the skin and sets the lighting menu and button
        /// to match the document's current lighting mode. The two stop and idle animation icons are
        /// stored in fields for later swaps.
        /// </summary>
        protected override void InitSkinResources()
        {
            base.InitSkinResources();
            Get.SkinManager.Skin.ProcessControlHirerarchy(this, new List<Type>());

            btnZoomApply.Icon = Get.SkinManager.GetIconById("Main\\ZoomToSelected.ico", 24);
            btnZoomWindow.Icon = Get.SkinManager.GetIconById("Main\\Zooming_24.ico", 24);
            btnTopVp.Icon = Get.SkinManager.GetIconById("Main\\TopViewpoint.ico", 24);
            btnCenterVp.Icon = Get.SkinManager.GetIconById("Main\\CenterViewpoint.ico", 24);
            btnSnapping.Icon = Get.SkinManager.GetIconById("Main\\magnet.ico", 24);
            btnAlignToCenter.Icon = Get.SkinManager.GetIconById("Main\\AlignCenter.ico", 24);
            btnEdit.Icon = Get.SkinManager.GetIconById("Main\\Edit.ico", 24);
            btnHighlightSelection.Icon = Get.SkinManager.GetIconById("Main\\HighligtSelection.ico", 24);
            btnFreePosition.Icon = Get.SkinManager.GetIconById("Main\\FreeMove.ico", 24);
            btnShowIn2D.Icon = Get.SkinManager.GetIconById("Main\\2D.ico", 24);
            btnViewpoints.Icon = Get.SkinManager.GetIconById("Main\\Viewpoints.ico", 24);
            m_buttonAnimateIcon = Get.SkinManager.GetIconById("Main\\AnimationPlay.ico", 24);
            btnAnimate.Icon = m_buttonAnimateIcon;
            m_buttonFlyAroundRoomIcon = Get.SkinManager.GetIconById("Main\\Animation360.ico", 24);
            btnFlyAroundRoom.Icon = m_buttonFlyAroundRoomIcon;
            btnHideObject.Icon = Get.SkinManager.GetIconById("Main\\HideObject.ico", 24);
            btnAutoHideWalls.Icon = Get.SkinManager.GetIconById("Main\\AutoHideWalls.ico", 24);
            btnLayers.Icon = Get.SkinManager.GetIconById("Main\\DrawingLayers.ico", 24);
            btnUltraFrame.Icon = Get.SkinManager.GetIconById("Main\\UltraFrame.ico", 24);

            // Both items stay unchecked when the current lighting mode is neither night light nor
            // daylight.
            m_menuItemSwitchOnlyLight.Checked = Get.Document.CurrentLightingMode.Type == Datamodel.Architect.Lights.LightingModeTypes.Nightlight;
            m_menuItemSwitchEnvironmentLight.Checked = Get.Document.CurrentLightingMode.Type == Datamodel.Architect.Lights.LightingModeTypes.Daylight;
            
            // Any lighting type other than daylight gets the inside-light icon.
            btnSwitchLight.Icon = 
                Get.Document.CurrentLightingMode.Type == LightingModeTypes.Daylight ?
                Get.SkinManager.GetIconById("Main\\Sunlight_2D_24.ico", 24) :
                Get.SkinManager.GetIconById("Main\\InsideLight_2D_24.ico", 24);

            m_buttonStopAnimationIcon = Get.SkinManager.GetIconById("Main\\AnimationStop.ico", 24);
            // Menu items take bitmaps, so each skin icon is converted with ToBitmap.
            m_menuItemAnimate.Image = Get.SkinManager.GetIconById("Main\\UltraFrame.ico", 24).ToBitmap();
            m_menuItemFly360.Image = Get.SkinManager.GetIconById("Main\\saveVideo.ico", 24).ToBitmap();
            m_menuItemPanarama.Image = Get.SkinManager.GetIconById("Main\\Panorama.ico", 24).ToBitmap();
            m_menuItemFastPhotoTuning.Image = Get.SkinManager.GetIconById("Main\\FastPhotoTuning_24.ico", 24).ToBitmap();
            m_menuItemPhotoTuning.Image = Get.SkinManager.GetIconById("Main\\PhotoTuning.ico", 24).ToBitmap();
            m_menuItemRenderingQueue.Image = Get.SkinManager.GetIconById("Main\\Rendering_Queue.ico", 24).ToBitmap();

            m_menuItemSwitchOnlyLight.Image = Get.SkinManager.GetIconById("Main\\InsideLight_2D_24.ico", 24).ToBitmap();
            m_menuItemSwitchEnvironmentLight.Image = Get.SkinManager.GetIconById("Main\\Sunlight_2D_24.ico", 24).ToBitmap();
        }

        /// <summary>
        /// Sets the hover descriptions from localized strings. UpdateAnimateButton and
        /// UpdateWallVisibilityButton later overwrite the descriptions of the animate and hide
        /// buttons depending on state.
        /// </summary>
        private void InitTooltipTexts()
        {
            btnLayers.Description = FrameworkStrings.DRAWING_LAYERS;
            btnEdit.Description = FrameworkStrings.EDIT;
            btnAlignToCenter.Description = FrameworkStrings.ALIGN_TO_CENTER;
            btnFlyAroundRoom.Description = FrameworkStrings.FLY_AROUND_ROOM;
            btnAutoHideWalls.Description = FrameworkStrings.HIDE_WALL_AND_CEILING_AUTOMATICALLY;
            btnZoomApply.Description = FrameworkStrings.ZOOM_TO_SELECTED_OBJECT;
            btnZoomWindow.Description = FrameworkStrings.ZOOM;
            btnSnapping.Description = FrameworkStrings.SNAPPING;
            btnShowIn2D.Description = FrameworkStrings.SHOW_IN_2D;
            btnHighlightSelection.Description = FrameworkStrings.HIGHLIGHT_SELECTION;
            panelVisSettings.Description = FrameworkStrings.VISUALIZATION_EFFECTS;
            btnViewpoints.Description = FrameworkStrings.VIEW_POINTS;
            btnFreePosition.Description = FrameworkStrings.FREE_POSITION;
            btnHideObject.Description = FrameworkStrings.HIDE;
            btnAnimate.Description = FrameworkStrings.ANIMATE;
            btnUltraFrame.Description = FrameworkStrings.SAVE_TO_MEDIA;
            btnSwitchLight.Description = FrameworkStrings.IMPACT_EL_LIGHT;
            btnTopVp.Description = FrameworkStrings.TOP_VIEWPOINT;
            btnCenterVp.Description = FrameworkStrings.CENTER_VIEWPOINT;
        }

        /// <summary>
        /// Clearing also drops the Viewpoint references held in the items' Tag, so the menu keeps
        /// nothing from the closed document.
        /// </summary>
        private void OnMainDocumentClosed()
        {
            ClearViewpointsMenuItems();
        }

        /// <summary>
        /// Unchecking raises the buttons' CheckedChanged handlers, which hide the drawing-layers
        /// and visualization popups.
        /// </summary>
        public void OnSwitchToFullscreenView()
        {
            btnLayers.Checked = false;
            panelVisSettings.Checked = false;
        }
        
        /// <summary>
        /// Unlike a work mode change, this keeps m_viewpointsSettings, so a later
        /// CheckViewpointsButton state can still be restored after the button is unchecked here.
        /// </summary>
        private void OnViewModeChanged(object sender, EventArgs e)
        {
            btnViewpoints.Checked = false;
            UpdateToolBar();
        }
        
        /// <summary>
        /// The flag keeps the highlight and auto-hide CheckedChanged handlers from writing the
        /// just-read settings back; the finally block clears it even if an update throws.
        /// </summary>
        private void OnUserSettingsChanged(object sender, SettingChangedEventArgs settingChangedEventArgs)
        {
            try
            {
                m_isInternalCheck = true;
                UpdateVisualizationEffectsButton();
                btnHighlightSelection.Checked = Get.PritezaSettings.CurrentUserSettings.HighlightSelection;
                UpdateAutoHideButton();
            }
            finally
            {
                m_isInternalCheck = false;
            }
        }

        /// <summary>
        /// Example: active but not editable gives m_isPlaceTool3DActive false, so the edit button
        /// is unchecked and align and zoom-to-selection stay enabled, while zoom window and
        /// visualization settings are disabled because they test isActive alone.
        /// </summary>
        private void OnPlaceTool3DStateChanged(bool isActive, bool isEditable)
        {
            m_isPlaceTool3DActive = isActive && isEditable;
            btnEdit.Visible = IsEditButtonVisible();
            btnEdit.Checked = isActive && isEditable;
            panelVisSettings.Enabled = !isActive;
            btnAlignToCenter.Enabled = !m_isPlaceTool3DActive;
            btnZoomApply.Enabled = !m_isPlaceTool3DActive;
            btnZoomWindow.Enabled = !isActive;
            // While editing with the place tool, show-in-2D stays visible but disabled; the next
            // UpdateShowIn2DButton call recomputes both flags from the work mode.
            if (m_isPlaceTool3DActive)
            {
                btnShowIn2D.Visible = true;
                btnShowIn2D.Enabled = false;
            }
        }
        
        /// <summary>
        /// A newly loaded edition can change the toolbar's width and strings, so the label and
        /// width tier is chosen again.
        /// </summary>
        private void OnEditionLoaded()
        {
            UpdateButtonSizes();
        }

        /// <summary>
        /// Re-applies all localized menu texts and tooltips; called from InitForm and on every
        /// language change.
        /// </summary>
        private void InitMenuItemsName()
        {
            m_menuItemHideSani.Text = FrameworkStrings.HIDE_CONNECTED_SANI;
            m_menuItemHideMurals.Text = FrameworkStrings.HIDE_CONNECTED_MURALS;
            m_menuItemAnimate.Text = FrameworkStrings.SAVE_PICTURE + "...";
            m_menuItemFly360.Text = FrameworkStrings.SAVE_VIDEO + "...";
            m_menuItemFastPhotoTuning.Text = FrameworkStrings.PHOTOTUNING_FAST;
            m_menuItemPanarama.Text = FrameworkStrings.SAVE_PANORAMA + "...";
            m_menuItemPhotoTuning.Text = FrameworkStrings.MATERIAL_CATEGORY_PHOTOTUNING + "...";
            m_menuItemRenderingQueue.Text = FrameworkStrings.RENDERING_QUEUE + "...";
            m_menuItemSwitchOnlyLight.Text = FrameworkStrings.LIGHTING_MODE_NIGHTLIGHT;
            m_menuItemSwitchEnvironmentLight.Text = FrameworkStrings.LIGHTING_MODE_DAYLIGHT;

            InitTooltipTexts();
        }

        /// <summary>
        /// Any visibility change closes the two popups. On becoming visible, the photo-tuning items
        /// and the separator above them are shown only when the customer environment helper allows
        /// them.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            btnLayers.Checked = false;
            panelVisSettings.Checked = false;
            if (Visible)
            {
                bool enable = CustomerEnvironmentHelper.ShowPhotoTuningMenuItems();
                m_menuItemPhotoTuning.Visible = enable;
                m_menuItemRenderingQueue.Visible = enable;
                m_menuItemFastPhotoTuning.Visible = enable;
                m_separator.Visible = enable;
            }
        }

        /// <summary>
        /// A new work mode drops any stored viewpoints restore state and closes the layers popup
        /// before the buttons are recomputed for the new mode.
        /// </summary>
        private void OnWorkModeChange()
        {
            m_viewpointsSettings = null;
            btnViewpoints.Checked = false;
            btnLayers.Checked = false;
            UpdateToolBar();
        }

        #region properties

        /// <summary>
        /// False only while the Ctrl snap button is checked; unchecking Ctrl or any reset through
        /// the Ctrl handler sets it back to true.
        /// </summary>
        public bool KeepCurrentConnector { get; private set; }

        /// <summary>
        /// Starts true and is flipped by each click of the snapping button; it also enables or
        /// disables the snap distance control.
        /// </summary>
        public bool IsSnappingEnabled { get; private set; } = true;

        /// <summary>
        /// Mirrors the free-position button's Checked state and raises LocateParamsChangeEvent when
        /// it changes.
        /// </summary>
        public bool IsPlaceOutsideRoomAllowed { get; private set; }

        /// <summary>
        /// Written by the snap buttons: Ctrl and Shift-off and Alt-off set Horizontal, Shift sets
        /// Vertical, Alt sets Polygonal. Unchecking Ctrl leaves the mode as it was.
        /// </summary>
        public ToolBarTransformationModes TransformationMode { get; set; }

        /// <summary>
        /// Copied from the snap distance control whenever its value changes, outside internal
        /// updates.
        /// </summary>
        public double ObjectToObjectSnapDistance { get; set; }

        #endregion

        /// <summary>
        /// Raised after snapping, free position or any snap button changes the locate properties.
        /// </summary>
        public event EventHandler LocateParamsChangeEvent;

        /// <summary>
        /// Raised only when the snap distance changes.
        /// </summary>
        public event EventHandler LocateParamsWithViewUpdateChanged;

        /// <summary>
        /// Sets the locate defaults, stops every AdvancedButton in the table from taking focus, and
        /// fills the context menus in the order their handlers expect. It ends with the first
        /// UpdateButtonSizes pass.
        /// </summary>
        private void InitControls()
        {
            KeepCurrentConnector = true;
            IsSnappingEnabled = true;
            foreach (var control in m_tableLayoutPanel.Controls)
            {
                var button = control as Skin.Controls.AdvancedButton;
                if (button != null)
                {
                    button.CanFocus = false;
                }
            }

            btnHighlightSelection.Checked = Get.PritezaSettings.CurrentUserSettings.HighlightSelection;
            UpdateButtonSizes();

            // Show-all is added first and show-last second; OnHideObjectRightButtonClicked relies
            // on these positions.
            var showAllHiddenMenuItem = new AdvancedToolStripMenuItem(FrameworkStrings.SHOW_All_HIDDEN_OBJECTS, null, OnMenuItemAllHideObjectsClick);
            showAllHiddenMenuItem.Name = "showAllHidenObjMenuItem";
            m_contextHideObjects.Items.Add(showAllHiddenMenuItem);
            var showLastHiddenMenuItem = new AdvancedToolStripMenuItem(FrameworkStrings.SHOW_LAST_HIDDEN_OBJECT, null, OnMenuItemLastHideObjectsClick);
            showLastHiddenMenuItem.Name = "showLastHidenObjMenuItem";
            m_contextHideObjects.Items.Add(showLastHiddenMenuItem);
            ContextMenuRenderer.SetContextMenuStyle(m_contextHideObjects);

            m_contextMenuHideSani.Items.Add(m_menuItemHideSani);
            m_contextMenuHideSani.Items.Add(m_menuItemHideMurals);
            ContextMenuRenderer.SetContextMenuStyle(m_contextMenuHideSani);

            m_contextMenuZoom.Items.Add(m_menuItemZoomAndChangeViewpoint);
            m_contextMenuZoom.Items.Add(m_menuItemZoomAndMoveToCenter);
            ContextMenuRenderer.SetContextMenuStyle(m_contextMenuZoom);

            m_contextMenuSaveMedia.Items.Add(m_menuItemAnimate);
            m_contextMenuSaveMedia.Items.Add(m_menuItemFly360);
            m_contextMenuSaveMedia.Items.Add(m_menuItemPanarama);
            m_contextMenuSaveMedia.Items.Add(m_separator);
            m_contextMenuSaveMedia.Items.Add(m_menuItemFastPhotoTuning);
            m_contextMenuSaveMedia.Items.Add(m_menuItemPhotoTuning);
            m_contextMenuSaveMedia.Items.Add(m_menuItemRenderingQueue);
            // The menu icons are 24-pixel images, so the image slot is scaled by the same DPI
            // factor as the buttons.
            m_contextMenuSaveMedia.ImageScalingSize = DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(24, 24));

            m_contextMenuSwitchLight.Items.Add(m_menuItemSwitchOnlyLight);
            m_contextMenuSwitchLight.Items.Add(m_menuItemSwitchEnvironmentLight);
            m_contextMenuSwitchLight.ImageScalingSize = DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(24, 24));
        }

        /// <summary>
        /// Falls back to the base location when there is no parent or the toolbar is hidden.
        /// Example: a parent at X 100 with Bottom 700, toolbar Height 48 and inset 40 gives (140,
        /// 652), flush with the parent's bottom edge.
        /// </summary>
        protected override Point GetFormLocation()
        {
            if (ParentControl == null || !Visible)
            {
                return base.GetFormLocation();
            }

            return new Point(ParentControl.Location.X + m_height, ParentControl.Bottom - Height);
        }

        /// <summary>
        /// Reads ParentControl without a null check, so it must only be called once a parent is
        /// set; a 1000-wide parent with inset 40 gives 920.
        /// </summary>
        protected override int GetWidth()
        {
            return ParentControl.Width - 2 * m_height;
        }

        /// <summary>
        /// Builds a shape with rounded top corners and square bottom corners for the toolbar
        /// Region. Below a width of 10 it returns an empty path. Example at 100% scale: radius 3,
        /// so the top-left arc is drawn in the 6x6 box at the origin, sweeping from 180 to 270
        /// degrees.
        /// </summary>
        private GraphicsPath CreateRegionPath()
        {
            if (Width < 10)
            {
                return new GraphicsPath();
            }

            int radius = DpiCompensateHelper.CompensateDpi(3);
            int diameter = 2 * radius;
            var path = new GraphicsPath();
            path.AddLine(0, Height, 0, radius);
            path.AddArc(0, 0, diameter, diameter, 180f, 90f);
            path.AddLine(radius, 0, Width - radius, 0);
            path.AddArc(Width - diameter - 1, 0, diameter, diameter, 270f, 90f);
            path.AddLine(Width, radius, Width, Height);
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Set from outside through SetWorkViewFor2D; nothing in this class reads it.
        /// </summary>
        public PritezaView WorkView2D { get; private set; }

        public void SetWorkViewFor2D(PritezaView view)
        {
            WorkView2D = view;
        }

        /// <summary>
        /// The region depends on Width and Height, so it is rebuilt after every resize.
        /// </summary>
        protected override void OnUpdateControlsOnResize()
        {
            base.OnUpdateControlsOnResize();
            Region = new System.Drawing.Region(CreateRegionPath());
        }

        /// <summary>
        /// Recomputes which buttons show for the current work mode and selection, then resizes
        /// them. It does nothing while hidden or outside the 3D and output-picture view modes. The
        /// separators are decided after ResumeLayout from the final visibilities, and
        /// UpdateButtonSizes runs last because it measures the visible buttons.
        /// </summary>
        public void UpdateToolBar()
        {
            if (!Visible)
            {
                return;
            }

            if (Get.UIManager.ViewMode != ViewModes.View3D && Get.UIManager.ViewMode != ViewModes.OutputPicture)
            {
                return;
            }

            // Edges and Aperture have no right-click zoom menu (OnBtnZoomRightClick returns for
            // them), so the settings indicator is hidden there.
            if (Get.UIManager.WorkMode == WorkModes.Edges || Get.UIManager.WorkMode == WorkModes.Aperture)
            {
                btnZoomApply.ShowSettingsIndicator = false;
            }
            else
            {
                btnZoomApply.ShowSettingsIndicator = true;
            }

            SuspendLayout();
            UpdateShowIn2DButton();
            UpdateWallVisibilityButton();
            UpdateAnimateButton(false);
            // Free position is hidden on every refresh, so the snapping separator effectively
            // follows the snapping button alone.
            btnFreePosition.Visible = false;

            bool snappingVisible = false;
            bool alignToCenterVisible = false;
            bool layersVisible = true;
            bool zoomVisible = true;
            bool highlightVisible = true;
            // Modes not listed keep the defaults: snapping and align hidden, layers, zoom and
            // highlight shown. Example: Light shows align but hides zoom; Material hides layers,
            // zoom and highlight.
            switch (Get.UIManager.WorkMode)
            {
                case WorkModes.Mural:
                case WorkModes.RoomObject:
                case WorkModes.Kitchen:
                case WorkModes.Aperture:
                    alignToCenterVisible = true;
                    snappingVisible = true;
                    break;
                case WorkModes.Light:
                    zoomVisible = false;
                    alignToCenterVisible = true;
                    break;
                case WorkModes.OutputPicture:
                case WorkModes.ThreeDimensional:
                case WorkModes.Material:
                    layersVisible = false;
                    zoomVisible = false;
                    highlightVisible = false;
                    break;
            }

            btnSnapping.Visible = snappingVisible;
            btnEdit.Visible = IsEditButtonVisible();
            btnAlignToCenter.Visible = alignToCenterVisible;
            btnZoomApply.Visible = zoomVisible;
            // Lite mode overrides the switch result for highlight and layers whatever the work
            // mode.
            if (Get.UIManager.IsLiteMode)
            {
                highlightVisible = false;
            }
            btnHighlightSelection.Visible = highlightVisible;
            if (Get.UIManager.IsLiteMode)
            {
                layersVisible = false;
            }
            btnLayers.Visible = layersVisible;
            ResumeLayout();

            // A separator is shown only when at least one button in its group is visible.
            verticalSeparator3.Visible = btnEdit.Visible || btnAlignToCenter.Visible;
            verticalSeparator2.Visible = btnSnapping.Visible || btnFreePosition.Visible;
            m_locateParamsControl.SnapDistanceControl.Enabled = IsSnappingEnabled;
            UpdateButtonSizes();
        }

        /// <summary>
        /// Shows the button only when the current mode has a selected item of its kind. Structural
        /// and output modes hide it, and any other mode shows it. Enabled always ends up equal to
        /// Visible.
        /// </summary>
        private void UpdateShowIn2DButton()
        {
            switch (Get.UIManager.WorkMode)
            {
                case WorkModes.Mural:
                    btnShowIn2D.Visible = Get.CurMural != null;
                    break;
                case WorkModes.RoomObject:
                case WorkModes.SaniFast:
                case WorkModes.Kitchen:
                    btnShowIn2D.Visible = Get.CurRoomObject != null;
                    break;
                case WorkModes.Edges:
                    btnShowIn2D.Visible = Get.CurEdge != null;
                    break;
                case WorkModes.Aperture:
                    btnShowIn2D.Visible = Get.CurAperture != null;
                    break;
                case WorkModes.Walls:
                case WorkModes.ThreeDimensional:
                case WorkModes.Roof:
                case WorkModes.RoofDormer:
                case WorkModes.OutputPicture:
                case WorkModes.Material:
                    btnShowIn2D.Visible = false;
                    break;
                default:
                    btnShowIn2D.Visible = true;
                    break;
            }

            btnShowIn2D.Enabled = btnShowIn2D.Visible;
        }

        /// <summary>
        /// Shows the hide button for murals, room objects, kitchen and walls. It is enabled only
        /// with a current item, and its settings indicator appears when hidden items exist to
        /// restore. Every other mode hides and disables it.
        /// </summary>
        private void UpdateWallVisibilityButton()
        {
            switch (Get.UIManager.WorkMode)
            {
                case WorkModes.Mural:
                    btnHideObject.Visible = true;
                    btnHideObject.Enabled = Get.CurMural != null;
                    btnHideObject.Description = FrameworkStrings.HIDE;
                    btnHideObject.ShowSettingsIndicator = HiddenElementsManager.Instance.HiddenObjectsCount(true) > 0;
                    break;
                case WorkModes.RoomObject:
                case WorkModes.Kitchen:
                    btnHideObject.Visible = true;
                    btnHideObject.Enabled = Get.CurRoomObject != null;
                    btnHideObject.Description = FrameworkStrings.HIDE;
                    btnHideObject.ShowSettingsIndicator = HiddenElementsManager.Instance.HiddenObjectsCount(true) > 0;
                    break;
                case WorkModes.Walls:
                    btnHideObject.Visible = true;
                    btnHideObject.Enabled = Get.CurWall != null;
                    btnHideObject.Description = FrameworkStrings.HIDE_WALL;
                    btnHideObject.ShowSettingsIndicator = HiddenWallsManager.Instance.HiddenWallsCount() > 0;
                    break;
                default:
                    btnHideObject.Visible = false;
                    btnHideObject.Enabled = false;
                    break;
            }

            // Forces a repaint so the indicator and description changes appear at once.
            btnHideObject.Invalidate();
        }

        /// <summary>
        /// Sets animate visibility from the work mode and selection, then sets icon, description
        /// and m_animationEnabled from the argument. UpdateToolBar passes false, so every refresh
        /// returns the button to its start state.
        /// </summary>
        public void UpdateAnimateButton(bool animationEnabled = false)
        {
            switch (Get.UIManager.WorkMode)
            {
                case WorkModes.Mural:
                    btnAnimate.Visible = true;
                    btnAnimate.Enabled = Get.CurMural != null;
                    break;
                case WorkModes.RoomObject:
                case WorkModes.Kitchen:
                    btnAnimate.Visible = true;
                    btnAnimate.Enabled = Get.CurRoomObject != null;
                    break;
                default:
                    btnAnimate.Visible = false;
                    btnAnimate.Enabled = false;
                    break;
            }

            if (animationEnabled)
            {
                btnAnimate.Icon = m_buttonStopAnimationIcon;
                m_animationEnabled = true;
                btnAnimate.Description = FrameworkStrings.STOP_ANIMATION;
            }
            else
            {
                btnAnimate.Icon = m_buttonAnimateIcon;
                m_animationEnabled = false;
                btnAnimate.Description = FrameworkStrings.ANIMATE;
            }

            btnAnimate.Invalidate();
        }

        /// <summary>
        /// While flying, every navigation and editing button listed here is disabled. Passing false
        /// re-enables all of them regardless of selection, until the next UpdateToolBar or
        /// UpdateWallVisibilityButton recomputes them.
        /// </summary>
        public void UpdateFlyAroundRoomButton(bool animationEnabled)
        {
            btnFlyAroundRoom.Checked = animationEnabled;
            btnFlyAroundRoom.Icon = animationEnabled ? m_buttonStopAnimationIcon : m_buttonFlyAroundRoomIcon;
            btnFlyAroundRoom.Description = animationEnabled ? FrameworkStrings.STOP_ANIMATION : FrameworkStrings.FLY_AROUND_ROOM;
            btnAlignToCenter.Enabled = !animationEnabled;
            btnEdit.Enabled = !animationEnabled;
            btnHideObject.Enabled = !animationEnabled;
            btnZoomApply.Enabled = !animationEnabled;
            btnZoomWindow.Enabled = !animationEnabled;
            btnCenterVp.Enabled = !animationEnabled;
            btnTopVp.Enabled = !animationEnabled;
            btnViewpoints.Enabled = !animationEnabled;
        }

        /// <summary>
        /// Setting Checked raises OnBtnAutoHideWallsCheckedChanged, which writes the setting back
        /// unless m_isInternalCheck is set; the icon is then chosen from the new state.
        /// </summary>
        public void UpdateAutoHideButton()
        {
            btnAutoHideWalls.Checked = Get.PritezaSettings.CurrentUserSettings.AutoHideWallsAndCeil;
            btnAutoHideWalls.Icon = btnAutoHideWalls.Checked ? Get.SkinManager.GetIconById("Main\\AutoHideWalls.ico", 24) : Get.SkinManager.GetIconById("Main\\AutoHideWallsOff.ico", 24);
        }

        /// <summary>
        /// Only the icon follows the setting; the button's Checked state controls the popup and is
        /// left alone.
        /// </summary>
        private void UpdateVisualizationEffectsButton()
        {
            panelVisSettings.Icon = Get.PritezaSettings.CurrentUserSettings.EnableVisualizationEffects ? Get.SkinManager.GetIconById("Main\\VisualEffects.ico", 24) : Get.SkinManager.GetIconById("Main\\VisualEffectsOff.ico", 24);
        }

        /// <summary>
        /// Has two roles. With stored restore settings it switches back to the saved work mode,
        /// then the view mode, then the side panel mode, and returns. Otherwise it rebuilds the
        /// viewpoints menu and opens it at the button's top-left corner.
        /// </summary>
        private void OnBtnViewpointsClick(object sender, EventArgs e)
        {
            if (m_viewpointsSettings != null)
            {
                var sidePanelMode = m_viewpointsSettings.Item1;
                var workMode = m_viewpointsSettings.Item2;
                var viewMode = m_viewpointsSettings.Item3;
                m_viewpointsSettings = null;
                btnViewpoints.Checked = false;
                Get.UIManager.SendMessageUrgent(new ChangeUIModeMessage(null, workMode));
                Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", viewMode);
                Get.OperationManager.Execute("void MiroTo::SwitchSidePanelWorkMode(SidePanelWorkModes)", sidePanelMode);
                return;
            }

            FillViewpointsMenu();
            ContextMenuRenderer.SetContextMenuStyle(m_contextMenuViewpoints);
            m_contextMenuViewpoints.Show(btnViewpoints, 0, 0);
        }

        /// <summary>
        /// Rebuilds the menu from the document's viewpoints, skipping empty and disabled ones.
        /// Without a current room the menu is left empty. A viewpoint gets the favorite image when
        /// its inner name is in the document's checked list or it is checked itself.
        /// </summary>
        private void FillViewpointsMenu()
        {
            ClearViewpointsMenuItems();
            if (Get.CurRoom == null)
            {
                return;
            }

            var document = Get.Document;
            // A missing icon gives a null bitmap here, so checked items just show no image.
            var checkedImage = Get.SkinManager.GetIconById("Explorer\\FavoriteInActive.ico", 32)?.ToBitmap();
            foreach (Viewpoint viewpoint in document.Viewpoints)
            {
                if (viewpoint is EmptyViewpoint)
                {
                    continue;
                }

                if (!ViewpointsUtil.IsViewpointEnabled(viewpoint))
                {
                    continue;
                }

                bool isChecked = document.CheckedViewpoints.Contains(viewpoint.InnerName);
                // The viewpoint travels in Tag, which the click handler casts back;
                // ClearViewpointsMenuItems releases it.
                var menuItem = new AdvancedToolStripMenuItem(viewpoint.Description, null, OnViewpointMenuItemClick) { Tag = viewpoint };
                menuItem.Name = "viewpoint_" + viewpoint.Description;
                if (isChecked || viewpoint.IsChecked)
                {
                    menuItem.Image = checkedImage;
                }
                m_contextMenuViewpoints.Items.Add(menuItem);
            }
        }

        /// <summary>
        /// Walks from the end so indices stay valid even when disposing an item takes it out of
        /// Items. Each item is unhooked from the click handler and loses its Tag before disposal;
        /// the final Clear covers anything left.
        /// </summary>
        private void ClearViewpointsMenuItems()
        {
            for (int index = m_contextMenuViewpoints.Items.Count - 1; index >= 0; index--)
            {
                var item = m_contextMenuViewpoints.Items[index];
                if (item != null)
                {
                    item.Click -= OnViewpointMenuItemClick;
                    item.Tag = null;
                    item.Dispose();
                }
            }

            m_contextMenuViewpoints.Items.Clear();
        }

        /// <summary>
        /// Captures the current camera, with the current level's invisible objects, as the source
        /// of the transition, then activates the chosen viewpoint for the current room. Afterwards
        /// it raises the update-viewpoints event. Nothing happens without a camera.
        /// </summary>
        private void OnViewpointMenuItemClick(object sender, EventArgs e)
        {
            var menuItem = sender as ToolStripMenuItem;
            if (menuItem == null)
            {
                return;
            }

            var viewpoint = (Viewpoint)menuItem.Tag;
            var camera = Get.Camera;
            if (camera != null)
            {
                var sourceViewPoint = new Viewpoint(string.Empty);
                sourceViewPoint.Assign(camera);
                sourceViewPoint.SaveInvisibleObjects(Get.CurLevel);
                Get.DocumentManager.ViewpointManager.ActivateViewpoint(sourceViewPoint, viewpoint, Get.CurRoom, false);
                Get.DocumentManager.PerformUpdateViewPointsEvent();
            }
        }

        /// <summary>
        /// Decides whether editing applies to the current selection in the current mode. Mural and
        /// room-object modes need a visible current item and fewer than two selected; a null
        /// Selected list makes the comparison false. Corner and roof-corner murals are excluded.
        /// Apertures need an active place tool, or a non-corner aperture not on a curved surface.
        /// Lights must be enabled and must not belong to a hidden room object. Without a current
        /// room it always returns false.
        /// </summary>
        private bool IsEditButtonVisible()
        {
            if (Get.CurRoom == null)
            {
                return false;
            }

            var workMode = Get.UIManager.WorkMode;
            if (workMode == WorkModes.Mural)
            {
                if (Get.CurMural != null && !Get.CurMural.Hidden)
                {
                    var murals = Get.CurRoom.Murals;
                    bool isSingleSelection = murals != null && murals.Selected?.Count < 2;
                    if (isSingleSelection && !(Get.CurMural is CornerMural))
                    {
                        return !(Get.CurMural is RoofCornerMural);
                    }
                }
                return false;
            }

            if (workMode == WorkModes.RoomObject || workMode == WorkModes.SaniFast || workMode == WorkModes.Kitchen)
            {
                if (Get.CurRoomObject != null && !Get.CurRoomObject.Hidden)
                {
                    var roomObjects = Get.CurRoom.RoomObjects;
                    if (roomObjects == null)
                    {
                        return false;
                    }
                    return roomObjects.Selected?.Count < 2;
                }
                return false;
            }

            if (workMode == WorkModes.Aperture)
            {
                if (m_isPlaceTool3DActive)
                {
                    return true;
                }

                var aperture = Get.CurAperture;
                if (aperture == null)
                {
                    return false;
                }

                bool isOnCurvedSurface = aperture.BackAperturableFace?.Surface is CurvedSurface;
                return !Get.CurAperture.IsCornerAperture() && !isOnCurvedSurface;
            }

            if (workMode == WorkModes.Light)
            {
                if (Get.CurLight == null || !Get.CurLight.IsEnabled)
                {
                    return false;
                }

                var roomObjectLight = Get.CurLight as RoomObjectLight;
                if (roomObjectLight != null && roomObjectLight.RoomObject != null && roomObjectLight.RoomObject.Hidden)
                {
                    return false;
                }
                return true;
            }

            return false;
        }


        #region Private

        

        /// <summary>
        /// Designer layout: one row of 33 columns. Column 0 is a fixed 4-pixel margin, and columns
        /// 12, 15 and 18 are fixed 8-pixel slots for the separators. Column 26 takes all spare
        /// width, so the highlight, save-media, lighting, visualization and layers buttons in
        /// columns 27 to 31 stay right-aligned. AutoCheck is on only for auto-hide, highlight,
        /// visualization, free position and layers; code sets Checked on the other buttons.
        /// </summary>
        private void InitializeComponent()
        {
            m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            btnFlyAroundRoom = new Skin.Controls.AdvancedButton();
            btnAutoHideWalls = new Skin.Controls.AdvancedButton();
            btnZoomApply = new Skin.Controls.AdvancedButton();
            btnZoomWindow = new Skin.Controls.AdvancedButton();
            btnCenterVp = new Skin.Controls.AdvancedButton();
            verticalSeparator1 = new Skin.Controls.VerticalSeparator();
            btnTopVp = new Skin.Controls.AdvancedButton();
            btnSnapping = new Skin.Controls.AdvancedButton();
            btnAlignToCenter = new Skin.Controls.AdvancedButton();
            btnShowIn2D = new Skin.Controls.AdvancedButton();
            verticalSeparator2 = new Skin.Controls.VerticalSeparator();
            btnHighlightSelection = new Skin.Controls.AdvancedButton();
            panelVisSettings = new Skin.Controls.AdvancedButton();
            btnEdit = new Skin.Controls.AdvancedButton();
            verticalSeparator3 = new Skin.Controls.VerticalSeparator();
            btnViewpoints = new Skin.Controls.AdvancedButton();
            btnFreePosition = new Skin.Controls.AdvancedButton();
            btnHideObject = new Skin.Controls.AdvancedButton();
            btnAnimate = new Skin.Controls.AdvancedButton();
            btnLayers = new Skin.Controls.AdvancedButton();
            btnUltraFrame = new Skin.Controls.AdvancedButton();
            btnSwitchLight = new Skin.Controls.AdvancedButton();
            m_tableLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // m_tableLayoutPanel
            // 
            m_tableLayoutPanel.ColumnCount = 33;
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 4F));
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 8F));
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 8F));
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 8F));
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            m_tableLayoutPanel.Controls.Add(btnFlyAroundRoom, 8, 0);
            m_tableLayoutPanel.Controls.Add(btnAutoHideWalls, 11, 0);
            m_tableLayoutPanel.Controls.Add(btnZoomApply, 5, 0);
            m_tableLayoutPanel.Controls.Add(btnZoomWindow, 6, 0);
            m_tableLayoutPanel.Controls.Add(btnCenterVp, 3, 0);
            m_tableLayoutPanel.Controls.Add(verticalSeparator1, 12, 0);
            m_tableLayoutPanel.Controls.Add(btnTopVp, 2, 0);
            m_tableLayoutPanel.Controls.Add(btnSnapping, 13, 0);
            m_tableLayoutPanel.Controls.Add(btnAlignToCenter, 17, 0);
            m_tableLayoutPanel.Controls.Add(btnShowIn2D, 7, 0);
            m_tableLayoutPanel.Controls.Add(verticalSeparator2, 15, 0);
            m_tableLayoutPanel.Controls.Add(btnHighlightSelection, 27, 0);
            m_tableLayoutPanel.Controls.Add(panelVisSettings, 30, 0);
            m_tableLayoutPanel.Controls.Add(btnEdit, 16, 0);
            m_tableLayoutPanel.Controls.Add(verticalSeparator3, 18, 0);
            m_tableLayoutPanel.Controls.Add(btnViewpoints, 4, 0);
            m_tableLayoutPanel.Controls.Add(btnFreePosition, 14, 0);
            m_tableLayoutPanel.Controls.Add(btnHideObject, 10, 0);
            m_tableLayoutPanel.Controls.Add(btnAnimate, 9, 0);
            m_tableLayoutPanel.Controls.Add(btnLayers, 31, 0);
            m_tableLayoutPanel.Controls.Add(btnUltraFrame, 28, 0);
            m_tableLayoutPanel.Controls.Add(btnSwitchLight, 29, 0);
            m_tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            m_tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            m_tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            m_tableLayoutPanel.Padding = new System.Windows.Forms.Padding(0);
            m_tableLayoutPanel.RowCount = 1;
            m_tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            m_tableLayoutPanel.Size = new System.Drawing.Size(1323, 48);
            m_tableLayoutPanel.TabIndex = 2;
            // 
            // btnFlyAroundRoom
            // 
            btnFlyAroundRoom.AdvancedMode = false;
            btnFlyAroundRoom.AutoCheck = false;
            btnFlyAroundRoom.BackColor = System.Drawing.Color.Transparent;
            btnFlyAroundRoom.BackColorGradient = System.Drawing.Color.White;
            btnFlyAroundRoom.BorderStyleLeft = Skin.Controls.BorderStyles.Border;
            btnFlyAroundRoom.BorderStyleRight = Skin.Controls.BorderStyles.Border;
            btnFlyAroundRoom.BottomColorGradient = System.Drawing.Color.Empty;
            btnFlyAroundRoom.Checked = false;
            btnFlyAroundRoom.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            btnFlyAroundRoom.Description = "Fly around the room";
            btnFlyAroundRoom.DisabledIcon = null;
            btnFlyAroundRoom.Dock = System.Windows.Forms.DockStyle.Left;
            btnFlyAroundRoom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            btnFlyAroundRoom.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            btnFlyAroundRoom.Icon = null;
            btnFlyAroundRoom.IconMouseDown = null;
            btnFlyAroundRoom.IconMouseOver = null;
            btnFlyAroundRoom.IgnoreSkin = false;
            btnFlyAroundRoom.Location = new System.Drawing.Point(209, 0);
            btnFlyAroundRoom.Margin = new System.Windows.Forms.Padding(0);
            btnFlyAroundRoom.Name = "m_buttonFlyAroundRoom";
            btnFlyAroundRoom.Orientation = System.Windows.Forms.Orientation.Horizontal;
            btnFlyAroundRoom.ShowDialogIndicator = false;
            btnFlyAroundRoom.ShowSettingsIndicator = false;
            btnFlyAroundRoom.Size = new System.Drawing.Size(40, 48);
            btnFlyAroundRoom.Style = Skin.Controls.ButtonStyles.Standard;
            btnFlyAroundRoom.TabIndex = 32;
            btnFlyAroundRoom.TabStop = false;
            btnFlyAroundRoom.TextAntiAlias = false;
            btnFlyAroundRoom.TextOffset = 0;
            btnFlyAroundRoom.UseVisualStyleBackColor = false;
            btnFlyAroundRoom.Click += new EventHandler(OnBtnFlyAroundRoomClick);
            // 
            // btnAutoHideWalls
            // 
            btnAutoHideWalls.AdvancedMode = false;
            btnAutoHideWalls.AutoCheck = true;
            btnAutoHideWalls.BackColor = System.Drawing.Color.Transparent;
            btnAutoHideWalls.BackColorGradient = System.Drawing.Color.White;
            btnAutoHideWalls.BorderStyleLeft = Skin.Controls.BorderStyles.Border;
            btnAutoHideWalls.BorderStyleRight = Skin.Controls.BorderStyles.Border;
            btnAutoHideWalls.BottomColorGradient = System.Drawing.Color.Empty;
            btnAutoHideWalls.Checked = true;
            btnAutoHideWalls.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            btnAutoHideWalls.Description = "Hide Wall and Ceil automatically";
            btnAutoHideWalls.DisabledIcon = null;
            btnAutoHideWalls.Dock = System.Windows.Forms.DockStyle.Left;
            btnAutoHideWalls.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            btnAutoHideWalls.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            btnAutoHideWalls.Icon = null;
            btnAutoHideWalls.IconMouseDown = null;
            btnAutoHideWalls.IconMouseOver = null;
            btnAutoHideWalls.IgnoreSkin = false;
            btnAutoHideWalls.Location = new System.Drawing.Point(329, 0);
            btnAutoHideWalls.Margin = new System.Windows.Forms.Padding(0);
            btnAutoHideWalls.Name = "m_buttonAutoHideWalls";
            btnAutoHideWalls.Orientation = System.Windows.Forms.Orientation.Horizontal;
            btnAutoHideWalls.ShowDialogIndicator = false;
            btnAutoHideWalls.ShowSettingsIndicator = true;
            btnAutoHideWalls.Size = new System.Drawing.Size(40, 48);
            btnAutoHideWalls.Style = Skin.Controls.ButtonStyles.Standard;
            btnAutoHideWalls.TabIndex = 30;
            btnAutoHideWalls.Text = "Hide Walls and Ceil";
            btnAutoHideWalls.TextAntiAlias = false;
            btnAutoHideWalls.TextOffset = 0;
            btnAutoHideWalls.UseVisualStyleBackColor = false;
            btnAutoHideWalls.CheckedChanged += new EventHandler(OnBtnAutoHideWallsCheckedChanged);
            btnAutoHideWalls.RightClick += OnAutoHideWallsRightButtonClicked;
            // 
            // btnZoomApply
            // 
            btnZoomApply.AdvancedMode = false;
            btnZoomApply.AutoCheck = false;
            btnZoomApply.BackColor = System.Drawing.Color.Transparent;
            btnZoomApply.BackColorGradient = System.Drawing.Color.White;
            btnZoomApply.BorderStyleLeft = Skin.Controls.BorderStyles.Border;
            btnZoomApply.BorderStyleRight = Skin.Controls.BorderStyles.Border;
            btnZoomApply.BottomColorGradient = System.Drawing.Color.Empty;
            btnZoomApply.Checked = false;
            btnZoomApply.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            btnZoomApply.Description = "Zoom to selected object";
            btnZoomApply.DisabledIcon = null;
            btnZoomApply.Dock = System.Windows.Forms.DockStyle.Left;
            btnZoomApply.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            btnZoomApply.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            btnZoomApply.Icon = null;
            btnZoomApply.IconMouseDown = null;
            btnZoomApply.IconMouseOver = null;
            btnZoomApply.IgnoreSkin = false;
            btnZoomApply.Location = new System.Drawing.Point(128, 0);
            btnZoomApply.Margin = new System.Windows.Forms.Padding(4, 0, 1, 0);
            btnZoomApply.Name = "m_buttonZoomToSelection";
            btnZoomApply.Orientation = System.Windows.Forms.Orientation.Horizontal;
            btnZoomApply.ShowDialogIndicator = false;
            btnZoomApply.ShowSettingsIndicator = true;
            btnZoomApply.Size = new System.Drawing.Size(40, 48);
            btnZoomApply.Style = Skin.Controls.ButtonStyles.Standard;
            btnZoomApply.TabIndex = 1;
            btnZoomApply.TabStop = false;
            btnZoomApply.Text = "Zoom";
            btnZoomApply.TextAntiAlias = false;
            btnZoomApply.TextOffset = 0;
            btnZoomApply.UseVisualStyleBackColor = false;
            btnZoomApply.Click += new EventHandler(OnBtnZoomClick);
            btnZoomApply.RightClick += new EventHandler(OnBtnZoomRightClick);
            // 
            // btnZoomWindow
            // 
            btnZoomWindow.AdvancedMode = false;
            btnZoomWindow.AutoCheck = false;
            btnZoomWindow.BackColor = System.Drawing.Color.Transparent;
            btnZoomWindow.BackColorGradient = System.Drawing.Color.White;
            btnZoomWindow.BorderStyleLeft = Skin.Controls.BorderStyles.Border;
            btnZoomWindow.BorderStyleRight = Skin.Controls.BorderStyles.Border;
            btnZoomWindow.BottomColorGradient = System.Drawing.Color.Empty;
            btnZoomWindow.Checked = false;
            btnZoomWindow.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            btnZoomWindow.Description = "Zoom";
            btnZoomWindow.DisabledIcon = null;
            btnZoomWindow.Dock = System.Windows.Forms.DockStyle.Left;
            btnZoomWindow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            btnZoomWindow.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            btnZoomWindow.Icon = null;
            btnZoomWindow.IconMouseDown = null;
            btnZoomWindow.IconMouseOver = null;
            btnZoomWindow.IgnoreSkin = false;
            btnZoomWindow.Location = new System.Drawing.Point(128, 0);
            btnZoomWindow.Margin = new System.Windows.Forms.Padding(4, 0, 1, 0);
            btnZoomWindow.Name = "m_buttonZoomWindow";
            btnZoomWindow.Orientation = System.Windows.Forms.Orientation.Horizontal;
            btnZoomWindow.ShowDialogIndicator = false;
            btnZoomWindow.ShowSettingsIndicator = false;
            btnZoomWindow.Size = new System.Drawing.Size(40, 48);
            btnZoomWindow.Style = Skin.Controls.ButtonStyles.Standard;
            btnZoomWindow.TabIndex = 1;
            btnZoomWindow.TabStop = false;
            btnZoomWindow.TextAntiAlias = false;
            btnZoomWindow.TextOffset = 0;
            btnZoomWindow.UseVisualStyleBackColor = false;
            btnZoomWindow.Click += new EventHandler(OnBtnZoomWindowClick);
            // 
            // btnCenterVp
            // 
            btnCenterVp.AdvancedMode = false;
            btnCenterVp.AutoCheck = false;
            btnCenterVp.BackColor = System.Drawing.Color.Transparent;
            btnCenterVp.BackColorGradient = System.Drawing.Color.White;
            btnCenterVp.BorderStyleLeft = Skin.Controls.BorderStyles.Border;
            btnCenterVp.BorderStyleRight = Skin.Controls.BorderStyles.Border;
            btnCenterVp.BottomColorGradient = System.Drawing.Color.Empty;
            btnCenterVp.Checked = false;
            btnCenterVp.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            btnCenterVp.Description = "Center viewpoint";
            btnCenterVp.DisabledIcon = null;
            btnCenterVp.Dock = System.Windows.Forms.DockStyle.Left;
            btnCenterVp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            btnCenterVp.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            btnCenterVp.Icon = null;
            btnCenterVp.IconMouseDown = null;
            btnCenterVp.IconMouseOver = null;
            btnCenterVp.IgnoreSkin = false;
            btnCenterVp.Location = new System.Drawing.Point(44, 0);
            btnCenterVp.Margin = new System.Windows.Forms.Padding(0);
            btnCenterVp.Name = "m_buttonCenterVp";
            btnCenterVp.Orientation = System.Windows.Forms.Orientation.Horizontal;
            btnCenterVp.ShowDialogIndicator = false;
            btnCenterVp.ShowSettingsIndicator = false;
            btnCenterVp.Size = new System.Drawing.Size(40, 48);
            btnCenterVp.Style = Skin.Controls.ButtonStyles.Standard;
            btnCenterVp.TabIndex = 2;
            btnCenterVp.TabStop = false;
            btnCenterVp.TextAntiAlias = false;
            btnCenterVp.TextOffset = 0;
            btnCenterVp.UseVisualStyleBackColor = false;
            btnCenterVp.Visible = true;
            btnCenterVp.Click += new EventHandler(OnCenterVpClick);
            // 
            // verticalSeparator1
            // 
            verticalSeparator1.DarkColor = System.Drawing.Color.Transparent;
            verticalSeparator1.Dock = System.Windows.Forms.DockStyle.Fill;
            verticalSeparator1.Location = new System.Drawing.Point(369, 0);
            verticalSeparator1.Margin = new System.Windows.Forms.Padding(0);
            verticalSeparator1.Name = "m_separatorZoom";
            verticalSeparator1.Size = new System.Drawing.Size(8, 48);
            verticalSeparator1.TabIndex = 3;
            // 
            // btnTopVp
            // 
            btnTopVp.AdvancedMode = false;
            btnTopVp.AutoCheck = false;
            btnTopVp.BackColor = System.Drawing.Color.Transparent;
            btnTopVp.BackColorGradient = System.Drawing.Color.White;
            btnTopVp.BorderStyleLeft = Skin.Controls.BorderStyles.Border;
            btnTopVp.BorderStyleRight = Skin.Controls.BorderStyles.Border;
            btnTopVp.BottomColorGradient = System.Drawing.Color.Empty;
            btnTopVp.Checked = false;
            btnTopVp.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            btnTopVp.Description = "Top viewpoint";
            btnTopVp.DisabledIcon = null;
            btnTopVp.Dock = System.Windows.Forms.DockStyle.Left;
            btnTopVp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            btnTopVp.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            btnTopVp.Icon = null;
            btnTopVp.IconMouseDown = null;
            btnTopVp.IconMouseOver = null;
            btnTopVp.IgnoreSkin = false;
            btnTopVp.Location = new System.Drawing.Point(4, 0);
            btnTopVp.Margin = new System.Windows.Forms.Padding(0);
            btnTopVp.Name = "m_buttonTopVp";
            btnTopVp.Orientation = System.Windows.Forms.Orientation.Horizontal;
            btnTopVp.ShowDialogIndicator = false;
            btnTopVp.ShowSettingsIndicator = false;
            btnTopVp.Size = new System.Drawing.Size(40, 48);
            btnTopVp.Style = Skin.Controls.ButtonStyles.Standard;
            btnTopVp.TabIndex = 4;
            btnTopVp.TextAntiAlias = false;
            btnTopVp.TextOffset = 0;
            btnTopVp.UseVisualStyleBackColor = false;
            btnTopVp.Visible = true;
            btnTopVp.Click += new EventHandler(OnBtnTopVpClick);
            // 
            // btnSnapping
            // 
            btnSnapping.AdvancedMode = false;
            btnSnapping.AutoCheck = false;
            btnSnapping.BackColor = System.Drawing.Color.Transparent;
            btnSnapping.BackColorGradient = System.Drawing.Color.White;
            btnSnapping.BorderStyleLeft = Skin.Controls.BorderStyles.Border;
            btnSnapping.BorderStyleRight = Skin.Controls.BorderStyles.Border;
            btnSnapping.BottomColorGradient = System.Drawing.Color.Empty;
            btnSnapping.Checked = false;
            btnSnapping.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            btnSnapping.Description = "Snapping";
            btnSnapping.DisabledIcon = null;
            btnSnapping.Dock = System.Windows.Forms.DockStyle.Left;
            btnSnapping.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            btnSnapping.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            btnSnapping.Icon = null;
            btnSnapping.IconMouseDown = null;
            btnSnapping.IconMouseOver = null;
            btnSnapping.IgnoreSkin = false;
            btnSnapping.Location = new System.Drawing.Point(377, 0);
            btnSnapping.Margin = new System.Windows.Forms.Padding(0);
            btnSnapping.Name = "m_buttonSnapping";
            btnSnapping.Orientation = System.Windows.Forms.Orientation.Horizontal;
            btnSnapping.ShowDialogIndicator = false;
            btnSnapping.ShowSettingsIndicator = false;
            btnSnapping.Size = new System.Drawing.Size(40, 48);
            btnSnapping.Style = Skin.Controls.ButtonStyles.Standard;
            btnSnapping.TabIndex = 6;
            btnSnapping.Text = "Snap";
            btnSnapping.TextAntiAlias = false;
            btnSnapping.TextOffset = 0;
            btnSnapping.UseVisualStyleBackColor = false;
            btnSnapping.Click += new EventHandler(OnBtnSnappingClick);
            // 
            // btnAlignToCenter
            // 
            btnAlignToCenter.AdvancedMode = false;
            btnAlignToCenter.AutoCheck = false;
            btnAlignToCenter.BackColor = System.Drawing.Color.Transparent;
            btnAlignToCenter.BackColorGradient = System.Drawing.Color.White;
            btnAlignToCenter.BorderStyleLeft = Skin.Controls.BorderStyles.Border;
            btnAlignToCenter.BorderStyleRight = Skin.Controls.BorderStyles.Border;
            btnAlignToCenter.BottomColorGradient = System.Drawing.Color.Empty;
            btnAlignToCenter.Checked = false;
            btnAlignToCenter.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            btnAlignToCenter.Description = "Align to center";
            btnAlignToCenter.DisabledIcon = null;
            btnAlignToCenter.Dock = System.Windows.Forms.DockStyle.Left;
            btnAlignToCenter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            btnAlignToCenter.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            btnAlignToCenter.Icon = null;
            btnAlignToCenter.IconMouseDown = null;
            btnAlignToCenter.IconMouseOver = null;
            btnAlignToCenter.IgnoreSkin = false;
            btnAlignToCenter.Location = new System.Drawing.Point(505, 0);
            btnAlignToCenter.Margin = new System.Windows.Forms.Padding(0);
            btnAlignToCenter.Name = "m_buttonAlignToCenter";
            btnAlignToCenter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            btnAlignToCenter.ShowDialogIndicator = false;
            btnAlignToCenter.ShowSettingsIndicator = false;
            btnAlignToCenter.Size = new System.Drawing.Size(40, 48);
            btnAlignToCenter.Style = Skin.Controls.ButtonStyles.Standard;
            btnAlignToCenter.TabIndex = 9;
            btnAlignToCenter.Text = "AlignToCen";
            btnAlignToCenter.TextAntiAlias = false;
            btnAlignToCenter.TextOffset = 0;
            btnAlignToCenter.UseVisualStyleBackColor = false;
            btnAlignToCenter.Click += new EventHandler(OnBtnAlignToCenterClick);
            // 
            // btnShowIn2D
            // 
            btnShowIn2D.AdvancedMode = false;
            btnShowIn2D.AutoCheck = false;
            btnShowIn2D.BackColor = System.Drawing.Color.Transparent;
            btnShowIn2D.BackColorGradient = System.Drawing.Color.White;
            btnShowIn2D.BorderStyleLeft = Skin.Controls.BorderStyles.Border;
            btnShowIn2D.BorderStyleRight = Skin.Controls.BorderStyles.Border;
            btnShowIn2D.BottomColorGradient = System.Drawing.Color.Empty;
            btnShowIn2D.Checked = false;
            btnShowIn2D.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            btnShowIn2D.Description = "Show in 2D";
            btnShowIn2D.DisabledIcon = null;
            btnShowIn2D.Dock = System.Windows.Forms.DockStyle.Left;
            btnShowIn2D.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            btnShowIn2D.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            btnShowIn2D.Icon = null;
            btnShowIn2D.IconMouseDown = null;
            btnShowIn2D.IconMouseOver = null;
            btnShowIn2D.IgnoreSkin = false;
            btnShowIn2D.Location = new System.Drawing.Point(169, 0);
            btnShowIn2D.Margin = new System.Windows.Forms.Padding(0);
            btnShowIn2D.Name = "m_buttonShowIn2D";
            btnShowIn2D.Orientation = System.Windows.Forms.Orientation.Horizontal;
            btnShowIn2D.ShowDialogIndicator = false;
            btnShowIn2D.ShowSettingsIndicator = false;
            btnShowIn2D.Size = new System.Drawing.Size(40, 48);
            btnShowIn2D.Style = Skin.Controls.ButtonStyles.Standard;
            btnShowIn2D.TabIndex = 10;
            btnShowIn2D.TabStop = false;
            btnShowIn2D.TextAntiAlias = false;
            btnShowIn2D.TextOffset = 0;
            btnShowIn2D.UseVisualStyleBackColor = false;
            btnShowIn2D.Click += new EventHandler(OnBtnShowIn2DClick);
            // 
            // verticalSeparator2
            // 
            verticalSeparator2.DarkColor = System.Drawing.Color.Transparent;
            verticalSeparator2.Dock = System.Windows.Forms.DockStyle.Fill;
            verticalSeparator2.Location = new System.Drawing.Point(457, 0);
            verticalSeparator2.Margin = new System.Windows.Forms.Padding(0);
            verticalSeparator2.Name = "m_separatorSnapping";
            verticalSeparator2.Size = new System.Drawing.Size(8, 48);
            verticalSeparator2.TabIndex = 16;
            // 
            // btnHighlightSelection
            // 
            btnHighlightSelection.AdvancedMode = false;
            btnHighlightSelection.AutoCheck = true;
            btnHighlightSelection.BackColor = System.Drawing.Color.Transparent;
            btnHighlightSelection.BackColorGradient = System.Drawing.Color.White;
            btnHighlightSelection.BorderStyleLeft = Skin.Controls.BorderStyles.Border;
            btnHighlightSelection.BorderStyleRight = Skin.Controls.BorderStyles.Border;
            btnHighlightSelection.BottomColorGradient = System.Drawing.Color.Empty;
            btnHighlightSelection.Checked = false;
            btnHighlightSelection.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            btnHighlightSelection.Description = "Highlight selection";
            btnHighlightSelection.DisabledIcon = null;
            btnHighlightSelection.Dock = System.Windows.Forms.DockStyle.Left;
            btnHighlightSelection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            btnHighlightSelection.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            btnHighlightSelection.Icon = null;
            btnHighlightSelection.IconMouseDown = null;
            btnHighlightSelection.IconMouseOver = null;
            btnHighlightSelection.IgnoreSkin = false;
            btnHighlightSelection.Location = new System.Drawing.Point(1043, 0);
            btnHighlightSelection.Margin = new System.Windows.Forms.Padding(0);
            btnHighlightSelection.Name = "m_buttonHighlightSelection";
            btnHighlightSelection.Orientation = System.Windows.Forms.Orientation.Horizontal;
            btnHighlightSelection.ShowDialogIndicator = false;
            btnHighlightSelection.ShowSettingsIndicator = false;
            btnHighlightSelection.Size = new System.Drawing.Size(40, 48);
            btnHighlightSelection.Style = Skin.Controls.ButtonStyles.Standard;
            btnHighlightSelection.TabIndex = 17;
            btnHighlightSelection.TextAntiAlias = false;
            btnHighlightSelection.TextOffset = 0;
            btnHighlightSelection.UseVisualStyleBackColor = false;
            btnHighlightSelection.CheckedChanged += new EventHandler(OnBtnHighlightSelectionCheckedChanged);
            // 
            // panelVisSettings
            // 
            panelVisSettings.AdvancedMode = false;
            panelVisSettings.AutoCheck = true;
            panelVisSettings.BackColor = System.Drawing.Color.Transparent;
            panelVisSettings.BackColorGradient = System.Drawing.Color.White;
            panelVisSettings.BorderStyleLeft = Skin.Controls.BorderStyles.Border;
            panelVisSettings.BorderStyleRight = Skin.Controls.BorderStyles.Border;
            panelVisSettings.BottomColorGradient = System.Drawing.Color.Empty;
            panelVisSettings.Checked = false;
            panelVisSettings.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            panelVisSettings.Description = "Visualization effects";
            panelVisSettings.DisabledIcon = null;
            panelVisSettings.Dock = System.Windows.Forms.DockStyle.Right;
            panelVisSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            panelVisSettings.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            panelVisSettings.Icon = null;
            panelVisSettings.IconMouseDown = null;
            panelVisSettings.IconMouseOver = null;
            panelVisSettings.IgnoreSkin = false;
            panelVisSettings.Location = new System.Drawing.Point(1163, 0);
            panelVisSettings.Margin = new System.Windows.Forms.Padding(0);
            panelVisSettings.Name = "m_buttonVisualEffects";
            panelVisSettings.Orientation = System.Windows.Forms.Orientation.Horizontal;
            panelVisSettings.ShowDialogIndicator = false;
            panelVisSettings.ShowMenuIndicator = true;
            panelVisSettings.ShowSettingsIndicator = false;
            panelVisSettings.Size = new System.Drawing.Size(40, 48);
            panelVisSettings.Style = Skin.Controls.ButtonStyles.Standard;
            panelVisSettings.TabIndex = 0;
            panelVisSettings.Text = "Visual. Ef.";
            panelVisSettings.TextAntiAlias = false;
            panelVisSettings.TextOffset = 0;
            panelVisSettings.UseVisualStyleBackColor = false;
            panelVisSettings.CheckedChanged += new EventHandler(OnVisualizationSettingsChecked);
            panelVisSettings.RightClick += OnVisualizationSettingsClick;
            // 
            // btnEdit
            // 
            btnEdit.AdvancedMode = false;
            btnEdit.AutoCheck = false;
            btnEdit.BackColor = System.Drawing.Color.Transparent;
            btnEdit.BackColorGradient = System.Drawing.Color.White;
            btnEdit.BorderStyleLeft = Skin.Controls.BorderStyles.Border;
            btnEdit.BorderStyleRight = Skin.Controls.BorderStyles.Border;
            btnEdit.BottomColorGradient = System.Drawing.Color.Empty;
            btnEdit.Checked = false;
            btnEdit.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            btnEdit.Description = "Edit";
            btnEdit.DisabledIcon = null;
            btnEdit.Dock = System.Windows.Forms.DockStyle.Left;
            btnEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            btnEdit.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            btnEdit.Icon = null;
            btnEdit.IconMouseDown = null;
            btnEdit.IconMouseOver = null;
            btnEdit.IgnoreSkin = false;
            btnEdit.Location = new System.Drawing.Point(465, 0);
            btnEdit.Margin = new System.Windows.Forms.Padding(0);
            btnEdit.Name = "m_buttonEdit";
            btnEdit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            btnEdit.ShowDialogIndicator = false;
            btnEdit.ShowSettingsIndicator = false;
            btnEdit.Size = new System.Drawing.Size(40, 48);
            btnEdit.Style = Skin.Controls.ButtonStyles.Standard;
            btnEdit.TabIndex = 20;
            btnEdit.Text = "Edit";
            btnEdit.TextAntiAlias = false;
            btnEdit.TextOffset = 0;
            btnEdit.UseVisualStyleBackColor = false;
            btnEdit.Click += new EventHandler(OnBtnEditClick);
            // 
            // verticalSeparator3
            // 
            verticalSeparator3.DarkColor = System.Drawing.Color.Transparent;
            verticalSeparator3.Dock = System.Windows.Forms.DockStyle.Fill;
            verticalSeparator3.Location = new System.Drawing.Point(545, 0);
            verticalSeparator3.Margin = new System.Windows.Forms.Padding(0);
            verticalSeparator3.Name = "m_separatorEdit";
            verticalSeparator3.Size = new System.Drawing.Size(8, 48);
            verticalSeparator3.TabIndex = 21;
            // 
            // btnViewpoints
            // 
            btnViewpoints.AdvancedMode = false;
            btnViewpoints.AutoCheck = false;
            btnViewpoints.BackColor = System.Drawing.Color.Transparent;
            btnViewpoints.BackColorGradient = System.Drawing.Color.White;
            btnViewpoints.BorderStyleLeft = Skin.Controls.BorderStyles.Border;
            btnViewpoints.BorderStyleRight = Skin.Controls.BorderStyles.Border;
            btnViewpoints.BottomColorGradient = System.Drawing.Color.Empty;
            btnViewpoints.Checked = false;
            btnViewpoints.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            btnViewpoints.Description = "Perspectives";
            btnViewpoints.DisabledIcon = null;
            btnViewpoints.Dock = System.Windows.Forms.DockStyle.Left;
            btnViewpoints.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            btnViewpoints.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            btnViewpoints.Icon = null;
            btnViewpoints.IconMouseDown = null;
            btnViewpoints.IconMouseOver = null;
            btnViewpoints.IgnoreSkin = false;
            btnViewpoints.Location = new System.Drawing.Point(84, 0);
            btnViewpoints.Margin = new System.Windows.Forms.Padding(0);
            btnViewpoints.Name = "m_buttonViewpoints";
            btnViewpoints.Orientation = System.Windows.Forms.Orientation.Horizontal;
            btnViewpoints.ShowDialogIndicator = true;
            btnViewpoints.ShowSettingsIndicator = false;
            btnViewpoints.ShowMenuIndicator = true;
            btnViewpoints.Size = new System.Drawing.Size(40, 48);
            btnViewpoints.Style = Skin.Controls.ButtonStyles.Standard;
            btnViewpoints.TabIndex = 23;
            btnViewpoints.TextAntiAlias = false;
            btnViewpoints.TextOffset = 0;
            btnViewpoints.UseVisualStyleBackColor = false;
            btnViewpoints.Click += new EventHandler(OnBtnViewpointsClick);
            // 
            // btnFreePosition
            // 
            btnFreePosition.AdvancedMode = false;
            btnFreePosition.AutoCheck = true;
            btnFreePosition.BackColor = System.Drawing.Color.Transparent;
            btnFreePosition.BackColorGradient = System.Drawing.Color.White;
            btnFreePosition.BorderStyleLeft = Skin.Controls.BorderStyles.Border;
            btnFreePosition.BorderStyleRight = Skin.Controls.BorderStyles.Border;
            btnFreePosition.BottomColorGradient = System.Drawing.Color.Empty;
            btnFreePosition.Checked = false;
            btnFreePosition.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            btnFreePosition.Description = "Free position";
            btnFreePosition.DisabledIcon = null;
            btnFreePosition.Dock = System.Windows.Forms.DockStyle.Left;
            btnFreePosition.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            btnFreePosition.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            btnFreePosition.Icon = null;
            btnFreePosition.IconMouseDown = null;
            btnFreePosition.IconMouseOver = null;
            btnFreePosition.IgnoreSkin = false;
            btnFreePosition.Location = new System.Drawing.Point(417, 0);
            btnFreePosition.Margin = new System.Windows.Forms.Padding(0);
            btnFreePosition.Name = "m_buttonFreePosition";
            btnFreePosition.Orientation = System.Windows.Forms.Orientation.Horizontal;
            btnFreePosition.ShowDialogIndicator = false;
            btnFreePosition.ShowSettingsIndicator = false;
            btnFreePosition.Size = new System.Drawing.Size(40, 48);
            btnFreePosition.Style = Skin.Controls.ButtonStyles.Standard;
            btnFreePosition.TabIndex = 27;
            btnFreePosition.Text = "free";
            btnFreePosition.TextAntiAlias = false;
            btnFreePosition.TextOffset = 0;
            btnFreePosition.UseVisualStyleBackColor = false;
            btnFreePosition.CheckedChanged += new EventHandler(OnBtnFreePositionCheckedChanged);
            // 
            // btnHideObject
            // 
            btnHideObject.AdvancedMode = false;
            btnHideObject.AutoCheck = false;
            btnHideObject.BackColor = System.Drawing.Color.Transparent;
            btnHideObject.BackColorGradient = System.Drawing.Color.White;
            btnHideObject.BorderStyleLeft = Skin.Controls.BorderStyles.Border;
            btnHideObject.BorderStyleRight = Skin.Controls.BorderStyles.Border;
            btnHideObject.BottomColorGradient = System.Drawing.Color.Empty;
            btnHideObject.Checked = false;
            btnHideObject.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            btnHideObject.Description = "Hide object";
            btnHideObject.DisabledIcon = null;
            btnHideObject.Dock = System.Windows.Forms.DockStyle.Left;
            btnHideObject.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            btnHideObject.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            btnHideObject.Icon = null;
            btnHideObject.IconMouseDown = null;
            btnHideObject.IconMouseOver = null;
            btnHideObject.IgnoreSkin = false;
            btnHideObject.Location = new System.Drawing.Point(289, 0);
            btnHideObject.Margin = new System.Windows.Forms.Padding(0);
            btnHideObject.Name = "m_buttonHideObject";
            btnHideObject.Orientation = System.Windows.Forms.Orientation.Horizontal;
            btnHideObject.ShowDialogIndicator = false;
            btnHideObject.ShowSettingsIndicator = false;
            btnHideObject.Size = new System.Drawing.Size(40, 48);
            btnHideObject.Style = Skin.Controls.ButtonStyles.Standard;
            btnHideObject.TabIndex = 28;
            btnHideObject.Text = "Hide";
            btnHideObject.TextAntiAlias = false;
            btnHideObject.TextOffset = 0;
            btnHideObject.UseVisualStyleBackColor = false;
            btnHideObject.RightClick += OnHideObjectRightButtonClicked;
            btnHideObject.Click += new EventHandler(OnBtnHideObjectClick);
            // 
            // btnAnimate
            // 
            btnAnimate.AdvancedMode = false;
            btnAnimate.AutoCheck = false;
            btnAnimate.BackColor = System.Drawing.Color.Transparent;
            btnAnimate.BackColorGradient = System.Drawing.Color.White;
            btnAnimate.BorderStyleLeft = Skin.Controls.BorderStyles.Border;
            btnAnimate.BorderStyleRight = Skin.Controls.BorderStyles.Border;
            btnAnimate.BottomColorGradient = System.Drawing.Color.Empty;
            btnAnimate.Checked = false;
            btnAnimate.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            btnAnimate.Description = "Animate";
            btnAnimate.DisabledIcon = null;
            btnAnimate.Dock = System.Windows.Forms.DockStyle.Left;
            btnAnimate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            btnAnimate.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            btnAnimate.Icon = null;
            btnAnimate.IconMouseDown = null;
            btnAnimate.IconMouseOver = null;
            btnAnimate.IgnoreSkin = false;
            btnAnimate.Location = new System.Drawing.Point(249, 0);
            btnAnimate.Margin = new System.Windows.Forms.Padding(0);
            btnAnimate.Name = "m_buttonAnimate";
            btnAnimate.Orientation = System.Windows.Forms.Orientation.Horizontal;
            btnAnimate.ShowDialogIndicator = false;
            btnAnimate.ShowSettingsIndicator = false;
            btnAnimate.Size = new System.Drawing.Size(40, 48);
            btnAnimate.Style = Skin.Controls.ButtonStyles.Standard;
            btnAnimate.TabIndex = 29;
            btnAnimate.TabStop = false;
            btnAnimate.TextAntiAlias = false;
            btnAnimate.TextOffset = 0;
            btnAnimate.UseVisualStyleBackColor = false;
            btnAnimate.Click += new EventHandler(OnBtnAnimateClick);
            // 
            // btnLayers
            // 
            btnLayers.AdvancedMode = false;
            btnLayers.AutoCheck = true;
            btnLayers.BackColor = System.Drawing.Color.Transparent;
            btnLayers.BackColorGradient = System.Drawing.Color.White;
            btnLayers.BorderStyleLeft = Skin.Controls.BorderStyles.Border;
            btnLayers.BorderStyleRight = Skin.Controls.BorderStyles.Border;
            btnLayers.BottomColorGradient = System.Drawing.Color.Empty;
            btnLayers.Checked = false;
            btnLayers.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            btnLayers.Description = "";
            btnLayers.DisabledIcon = null;
            btnLayers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            btnLayers.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            btnLayers.Icon = null;
            btnLayers.IconMouseDown = null;
            btnLayers.IconMouseOver = null;
            btnLayers.IgnoreSkin = false;
            btnLayers.Location = new System.Drawing.Point(1203, 0);
            btnLayers.Margin = new System.Windows.Forms.Padding(0);
            btnLayers.Name = "m_buttonDrawingLayers";
            btnLayers.Orientation = System.Windows.Forms.Orientation.Horizontal;
            btnLayers.ShowDialogIndicator = false;
            btnLayers.ShowMenuIndicator = true;
            btnLayers.ShowSettingsIndicator = false;
            btnLayers.Size = new System.Drawing.Size(120, 48);
            btnLayers.Style = Skin.Controls.ButtonStyles.Standard;
            btnLayers.TabIndex = 31;
            btnLayers.Text = "Drawing Layers";
            btnLayers.TextAntiAlias = false;
            btnLayers.TextOffset = 0;
            btnLayers.UseVisualStyleBackColor = false;
            btnLayers.CheckedChanged += new EventHandler(OnBtn3DDrawingLayersCheckedChanged);
            // 
            // btnUltraFrame
            // 
            btnUltraFrame.AdvancedMode = false;
            btnUltraFrame.AutoCheck = false;
            btnUltraFrame.BackColor = System.Drawing.Color.Transparent;
            btnUltraFrame.BackColorGradient = System.Drawing.Color.White;
            btnUltraFrame.BorderStyleLeft = Skin.Controls.BorderStyles.Border;
            btnUltraFrame.BorderStyleRight = Skin.Controls.BorderStyles.Border;
            btnUltraFrame.BottomColorGradient = System.Drawing.Color.Empty;
            btnUltraFrame.Checked = false;
            btnUltraFrame.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            btnUltraFrame.Description = "Save to media";
            btnUltraFrame.DisabledIcon = null;
            btnUltraFrame.Dock = System.Windows.Forms.DockStyle.Left;
            btnUltraFrame.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            btnUltraFrame.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            btnUltraFrame.Icon = null;
            btnUltraFrame.IconMouseDown = null;
            btnUltraFrame.IconMouseOver = null;
            btnUltraFrame.IgnoreSkin = false;
            btnUltraFrame.Location = new System.Drawing.Point(1083, 0);
            btnUltraFrame.Margin = new System.Windows.Forms.Padding(0);
            btnUltraFrame.Name = "m_buttonUltraFrame";
            btnUltraFrame.Orientation = System.Windows.Forms.Orientation.Horizontal;
            btnUltraFrame.ShowDialogIndicator = false;
            btnUltraFrame.ShowSettingsIndicator = false;
            btnUltraFrame.ShowMenuIndicator = true;
            btnUltraFrame.Size = new System.Drawing.Size(40, 48);
            btnUltraFrame.Style = Skin.Controls.ButtonStyles.Standard;
            btnUltraFrame.TabIndex = 33;
            btnUltraFrame.Text = "";
            btnUltraFrame.TextAntiAlias = false;
            btnUltraFrame.TextOffset = 0;
            btnUltraFrame.UseVisualStyleBackColor = false;
            btnUltraFrame.Click += OnUltraFrame;
            // 
            // btnSwitchLight
            // 
            btnSwitchLight.AdvancedMode = false;
            btnSwitchLight.AutoCheck = false;
            btnSwitchLight.BackColor = System.Drawing.Color.Transparent;
            btnSwitchLight.BackColorGradient = System.Drawing.Color.White;
            btnSwitchLight.BorderStyleLeft = Skin.Controls.BorderStyles.Border;
            btnSwitchLight.BorderStyleRight = Skin.Controls.BorderStyles.Border;
            btnSwitchLight.BottomColorGradient = System.Drawing.Color.Empty;
            btnSwitchLight.Checked = false;
            btnSwitchLight.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            btnSwitchLight.Description = "Save to media";
            btnSwitchLight.DisabledIcon = null;
            btnSwitchLight.Dock = System.Windows.Forms.DockStyle.Left;
            btnSwitchLight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            btnSwitchLight.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            btnSwitchLight.Icon = null;
            btnSwitchLight.IconMouseDown = null;
            btnSwitchLight.IconMouseOver = null;
            btnSwitchLight.IgnoreSkin = false;
            btnSwitchLight.Location = new System.Drawing.Point(1123, 0);
            btnSwitchLight.Margin = new System.Windows.Forms.Padding(0);
            btnSwitchLight.Name = "m_buttonSwitchLight";
            btnSwitchLight.Orientation = System.Windows.Forms.Orientation.Horizontal;
            btnSwitchLight.ShowDialogIndicator = false;
            btnSwitchLight.ShowSettingsIndicator = false;
            btnSwitchLight.ShowMenuIndicator = true;
            btnSwitchLight.Size = new System.Drawing.Size(40, 48);
            btnSwitchLight.Style = Skin.Controls.ButtonStyles.Standard;
            btnSwitchLight.TabIndex = 33;
            btnSwitchLight.Text = "";
            btnSwitchLight.TextAntiAlias = false;
            btnSwitchLight.TextOffset = 0;
            btnSwitchLight.UseVisualStyleBackColor = false;
            btnSwitchLight.Click += OnSwitchLightClick;

            // 
            // StandardToolBar3D
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(m_tableLayoutPanel);
            Name = "StandardToolBar3D";
            Padding = new System.Windows.Forms.Padding(0);
            Size = new System.Drawing.Size(1323, 48);
            m_tableLayoutPanel.ResumeLayout(false);
            ResumeLayout(false);
        }


        #endregion


        /// <summary>
        /// Icon-only width, also used for buttons with no dictionary entry; 40 at 100% scale.
        /// </summary>
        private readonly int m_defaultButtonWidth = DpiCompensateHelper.CompensateDpi(40);
        /// <summary>
        /// Width below which the toolbar goes icon-only; it is DPI-compensated where it is used.
        /// </summary>
        private readonly int m_fullButtonMode = 840;
        /// <summary>
        /// Full-label widths before DPI scaling, keyed by button Name. The save-media and lighting
        /// buttons are listed at the icon width, and buttons not listed fall back to the default.
        /// </summary>
        private void InitButtonWidthDictionary()
        {
            m_buttonWidthDictionary = new Dictionary<string, int>();
            m_buttonWidthDictionary.Add(btnTopVp.Name, DpiCompensateHelper.CompensateDpi(84));
            m_buttonWidthDictionary.Add(btnCenterVp.Name, DpiCompensateHelper.CompensateDpi(84));
            m_buttonWidthDictionary.Add(btnZoomApply.Name, DpiCompensateHelper.CompensateDpi(96));
            m_buttonWidthDictionary.Add(btnViewpoints.Name, DpiCompensateHelper.CompensateDpi(104));

            m_buttonWidthDictionary.Add(btnHideObject.Name, DpiCompensateHelper.CompensateDpi(96));
            m_buttonWidthDictionary.Add(btnAutoHideWalls.Name, DpiCompensateHelper.CompensateDpi(96));
            m_buttonWidthDictionary.Add(btnAlignToCenter.Name, DpiCompensateHelper.CompensateDpi(90));
            m_buttonWidthDictionary.Add(btnSnapping.Name, DpiCompensateHelper.CompensateDpi(96));

            m_buttonWidthDictionary.Add(btnEdit.Name, DpiCompensateHelper.CompensateDpi(98));
            m_buttonWidthDictionary.Add(btnFreePosition.Name, DpiCompensateHelper.CompensateDpi(120));

            m_buttonWidthDictionary.Add(btnHighlightSelection.Name, DpiCompensateHelper.CompensateDpi(98));
            m_buttonWidthDictionary.Add(panelVisSettings.Name, DpiCompensateHelper.CompensateDpi(120));

            m_buttonWidthDictionary.Add(btnUltraFrame.Name, DpiCompensateHelper.CompensateDpi(40));
            m_buttonWidthDictionary.Add(btnSwitchLight.Name, DpiCompensateHelper.CompensateDpi(40));
            m_buttonWidthDictionary.Add(btnLayers.Name, DpiCompensateHelper.CompensateDpi(120));
        }

        /// <summary>
        /// Returns the full-label width for a button Name, or the default icon width when the Name
        /// has no entry.
        /// </summary>
        private int GetButtonWidth(string name)
        {
            if (!m_buttonWidthDictionary.ContainsKey(name))
            {
                return m_defaultButtonWidth;
            }

            return m_buttonWidthDictionary[name];
        }

        /// <summary>
        /// Collects the table's controls that are Button instances and visible. Control.Visible
        /// also reads false while an ancestor is hidden, so on a hidden toolbar this list can be
        /// empty.
        /// </summary>
        private List<Button> GetVisibleButtons()
        {
            var buttons = new List<Button>();
            foreach (var control in m_tableLayoutPanel.Controls)
            {
                var button = control as Button;
                if (button != null && button.Visible)
                {
                    buttons.Add(button);
                }
            }

            return buttons;
        }

        /// <summary>
        /// Sums column 0's fixed width, the full-label width of each visible button and the width
        /// of each visible separator, and tests that the sum is strictly below the toolbar width.
        /// Example at 100%: only top, center and viewpoints visible gives 4 + 84 + 84 + 104 = 276,
        /// which fits a 300-wide toolbar.
        /// </summary>
        private bool IsAllButtonFit()
        {
            int minimalWidth = 0;
            var separators = GetVisibleSeparators();
            var buttons = GetVisibleButtons();

            // Column 0's width is taken as the raw designer value and is not DPI-compensated.
            minimalWidth += (int) m_tableLayoutPanel.ColumnStyles[0].Width;
            foreach (var button in buttons)
            {
                minimalWidth += GetButtonWidth(button.Name);
            }

            foreach (var separator in separators)
            {
                minimalWidth += separator.Width;
            }

            return minimalWidth < this.Width;
        }

        private List<VerticalSeparator> GetVisibleSeparators()
        {
            var separators = new List<VerticalSeparator>();
            foreach (var control in m_tableLayoutPanel.Controls)
            {
                var separator = control as VerticalSeparator;
                if (separator != null && separator.Visible)
                {
                    separators.Add(separator);
                }
            }

            return separators;
        }

        /// <summary>
        /// Picks one of three tiers. Example at 100% scale: a width of 1400 (at least 1380), or any
        /// width where all visible buttons fit, gets full labels. A width of 1000 that doesn't fit
        /// gets partial labels with 160 extra. A width of 800 gets icons only. It then closes the
        /// visualization popup and refreshes icons and texts, with m_isInternalCheck set so
        /// checkbox handlers don't write settings.
        /// </summary>
        private void UpdateButtonSizes()
        {
            m_isInternalCheck = true;
            if (this.Width >= DpiCompensateHelper.CompensateDpi(1380) || IsAllButtonFit())
            {
                ResetToFullMode();
            }
            else if (this.Width > DpiCompensateHelper.CompensateDpi(m_fullButtonMode))
            {
                SettingLowerControlButtonSize();
            }
            else
            {
                SetSmallSizeButtonWidth();
            }

            UpdateVisualizationEffectsButton();
            // Unchecking already hides the popup through its CheckedChanged handler; the explicit
            // Hide also covers a popup that was open with the button unchecked.
            panelVisSettings.Checked = false;
            Priteza.Framework.Forms.CommonForms.VisualizationSettingsControl.Hide();

            UpdateVisualizationEffectsButton();
            UpdateAutoHideButton();
            m_menuItemHideSani.Text = FrameworkStrings.HIDE_CONNECTED_SANI;
            m_menuItemHideMurals.Text = FrameworkStrings.HIDE_CONNECTED_MURALS;
            m_isInternalCheck = false;
        }

        /// <summary>
        /// Gives every labelled button its localized text and full width. Top and center viewpoint
        /// buttons get labels only in this tier.
        /// </summary>
        private void ResetToFullMode()
        {
            btnTopVp.Text = FrameworkStrings.TOP;
            btnTopVp.Width = GetButtonWidth(btnTopVp.Name);
            btnCenterVp.Text = FrameworkStrings.CENTER;
            btnCenterVp.Width = GetButtonWidth(btnCenterVp.Name);
            btnZoomApply.Text = FrameworkStrings.ZOOM_TO_SELECTION;
            btnZoomApply.Width = GetButtonWidth(btnZoomApply.Name);
            btnViewpoints.Text = FrameworkStrings.VIEW_POINTS;
            btnViewpoints.Width = GetButtonWidth(btnViewpoints.Name);
            SettingLeftSideButton();
            SettingCenterButton();
            SettingRightSideButton();
        }

        /// <summary>
        /// Labels the hide, auto-hide and align buttons; partial mode always keeps these three
        /// labelled.
        /// </summary>
        private void SettingLeftSideButton()
        {
            btnHideObject.Text = FrameworkStrings.HIDE;
            btnHideObject.Width = GetButtonWidth(btnHideObject.Name);
            btnAutoHideWalls.Text = FrameworkStrings.AUTOHIDE;
            btnAutoHideWalls.Width = GetButtonWidth(btnAutoHideWalls.Name);
            btnAlignToCenter.Text = FrameworkStrings.ALIGN_TO_CENTER;
            btnAlignToCenter.Width = GetButtonWidth(btnAlignToCenter.Name);
        }

        /// <summary>
        /// Labels the snapping, edit and free-position buttons at their full widths.
        /// </summary>
        private void SettingCenterButton()
        {
            btnSnapping.Text = FrameworkStrings.SNAPPING;
            btnSnapping.Width = GetButtonWidth(btnSnapping.Name);
            btnEdit.Text = FrameworkStrings.EDIT;
            btnEdit.Width = GetButtonWidth(btnEdit.Name);
            btnFreePosition.Text = FrameworkStrings.FREE_EDITING;
            btnFreePosition.Width = GetButtonWidth(btnFreePosition.Name);
        }
        /// <summary>
        /// Labels the right-hand group. The save-media and lighting buttons stay icon-only and are
        /// only reset to the default width.
        /// </summary>
        private void SettingRightSideButton()
        {
            btnHighlightSelection.Text = FrameworkStrings.HIGHLIGHT_SELECTION;
            btnHighlightSelection.Width = GetButtonWidth(btnHighlightSelection.Name);
            panelVisSettings.Text = FrameworkStrings.VISUALIZATION_EFFECTS;
            panelVisSettings.Width = GetButtonWidth(panelVisSettings.Name);
            btnUltraFrame.Width = m_defaultButtonWidth;
            btnSwitchLight.Width = m_defaultButtonWidth;
            btnLayers.Text = FrameworkStrings.DRAWING_LAYERS;
            btnLayers.Width = GetButtonWidth(btnLayers.Name);
        }

        /// <summary>
        /// Keeps labels on a growing set of buttons as space beyond the icon-only limit grows. Past
        /// 350 the right group keeps labels, past 540 also the center group, past 660 also zoom and
        /// viewpoints. Example at 100%: a width of 1250 gives 410 extra, so left and right groups
        /// keep labels and the rest become icons. Top and center viewpoint buttons are never kept
        /// here.
        /// </summary>
        private void SettingLowerControlButtonSize()
        {
            var bullets = new List<Button>();
            bullets.Add(btnHideObject);
            bullets.Add(btnAutoHideWalls);
            bullets.Add(btnAlignToCenter);
            double extraWidth = this.Width - DpiCompensateHelper.CompensateDpi(m_fullButtonMode);
            if (extraWidth > DpiCompensateHelper.CompensateDpi(350))
            {
                bullets.Add(btnHighlightSelection);
                bullets.Add(panelVisSettings);
                bullets.Add(btnUltraFrame);
                bullets.Add(btnSwitchLight);
                bullets.Add(btnLayers);
            }

            if (extraWidth > DpiCompensateHelper.CompensateDpi(540))
            {
                bullets.Add(btnSnapping);
                bullets.Add(btnEdit);
                bullets.Add(btnFreePosition);
            }

            if (extraWidth > DpiCompensateHelper.CompensateDpi(660))
            {
                bullets.Add(btnZoomApply);
                bullets.Add(btnViewpoints);
            }

            // First strips labels from every button not in the keep list, then restores labels and
            // widths on the kept ones tier by tier.
            SetSmallSizeButtonWidth(bullets);
            SettingLeftSideButton();
            if (extraWidth > DpiCompensateHelper.CompensateDpi(350))
            {
                SettingRightSideButton();

            }

            if (extraWidth > DpiCompensateHelper.CompensateDpi(540))
            {
                SettingCenterButton();
            }

            if (extraWidth > DpiCompensateHelper.CompensateDpi(660))
            {
                btnZoomApply.Text = FrameworkStrings.ZOOM_TO_SELECTION;
                btnZoomApply.Width = GetButtonWidth(btnZoomApply.Name);
                btnViewpoints.Text = FrameworkStrings.VIEW_POINTS;
                btnViewpoints.Width = GetButtonWidth(btnViewpoints.Name);
            }
        }

        /// <summary>
        /// Strips the label and sets the default width on each Button in the table not listed as an
        /// exception; a null list strips all of them. Buttons that already have no text keep their
        /// current width.
        /// </summary>
        private void SetSmallSizeButtonWidth(List<Button> exception = null)
        {
            foreach (var control in m_tableLayoutPanel.Controls)
            {
                var button = control as Button;
                if (button != null)
                {
                    if (exception == null || !exception.Contains(button))
                    {
                        if (!string.IsNullOrEmpty(button.Text))
                        {
                            button.Text = string.Empty;
                            button.Width = m_defaultButtonWidth;
                        }
                    }
                }
            }
        }





        /// <summary>
        /// Public entry for key handling elsewhere to report the current modifier keys.
        /// </summary>
        public void NotifyModifierKeysChanged(Keys modifierKeys)
        {
            OnModifierKeysChanged(modifierKeys);
        }

        /// <summary>
        /// Maps modifier keys to the snap buttons. While reaction is off, any report other than
        /// Control alone turns it back on and is otherwise ignored. Combinations and unknown keys
        /// are ignored. A single modifier checks its button, and the next Keys.None after it
        /// unchecks all three. Example: Shift down checks Shift; Shift up clears it.
        /// </summary>
        private void OnModifierKeysChanged(Keys modifierKeys)
        {
            if (!ReactToChangedModifierKeys)
            {
                if (modifierKeys != Keys.Control)
                {
                    ReactToChangedModifierKeys = !ReactToChangedModifierKeys;
                }
                return;
            }
            // Skipped while a snap button handler is already updating the panel, so the handlers'
            // own Checked changes don't loop back here.
            if (m_isInternalCheck)
            {
                return;
            }

            switch (modifierKeys)
            {
                case Keys.Shift | Keys.Control:
                case Keys.Shift | Keys.Alt:
                    return;
                case Keys.Shift:
                case Keys.Control:
                case Keys.Alt:
                    {
                        m_prevWasShiftUp = true; 
                        break;
                    }
                case Keys.None:
                    {
                        if (m_prevWasShiftUp)
                        {
                            m_prevWasShiftUp = false; 
                            break;
                        }
                        m_prevWasShiftUp = false; 
                        return;
                    }
                default:
                    return;
            }

            // Clearing first keeps exactly one button checked afterwards; for Keys.None, no flag
            // matches below, so all three stay cleared.
            UncheckedSnapButtons();
            if ((modifierKeys & Keys.Control) != 0)
            {
                m_locateParamsControl.CtrlButton.Checked = true;
            }
            else if ((modifierKeys & Keys.Alt) != 0)
            {
                m_locateParamsControl.AltButton.Checked = true;
            }
            else if ((modifierKeys & Keys.Shift) != 0)
            {
                m_locateParamsControl.ShiftButton.Checked = true;
            }
        }

        /// <summary>
        /// Each assignment raises that button's handler, so unchecking here also restores
        /// KeepCurrentConnector and a Horizontal transformation mode through those handlers.
        /// </summary>
        private void UncheckedSnapButtons()
        {
            if (m_locateParamsControl.CtrlButton != null && m_locateParamsControl.AltButton != null &&
                m_locateParamsControl.ShiftButton != null)
            {
                m_locateParamsControl.CtrlButton.Checked = false;
                m_locateParamsControl.AltButton.Checked = false;
                m_locateParamsControl.ShiftButton.Checked = false;
            }
        }
        

        /// <summary>
        /// In create-new-tool mode it preselects Alt when auto free-connector is requested and Ctrl
        /// otherwise; in other modes it clears all three. The panel opens in screen coordinates
        /// offset from the first separator. When activated with Ctrl, modifier reaction starts off,
        /// so Control-only reports are ignored until another key state arrives.
        /// </summary>
        public void ShowLocateParamsPanel(bool createNewToolMode = false, bool autoFreeConnectorMode = false,
            bool activatedWithCtrl = false)
        {
            if (createNewToolMode)
            {
                m_locateParamsControl.CtrlButton.Checked = !autoFreeConnectorMode;
                m_locateParamsControl.AltButton.Checked = autoFreeConnectorMode;
            }
            else
            {
                m_locateParamsControl.CtrlButton.Checked = false;
                m_locateParamsControl.AltButton.Checked = false;
                m_locateParamsControl.ShiftButton.Checked = false;
            }
            var p = this.PointToScreen(new Point(verticalSeparator1.Left + m_locateParamsControl.Width, 1));
            m_locateParamsControl.Show(p);
            ReactToChangedModifierKeys = !activatedWithCtrl;
        }

        /// <summary>
        /// Resets the panel's buttons before hiding it so the next show starts from a clean state.
        /// </summary>
        public void HideLocateParamsPanel()
        {
            m_locateParamsControl.ResetButtons();
            m_locateParamsControl.Hide();
        }

        /// <summary>
        /// Note the tuple stores the work mode before the view mode, the reverse of the parameter
        /// order; OnBtnViewpointsClick reads them back by item position.
        /// </summary>
        public void CheckViewpointsButton(SidePanelWorkModes sidePanelMode, ViewModes viewMode, WorkModes workMode)
        {
            m_viewpointsSettings = new Tuple<SidePanelWorkModes, WorkModes, ViewModes>(sidePanelMode, workMode, viewMode);
            btnViewpoints.Checked = true;
        }
        /// <summary>
        /// Ignored during internal updates, otherwise the icon follows the new state and the
        /// setting is written.
        /// </summary>
        private void OnBtnAutoHideWallsCheckedChanged(object sender, EventArgs e)
        {
            if (m_isInternalCheck)
            {
                return;
            }
            btnAutoHideWalls.Icon = btnAutoHideWalls.Checked ? Get.SkinManager.GetIconById("Main\\AutoHideWalls.ico", 24) : Get.SkinManager.GetIconById("Main\\AutoHideWallsOff.ico", 24);
            Get.PritezaSettings.CurrentUserSettings.AutoHideWallsAndCeil = btnAutoHideWalls.Checked;
        }

        /// <summary>
        /// The layers and visualization popups are mutually exclusive, so checking one unchecks the
        /// other. If the layers popup reports zero height after showing, the button is unchecked,
        /// which re-enters this handler and hides the popup.
        /// </summary>
        private void OnBtn3DDrawingLayersCheckedChanged(object sender, EventArgs e)
        {
            if (btnLayers.Checked)
            {
                panelVisSettings.Checked = false;
               var point = this.PointToScreen(new Point(btnLayers.Right, 0));
                Priteza.Framework.Forms.CommonForms.DrawingLayers3DControl.Show(point);
                if (Priteza.Framework.Forms.CommonForms.DrawingLayers3DControl.Height == 0)
                {
                    btnLayers.Checked = false;
                }
            }
            else
            {
                Priteza.Framework.Forms.CommonForms.DrawingLayers3DControl.Hide();
            }
        }

        /// <summary>
        /// Loads both items' checks from settings right before showing, so the menu always reflects
        /// the current values.
        /// </summary>
        private void OnAutoHideWallsRightButtonClicked(object sender, EventArgs e)
        {
            m_menuItemHideSani.Checked = Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView;
            m_menuItemHideMurals.Checked = Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView;
            m_contextMenuHideSani.Show(btnAutoHideWalls, 0, 0);
        }

        /// <summary>
        /// In Edges and Aperture no menu opens. In object modes the items reflect the
        /// zoom-without-changing-angle setting; in other modes they reflect the zoom-part-of-region
        /// setting, each item showing one side of the boolean.
        /// </summary>
        private void OnBtnZoomRightClick(object sender, EventArgs e)
        {
            if (Get.UIManager.WorkMode == WorkModes.Edges || Get.UIManager.WorkMode == WorkModes.Aperture)
            {
                return;
            }
            if (Get.UIManager.WorkMode == WorkModes.Mural || Get.UIManager.WorkMode == WorkModes.RoomObject ||
                Get.UIManager.WorkMode == WorkModes.Kitchen)
            {
                m_menuItemZoomAndChangeViewpoint.Checked = !Get.PritezaSettings.CurrentUserSettings.ZoomToSelectedObjectWithoutChangeAngle;
                m_menuItemZoomAndMoveToCenter.Checked = Get.PritezaSettings.CurrentUserSettings.ZoomToSelectedObjectWithoutChangeAngle;
            }
            else
            {
                m_menuItemZoomAndChangeViewpoint.Checked = !Get.PritezaSettings.CurrentUserSettings.ZoomPartOfRegion;
                m_menuItemZoomAndMoveToCenter.Checked = Get.PritezaSettings.CurrentUserSettings.ZoomPartOfRegion;
            }
            m_contextMenuZoom.Show(btnZoomApply, 0, 0);
        }

        /// <summary>
        /// Checked is set only by UpdateFlyAroundRoomButton (AutoCheck is off), so a checked button
        /// means the flight is running and the click stops it.
        /// </summary>
        private void OnBtnFlyAroundRoomClick(object sender, EventArgs e)
        {
            if (btnFlyAroundRoom.Checked)
            {
                Get.OperationManager.Execute("void StopAnimator(void)");
            }
            else
            {
                Get.OperationManager.Execute("void FlyAroundRoom()");
            }
        }

        /// <summary>
        /// Shows the settings popup at the button's right edge, top of the toolbar, after closing
        /// the layers popup.
        /// </summary>
        private void OnVisualizationSettingsChecked(object sender, EventArgs e)
        {
            if (panelVisSettings.Checked)
            {
                btnLayers.Checked = false;
                var point = this.PointToScreen(new Point(panelVisSettings.Right, 0));
                Priteza.Framework.Forms.CommonForms.VisualizationSettingsControl.Show(point);
            }
            else
            {
                Priteza.Framework.Forms.CommonForms.VisualizationSettingsControl.Hide();
            }
        }

        /// <summary>
        /// Right-click flips the effects setting itself, independent of whether the popup is open.
        /// </summary>
        private void OnVisualizationSettingsClick(object sender, EventArgs e)
        {
            Get.PritezaSettings.CurrentUserSettings.EnableVisualizationEffects = !Get.PritezaSettings.CurrentUserSettings.EnableVisualizationEffects;
            UpdateVisualizationEffectsButton();
        }

        /// <summary>
        /// Ignored while a save or photo-tuning action is running. The menu is right-aligned to the
        /// button: a menu 200 wide over a 40-wide button opens at X -160.
        /// </summary>
        private void OnUltraFrame(object sender, EventArgs e)
        {
            if (m_controlDown)
                return;

            ContextMenuRenderer.SetContextMenuStyle(m_contextMenuSaveMedia);
            m_contextMenuSaveMedia.Show(btnUltraFrame, -m_contextMenuSaveMedia.Width + btnUltraFrame.Width, 0);
        }

        /// <summary>
        /// m_controlDown is held for the whole Execute call and cleared in finally, so a click on
        /// the save-media button meanwhile is ignored even if the operation throws.
        /// </summary>
        private void OnSavePictureClick(object sender, EventArgs e)
        {
            try
            {
                m_controlDown = true;
                Get.OperationManager.Execute("void SavePictureWithDialog(void)");
            }
            finally
            {
                m_controlDown = false;
            }
        }

        /// <summary>
        /// The video operation gets the current edition's main form as owner, or this toolbar when
        /// no edition form is available.
        /// </summary>
        private void OnSaveVideoClick(object sender, EventArgs e)
        {
            try
            {
                m_controlDown = true;
                Control form = Get.EditionManager?.CurrentEdtion?.MainForm;
                if (form == null)
                {
                    form = this;
                }
                Get.OperationManager.Execute("View3D.Controls::void SaveVideo()", form);
            }
            finally
            {
                m_controlDown = false;
            }
        }

        private void OnPhotoTuningRenderFullSize(object sender, EventArgs e)
        {
            try
            {
                m_controlDown = true;
                Get.OperationManager.Execute("DialogResult ShowPanoramaRenderForm()", null, null);
            }
            finally
            {
                m_controlDown = false;
            }
        }

        /// <summary>
        /// Dispatches on the active photo-tuning renderer type; any other type does nothing.
        /// </summary>
        private void OnMenuItemPhotoTuning(object sender, EventArgs e)
        {
            try
            {
                m_controlDown = true;
                if (Get.PritezaSettings.ActivePhotoTuningRenderer == PhotoTuningRendererTypes.VRay)
                {
                    Get.OperationManager.Execute(
                        "void VraySceneRenderer::ShowVRayPreviewForm(void)");
                }
                else if (Get.PritezaSettings.ActivePhotoTuningRenderer == PhotoTuningRendererTypes.MentalRay)
                {
                    Get.OperationManager.Execute(
                        "void MiroTo::ShowMentalRayPreviewForm(void)");
                }
            }
            finally
            {
                m_controlDown = false;
            }
        }

        /// <summary>
        /// The wait cursor stays up for the whole rendering call; the render size comes from the
        /// fast photo-tuning size in user settings.
        /// </summary>
        private void OnMenuItemFastPhotoTuning(object sender, EventArgs e)
        {
            using (var waitCursor = new WaitCursor())
            {
                var settingRenderSize = Get.PritezaSettings.CurrentUserSettings.PhototuningFastSize;
                Get.OperationManager.Execute("void VraySceneRenderer::StartSuperFastRendering(int, int)",
                    settingRenderSize.Width, settingRenderSize.Height);
            }
        }

        private void OnMenuItemRenderingQueue(object sender, EventArgs e)
        {
            try
            {
                m_controlDown = true;
                if (Get.PritezaSettings.ActivePhotoTuningRenderer == PhotoTuningRendererTypes.VRay)
                {
                    Get.OperationManager.Execute(
                        "void VraySceneRenderer::ShowVRayRenderingQueueForm(void)");
                }
                else if (Get.PritezaSettings.ActivePhotoTuningRenderer == PhotoTuningRendererTypes.MentalRay)
                {
                    Get.OperationManager.Execute("void MentalRayExporter::ToggleRenderingQueueDialogVisibility()", null, null);
                }
            }
            finally
            {
                m_controlDown = false;
            }
        }

        /// <summary>
        /// Rechecks both items from the document's lighting mode each time, then opens the menu
        /// right-aligned to the button.
        /// </summary>
        private void OnSwitchLightClick(object sender, EventArgs e)
        {
            m_menuItemSwitchOnlyLight.Checked = Get.Document.CurrentLightingMode.Type == Datamodel.Architect.Lights.LightingModeTypes.Nightlight;
            m_menuItemSwitchEnvironmentLight.Checked = Get.Document.CurrentLightingMode.Type == Datamodel.Architect.Lights.LightingModeTypes.Daylight;
            ContextMenuRenderer.SetContextMenuStyle(m_contextMenuSwitchLight);
            m_contextMenuSwitchLight.Show(btnSwitchLight, -m_contextMenuSwitchLight.Width + btnSwitchLight.Width, 0);
        }

        /// <summary>
        /// The button icon changes before the operation runs, so it shows the chosen mode even if
        /// switching fails.
        /// </summary>
        private void OnMenuItemNightLight(object sender, EventArgs e)
        {
            btnSwitchLight.Icon = Get.SkinManager.GetIconById("Main\\InsideLight_2D_24.ico", 24);
            var lightingMode = LightingMode.GetLightMode(Get.Document, LightingModeTypes.Nightlight);
            Get.OperationManager.Execute("void MiroTo::SetLightingMode(LightingMode)", lightingMode);
        }

        private void OnMenuItemSunlight(object sender, EventArgs e)
        {
            btnSwitchLight.Icon = Get.SkinManager.GetIconById("Main\\Sunlight_2D_24.ico", 24);
            var lightingMode = LightingMode.GetLightMode(Get.Document, LightingModeTypes.Daylight);
            Get.OperationManager.Execute("void MiroTo::SetLightingMode(LightingMode)", lightingMode);
        }

        /// <summary>
        /// Disposes the component container when set, then lets the base class dispose the
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (m_components != null))
            {
                m_components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void OnBtnZoomClick(object sender, EventArgs e)
        {
            ApplyZoom();
        }

        /// <summary>
        /// The tool is cleared to none before ZoomWindow is set, so the call always goes through a
        /// change of tool type even when ZoomWindow was already current.
        /// </summary>
        private void OnBtnZoomWindowClick(object sender, EventArgs e)
        {
            Get.UIManager.SetCurrentToolType(ToolTypes.none);
            Get.UIManager.SetCurrentToolType(ToolTypes.ZoomWindow);
        }

        /// <summary>
        /// Builds a viewpoint that frames the current selection for the work mode, or switches to
        /// the zoom-region tool when the part-of-region setting is on. Region modes read the
        /// current room's region without a null check, so they need a current room. Modes not
        /// listed do nothing.
        /// </summary>
        private void ApplyZoom()
        {
            Viewpoint viewpoint = null;
            switch (Get.UIManager.WorkMode)
            {
                case WorkModes.Walls:
                    var wall = Get.CurWall;
                    if (wall == null)
                    {
                        break;
                    }

                    // Uses the main region of the back face when that face belongs to a room.
                    // Otherwise it uses the front face. Without a current wall, nothing happens.
                    var region = ((ConstructionFace)wall.BackFace).Room != null ? ((ConstructionFace)wall.BackFace).Surface.MainRegion : ((ConstructionFace)wall.FrontFace).Surface.MainRegion;
                    if (region != null)
                    {
                        if (Get.PritezaSettings.CurrentUserSettings.ZoomPartOfRegion)
                        {
                            Get.UIManager.SetCurrentToolType(ToolTypes.none);
                            Get.UIManager.SetCurrentToolType(ToolTypes.ZoomRegion);
                        }
                        else
                        {
                            viewpoint = new FrontViewOfRegionViewpoint(Get.Camera, (MainRegion)region);
                        }
                    }
                    break;
                case WorkModes.Mural:
                case WorkModes.RoomObject:
                case WorkModes.Kitchen:
                    var roomElement = Get.GetCurrentRoomElement();
                    if (roomElement != null)
                    {
                        // With the without-changing-angle setting the camera keeps its direction;
                        // otherwise a side view of the element's room objects is built.
                        if (Get.PritezaSettings.CurrentUserSettings.ZoomToSelectedObjectWithoutChangeAngle)
                        {
                            viewpoint = new CameraViewOfRoomElementViewpoint(roomElement, Get.Camera);
                        }
                        else
                        {
                            // The side view is built from the element's room objects (the object itself or those of
                            // its group); an element without room objects keeps the camera's direction.
                            var roomObjects = roomElement is global::Priteza.Datamodel.Architect.GroupObjects.GroupObject groupObject
                                ? groupObject.GetAllSubgroupsChildren().OfType<RoomObject>().ToList()
                                : roomElement is RoomObject roomObject ? new List<RoomObject> { roomObject } : new List<RoomObject>();
                            viewpoint = roomObjects.Count > 0
                                ? new SideViewOfRoomObjectViewpoint(roomObjects, Get.Camera)
                                : new CameraViewOfRoomElementViewpoint(roomElement, Get.Camera);
                        }
                    }
                    break;
                case WorkModes.Regions:
                case WorkModes.Choose:
                case WorkModes.PlaceTiles:
                case WorkModes.PlaceMaterial:
                case WorkModes.Parquet:
                    if (Get.PritezaSettings.CurrentUserSettings.ZoomPartOfRegion)
                    {
                        Get.UIManager.SetCurrentToolType(ToolTypes.none);
                        Get.UIManager.SetCurrentToolType(ToolTypes.ZoomRegion);
                    }
                    else
                    {
                        viewpoint = new FrontViewOfRegionViewpoint(Get.Camera, Get.CurRoom.CurrentRegion);
                    }
                    break;
                case WorkModes.Aperture:
                    if (Get.CurAperture == null)
                    {
                        break;
                    }

                    viewpoint = new FrontViewOfApertureViewpoint();
                    break;
                case WorkModes.Edges:
                    if (Get.CurRoom.EdgeManager.CurrentEdge == null)
                    {
                        break;
                    }

                    viewpoint = new ToEdgeViewpoint();
                    break;
            }
            // After a front view of a region, the current level's ceiling is hidden when the
            // camera ends at or above room height and the region isn't the ceiling or upper limit.
            // Example: room height 250 and a wall region view at Z 260 hides the ceiling.
            if (viewpoint != null)
            {
                ActivateViewpoint(viewpoint);
                var frontViewOfRegionViewpoint = viewpoint as FrontViewOfRegionViewpoint;
                if (frontViewOfRegionViewpoint != null)
                {
                    if (frontViewOfRegionViewpoint.Location.Z >= Get.CurRoom.Height &&
                        frontViewOfRegionViewpoint.TypeOfConstruction !=
                        FrontViewOfRegionViewpoint.ConstructionTypes.RoomCeil &&
                        frontViewOfRegionViewpoint.TypeOfConstruction !=
                        FrontViewOfRegionViewpoint.ConstructionTypes.UpperLimit)
                    {
                        Get.OperationManager.Execute("View3D::void SetCurLevelCeilVisibility(bool visible)", false);
                    }
                }
            }
        }

        private void OnCenterVpClick(object sender, EventArgs e)
        {
            ActivateViewpoint(new CenterViewpoint());
        }

        private void OnBtnTopVpClick(object sender, EventArgs e)
        {
            ActivateViewpoint(new TopViewpoint());
        }

        /// <summary>
        /// Same capture-and-activate step as a viewpoint menu click, but without a camera null
        /// check and without raising the update-viewpoints event.
        /// </summary>
        private void ActivateViewpoint(Viewpoint viewpoint)
        {
            var sourceViewPoint = new Viewpoint(string.Empty);
            sourceViewPoint.Assign(Get.Camera);
            sourceViewPoint.SaveInvisibleObjects(Get.CurLevel);
            Get.DocumentManager.ViewpointManager.ActivateViewpoint(sourceViewPoint, viewpoint, Get.CurRoom, false);
        }

        /// <summary>
        /// A stop click only clears the flag; a start click needs a current room element and
        /// changes the description. The icon follows the state only when UpdateAnimateButton is
        /// called.
        /// </summary>
        private void OnBtnAnimateClick(object sender, EventArgs e)
        {
            if (m_animationEnabled)
            {
                Get.OperationManager.Execute("void StopAnimator(void)");
                m_animationEnabled = false;
            }
            else
            {
                var roomElement = Get.GetCurrentRoomElement();
                if (roomElement != null)
                {
                    m_animationEnabled = true;
                    btnAnimate.Description = FrameworkStrings.STOP_ANIMATION;
                    Get.OperationManager.Execute("void AnimateAllElements()", roomElement);
                }
            }
            btnAnimate.Invalidate();
        }

        /// <summary>
        /// Centers the selection according to the work mode; other modes do nothing.
        /// </summary>
        private void OnBtnAlignToCenterClick(object sender, EventArgs e)
        {
            switch (Get.UIManager.WorkMode)
            {
                case WorkModes.Mural:
                case WorkModes.RoomObject:
                case WorkModes.Kitchen:
                    Get.OperationManager.Execute("void RoomEditor::CenterRoomObject(void)");
                    break;
                case WorkModes.Aperture:
                    Get.OperationManager.Execute("void RoomEditor::CenterAperture(void)");
                    break;
                case WorkModes.Light:
                    Get.OperationManager.Execute("void LevelEditor::CenterLights(void)");
                    break;
            }

        }

        private void OnBtnShowIn2DClick(object sender, EventArgs e)
        {
            Get.OperationManager.Execute("void RoomEditor::ShowIn2D()");
        }

        /// <summary>
        /// The icon always follows the state, but the setting is written only for user clicks, not
        /// while m_isInternalCheck is set.
        /// </summary>
        private void OnBtnHighlightSelectionCheckedChanged(object sender, EventArgs e)
        {
            btnHighlightSelection.Icon = btnHighlightSelection.Checked ? Get.SkinManager.GetIconById("Main\\HighligtSelection.ico", 24) : Get.SkinManager.GetIconById("Main\\HighligtSelectionOff.ico", 24);
            if (m_isInternalCheck)
            {
                return;
            }

            Get.PritezaSettings.CurrentUserSettings.HighlightSelection = btnHighlightSelection.Checked;
        }
        
        /// <summary>
        /// Raised with the requested new edit state; the button's Checked is set by
        /// OnPlaceTool3DStateChanged, not by the click.
        /// </summary>
        public event ActivateEditDelegate ActivateEdit;

        public delegate void ActivateEditDelegate(bool enableEditMode);

        /// <summary>
        /// AutoCheck is off, so the negated current state is the state the user is asking for.
        /// </summary>
        private void OnBtnEditClick(object sender, EventArgs e)
        {
            if (ActivateEdit != null)
            {
                ActivateEdit(!btnEdit.Checked);
            }
        }
        
        /// <summary>
        /// Hides the current wall in Walls mode and the current element elsewhere, then refreshes
        /// the edit and hide buttons because the selection may now be hidden.
        /// </summary>
        private void OnBtnHideObjectClick(object sender, EventArgs e)
        {
            if (Get.UIManager.WorkMode == WorkModes.Walls)
            {
                Get.OperationManager.Execute("View3D::void HideWall()");
            }
            else
            {
                Get.OperationManager.Execute("View3D::void HideElement()");
                btnEdit.Visible = IsEditButtonVisible();
            }
            UpdateWallVisibilityButton();
        }

        /// <summary>
        /// Cleared by ShowLocateParamsPanel when activated with Ctrl, and turned back on by
        /// OnModifierKeysChanged on the first report other than Control alone.
        /// </summary>
        public bool ReactToChangedModifierKeys { get; set; } = true;

        /// <summary>
        /// Toggles snapping, swaps the magnet icon and enables or disables the snap distance
        /// control before notifying listeners.
        /// </summary>
        private void OnBtnSnappingClick(object sender, EventArgs e)
        {
            IsSnappingEnabled = !IsSnappingEnabled;
            if (IsSnappingEnabled)
            {
                btnSnapping.Icon = Get.SkinManager.GetIconById("Main\\magnet.ico", 24);
            }
            else
            {
                btnSnapping.Icon = Get.SkinManager.GetIconById("Main\\magnetOff.ico", 24);
            }

            m_locateParamsControl.SnapDistanceControl.Enabled = IsSnappingEnabled;
            if (LocateParamsChangeEvent != null)
            {
                LocateParamsChangeEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Checking Ctrl unchecks the other two, drops the current connector and sets Horizontal.
        /// The flag is set first so those unchecks return early in their own handlers instead of
        /// overwriting the mode. Unchecking only restores KeepCurrentConnector.
        /// </summary>
        private void OnSnapCtrlButtonCheckedChanged(object sender, EventArgs e)
        {
            if (m_isInternalCheck)
            {
                return;
            }

            m_isInternalCheck = true;
            if (m_locateParamsControl.CtrlButton.Checked)
            {
                m_locateParamsControl.AltButton.Checked = false;
                m_locateParamsControl.ShiftButton.Checked = false;
                KeepCurrentConnector = false;
                TransformationMode = ToolBarTransformationModes.Horizontal;
            }
            else
            {
                KeepCurrentConnector = true;
            }

            if (LocateParamsChangeEvent != null)
            {
                LocateParamsChangeEvent(this, EventArgs.Empty);
            }
            m_isInternalCheck = false;
        }

        /// <summary>
        /// Checking Shift unchecks the others and sets Vertical; unchecking falls back to
        /// Horizontal.
        /// </summary>
        private void OnSnapShiftButtonCheckedChanged(object sender, EventArgs e)
        {
            if (m_isInternalCheck)
            {
                return;
            }

            m_isInternalCheck = true;
            if (m_locateParamsControl.ShiftButton.Checked)
            {
                m_locateParamsControl.AltButton.Checked = false;
                m_locateParamsControl.CtrlButton.Checked = false;
                TransformationMode = ToolBarTransformationModes.Vertical;
            }
            else
            {
                TransformationMode = ToolBarTransformationModes.Horizontal;
            }

            if (LocateParamsChangeEvent != null)
            {
                LocateParamsChangeEvent(this, EventArgs.Empty);
            }
            m_isInternalCheck = false;
        }

        /// <summary>
        /// Copies the control's value as a double and raises only the view-update event.
        /// </summary>
        private void OnObjectToObjectSnapDistanceValueChanged(object sender, EventArgs e)
        {
            if (m_isInternalCheck)
            {
                return;
            }

            m_isInternalCheck = true;
            ObjectToObjectSnapDistance =
                Convert.ToDouble(m_locateParamsControl.SnapDistanceControl.Value);
            if (LocateParamsWithViewUpdateChanged != null)
            {
                LocateParamsWithViewUpdateChanged(this, EventArgs.Empty);
            }
            m_isInternalCheck = false;
        }

        /// <summary>
        /// Checking Alt unchecks the others and sets Polygonal; unchecking falls back to
        /// Horizontal.
        /// </summary>
        private void OnSnapAltButtonCheckedChanged(object sender, EventArgs e)
        {
            if (m_isInternalCheck)
            {
                return;
            }

            m_isInternalCheck = true;
            if (m_locateParamsControl.AltButton.Checked)
            {
                m_locateParamsControl.ShiftButton.Checked = false;
                m_locateParamsControl.CtrlButton.Checked = false;
                TransformationMode = ToolBarTransformationModes.Polygonal;
            }
            else
            {
                TransformationMode = ToolBarTransformationModes.Horizontal;
            }

            if (LocateParamsChangeEvent != null)
            {
                LocateParamsChangeEvent(this, EventArgs.Empty);
            }
            m_isInternalCheck = false;
        }
        
        /// <summary>
        /// AutoCheck toggles the button, and its state is copied to IsPlaceOutsideRoomAllowed
        /// before listeners are told.
        /// </summary>
        private void OnBtnFreePositionCheckedChanged(object sender, EventArgs e)
        {
            IsPlaceOutsideRoomAllowed = btnFreePosition.Checked;
            if (LocateParamsChangeEvent != null)
            {
                LocateParamsChangeEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Opens the restore menu only when something is hidden, relabelling both items for walls
        /// or objects. The first item shows the count, for example "Show all hidden walls (3)".
        /// </summary>
        private void OnHideObjectRightButtonClicked(object sender, EventArgs e)
        {
            if (Get.UIManager.WorkMode == WorkModes.Walls)
            {
                int wallCount = HiddenWallsManager.Instance.HiddenWallsCount();
                if (wallCount > 0)
                {
                    m_contextHideObjects.Items[0].Text = string.Format("{0} ({1})",FrameworkStrings.SHOW_All_HIDDEN_WALLS, wallCount);
                    m_contextHideObjects.Items[1].Text = FrameworkStrings.SHOW_LAST_HIDDEN_WALL;
                    m_contextHideObjects.Show(btnHideObject, 0, 0);
                }
            }
            else
            {
                int objectCount = HiddenElementsManager.Instance.HiddenObjectsCount(true);
                if (objectCount > 0)
                {
                    m_contextHideObjects.Items[0].Text = string.Format("{0} ({1})", FrameworkStrings.SHOW_All_HIDDEN_OBJECTS, objectCount);
                    m_contextHideObjects.Items[1].Text = FrameworkStrings.SHOW_LAST_HIDDEN_OBJECT;
                    m_contextHideObjects.Show(btnHideObject, 0, 0);
                }
            }
        }

        /// <summary>
        /// Restores all hidden walls in Walls mode or all hidden objects elsewhere, then refreshes
        /// the buttons that depend on visibility.
        /// </summary>
        private void OnMenuItemAllHideObjectsClick(object sender, EventArgs e)
        {
            switch (Get.UIManager.WorkMode)
            {
                case WorkModes.Walls:
                    Get.OperationManager.Execute("View3D::void ShowHiddenWalls()");
                    break;
                default:
                    Get.OperationManager.Execute("View3D::void ShowHiddenObjects()");
                    btnEdit.Visible = IsEditButtonVisible();
                    break;
            }
            UpdateWallVisibilityButton();
        }

        /// <summary>
        /// Restores only the most recently hidden wall or element, then refreshes the same buttons.
        /// </summary>
        private void OnMenuItemLastHideObjectsClick(object sender, EventArgs e)
        {
            switch (Get.UIManager.WorkMode)
            {
                case WorkModes.Walls:
                    Get.OperationManager.Execute("View3D::void UnhideLastWall()");
                    break;
                default:
                    Get.OperationManager.Execute("View3D::void UnhideLastElement()");
                    btnEdit.Visible = IsEditButtonVisible();
                    break;
            }
            UpdateWallVisibilityButton();
        }

        /// <summary>
        /// Stores the choice in the setting for the current mode and zooms at once with it.
        /// </summary>
        private void OnMenuItemZoomAndChangeViewpointClick(object sender, EventArgs e)
        {
            if (Get.UIManager.WorkMode == WorkModes.Mural || Get.UIManager.WorkMode == WorkModes.RoomObject ||
                Get.UIManager.WorkMode == WorkModes.Kitchen)
            {
                Get.PritezaSettings.CurrentUserSettings.ZoomToSelectedObjectWithoutChangeAngle = false;
            }
            else
            {
                Get.PritezaSettings.CurrentUserSettings.ZoomPartOfRegion = false;
            }
            ApplyZoom();
        }

        /// <summary>
        /// Stores the opposite choice for the current mode and zooms at once.
        /// </summary>
        private void OnMenuItemZoomAndMoveClick(object sender, EventArgs e)
        {
            if (Get.UIManager.WorkMode == WorkModes.Mural || Get.UIManager.WorkMode == WorkModes.RoomObject ||
                Get.UIManager.WorkMode == WorkModes.Kitchen)
            {
                Get.PritezaSettings.CurrentUserSettings.ZoomToSelectedObjectWithoutChangeAngle = true;
            }
            else
            {
                Get.PritezaSettings.CurrentUserSettings.ZoomPartOfRegion = true;
            }
            ApplyZoom();
        }

        /// <summary>
        /// The item's Checked was loaded from this setting when the menu opened, so storing its
        /// negation flips the setting; wall visibility on the current level is then recomputed.
        /// </summary>
        private void OnMenuItemSaniHideClick(object sender, EventArgs e)
        {
            Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView = !m_menuItemHideSani.Checked;
            Get.OperationManager.Execute("void RoomEditor::UpdateCurLevelWallsVisibility()");
        }

        private void OnMenuItemMuralsHideClick(object sender, EventArgs e)
        {
            Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView = !m_menuItemHideMurals.Checked;
            Get.OperationManager.Execute("void RoomEditor::UpdateCurLevelWallsVisibility()");
        }

        /// <summary>
        /// Once the handle exists, a resize closes both popups, which were placed for the old size,
        /// and picks the label tier for the new width before the base handler runs.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            if (Created)
            {
               
                HidePanels();
                UpdateButtonSizes();
                
            }
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Unchecking raises each button's CheckedChanged handler, which hides the matching popup;
        /// buttons already unchecked are left alone.
        /// </summary>
        public void HidePanels()
        {
            if (btnLayers.Checked)
            {
                btnLayers.Checked = false;
            }

            if (panelVisSettings.Checked)
            {
                panelVisSettings.Checked = false;
            }
        }
    }
}

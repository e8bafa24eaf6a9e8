/*
 * Bottom toolbar for a work view. Its buttons switch pan, ruler, zoom, distance and centering
 * tools, set the view size, toggle the grid and its density, choose snapping modes, and open the
 * drawing-layers popup. SetWorkView binds the toolbar to one view. That view's ScaleChanged and
 * UpdateToolBarEvent call UpdateControls, which copies view state into the controls while
 * UpdateControlsMode keeps CheckedChanged handlers from writing it back. Snapping state lives in
 * the menu checks, which UpdateSnapping folds into Get.UIManager.SnapMode. Each resize switches
 * the button labels between full, short and icon-only layouts by comparing Width with two summed
 * width estimates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Priteza.Datamodel;
using Priteza.Datamodel.Document;
using Priteza.Framework.Edition;
using Priteza.Framework.Forms;
using static Priteza.Framework.Forms.CommonForms;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util;

namespace Priteza.Framework.UI
{
    ////////////////////////////////////////////////////////////////////////////////////////////////

    public partial class StandardToolBar : PritezaPanelForm
    {
        /// <summary>
        /// Items of the snapping context menu. Each Checked flag stands for one snapping mode, and
        /// UpdateSnapping ORs the checked ones into a single ToolSnapModes value.
        /// </summary>
        private ToolStripMenuItem m_menuSnapToGrid;
        private ToolStripMenuItem m_menuSnapToGridCenter;
        private ToolStripMenuItem m_menuSnapToTile;
        private ToolStripSeparator m_separator4;
        private ToolStripMenuItem m_menuSnapToTileCenter;
        private ToolStripSeparator m_separator5;
        private ToolStripMenuItem m_menuSnapToObjects;
        private ToolStripMenuItem m_menuSnapToGoldenRatio;
        private ToolStripSeparator m_separator6;
        private ToolStripMenuItem m_menuNoSnapping;
        private ToolStripMenuItem m_menuSetDefault;
        private Panel m_panelTop;
        private Panel m_panelBottom;
        private AdvancedButton m_buttonZoomOut;
        private Panel m_panel1;
        private AdvancedButton m_buttonZoomIn;
        /// <summary>
        /// Shows the current view size as text and accepts a picked or typed size. Its item list is
        /// rebuilt on drop-down whenever the cached measurement system or unit no longer matches
        /// the current one.
        /// </summary>
        private AdvancedComboBox m_comboViewSize;
        private VerticalSeparator m_separatorRightmost;
        private VerticalSeparator m_separator1;
        private ToolButton m_buttonSelect;
        /// <summary>
        /// Holds every toolbar control in a single row. The width estimates iterate its
        /// ColumnStyles and its direct Controls, so controls nested in m_panel1 or m_panel2 count
        /// only through their panel's width.
        /// </summary>
        private TableLayoutPanel m_tableLayoutPanelButtons;
        private AdvancedButton m_buttonPan;
        private AdvancedButton m_buttonRuler;
        private AdvancedButton m_buttonViewpoints;
        private AdvancedButton m_buttonZooming;
        private AdvancedButton m_buttonFitToAll;
        private VerticalSeparator m_separator2;
        private AdvancedButton m_buttonZoomToSelectedObject;
        private AdvancedButton m_buttonEnableGrid;
        private Panel m_panel2;
        /// <summary>
        /// Grid spacing editor. A value change is written to WorkView.GridDensity and to the
        /// document's grid properties.
        /// </summary>
        private NumericUpDownEx m_numericGridDensity;
        /// <summary>
        /// A left click toggles all snapping off or restores it; a right click opens
        /// m_contextMenuSnapping under the button.
        /// </summary>
        private AdvancedButton m_buttonSnappingMode;
        /// <summary>
        /// Inverted relative to the tool: Checked means CollisionMapTool.UseCollisionMap is false,
        /// and both UpdateCollisionMapButton and OnButtonCollisionMapCheckedChanged apply the
        /// negation.
        /// </summary>
        private AdvancedButton m_buttonCollisionMap;
        private VerticalSeparator m_separator4_VERI;
        private AdvancedButton m_buttonEdit;
        private AdvancedButton m_buttonSetDistance;
        private AdvancedButton m_buttonCentering;
        /// <summary>
        /// AutoCheck button whose Checked state tracks whether the drawing-layers popup is shown;
        /// unchecking it hides the popup.
        /// </summary>
        private AdvancedButton m_buttonDrawingLayers;
        private AdvancedButton m_buttonAlignToCenter;
        private AdvancedButton m_buttonShowIn3D;
        /// <summary>
        /// Built in the constructor rather than in InitializeComponent, from the menu items created
        /// there.
        /// </summary>
        private ContextMenuStrip m_contextMenuSnapping;
        /// <summary>
        /// Measurement system and unit that the combo items were last built with;
        /// OnComboViewSizeDropDown compares them to the current ones.
        /// </summary>
        private Unit.MeasurementSystem m_measurementSystem;
        private Unit m_unit;
        /// <summary>
        /// Short-label widths for five buttons, filled by InitButtonWidthVerticalDictionary and
        /// read by GetDecompressedWidth(Button); other buttons fall back to 40.
        /// </summary>
        private Dictionary<string, int> m_CompressedButtonWidth;
        /// <summary>
        /// Full-label widths keyed by button Name, filled by InitButtonWidthHorizontalDictionary
        /// and read by GetCompressedWidth(Button).
        /// </summary>
        private Dictionary<string, int> m_DecompressedButtonWidth;
        /// <summary>
        /// Snapshot of the six snapping checks taken when snapping is switched off, so
        /// SwitchSnappingMode can restore the same combination later.
        /// </summary>
        private bool m_bSnapTo;
        private bool m_bGolden;
        private bool m_bGrid;
        private bool m_bGridCenter;
        private bool m_bTile;
        private bool m_bTileCenter;
        /// <summary>
        /// Set while UpdateCollisionMapButton writes the button state, so the CheckedChanged
        /// handler does not push that value back into CollisionMapTool.
        /// </summary>
        private bool m_ignoreChanges = false;
        /// <summary>
        /// True only while the popup is open after a successful show. When the popup is shown again
        /// with this flag set, the code knows it is refreshing an open popup rather than handling a
        /// fresh click, and skips the warning message.
        /// </summary>
        private bool m_DrawingLayersOpeningByUser = false;
        /// <summary>
        /// Gap left on each side of the parent control. InitSizeAndPosition replaces the design
        /// value with the DPI-compensated value in place, so running that method twice would
        /// compensate twice.
        /// </summary>
        private int m_indent = 40;
        /// <summary>
        /// Side length of the square zoom-in and zoom-out buttons, compensated in
        /// InitSizeAndPosition.
        /// </summary>
        private int m_height = 20;
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Controls sit in columns 1 to 25 of one row. The Absolute columns 0, 3,
        /// 11, 14, 16, 18 and 23 are 4 or 8 pixel gaps that add up to 40. The 100% column 24
        /// absorbs the leftover width, which pushes the drawing-layers button in column 25 to the
        /// right edge. The view-size combo and the zoom buttons share m_panel1, and the density
        /// editor sits in m_panel2. The collision-map button starts hidden and the grid button
        /// starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_menuSnapToGrid = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuSnapToGridCenter = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_separator4 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuSnapToTile = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuSnapToTileCenter = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_separator5 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuSnapToObjects = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuSnapToGoldenRatio = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_separator6 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuNoSnapping = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuSetDefault = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_panelTop = new System.Windows.Forms.Panel();
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_panel1 = new System.Windows.Forms.Panel();
            this.m_buttonZoomOut = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonZoomIn = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_comboViewSize = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_tableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
            this.m_buttonSelect = new Priteza.Framework.Skin.Controls.ToolButton();
            this.m_buttonPan = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonRuler = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_separator1 = new Priteza.Framework.Skin.Controls.VerticalSeparator();
            this.m_buttonViewpoints = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonZooming = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonFitToAll = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_separator2 = new Priteza.Framework.Skin.Controls.VerticalSeparator();
            this.m_buttonShowIn3D = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonZoomToSelectedObject = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonEnableGrid = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_panel2 = new System.Windows.Forms.Panel();
            this.m_numericGridDensity = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_buttonSnappingMode = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_separator4_VERI = new Priteza.Framework.Skin.Controls.VerticalSeparator();
            this.m_buttonCollisionMap = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonEdit = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonSetDistance = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonAlignToCenter = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonCentering = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_separatorRightmost = new Priteza.Framework.Skin.Controls.VerticalSeparator();
            this.m_buttonDrawingLayers = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_panel1.SuspendLayout();
            this.m_tableLayoutPanelButtons.SuspendLayout();
            this.m_panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_menuSnapToGrid
            // 
            this.m_menuSnapToGrid.Name = "m_menuSnapToGrid";
            this.m_menuSnapToGrid.Text = "Snap to grid";
            this.m_menuSnapToGrid.Click += new System.EventHandler(this.OnMenuSnapToClick);
            // 
            // m_menuSnapToGridCenter
            // 
            this.m_menuSnapToGridCenter.Name = "m_menuSnapToGridCenter";
            this.m_menuSnapToGridCenter.Text = "Snap to grid center";
            this.m_menuSnapToGridCenter.Click += new System.EventHandler(this.OnMenuSnapToClick);
            // 
            // m_menuSnapToTile
            // 
            this.m_menuSnapToTile.Name = "m_menuSnapToTile";
            this.m_menuSnapToTile.Text = "Snap to tile";
            this.m_menuSnapToTile.Click += new System.EventHandler(this.OnMenuSnapToClick);
            // 
            // m_menuSnapToTileCenter
            // 
            this.m_menuSnapToTileCenter.Name = "m_menuSnapToTileCenter";
            this.m_menuSnapToTileCenter.Text = "Snap to tile center";
            this.m_menuSnapToTileCenter.Click += new System.EventHandler(this.OnMenuSnapToClick);
            // 
            // m_menuSnapToObjects
            // 
            this.m_menuSnapToObjects.Name = "m_menuSnapToObjects";
            this.m_menuSnapToObjects.Text = "Snap to object's edges";
            this.m_menuSnapToObjects.Click += new System.EventHandler(this.OnMenuSnapToClick);
            // 
            // m_menuSnapToGoldenRatio
            // 
            this.m_menuSnapToGoldenRatio.Name = "m_menuSnapToGoldenRatio";
            this.m_menuSnapToGoldenRatio.Text = "Snap to golden ratio";
            this.m_menuSnapToGoldenRatio.Click += new System.EventHandler(this.OnMenuSnapToClick);
            // 
            // m_menuNoSnapping
            // 
            this.m_menuNoSnapping.Name = "m_menuNoSnapping";
            this.m_menuNoSnapping.Text = "No snapping";
            this.m_menuNoSnapping.Click += new System.EventHandler(this.OnMenuNoSnappingClick);
            // 
            // m_menuSetDefault
            // 
            this.m_menuSetDefault.Name = "m_menuSetDefault";
            this.m_menuSetDefault.Text = "Set default";
            this.m_menuSetDefault.Click += new System.EventHandler(this.OnMenuSetDefaultClick);
            // 
            // m_panelTop
            // 
            this.m_panelTop.BackColor = System.Drawing.Color.Transparent;
            this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTop.Location = new System.Drawing.Point(0, 0);
            this.m_panelTop.Name = "m_panelTop";
            this.m_panelTop.Size = new System.Drawing.Size(1400, 4);
            this.m_panelTop.TabIndex = 248;
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.BackColor = System.Drawing.Color.Transparent;
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 44);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(1400, 4);
            this.m_panelBottom.TabIndex = 249;
            // 
            // m_panel1
            // 
            this.m_panel1.BackColor = System.Drawing.Color.Transparent;
            this.m_panel1.Controls.Add(this.m_buttonZoomOut);
            this.m_panel1.Controls.Add(this.m_buttonZoomIn);
            this.m_panel1.Controls.Add(this.m_comboViewSize);
            this.m_panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_panel1.Location = new System.Drawing.Point(192, 0);
            this.m_panel1.Margin = new System.Windows.Forms.Padding(0);
            this.m_panel1.Name = "m_panel1";
            this.m_panel1.Size = new System.Drawing.Size(114, 48);
            this.m_panel1.TabIndex = 243;
            // 
            // m_buttonZoomOut
            // 
            this.m_buttonZoomOut.AdvancedMode = false;
            this.m_buttonZoomOut.AutoCheck = false;
            this.m_buttonZoomOut.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonZoomOut.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonZoomOut.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonZoomOut.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.SeparatorDark;
            this.m_buttonZoomOut.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonZoomOut.Checked = false;
            this.m_buttonZoomOut.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonZoomOut.Description = "Zoom out";
            this.m_buttonZoomOut.DisabledIcon = null;
            this.m_buttonZoomOut.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonZoomOut.Icon = null;
            this.m_buttonZoomOut.IconMouseDown = null;
            this.m_buttonZoomOut.IconMouseOver = null;
            this.m_buttonZoomOut.IgnoreSkin = false;
            this.m_buttonZoomOut.Location = new System.Drawing.Point(72, 14);
            this.m_buttonZoomOut.Name = "m_buttonZoomOut";
            this.m_buttonZoomOut.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonZoomOut.ShowDialogIndicator = false;
            this.m_buttonZoomOut.ShowSettingsIndicator = false;
            this.m_buttonZoomOut.Size = new System.Drawing.Size(20, 21);
            this.m_buttonZoomOut.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonZoomOut.TabIndex = 28;
            this.m_buttonZoomOut.TabStop = false;
            this.m_buttonZoomOut.TextAntiAlias = false;
            this.m_buttonZoomOut.TextOffset = 0;
            this.m_buttonZoomOut.UseVisualStyleBackColor = false;
            this.m_buttonZoomOut.Click += new System.EventHandler(this.OnButtonZoomOutClick);
            // 
            // m_buttonZoomIn
            // 
            this.m_buttonZoomIn.AdvancedMode = false;
            this.m_buttonZoomIn.AutoCheck = false;
            this.m_buttonZoomIn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonZoomIn.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonZoomIn.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.SeparatorLight;
            this.m_buttonZoomIn.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonZoomIn.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonZoomIn.Checked = false;
            this.m_buttonZoomIn.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonZoomIn.Description = "Zoom in";
            this.m_buttonZoomIn.DisabledIcon = null;
            this.m_buttonZoomIn.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonZoomIn.Icon = null;
            this.m_buttonZoomIn.IconMouseDown = null;
            this.m_buttonZoomIn.IconMouseOver = null;
            this.m_buttonZoomIn.IgnoreSkin = false;
            this.m_buttonZoomIn.Location = new System.Drawing.Point(92, 14);
            this.m_buttonZoomIn.Name = "m_buttonZoomIn";
            this.m_buttonZoomIn.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonZoomIn.ShowDialogIndicator = false;
            this.m_buttonZoomIn.ShowSettingsIndicator = false;
            this.m_buttonZoomIn.Size = new System.Drawing.Size(20, 21);
            this.m_buttonZoomIn.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonZoomIn.TabIndex = 27;
            this.m_buttonZoomIn.TabStop = false;
            this.m_buttonZoomIn.TextAntiAlias = false;
            this.m_buttonZoomIn.TextOffset = 0;
            this.m_buttonZoomIn.UseVisualStyleBackColor = false;
            this.m_buttonZoomIn.Click += new System.EventHandler(this.OnButtonZoomInClick);
            // 
            // m_comboViewSize
            // 
            this.m_comboViewSize.DropDownWidth = 121;
            this.m_comboViewSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_comboViewSize.Location = new System.Drawing.Point(1, 14);
            this.m_comboViewSize.MaxDropDownItems = 20;
            this.m_comboViewSize.Name = "m_comboViewSize";
            this.m_comboViewSize.Size = new System.Drawing.Size(70, 21);
            this.m_comboViewSize.TabIndex = 26;
            this.m_comboViewSize.TabStop = false;
            this.m_comboViewSize.Text = "ViewSize";
            this.m_comboViewSize.DropDown += new System.EventHandler(this.OnComboViewSizeDropDown);
            this.m_comboViewSize.SelectedIndexChanged += new System.EventHandler(this.OnComboViewSizeSelectedIndexChanged);
            this.m_comboViewSize.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnComboViewSizeKeyDown);
            // 
            // m_tableLayoutPanelButtons
            // 
            this.m_tableLayoutPanelButtons.BackColor = System.Drawing.Color.Transparent;
            this.m_tableLayoutPanelButtons.ColumnCount = 26;
            this.m_tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.m_tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.m_tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.m_tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.m_tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.m_tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.m_tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.m_tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_tableLayoutPanelButtons.Controls.Add(this.m_buttonPan, 1, 0);
            this.m_tableLayoutPanelButtons.Controls.Add(this.m_buttonRuler, 2, 0);
            this.m_tableLayoutPanelButtons.Controls.Add(this.m_separator1, 3, 0);
            this.m_tableLayoutPanelButtons.Controls.Add(this.m_buttonViewpoints, 4, 0);
            this.m_tableLayoutPanelButtons.Controls.Add(this.m_buttonZooming, 5, 0);
            this.m_tableLayoutPanelButtons.Controls.Add(this.m_panel1, 6, 0);
            this.m_tableLayoutPanelButtons.Controls.Add(this.m_buttonFitToAll, 7, 0);
            this.m_tableLayoutPanelButtons.Controls.Add(this.m_buttonZoomToSelectedObject, 8, 0);
            this.m_tableLayoutPanelButtons.Controls.Add(this.m_buttonShowIn3D, 9, 0);
            this.m_tableLayoutPanelButtons.Controls.Add(this.m_separator2, 11, 0);
            this.m_tableLayoutPanelButtons.Controls.Add(this.m_buttonEnableGrid, 12, 0);
            this.m_tableLayoutPanelButtons.Controls.Add(this.m_panel2, 13, 0);
            this.m_tableLayoutPanelButtons.Controls.Add(this.m_buttonSnappingMode, 15, 0);
            this.m_tableLayoutPanelButtons.Controls.Add(this.m_buttonCollisionMap, 17, 0);
            this.m_tableLayoutPanelButtons.Controls.Add(this.m_separator4_VERI, 18, 0);
            this.m_tableLayoutPanelButtons.Controls.Add(this.m_buttonEdit, 19, 0);
            this.m_tableLayoutPanelButtons.Controls.Add(this.m_buttonSetDistance, 21, 0);
            this.m_tableLayoutPanelButtons.Controls.Add(this.m_buttonAlignToCenter, 20, 0);
            this.m_tableLayoutPanelButtons.Controls.Add(this.m_buttonCentering, 22, 0);
            this.m_tableLayoutPanelButtons.Controls.Add(this.m_separatorRightmost, 23, 0);
            this.m_tableLayoutPanelButtons.Controls.Add(this.m_buttonDrawingLayers, 25, 0);
            this.m_tableLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tableLayoutPanelButtons.Location = new System.Drawing.Point(0, 0);
            this.m_tableLayoutPanelButtons.Margin = new System.Windows.Forms.Padding(0);
            this.m_tableLayoutPanelButtons.Name = "m_tableLayoutPanelButtons";
            this.m_tableLayoutPanelButtons.RowCount = 1;
            this.m_tableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tableLayoutPanelButtons.Size = new System.Drawing.Size(1260, 48);
            this.m_tableLayoutPanelButtons.TabIndex = 247;
            // 
            // m_buttonSelect
            // 
            this.m_buttonSelect.AdvancedMode = false;
            this.m_buttonSelect.AutoCheck = false;
            this.m_buttonSelect.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonSelect.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonSelect.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonSelect.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonSelect.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonSelect.Checked = false;
            this.m_buttonSelect.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonSelect.Description = "Select";
            this.m_buttonSelect.DisabledIcon = null;
            this.m_buttonSelect.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonSelect.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonSelect.Icon = null;
            this.m_buttonSelect.IconMouseDown = null;
            this.m_buttonSelect.IconMouseOver = null;
            this.m_buttonSelect.IgnoreSkin = false;
            this.m_buttonSelect.Location = new System.Drawing.Point(0, 0);
            this.m_buttonSelect.Margin = new System.Windows.Forms.Padding(0);
            this.m_buttonSelect.Name = "m_buttonSelect";
            this.m_buttonSelect.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonSelect.ShowDialogIndicator = false;
            this.m_buttonSelect.ShowSettingsIndicator = false;
            this.m_buttonSelect.Size = new System.Drawing.Size(4, 48);
            this.m_buttonSelect.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonSelect.TabIndex = 2;
            this.m_buttonSelect.TabStop = false;
            this.m_buttonSelect.TextAntiAlias = false;
            this.m_buttonSelect.TextOffset = 0;
            this.m_buttonSelect.ToolType = Priteza.Framework.UI.Tools.ToolTypes.Select;
            this.m_buttonSelect.UseVisualStyleBackColor = false;
            // 
            // m_buttonPan
            // 
            this.m_buttonPan.AdvancedMode = false;
            this.m_buttonPan.AutoCheck = true;
            this.m_buttonPan.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonPan.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonPan.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonPan.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonPan.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonPan.Checked = false;
            this.m_buttonPan.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonPan.Description = "Pan";
            this.m_buttonPan.DisabledIcon = null;
            this.m_buttonPan.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonPan.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonPan.Icon = null;
            this.m_buttonPan.IconMouseDown = null;
            this.m_buttonPan.IconMouseOver = null;
            this.m_buttonPan.IgnoreSkin = false;
            this.m_buttonPan.Location = new System.Drawing.Point(4, 0);
            this.m_buttonPan.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.m_buttonPan.Name = "m_buttonPan";
            this.m_buttonPan.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonPan.ShowDialogIndicator = false;
            this.m_buttonPan.ShowSettingsIndicator = false;
            this.m_buttonPan.Size = new System.Drawing.Size(40, 48);
            this.m_buttonPan.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonPan.TabIndex = 3;
            this.m_buttonPan.TabStop = false;
            this.m_buttonPan.TextAntiAlias = false;
            this.m_buttonPan.TextOffset = 0;
            this.m_buttonPan.UseVisualStyleBackColor = false;
            this.m_buttonPan.CheckedChanged += new System.EventHandler(this.OnButtonPanCheckedChanged);
            // 
            // m_buttonRuler
            // 
            this.m_buttonRuler.AdvancedMode = false;
            this.m_buttonRuler.AutoCheck = true;
            this.m_buttonRuler.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonRuler.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonRuler.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonRuler.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonRuler.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonRuler.Checked = false;
            this.m_buttonRuler.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonRuler.Description = "Ruler";
            this.m_buttonRuler.DisabledIcon = null;
            this.m_buttonRuler.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonRuler.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonRuler.Icon = null;
            this.m_buttonRuler.IconMouseDown = null;
            this.m_buttonRuler.IconMouseOver = null;
            this.m_buttonRuler.IgnoreSkin = false;
            this.m_buttonRuler.Location = new System.Drawing.Point(46, 0);
            this.m_buttonRuler.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.m_buttonRuler.Name = "m_buttonRuler";
            this.m_buttonRuler.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonRuler.ShowDialogIndicator = false;
            this.m_buttonRuler.ShowSettingsIndicator = false;
            this.m_buttonRuler.Size = new System.Drawing.Size(40, 48);
            this.m_buttonRuler.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonRuler.TabIndex = 4;
            this.m_buttonRuler.TabStop = false;
            this.m_buttonRuler.TextAntiAlias = false;
            this.m_buttonRuler.TextOffset = 0;
            this.m_buttonRuler.UseVisualStyleBackColor = false;
            this.m_buttonRuler.CheckedChanged += new System.EventHandler(this.OnButtonRulerCheckedChanged);
            // 
            // m_separator1
            // 
            this.m_separator1.DarkColor = System.Drawing.Color.Transparent;
            this.m_separator1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_separator1.Location = new System.Drawing.Point(87, 0);
            this.m_separator1.Margin = new System.Windows.Forms.Padding(0);
            this.m_separator1.Name = "m_separator1";
            this.m_separator1.Size = new System.Drawing.Size(8, 48);
            this.m_separator1.TabIndex = 27;
            // 
            // m_buttonViewpoints
            // 
            this.m_buttonViewpoints.AdvancedMode = false;
            this.m_buttonViewpoints.AutoCheck = false;
            this.m_buttonViewpoints.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonViewpoints.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonViewpoints.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonViewpoints.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonViewpoints.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonViewpoints.Checked = false;
            this.m_buttonViewpoints.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonViewpoints.Description = "Viewpoints";
            this.m_buttonViewpoints.DisabledIcon = null;
            this.m_buttonViewpoints.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonViewpoints.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonViewpoints.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonViewpoints.Icon = null;
            this.m_buttonViewpoints.IconMouseDown = null;
            this.m_buttonViewpoints.IconMouseOver = null;
            this.m_buttonViewpoints.IgnoreSkin = false;
            this.m_buttonViewpoints.Location = new System.Drawing.Point(84, 0);
            this.m_buttonViewpoints.Margin = new System.Windows.Forms.Padding(0);
            this.m_buttonViewpoints.Name = "m_buttonViewpoints";
            this.m_buttonViewpoints.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonViewpoints.ShowDialogIndicator = false;
            this.m_buttonViewpoints.ShowSettingsIndicator = false;
            this.m_buttonViewpoints.ShowMenuIndicator = false;
            this.m_buttonViewpoints.Size = new System.Drawing.Size(40, 48);
            this.m_buttonViewpoints.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonViewpoints.TabIndex = 4;
            this.m_buttonViewpoints.TextAntiAlias = false;
            this.m_buttonViewpoints.TextOffset = 0;
            this.m_buttonViewpoints.UseVisualStyleBackColor = false;
            this.m_buttonViewpoints.Click += new System.EventHandler(this.OnButtonViewpointsClick);
            // 
            // m_buttonZooming
            // 
            this.m_buttonZooming.AdvancedMode = false;
            this.m_buttonZooming.AutoCheck = true;
            this.m_buttonZooming.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonZooming.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonZooming.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonZooming.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonZooming.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonZooming.Checked = false;
            this.m_buttonZooming.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonZooming.Description = "Zooming";
            this.m_buttonZooming.DisabledIcon = null;
            this.m_buttonZooming.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonZooming.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonZooming.Icon = null;
            this.m_buttonZooming.IconMouseDown = null;
            this.m_buttonZooming.IconMouseOver = null;
            this.m_buttonZooming.IgnoreSkin = false;
            this.m_buttonZooming.Location = new System.Drawing.Point(96, 0);
            this.m_buttonZooming.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.m_buttonZooming.Name = "m_buttonZooming";
            this.m_buttonZooming.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonZooming.ShowDialogIndicator = false;
            this.m_buttonZooming.ShowSettingsIndicator = false;
            this.m_buttonZooming.Size = new System.Drawing.Size(40, 48);
            this.m_buttonZooming.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonZooming.TabIndex = 4;
            this.m_buttonZooming.TabStop = false;
            this.m_buttonZooming.TextAntiAlias = false;
            this.m_buttonZooming.TextOffset = 0;
            this.m_buttonZooming.UseVisualStyleBackColor = false;
            this.m_buttonZooming.CheckedChanged += new System.EventHandler(this.OnButtonZoomingCheckedChanged);
            // 
            // m_buttonFitToAll
            // 
            this.m_buttonFitToAll.AdvancedMode = false;
            this.m_buttonFitToAll.AutoCheck = false;
            this.m_buttonFitToAll.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonFitToAll.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonFitToAll.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonFitToAll.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonFitToAll.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonFitToAll.Checked = false;
            this.m_buttonFitToAll.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonFitToAll.Description = "Zoom to all";
            this.m_buttonFitToAll.DisabledIcon = null;
            this.m_buttonFitToAll.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonFitToAll.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonFitToAll.Icon = null;
            this.m_buttonFitToAll.IconMouseDown = null;
            this.m_buttonFitToAll.IconMouseOver = null;
            this.m_buttonFitToAll.IgnoreSkin = false;
            this.m_buttonFitToAll.Location = new System.Drawing.Point(306, 0);
            this.m_buttonFitToAll.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.m_buttonFitToAll.Name = "m_buttonFitToAll";
            this.m_buttonFitToAll.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonFitToAll.ShowDialogIndicator = false;
            this.m_buttonFitToAll.ShowSettingsIndicator = false;
            this.m_buttonFitToAll.Size = new System.Drawing.Size(96, 48);
            this.m_buttonFitToAll.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonFitToAll.TabIndex = 6;
            this.m_buttonFitToAll.TabStop = false;
            this.m_buttonFitToAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.m_buttonFitToAll.Text = "All";
            this.m_buttonFitToAll.TextAntiAlias = false;
            this.m_buttonFitToAll.TextOffset = 0;
            this.m_buttonFitToAll.UseVisualStyleBackColor = false;
            this.m_buttonFitToAll.Click += new System.EventHandler(this.OnButtonFitToAllClick);
            // 
            // m_separator2
            // 
            this.m_separator2.DarkColor = System.Drawing.Color.Transparent;
            this.m_separator2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_separator2.Location = new System.Drawing.Point(543, 0);
            this.m_separator2.Margin = new System.Windows.Forms.Padding(0);
            this.m_separator2.Name = "m_separator2";
            this.m_separator2.Size = new System.Drawing.Size(8, 48);
            this.m_separator2.TabIndex = 28;
            // 
            // m_buttonShowIn3D
            // 
            this.m_buttonShowIn3D.AdvancedMode = false;
            this.m_buttonShowIn3D.AutoCheck = false;
            this.m_buttonShowIn3D.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonShowIn3D.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonShowIn3D.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonShowIn3D.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonShowIn3D.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonShowIn3D.Checked = false;
            this.m_buttonShowIn3D.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonShowIn3D.Description = "Show in 3D";
            this.m_buttonShowIn3D.DisabledIcon = null;
            this.m_buttonShowIn3D.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonShowIn3D.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonShowIn3D.Icon = null;
            this.m_buttonShowIn3D.IconMouseDown = null;
            this.m_buttonShowIn3D.IconMouseOver = null;
            this.m_buttonShowIn3D.IgnoreSkin = false;
            this.m_buttonShowIn3D.Location = new System.Drawing.Point(502, 0);
            this.m_buttonShowIn3D.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.m_buttonShowIn3D.Name = "m_buttonShowIn3D";
            this.m_buttonShowIn3D.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonShowIn3D.ShowDialogIndicator = false;
            this.m_buttonShowIn3D.ShowSettingsIndicator = false;
            this.m_buttonShowIn3D.Size = new System.Drawing.Size(40, 48);
            this.m_buttonShowIn3D.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonShowIn3D.TabIndex = 249;
            this.m_buttonShowIn3D.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.m_buttonShowIn3D.TabStop = false;
            this.m_buttonShowIn3D.TextAntiAlias = false;
            this.m_buttonShowIn3D.TextOffset = 0;
            this.m_buttonShowIn3D.UseVisualStyleBackColor = false;
            this.m_buttonShowIn3D.Click += new System.EventHandler(this.OnShowIn3DClick);
            // 
            // m_buttonZoomToSelectedObject
            // 
            this.m_buttonZoomToSelectedObject.AdvancedMode = false;
            this.m_buttonZoomToSelectedObject.AutoCheck = false;
            this.m_buttonZoomToSelectedObject.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonZoomToSelectedObject.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonZoomToSelectedObject.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonZoomToSelectedObject.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonZoomToSelectedObject.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonZoomToSelectedObject.Checked = false;
            this.m_buttonZoomToSelectedObject.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonZoomToSelectedObject.Description = "Zoom to selected object";
            this.m_buttonZoomToSelectedObject.DisabledIcon = null;
            this.m_buttonZoomToSelectedObject.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonZoomToSelectedObject.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonZoomToSelectedObject.Icon = null;
            this.m_buttonZoomToSelectedObject.IconMouseDown = null;
            this.m_buttonZoomToSelectedObject.IconMouseOver = null;
            this.m_buttonZoomToSelectedObject.IgnoreSkin = false;
            this.m_buttonZoomToSelectedObject.Location = new System.Drawing.Point(404, 0);
            this.m_buttonZoomToSelectedObject.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.m_buttonZoomToSelectedObject.Name = "m_buttonZoomToSelectedObject";
            this.m_buttonZoomToSelectedObject.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonZoomToSelectedObject.ShowDialogIndicator = false;
            this.m_buttonZoomToSelectedObject.ShowSettingsIndicator = false;
            this.m_buttonZoomToSelectedObject.Size = new System.Drawing.Size(96, 48);
            this.m_buttonZoomToSelectedObject.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonZoomToSelectedObject.TabIndex = 8;
            this.m_buttonZoomToSelectedObject.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.m_buttonZoomToSelectedObject.TabStop = false;
            this.m_buttonZoomToSelectedObject.Text = "Zoom to selection";
            this.m_buttonZoomToSelectedObject.TextAntiAlias = false;
            this.m_buttonZoomToSelectedObject.TextOffset = 0;
            this.m_buttonZoomToSelectedObject.UseVisualStyleBackColor = false;
            this.m_buttonZoomToSelectedObject.Click += new System.EventHandler(this.OnButtonZoomToSelectedObjectClick);
            // 
            // m_buttonEnableGrid
            // 
            this.m_buttonEnableGrid.AdvancedMode = false;
            this.m_buttonEnableGrid.AutoCheck = false;
            this.m_buttonEnableGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonEnableGrid.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonEnableGrid.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonEnableGrid.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonEnableGrid.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonEnableGrid.Checked = true;
            this.m_buttonEnableGrid.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonEnableGrid.Description = "Showing grid";
            this.m_buttonEnableGrid.DisabledIcon = null;
            this.m_buttonEnableGrid.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonEnableGrid.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonEnableGrid.Icon = null;
            this.m_buttonEnableGrid.IconMouseDown = null;
            this.m_buttonEnableGrid.IconMouseOver = null;
            this.m_buttonEnableGrid.IgnoreSkin = false;
            this.m_buttonEnableGrid.Location = new System.Drawing.Point(551, 0);
            this.m_buttonEnableGrid.Margin = new System.Windows.Forms.Padding(0);
            this.m_buttonEnableGrid.Name = "m_buttonEnableGrid";
            this.m_buttonEnableGrid.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonEnableGrid.ShowDialogIndicator = false;
            this.m_buttonEnableGrid.ShowSettingsIndicator = false;
            this.m_buttonEnableGrid.Size = new System.Drawing.Size(82, 48);
            this.m_buttonEnableGrid.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonEnableGrid.TabIndex = 25;
            this.m_buttonEnableGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.m_buttonEnableGrid.TabStop = false;
            this.m_buttonEnableGrid.Text = "Grid";
            this.m_buttonEnableGrid.TextAntiAlias = false;
            this.m_buttonEnableGrid.TextOffset = 0;
            this.m_buttonEnableGrid.UseVisualStyleBackColor = false;
            this.m_buttonEnableGrid.Click += new System.EventHandler(this.OnCheckBoxShowingGridClick);
            // 
            // m_panel2
            // 
            this.m_panel2.BackColor = System.Drawing.Color.Transparent;
            this.m_panel2.Controls.Add(this.m_numericGridDensity);
            this.m_panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_panel2.Location = new System.Drawing.Point(633, 0);
            this.m_panel2.Margin = new System.Windows.Forms.Padding(0);
            this.m_panel2.Name = "m_panel2";
            this.m_panel2.Size = new System.Drawing.Size(54, 48);
            this.m_panel2.TabIndex = 244;
            // 
            // m_numericGridDensity
            // 
            this.m_numericGridDensity.BackColor = System.Drawing.Color.White;
            this.m_numericGridDensity.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericGridDensity.DecimalPlaces = 1;
            this.m_numericGridDensity.Empty = false;
            this.m_numericGridDensity.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericGridDensity.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericGridDensity.IsIncrementOnMouseWheel = true;
            this.m_numericGridDensity.ListIncrement = new decimal[] {
        new decimal(new int[] {
            1,
            0,
            0,
            65536}),
        new decimal(new int[] {
            5,
            0,
            0,
            65536}),
        new decimal(new int[] {
            1,
            0,
            0,
            0}),
        new decimal(new int[] {
            5,
            0,
            0,
            0}),
        new decimal(new int[] {
            10,
            0,
            0,
            0}),
        new decimal(new int[] {
            50,
            0,
            0,
            0}),
        new decimal(new int[] {
            100,
            0,
            0,
            0})};
            this.m_numericGridDensity.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
            this.m_numericGridDensity.Location = new System.Drawing.Point(4, 13);
            this.m_numericGridDensity.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.m_numericGridDensity.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericGridDensity.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericGridDensity.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericGridDensity.Name = "m_numericGridDensity";
            this.m_numericGridDensity.QuickMode = false;
            this.m_numericGridDensity.ReadOnly = false;
            this.m_numericGridDensity.Size = new System.Drawing.Size(46, 20);
            this.m_numericGridDensity.SizeButtons = new System.Drawing.Size(24, 18);
            this.m_numericGridDensity.TabIndex = 240;
            this.m_numericGridDensity.TabStop = false;
            this.m_numericGridDensity.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericGridDensity.UnitID = Priteza.Framework.Unit.UnitID.none;
            this.m_numericGridDensity.UseUnitsFromSettings = true;
            this.m_numericGridDensity.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numericGridDensity.ValueHidden = false;
            this.m_numericGridDensity.VisibleButtons = false;
            this.m_numericGridDensity.VisibleIncrementButton = true;
            this.m_numericGridDensity.VisibleUnit = true;
            this.m_numericGridDensity.ValueChanged += new System.EventHandler(this.OnNumericGridDensityValueChanged);
            // 
            // m_buttonSnappingMode
            // 
            this.m_buttonSnappingMode.AdvancedMode = false;
            this.m_buttonSnappingMode.AutoCheck = false;
            this.m_buttonSnappingMode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonSnappingMode.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonSnappingMode.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonSnappingMode.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonSnappingMode.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonSnappingMode.Checked = false;
            this.m_buttonSnappingMode.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonSnappingMode.Description = "Snapping mode...";
            this.m_buttonSnappingMode.DisabledIcon = null;
            this.m_buttonSnappingMode.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonSnappingMode.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonSnappingMode.Icon = null;
            this.m_buttonSnappingMode.IconMouseDown = null;
            this.m_buttonSnappingMode.IconMouseOver = null;
            this.m_buttonSnappingMode.IgnoreSkin = false;
            this.m_buttonSnappingMode.Location = new System.Drawing.Point(691, 0);
            this.m_buttonSnappingMode.Margin = new System.Windows.Forms.Padding(0);
            this.m_buttonSnappingMode.Name = "m_buttonSnappingMode";
            this.m_buttonSnappingMode.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonSnappingMode.ShowDialogIndicator = false;
            this.m_buttonSnappingMode.ShowSettingsIndicator = true;
            this.m_buttonSnappingMode.Size = new System.Drawing.Size(96, 48);
            this.m_buttonSnappingMode.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonSnappingMode.TabIndex = 24;
            this.m_buttonSnappingMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.m_buttonSnappingMode.TabStop = false;
            this.m_buttonSnappingMode.Text = "Snap";
            this.m_buttonSnappingMode.TextAntiAlias = false;
            this.m_buttonSnappingMode.TextOffset = 0;
            this.m_buttonSnappingMode.UseVisualStyleBackColor = false;
            this.m_buttonSnappingMode.RightClick += new System.EventHandler(this.m_buttonSnappingMode_RightClick);
            this.m_buttonSnappingMode.Click += new System.EventHandler(this.OnButtonSnappingModeClick);
            // 
            // m_buttonCollisionMap
            // 
            this.m_buttonCollisionMap.AdvancedMode = false;
            this.m_buttonCollisionMap.AutoCheck = true;
            this.m_buttonCollisionMap.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCollisionMap.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCollisionMap.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonCollisionMap.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonCollisionMap.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCollisionMap.Checked = false;
            this.m_buttonCollisionMap.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCollisionMap.Description = "Free position";
            this.m_buttonCollisionMap.DisabledIcon = null;
            this.m_buttonCollisionMap.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCollisionMap.Icon = null;
            this.m_buttonCollisionMap.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonCollisionMap.IconMouseDown = null;
            this.m_buttonCollisionMap.IconMouseOver = null;
            this.m_buttonCollisionMap.IgnoreSkin = false;
            this.m_buttonCollisionMap.Location = new System.Drawing.Point(791, 0);
            this.m_buttonCollisionMap.Margin = new System.Windows.Forms.Padding(0);
            this.m_buttonCollisionMap.Name = "m_buttonCollisionMap";
            this.m_buttonCollisionMap.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCollisionMap.ShowDialogIndicator = false;
            this.m_buttonCollisionMap.ShowSettingsIndicator = false;
            this.m_buttonCollisionMap.Size = new System.Drawing.Size(116, 48);
            this.m_buttonCollisionMap.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonCollisionMap.TabIndex = 20;
            this.m_buttonCollisionMap.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.m_buttonCollisionMap.TabStop = false;
            this.m_buttonCollisionMap.Text = "Free Position";
            this.m_buttonCollisionMap.TextAntiAlias = false;
            this.m_buttonCollisionMap.TextOffset = 0;
            this.m_buttonCollisionMap.UseVisualStyleBackColor = false;
            this.m_buttonCollisionMap.Visible = false;
            this.m_buttonCollisionMap.CheckedChanged += new System.EventHandler(this.OnButtonCollisionMapCheckedChanged);
            // 
            // m_separator4_VERI
            // 
            this.m_separator4_VERI.DarkColor = System.Drawing.Color.Transparent;
            this.m_separator4_VERI.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_separator4_VERI.Location = new System.Drawing.Point(907, 0);
            this.m_separator4_VERI.Margin = new System.Windows.Forms.Padding(0);
            this.m_separator4_VERI.Name = "m_separator4";
            this.m_separator4_VERI.Size = new System.Drawing.Size(8, 48);
            this.m_separator4_VERI.TabIndex = 242;
            // 
            // m_buttonEdit
            // 
            this.m_buttonEdit.AdvancedMode = false;
            this.m_buttonEdit.AutoCheck = false;
            this.m_buttonEdit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonEdit.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonEdit.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonEdit.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonEdit.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonEdit.Checked = false;
            this.m_buttonEdit.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonEdit.Description = "Edit";
            this.m_buttonEdit.DisabledIcon = null;
            this.m_buttonEdit.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonEdit.Icon = null;
            this.m_buttonEdit.IconMouseDown = null;
            this.m_buttonEdit.IconMouseOver = null;
            this.m_buttonEdit.IgnoreSkin = false;
            this.m_buttonEdit.Location = new System.Drawing.Point(916, 0);
            this.m_buttonEdit.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.m_buttonEdit.Name = "m_buttonEdit";
            this.m_buttonEdit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonEdit.ShowDialogIndicator = false;
            this.m_buttonEdit.ShowSettingsIndicator = false;
            this.m_buttonEdit.Size = new System.Drawing.Size(98, 48);
            this.m_buttonEdit.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonEdit.TabIndex = 29;
            this.m_buttonEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.m_buttonEdit.TabStop = false;
            this.m_buttonEdit.Text = "Edit";
            this.m_buttonEdit.TextAntiAlias = false;
            this.m_buttonEdit.TextOffset = 0;
            this.m_buttonEdit.UseVisualStyleBackColor = false;
            this.m_buttonEdit.Click += new System.EventHandler(this.OnButtonEditClick);
            // 
            // m_buttonSetDistance
            // 
            this.m_buttonSetDistance.AdvancedMode = false;
            this.m_buttonSetDistance.AutoCheck = false;
            this.m_buttonSetDistance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonSetDistance.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonSetDistance.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonSetDistance.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonSetDistance.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonSetDistance.Checked = false;
            this.m_buttonSetDistance.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonSetDistance.Description = "Set Distance";
            this.m_buttonSetDistance.DisabledIcon = null;
            this.m_buttonSetDistance.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonSetDistance.Icon = null;
            this.m_buttonSetDistance.IconMouseDown = null;
            this.m_buttonSetDistance.IconMouseOver = null;
            this.m_buttonSetDistance.IgnoreSkin = false;
            this.m_buttonSetDistance.Location = new System.Drawing.Point(1108, 0);
            this.m_buttonSetDistance.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.m_buttonSetDistance.Name = "m_buttonSetDistance";
            this.m_buttonSetDistance.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonSetDistance.ShowDialogIndicator = false;
            this.m_buttonSetDistance.ShowSettingsIndicator = false;
            this.m_buttonSetDistance.Size = new System.Drawing.Size(40, 48);
            this.m_buttonSetDistance.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonSetDistance.TabIndex = 246;
            this.m_buttonSetDistance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.m_buttonSetDistance.TabStop = false;
            this.m_buttonSetDistance.Text = "Set Distance";
            this.m_buttonSetDistance.TextAntiAlias = false;
            this.m_buttonSetDistance.TextOffset = 0;
            this.m_buttonSetDistance.UseVisualStyleBackColor = false;
            this.m_buttonSetDistance.Click += new System.EventHandler(this.OnButtonSetDistanceClick);
            // 
            // m_buttonAlignToCenter
            // 
            this.m_buttonAlignToCenter.AdvancedMode = false;
            this.m_buttonAlignToCenter.AutoCheck = false;
            this.m_buttonAlignToCenter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonAlignToCenter.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonAlignToCenter.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonAlignToCenter.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonAlignToCenter.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonAlignToCenter.Checked = false;
            this.m_buttonAlignToCenter.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonAlignToCenter.Description = "Align to center";
            this.m_buttonAlignToCenter.DisabledIcon = null;
            this.m_buttonAlignToCenter.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonAlignToCenter.Icon = null;
            this.m_buttonAlignToCenter.IconMouseDown = null;
            this.m_buttonAlignToCenter.IconMouseOver = null;
            this.m_buttonAlignToCenter.IgnoreSkin = false;
            this.m_buttonAlignToCenter.Location = new System.Drawing.Point(1016, 0);
            this.m_buttonAlignToCenter.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.m_buttonAlignToCenter.Name = "m_buttonAlignToCenter";
            this.m_buttonAlignToCenter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonAlignToCenter.ShowDialogIndicator = false;
            this.m_buttonAlignToCenter.ShowSettingsIndicator = false;
            this.m_buttonAlignToCenter.Size = new System.Drawing.Size(90, 48);
            this.m_buttonAlignToCenter.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonAlignToCenter.TabIndex = 248;
            this.m_buttonAlignToCenter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.m_buttonAlignToCenter.Text = "Align to center";
            this.m_buttonAlignToCenter.TextAntiAlias = false;
            this.m_buttonAlignToCenter.TextOffset = 0;
            this.m_buttonAlignToCenter.UseVisualStyleBackColor = false;
            this.m_buttonAlignToCenter.Click += new System.EventHandler(this.OnButtonAlignToCenterClick);
            // 
            // m_buttonCentering
            // 
            this.m_buttonCentering.AdvancedMode = false;
            this.m_buttonCentering.AutoCheck = false;
            this.m_buttonCentering.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCentering.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCentering.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonCentering.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonCentering.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCentering.Checked = false;
            this.m_buttonCentering.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCentering.Description = "Centering by 2 points";
            this.m_buttonCentering.DisabledIcon = null;
            this.m_buttonCentering.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCentering.Icon = null;
            this.m_buttonCentering.IconMouseDown = null;
            this.m_buttonCentering.IconMouseOver = null;
            this.m_buttonCentering.IgnoreSkin = false;
            this.m_buttonCentering.Location = new System.Drawing.Point(1150, 0);
            this.m_buttonCentering.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.m_buttonCentering.Name = "m_buttonCentering";
            this.m_buttonCentering.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCentering.ShowDialogIndicator = false;
            this.m_buttonCentering.ShowSettingsIndicator = false;
            this.m_buttonCentering.Size = new System.Drawing.Size(40, 48);
            this.m_buttonCentering.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonCentering.TabIndex = 247;
            this.m_buttonCentering.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.m_buttonCentering.Text = "Centering";
            this.m_buttonCentering.TextAntiAlias = false;
            this.m_buttonCentering.TextOffset = 0;
            this.m_buttonCentering.UseVisualStyleBackColor = false;
            this.m_buttonCentering.Click += new System.EventHandler(this.OnButtonCenteringClick);
            // 
            // m_separatorRightmost
            // 
            this.m_separatorRightmost.DarkColor = System.Drawing.Color.Transparent;
            this.m_separatorRightmost.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_separatorRightmost.Location = new System.Drawing.Point(1193, 0);
            this.m_separatorRightmost.Margin = new System.Windows.Forms.Padding(0);
            this.m_separatorRightmost.Name = "m_separatorRightmost";
            this.m_separatorRightmost.Size = new System.Drawing.Size(2, 48);
            this.m_separatorRightmost.TabIndex = 241;
            // 
            // m_buttonDrawingLayers
            // 
            this.m_buttonDrawingLayers.AdvancedMode = false;
            this.m_buttonDrawingLayers.AutoCheck = true;
            this.m_buttonDrawingLayers.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonDrawingLayers.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonDrawingLayers.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonDrawingLayers.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonDrawingLayers.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonDrawingLayers.Checked = false;
            this.m_buttonDrawingLayers.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonDrawingLayers.Description = "";
            this.m_buttonDrawingLayers.DisabledIcon = null;
            this.m_buttonDrawingLayers.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonDrawingLayers.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonDrawingLayers.Icon = null;
            this.m_buttonDrawingLayers.IconMouseDown = null;
            this.m_buttonDrawingLayers.IconMouseOver = null;
            this.m_buttonDrawingLayers.IgnoreSkin = false;
            this.m_buttonDrawingLayers.Location = new System.Drawing.Point(1280, 0);
            this.m_buttonDrawingLayers.Margin = new System.Windows.Forms.Padding(0);
            this.m_buttonDrawingLayers.Name = "m_buttonDrawingLayers";
            this.m_buttonDrawingLayers.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonDrawingLayers.ShowDialogIndicator = false;
            this.m_buttonDrawingLayers.ShowMenuIndicator = true;
            this.m_buttonDrawingLayers.ShowSettingsIndicator = false;
            this.m_buttonDrawingLayers.Size = new System.Drawing.Size(120, 48);
            this.m_buttonDrawingLayers.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonDrawingLayers.TabIndex = 245;
            this.m_buttonDrawingLayers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.m_buttonDrawingLayers.TabStop = false;
            this.m_buttonDrawingLayers.Text = "Drawing Layers";
            this.m_buttonDrawingLayers.TextAntiAlias = false;
            this.m_buttonDrawingLayers.TextOffset = 0;
            this.m_buttonDrawingLayers.UseVisualStyleBackColor = false;
            this.m_buttonDrawingLayers.CheckedChanged += new System.EventHandler(this.OnDrawingLayersCheckedChanged);
            // 
            // StandardToolBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tableLayoutPanelButtons);
            this.Name = "StandardToolBar";
            this.Size = new System.Drawing.Size(1260, 48);
            this.m_panel1.ResumeLayout(false);
            this.m_tableLayoutPanelButtons.ResumeLayout(false);
            this.m_panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public StandardToolBar()
        {
            InitializeComponent();

            // Removes the Selectable style from the toolbar itself; the CanFocus assignments below
            // do the same for each button.
            SetStyle(ControlStyles.Selectable, false);
            
            m_buttonCollisionMap.CanFocus = false;
            m_buttonEdit.CanFocus = false;
            m_buttonSetDistance.CanFocus = false;
            m_buttonCentering.CanFocus = false;
            m_buttonEnableGrid.CanFocus = false;
            m_buttonFitToAll.CanFocus = false;
            m_buttonPan.CanFocus = false;
            m_buttonViewpoints.CanFocus = false;
            m_buttonSelect.CanFocus = false;
            m_buttonSnappingMode.CanFocus = false;
            m_buttonZoomIn.CanFocus = false;
            m_buttonZooming.CanFocus = false;
            m_buttonZoomOut.CanFocus = false;
            m_buttonZoomToSelectedObject.CanFocus = false;
            m_buttonRuler.CanFocus = false;
            m_buttonShowIn3D.CanFocus = false;

            // The select button is also absent from the table, so it takes no part in width
            // estimates or label switching.
            m_buttonSelect.Visible = false;
            
            m_contextMenuSnapping = new ContextMenuStrip();
            m_contextMenuSnapping.Name = "m_contextMenuSnapping";
            // Separators split the menu into grid, tile and object/ratio groups, followed by the
            // no-snapping and default commands.
            m_contextMenuSnapping.Items.AddRange(new ToolStripItem[] {
                m_menuSnapToGrid,
                m_menuSnapToGridCenter,
                m_separator4,
                m_menuSnapToTile,
                m_menuSnapToTileCenter,
                m_separator5,
                m_menuSnapToObjects,
                m_menuSnapToGoldenRatio,
                m_separator6,
                m_menuNoSnapping,
                m_menuSetDefault});
            // Both width dictionaries must exist before any resize reaches
            // UpdateSizeToolBarButtons, because the width estimates index them by button Name.
            InitButtonWidthVerticalDictionary();
            InitButtonWidthHorizontalDictionary();
            // Runs before InitForm while WorkView is still null. Only the global support checks
            // apply at this point; the grid-disabled and golden-ratio restrictions take effect on
            // later calls.
            UpdateSizeSnappingButton();
            Priteza.Framework.Skin.Controls.AdvancedMenu.ContextMenuRenderer.SetContextMenuStyle(m_contextMenuSnapping);
        }

        //Begin ToolBar integration (Form events)
        protected override void InitForm()
        {
            base.InitForm();

            // Tool, selection, edition, mode and current-element changes each refresh part of the
            // toolbar. The Cur* element changes go through UpdateToolBar, which recomputes Show in
            // 3D visibility and button widths.
            Get.UIManager.CurrentToolChangedEvent += OnChangeCurrentTool;
            // The event is static, so every toolbar instance subscribes here. A snapping change
            // made on one toolbar repaints the magnet icon on all of them.
            UpdateSnappingModeEvent += OnUpdateSnappingMode;
            // A change of the selected output page element re-runs the drawing-layers handler,
            // which re-shows the popup with fresh content or closes it if it has become empty.
            Updator.SelOutputPageElement.Change += OnChangeDrawingLayers;
            Updator.SelDraftElement.Change += OnChangeCurrentTool;
            Get.EditionManager.EditionLoadedEvent += OnEditionLoadedEvent;
            Get.UIManager.WorkModeChanged += OnWorkModeChanged;
            Updator.CurMural.Change += UpdateToolBar;
            Updator.CurRoomObject.Change += UpdateToolBar;
            Updator.CurEdge.Change += UpdateToolBar;
            Updator.CurRegion.Change += UpdateToolBar;
            Updator.CurAperture.Change += UpdateToolBar;
            Updator.CurWall.Change += UpdateToolBar;
            Get.UIManager.ViewModeChanged += OnViewModeChanged;
            Get.UIManager.ChangeFullscreenViewModeEvent += OnSwitchToFullscreenView;
            Get.UIManager.ChangeConsultationModeEvent += OnSwitchToFullscreenView;
            Get.UIManager.ChangeLanguageEvent += OnSwitchLanguage;

            // Sizes are DPI-adjusted first. The texts are set next, and the combo items are built
            // last because they include the localized fit entries.
            InitSizeAndPosition();
            InitText();
            InitToolBar();

            // In lite mode the drawing-layers button stays hidden. Its width still enters the
            // estimates only when Visible is true.
            if (Get.UIManager.IsLiteMode)
                m_buttonDrawingLayers.Visible = false;
        }

        // ReSharper disable once InconsistentNaming
        private void OnSwitchLanguage()
        {
            // The combo must be rebuilt with the texts, because ComboViewSizeSelectValue compares
            // the combo text against the localized fit strings.
            InitText();
            InitToolBar();
        }

        /// <summary>
        /// Sets the menu labels and button descriptions. Visible button labels are not set here;
        /// they are assigned by the three resize layouts.
        /// </summary>
        private void InitText()
        {
            InitDescriptions();

            m_menuSnapToGrid.Text = FrameworkStrings.SNAP_TO_GRID;
            m_menuSnapToGridCenter.Text = FrameworkStrings.SNAP_TO_GRID_CENTER;
            m_menuSnapToTile.Text = FrameworkStrings.SNAP_TO_TILE;
            m_menuSnapToTileCenter.Text = FrameworkStrings.SNAP_TO_TILE_CENTER;
            m_menuSnapToObjects.Text = FrameworkStrings.SNAP_TO_OBJECT_EDGE;
            m_menuSnapToGoldenRatio.Text = FrameworkStrings.SNAP_TO_GOLDER_RATIO;
            m_menuNoSnapping.Text = FrameworkStrings.NO_SNAPPING;
            m_menuSetDefault.Text = FrameworkStrings.SET_DEFAULT;
        }

        private void InitDescriptions()
        {
            m_buttonDrawingLayers.Description = FrameworkStrings.DRAWING_LAYERS;
            m_buttonZoomOut.Description = FrameworkStrings.ZOOM_OUT;
            m_buttonZoomIn.Description = FrameworkStrings.ZOOM_IN;
            m_buttonSelect.Description = FrameworkStrings.SELECT;
            m_buttonPan.Description = FrameworkStrings.PAN;
            m_buttonRuler.Description = FrameworkStrings.RULER;
            m_buttonZooming.Description = FrameworkStrings.ZOOM;
            m_buttonFitToAll.Description = FrameworkStrings.ZOOM_TO_ALL;
            m_buttonZoomToSelectedObject.Description = FrameworkStrings.ZOOM_TO_SELECTED_OBJECT;
            m_buttonEnableGrid.Description = FrameworkStrings.SHOWING_GRID;
            m_buttonSnappingMode.Description = FrameworkStrings.SNAPPING;
            m_buttonCollisionMap.Description = FrameworkStrings.FREE_POSITION;
            m_buttonEdit.Description = FrameworkStrings.EDIT;
            m_buttonSetDistance.Description = FrameworkStrings.SET_DISTANCE;
            m_buttonAlignToCenter.Description = FrameworkStrings.ALIGN_TO_CENTER;
            m_buttonCentering.Description = FrameworkStrings.CENTERING_BY_TWO_POINTS;
            m_buttonShowIn3D.Description = FrameworkStrings.SHOW_IN_3D;
            m_buttonViewpoints.Description = FrameworkStrings.VIEW_POINTS;
        }

        protected override void InitSkinResources()
        {
            base.InitSkinResources();
            // Applies the active skin to the whole control tree, passing an empty type list.
            Get.SkinManager.Skin.ProcessControlHirerarchy(this, new List<Type>());

            // Tool buttons get 24-pixel icons; the small zoom-in and zoom-out buttons get 16-pixel
            // icons.
            m_buttonRuler.Icon = Get.SkinManager.GetIconById("Main\\ruler.ico", 24);
            m_buttonCollisionMap.Icon = Get.SkinManager.GetIconById("Main\\FreeMove.ico", 24);
            m_buttonZooming.Icon = Get.SkinManager.GetIconById("Main\\Zooming_24.ico", 24);
            m_buttonPan.Icon = Get.SkinManager.GetIconById("Main\\Pan.ico", 24);
            m_buttonFitToAll.Icon = Get.SkinManager.GetIconById("Main\\FitToAll.ico", 24);
            m_buttonZoomToSelectedObject.Icon = Get.SkinManager.GetIconById("Main\\ZoomToSelected.ico", 24);
            m_buttonSelect.Icon = Get.SkinManager.GetIconById("Main\\Select.ico", 24);
            m_buttonZoomIn.Icon = Get.SkinManager.GetIconById("Main\\plus.ico", 16);
            m_buttonZoomOut.Icon = Get.SkinManager.GetIconById("Main\\minus.ico", 16);
            m_buttonEnableGrid.Icon = Get.SkinManager.GetIconById("Main\\Grid.ico", 24);
            m_buttonEdit.Icon = Get.SkinManager.GetIconById("Main\\Edit.ico", 24);
            m_buttonSetDistance.Icon = Get.SkinManager.GetIconById("Main\\SetDistance.ico", 24);
            m_buttonCentering.Icon = Get.SkinManager.GetIconById("Main\\CenterBy2Points.ico", 24);
            m_buttonDrawingLayers.Icon = Get.SkinManager.GetIconById("Main\\DrawingLayers.ico", 24);
            m_buttonAlignToCenter.Icon = Get.SkinManager.GetIconById("Main\\AlignCenter.ico", 24);
            m_buttonShowIn3D.Icon = Get.SkinManager.GetIconById("Main\\3D.ico", 24);
            m_buttonViewpoints.Icon = Get.SkinManager.GetIconById("Main\\Viewpoints.ico", 24);

            // The snapping icon depends on state (magnet or magnetOff), so it is chosen through
            // OnUpdateSnappingMode once the skin manager is ready.
            OnUpdateSnappingMode();
        }
        //End ToolBar integration (Form events)

        private void InitSizeAndPosition()
        {
            m_indent = DpiCompensateHelper.CompensateDpi(m_indent);
            m_height = DpiCompensateHelper.CompensateDpi(m_height);

            // Makes the zoom buttons square and aligns their tops with the combo.
            m_buttonZoomIn.Size = new Size(m_height, m_height);
            m_buttonZoomIn.Top = m_comboViewSize.Top;
            m_buttonZoomOut.Size = new Size(m_height, m_height);
            m_buttonZoomOut.Top = m_comboViewSize.Top;
            
            // Above a DPI factor of 1 the combo moves down 3 pixels after the buttons have copied
            // its old Top, so the buttons keep the earlier position.
            if (DpiCompensateHelper.GetDpiFactor() > 1.0) 
                m_comboViewSize.Top += 3;
        }

        protected override Point GetFormLocation()
        {
            // Without a parent control there is nothing to anchor to, so the base placement is
            // used.
            if (ParentControl == null)
                return base.GetFormLocation();

            // With a view, the bottom edge is parent Y plus the view's client height plus 1. For
            // example, Y 100 and client height 600 give 701, and a 48-pixel toolbar then has its
            // top at 653. Without a view, the parent's Bottom is used.
            int bottom = WorkView == null ? ParentControl.Bottom : ParentControl.Location.Y + WorkView.ClientSize.Height + 1;
            return new Point(ParentControl.Location.X + m_indent, bottom - Height);
        }

        protected override int GetWidth()
        {
            // For example, a 1400-pixel parent with an indent of 40 gives a width of 1320. The
            // method assumes ParentControl is set.
            return ParentControl.Width - 2 * m_indent;
        }

        private GraphicsPath GetFormRegion()
        {
            // Below 10 pixels wide there is no room for the corner arcs, so an empty path is
            // returned instead.
            if (Width < 10)
                return new GraphicsPath();

            var roundTopCorners = true;

            const int radius = 3;
            // With a radius of 3 at a DPI factor of 1, curveSize is 3 and each arc is drawn in a
            // 6x6 box.
            var curveSize = roundTopCorners ? DpiCompensateHelper.CompensateDpi(radius) : 0;
            var roundedCornerDiameter = 2 * curveSize;

            var path = new GraphicsPath();
            // Traces the outline clockwise: the left edge upward, the top-left arc, the top edge,
            // the top-right arc, then the right edge downward. Only the top corners are rounded.
            path.AddLine(0, Height, 0, curveSize);
            if (roundTopCorners)
                path.AddArc(0, 0, roundedCornerDiameter, roundedCornerDiameter, 180, 90);
            path.AddLine(curveSize, 0, Width - curveSize, 0);
            if (roundTopCorners)
                path.AddArc(Width - roundedCornerDiameter - 1, 0, roundedCornerDiameter, roundedCornerDiameter, 270, 90);
            path.AddLine(Width, curveSize, Width, Height);
            // Closing the figure adds the straight bottom edge from (Width, Height) back to (0,
            // Height).
            path.CloseFigure();

            return path;
        }

        /// <summary>
        /// Entering fullscreen or consultation mode unchecks the layers button, which hides the
        /// popup through its CheckedChanged handler.
        /// </summary>
        public void OnSwitchToFullscreenView()
        {
            m_buttonDrawingLayers.Checked = false;
        }

        private void OnViewModeChanged(object sender, EventArgs e)
        {
            UpdateToolBar();
        }

        private void OnWorkModeChanged()
        {
            UpdateToolBar();
        }

        private static event UpdateSnappingModeHandler UpdateSnappingModeEvent;

        /// <summary>
        /// The view this toolbar drives. It is null until SetWorkView is called, and most click
        /// handlers dereference it without a null check.
        /// </summary>
        public PritezaView WorkView { get; private set; }

        public void SetWorkView(PritezaView view)
        {
            // Detaches from the previous view first, so scale changes in a view that is no longer
            // shown do not update this toolbar.
            if (WorkView != null)
            {
                WorkView.ScaleChanged -= UpdateControls;
                WorkView.UpdateToolBarEvent -= UpdateControls;
            }

            WorkView = view;

            if (WorkView != null)
            {
                WorkView.ScaleChanged += UpdateControls;
                WorkView.UpdateToolBarEvent += UpdateControls;

                // Enabling happens only when a view is attached; passing null leaves Enabled
                // unchanged.
                Enabled = true;

                // Resets the optional buttons to their defaults, then lets the view override them
                // through SetToolBarProperties. Widths are recomputed afterwards because
                // visibility may have changed.
                SetDefaultToolBarSettings();
                UpdateSizeToolBarButtons();
            }

            // Closes any open layers popup and points the shared drawing-layers control at the new
            // view, or at null, before refreshing the controls.
            m_buttonDrawingLayers.Checked = false;
            CommonForms.DrawingLayersControl.SetWorkView(WorkView);
            UpdateControls();
        }

        private void OnButtonFitToAllClick(object sender, EventArgs e)
        {
            WorkView?.FitToAll();
        }

        //Begin ToolBar functionality
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Widths are recomputed only when the toolbar becomes visible. The layers popup is
            // closed on every visibility change, because its screen position was taken from the
            // button.
            if (Visible)
                UpdateSizeToolBarButtons();

            m_buttonDrawingLayers.Checked = false;
            UpdateControls();
        }

        public bool UseCollisionMap
        {
            get { return m_buttonCollisionMap.Visible; }
            set
            {
                // Layout is suspended while the button and the rightmost separator change
                // together, so the table lays out once.
                SuspendLayout();
                m_buttonCollisionMap.Visible = value;
                JoinSeparatorBasedOnButtonVisibility();
                ResumeLayout();
            }
        }

        public bool UseEditButton
        {
            get { return m_buttonEdit.Visible; }
            set
            {
                SuspendLayout();
                m_buttonEdit.Visible = value;
                JoinSeparatorBasedOnButtonVisibility();
                ResumeLayout();
            }
        }

        public bool UseSetDistanceButton
        {
            get { return m_buttonSetDistance.Visible; }
            set
            {
                SuspendLayout();
                m_buttonSetDistance.Visible = value;
                // Making the button visible or hidden also re-enables it, undoing any earlier
                // SetEnabledDistanceButton(false).
                m_buttonSetDistance.Enabled = true;
                JoinSeparatorBasedOnButtonVisibility();
                ResumeLayout();
            }
        }

        /// <summary>
        /// One flag drives both the set-distance and centering buttons.
        /// </summary>
        public void SetEnabledDistanceButton(bool enabled)
        {
            m_buttonSetDistance.Enabled = enabled;
            m_buttonCentering.Enabled = enabled;
        }

        public bool UseSetCenteringButton
        {
            get { return m_buttonCentering.Visible; }
            set
            {
                SuspendLayout();
                m_buttonCentering.Visible = value;
                JoinSeparatorBasedOnButtonVisibility();
                ResumeLayout();
            }
        }

        public bool UseSetAlignToCenterButton
        {
            get { return m_buttonAlignToCenter.Visible; }
            set
            {
                SuspendLayout();
                m_buttonAlignToCenter.Visible = value;
                JoinSeparatorBasedOnButtonVisibility();
                ResumeLayout();
            }
        }

        public void UpdateToolBar()
        {
            // In the 3D view mode the toolbar state is left untouched.
            if (Get.UIManager.ViewMode == ViewModes.View3D)
                return;

            UpdateWorkModeDependentControls();
        }

        public void UpdateWorkModeDependentControls()
        {
            UpdateButtonShowIn3D();
            UpdateSizeToolBarButtons();
        }

        /// <summary>
        /// The Show in 3D button appears only when the current work mode has a current element of
        /// its own kind. For example, in Mural mode it shows only if Get.CurMural is set. It is
        /// always hidden for walls, roof, dormer and output plan, and always shown for unlisted
        /// modes.
        /// </summary>
        private void UpdateButtonShowIn3D()
        {
            switch (Get.UIManager.WorkMode)
            {
                case WorkModes.Mural:
                    m_buttonShowIn3D.Visible = Get.CurMural != null;
                    break;
                case WorkModes.RoomObject:
                case WorkModes.SaniFast:
                case WorkModes.Kitchen:
                    m_buttonShowIn3D.Visible = Get.CurRoomObject != null;
                    break;
                case WorkModes.Edges:
                    m_buttonShowIn3D.Visible = Get.CurEdge != null;
                    break;
                case WorkModes.Aperture:
                    m_buttonShowIn3D.Visible = Get.CurAperture != null;
                    break;
                case WorkModes.Walls:
                case WorkModes.Roof:
                case WorkModes.RoofDormer:
                case WorkModes.OutputPlan:
                    m_buttonShowIn3D.Visible = false;
                    break;
                default:
                    m_buttonShowIn3D.Visible = true;
                    break;
            }
        }

        private void JoinSeparatorBasedOnButtonVisibility()
        {
            // The rightmost separator is shown exactly when at least one of the four trailing
            // optional buttons is visible, so no separator is left dangling.
            if (m_buttonEdit.Visible || m_buttonSetDistance.Visible || m_buttonCentering.Visible ||
                m_buttonAlignToCenter.Visible)
            {
                m_separatorRightmost.Visible = true;
            }
            else
            {
                m_separatorRightmost.Visible = false;
            }
        }


        private void OnComboViewSizeSelectedIndexChanged(object sender, EventArgs e)
        {
            ComboViewSizeSelectValue();
        }

        private void OnComboViewSizeKeyDown(object sender, KeyEventArgs e)
        {
            // Typed text is applied only on Enter, not on every keystroke.
            if (e.KeyCode == Keys.Enter)
                ComboViewSizeSelectValue();
        }

        // ReSharper disable once InconsistentNaming
        private void ComboViewSizeSelectValue()
        {
            if (WorkView == null)
                return;

            string value = m_comboViewSize.Text;
            // Empty text, including text cleared after a parse failure, applies nothing.
            if (value == "")
                return;

            // The fit entries are matched against localized strings, so the combo items and these
            // comparisons must come from the same language.
            if (value == FrameworkStrings.FIT_TO_WIDTH)
            {
                WorkView.FitToWidth();
                return;
            }

            if (value == FrameworkStrings.FIT_TO_HEIGHT)
            {
                WorkView.FitToHeight();
                return;
            }


            if (value == FrameworkStrings.FIT_TO_ALL)
            {
                WorkView.FitToAll();
                return;
            }

            // set manualy zoom
            if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial)
            {
                // Imperial text is converted from inches to millimetres. An unparsable entry
                // causes an exception, and the catch clears the combo text instead of changing the
                // view.
                try
                {
                    double mmeasuer = Unit.ConvertInchStringToMilimetre(value);
                    WorkView.SetViewSize(mmeasuer, null, true);
                }
                catch (Exception)
                {
                    m_comboViewSize.Text = "";
                }
            }
            else
            {
                // The view works in millimetres. For example, "350 cm" has the unit suffix
                // stripped, leaving "350 ", which Double.Parse accepts with trailing whitespace;
                // multiplying by 10 gives 3500 mm. In mm mode the factor is 1.
                var mnozit = Get.CurrentUnit == Unit.mm ? 1 : 10;
                value = value.Replace(getCurrentUnitString(), "");
                try
                {
                    // Double.Parse follows the current culture, and any parse failure clears the
                    // combo text.
                    double mmeasuer = Double.Parse(value) * mnozit;
                    WorkView.SetViewSize(mmeasuer, null, true);
                }
                catch (Exception)
                {
                    m_comboViewSize.Text = "";
                }
            }
        }

        /// <summary>
        /// True only while UpdateControls runs. The Pan, Ruler, Zooming and grid handlers return
        /// early while it is set, so checks written from view state are not sent back to the view.
        /// </summary>
        protected bool UpdateControlsMode { get; set; }

        protected override void OnUpdateControlsOnResize()
        {
            base.OnUpdateControlsOnResize();

            // The rounded-top region depends on Width and Height, so it is rebuilt on every resize
            // before the controls are refreshed.
            Region = new Region(GetFormRegion());
            UpdateControls();
        }

        public void UpdateControls()
        {
            UpdateControlsMode = true;

            if (WorkView != null)
            {
                if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial)
                {
                    // Imperial view sizes are shown through Unit.ConvertMillimetersToFeet.
                    m_comboViewSize.Text = Unit.ConvertMillimetersToFeet(WorkView.GetViewSize()).ToString();
                }
                else
                {
                    // The inverse of the parse step. For example, 3500 mm in cm mode becomes 3500
                    // × 0.1 = 350, rounded, followed by the unit string.
                    var mnozit = Get.CurrentUnit == Unit.mm ? 1 : 0.1;
                    m_comboViewSize.Text = Math.Round(WorkView.GetViewSize() * mnozit) + " " + getCurrentUnitString();
                }
            }
            else
                m_comboViewSize.Text = string.Empty;

            if (WorkView != null)
            {
                m_buttonEnableGrid.Checked = WorkView.EnableDrawGrid;
                UpdateCollisionMapButton();
                m_numericGridDensity.SetValue(WorkView.GridDensity);
                // Also syncs the tool buttons, edit button visibility and the align button's
                // enabled state with the view's tool manager.
                OnChangeCurrentTool();
            }

            // Grid controls are disabled in the output picture and part list modes and enabled in
            // every other mode.
            var enabled = (Get.UIManager.WorkMode != WorkModes.OutputPicture &&
                           Get.UIManager.WorkMode != WorkModes.OutputPartList);
            m_buttonEnableGrid.Enabled = enabled;
            m_numericGridDensity.Enabled = enabled;
            UpdateControlsMode = false;
        }

        private void OnCheckBoxShowingGridClick(object sender, EventArgs e)
        {
            // Skipped while UpdateControls is writing the check state.
            if (UpdateControlsMode) return;

            var wasEnabled = WorkView.EnableDrawGrid;
            // The result is compared with the previous value, because the view may refuse the
            // change. Only a real change refreshes the controls, notifies the snapping mode and
            // forces a repaint.
            WorkView.EnableDrawGrid = !WorkView.EnableDrawGrid;
            if (wasEnabled != WorkView.EnableDrawGrid)
            {
                UpdateControls();
                Get.UIManager.PerformToolSnapModeEvent();
                WorkView.HardInvalidate();
            }
        }

        private void OnButtonCollisionMapCheckedChanged(object sender, EventArgs e)
        {
            if (m_ignoreChanges) return;

            // The button state is negated: a checked "free position" button turns the collision
            // map off.
            CollisionMapTool.UseCollisionMap = !m_buttonCollisionMap.Checked;
        }

        private void OnButtonEditClick(object sender, EventArgs eventArgs)
        {
            using (new WaitCursor())
            {
                // Toggles the tool manager's editing mode under a wait cursor, then refreshes,
                // which updates the edit button's check and the align button's enabled state.
                WorkView.ToolManager.SwitchEditingMode();
                UpdateControls();
            }
        }

        private void OnNumericGridDensityValueChanged(object sender, EventArgs e)
        {
            WorkView.GridDensity = (double)m_numericGridDensity.Value;
            // Grid settings are stored in the document under the view's work-mode category and
            // view mode, so each combination keeps its own origin and density.
            if (Get.Document != null)
                Get.Document.SetGridProperties((int) WorkView.RepresentedWorkModeCategory,
                    (int) WorkView.RepresentedViewMode,
                    WorkView.GridOrigin, WorkView.GridDensity);
            WorkView.HardInvalidate();
            // Snapping to the grid depends on the density, so tools are notified after the repaint
            // is requested.
            Get.UIManager.PerformToolSnapModeEvent();
        }

        protected override void OnResize(EventArgs e)
        {
            // Button widths are set before the base resize runs, so layout that follows uses the
            // new widths.
            UpdateSizeToolBarButtons();
            base.OnResize(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Before the handle exists only the base handler runs; the popup and the width logic
            // need a created control.
            if (!Created)
            {
                base.OnSizeChanged(e);
                return;
            }

            // The popup was placed from the button's old screen position, so it is closed on any
            // size change.
            if (m_buttonDrawingLayers.Checked)
                m_buttonDrawingLayers.Checked = false;

            UpdateSizeToolBarButtons();
            base.OnSizeChanged(e);
        }

        private void OnEditionLoadedEvent()
        {
            UpdateSizeToolBarButtons();
        }

        // ReSharper disable once InconsistentNaming
        private void UpdateSizeToolBarButtons()
        {
            if (m_tableLayoutPanelButtons == null) 
                return;

            // The first estimate sums the full-label widths and the second sums the short-label
            // widths, so the first is normally the larger. Width above the first shows full
            // labels, width above the second shows short labels, and anything smaller shows icons
            // only.
            var compressedWidth = GetCompressedWidth();
            var decompressedWidth = GetDecompressedWidth();

            if (Width > compressedWidth)
            {
                DecompressToolbarButtons();
            }
            else if (Width > decompressedWidth)
            {
                DecompressToolbarButtonsWithoutText();
            }
            else
            {
                CompressToolBarButtonsWithoutText();
            }
        }

        private int GetCompressedWidth()
        {
            int width = 0;
            // Only Absolute columns count toward the fixed part; AutoSize and Percent columns
            // contribute through their controls or not at all. At design values the gaps add 40
            // pixels.
            foreach (ColumnStyle style in m_tableLayoutPanelButtons.ColumnStyles)
            {
                if (style.SizeType == SizeType.Absolute)
                {
                    width += (int) style.Width;
                }
            }
            
            // Only visible controls count. Panels add their current width, Buttons add their
            // looked-up width plus horizontal margins, and other controls add nothing.
            foreach (Control control in m_tableLayoutPanelButtons.Controls)
            {
                if (control.Visible)
                {
                    if (control is Panel)
                    {
                        width += control.Width;
                    }

                    Button button;
                    if ((button = control as Button) != null)
                    {
                        width += GetCompressedWidth(button) + button.Margin.Left + button.Margin.Right;
                    }

                }
            }
            return width;
        }



        /// <summary>
        /// Same sum as GetCompressedWidth, but with each button's short-label width, giving the
        /// threshold for the short-label layout.
        /// </summary>
        private int GetDecompressedWidth()
        {
            int width = 0;
            foreach (ColumnStyle style in m_tableLayoutPanelButtons.ColumnStyles)
            {
                if (style.SizeType == SizeType.Absolute)
                {
                    width += (int)style.Width;
                }
            }

            foreach (Control control in m_tableLayoutPanelButtons.Controls)
            {
                if (control.Visible)
                {
                    if (control is Panel)
                    {
                        width += control.Width;
                    }

                    Button button;
                    if ((button = control as Button) != null)
                    {
                        width += GetDecompressedWidth(button) + button.Margin.Left + button.Margin.Right;
                    }
                }
            }
            return width;
        }

        private void InitButtonWidthVerticalDictionary()
        {
            m_CompressedButtonWidth = new Dictionary<string, int>();
            // Short-label widths matching DecompressToolbarButtonsWithoutText, for example 56 for
            // the "All" label on the fit-to-all button.
            m_CompressedButtonWidth.Add(m_buttonFitToAll.Name, DpiCompensateHelper.CompensateDpi(56));
            m_CompressedButtonWidth.Add(m_buttonEnableGrid.Name, DpiCompensateHelper.CompensateDpi(82));
            m_CompressedButtonWidth.Add(m_buttonSnappingMode.Name, DpiCompensateHelper.CompensateDpi(96));
            m_CompressedButtonWidth.Add(m_buttonDrawingLayers.Name, DpiCompensateHelper.CompensateDpi(120));
            m_CompressedButtonWidth.Add(m_buttonViewpoints.Name, DpiCompensateHelper.CompensateDpi(104));
        }

        private void InitButtonWidthHorizontalDictionary()
        {
            m_DecompressedButtonWidth = new Dictionary<string, int>();
            // Full-label widths matching DecompressToolbarButtons, keyed by Name. Every button in
            // the table has an entry here.
            m_DecompressedButtonWidth.Add(m_buttonSelect.Name, DpiCompensateHelper.CompensateDpi(4));
            m_DecompressedButtonWidth.Add(m_buttonPan.Name, DpiCompensateHelper.CompensateDpi(40));
            m_DecompressedButtonWidth.Add(m_buttonRuler.Name, DpiCompensateHelper.CompensateDpi(40));
            m_DecompressedButtonWidth.Add(m_buttonViewpoints.Name, DpiCompensateHelper.CompensateDpi(104));
            m_DecompressedButtonWidth.Add(m_buttonZooming.Name, DpiCompensateHelper.CompensateDpi(40));
            m_DecompressedButtonWidth.Add(m_buttonFitToAll.Name, DpiCompensateHelper.CompensateDpi(96));
            m_DecompressedButtonWidth.Add(m_buttonZoomToSelectedObject.Name, DpiCompensateHelper.CompensateDpi(96));
            m_DecompressedButtonWidth.Add(m_buttonShowIn3D.Name, DpiCompensateHelper.CompensateDpi(40));
            m_DecompressedButtonWidth.Add(m_buttonEnableGrid.Name, DpiCompensateHelper.CompensateDpi(82));
            m_DecompressedButtonWidth.Add(m_buttonSnappingMode.Name, DpiCompensateHelper.CompensateDpi(96));
            m_DecompressedButtonWidth.Add(m_buttonCollisionMap.Name, DpiCompensateHelper.CompensateDpi(116));
            m_DecompressedButtonWidth.Add(m_buttonEdit.Name, DpiCompensateHelper.CompensateDpi(96));
            m_DecompressedButtonWidth.Add(m_buttonSetDistance.Name, DpiCompensateHelper.CompensateDpi(40));
            m_DecompressedButtonWidth.Add(m_buttonAlignToCenter.Name, DpiCompensateHelper.CompensateDpi(90));
            m_DecompressedButtonWidth.Add(m_buttonCentering.Name, DpiCompensateHelper.CompensateDpi(40));
            m_DecompressedButtonWidth.Add(m_buttonDrawingLayers.Name, DpiCompensateHelper.CompensateDpi(120));
        }

        private int GetCompressedWidth(Button button)
        {
            // Looks up the full-label width by button Name and falls back to 40 when no entry
            // exists.
            if (m_DecompressedButtonWidth.ContainsKey(button.Name))
            {
                return m_DecompressedButtonWidth[button.Name];
            }

            return DpiCompensateHelper.CompensateDpi(40);
        }

        private int GetDecompressedWidth(Button button)
        {
            // Looks up the short-label width. Buttons without a short label fall back to the
            // icon-only 40.
            if (m_CompressedButtonWidth.ContainsKey(button.Name))
            {
                return m_CompressedButtonWidth[button.Name];
            }

            return DpiCompensateHelper.CompensateDpi(40);
        }

        private void DecompressToolbarButtons()
        {
            // Full layout. Pan, set distance and centering stay icon-only at 40 even here; the
            // other buttons get their long localized label and a matching width.
            m_buttonPan.Text = string.Empty;
            m_buttonPan.Width = DpiCompensateHelper.CompensateDpi(40);            
            m_buttonEnableGrid.Text = FrameworkStrings.GRID;
            m_buttonEnableGrid.Width = DpiCompensateHelper.CompensateDpi(82);
            m_buttonFitToAll.Text = FrameworkStrings.ZOOM_TO_ALL;
            m_buttonFitToAll.Width = DpiCompensateHelper.CompensateDpi(96);
            m_buttonSnappingMode.Text = FrameworkStrings.SNAPPING;
            m_buttonSnappingMode.Width = DpiCompensateHelper.CompensateDpi(96);
            m_buttonZoomToSelectedObject.Text = FrameworkStrings.ZOOM_TO_SELECTION;
            m_buttonZoomToSelectedObject.Width = DpiCompensateHelper.CompensateDpi(96);
            m_buttonEdit.Text = FrameworkStrings.EDIT;
            m_buttonEdit.Width = DpiCompensateHelper.CompensateDpi(96);
            m_buttonSetDistance.Text = string.Empty;
            m_buttonSetDistance.Width = DpiCompensateHelper.CompensateDpi(40);
            m_buttonCentering.Text = string.Empty;
            m_buttonCentering.Width = DpiCompensateHelper.CompensateDpi(40);
            m_buttonAlignToCenter.Text = FrameworkStrings.ALIGN_TO_CENTER;
            m_buttonAlignToCenter.Width = DpiCompensateHelper.CompensateDpi(90);
            m_buttonCollisionMap.Text = FrameworkStrings.FREE_EDITING;
            m_buttonCollisionMap.Width = DpiCompensateHelper.CompensateDpi(116);
            m_buttonDrawingLayers.Text = FrameworkStrings.DRAWING_LAYERS;
            m_buttonDrawingLayers.Width = DpiCompensateHelper.CompensateDpi(120);
            m_buttonViewpoints.Text = FrameworkStrings.VIEW_POINTS;
            m_buttonViewpoints.Width = DpiCompensateHelper.CompensateDpi(104);
        }

        private void DecompressToolbarButtonsWithoutText()
        {
            // Starts from the icon-only layout, then gives short labels to the five buttons listed
            // in m_CompressedButtonWidth.
            CompressToolBarButtonsWithoutText();
            m_buttonFitToAll.Text = FrameworkStrings.ALL;
            m_buttonFitToAll.Width = DpiCompensateHelper.CompensateDpi(56);
            m_buttonEnableGrid.Text = FrameworkStrings.GRID;
            m_buttonEnableGrid.Width = DpiCompensateHelper.CompensateDpi(82);
            m_buttonSnappingMode.Text = FrameworkStrings.SNAP;
            m_buttonSnappingMode.Width = DpiCompensateHelper.CompensateDpi(96);
            m_buttonDrawingLayers.Text = FrameworkStrings.DRAWING_LAYERS;
            m_buttonDrawingLayers.Width = DpiCompensateHelper.CompensateDpi(120);
            m_buttonViewpoints.Text = FrameworkStrings.VIEW_POINTS;
            m_buttonViewpoints.Width = DpiCompensateHelper.CompensateDpi(104);
        }

        private void CompressToolBarButtonsWithoutText()
        {
            if (m_tableLayoutPanelButtons == null) 
                return;

            // Every Button directly in the table loses its label and becomes 40 pixels wide. The
            // zoom buttons inside m_panel1 are not direct children, so they keep their size.
            foreach (var item in m_tableLayoutPanelButtons.Controls)
            {
                var button = item as Button;
                if (button != null)
                {
                    if (!string.IsNullOrEmpty(button.Text))
                        button.Text = string.Empty;
                    button.Width = DpiCompensateHelper.CompensateDpi(40);
                }
            }
        }

        //end of tollbar functionality

        //start of snapp tools

        private void UpdateSizeSnappingButton()
        {
            // Grid items are re-enabled first, so the grid-disabled check below is re-evaluated
            // from scratch on each call.
            m_menuSnapToGrid.Enabled = true;
            m_menuSnapToGridCenter.Enabled = true;

            // Each supported mode sets its item checked; no branch clears a check, so unsupported
            // modes keep whatever state they had.
            if (Get.UIManager.IsSnapModeSupported(ToolSnapModes.ToObjects))
            {
                m_menuSnapToObjects.Checked = true;
            }
            
            if (Get.UIManager.IsSnapModeSupported(ToolSnapModes.ToGoldenRatio))
            {
                m_menuSnapToGoldenRatio.Checked = true;
            }
            
            if (Get.UIManager.IsSnapModeSupported(ToolSnapModes.ToGrid))
            {
                m_menuSnapToGrid.Checked = true;
            }
            
            if (Get.UIManager.IsSnapModeSupported(ToolSnapModes.ToGridCenter))
            {
                m_menuSnapToGridCenter.Checked = true;
            }
            
            if (Get.UIManager.IsSnapModeSupported(ToolSnapModes.ToTile))
            {
                m_menuSnapToTile.Checked = true;
            }
            
            if (Get.UIManager.IsSnapModeSupported(ToolSnapModes.ToTileCenter))
            {
                m_menuSnapToTileCenter.Checked = true;
            }

            // A center option can be used only together with its base option. For example, "grid
            // center" is disabled while "grid" is unchecked.
            m_menuSnapToGridCenter.Enabled = m_menuSnapToGrid.Checked;
            m_menuSnapToTileCenter.Enabled = m_menuSnapToTile.Checked;

            // With the view's grid hidden, both grid options are disabled whatever their check
            // state.
            if (WorkView != null && !WorkView.EnableDrawGrid)
            {
                m_menuSnapToGrid.Enabled = false;
                m_menuSnapToGridCenter.Enabled = false;
            }

            Tool activeTool = (WorkView?.ToolManager as PritezaToolManager)?.ActiveTool;

            if (activeTool != null)
            {
                ToolSnapModes toolSnapModes = activeTool.GetSupportedSnapModes();
                // Golden-ratio snapping is enabled only if the active tool reports ToGoldenRatio
                // among its supported modes.
                m_menuSnapToGoldenRatio.Enabled = (toolSnapModes & ToolSnapModes.ToGoldenRatio) == ToolSnapModes.ToGoldenRatio;
            }
        }

        private void OnButtonSnappingModeClick(object sender, EventArgs e)
        {
            SwitchSnappingMode();
        }

        public void SwitchSnappingMode()
        {
            // When snapping is off, the saved snapshot is restored. If the snapshot is also empty,
            // for example on first use, the default set is applied. When snapping is on, the
            // current checks are saved and all of them are cleared.
            if (bAllSnapOff())
            {
                m_menuSnapToObjects.Checked = m_bSnapTo;
                m_menuSnapToGoldenRatio.Checked = m_bGolden;
                m_menuSnapToGrid.Checked = m_bGrid;
                m_menuSnapToGridCenter.Checked = m_bGridCenter;
                m_menuSnapToTile.Checked = m_bTile;
                m_menuSnapToTileCenter.Checked = m_bTileCenter;
                UpdateSnapping();
                if (bAllSnapOff())
                {
                    OnMenuSetDefaultClick();
                }
            }
            else
            {
                SaveAllSnappingEnabled();
            }
        }

        private void UpdateSnapping()
        {
            // Builds the combined flag set from the six checks. For example, grid and objects
            // checked gives ToGrid | ToObjects.
            ToolSnapModes snapMode = ToolSnapModes.none;

            if (m_menuSnapToTile.Checked)
            {
                snapMode |= ToolSnapModes.ToTile;
            }

            if (m_menuSnapToTileCenter.Checked)
            {
                snapMode |= ToolSnapModes.ToTileCenter;
            }
            
            if (m_menuSnapToGridCenter.Checked)
            {
                snapMode |= ToolSnapModes.ToGridCenter;
            }
            
            if (m_menuSnapToObjects.Checked)
            {
                snapMode |= ToolSnapModes.ToObjects;
            }
            
            if (m_menuSnapToGoldenRatio.Checked)
            {
                snapMode |= ToolSnapModes.ToGoldenRatio;
            }
            
            if (m_menuSnapToGrid.Checked)
            {
                snapMode |= ToolSnapModes.ToGrid;
            }

            // The snap mode lives in the UI manager. The static event then repaints the magnet
            // icon on every toolbar instance.
            Get.UIManager.SnapMode = snapMode;
            UpdateSnappingModeEvent?.Invoke();
        }

        public void OnUpdateSnappingMode()
        {
            // The icon shows whether any base snapping mode is on; the two center options alone do
            // not count.
            m_buttonSnappingMode.Icon = bAllSnapOff() ? Get.SkinManager.GetIconById("Main\\magnetOff.ico", 24) : Get.SkinManager.GetIconById("Main\\magnet.ico", 24);
        }

        private void OnMenuNoSnappingClick(object sender, EventArgs e)
        {
            // "No snapping" saves the current checks before clearing them, so the snapping button
            // can restore them afterwards.
            SaveAllSnappingEnabled();
        }

        private void SaveAllSnappingEnabled()
        {
            m_bSnapTo = m_menuSnapToObjects.Checked;
            m_bGolden = m_menuSnapToGoldenRatio.Checked;
            m_bGrid = m_menuSnapToGrid.Checked;
            m_bGridCenter = m_menuSnapToGridCenter.Checked;
            m_bTile = m_menuSnapToTile.Checked;
            m_bTileCenter = m_menuSnapToTileCenter.Checked;
            m_menuSnapToObjects.Checked = false;
            m_menuSnapToGoldenRatio.Checked = false;
            m_menuSnapToGrid.Checked = false;
            m_menuSnapToGridCenter.Checked = false;
            m_menuSnapToTile.Checked = false;
            m_menuSnapToTileCenter.Checked = false;
            UpdateSnapping();
        }

        private bool bAllSnapOff()
        {
            // Only the four base modes are tested. With only a center option left checked,
            // snapping still counts as off.
            return !m_menuSnapToObjects.Checked && !m_menuSnapToGoldenRatio.Checked && !m_menuSnapToGrid.Checked &&
                   !m_menuSnapToTile.Checked;
        }

        private void OnMenuSnapToClick(object sender, EventArgs e)
        {
            // The all-off state is read before the toggle, so the transition from on to off can be
            // detected.
            bool bOrigAllOff = bAllSnapOff();
            ToolStripMenuItem menu = (ToolStripMenuItem) sender;
            menu.Checked = !menu.Checked;
            UpdateSnapping();
            // When this toggle turns the last base mode off, the now-empty state is saved. A later
            // SwitchSnappingMode then restores nothing and falls through to the defaults.
            if (!bOrigAllOff && bAllSnapOff())
            {
                m_bSnapTo = m_menuSnapToObjects.Checked;
                m_bGolden = m_menuSnapToGoldenRatio.Checked;
                m_bGrid = m_menuSnapToGrid.Checked;
                m_bGridCenter = m_menuSnapToGridCenter.Checked;
                m_bTile = m_menuSnapToTile.Checked;
                m_bTileCenter = m_menuSnapToTileCenter.Checked;
            }

            // Re-evaluates the enabled states; for example, unchecking grid disables grid center.
            UpdateSizeSnappingButton();
            
            Point point = new Point(0, 0);
            // Re-opens the menu at the button's top-left, so several options can be toggled in a
            // row.
            m_contextMenuSnapping.Show(m_buttonSnappingMode, point);
        }

        private void OnMenuSetDefaultClick(object sender, EventArgs e)
        {
            OnMenuSetDefaultClick();
        }

        private void OnMenuSetDefaultClick()
        {
            // The default set is objects, grid and tile, with golden ratio and both center options
            // off.
            m_menuSnapToObjects.Checked = true;
            m_menuSnapToGoldenRatio.Checked = false;
            m_menuSnapToGrid.Checked = true;
            m_menuSnapToGridCenter.Checked = false;
            m_menuSnapToTile.Checked = true;
            m_menuSnapToTileCenter.Checked = false;
            UpdateSnapping();
        }

        private void m_buttonSnappingMode_RightClick(object sender, EventArgs e)
        {
            // Enabled states are refreshed before showing the menu, because the grid or the active
            // tool may have changed since it was last opened.
            UpdateSizeSnappingButton();
            Point point = new Point(0, 0);
            m_contextMenuSnapping.Show(m_buttonSnappingMode, point);
        }
        // end of snap tools

        private void UpdateCollisionMapButton()
        {
            m_ignoreChanges = true;
            // The guard around the assignment keeps the CheckedChanged handler from writing the
            // same value back to CollisionMapTool.
            m_buttonCollisionMap.Checked = !CollisionMapTool.UseCollisionMap;
            m_ignoreChanges = false;
        }

        private void OnChangeCurrentTool()
        {
            // Only the current view syncs tool buttons; when it is not current, the layers popup
            // is closed instead.
            if (WorkView != null && WorkView.IsCurrent)
            {
                m_buttonEdit.Checked = WorkView.ToolManager.IsEditingMode;
                // The edit button is shown only when the tool manager allows the complex edit
                // mode; the setter also updates the rightmost separator.
                UseEditButton = WorkView.ToolManager.CanUseComplicatedEditMode;

                // Pan and zooming are inner tools layered over the active tool. Each check is
                // assigned only when it differs, so no CheckedChanged handling is triggered for an
                // unchanged state.
                bool bCheckPan = WorkView.ToolManager.InnerTool is PanTool;
                if (m_buttonPan.Checked != bCheckPan)
                    m_buttonPan.Checked = bCheckPan;

                // The ruler shows as checked only while it is the current tool and no inner pan or
                // zoom tool overrides it. Set distance and centering follow the same rule.
                bool bRuler = Get.UIManager.CurrentToolType == ToolTypes.Ruler &&
                              WorkView.ToolManager.InnerTool == null;
                if (m_buttonRuler.Checked != bRuler)
                    m_buttonRuler.Checked = bRuler;

                bool bCheckZooming = WorkView.ToolManager.InnerTool is ZoomingTool;
                if (m_buttonZooming.Checked != bCheckZooming)
                    m_buttonZooming.Checked = bCheckZooming;

                bool bSetDistance = Get.UIManager.CurrentToolType == ToolTypes.SetRoomElementDistanceTool &&
                                    WorkView.ToolManager.InnerTool == null;
                if (m_buttonSetDistance.Checked != bSetDistance)
                    m_buttonSetDistance.Checked = bSetDistance;

                bool bCentering = Get.UIManager.CurrentToolType == ToolTypes.CenteringByTwoPointsTool &&
                                  WorkView.ToolManager.InnerTool == null;
                if (m_buttonCentering.Checked != bCentering)
                    m_buttonCentering.Checked = bCentering;


                // Align to center is disabled while editing mode is on.
                m_buttonAlignToCenter.Enabled = !WorkView.ToolManager.IsEditingMode;
            }
            else
            {
                m_buttonDrawingLayers.Checked = false;
            }
        }

        private void OnButtonPanCheckedChanged(object sender, EventArgs e)
        {
            if (UpdateControlsMode)
                return;

            // Checking sets pan as the inner tool; unchecking clears the inner tool. The call
            // assumes WorkView is set.
            WorkView.ToolManager.SetInnerTool((m_buttonPan.Checked == true) ? ToolTypes.Pan : ToolTypes.none, true);
        }

        private void OnButtonRulerCheckedChanged(object sender, EventArgs e)
        {
            if (UpdateControlsMode)
                return;
            // Checking makes the ruler the active tool; unchecking falls back to the default tool
            // type rather than to the previous tool.
            if (m_buttonRuler.Checked)
            {
                WorkView.ToolManager.SetActiveTool(ToolTypes.Ruler);
            }
            else
            {
                Get.UIManager.SetDefaultToolType();
            }
        }

        private void OnButtonViewpointsClick(object sender, EventArgs e)
        {
            // Runs the viewpoints explorer through the operation manager, using its operation
            // signature string.
            Get.OperationManager.Execute("void MiroTo::ShowExplorerViewpoints()");
        }

        private void OnButtonZoomingCheckedChanged(object sender, EventArgs e)
        {
            if (UpdateControlsMode)
                return;

            WorkView.ToolManager.SetInnerTool((m_buttonZooming.Checked == true) ? ToolTypes.Zooming : ToolTypes.none, true);
        }

        private void OnButtonZoomInClick(object sender, EventArgs e)
        {
            WorkView?.ZoomIn();
        }

        private void OnButtonZoomOutClick(object sender, EventArgs e)
        {
            WorkView?.ZoomOut();
        }

        private void OnButtonZoomToSelectedObjectClick(object sender, EventArgs e)
        {
            WorkView?.ZoomToSelectedObject();
        }

        /// <summary>
        /// Virtual, so derived toolbars can add their own setup; it is also re-run on language
        /// changes.
        /// </summary>
        protected virtual void InitToolBar()
        {
            InitComboBoxMeasureItems();
        }

        /// <summary>
        /// View sizes in centimetres for the metric list, from 10 cm to 5000 cm.
        /// </summary>
        private int[] m_MeasureItems = {10, 50, 100, 175, 250, 350, 500, 750, 1000, 2000, 5000};

        private void InitComboBoxMeasureItems()
        {
            // The list is cleared first, so repeated calls after language or unit changes do not
            // duplicate entries.
            m_comboViewSize.Items.Clear();

            m_measurementSystem = Get.CurrentMeasurementSystem;
            m_unit = Get.CurrentUnit;
            if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial)
            {
                m_comboViewSize.Items.AddRange(new object[]
                {
                    "4\"",
                    "12\"",
                    "48\"",
                    "72\"",
                    "96\"",
                    "120\"",
                    "180\"",
                    "240\"",
                    "300\"",
                    "480\"",
                    "960\"",
                    "2400\"",
                    FrameworkStrings.FIT_TO_WIDTH,
                    FrameworkStrings.FIT_TO_HEIGHT,
                    FrameworkStrings.FIT_TO_ALL
                });
            }
            else
            {
                // The base list is in cm, so mm mode multiplies by 10. For example, 175 becomes
                // "1750" followed by the mm unit string, which is the same physical size.
                var mnozit = Get.CurrentUnit == Unit.mm ? 10 : 1;

                foreach (var item in m_MeasureItems)
                {
                    var val = item*mnozit;
                    m_comboViewSize.Items.Add(val + " " + getCurrentUnitString());
                }

                m_comboViewSize.Items.AddRange(new object[]
                {
                    FrameworkStrings.FIT_TO_WIDTH,
                    FrameworkStrings.FIT_TO_HEIGHT,
                    FrameworkStrings.FIT_TO_ALL
                });
            }
        }

        private String getCurrentUnitString()
        {
            // Any unit other than mm is labeled with the cm string.
            if (Get.CurrentUnit == Unit.mm)
                return FrameworkStrings.UNIT_MM;
            return FrameworkStrings.CM;
        }

        private void SetDefaultToolBarSettings()
        {
            // Defaults for a newly bound view: edit and collision-map buttons shown, the distance,
            // centering and align buttons hidden. The view then adjusts them in
            // SetToolBarProperties.
            UseEditButton = true;
            UseCollisionMap = true;
            UseSetDistanceButton = false;
            UseSetCenteringButton = false;
            UseSetAlignToCenterButton = false;

            WorkView.SetToolBarProperties(this);
        }

        // ReSharper disable once InconsistentNaming
        private void OnChangeDrawingLayers()
        {
            // Reuses the checked-state handler, so a selection change re-shows or closes the popup
            // according to the button's current check.
            OnDrawingLayersCheckedChanged(null, EventArgs.Empty);
        }

        private void OnDrawingLayersCheckedChanged(object sender, EventArgs e)
        {
            if (m_buttonDrawingLayers.Checked)
            {
                // The popup is anchored at the screen point of the button's right edge, top of the
                // toolbar.
                var p = PointToScreen(new Point(m_buttonDrawingLayers.Right, 0));
                CommonForms.DrawingLayersControl.Show(p);
                // A height of 0 after Show means the popup has nothing to display, so it is not
                // kept open.
                if (CommonForms.DrawingLayersControl.Height == 0)
                {
                    // The explanation appears only on a fresh user click in output plan mode with
                    // a current page. A refresh of a popup that was already open closes silently.
                    if (!m_DrawingLayersOpeningByUser && 
                        Get.UIManager.WorkMode == WorkModes.OutputPlan &&
                        Get.CurrentCustomPage != null)
                    {
                        PritezaMessageBox.Show(
                            FrameworkStrings.PLEASE_SELECT_PLAN_VIEW_FIRST + "\n\n" +
                            FrameworkStrings.DRAWING_LAYERS_AVAILABLE_ONLY_FOR_SELECTED_VIEWS_ON_PAGE);
                    }
                    // Unchecking re-enters this handler on the hide branch if the button raises
                    // CheckedChanged, which resets the flag.
                    m_buttonDrawingLayers.Checked = false;
                    return;
                }

                // Marks the popup as open, so later refreshes skip the warning.
                m_DrawingLayersOpeningByUser = true;
            }
            else
            {
                CommonForms.DrawingLayersControl.Hide();
                m_DrawingLayersOpeningByUser = false;

            }
        }

        protected override void HideEditionalDialogs()
        {
            // Hiding the extra dialogs closes the layers popup through the button's check state.
            if (m_buttonDrawingLayers.Checked)
                m_buttonDrawingLayers.Checked = false;
        }

        private void OnButtonSetDistanceClick(object sender, EventArgs e)
        {
            // Toggles between the set-distance tool and the default tool. The check is then copied
            // from the actual tool type, since this button has AutoCheck off.
            if (Get.UIManager.CurrentToolType == ToolTypes.SetRoomElementDistanceTool)
                Get.UIManager.SetDefaultToolType();
            else
                Get.UIManager.SetCurrentToolType(ToolTypes.SetRoomElementDistanceTool);

            m_buttonSetDistance.Checked = Get.UIManager.CurrentToolType == ToolTypes.SetRoomElementDistanceTool;
        }

        private void OnButtonCenteringClick(object sender, EventArgs e)
        {
            // The view takes focus first, so the centering tool starts with keyboard focus on the
            // view.
            WorkView.Focus();

            if (Get.UIManager.CurrentToolType == ToolTypes.CenteringByTwoPointsTool)
                Get.UIManager.SetDefaultToolType();
            else
                Get.UIManager.SetCurrentToolType(ToolTypes.CenteringByTwoPointsTool);

            m_buttonCentering.Checked = Get.UIManager.CurrentToolType == ToolTypes.CenteringByTwoPointsTool;
        }

        private void OnButtonAlignToCenterClick(object sender, EventArgs e)
        {
            // Work modes without a centering operation are ignored, so clicking the button does
            // nothing there.
            switch (Get.UIManager.WorkMode)
            {
                case WorkModes.Mural:
                case WorkModes.RoomObject:
                case WorkModes.Kitchen:
                    Get.OperationManager.Execute("void RoomEditor::CenterRoomObject(void)", null);
                    break;
                case WorkModes.Aperture:
                    Get.OperationManager.Execute("void RoomEditor::CenterAperture(void)", null);
                    break;
                case WorkModes.Light:
                    Get.OperationManager.Execute("void LevelEditor::CenterLights(void)", null);
                    break;
            }
        }

        private void OnComboViewSizeDropDown(object sender, EventArgs e)
        {
            // Rebuilds the list only when the measurement system or unit changed since it was last
            // built, so the entries always match the parser's unit.
            if (m_measurementSystem != Get.CurrentMeasurementSystem || m_unit != Get.CurrentUnit)
            {
                InitComboBoxMeasureItems();
            }
        }

        private void OnShowIn3DClick(object sender, EventArgs e)
        {
            // Runs the show-in-3D operation with no arguments.
            Get.OperationManager.Execute("void RoomEditor::ShowIn3D()", null);
        } // function OnShowIn3DClick
    }
}

/*
 * A dialog that lets the user pick a predefined room shape from one of two tabbed list views, one
 * for rooms without roofs and one for rooms with roofs, and preview it in a RoomDesignView.
 * Changing tab, skin theme or edition clears both lists and refills only the list on the selected
 * tab from skin images. Rotate and flip buttons send level commands to the view. OK, Cancel, a
 * list double-click, and Enter or Escape typed in the view all go through the base dialog's accept
 * and cancel handling. Event subscriptions made in the constructor and InitForm are removed in
 * Dispose, so each added subscription needs a matching removal there.
 */
using System;
using ApertureCommands;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Datamodel.Architect;
using Priteza.Framework.UI;
using System.Drawing;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Util;

namespace QuickRoom
{
    public partial class QuickRoomDialog : PritezaDialog
    {
        /// <summary>
        /// Holds m_quickRoomView and fills the space to the right of the tab control.
        /// </summary>
        private System.Windows.Forms.Panel m_panelView;
        private Priteza.Framework.Skin.Controls.AdvancedPanel m_panelBottom;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOk;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonFlipHorizontal;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonFlipVertical;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonRotateCCW;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonRotateCW;
        private Priteza.Framework.Skin.Controls.AdvancedTabControl m_tabControlRoomTypes;
        private System.Windows.Forms.TabPage m_tabPageRoomsWithoutRoof;
        private System.Windows.Forms.TabPage m_tabPageRoomsWithRoof;
        /// <summary>
        /// The room preview; the rotate and flip commands and ShowRoom act on it, and CurrentLevel
        /// reads its Level.
        /// </summary>
        private RoomDesignView m_quickRoomView;
        /// <summary>
        /// Both list views share the same SelectedIndexChanged and DoubleClick handlers, so those
        /// handlers must work for either list.
        /// </summary>
        private Priteza.Framework.Skin.Controls.ListViewEx m_listViewRoomsWithoutRoofs;
        private Priteza.Framework.Skin.Controls.ListViewEx m_listViewRoomsWithRoofs;
        private System.ComponentModel.Container components;
        #region Constructors

        public QuickRoomDialog()
            : base()
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();

            // The tab item size is only rescaled when the DPI factor differs from 1; at factor 1
            // the size set in InitializeComponent is kept.
            if (DpiCompensateHelper.GetDpiFactor() != 1)
            {
                this.m_tabControlRoomTypes.ItemSize = DpiCompensateHelper.CompensateDpi(new Size(146, 30));
            }

            // Lets Enter, Tab and Escape reach the dialog while the view has focus; this
            // subscription is removed again in Dispose.
            this.m_quickRoomView.PreviewKeyDown += new PreviewKeyDownEventHandler(OnQuickRoomView_PreviewKeyDown);
        }

        #endregion

        #region Standard Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit dispose releases components and detaches handlers. Without the
            // detaching, the managers reached through Get would keep a reference to this dialog
            // and keep calling into its disposed controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Removing with a new delegate instance works because delegate equality compares
                // the target and the method.
                this.m_quickRoomView.PreviewKeyDown -= new PreviewKeyDownEventHandler(OnQuickRoomView_PreviewKeyDown);

                // The subscriptions made in InitForm are removed here as well.
                Get.EditionManager.EditionLoadedEvent -= new Priteza.Framework.Edition.EditionLoadedDelegate(OnEditionLoadedEvent);
                Get.SkinManager.SkinThemeChanged -= OnSkinManager_SkinThemeChanged;
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuickRoomDialog));
            this.m_quickRoomView = new QuickRoom.RoomDesignView();
            this.m_listViewRoomsWithoutRoofs = new Priteza.Framework.Skin.Controls.ListViewEx();
            this.m_panelView = new System.Windows.Forms.Panel();
            this.m_panelBottom = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonFlipHorizontal = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonFlipVertical = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonRotateCCW = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonRotateCW = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_tabControlRoomTypes = new Priteza.Framework.Skin.Controls.AdvancedTabControl();
            this.m_tabPageRoomsWithoutRoof = new System.Windows.Forms.TabPage();
            this.m_tabPageRoomsWithRoof = new System.Windows.Forms.TabPage();
            this.m_listViewRoomsWithRoofs = new Priteza.Framework.Skin.Controls.ListViewEx();
            this.m_panelView.SuspendLayout();
            this.m_panelBottom.SuspendLayout();
            this.m_tabControlRoomTypes.SuspendLayout();
            this.m_tabPageRoomsWithoutRoof.SuspendLayout();
            this.m_tabPageRoomsWithRoof.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_quickRoomView
            // 
            this.m_quickRoomView.AllowDrop = true;
            this.m_quickRoomView.ApertureColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_quickRoomView.ApertureFrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_quickRoomView.AutoScale = true;
            this.m_quickRoomView.BackColor = System.Drawing.Color.White;
            this.m_quickRoomView.CenteringView = true;
            this.m_quickRoomView.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_quickRoomView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_quickRoomView.EnableDrawGrid = false;
            this.m_quickRoomView.EnableDrawTitle = false;
            this.m_quickRoomView.GraphicQuality = Priteza.Framework.UI.Graphics.GraphicQuality.Default;
            this.m_quickRoomView.GridColor = System.Drawing.Color.LightGray;
            this.m_quickRoomView.GridDensity = 100;
            this.m_quickRoomView.IgnoreUnsupportedTools = false;
            this.m_quickRoomView.InnerGraphicsScale = 1;
            this.m_quickRoomView.IsInvertedCoordSystem = false;
            this.m_quickRoomView.Location = new System.Drawing.Point(0, 0);
            this.m_quickRoomView.MandatoryCapture = false;
            this.m_quickRoomView.Name = "m_quickRoomView";
            this.m_quickRoomView.OpeningApertureColor = System.Drawing.Color.Gray;
            this.m_quickRoomView.RotateViewAngle = 0;
            this.m_quickRoomView.Size = new System.Drawing.Size(686, 607);
            this.m_quickRoomView.TabIndex = 6;
            this.m_quickRoomView.TempDraftElements = null;
            this.m_quickRoomView.ToolSnapDistance = ((uint)(20u));
            this.m_quickRoomView.WallBorderColor = System.Drawing.Color.Black;
            this.m_quickRoomView.WallColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.m_quickRoomView.WallPropertyFont = new System.Drawing.Font("Arial", 8F);
            // 
            // m_listViewRoomsWithoutRoofs
            // 
            this.m_listViewRoomsWithoutRoofs.AllowTextWrapping = true;
            this.m_listViewRoomsWithoutRoofs.BottomTextMargin = 1;
            this.m_listViewRoomsWithoutRoofs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_listViewRoomsWithoutRoofs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listViewRoomsWithoutRoofs.GradientLightenPercentage = 50;
            this.m_listViewRoomsWithoutRoofs.HideSelectionAdvanced = true;
            this.m_listViewRoomsWithoutRoofs.Location = new System.Drawing.Point(0, 0);
            this.m_listViewRoomsWithoutRoofs.Margin = new System.Windows.Forms.Padding(0);
            this.m_listViewRoomsWithoutRoofs.MultiSelect = false;
            this.m_listViewRoomsWithoutRoofs.NAImg = null;
            this.m_listViewRoomsWithoutRoofs.Name = "m_listViewRoomsWithoutRoofs";
            this.m_listViewRoomsWithoutRoofs.ShadowHeight = 4;
            this.m_listViewRoomsWithoutRoofs.ShadowStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.m_listViewRoomsWithoutRoofs.ShadowWidth = 4;
            this.m_listViewRoomsWithoutRoofs.Size = new System.Drawing.Size(286, 573);
            this.m_listViewRoomsWithoutRoofs.TabIndex = 7;
            this.m_listViewRoomsWithoutRoofs.TopImageMargin = 1;
            this.m_listViewRoomsWithoutRoofs.UseCompatibleStateImageBehavior = false;
            this.m_listViewRoomsWithoutRoofs.SelectedIndexChanged += new System.EventHandler(this.OnListViewRooms_SelectedIndexChanged);
            this.m_listViewRoomsWithoutRoofs.DoubleClick += new System.EventHandler(this.OnListViewRoom_DoubleClick);
            // 
            // m_panelView
            // 
            this.m_panelView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_panelView.Controls.Add(this.m_quickRoomView);
            this.m_panelView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelView.Location = new System.Drawing.Point(294, 0);
            this.m_panelView.Name = "m_panelView";
            this.m_panelView.Size = new System.Drawing.Size(690, 611);
            this.m_panelView.TabIndex = 8;
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.BackColor = System.Drawing.Color.Transparent;
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.Controls.Add(this.m_buttonFlipHorizontal);
            this.m_panelBottom.Controls.Add(this.m_buttonFlipVertical);
            this.m_panelBottom.Controls.Add(this.m_buttonRotateCCW);
            this.m_panelBottom.Controls.Add(this.m_buttonRotateCW);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 611);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(984, 84);
            this.m_panelBottom.TabIndex = 9;
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.AdvancedMode = false;
            this.m_buttonOk.AutoCheck = false;
            this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Description = "";
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.IgnoreSkin = false;
            this.m_buttonOk.Location = new System.Drawing.Point(896, 6);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(72, 72);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Center;
            this.m_buttonOk.TabIndex = 3;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            this.m_buttonOk.Click += new System.EventHandler(this.m_buttonOk_Click);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.Location = new System.Drawing.Point(816, 6);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(72, 72);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Center;
            this.m_buttonCancel.TabIndex = 4;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
            // 
            // m_buttonFlipHorizontal
            // 
            this.m_buttonFlipHorizontal.AdvancedMode = false;
            this.m_buttonFlipHorizontal.AutoCheck = false;
            this.m_buttonFlipHorizontal.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonFlipHorizontal.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonFlipHorizontal.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonFlipHorizontal.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonFlipHorizontal.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonFlipHorizontal.Checked = false;
            this.m_buttonFlipHorizontal.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonFlipHorizontal.Description = "";
            this.m_buttonFlipHorizontal.DisabledIcon = null;
            this.m_buttonFlipHorizontal.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonFlipHorizontal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonFlipHorizontal.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonFlipHorizontal.Icon = null;
            this.m_buttonFlipHorizontal.IconMouseDown = null;
            this.m_buttonFlipHorizontal.IconMouseOver = null;
            this.m_buttonFlipHorizontal.IgnoreSkin = false;
            this.m_buttonFlipHorizontal.Location = new System.Drawing.Point(493, 1);
            this.m_buttonFlipHorizontal.Name = "m_buttonFlipHorizontal";
            this.m_buttonFlipHorizontal.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonFlipHorizontal.ShowDialogIndicator = false;
            this.m_buttonFlipHorizontal.ShowSettingsIndicator = false;
            this.m_buttonFlipHorizontal.Size = new System.Drawing.Size(86, 80);
            this.m_buttonFlipHorizontal.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Center;
            this.m_buttonFlipHorizontal.TabIndex = 8;
            this.m_buttonFlipHorizontal.Text = "Flip Horizontal";
            this.m_buttonFlipHorizontal.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonFlipHorizontal.TextAntiAlias = false;
            this.m_buttonFlipHorizontal.TextOffset = 0;
            this.m_buttonFlipHorizontal.UseVisualStyleBackColor = false;
            this.m_buttonFlipHorizontal.Click += new System.EventHandler(this.OnButtonFlipHorizontal_Click);
            // 
            // m_buttonFlipVertical
            // 
            this.m_buttonFlipVertical.AdvancedMode = false;
            this.m_buttonFlipVertical.AutoCheck = false;
            this.m_buttonFlipVertical.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonFlipVertical.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonFlipVertical.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonFlipVertical.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonFlipVertical.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonFlipVertical.Checked = false;
            this.m_buttonFlipVertical.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonFlipVertical.Description = "";
            this.m_buttonFlipVertical.DisabledIcon = null;
            this.m_buttonFlipVertical.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonFlipVertical.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonFlipVertical.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonFlipVertical.Icon = null;
            this.m_buttonFlipVertical.IconMouseDown = null;
            this.m_buttonFlipVertical.IconMouseOver = null;
            this.m_buttonFlipVertical.IgnoreSkin = false;
            this.m_buttonFlipVertical.Location = new System.Drawing.Point(585, 1);
            this.m_buttonFlipVertical.Name = "m_buttonFlipVertical";
            this.m_buttonFlipVertical.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonFlipVertical.ShowDialogIndicator = false;
            this.m_buttonFlipVertical.ShowSettingsIndicator = false;
            this.m_buttonFlipVertical.Size = new System.Drawing.Size(86, 80);
            this.m_buttonFlipVertical.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Center;
            this.m_buttonFlipVertical.TabIndex = 7;
            this.m_buttonFlipVertical.Text = "Flip vertical";
            this.m_buttonFlipVertical.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonFlipVertical.TextAntiAlias = false;
            this.m_buttonFlipVertical.TextOffset = 0;
            this.m_buttonFlipVertical.UseVisualStyleBackColor = false;
            this.m_buttonFlipVertical.Click += new System.EventHandler(this.OnButtonFlipVertical_Click);
            // 
            // m_buttonRotateCCW
            // 
            this.m_buttonRotateCCW.AdvancedMode = false;
            this.m_buttonRotateCCW.AutoCheck = false;
            this.m_buttonRotateCCW.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonRotateCCW.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonRotateCCW.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonRotateCCW.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonRotateCCW.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonRotateCCW.Checked = false;
            this.m_buttonRotateCCW.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonRotateCCW.Description = "";
            this.m_buttonRotateCCW.DisabledIcon = null;
            this.m_buttonRotateCCW.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonRotateCCW.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonRotateCCW.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonRotateCCW.Icon = null;
            this.m_buttonRotateCCW.IconMouseDown = null;
            this.m_buttonRotateCCW.IconMouseOver = null;
            this.m_buttonRotateCCW.IgnoreSkin = false;
            this.m_buttonRotateCCW.Location = new System.Drawing.Point(294, 1);
            this.m_buttonRotateCCW.Name = "m_buttonRotateCCW";
            this.m_buttonRotateCCW.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonRotateCCW.ShowDialogIndicator = false;
            this.m_buttonRotateCCW.ShowSettingsIndicator = false;
            this.m_buttonRotateCCW.Size = new System.Drawing.Size(84, 80);
            this.m_buttonRotateCCW.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Center;
            this.m_buttonRotateCCW.TabIndex = 6;
            this.m_buttonRotateCCW.Text = "Rotate CCW";
            this.m_buttonRotateCCW.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonRotateCCW.TextAntiAlias = false;
            this.m_buttonRotateCCW.TextOffset = 0;
            this.m_buttonRotateCCW.UseVisualStyleBackColor = false;
            this.m_buttonRotateCCW.Click += new System.EventHandler(this.OnButtonRotateCCW_Click);
            // 
            // m_buttonRotateCW
            // 
            this.m_buttonRotateCW.AdvancedMode = false;
            this.m_buttonRotateCW.AutoCheck = false;
            this.m_buttonRotateCW.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonRotateCW.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonRotateCW.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonRotateCW.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonRotateCW.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonRotateCW.Checked = false;
            this.m_buttonRotateCW.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonRotateCW.Description = "";
            this.m_buttonRotateCW.DisabledIcon = null;
            this.m_buttonRotateCW.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonRotateCW.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonRotateCW.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonRotateCW.Icon = null;
            this.m_buttonRotateCW.IconMouseDown = null;
            this.m_buttonRotateCW.IconMouseOver = null;
            this.m_buttonRotateCW.IgnoreSkin = false;
            this.m_buttonRotateCW.Location = new System.Drawing.Point(384, 1);
            this.m_buttonRotateCW.Name = "m_buttonRotateCW";
            this.m_buttonRotateCW.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonRotateCW.ShowDialogIndicator = false;
            this.m_buttonRotateCW.ShowSettingsIndicator = false;
            this.m_buttonRotateCW.Size = new System.Drawing.Size(84, 80);
            this.m_buttonRotateCW.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Center;
            this.m_buttonRotateCW.TabIndex = 5;
            this.m_buttonRotateCW.Text = "Rotate CW";
            this.m_buttonRotateCW.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonRotateCW.TextAntiAlias = false;
            this.m_buttonRotateCW.TextOffset = 0;
            this.m_buttonRotateCW.UseVisualStyleBackColor = false;
            this.m_buttonRotateCW.Click += new System.EventHandler(this.OnButtonRotateCW_Click);
            // 
            // m_tabControlRoomTypes
            // 
            this.m_tabControlRoomTypes.BackColorGradient = System.Drawing.Color.White;
            this.m_tabControlRoomTypes.BackColorGradientSelected = System.Drawing.Color.White;
            this.m_tabControlRoomTypes.BoldFont = false;
            this.m_tabControlRoomTypes.Controls.Add(this.m_tabPageRoomsWithoutRoof);
            this.m_tabControlRoomTypes.Controls.Add(this.m_tabPageRoomsWithRoof);
            this.m_tabControlRoomTypes.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_tabControlRoomTypes.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.m_tabControlRoomTypes.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_tabControlRoomTypes.ForeColorGradientSelected = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.m_tabControlRoomTypes.HotTrack = true;
            this.m_tabControlRoomTypes.ItemSize = new System.Drawing.Size(145, 30);
            this.m_tabControlRoomTypes.Location = new System.Drawing.Point(0, 0);
            this.m_tabControlRoomTypes.Margin = new System.Windows.Forms.Padding(0);
            this.m_tabControlRoomTypes.Name = "m_tabControlRoomTypes";
            this.m_tabControlRoomTypes.SelectedIndex = 0;
            this.m_tabControlRoomTypes.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.m_tabControlRoomTypes.Size = new System.Drawing.Size(294, 611);
            this.m_tabControlRoomTypes.Style = Priteza.Framework.Skin.Controls.AdvancedTabControlStyle.Normal;
            this.m_tabControlRoomTypes.TabIndex = 10;
            this.m_tabControlRoomTypes.SelectedIndexChanged += new System.EventHandler(this.OnTabControlRoomTypes_SelectedIndexChanged);
            // 
            // m_tabPageRoomsWithoutRoof
            // 
            this.m_tabPageRoomsWithoutRoof.Controls.Add(this.m_listViewRoomsWithoutRoofs);
            this.m_tabPageRoomsWithoutRoof.Location = new System.Drawing.Point(4, 34);
            this.m_tabPageRoomsWithoutRoof.Margin = new System.Windows.Forms.Padding(0);
            this.m_tabPageRoomsWithoutRoof.Name = "m_tabPageRoomsWithoutRoof";
            this.m_tabPageRoomsWithoutRoof.Size = new System.Drawing.Size(286, 573);
            this.m_tabPageRoomsWithoutRoof.TabIndex = 0;
            this.m_tabPageRoomsWithoutRoof.Text = "Without Roof";
            this.m_tabPageRoomsWithoutRoof.UseVisualStyleBackColor = true;
            // 
            // m_tabPageRoomsWithRoof
            // 
            this.m_tabPageRoomsWithRoof.Controls.Add(this.m_listViewRoomsWithRoofs);
            this.m_tabPageRoomsWithRoof.Location = new System.Drawing.Point(4, 34);
            this.m_tabPageRoomsWithRoof.Margin = new System.Windows.Forms.Padding(0);
            this.m_tabPageRoomsWithRoof.Name = "m_tabPageRoomsWithRoof";
            this.m_tabPageRoomsWithRoof.Size = new System.Drawing.Size(286, 553);
            this.m_tabPageRoomsWithRoof.TabIndex = 1;
            this.m_tabPageRoomsWithRoof.Text = "With Roof";
            this.m_tabPageRoomsWithRoof.UseVisualStyleBackColor = true;
            // 
            // m_listViewRoomsWithRoofs
            // 
            this.m_listViewRoomsWithRoofs.AllowTextWrapping = true;
            this.m_listViewRoomsWithRoofs.BottomTextMargin = 1;
            this.m_listViewRoomsWithRoofs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_listViewRoomsWithRoofs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listViewRoomsWithRoofs.GradientLightenPercentage = 50;
            this.m_listViewRoomsWithRoofs.HideSelectionAdvanced = true;
            this.m_listViewRoomsWithRoofs.Location = new System.Drawing.Point(0, 0);
            this.m_listViewRoomsWithRoofs.Margin = new System.Windows.Forms.Padding(0);
            this.m_listViewRoomsWithRoofs.MultiSelect = false;
            this.m_listViewRoomsWithRoofs.NAImg = null;
            this.m_listViewRoomsWithRoofs.Name = "m_listViewRoomsWithRoofs";
            this.m_listViewRoomsWithRoofs.ShadowHeight = 4;
            this.m_listViewRoomsWithRoofs.ShadowStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.m_listViewRoomsWithRoofs.ShadowWidth = 4;
            this.m_listViewRoomsWithRoofs.Size = new System.Drawing.Size(286, 553);
            this.m_listViewRoomsWithRoofs.TabIndex = 8;
            this.m_listViewRoomsWithRoofs.TopImageMargin = 1;
            this.m_listViewRoomsWithRoofs.UseCompatibleStateImageBehavior = false;
            this.m_listViewRoomsWithRoofs.SelectedIndexChanged += new System.EventHandler(this.OnListViewRooms_SelectedIndexChanged);
            this.m_listViewRoomsWithRoofs.DoubleClick += new System.EventHandler(this.OnListViewRoom_DoubleClick);
            // 
            // QuickRoomDialog
            // 
            this.AcceptButton = this.m_buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(984, 695);
            this.Controls.Add(this.m_panelView);
            this.Controls.Add(this.m_tabControlRoomTypes);
            this.Controls.Add(this.m_panelBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.MinimumSize = new System.Drawing.Size(670, 450);
            this.Name = "QuickRoomDialog";
            this.Text = "Quick Room";
            this.m_panelView.ResumeLayout(false);
            this.m_panelBottom.ResumeLayout(false);
            this.m_tabControlRoomTypes.ResumeLayout(false);
            this.m_tabPageRoomsWithoutRoof.ResumeLayout(false);
            this.m_tabPageRoomsWithRoof.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The order is: base initialisation first, then the edition subscription, then
        /// Localization inside a try. A failure while loading images or icons is reported instead
        /// of aborting form initialisation. The skin subscription is added last.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();

            Get.EditionManager.EditionLoadedEvent += new Priteza.Framework.Edition.EditionLoadedDelegate(OnEditionLoadedEvent);

            try
            {
                Localization();
            }
            catch (Exception ee)
            {
                ErrorManager.Report("QuickRoomDialog::InitForm", "", ee, "", true);
            }

            //обработка нажатия кнопки Esc
            this.CancelButton = m_buttonCancel;

            Get.SkinManager.SkinThemeChanged += OnSkinManager_SkinThemeChanged;
        }

        /// <summary>
        /// A theme change reruns Localization, so list images and button icons are fetched again
        /// from the new skin.
        /// </summary>
        private void OnSkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            Localization();
        }

        /// <summary>
        /// Refills the current tab's list and reloads every button icon from the skin; the four
        /// transform icons are requested at size 32.
        /// </summary>
        private void Localization()
        {
            RefillRoomsListView();

            m_buttonRotateCW.Icon = Get.SkinManager.GetIconById(@"LevelEditor\RotateCW.ico", 32);
            m_buttonRotateCCW.Icon = Get.SkinManager.GetIconById(@"LevelEditor\RotateCCW.ico", 32);
            m_buttonFlipVertical.Icon = Get.SkinManager.GetIconById(@"LevelEditor\FlipVertical.ico", 32);
            m_buttonFlipHorizontal.Icon = Get.SkinManager.GetIconById(@"LevelEditor\FlipHorizontal.ico", 32);

            m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
        }

        /// <summary>
        /// A newly loaded edition only refills the list; button icons are left as they are.
        /// </summary>
        private void OnEditionLoadedEvent()
        {
            RefillRoomsListView();
        }

        /// <summary>
        /// If the view has no dimension boxes, no control is focused here. The cast assumes the
        /// first box is a Control.
        /// </summary>
        protected override void OnFirstPaint()
        {
            // Фокус выставляется здесь, поскольку вызывается после всех show, чтобы к
            // этому моменту панель была видна
            if (m_quickRoomView.DimensionBoxes.Count > 0)
            {
                ((Control)m_quickRoomView.DimensionBoxes[0]).Focus();
            }
        }

        #endregion Standard Methods

        #region Public Methods

        /// <summary>
        /// Returns the view's live level, so it reflects every rotate or flip command applied so
        /// far.
        /// </summary>
        public Level CurrentLevel
        {
            get { return m_quickRoomView.Level; }
        }

        public string DisplayText { get; }

        /// <summary>
        /// Returns the with-roofs list only when that tab is selected; any other selection,
        /// including none, gives the without-roofs list.
        /// </summary>
        private Priteza.Framework.Skin.Controls.ListViewEx CurListView
        {
            get
            {
                return m_tabControlRoomTypes.SelectedTab == m_tabPageRoomsWithRoof ? m_listViewRoomsWithRoofs : m_listViewRoomsWithoutRoofs;
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Both lists are emptied but only one is refilled, so the hidden tab's list stays empty
        /// until its tab is chosen. Choosing it fires SelectedIndexChanged, which calls this method
        /// again.
        /// </summary>
        private void RefillRoomsListView()
        {
            m_listViewRoomsWithoutRoofs.Clear();
            m_listViewRoomsWithRoofs.Clear();

            if (m_tabControlRoomTypes.SelectedTab == m_tabPageRoomsWithRoof)
            {
                RefillRoomsWithRoofsListView();
            }
            else
            {
                RefillRoomsWithoutRoofsListView();
            }
        }

        /// <summary>
        /// The image list is created on first use and reused on later refills; its colour depth and
        /// size are set again on every call.
        /// </summary>
        private void RefillRoomsWithoutRoofsListView()
        {
            m_listViewRoomsWithoutRoofs.Clear();

            try
            {
                if (m_listViewRoomsWithoutRoofs.LargeImageList == null)
                {
                    m_listViewRoomsWithoutRoofs.LargeImageList = new ImageList();
                }
                m_listViewRoomsWithoutRoofs.LargeImageList.ColorDepth = ColorDepth.Depth32Bit;
                // The size starts at 100x100 and is passed through DpiCompensateHelper, so
                // thumbnails follow the display scaling.
                m_listViewRoomsWithoutRoofs.LargeImageList.ImageSize = DpiCompensateHelper.CompensateDpi(new Size(100, 100));

                // Icon spacing is applied after the image size is set, on the same list that is
                // being filled.
                m_listViewRoomsWithoutRoofs.SetDefaultIconSpacing();

                // Seven shapes are added in this order. Their names are the same seven that
                // SelectTabByRoomName maps to the without-roofs tab.
                Image item_image = Get.SkinManager.GetImageById(@"QuickRoom\RectangularRoom.png");
                AddRoomImage(FrameworkStrings.RECTANGULAR_ROOM, item_image);

                item_image = Get.SkinManager.GetImageById(@"QuickRoom\LShapeRoom.png");
                AddRoomImage(FrameworkStrings.LSHAPE_ROOM, item_image);

                item_image = Get.SkinManager.GetImageById(@"QuickRoom\TShapeRoom.png");
                AddRoomImage(FrameworkStrings.TSHAPE_ROOM, item_image);

                item_image = Get.SkinManager.GetImageById(@"QuickRoom\SShapeRoom.png");
                AddRoomImage(FrameworkStrings.SSHAPE_ROOM, item_image);

                item_image = Get.SkinManager.GetImageById(@"QuickRoom\Pentagon.png");
                AddRoomImage(FrameworkStrings.PENTAGON_ROOM, item_image);

                item_image = Get.SkinManager.GetImageById(@"QuickRoom\SingleWall.png");
                AddRoomImage(FrameworkStrings.SINGLE_WALL, item_image);

                item_image = Get.SkinManager.GetImageById(@"QuickRoom\RectangleWithRoundWall.png");
                AddRoomImage(FrameworkStrings.WITH_ROUND_WALL_ROOM, item_image);

                m_listViewRoomsWithoutRoofs.Refresh();
            }
            catch (Exception ee)
            {
                // Uses the same report tag as the with-roofs refill, so the report alone does not
                // show which tab failed.
                ErrorManager.Report("QuickRoomDialog::RefillRoomsListView", @"", ee, "", true);
            }
        }

        private void RefillRoomsWithRoofsListView()
        {
            m_listViewRoomsWithRoofs.Clear();

            try
            {
                if (m_listViewRoomsWithRoofs.LargeImageList == null)
                {
                    m_listViewRoomsWithRoofs.LargeImageList = new ImageList();
                }
                m_listViewRoomsWithRoofs.LargeImageList.ColorDepth = ColorDepth.Depth32Bit;
                m_listViewRoomsWithRoofs.LargeImageList.ImageSize = DpiCompensateHelper.CompensateDpi(new Size(100, 100));

                m_listViewRoomsWithRoofs.SetDefaultIconSpacing();

                // Six roofed shapes are added. Their names match the with-roofs group in
                // SelectTabByRoomName.
                Image item_image = Get.SkinManager.GetImageById(@"QuickRoom\RectangleWithSlant.png");
                AddRoomImage(FrameworkStrings.RECTANGULAR_ROOM_WITH_ROOF, item_image);

                item_image = Get.SkinManager.GetImageById(@"QuickRoom\RectangleWithOppositeSlants.png");
                AddRoomImage(FrameworkStrings.RECTANGULAR_ROOM_WITH_OPPOSITE_ROOFS, item_image);

                item_image = Get.SkinManager.GetImageById(@"QuickRoom\RectangleWithAdjacentSlants.png");
                AddRoomImage(FrameworkStrings.RECTANGULAR_ROOM_WITH_ADJACENT_ROOFS, item_image);

                item_image = Get.SkinManager.GetImageById(@"QuickRoom\LShapeWithSlant.png");
                AddRoomImage(FrameworkStrings.LSHAPE_ROOM_WITH_ROOF, item_image);

                item_image = Get.SkinManager.GetImageById(@"QuickRoom\LShapeWith2Slants.png");
                AddRoomImage(FrameworkStrings.LSHAPE_ROOM_WITH_TWO_ROOFS, item_image);

                item_image = Get.SkinManager.GetImageById(@"QuickRoom\RectangleWithRoofCorner.png");
                AddRoomImage(FrameworkStrings.RECTANGULAR_ROOM_WITH_ROOF_CORNER, item_image);

                m_listViewRoomsWithRoofs.Refresh();
            }
            catch (Exception ee)
            {
                ErrorManager.Report("QuickRoomDialog::RefillRoomsListView", @"", ee, "", true);
            }
        }

        /// <summary>
        /// Passes the name straight to the view's CreateRoom; it neither switches tabs nor selects
        /// a list item.
        /// </summary>
        public void ShowRoom(string room_name)
        {
            m_quickRoomView.CreateRoom(room_name);
        }

        private void OnButtonRotateCW_Click(object sender, EventArgs e)
        {
            // Clockwise uses +90 here, and the counter-clockwise handler uses -90, with the same
            // first argument.
            m_quickRoomView.ExecuteCommand(new RotateLevelCommand2("!", 90));
        }

        private void OnButtonRotateCCW_Click(object sender, EventArgs e)
        {
            m_quickRoomView.ExecuteCommand(new RotateLevelCommand2("!", -90));
        }

        /// <summary>
        /// The "Flip vertical" button issues the mirror-across-vertical command; the horizontal
        /// button issues the horizontal one.
        /// </summary>
        private void OnButtonFlipVertical_Click(object sender, EventArgs e)
        {
            m_quickRoomView.ExecuteCommand(new MirrorAcrossVerticalCommand("!"));
        }

        private void OnButtonFlipHorizontal_Click(object sender, EventArgs e)
        {
            m_quickRoomView.ExecuteCommand(new MirrorAcrossHorizontalCommand("!"));
        }

        /// <summary>
        /// A double-click on an item in either list accepts the dialog exactly as the OK button
        /// does.
        /// </summary>
        private void OnListViewRoom_DoubleClick(object sender, EventArgs e)
        {
            PerformOkButtonClick();
        }

        private void OnQuickRoomView_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Only these three keys are forwarded, with their full KeyData including modifiers.
            // Enter then reaches the AcceptButton (OK), Escape reaches the CancelButton, and Tab
            // moves focus; all other keys stay with the view.
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab || e.KeyCode == Keys.Escape)
            {
                this.ProcessDialogKey(e.KeyData);
            }
        }

        /// <summary>
        /// A name outside both groups leaves the tab unchanged. Switching to a different tab fires
        /// SelectedIndexChanged and so refills the list.
        /// </summary>
        private void SelectTabByRoomName(string room_name)
        {
            if (room_name == Priteza.Framework.FrameworkStrings.RECTANGULAR_ROOM ||
                room_name == Priteza.Framework.FrameworkStrings.LSHAPE_ROOM ||
                room_name == Priteza.Framework.FrameworkStrings.TSHAPE_ROOM ||
                room_name == Priteza.Framework.FrameworkStrings.SSHAPE_ROOM ||
                room_name == Priteza.Framework.FrameworkStrings.PENTAGON_ROOM ||
                room_name == Priteza.Framework.FrameworkStrings.SINGLE_WALL ||
                room_name == Priteza.Framework.FrameworkStrings.WITH_ROUND_WALL_ROOM)
            {
                m_tabControlRoomTypes.SelectedTab = m_tabPageRoomsWithoutRoof;
                return;
            }
            if (room_name == Priteza.Framework.FrameworkStrings.RECTANGULAR_ROOM_WITH_ROOF ||
                room_name == Priteza.Framework.FrameworkStrings.RECTANGULAR_ROOM_WITH_OPPOSITE_ROOFS ||
                room_name == Priteza.Framework.FrameworkStrings.RECTANGULAR_ROOM_WITH_ADJACENT_ROOFS ||
                room_name == Priteza.Framework.FrameworkStrings.LSHAPE_ROOM_WITH_ROOF ||
                room_name == Priteza.Framework.FrameworkStrings.LSHAPE_ROOM_WITH_TWO_ROOFS ||
                room_name == Priteza.Framework.FrameworkStrings.RECTANGULAR_ROOM_WITH_ROOF_CORNER)
            {
                m_tabControlRoomTypes.SelectedTab = m_tabPageRoomsWithRoof;
            }
        }

        /// <summary>
        /// Forwards to the base dialog's cancel handling; the button also has DialogResult set to
        /// Cancel.
        /// </summary>
        private void m_buttonCancel_Click(object sender, EventArgs e)
        {
            OnCancelClick(sender, e);
        }

        /// <summary>
        /// Forwards to the base dialog's OK handling, which the list double-click reaches as well.
        /// </summary>
        private void m_buttonOk_Click(object sender, EventArgs e)
        {
            OnOkClick(sender, e);
        }

        /// <summary>
        /// Keeps the visible list filled; without this call the newly selected tab would show an
        /// empty list, since every refill clears both lists.
        /// </summary>
        private void OnTabControlRoomTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefillRoomsListView();
        }

        #endregion
    }
}

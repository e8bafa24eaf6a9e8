/*
 * Defines a toolbar panel that moves the 3D camera and raises events for features handled
 * elsewhere. The Top and Center buttons, and each entry in the viewpoints drop-down menu, save the
 * current camera as a return viewpoint and then ask the document's ViewpointManager to activate
 * the target. The fly-around button starts or stops an animation through OperationManager, and
 * UpdateFlyAroundRoomButton swaps its icon and text while disabling the viewpoint buttons. The
 * icons it swaps are loaded in InitSkinResources, so that method must run before
 * UpdateFlyAroundRoomButton. The living wall, Home and Ultimate buttons only raise public events.
 * The panel places itself centred along the bottom edge of its parent.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Framework.Util;
using Priteza.Framework.Util.ViewPoint;

namespace Priteza.Framework.UI.ToolBars
{
    public class StandardToolBarUltimate : PritezaPanelForm
    {

        /// <summary>
        /// Shown on the fly-around button while no animation runs; loaded in InitSkinResources.
        /// </summary>
        private Icon _viewpointIcon;
        /// <summary>
        /// Shown on the fly-around button while an animation runs.
        /// </summary>
        private Icon _animationIcon;
        /// <summary>
        /// A single menu reused for every opening; ShowViewpointsMenu replaces its items each time.
        /// </summary>
        readonly ContextMenuStrip _viewPointsMenu;

        private IContainer components;
        private AdvancedButton m_buttonViewPoints;
        private AdvancedButton m_buttonLivingWall;
        private AdvancedButton m_buttonTopVp;
        private AdvancedButton m_buttonCenterVp;
        private AdvancedButton m_buttonDrawingLayers;
        /// <summary>
        /// Labelled Home; its click raises OnOpenWelcomeScreen.
        /// </summary>
        private AdvancedButton advancedButton1;
        private AdvancedButton m_buttonFlyAroundRoom;
        /// <summary>
        /// The menu is built before InitializeComponent. AutoSize is off so the explicit size set
        /// in ShowViewpointsMenu holds. The image margin is hidden because the menu items are
        /// created without images.
        /// </summary>
        public StandardToolBarUltimate()
        {
            _viewPointsMenu = new ContextMenuStrip();
            _viewPointsMenu.AutoSize = false;
            _viewPointsMenu.ShowImageMargin = false;
            this.InitializeComponent();
        }

        #region Sizing

        /// <summary>
        /// Centres the panel horizontally on the parent and aligns its bottom with the parent's
        /// bottom. For example, a parent 1000 wide with a GetWidth of 692 gives x = 154, so Left =
        /// parent.X + 154. If there is no parent or the panel is hidden, the base location is used.
        /// </summary>
        protected override Point GetFormLocation()
        {
            if (ParentControl == null || !this.Visible)
            {
                return base.GetFormLocation();
            }

            int x = (ParentControl.Width - GetWidth()) / 2;

            return new Point(ParentControl.Location.X + x, ParentControl.Bottom - this.Height);
        }

        /// <summary>
        /// A 100-pixel allowance plus the width of every child. At designer sizes this is 100 + 40
        /// + 100 + 100 + 100 + 84 + 84 + 84 = 692.
        /// </summary>
        protected override int GetWidth()
        {
            int width = 100; //lista
            foreach (Control control in Controls)
            {
                width += control.Width;
            }
            return width;
        }
        #endregion

        /// <summary>
        /// The base resources and the skin pass over the control tree come first; then icons at
        /// size 24 are set. The fly-around button starts with the idle icon, which matches its
        /// unchecked state.
        /// </summary>
        protected override void InitSkinResources()
        {
            base.InitSkinResources();

            Get.SkinManager.Skin.ProcessControlHirerarchy(this, new List<Type>());

            m_buttonTopVp.Icon = Get.SkinManager.GetIconById(@"Main\TopViewpoint.ico", 24);
            m_buttonCenterVp.Icon = Get.SkinManager.GetIconById(@"Main\CenterViewpoint.ico", 24);
            m_buttonViewPoints.Icon = Get.SkinManager.GetIconById(@"Main\Viewpoints.ico", 24);
            
            _viewpointIcon = Get.SkinManager.GetIconById(@"Main\Animation360.ico", 24);

            m_buttonFlyAroundRoom.Icon = _viewpointIcon;
            _animationIcon = Get.SkinManager.GetIconById(@"Main\AnimationStop.ico", 24);
        }

        private void MButtonTopVp_Click(object sender, EventArgs e)
        {
            this.PerformViewpoint(new TopViewpoint());
        }

        private void MButtonCenterVp_Click(object sender, EventArgs e)
        {
            this.PerformViewpoint(new CenterViewpoint());
        }
        #region Living Wall


        #endregion Living Wall
        #region Performing viewpoint

        /// <summary>
        /// Snapshots the camera, including objects hidden on the current level, into an unnamed
        /// viewpoint, and passes it with the target and the current room. Unlike MenuItemClick, it
        /// does not check for a null camera and does not raise PerformUpdateViewPointsEvent.
        /// </summary>
        private void PerformViewpoint(Viewpoint viewpoint)
        {
            //create entity viewpoint for return back
            Viewpoint returnViewpoint = new Viewpoint(string.Empty);
            returnViewpoint.Assign(Get.Camera);
            returnViewpoint.SaveInvisibleObjects(Get.CurLevel);
            Get.DocumentManager.ViewpointManager.ActivateViewpoint(returnViewpoint, viewpoint, Get.CurRoom, false);
        }

        public event EventHandler OnOpenWelcomeScreen;
        private void BtnWelcomeScreen_Click(object sender, EventArgs e)
        {
            // The null check keeps a click with no subscribers from throwing. The sender passed on
            // is the button, not the toolbar.
            if (OnOpenWelcomeScreen != null)
                OnOpenWelcomeScreen(sender, e);

        }

        public event EventHandler OnOpenUltimate;

        private void btnUltimate_Click(object sender, EventArgs e)
        {
            if (OnOpenUltimate != null)
            {
                OnOpenUltimate(sender, e);
            }
        }

        #endregion Performing viewpoint

        #region Context menu
        /// <summary>
        /// The menu is rebuilt before styling so the new items get the style too. Point (0,0)
        /// anchors the menu at the button's top-left corner.
        /// </summary>
        private void M_buttonViewPoints_Click(object sender, EventArgs e)
        {
            this.ShowViewpointsMenu();
            ContextMenuRenderer.SetContextMenuStyle(_viewPointsMenu);
            _viewPointsMenu.Show(m_buttonViewPoints, new Point(0, 0));
        }
        public event EventHandler StartLivingWall;

        private void M_buttonLivingWall_Click(object sender, EventArgs e)
        {
            if (StartLivingWall != null)
                StartLivingWall(sender, e);
        }

        /// <summary>
        /// AutoCheck is off, so this button's checked state changes only through this call; its
        /// click just raises StartLivingWall.
        /// </summary>
        public void SetLivingWallButtonChecked(bool isChecked)
        {
            m_buttonLivingWall.Checked = isChecked;
        }

        /// <summary>
        /// This method create a dynamic context menu with a list of viewpoints
        /// </summary>
        private void ShowViewpointsMenu()
        {
            // Old items are released before the room check, so with no current room the menu ends
            // up empty.
            this.DisposeViewPointsMenu();
            if (Get.CurRoom == null)
                return;

            Priteza.Datamodel.Document.Document document = Get.Document;
            List<ToolStripButton> viewPointsList = new List<ToolStripButton>();

            // Minimum item width; it grows to fit the widest enabled viewpoint description.
            int viewPointButtonWidth = DpiCompensateHelper.CompensateDpi(100);

            foreach (Viewpoint viewpoint in document.Viewpoints)
            {
                if (viewpoint is EmptyViewpoint)
                    continue;

                if (ViewpointsUtil.IsViewpointEnabled(viewpoint))
                {
                    ToolStripButton viewPointMenuItem = new ToolStripButton(viewpoint.Description, null, MenuItemClick);
                    viewPointMenuItem.Tag = viewpoint;

                    // The text width plus 20 (DPI-compensated). For example, text 130 wide at 96
                    // DPI gives 150, which beats 100, so every item becomes 150 wide.
                    int width = TextRenderer.MeasureText(viewPointMenuItem.Text, viewPointMenuItem.Font).Width + DpiCompensateHelper.CompensateDpi(20);
                    if (width > viewPointButtonWidth)
                        viewPointButtonWidth = width;

                    viewPointsList.Add(viewPointMenuItem);
                }
            }

            int viewPointButtonHeight = DpiCompensateHelper.CompensateDpi(40);

            foreach (ToolStripButton button in viewPointsList)
            {
                // Every item gets the same fixed size; AutoSize must be off or the Size set here
                // would be recalculated.
                button.AutoSize = false;
                button.Size = new System.Drawing.Size(viewPointButtonWidth, viewPointButtonHeight);
                button.TextAlign = ContentAlignment.MiddleCenter;
            }

            _viewPointsMenu.Items.AddRange(viewPointsList.ToArray());
            // Width is the item width plus horizontal padding plus 4. Height is (item height + 4)
            // per item plus vertical padding. For example, 3 items of 40 with padding 2 top and
            // bottom give 44 × 3 + 4 = 136.
            _viewPointsMenu.Size = new Size(
                viewPointButtonWidth + _viewPointsMenu.Padding.Left + _viewPointsMenu.Padding.Right + DpiCompensateHelper.CompensateDpi(4),
                ((viewPointButtonHeight + DpiCompensateHelper.CompensateDpi(4)) * viewPointsList.Count) + _viewPointsMenu.Padding.Top + _viewPointsMenu.Padding.Bottom);
        }

        private void DisposeViewPointsMenu()
        {
            // Runs once per item present at the start, each time taking the item at index 0. The
            // click handler is unhooked and Tag cleared before disposal, so no viewpoint stays
            // referenced. Clear then empties whatever remains.
            for (int i = _viewPointsMenu.Items.Count - 1; i >= 0; i--)
            {
                ToolStripItem item = _viewPointsMenu.Items[0];
                if (item != null)
                {
                    item.Click -= MenuItemClick;
                    item.Tag = null;
                    item.Dispose();
                }
            }
            _viewPointsMenu.Items.Clear();
        }

        /// <summary>
        /// Handler for context menu items' click event
        /// </summary>
        /// <param name="sender">Item clicked</param>
        /// <param name="e">Click event arguments</param>
        private void MenuItemClick(object sender, EventArgs e)
        {
            ToolStripButton senderItem = sender as ToolStripButton;
            if (senderItem == null)
                return;

            // Tag holds the viewpoint attached in ShowViewpointsMenu.
            Viewpoint viewPoint = senderItem.Tag as Viewpoint;

            var camera = Get.Camera;
            // Without a camera nothing is activated and no update event is raised.
            if (camera != null)
            {
                //create entity viewpoint for return back
                Viewpoint returnViewpoint = new Viewpoint(string.Empty);
                returnViewpoint.Assign(camera);
                returnViewpoint.SaveInvisibleObjects(Get.CurLevel);
                Get.DocumentManager.ViewpointManager.ActivateViewpoint(returnViewpoint, viewPoint, Get.CurRoom, false);
                Get.DocumentManager.PerformUpdateViewPointsEvent();
            }
        }
        #endregion Context menu

        #region Fly around the room
        private void M_buttonFlyAroundRoom_Click(object sender, EventArgs e)
        {
            // Passing the current Checked value reapplies the current state without flipping it;
            // that state then chooses between stopping and starting the animation. In this class,
            // Checked changes only through a later UpdateFlyAroundRoomButton call.
            UpdateFlyAroundRoomButton(m_buttonFlyAroundRoom.Checked);
            if (m_buttonFlyAroundRoom.Checked)
            {
                Get.OperationManager.Execute(@"void StopAnimator(void)", new object[0]);
            }
            else
            {
                Get.OperationManager.Execute("void FlyAroundRoom()", null);
            }
        }

        /// <summary>
        /// While animating, Center, Top and Viewpoints are disabled so none of them can move the
        /// camera. The living wall, Home and Ultimate buttons stay enabled.
        /// </summary>
        public void UpdateFlyAroundRoomButton(bool animationEnabled)
        {
            this.m_buttonFlyAroundRoom.Checked = animationEnabled;
            this.m_buttonFlyAroundRoom.Icon = animationEnabled ? _animationIcon : _viewpointIcon;
            this.m_buttonFlyAroundRoom.Description = animationEnabled ? FrameworkStrings.STOP_ANIMATION : FrameworkStrings.FLY_AROUND_ROOM;

            m_buttonCenterVp.Enabled = !animationEnabled;
            m_buttonTopVp.Enabled = !animationEnabled;
            m_buttonViewPoints.Enabled = !animationEnabled;
        }
        #endregion Fly around the room

        #region Component Designer generated code
        protected override void Dispose(Boolean disposing)
        {
            // The container is released only on explicit disposal, before the base cleanup runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Center, Top and Viewpoints dock left; fly-around, living wall, Home and Ultimate dock
        /// right. The client width of 767 equals the Ultimate button's location plus its width (667
        /// + 100). Layout is suspended during setup and resumed without forcing a layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_buttonViewPoints = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonLivingWall = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonTopVp = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonCenterVp = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonDrawingLayers = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.advancedButton1 = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonFlyAroundRoom = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.SuspendLayout();
            // 
            // m_buttonViewPoints
            // 
            this.m_buttonViewPoints.ActiveTextColor = false;
            this.m_buttonViewPoints.AdvancedMode = false;
            this.m_buttonViewPoints.AutoCheck = false;
            this.m_buttonViewPoints.AutoScaleIcon = false;
            this.m_buttonViewPoints.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonViewPoints.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonViewPoints.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonViewPoints.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonViewPoints.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonViewPoints.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonViewPoints.Checked = false;
            this.m_buttonViewPoints.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonViewPoints.Description = "Center viewpoint";
            this.m_buttonViewPoints.DisabledIcon = null;
            this.m_buttonViewPoints.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonViewPoints.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonViewPoints.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonViewPoints.Icon = null;

            this.m_buttonViewPoints.IconMouseDown = null;
            this.m_buttonViewPoints.IconMouseOver = null;
            this.m_buttonViewPoints.Id = null;
            this.m_buttonViewPoints.IgnoreSkin = false;
            this.m_buttonViewPoints.Location = new System.Drawing.Point(168, 0);
            this.m_buttonViewPoints.Margin = new System.Windows.Forms.Padding(0);
            this.m_buttonViewPoints.Name = "m_buttonViewPoints";
            this.m_buttonViewPoints.OneLine = false;
            this.m_buttonViewPoints.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonViewPoints.ShowDialogIndicator = false;
            this.m_buttonViewPoints.ShowMenuIndicator = true;
            this.m_buttonViewPoints.ShowSettingsIndicator = false;
            this.m_buttonViewPoints.Size = new System.Drawing.Size(84, 48);
            this.m_buttonViewPoints.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonViewPoints.TabIndex = 24;
            this.m_buttonViewPoints.TabStop = false;
            this.m_buttonViewPoints.TextAntiAlias = false;
            this.m_buttonViewPoints.TextOffset = 0;
            this.m_buttonViewPoints.UseOverline = false;
            this.m_buttonViewPoints.UseRightLine = false;
            this.m_buttonViewPoints.UseVisualStyleBackColor = false;
            this.m_buttonViewPoints.Click += new System.EventHandler(this.M_buttonViewPoints_Click);
            // 
            // m_buttonLivingWall
            // 
            this.m_buttonLivingWall.ActiveTextColor = false;
            this.m_buttonLivingWall.AdvancedMode = false;
            this.m_buttonLivingWall.AutoCheck = false;
            this.m_buttonLivingWall.AutoScaleIcon = false;
            this.m_buttonLivingWall.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonLivingWall.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonLivingWall.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonLivingWall.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonLivingWall.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonLivingWall.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonLivingWall.Checked = false;
            this.m_buttonLivingWall.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonLivingWall.Description = "Center viewpoint";
            this.m_buttonLivingWall.DisabledIcon = null;
            this.m_buttonLivingWall.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonLivingWall.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonLivingWall.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonLivingWall.Icon = null;

            this.m_buttonLivingWall.IconMouseDown = null;
            this.m_buttonLivingWall.IconMouseOver = null;
            this.m_buttonLivingWall.Id = null;
            this.m_buttonLivingWall.IgnoreSkin = false;
            this.m_buttonLivingWall.Location = new System.Drawing.Point(467, 0);
            this.m_buttonLivingWall.Margin = new System.Windows.Forms.Padding(0);
            this.m_buttonLivingWall.Name = "m_buttonLivingWall";
            this.m_buttonLivingWall.OneLine = false;
            this.m_buttonLivingWall.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonLivingWall.ShowDialogIndicator = false;
            this.m_buttonLivingWall.ShowMenuIndicator = false;
            this.m_buttonLivingWall.ShowSettingsIndicator = false;
            this.m_buttonLivingWall.Size = new System.Drawing.Size(100, 48);
            this.m_buttonLivingWall.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonLivingWall.TabIndex = 24;
            this.m_buttonLivingWall.TabStop = false;
            this.m_buttonLivingWall.TextAntiAlias = false;
            this.m_buttonLivingWall.TextOffset = 0;
            this.m_buttonLivingWall.Text = "Living wall";
            this.m_buttonLivingWall.UseOverline = false;
            this.m_buttonLivingWall.UseRightLine = false;
            this.m_buttonLivingWall.UseVisualStyleBackColor = false;
            this.m_buttonLivingWall.Click += new System.EventHandler(this.M_buttonLivingWall_Click);
            //
            // m_buttonTopVp
            //
            this.m_buttonTopVp.ActiveTextColor = false;
            this.m_buttonTopVp.AdvancedMode = false;
            this.m_buttonTopVp.AutoCheck = false;
            this.m_buttonTopVp.AutoScaleIcon = false;
            this.m_buttonTopVp.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonTopVp.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonTopVp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonTopVp.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonTopVp.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonTopVp.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonTopVp.Checked = false;
            this.m_buttonTopVp.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonTopVp.Description = "Top viewpoint";
            this.m_buttonTopVp.DisabledIcon = null;
            this.m_buttonTopVp.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonTopVp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonTopVp.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonTopVp.Icon = null;

            this.m_buttonTopVp.IconMouseDown = null;
            this.m_buttonTopVp.IconMouseOver = null;
            this.m_buttonTopVp.Id = null;
            this.m_buttonTopVp.IgnoreSkin = false;
            this.m_buttonTopVp.Location = new System.Drawing.Point(84, 0);
            this.m_buttonTopVp.Margin = new System.Windows.Forms.Padding(0);
            this.m_buttonTopVp.Name = "m_buttonTopVp";
            this.m_buttonTopVp.OneLine = false;
            this.m_buttonTopVp.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonTopVp.ShowDialogIndicator = false;
            this.m_buttonTopVp.ShowMenuIndicator = false;
            this.m_buttonTopVp.ShowSettingsIndicator = false;
            this.m_buttonTopVp.Size = new System.Drawing.Size(84, 48);
            this.m_buttonTopVp.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonTopVp.TabIndex = 25;
            this.m_buttonTopVp.Text = "Top";
            this.m_buttonTopVp.TextAntiAlias = false;
            this.m_buttonTopVp.TextOffset = 0;
            this.m_buttonTopVp.UseOverline = false;
            this.m_buttonTopVp.UseRightLine = false;
            this.m_buttonTopVp.UseVisualStyleBackColor = false;
            this.m_buttonTopVp.Click += new System.EventHandler(this.MButtonTopVp_Click);
            //
            // m_buttonCenterVp
            //
            this.m_buttonCenterVp.ActiveTextColor = false;
            this.m_buttonCenterVp.AdvancedMode = false;
            this.m_buttonCenterVp.AutoCheck = false;
            this.m_buttonCenterVp.AutoScaleIcon = false;
            this.m_buttonCenterVp.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCenterVp.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCenterVp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonCenterVp.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonCenterVp.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonCenterVp.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCenterVp.Checked = false;
            this.m_buttonCenterVp.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCenterVp.Description = "Perspectives";
            this.m_buttonCenterVp.DisabledIcon = null;
            this.m_buttonCenterVp.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonCenterVp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonCenterVp.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCenterVp.Icon = null;

            this.m_buttonCenterVp.IconMouseDown = null;
            this.m_buttonCenterVp.IconMouseOver = null;
            this.m_buttonCenterVp.Id = null;
            this.m_buttonCenterVp.IgnoreSkin = false;
            this.m_buttonCenterVp.Location = new System.Drawing.Point(0, 0);
            this.m_buttonCenterVp.Margin = new System.Windows.Forms.Padding(0);
            this.m_buttonCenterVp.Name = "m_buttonCenterVp";
            this.m_buttonCenterVp.OneLine = false;
            this.m_buttonCenterVp.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCenterVp.ShowDialogIndicator = false;
            this.m_buttonCenterVp.ShowMenuIndicator = false;
            this.m_buttonCenterVp.ShowSettingsIndicator = false;
            this.m_buttonCenterVp.Size = new System.Drawing.Size(84, 48);
            this.m_buttonCenterVp.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonCenterVp.TabIndex = 26;
            this.m_buttonCenterVp.Text = "Center";
            this.m_buttonCenterVp.TextAntiAlias = false;
            this.m_buttonCenterVp.TextOffset = 0;
            this.m_buttonCenterVp.UseOverline = false;
            this.m_buttonCenterVp.UseRightLine = false;
            this.m_buttonCenterVp.UseVisualStyleBackColor = false;
            this.m_buttonCenterVp.Click += new System.EventHandler(this.MButtonCenterVp_Click);
            //
            // m_buttonDrawingLayers
            //
            this.m_buttonDrawingLayers.ActiveTextColor = false;
            this.m_buttonDrawingLayers.AdvancedMode = false;
            this.m_buttonDrawingLayers.AutoCheck = false;
            this.m_buttonDrawingLayers.AutoScaleIcon = false;
            this.m_buttonDrawingLayers.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonDrawingLayers.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonDrawingLayers.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonDrawingLayers.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonDrawingLayers.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonDrawingLayers.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonDrawingLayers.Checked = false;
            this.m_buttonDrawingLayers.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonDrawingLayers.Description = "";
            this.m_buttonDrawingLayers.DisabledIcon = null;
            this.m_buttonDrawingLayers.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonDrawingLayers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonDrawingLayers.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonDrawingLayers.Icon = null;

            this.m_buttonDrawingLayers.IconMouseDown = null;
            this.m_buttonDrawingLayers.IconMouseOver = null;
            this.m_buttonDrawingLayers.Id = null;
            this.m_buttonDrawingLayers.IgnoreSkin = false;
            this.m_buttonDrawingLayers.Location = new System.Drawing.Point(667, 0);
            this.m_buttonDrawingLayers.Margin = new System.Windows.Forms.Padding(0);
            this.m_buttonDrawingLayers.Name = "m_buttonDrawingLayers";
            this.m_buttonDrawingLayers.OneLine = false;
            this.m_buttonDrawingLayers.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonDrawingLayers.ShowDialogIndicator = false;
            this.m_buttonDrawingLayers.ShowMenuIndicator = false;
            this.m_buttonDrawingLayers.ShowSettingsIndicator = false;
            this.m_buttonDrawingLayers.Size = new System.Drawing.Size(100, 48);
            this.m_buttonDrawingLayers.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonDrawingLayers.TabIndex = 32;
            this.m_buttonDrawingLayers.Text = "Ultimate";
            this.m_buttonDrawingLayers.TextAntiAlias = false;
            this.m_buttonDrawingLayers.TextOffset = 0;
            this.m_buttonDrawingLayers.UseOverline = false;
            this.m_buttonDrawingLayers.UseRightLine = false;
            this.m_buttonDrawingLayers.UseVisualStyleBackColor = false;
            this.m_buttonDrawingLayers.Click += new System.EventHandler(this.btnUltimate_Click);
            //
            // advancedButton1
            //
            this.advancedButton1.ActiveTextColor = false;
            this.advancedButton1.AdvancedMode = false;
            this.advancedButton1.AutoCheck = false;
            this.advancedButton1.AutoScaleIcon = false;
            this.advancedButton1.BackColor = System.Drawing.Color.Transparent;
            this.advancedButton1.BackColorGradient = System.Drawing.Color.White;
            this.advancedButton1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.advancedButton1.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.advancedButton1.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.advancedButton1.BottomColorGradient = System.Drawing.Color.Empty;
            this.advancedButton1.Checked = false;
            this.advancedButton1.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.advancedButton1.Description = "";
            this.advancedButton1.DisabledIcon = null;
            this.advancedButton1.Dock = System.Windows.Forms.DockStyle.Right;
            this.advancedButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.advancedButton1.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.advancedButton1.Icon = null;

            this.advancedButton1.IconMouseDown = null;
            this.advancedButton1.IconMouseOver = null;
            this.advancedButton1.Id = null;
            this.advancedButton1.IgnoreSkin = false;
            this.advancedButton1.Location = new System.Drawing.Point(567, 0);
            this.advancedButton1.Margin = new System.Windows.Forms.Padding(0);
            this.advancedButton1.Name = "advancedButton1";
            this.advancedButton1.OneLine = false;
            this.advancedButton1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.advancedButton1.ShowDialogIndicator = false;
            this.advancedButton1.ShowMenuIndicator = false;
            this.advancedButton1.ShowSettingsIndicator = false;
            this.advancedButton1.Size = new System.Drawing.Size(100, 48);
            this.advancedButton1.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.advancedButton1.TabIndex = 33;
            this.advancedButton1.Text = "Home";
            this.advancedButton1.TextAntiAlias = false;
            this.advancedButton1.TextOffset = 0;
            this.advancedButton1.UseOverline = false;
            this.advancedButton1.UseRightLine = false;
            this.advancedButton1.UseVisualStyleBackColor = false;
            this.advancedButton1.Click += new System.EventHandler(this.BtnWelcomeScreen_Click);
            //
            // m_buttonFlyAroundRoom
            //
            this.m_buttonFlyAroundRoom.AdvancedMode = false;
            this.m_buttonFlyAroundRoom.AutoCheck = false;
            this.m_buttonFlyAroundRoom.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonFlyAroundRoom.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonFlyAroundRoom.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonFlyAroundRoom.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonFlyAroundRoom.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonFlyAroundRoom.Checked = false;
            this.m_buttonFlyAroundRoom.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonFlyAroundRoom.Description = "Fly around the room";
            this.m_buttonFlyAroundRoom.DisabledIcon = null;
            this.m_buttonFlyAroundRoom.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonFlyAroundRoom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonFlyAroundRoom.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonFlyAroundRoom.Icon = null;

            this.m_buttonFlyAroundRoom.IconMouseDown = null;
            this.m_buttonFlyAroundRoom.IconMouseOver = null;
            this.m_buttonFlyAroundRoom.IgnoreSkin = false;
            this.m_buttonFlyAroundRoom.Location = new System.Drawing.Point(427, 0);
            this.m_buttonFlyAroundRoom.Margin = new System.Windows.Forms.Padding(0);
            this.m_buttonFlyAroundRoom.Name = "m_buttonFlyAroundRoom";
            this.m_buttonFlyAroundRoom.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonFlyAroundRoom.ShowDialogIndicator = false;
            this.m_buttonFlyAroundRoom.ShowSettingsIndicator = false;
            this.m_buttonFlyAroundRoom.Size = new System.Drawing.Size(40, 48);
            this.m_buttonFlyAroundRoom.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonFlyAroundRoom.TabIndex = 32;
            this.m_buttonFlyAroundRoom.TabStop = false;
            this.m_buttonFlyAroundRoom.TextAntiAlias = false;
            this.m_buttonFlyAroundRoom.TextOffset = 0;
            this.m_buttonFlyAroundRoom.UseVisualStyleBackColor = false;
            this.m_buttonFlyAroundRoom.Click += new System.EventHandler(this.M_buttonFlyAroundRoom_Click);
            //
            // StandardToolBarUltimate
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(767, 48);
            this.Controls.Add(this.m_buttonFlyAroundRoom);
            this.Controls.Add(this.m_buttonLivingWall);
            this.Controls.Add(this.advancedButton1);
            this.Controls.Add(this.m_buttonDrawingLayers);
            this.Controls.Add(this.m_buttonViewPoints);
            this.Controls.Add(this.m_buttonTopVp);
            this.Controls.Add(this.m_buttonCenterVp);
            this.Name = "StandardToolBarUltimate";
            this.ResumeLayout(false);
        }
        #endregion

    }
}

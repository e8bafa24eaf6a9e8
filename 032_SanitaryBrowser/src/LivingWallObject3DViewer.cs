/*
 * Drives a separate living-wall display from a small toolbar of scene mode, 1:1, animate and zoom
 * controls. Each change of view settings resends the current object with them through the
 * operation manager, and does so only if the wall exposes that operation and the view is not
 * locked. In scene mode the wall shows its own 3D view: object sends are skipped and the object
 * controls are disabled. Visibility and object display depend on the add-on with KO_3D_VIEW_CODE
 * being registered and the wall reporting itself visible.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.ElneNo;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Framework.AddOn;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Geom3D.Objects3d;

namespace SanitaryBrowser
{
    public partial class LivingWallObject3DViewer : UserControl
    {
        #region Consts

        private const uint KO_3D_VIEW_CODE = 10000012;

        #endregion Consts

        #region Properties

        /// <summary>
        /// Holds the last object sent, so zoom, 1:1, animate and the switch back to object mode can
        /// resend it.
        /// </summary>
        private Object3D Object3D { get; set; }

        #endregion Properties

        #region Members

        private bool isViewLocked;
        private IContainer components;
        private TrackBar m_trackBarZoom;
        private AdvancedButton m_buttonOneToOne;
        private AdvancedButton m_buttonAnimate;
        private AdvancedButton m_buttonLivingWallSceneMode;
        /// <summary>
        /// Starts true to match the Animate button, which starts unchecked.
        /// </summary>
        private bool isAnimationPaused = true;

        #endregion Members

        #region Ctor

        public LivingWallObject3DViewer()
        {
            InitializeComponent();
        }

        #endregion Ctor

        #region RefreshState

        /// <summary>
        /// Syncs the scene-mode button with the stored module setting, then enables or disables the
        /// object controls and either opens the wall's 3D view or resends the object.
        /// </summary>
        public void RefreshState()
        {
            m_buttonLivingWallSceneMode.Checked = ModuleProperties.Instance.LivingWallSceneMode;
            m_buttonZoom_CheckedChanged();
            updateTooltip();
        }

        #endregion RefreshState

        #region OnVisibleChanged

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible)
            {
                // The zoom track bar gets the container's current back colour each time the
                // control becomes visible.
                m_trackBarZoom.BackColor = this.BackColor;
            }
        }

        #endregion OnVisibleChanged

        #region m_buttonAnimate_Click

        private void m_buttonAnimate_Click(object sender, EventArgs e)
        {
            // The animate button has AutoCheck on, but Checked toggles only after Click fires;
            // paused is the state before the toggle.
            IsAnimationPaused = m_buttonAnimate.Checked;
            m_trackBarZoom_ValueChanged();
        }

        #endregion m_buttonAnimate_Click

        #region IsAnimationPaused

        public bool IsViewLocked
        {
            get { return isViewLocked; }
            set { isViewLocked = value; }
        }

        public bool IsAnimationPaused
        {
            get { return isAnimationPaused; }
            set { isAnimationPaused = value; }
        }

        #endregion IsAnimationPaused

        #region ZoomValue

        public float ZoomValue
        {
            // The track bar runs from 500 to 5000 and starts at 900; the integer value is returned
            // as a float for the wall operation.
            get { return m_trackBarZoom.Value; }
        }

        #endregion

        #region m_trackBarZoom_ValueChanged

        private void m_trackBarZoom_ValueChanged(object sender, EventArgs e)
        {
            m_trackBarZoom_ValueChanged();
        }

        /// <summary>
        /// Sends the current object with the view settings (1:1, zoom, animation) to the living
        /// wall; nothing is sent while the view is locked or when the wall lacks the operation.
        /// </summary>
        private void m_trackBarZoom_ValueChanged()
        {
            const string showObjectOperation = @"void LivingWall::ShowObject(Object3D,bool,float,bool)";
            // Exist is checked before Execute, so a wall without this operation receives nothing.
            if (IsViewLocked || !Get.OperationManager.Exist(showObjectOperation))
            {
                return;
            }
            Get.OperationManager.Execute(showObjectOperation, Object3D, m_buttonOneToOne.Checked, ZoomValue, IsAnimationPaused);
        }

        private void m_buttonOneToOne_Click(object sender, EventArgs e)
        {
            // AutoCheck has already toggled the button.
            m_trackBarZoom_ValueChanged();
        }

        private void Show(Object3D object3D)
        {
            Object3D = object3D;
            m_trackBarZoom_ValueChanged();
        }

        /// <summary>
        /// Shows the object as the object dialog has changed it.
        /// </summary>
        public void UpdateObject(Object3D object3D)
        {
            Show(object3D);
        }

        #endregion m_trackBarZoom_ValueChanged

        #region UpdateVisibility

        public void UpdateVisibility()
        {
            if (IsLivingWall3DViewRegisteredAndVisable())
            {
                Visible = true;
                return;
            }

            Visible = false;
        }

        /// <summary>
        /// Short-circuiting means IsVisible is queried only when the add-on is registered; its
        /// result is cast directly to bool.
        /// </summary>
        private static bool IsLivingWall3DViewRegisteredAndVisable()
        {
            return AddOnsManager.IsAddonRegistered(KO_3D_VIEW_CODE)
                   && (bool)Get.OperationManager.Execute(@"bool LivingWall::IsVisible(void)", null);
        }

        #endregion UpdateVisibility

        #region ShowSanitaryObject

        /// <summary>
        /// Scene mode ignores selections. A null selection clears the wall without the visibility
        /// check, but any other object is built only when the wall is registered and visible.
        /// </summary>
        public void ShowSanitaryObject(ISanitary isanitary)
        {
            if (ModuleProperties.Instance.LivingWallSceneMode)
            {
                return;
            }

            if (isanitary == null)
            {
                Show(null);
                return;
            }

            if (!IsLivingWall3DViewRegisteredAndVisable())
            {
                return;
            }

            // The wall receives a geometry copy, and the entry's cached geometry is cleared after
            // sending.
            var object3D = SanitaryGeometryBuilder.GetObject3DCopy(isanitary);

            Show(object3D);
            isanitary.ClearCachedGeometry();
        }

        #endregion ShowSanitaryObject

        #region ActivateSelectionMode

        public void ActivateSelectionMode()
        {
            if (!IsLivingWall3DViewRegisteredAndVisable())
            {
                return;
            }

            if (Get.OperationManager.Exist(@"void LivingWall::SetSelectetModeInToolBar(void)"))
            {
                Get.OperationManager.Execute(@"void LivingWall::SetSelectetModeInToolBar(void)");
            }
        }

        #endregion

        #region m_buttonZoom_CheckedChanged

        private void m_buttonZoom_CheckedChanged()
        {
            // Scene mode disables zoom, 1:1 and animate, because they only affect object mode.
            m_buttonOneToOne.Enabled = m_buttonAnimate.Enabled = m_trackBarZoom.Enabled = !m_buttonLivingWallSceneMode.Checked;
        }

        #endregion

        #region m_buttonLivingWallSceneMode_Click

        private void m_buttonLivingWallSceneMode_Click(object sender, EventArgs e)
        {
            // This button has AutoCheck off, so it is toggled by hand. The new state is applied to
            // the controls and the wall first, then saved to the module setting that RefreshState
            // reads back.
            m_buttonLivingWallSceneMode.Checked = !m_buttonLivingWallSceneMode.Checked;
            m_buttonZoom_CheckedChanged();
            updateTooltip();
            ModuleProperties.Instance.LivingWallSceneMode = m_buttonLivingWallSceneMode.Checked;
        }

        #endregion

        #region updateTooltip

        /// <summary>
        /// Besides setting the button text, this sends the wall into its 3D view in scene mode, or
        /// resends the stored object (possibly null) in object mode.
        /// </summary>
        private void updateTooltip()
        {
            if (m_buttonLivingWallSceneMode.Checked)
            {
                Get.OperationManager.Execute(@"void LivingWall::Show3DView(void)", null);
                m_buttonLivingWallSceneMode.Text = DrametroResourceStrings.SCENE;
            }
            else
            {
                m_buttonLivingWallSceneMode.Text = DrametroResourceStrings.OBJECT;
                Show(Object3D);
            }
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region InitializeComponent

        private void InitializeComponent()
        {
            m_trackBarZoom = new TrackBar();
            m_buttonAnimate = new AdvancedButton();
            m_buttonOneToOne = new AdvancedButton();
            m_buttonLivingWallSceneMode = new AdvancedButton();
            ((ISupportInitialize)m_trackBarZoom).BeginInit();
            SuspendLayout();

            // m_trackBarZoom
            m_trackBarZoom.BackColor = SystemColors.ControlLight;
            m_trackBarZoom.Location = new Point(186, 3);
            m_trackBarZoom.Maximum = 5000;
            m_trackBarZoom.Minimum = 500;
            m_trackBarZoom.Name = "m_trackBarZoom";
            m_trackBarZoom.Size = new Size(107, 45);
            m_trackBarZoom.TabIndex = 0;
            m_trackBarZoom.TickFrequency = 500;
            m_trackBarZoom.Value = 900;
            m_trackBarZoom.Scroll += m_trackBarZoom_ValueChanged;

            // m_buttonAnimate
            m_buttonAnimate.AdvancedMode = false;
            m_buttonAnimate.AutoCheck = true;
            m_buttonAnimate.BackColor = Color.FromArgb(233, 229, 224);
            m_buttonAnimate.BackColorGradient = Color.White;
            m_buttonAnimate.BorderStyleLeft = BorderStyles.None;
            m_buttonAnimate.BorderStyleRight = BorderStyles.None;
            m_buttonAnimate.BottomColorGradient = Color.Empty;
            m_buttonAnimate.Checked = false;
            m_buttonAnimate.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonAnimate.Description = "";
            m_buttonAnimate.DisabledIcon = null;
            m_buttonAnimate.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonAnimate.Icon = null;
            m_buttonAnimate.IconMouseDown = null;
            m_buttonAnimate.IconMouseOver = null;
            m_buttonAnimate.Location = new Point(124, 5);
            m_buttonAnimate.Name = "m_buttonAnimate";
            m_buttonAnimate.Orientation = Orientation.Horizontal;
            m_buttonAnimate.ShowDialogIndicator = false;
            m_buttonAnimate.ShowSettingsIndicator = false;
            m_buttonAnimate.Size = new Size(56, 30);
            m_buttonAnimate.Style = ButtonStyles.Flat;
            m_buttonAnimate.TabIndex = 3;
            m_buttonAnimate.Text = "Animate";
            m_buttonAnimate.TextOffset = 0;
            m_buttonAnimate.UseVisualStyleBackColor = true;
            m_buttonAnimate.Click += m_buttonAnimate_Click;

            // m_buttonOneToOne
            m_buttonOneToOne.AdvancedMode = false;
            m_buttonOneToOne.AutoCheck = true;
            m_buttonOneToOne.BackColor = Color.FromArgb(233, 229, 224);
            m_buttonOneToOne.BackColorGradient = Color.White;
            m_buttonOneToOne.BorderStyleLeft = BorderStyles.None;
            m_buttonOneToOne.BorderStyleRight = BorderStyles.None;
            m_buttonOneToOne.BottomColorGradient = Color.Empty;
            m_buttonOneToOne.Checked = false;
            m_buttonOneToOne.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonOneToOne.Description = "";
            m_buttonOneToOne.DisabledIcon = null;
            m_buttonOneToOne.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonOneToOne.Icon = null;
            m_buttonOneToOne.IconMouseDown = null;
            m_buttonOneToOne.IconMouseOver = null;
            m_buttonOneToOne.Location = new Point(74, 5);
            m_buttonOneToOne.Name = "m_buttonOneToOne";
            m_buttonOneToOne.Orientation = Orientation.Horizontal;
            m_buttonOneToOne.ShowDialogIndicator = false;
            m_buttonOneToOne.ShowSettingsIndicator = false;
            m_buttonOneToOne.Size = new Size(44, 30);
            m_buttonOneToOne.Style = ButtonStyles.Flat;
            m_buttonOneToOne.TabIndex = 2;
            m_buttonOneToOne.Text = "1:1";
            m_buttonOneToOne.TextOffset = 0;
            m_buttonOneToOne.UseVisualStyleBackColor = true;
            m_buttonOneToOne.Click += m_buttonOneToOne_Click;

            // m_buttonLivingWallSceneMode
            m_buttonLivingWallSceneMode.AdvancedMode = false;
            m_buttonLivingWallSceneMode.AutoCheck = false;
            m_buttonLivingWallSceneMode.BackColor = Color.FromArgb(233, 229, 224);
            m_buttonLivingWallSceneMode.BackColorGradient = Color.White;
            m_buttonLivingWallSceneMode.BorderStyleLeft = BorderStyles.None;
            m_buttonLivingWallSceneMode.BorderStyleRight = BorderStyles.None;
            m_buttonLivingWallSceneMode.BottomColorGradient = Color.Empty;
            m_buttonLivingWallSceneMode.Checked = false;
            m_buttonLivingWallSceneMode.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonLivingWallSceneMode.Description = "";
            m_buttonLivingWallSceneMode.DisabledIcon = null;
            m_buttonLivingWallSceneMode.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonLivingWallSceneMode.Icon = null;
            m_buttonLivingWallSceneMode.IconMouseDown = null;
            m_buttonLivingWallSceneMode.IconMouseOver = null;
            m_buttonLivingWallSceneMode.Location = new Point(3, 5);
            m_buttonLivingWallSceneMode.Name = "m_buttonLivingWallSceneMode";
            m_buttonLivingWallSceneMode.Orientation = Orientation.Horizontal;
            m_buttonLivingWallSceneMode.ShowDialogIndicator = false;
            m_buttonLivingWallSceneMode.ShowSettingsIndicator = false;
            m_buttonLivingWallSceneMode.Size = new Size(65, 30);
            m_buttonLivingWallSceneMode.Style = ButtonStyles.Flat;
            m_buttonLivingWallSceneMode.TabIndex = 4;
            m_buttonLivingWallSceneMode.Text = "Object";
            m_buttonLivingWallSceneMode.TextOffset = 0;
            m_buttonLivingWallSceneMode.UseVisualStyleBackColor = true;
            m_buttonLivingWallSceneMode.Click += m_buttonLivingWallSceneMode_Click;

            // LivingWallObject3DViewer
            AutoScaleMode = AutoScaleMode.Inherit;
            Controls.Add(m_buttonLivingWallSceneMode);
            Controls.Add(m_buttonAnimate);
            Controls.Add(m_buttonOneToOne);
            Controls.Add(m_trackBarZoom);
            Name = "LivingWallObject3DViewer";
            Size = new Size(298, 43);
            ((ISupportInitialize)m_trackBarZoom).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}

/*
 * A resizable tool-bar window whose whole area is filled by a NavigationPanelControl. It saves its
 * frame position and size to the module properties whenever they change, and marks the "NAV"
 * container current whenever it becomes visible.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;
using Priteza.MiroTo.NavigationViews;
using Priteza.Datamodel.DraftElements;

namespace Priteza.MiroTo
{
    public class NavigationViewPanel : AdvancedToolBar
    {
        private NavigationPanelControl m_navigationPanelControl;
        public NavigationViewPanel()
        {
            InitializeComponent();
            // The designer minimum size assumes 96 DPI, so it is scaled only on other displays.
            if (DeviceDpi != 96)
            {
                Frame.MinimumSize = DpiCompensateHelper.CompensateDpi(Frame.MinimumSize);
            }
            Frame.LocationChanged += new EventHandler(Frame_LocationChanged);
        }
        private void InitializeComponent()
        {
            this.m_navigationPanelControl = new NavigationPanelControl();
            base.SuspendLayout();
            // 
            // m_navigationPanelControl
            // 
            this.m_navigationPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_navigationPanelControl.Location = new System.Drawing.Point(0, 0);
            this.m_navigationPanelControl.Name = "m_navigationPanelControl";
            this.m_navigationPanelControl.Size = new System.Drawing.Size(342, 133);
            this.m_navigationPanelControl.TabIndex = 0;
            // 
            // NavigationViewPanel
            // 
            base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(this.m_navigationPanelControl);
            base.Location = new System.Drawing.Point(0, 0);
            base.Name = "NavigationViewPanel";
            base.Size = new System.Drawing.Size(295, 285);
            this.Text = "Navigation Panel";
            base.Frame.Resizable = true;
            base.Frame.MinimumSize = new System.Drawing.Size(295, 285);
            base.ResumeLayout(false);
        }
        internal Navigation3DPanel Navigation3DView => m_navigationPanelControl.m_navigation3DPanel;

        private NavigationPanelControl NavigationControl => m_navigationPanelControl;

        /// <summary>
        /// The designer size of 295 by 285, scaled for the current DPI.
        /// </summary>
        internal static Size ScaledDefaultSize => new Size(Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(295), Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(285));

        private void Frame_LocationChanged(object sender, EventArgs e)
        {
            OnLocationChanged(e);
            ModuleProperties.Instance.NavigationPanelPosition = Frame.Location;

            Refresh();
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The stored size is 2 wider and 3 taller than the control, e.g. 295 by 285 is saved
            // as 297 by 288.
            ModuleProperties.Instance.NavigationPanelSize = new System.Drawing.Size(Width + 2, Height + 3);
        }
        protected override void OnVisibleChanged(EventArgs e)
        {
            // Hiding does not clear the state here; ChangeNavigationView does that when called
            // while hidden.
            if (Visible)
                Get.ViewPanelManager.SetRootPanelContainerCurrentState("NAV", true);

            base.OnVisibleChanged(e);
        }
    }
}

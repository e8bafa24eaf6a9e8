/*
 * Base class for popup panels that edit a drawing layer's settings; a toggle button handed in
 * through SetShowButton opens the panel beside itself and closes it again. Derived classes plug in
 * through virtual hooks. EnabledShowProperties decides whether the button is shown at all,
 * UpdateControls refreshes their inputs on each Show, and InitSkinResources loads images on first
 * load and on each skin theme change. Losing focus also closes the panel and unchecks the button,
 * and m_nonEvent keeps that uncheck from re-entering the button handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Output;
using Priteza.Framework;

namespace Priteza.Framework.Skin.Controls.DrawingLayers
{
    public class DrawingLayerSettingsControl : UserControl
    {
        #region Fields

        private AdvancedButton m_btnShow;
        private bool m_nonEvent;
        /// <summary>
        /// Makes OnLoad call InitializeControl only on the first load.
        /// </summary>
        private bool m_isFirstTimeShow = true;

        #region ComponentDesigner generated

        private System.ComponentModel.IContainer components;

        #endregion ComponentDesigner generated

        #endregion Fields

        #region Constructors

        public DrawingLayerSettingsControl()
        {
            InitializeComponent();
            // Subscribed in the constructor, so InitSkinResources can run on a theme change even
            // before the first load.
            Get.SkinManager.SkinThemeChanged += new EventHandler(SkinManager_SkinChanged);
        }

        void SkinManager_SkinChanged(object sender, EventArgs e)
        {
            this.InitSkinResources();
        }

        protected virtual void InitSkinResources()
        {
        }

        #endregion Constructors

        #region Methods

        #region EventHandlers

        protected override void OnLoad(EventArgs e)
        {
            if (m_isFirstTimeShow)
            {
                m_isFirstTimeShow = false;
                InitializeControl();
            }
            base.OnLoad(e);
        }

        #endregion EventHandlers

        protected virtual void InitializeControl()
        {
            this.InitSkinResources();
        }

        public void SetShowButton(AdvancedButton button)
        {
            // Unhooks the button attached before, so a replaced button no longer opens this panel.
            if (m_btnShow != null)
                m_btnShow.CheckedChanged -= new EventHandler(m_btnShow_CheckedChanged);

            // If the derived class reports nothing to show, the given button is hidden and no
            // button is kept.
            if (!EnabledShowProperties())
            {
                button.Visible = false;
                button = null;
            }

            m_btnShow = button;

            if (m_btnShow != null)
            {
                // AutoCheck makes each click flip Checked, and that change shows or hides the
                // panel through m_btnShow_CheckedChanged.
                m_btnShow.AutoCheck = true;
                m_btnShow.CheckedChanged += new EventHandler(m_btnShow_CheckedChanged);
                m_btnShow.Visible = true;
            }
        }

        public void Show(Point p)
        {
            this.Location = p;
            this.BringToFront();

            // Inputs are refreshed before the panel becomes visible; Select then gives it focus,
            // so OnLeave can close it when focus moves elsewhere.
            UpdateControls();

            base.Show();

            base.Select();
        }

        protected virtual void UpdateControls()
        {
        }

        protected virtual bool EnabledShowProperties()
        {
            return true;
        }

        void m_btnShow_CheckedChanged(object sender, EventArgs e)
        {
            if (m_nonEvent)
                return;

            m_nonEvent = true;
            if (m_btnShow.Checked)
            {
                Control visualParent = m_btnShow.Parent;
                // If the button's parent lies less than 11 pixels from the top of its own
                // container, the next container up becomes the reference for the screen position.
                if (visualParent.Location.Y < 11)
                {
                    visualParent = visualParent.Parent;
                }
                // The point is the right edge of the button's grandparent at the reference's top;
                // for example, a grandparent 200 wide gives (200, 0) in reference coordinates,
                // which is then turned into client coordinates of this panel's parent when there
                // is one.
                Point p = visualParent.PointToScreen(new Point(m_btnShow.Parent.Parent.Width, 0));
                if (this.Parent != null)
                {
                    p = this.Parent.PointToClient(p);
                }

                this.Show(p);
            }
            else
            {
                this.Hide();
            }

            m_nonEvent = false;
        }


        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            // When focus has moved to the show button itself, the button's own toggle handles
            // closing, so nothing is done here.
            if (m_btnShow.Focused)
            {
                return;
            }
            // The flag stops the uncheck below from running Hide a second time through the button
            // handler.
            m_nonEvent = true;
            m_btnShow.Checked = false;
            this.Hide();
            m_nonEvent = false;
        }

        public void SetParent(Control parent)
        {
            this.Parent = parent;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region ComponentDesigner generated methods

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion ComponentDesigner generated methods

        #endregion Methods
    }
}

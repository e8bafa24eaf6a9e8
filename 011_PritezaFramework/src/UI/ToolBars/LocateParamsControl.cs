/*
 * Shows a strip of three toggle buttons (Ctrl, Alt, Shift) and a snap distance field, and lets
 * outside code reach them through read-only properties set in the constructor. The first OnLoad
 * fills in captions from string resources and loads icons from the skin manager, and the icons are
 * reloaded whenever the skin theme changes. Show(Point) attaches the control to the 3D toolbar's
 * owner or form and positions it next to a screen point.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin;

namespace Priteza.Framework.UI.ToolBars
{
    public partial class LocateParamsControl : UserControl
    {
        /// <summary>
        /// Keeps InitControls to a single run, so a repeated OnLoad does not add another
        /// theme-change handler.
        /// </summary>
        private bool _needInit = true;

        public LocateParamsControl()
        {
            InitializeComponent();
            CtrlButton = m_buttonCtrl;
            AltButton = m_buttonAlt;
            ShiftButton = m_buttonShift;
            SnapDistanceControl = m_numericUpDownSnapDistance;
        }

        private void InitControls()
        {
            m_buttonCtrl.CanFocus = false;
            m_buttonAlt.CanFocus = false;
            m_buttonShift.CanFocus = false;

            InitIcons();
            m_buttonCtrl.Text = string.Format("{0} [Ctrl]", FrameworkStrings.ROTATE_TO_WALL);
            m_buttonAlt.Text = string.Format("{0} [Alt]", FrameworkStrings.ALIGN_TO_SURFACE);
            m_buttonShift.Text = $"{FrameworkStrings.LOCK_HORIZONTAL} [Shift]";
            m_labelSnapDistance.Text = FrameworkStrings.SNAP_DISTANCE_TO_OBJECTS;

            // Only the icons depend on the theme, so only they are reloaded; the captions stay as
            // set.
            Get.SkinManager.SkinThemeChanged += delegate
            {
                InitIcons();
            };

        }

        private void InitIcons()
        {
            m_buttonCtrl.Icon = Get.SkinManager.GetIconById(@"Main\RotateToWall.ico", 24);
            m_buttonAlt.Icon = Get.SkinManager.GetIconById(@"Main\AlignToSurface.ico", 24);
            m_buttonShift.Icon = Get.SkinManager.GetIconById(@"Main\LockHorizontal.ico", 24);
        }

        public Priteza.Framework.Skin.Controls.AdvancedButton CtrlButton { get; private set; }

        public Priteza.Framework.Skin.Controls.AdvancedButton AltButton { get; private set; }

        public Priteza.Framework.Skin.Controls.AdvancedButton ShiftButton { get; private set; }

        public Priteza.Framework.Skin.Controls.NumericUpDownEx SnapDistanceControl { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            if (_needInit)
            {
                InitControls();
                _needInit = false;
            }

            base.OnLoad(e);
        }

        /// <summary>
        /// If the toolbar has neither an owner nor a form, the control is left unattached and
        /// hidden.
        /// </summary>
        public void Show(Point locationOnScreen)
        {
            var owner = Get.UIManager.StandardToolBar3D.Owner;
            Parent = (owner != null) ? owner : (Get.UIManager.StandardToolBar3D.FindForm());
            if (Parent == null)
            {
                return;
            }

            SendToBack();
            Visible = true;
            // Places the bottom-right corner at (X, Y-1) on screen: for a 570x48 control and point
            // (1000, 700), the top-left corner goes to (430, 651) before conversion to parent
            // coordinates.
            this.Location = Parent.PointToClient(new Point(locationOnScreen.X - Width, locationOnScreen.Y - Height - 1));
            BringToFront();
            Show();
            Focus();
        }

        /// <summary>
        /// Clears only the three toggles; the snap distance value is left unchanged.
        /// </summary>
        public void ResetButtons()
        {
            m_buttonCtrl.Checked = false;
            m_buttonAlt.Checked = false;
            m_buttonShift.Checked = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

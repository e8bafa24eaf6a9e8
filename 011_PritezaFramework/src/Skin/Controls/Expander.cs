/*
 * Builds a collapsible section. Clicking the header button flips IsExpanded. That resizes the
 * control either to the header alone or to the header plus the lowest bottom edge among the
 * content panel's children, swaps the plus/minus icon and raises IsExpandedChanged. Adding or
 * removing content children also recomputes the height. BeginEdit and EndEdit batch such changes,
 * and the icons are reloaded whenever the skin theme changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    public partial class Expander : UserControl
    {
        private bool m_updating;
        public event EventHandler IsExpandedChanged;

        public bool IsExpanded
        {
            get => _isExpanded;
            // Assigning the same value still recomputes the height and raises IsExpandedChanged.
            set
            {
                _isExpanded = value;
                OnIsExpandedChanged();
            }
        }

        private bool _isExpanded = true;

        public Panel Content => m_panelContent;

        public string Header
        {
            get => m_buttonExpandCollapse.Text;
            set => m_buttonExpandCollapse.Text = value;
        }

        public Expander()
        {
            InitializeComponent();

            this.Font = Get.SkinManager.DefaultFont;

            // Icons must be loaded before one is assigned; the minus icon matches the default
            // expanded state.
            UpdateIcons();
            m_buttonExpandCollapse.Icon = m_imageMinus;
            m_buttonExpandCollapse.CanFocus = false;

            m_panelContent.ControlAdded += m_panelContent_ControlsChanged;
            m_panelContent.ControlRemoved += m_panelContent_ControlsChanged;
            Get.SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;
            // Unsubscribing on dispose stops the skin manager from keeping and calling into a
            // disposed control.
            Disposed += (s, e) => Get.SkinManager.SkinThemeChanged -= SkinManager_SkinThemeChanged;
        }

        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            UpdateIcons();
            m_buttonExpandCollapse.Icon = IsExpanded ? m_imageMinus : m_imagePlus;
        }

        private void UpdateIcons()
        {
            m_imagePlus = Get.SkinManager.GetIconById("Main\\plus.ico", 16);
            m_imageMinus = Get.SkinManager.GetIconById("Main\\minus.ico", 16);
        }

        private void m_panelContent_ControlsChanged(object sender, ControlEventArgs e)
        {
            UpdateState();
        }

        private void OnIsExpandedChanged()
        {
            UpdateState();

            // The event is raised even inside BeginEdit, where UpdateState returns without
            // resizing.
            if (IsExpandedChanged != null)
                IsExpandedChanged(this, EventArgs.Empty);
        }

        private void UpdateState()
        {
            if (m_updating)
                return;

            // Example: one child at Y 5 with height 40 and bottom padding 3 gives maxBottom 48, so
            // the height becomes 20 (the header) + 48 = 68. With no children, the expanded height
            // equals the header height.
            if (IsExpanded)
            {
                var maxBottom = 0;
                foreach (Control control in Content.Controls)
                {
                    var bottom = control.Location.Y + control.Height + Content.Padding.Bottom;

                    if (maxBottom < bottom)
                        maxBottom = bottom;
                }

                Height = m_panelHeaderContent.Height + maxBottom;
                m_buttonExpandCollapse.Icon = m_imageMinus;
            }
            else
            {
                Height = m_panelHeaderContent.Height;
                m_buttonExpandCollapse.Icon = m_imagePlus;
            }
        }

        private void m_buttonExpandCollapse_Click(object sender, EventArgs e)
        {
            IsExpanded = !IsExpanded;
        }

        public void BeginEdit()
        {
            m_updating = true;
        }

        public void EndEdit()
        {
            // The flag is cleared first so that this single UpdateState call applies every change
            // made since BeginEdit.
            m_updating = false;
            UpdateState();
        }

        private Icon m_imagePlus;
        private Icon m_imageMinus;
    }
}

/*
 * Designer for the collapsible panel that lets the Windows Forms designer edit its content area as
 * a nested surface named ContentPanel.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace Priteza.Framework.Skin.Controls.CollapsiblePanel
{
    public class CollapsiblePanelControlDesigner : ControlDesigner
    {
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            CollapsiblePanel panel = (CollapsiblePanel)component;
            EnableDesignMode(panel.m_contentPanel, "ContentPanel");
        }
    }
}

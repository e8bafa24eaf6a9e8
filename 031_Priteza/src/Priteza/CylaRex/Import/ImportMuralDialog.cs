/*
 * Preview dialog that fills its panel with a MuralView. SetGroup stores the group, resets its
 * mounting height to the group's own default value, and hands it to the view for display.
 */
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.UI;

namespace Priteza.CylaRex.Import
{
    public partial class ImportMuralDialog : StandardDialog
    {
        public ImportMuralDialog()
        {
            // This call is required by the Windows Form Designer.
            this.InitializeComponent();
            m_view = new MuralView() { Dock = System.Windows.Forms.DockStyle.Fill, Name = "m_view", BackColor = System.Drawing.Color.White };
            this.m_panelView.Controls.Add(m_view);
        }

        private GroupObject Group { get; set; }

        public void SetGroup(GroupObject group)
        {
            Group = group;
            Group.SetDefaultMountingHeight(group.GetDefaultMountingHeight());
            m_view.SetGroup(Group);
        }
    }
}

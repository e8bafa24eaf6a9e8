using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.Framework.UI;

namespace SanitaryBrowser
{
    /// <summary>
    /// Lets the user pick one Drametro object type (GeoObject.Type) out of the given ones; OK and
    /// Cancel close it with DialogResult OK and Cancel.
    /// </summary>
    public class BaugruppeTypeSelectionForm : PritezaDialog
    {
        private readonly ListBox m_listBoxTypes = new ListBox { Dock = DockStyle.Fill };

        public BaugruppeTypeSelectionForm()
        {
            Text = "Drametro Type";
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(m_listBoxTypes);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            m_listBoxTypes.DoubleClick += (s, e) => { if (m_listBoxTypes.SelectedItem != null) DialogResult = DialogResult.OK; };
        }

        public void LoadBaugruppeTypes(IEnumerable<uint> types)
        {
            m_listBoxTypes.Items.Clear();
            foreach (uint type in types.OrderBy(t => t))
                m_listBoxTypes.Items.Add(type);
            if (m_listBoxTypes.Items.Count > 0)
                m_listBoxTypes.SelectedIndex = 0;
        }

        /// <summary>
        /// The selected type, 0 when none is selected.
        /// </summary>
        public uint GetBaugruppeType()
        {
            return m_listBoxTypes.SelectedItem is uint type ? type : 0;
        }
    }
}

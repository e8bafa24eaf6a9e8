/*
 * Shows a top strip with a view-mode drop-down, its label and two zoom buttons; no handlers or
 * data are attached here.
 */
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.IDM;

namespace SanitaryBrowser
{
    /// <summary>
    /// Control<see cref="UserControl"/> for <see cref="IDMRestrictions"/>.
    /// </summary>
    public partial class IdmRestrictionsListControl : UserControl
    {
        public IdmRestrictionsListControl()
        {
            InitializeComponent();
        }
    }
}

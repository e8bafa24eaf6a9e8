/*
 * Lets the user pick an XML kitchen layout file, reads it and applies it as a kitchen template.
 * The action is always available but is enabled only when kitchen functionality is switched on.
 */
namespace ApertureCommands;

using System.Windows.Forms;

using Priteza.Framework;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.XmlSerializers;

public class ImportKitchenLayoutAction : ActionBase
{
    public override bool IsEnabled => IDMUtils.ShowKitchenFunctionality();

    public override bool IsAvailable => true;

    protected override void OnInitialize()
    {
        OpenFileDialog fileDialog = new OpenFileDialog
        {
            Filter = string.Format("{0} (*.xml)|*.xml", "xml files")
        };

        // Cancelling the dialog skips both reading and applying.
        if (fileDialog.ShowDialog() == DialogResult.OK) {
            var layout = IDMKitchenLayoutXmlSerializer.Instance.ReadLayout(fileDialog.FileName);
            KitchenTemplateApplyCommand op = new KitchenTemplateApplyCommand(layout);
            op.Invoke(true);
        }
    }
}

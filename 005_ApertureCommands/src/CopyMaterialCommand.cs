/*
 * Copies the material of the current material selection to the clipboard in Material or
 * TexturedRegion work mode. When the selected object is a textured region whose material has a
 * texture, the work goes to CopyTexturedRegionMaterialAction. Any other selection puts a
 * ClipboardData built from Copier.Copy of the selection's material into the clipboard.
 */
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Clipboard;
using Priteza.Framework.Materials.Selection;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Messages;

namespace ApertureCommands
{
    /// <summary>
    /// Команда копирования выбранного материала в буфер обмена.
    /// </summary>
    public class CopyMaterialCommand : MenuCommand
    {
        public override bool IsAvailable
        {
            get
            {
                return (Get.UIManager.WorkMode == WorkModes.Material || Get.UIManager.WorkMode == WorkModes.TexturedRegion)
                    && Get.MaterialSelector.CurSelection != null;
            }
        }

        protected override void OnInitialize()
        {
            MaterialSelection curSelection = Get.MaterialSelector.CurSelection;
            // Guards against a selection cleared since IsAvailable was checked; with no selection
            // nothing is copied.
            if (curSelection == null)
                return;

            TexturedRegion texturedRegion = curSelection.AssociatedObject as TexturedRegion;
            if (texturedRegion != null && texturedRegion.Material != null && texturedRegion.Material.HasTexture)
            {
                // The action is invoked with a null message argument.
                new CopyTexturedRegionMaterialAction(texturedRegion).Invoke(this, (IMessage)null);
            }
            else
            {
                Priteza.Framework.Clipboard.Clipboard.SetData(this.CreateData(curSelection));
            }
        }

        private IClipboardData CreateData(MaterialSelection selection)
        {
            return new ClipboardData(Copier.Copy(selection.Material));
        }
    }
}

/*
 * Starts pasting a material or a region material transform from the clipboard in the 3D view.
 * IsAvailable accepts a Material or a subclass of it, or exactly RegionMaterialTransform, and also
 * requires a current room. OnInitialize picks the PasteRegionMaterialTransform tool, first
 * switching to TexturedRegion work mode when needed, and otherwise the PasteMaterial tool.
 */
using System;
using Priteza.Datamodel.Materials;
using Priteza.Framework;
using Priteza.Framework.Clipboard;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Messages;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands
{
    /// <summary>
    /// Команда вставки материала из буфера обмена.
    /// </summary>
    public class PasteMaterialCommand : MenuCommand
    {
        public override bool IsAvailable
        {
            get
            {
                // Если буфер обмена пуст, то команда не доступна.
                Type clipboardType = Clipboard.GetObjectType();
                if (clipboardType == null)
                    return false;

                // Если текущий уровень не определен, то команда не доступна.
                if (Get.CurRoom == null)
                    return false;

                if (Get.UIManager.ViewMode != ViewModes.View3D)
                    return false;

                Type materialType = typeof(Material);
                Type transformType = typeof(RegionMaterialTransform);
                // Unlike Material, subclasses of RegionMaterialTransform fail this type check.
                return clipboardType == materialType || clipboardType.IsSubclassOf(materialType) || clipboardType == transformType;
            }
        }

        protected override void OnInitialize()
        {
            IClipboardData data = Clipboard.GetDataReference();
            // An empty clipboard at invocation is treated as an error rather than ignored.
            if (data == null)
                throw new InvalidOperationException("data == null");

            // This tests the clipboard object itself with is, so a subclass of
            // RegionMaterialTransform would also take this branch.
            if (data.Object is RegionMaterialTransform)
            {
                if (Get.UIManager.WorkMode != WorkModes.TexturedRegion)
                    Get.UIManager.SendMessageUrgent(new ChangeUIModeMessage(this, WorkModes.TexturedRegion));

                Get.UIManager.SetCurrentToolType(ToolTypes.PasteRegionMaterialTransform);
                return;
            }

            Get.UIManager.SetCurrentToolType(ToolTypes.PasteMaterial);
        }
    }
}

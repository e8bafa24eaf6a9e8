using System.IO;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Priteza.Datamodel.Architect;
using Priteza.Framework.UI.Tools;
using Priteza.Datamodel.Architect.Lights;

namespace Priteza.Framework.Util
{
    /// <summary>
    /// Helper class to manage billboards easily
    /// </summary>
    public static class BillboardHelper
    {
        /// <summary>
        /// Creates a new billboard only with a material.
        /// </summary>
        /// <param name="material"></param>
        public static Billboard CreateBillboardFromMaterial(Material material)
        {
            // Defaults kept when the material has no diffuse map or its stream is null. Otherwise
            // the texture image can change them through the ref arguments.
            double billboardWidth = 1000;
            double billboardHeight = 1000;

            if (material.DiffuseMap != null)
            {
                Stream stream = material.DiffuseMap.GetStream();
                if (stream != null)
                {
                    Billboard.CalculateSizeFromTextureImage(ImageUtil.GetImageFromEncodedStream(stream), out billboardWidth, out billboardHeight);
                }
            }
            // Created 5 cm thick.
            Billboard billboard = Billboard.CreateNewBillboard(billboardWidth, billboardHeight, 50.0, material);
            billboard.BillboardLockType = BillboardLockType.Unlocked;
            billboard.Connector = new Priteza.Datamodel.Architect.Connectors.DefaultConnector();
            // Places the global connector at a height equal to the billboard's height above the
            // origin.
            billboard.GlobalConnector.Location = new Priteza.Geom3D.Point3D(0, 0, billboard.Height);
            return billboard;
        }

        /// <summary>
        /// Takes the billboard and sends the command to the furnitureTool to activate it for placing in the scene
        /// </summary>
        public static void PlaceBillboardInScene(Billboard billboard)
        {
            Get.SaniSelector.CurrentRoomObject = billboard;
            // Switching to none first means the RoomObject call is always a change of tool, even
            // when that tool was already active.
            Get.UIManager.SetCurrentToolType(Priteza.Framework.UI.Tools.ToolTypes.none);
            Get.UIManager.SetCurrentToolType(Priteza.Framework.UI.Tools.ToolTypes.RoomObject);
        }

        /// <summary>
        /// Adapts a material so that it is good for a billboards 
        /// </summary>
        /// <param name="inputMaterial"></param>
        public static void AdaptMaterialToBillboardUse(Material inputMaterial)
        {
            // Changes the passed material itself, not a copy.
            inputMaterial.SetParameter("Ambient", 0.7f);
        }

    }
}

/*
 * Exposes the default mural and wall building materials through IConstructionMaterialManager by
 * forwarding each request to the shared BuildingMaterialDrawingHelper instance, adding no logic of
 * its own.
 */
using Priteza.Datamodel.Priteza.Datamodel.ExternalManagment;
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;
using Priteza.Framework.UI.Graphics;

namespace Priteza.Framework.Materials
{
    public class ConstructionMaterialManager : IConstructionMaterialManager
    {
        public ConstructionBuildingMaterial GetDefaultMuralBuildingMaterial()
        {
            return BuildingMaterialDrawingHelper.Instance.GetDefaultMuralBuildingMaterial();
        }

        public ConstructionBuildingMaterial GetDefaultWallBuildingMaterial()
        {
            return BuildingMaterialDrawingHelper.Instance.GetDefaultWallBuildingMaterial();
        }
    }
}

using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;

namespace Priteza.Datamodel.Priteza.Datamodel.ExternalManagment
{
    /// <summary>
    /// Supplies the default building materials used when a new mural or wall model is created
    /// without one.
    /// </summary>
    public interface IConstructionMaterialManager : global::Priteza.Datamodel.ExternalManagment.IExternalManager
    {
        /// <summary>
        /// Gets the default material for mural model
        /// </summary>
        /// <returns></returns>
        ConstructionBuildingMaterial GetDefaultMuralBuildingMaterial();
        /// <summary>
        /// Gets the default material for wall model
        /// </summary>
        /// <returns></returns>
        ConstructionBuildingMaterial GetDefaultWallBuildingMaterial();
    }
}

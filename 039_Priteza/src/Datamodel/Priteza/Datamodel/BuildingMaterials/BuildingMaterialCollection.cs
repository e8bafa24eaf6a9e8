namespace Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials
{
    using System.Runtime.Serialization;

    using global::Priteza.Datamodel.Common;

    /// ****************************************************************************
    /// <summary>
    /// This class serves as base class for typed collections of
    /// <see cref="ConstructionBuildingMaterial" />
    /// </summary>
    /// <remarks></remarks>
    /// ****************************************************************************
    [System.Serializable]
    public class BuildingMaterialCollection : CollectionBaseEx<ConstructionBuildingMaterial>
    {
        #region Constructors

        /// ****************************************************************************
        /// <summary>
        /// execute default initialization
        /// </summary>
        /// <remarks></remarks>
        /// ****************************************************************************
        public BuildingMaterialCollection()
        {
        }

        /// ****************************************************************************
        /// <summary>
        /// The deserialisation constructor definition
        /// </summary>
        /// <param name="info">Serialisation information</param>
        /// <param name="context">The streaming context</param>
        /// <remarks></remarks>
        /// ****************************************************************************
        private BuildingMaterialCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion Constructors

    }
}

/*
 * Wraps an existing pick result with a material and a texture-coordinate flag. The constructor
 * copies the source pick's object, point, distance and three vertices into the base.
 */
using Priteza.Datamodel.Materials;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Priteza.Geom3D
{
    public sealed class PickInfoWithMaterial : PickInfo
    {
        /// <summary>
        /// Assigned only by the constructor; the private setter keeps it fixed afterwards.
        /// </summary>
        public Material Material { get; private set; }
        public bool HasTextureCoordinates { get; private set; }

        #region methods

        public PickInfoWithMaterial(PickInfo pickInfo, Material material, bool hasTextureCoordinates) : base(
            pickInfo.PickObject, pickInfo.Point, pickInfo.Distance, pickInfo.V0, pickInfo.V1, pickInfo.V2)
        {
            Material = material;
            HasTextureCoordinates = hasTextureCoordinates;
        }

        #endregion
    }
}

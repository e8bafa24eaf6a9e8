/*
 * Holds the loaders for 3D objects and materials as static properties. They are set only through
 * the two setter methods and stay null until those are called.
 */
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Materials.Textures;

namespace Priteza.Datamodel.Architect.Apertures.Util
{
    public static class GeometryUtils
    {

        #region 3D objects' loading functionality

        public static I3DObjectsLoader Loader3D { get; private set; }

        public static IMaterialLoader MaterialLoader { get; private set; }

        /// <summary>
        /// Each call replaces the loader used by all later readers.
        /// </summary>
        public static void SetLoader3DInstance(I3DObjectsLoader loader)
        {
            Loader3D = loader;
        }

        public static void SetMaterialLoaderInstance(IMaterialLoader loader)
        {
            MaterialLoader = loader;
        }

        #endregion
    }
}

/*
 * Creates default model objects (tiles, sanitary objects, side faces, land areas, murals) and runs
 * tiling calculations behind one interface, so callers get them from whichever class implements
 * it. ConstructFaces and GetOptimizationVariants return object, so the caller casts the result to
 * the type the implementation produces.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Architect.Murals;

namespace Priteza.Datamodel.Priteza.Datamodel.ExternalManagment
{
    /// <summary>
    /// Defines the <see cref="IPriteZaServerProtection" />
    /// </summary>
    public interface IPriteZaServerProtection
    {
        #region Default object creating
        Tile CreateTile(int measurementSystemID);
        SaniObject CreateSaniObject(string orderNumber, string name, string description, UInt32 objectTypeID);

        FaceCollection CreateSideSurfaces(
            Area basePlaneArea,
            global::Priteza.Geom3D.Plane bottomPlane);

        object ConstructFaces(Shape shape);

        LandArea GetLandArea(Version version);

        List<Tuple<int, string>> GetMaterialTexture(List<Tuple<int, string, string, string>> parameters);

        object GetOptimizationVariants(TiledRegion tRegion, double tileGridAngle, Area area,
            List<Tuple<Point2D, bool>> points, TilingSchema tilingScheme,
            JointSettings js, bool enableCut);

        /// <summary>
        /// Results come back only through out parameters: the tile counts before and after the
        /// starting point on each axis, and the bandage offset for each axis. C# requires the
        /// implementer to assign every one of them before returning.
        /// </summary>
        void CalculateTilesRange(
            Rectangle2D rect,
            double width,
            double height,
            double joint,
            double bandage,
            out int xTilesBeforeStartingPoint,
            out int xTilesAfterStartingPoint,
            out int yTilesBeforeStartingPoint,
            out int yTilesAfterStartingPoint,
            out double xBandage,
            out double yBandage);
        #endregion

        /// <summary>
        /// Creates a mural object of specified type
        /// </summary>
        /// <param name="muralTypeID"></param>
        /// <returns></returns>
        Mural CreateMural(int muralTypeID);
    }
}

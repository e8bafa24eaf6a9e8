/*
 * Routes parallel-projection thumbnail requests to a single 3D maker registered through
 * SetThMakerInstance. Every static method forwards its arguments unchanged to that maker and
 * returns its result. When nothing is registered it returns null, so callers must handle null both
 * before registration and when the maker itself yields null. Floor, ceiling, face, roof-bevel and
 * region requests each come back as one tuple of image, area and affine transform, while side
 * elevations come back as a list of such tuples.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.Document.Thumbnails
{
    public class ParallelProjectionMaker
    {
        /// <summary>
        /// Shared by all callers. Once it holds a non-null maker it is never replaced.
        /// </summary>
        private static IParallelProjectionThumbnailMaker3D _parallelProjectionMaker;

        /// <summary>
        /// Only the first non-null maker sticks, and later calls are ignored. A call passing null
        /// leaves the slot empty, so a following call can still register one.
        /// </summary>
        public static void SetThMakerInstance(IParallelProjectionThumbnailMaker3D maker3D)
        {
            if (_parallelProjectionMaker == null)
            {
                _parallelProjectionMaker = maker3D;
            }
        }

        public static Tuple<Image, Area, AffineTransform> GetFloorThumbnail(Matrix transform,
            View3DProperties view3DProperties, bool incudeWalls)
        {
            return _parallelProjectionMaker == null ? null :
                _parallelProjectionMaker.GetFloorThumbnail(transform, view3DProperties, incudeWalls);
        }

        public static Tuple<Image, Area, AffineTransform> GetCeilingThumbnail(Matrix transform,
            View3DProperties view3DProperties, bool incudeWalls)
        {
            return _parallelProjectionMaker == null ? null :
                _parallelProjectionMaker.GetCeilingThumbnail(transform, view3DProperties, incudeWalls);
        }

        public static Tuple<Image, Area, AffineTransform> GetFaceThumbnail(Matrix transform,
            View3DProperties view3DProperties, ConstructionFace face,
            System.Collections.Generic.ICollection<RoomObjectOnFace> roomObjectsOnFace,
            System.Collections.Generic.ICollection<MuralOnFace> muralsOnFace,
            System.Collections.Generic.ICollection<MuralOnFaceEx> muralsOnFaceEx)
        {
            return _parallelProjectionMaker == null ? null :
                _parallelProjectionMaker.GetFaceThumbnail(transform, view3DProperties, face, roomObjectsOnFace, muralsOnFace, muralsOnFaceEx);
        }

        public static Tuple<Image, Area, AffineTransform> GetRoofBevelThumbnail(Matrix transform,
            View3DProperties view3DProperties, Wall wall)
        {
            return _parallelProjectionMaker == null ? null :
                _parallelProjectionMaker.GetRoofBevelThumbnail(transform, view3DProperties, wall);
        }

        public static Tuple<Image, Area, AffineTransform> GetRegionInViewThumbnail(Matrix transform,
            View3DProperties view3DProperties, RegionInView regionInView, RoomObjectCollection roomObjects)
        {
            return _parallelProjectionMaker == null ?
                null :
                _parallelProjectionMaker.GetRegionInViewThumbnail(transform, view3DProperties, regionInView, roomObjects);
        }

        /// <summary>
        /// The list returned here is whatever the maker builds from the given segments and shiftX;
        /// this class does no filtering on it.
        /// </summary>
        public static System.Collections.Generic.List<Tuple<Image, Area, AffineTransform>>
            GetSideElevationThumbnail(Matrix transform, View3DProperties view3DProperties,
            double shiftX, System.Collections.Generic.List<Segment2D> segments)
        {
            return _parallelProjectionMaker == null ? null :
                _parallelProjectionMaker.GetSideElevationThumbnail(transform, view3DProperties, shiftX, segments);
        }

        /// <summary>
        /// Also gives null without a maker, so UI that hosts the properties control must cope with
        /// having none.
        /// </summary>
        public static IView3DPropertiesControl GetView3DPropertiesControl()
        {
            return _parallelProjectionMaker == null ? null : _parallelProjectionMaker.GetProperties3DControl();
        }

        public static View3DProperties GetCurrentProperties3D()
        {
            return _parallelProjectionMaker == null ? null : _parallelProjectionMaker.GetCurrentView3DProperties();
        }

    }
}

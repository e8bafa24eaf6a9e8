/*
 * Holds everything built for one cell of a front division: its placement (cell position, location,
 * direction, margins, shift), the source cell and division entry, hinge and handle settings, and
 * the separate 3D pieces. Moving pieces are collected by GetAnimatedGeometry and fixed ones by
 * GetStaticGeometry. ConnectedCells and ConnectedTo link cells to each other. As a front division
 * part it reports only itself as a cell item.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Geom2D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Framework.Sanitary.IDM
{
    public class IDMFrontDivisionGeometryPart : IDMFrontDivisionPart
    {
        public double HorizontalShift { get; set; }
        public double MarginTop { get; set; }
        public double MarginBottom { get; set; }
        public double MargineLeftRight { get; set; }
        public double CurrentCellPosition { get; set; }
        public IDMFrontCell FrontCell { get; set; }
        public IdmDivision DivisionItem { get; set; }
        public int? HandlePositionID { get; set; }
        public IDMHingesPositionTypes HingesPositionType { get; set; }
        public Object3D FrontGeometry { get; set; }
        public Object3D HandleGeometry { get; set; }
        public Object3D DrawerCarcase { get; set; }
        public Object3D FasteningGeometry { get; set; }
        public Object3D ShelveGeometry { get; set; }
        public Object3D ShelftGeometry2 { get; set; }
        public Object3D HorizontalInsideCarcaseHandleGeometry { get; set; }
        public TransformableObject3DPart TransformableObject3DPart { get; set; }
        /// <summary>
        /// Location and direction default to the origin and the X axis until set.
        /// </summary>
        public Point2D CellLocation { get; set; } = Point2D.Zero;
        public Vector2D Direction { get; set; } = Vector2D.OrtX;
        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<IDMFrontDivisionGeometryPart> ConnectedCells { get; set; } = new List<IDMFrontDivisionGeometryPart>();
        public IDMFrontDivisionGeometryPart ConnectedTo { get; set; }

        /// <summary>
        /// Groups front, handle, drawer carcase and fastening in that order, skipping unset ones;
        /// the group is empty when none is set.
        /// </summary>
        public Object3DGroup GetAnimatedGeometry()
        {
            Object3DGroup result = new Object3DGroup();
            if (FrontGeometry != null)
            {
                result.Children.Add(FrontGeometry);
            }
            if (HandleGeometry != null)
            {
                result.Children.Add(HandleGeometry);
            }
            if (DrawerCarcase != null)
            {
                result.Children.Add(DrawerCarcase);
            }
            if (FasteningGeometry != null)
            {
                result.Children.Add(FasteningGeometry);
            }
            return result;
        }

        /// <summary>
        /// Groups the two shelf pieces and the inside-carcase handle, skipping unset ones.
        /// </summary>
        public Object3DGroup GetStaticGeometry()
        {
            Object3DGroup result = new Object3DGroup();
            if (ShelveGeometry != null)
            {
                result.Children.Add(ShelveGeometry);
            }
            if (ShelftGeometry2 != null)
            {
                result.Children.Add(ShelftGeometry2);
            }
            if (HorizontalInsideCarcaseHandleGeometry != null)
            {
                result.Children.Add(HorizontalInsideCarcaseHandleGeometry);
            }
            return result;
        }

        public override IList<IDMFrontDivisionGeometryPart> GetFrontCellItems()
        {
            // Returns a new one-element list on each call.
            return new List<IDMFrontDivisionGeometryPart>() { this };
        }
    }
}

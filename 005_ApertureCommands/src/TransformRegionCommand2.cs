using System;
using DralaVan;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    /// <summary>
    /// base command for transform region
    /// </summary>
    internal class TransformRegionCommand2 : RegionCommandBase3
    {
        #region Constructors

        /// <summary>
        /// main constructor
        /// </summary>
        /// <param name="description"></param>
        /// <param name="transformMatrix"></param>
        public TransformRegionCommand2(string description, AffineTransform transformMatrix) : base(description)
        {
            // A null matrix would fail later in DoCommand and in building the inverse for undo, so
            // it is rejected at construction.
            if (transformMatrix == null)
                throw new ArgumentNullException(@"transformMatrix");
            matrix = transformMatrix;
        }

        /// <summary>
        /// big constructor
        /// </summary>
        /// <param name="description"></param>
        /// <param name="region"></param>
        /// <param name="transformMatrix"></param>
        protected TransformRegionCommand2(string description, Region region, AffineTransform transformMatrix) : this(description, transformMatrix)
        {
            InnerRegion = region;
        }

        #endregion

        /// <summary>
        /// Main function
        /// </summary>
        protected override Command DoCommand()
        {
            // A region given at construction wins; otherwise the current region is looked up when
            // the command runs, and with neither present nothing happens.
            var r = InnerRegion ?? RegionCommands.GetCurrentRegion();
            if (r == null) return DoNothing;

            // The transform is built as T(center) · M · T(-center), which moves the center to the
            // origin, applies M, then moves it back. For center (10, 5) and a horizontal flip, the
            // point (12, 5) maps to (8, 5).
            Point2D center = ((RectangularShape)r.Area.GetBounds()).Center;
            var centerTranslation = AffineTransform.GetTranslateInstance(center.X, center.Y);
            var transformMatrix = centerTranslation.Clone();
            transformMatrix.Concatenate(TransformMatrix);
            transformMatrix.Concatenate(centerTranslation.CreateInverse());
            r.Transform(transformMatrix);
            // The cached area is stale after the transform; the parent's area is also cleared
            // because it may depend on the child.
            r.InvalidateArea();
            if (r.ParentRegion != null)
                r.ParentRegion.InvalidateArea();
            ChangeManager.Invalidate(r.Surface, ChangeAspect.Redraw);
            // The undo command carries the inverse matrix and the transformed region, so it acts on
            // that same region when undo runs. Its center is recomputed from the transformed
            // bounds, which for flips and rotations about the center gives back the same point.
            return new TransformRegionCommand2(Description, r, TransformMatrix.CreateInverse());
        }

        /// <summary>
        /// matrix of region transforms
        /// </summary>
        private readonly AffineTransform matrix;

        /// <summary>
        /// transform region
        /// </summary>
        private Region InnerRegion;

        /// <summary>
        /// accessor for transform matrix
        /// </summary>
        protected AffineTransform TransformMatrix
        {
            get
            {
                return matrix;
            }
        }
    }
}

using System;
using System.Drawing;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Tiles.Tiling.Modules
{
    /// <summary>
    /// Represents modular tile element of rectangular shape
    /// </summary>
    [Serializable]
    public sealed class RectangularElement : ModuleElement
    {
        /// <summary>
        /// Cached module shape. Shape is invalidated via <see cref="InvalidateShape"/>
        /// </summary>
        private Rectangle2D m_cachedShape;

        /// <summary>
        /// Shape of <see cref="RectangularElement"/> module
        /// </summary>
        private Rectangle2D m_outline;

        #region Construction

        /// <summary>
        /// Initiailizes a new instance of tiling <see cref="ModuleElement"/>
        /// </summary>
        /// <param name="tile"><see cref="Tile"/>.</param>
        /// <param name="tileSize">Available tile size.</param>
        /// <param name="jointSize">Joint size.</param>
        /// <param name="angle">Represent module tile rotation</param>
        public RectangularElement(Tile tile, SizeF tileSize, double jointSize, int angle): base(tile, tileSize, jointSize, angle)
        {
        }

        #endregion

        /// <inheritdoc/>
        public override Shape GetShape()
        {
            // The cache is built once and reused until InvalidateShape clears it, so later changes
            // to size or magnets show only after invalidation.
            if (m_cachedShape == null)
            {
                float width = TransformedSize.Width;
                float height = TransformedSize.Height;
                if (IsRoot)
                {
                    // A root element has no parent magnet, so it sits at the origin with its
                    // transformed size.
                    this.m_cachedShape = new Rectangle2D(width, height);
                }
                else
                {
                    // Only the first parent magnet places the element; any further parent magnets
                    // are ignored here.
                    Magnet magnet = ParentMagnets[0];
                    Geom2D.Point2D magnetAbs = magnet.GetAbsolutePoint();
                    // The magnet ratios give where the magnet lies on this element, e.g. ratio 0.5
                    // on width 300 puts MinX 150 left of the magnet point.
                    double minX = magnetAbs.X - width*magnet.RatioX;
                    double minY = magnetAbs.Y - height*magnet.RatioY;
                    this.m_cachedShape = new Rectangle2D(minX, minY, width, height);
                }
            }
            return this.m_cachedShape;
        }

        /// <inheritdoc/>
        public override Shape GetShapeWithoutJoints()
        {
            // The shape is cloned before shrinking so the cached shape is left unchanged.
            Rectangle2D result = ((Rectangle2D)GetShape()).Clone();
            // Shrinks by half a joint on every side, e.g. a 300x200 shape with joint 4 becomes
            // 296x196.
            result.Enlarge(-JointSize / 2.0);
            return result;
        }

        /// <inheritdoc/>
        public override Shape GetOutline()
        {
            // The outline is cached apart from the shape, and InvalidateShape clears it together
            // with the shape.
            if (m_outline != null)
            {
                return m_outline;
            }
            if (!(GetShape() is Rectangle2D outlinedShape))
            {
                return null;
            }
            // Half the joint goes to each side, so two neighbouring outlines together take up one
            // full joint.
            var interspace = JointSize / 2;

            m_outline = new Rectangle2D(outlinedShape.MinX - interspace, outlinedShape.MinY - interspace,
                outlinedShape.Width + (interspace * 2), outlinedShape.Height + (interspace * 2));
            return m_outline;
        }

        ///<inheritdoc/>
        public override void InvalidateShape()
        {
            m_cachedShape = null;
            m_outline = null;
        }

        #region Serialization

        /// <summary>
        /// Initiailizes a new instance of <see cref="ModuleElement"/>
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Serialization context.</param>
        public RectangularElement(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion

        /// <inheritdoc/>
        protected override DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new RectangularElement(this, mapDict);
        }

        /// <summary>
        /// Deep Cloned copy constructor.
        /// </summary>
        /// <param name="s">Source.</param>
        /// <param name="mapDict">Mapping dictionary.</param>
        private RectangularElement(RectangularElement s, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
        {
            // Both caches are copied too, so a clone returns the same geometry without rebuilding
            // it.
            this.m_outline = (Rectangle2D)DeepCloneable.CopyIfNotNull(s.m_outline, mapDict);
            this.m_cachedShape = (Rectangle2D)DeepCloneable.CopyIfNotNull(s.m_cachedShape, mapDict);
        }
    }
}

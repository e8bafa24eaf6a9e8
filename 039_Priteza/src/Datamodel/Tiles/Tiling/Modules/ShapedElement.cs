/*
 * Holds a free-form tile element. The base geometry comes from the tile's shape data, or from a
 * rectangle the size of the tile, and is normalized. GetShape centers that geometry on its bounds,
 * rotates it by Angle and places it at Position, then caches the result. SetPosition moves the
 * cached shape and outline by the offset from the previous position instead of rebuilding them,
 * and GetOutline grows the shape by half the joint size. Serialization adds only the base geometry
 * and Position to what the base class stores, so the caches are rebuilt after loading.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Datamodel.Tiles.Tiling.Modules
{
    /// <summary>
    /// Module element of free shape
    /// </summary>
    [Serializable]
    public sealed class ShapedElement : ModuleElement
    {
        
        /// <summary>
        /// Last position
        /// </summary>
        private Point2D m_lastPosition = Point2D.NaN;

        /// <summary>
        /// Untransformed base geometry that every rebuild of m_shape starts from; TransformShapes
        /// never translates it.
        /// </summary>
        private Area m_initShape;

        /// <summary>
        /// Shape of <see cref="ShapedElement"/> module
        /// </summary>
        private Area m_shape;

        /// <summary>
        /// Outline of <see cref="ShapedElement"/> module
        /// </summary>
        private Area m_outline;

        #region Construction

        /// <summary>
        /// Initiailizes a new instance of tiling <see cref="ModuleElement"/>
        /// </summary>
        /// <param name="tile"><see cref="Tile"/>.</param>
        /// <param name="tileSize">Available tile size.</param>
        /// <param name="jointSize">Joint size.</param>
        /// <param name="angle">Represent module tile rotation</param>
        /// <param name="position">Module element Position.</param>
        public ShapedElement(Tile tile, SizeF tileSize, double jointSize, int angle, Point2D position) : base(tile, tileSize, jointSize, angle)
        {
            // With tile shape data the area is parsed from it; otherwise it is a rectangle of the
            // tile's width and height at the origin.
            if (tile.TileShape != null)
            {
                InitializeTileShape();
            }
            else
            {
                this.m_initShape = new Area(0, 0, tile.Width, tile.Height);
            }

            // Position is assigned directly rather than through SetPosition, so m_lastPosition
            // stays NaN and IsNewElement returns true until the module normalizes.
            Position = position;
        }

        #endregion

        /// <summary>
        /// Parses the tile shape data into an area and normalizes it; returns early when the tile
        /// has no shape, keeping the previous base geometry. The cached shape and outline are not
        /// cleared here, so InvalidateShape is needed before the new geometry shows.
        /// </summary>
        public void InitializeTileShape()
        {
            if (Tile.TileShape == null) return;
            IndexedShape indexedShape = new IndexedShape();
            indexedShape.FromStringEx(Tile.TileShape.Data);
            m_initShape = indexedShape.GetArea();
            m_initShape.Normalize();
        }

        /// <summary>
        /// Gets or sets position of module element
        /// </summary>
        public Point2D Position { get; private set; }


        /// <summary>
        /// Called during normalize to update shape offset
        /// </summary>
        /// <param name="point">The new offset point</param>
        public void SetPosition(Point2D point)
        {
            // TransformShapes reads m_lastPosition as the old position, so it must run before
            // m_lastPosition is updated.
            Position = point;
            TransformShapes();
            m_lastPosition = Position;
        }

        /// <summary>
        /// Returns <c>true</c> if this element was not yet normalized
        /// </summary>
        /// <returns></returns>
        public bool IsNewElement()
        {
            return m_lastPosition.IsNaN();
        }

        /// <inheritdoc/>
        public override Point2D GetCenterPoint()
        {
            return Position;
        }

        private void TransformShapes()
        {
            // On the first positioning there is no previous point to measure from, so the caches
            // are dropped and GetShape rebuilds them at the new Position.
            if (m_lastPosition.IsNaN())
            {
                m_shape = null;
                m_outline = null;
            }
            else
            {
                // Example: last position (10, 5) and new position (13, 1) give dx = 3 and dy = -4.
                double dx = Position.X - m_lastPosition.X;
                double dy = Position.Y - m_lastPosition.Y;
                if (m_shape != null)
                {
                    m_shape.Translate(dx, dy);
                }
               
                if (m_outline != null)
                {
                    m_outline.Translate(dx, dy);
                }
            }
        }

        /// <summary>
        /// Gets original shape.
        /// </summary>
        /// <returns>Shape.</returns>
        public Area GetInitShapeClone()
        {
            return m_initShape.Clone();
        }
        
        /// <inheritdoc/>
        public override Shape GetShape()
        {
            // A missing or empty base geometry yields null, which GetOutline passes on.
            if (m_initShape == null || m_initShape.IsEmpty()) return null;
            if (m_shape != null)
            {
                return m_shape;
            }
            Area clonedInit = m_initShape.Clone();
            clonedInit.Normalize();
            Rectangle2D bounds = clonedInit.GetBounds();
            // PreConcatenate applies each new step after the earlier ones: shift by half the
            // bounds, rotate by Angle degrees converted to radians, then move to Position.
            // Example: bounds 40 by 20, Angle 90, Position (100, 50); point (0, 0) goes to (-20,
            // -10), rotates to (10, -20), and ends at (110, 30).
            AffineTransform transform = AffineTransform.GetTranslateInstance(- bounds.Width / 2, - bounds.Height / 2);
            transform.PreConcatenate(AffineTransform.GetRotateInstance(Angle * Math.PI / 180d));
            transform.PreConcatenate(AffineTransform.GetTranslateInstance(Position.X, Position.Y));
            clonedInit.Transform(transform);
            m_shape = clonedInit;
            return clonedInit;
        }

        /// <inheritdoc/>
        public override Shape GetShapeWithoutJoints()
        {
            // Free-shaped elements have no joint reduction, so this is the same shape as GetShape.
            return GetShape();
        }
        
        /// <inheritdoc/>
        public override Shape GetOutline() {

            if (m_outline != null)
            {
                return m_outline;
            }
            Shape outlinedShape = GetShape();
            if (outlinedShape == null) return null;

            Area outlinedArea = new Area(outlinedShape);
            // An empty area returns the unscaled shape without caching it.
            if (Area.IsNullOrEmpty(outlinedArea)) return outlinedShape;

            // Grows the shape outward by half the joint size and cleans it; the result stays
            // cached until InvalidateShape, and SetPosition translates it.
            m_outline = ShapeScaler.ScaleShapeProtected(outlinedArea, JointSize / 2, false);
            m_outline = AreaTools.CleanShape(m_outline);
            return m_outline;
        }

        ///<inheritdoc/>
        public override void InvalidateShape()
        {
            // With a cut size set the base geometry is normalized again first; if it is missing,
            // the method returns without clearing the caches.
            if (!CutSize.IsEmpty)
            {
                if (m_initShape == null)
                {
                    return;
                }
                m_initShape.Normalize();
            }
            m_shape = null;
            m_outline = null;
        }

        #region Serialization

        /// <summary>
        /// Initiailizes a new instance of <see cref="ModuleElement"/>
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Serialization context.</param>
        public ShapedElement(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Caches are not restored, and m_lastPosition keeps its NaN initializer, so the loaded
            // element counts as new.
            m_initShape = (Area)info.GetValue("m_initShape", typeof(Area));
            Position = (Point2D)info.GetValue("Position", typeof(Point2D));
        }

        /// <inheritdoc/>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_initShape", m_initShape);
            info.AddValue("Position", Position);
        }
        #endregion

        /// <inheritdoc/>
        protected override DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new ShapedElement(this, mapDict);
        }

        /// <summary>
        /// Deep Cloned copy constructor.
        /// </summary>
        /// <param name="s">Source.</param>
        /// <param name="mapDict">Mapping dictionary.</param>
        private ShapedElement(ShapedElement s, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
        {
            // m_lastPosition is copied with the cached shapes, so the next SetPosition on the
            // clone translates those copies by the correct offset.
            m_outline = (Area)DeepCloneable.CopyIfNotNull(s.m_outline, mapDict);
            m_shape = (Area)DeepCloneable.CopyIfNotNull(s.m_shape, mapDict);
            
            m_initShape = (Area)DeepCloneable.CopyIfNotNull(s.m_initShape, mapDict);
            m_lastPosition = s.m_lastPosition;
            Position = s.Position;
        }

       
    }
}

using System;
using System.Drawing;
using SceneExport;

using GeoRactangle2DPrimitive = Priteza.Geom3D.Gui.Rectangle2DPrimitive;
using VeltaZaRectangle2DEffect = VeltaZa.Rendering.DrawingEffects.Rectangle2DEffect;
using VeltaZaSceneGraph = VeltaZa.Scene.SceneGraph;

namespace VeltaZa.Exporter.PritezaEngine1.Gui
{
    /// <summary>
    /// Represents a rectangle 2D primitive updater.
    /// </summary>
    public class Rectangle2DPrimitiveUpdater : GuiPrimitiveUpdater
    {
        #region fields

        /// <summary>
        /// Primitive which is updated.
        /// </summary>
        private readonly GeoRactangle2DPrimitive rectangle2DPrimitive;

        /// <summary>
        /// Scene graph where the primitive is updated.
        /// </summary>
        private readonly VeltaZaSceneGraph sceneGraph;

        /// <summary>
        /// Reference to the graphical 2D primitive.
        /// </summary>
        private VeltaZaRectangle2DEffect rectangle;

        #endregion

        #region constructor

        /// <summary>
        /// Creates new instance of <see cref="Rectangle2DPrimitiveUpdater"/>  class.
        /// </summary>
        /// <param name="rectangle2DPrimitive">The primitive to be updated.</param>
        /// <param name="sceneGraph">Scene where the primitive is drawn.</param>
        public Rectangle2DPrimitiveUpdater(GeoRactangle2DPrimitive rectangle2DPrimitive, VeltaZaSceneGraph sceneGraph) :
            base(rectangle2DPrimitive)
        {
            this.rectangle2DPrimitive = rectangle2DPrimitive;
            this.sceneGraph = sceneGraph;
        }

        #endregion

        /// <summary>
        /// Unlike the other updaters, this one throws on a second add instead of rebuilding.
        /// </summary>
        public override void AddToScene()
        {
            if (rectangle != null)
            {
                throw new InvalidOperationException("GUI element already added to 3D scene.");
            }

            rectangle = new VeltaZaRectangle2DEffect();
            // Update is called before the effect is added, so it enters the scene already holding
            // the primitive's enabled state and bounds.
            Update();
            sceneGraph.DrawingEffects.Add(rectangle);
        }

        /// <summary>
        /// Changes the existing effect in place, which needs a prior AddToScene; before that or
        /// after removal this does nothing.
        /// </summary>
        public override void Update()
        {
            if (rectangle != null)
            {
                rectangle.Enabled = rectangle2DPrimitive.IsEnabled;
                rectangle.Rectangle = new Rectangle(rectangle2DPrimitive.X, rectangle2DPrimitive.Y,
                    rectangle2DPrimitive.Width, rectangle2DPrimitive.Height);
            }
        }

        /// <summary>
        /// Throws if called without a prior add, so add and remove must be paired.
        /// </summary>
        public override void RemovesFromScene()
        {
            if (rectangle == null)
            {
                throw new InvalidOperationException("GUI element was not added to 3D scene.");
            }

            sceneGraph.DrawingEffects.Remove(rectangle);
            rectangle.Dispose();
            rectangle = null;
        }

        public override bool BelongToPrimitive(IntersectHit hit)
        {
            return rectangle != null && rectangle == ((SceneIntersectHit)hit).Effect;
        }
    }
}

/*
 * Mirrors a colored cone GUI primitive into the scene graph as one cone drawing effect. AddToScene
 * builds that effect from the primitive's current state, but only while the primitive is enabled,
 * and converts its points with ToGalmeRelFloat3RightUpForward. Update rebuilds it by removing and
 * then re-adding. The cone field is the only state these methods share: null means nothing of this
 * primitive is in the scene, and BelongToPrimitive matches picking hits against that reference.
 */
using SceneExport;
using Priteza.Wrapper3D;

using ColorCarrier = System.Drawing.Color;
using GeoColoredCone3DPrimitive = Priteza.Geom3D.Gui.ColoredCone3DPrimitive;
using GeoPoint3DF = Priteza.Geom3D.Point3DF;
using GalmeRelFloat3 = GalmeRel.Float3;
using GalmeRelFloat4 = GalmeRel.Float4;
using VeltaZaCone3DEffect = VeltaZa.Rendering.DrawingEffects.Cone3DEffect;
using VeltaZaIDrawingEffect = VeltaZa.Rendering.DrawingEffects.IDrawingEffect;
using VeltaZaSceneGraph = VeltaZa.Scene.SceneGraph;

namespace VeltaZa.Exporter.PritezaEngine1.Gui
{
    /// <summary>
    /// Represents a colored cone 3D primitive updater.
    /// </summary>
    public class ColoredCone3DPrimitiveUpdater : GuiPrimitiveUpdater
    {
        #region fields

        /// <summary>
        /// The colored cone primitive which is updated.
        /// </summary>
        private readonly GeoColoredCone3DPrimitive coloredCone3DPrimitive;

        /// <summary>
        /// Scene graph where it is updated.
        /// </summary>
        private readonly VeltaZaSceneGraph sceneGraph;

        /// <summary>
        /// Cone graphical object in the scene graph.
        /// </summary>
        private VeltaZaCone3DEffect cone;

        #endregion

        #region constructor

        /// <summary>
        /// Creates new instance of <see cref="ColoredCone3DPrimitiveUpdater"/> class.
        /// </summary>
        /// <param name="coloredCone3DPrimitive"><see cref="ColoredCone3DPrimitive"/>
        /// which should be updated.</param>
        /// <param name="sceneGraph">Scene graph to be updated.</param>
        public ColoredCone3DPrimitiveUpdater(GeoColoredCone3DPrimitive coloredCone3DPrimitive, VeltaZaSceneGraph sceneGraph) : base(coloredCone3DPrimitive)
        {
            this.coloredCone3DPrimitive = coloredCone3DPrimitive;
            this.sceneGraph = sceneGraph;
        }

        #endregion

        public override void AddToScene()
        {
            // A disabled primitive gets no effect, so after Update it is simply absent from the
            // scene rather than present but hidden.
            if (coloredCone3DPrimitive.IsEnabled)
            {
                // Depth testing is the inverse of IsVisibleBehindObjectsInSpace: a cone meant to
                // show through other objects is drawn with the z-buffer off. The segment count is
                // fixed at 128 for every cone, whatever its radius.
                cone = new VeltaZaCone3DEffect(sceneGraph)
                {
                    IsEnabled = coloredCone3DPrimitive.IsEnabled,
                    IsZBufferEnabled = !coloredCone3DPrimitive.IsVisibleBehindObjectsInSpace,
                    ZOrder = coloredCone3DPrimitive.ZOrder,
                    BasePoint = coloredCone3DPrimitive.BasePoint.ToGalmeRelFloat3RightUpForward(),
                    BaseRadius = coloredCone3DPrimitive.BaseRadius,
                    ApexPoint = coloredCone3DPrimitive.ApexPoint.ToGalmeRelFloat3RightUpForward(),
                    Color = coloredCone3DPrimitive.Color.ToGalmeRelFloat4(),
                    NumberSegments = 128
                };

                // The effect is only drawn once it is in DrawingEffects. Until then,
                // RemovesFromScene would try to remove an effect the scene never held.
                sceneGraph.DrawingEffects.Add(cone);
            }
        }

        public override void Update()
        {
            // Removal must come first: AddToScene overwrites the cone field, so re-adding first
            // would leave the old effect in the scene with no reference to remove or dispose it.
            RemovesFromScene();
            AddToScene();
        }

        public override void RemovesFromScene()
        {
            // The null check lets removal run before any add, or twice in a row, without touching
            // the scene.
            if (cone != null)
            {
                sceneGraph.DrawingEffects.Remove(cone);
                cone.Dispose();
                // Clearing the reference keeps BelongToPrimitive from matching a disposed effect
                // and keeps a later removal from disposing it again.
                cone = null;
            }
        }

        public override bool BelongToPrimitive(IntersectHit hit)
        {
            // The null check stops a hit whose Effect is null from matching. The cast throws
            // InvalidCastException if the hit is not a SceneIntersectHit.
            return cone != null && cone == ((SceneIntersectHit)hit).Effect;
        }
    }
}

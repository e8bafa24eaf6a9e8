/*
 * Builds one colored mesh effect from the primitive's geometry, color, rotation axis,
 * camera-facing flag and optional transform, and adds it to the scene graph when the geometry has
 * both coordinates and indexes. The IDs supplied by the factory are resolved to the scene's
 * drawing objects each time the effect is built and handed to it as unoccludable objects.
 * meshEffectAdded records whether the effect is in the scene, RemovesFromScene relies on it, and
 * Update is a removal followed by a rebuild. Picking needs both the primitive's IsPickable flag
 * and a reference match with the effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SceneExport;
using Priteza.Wrapper3D;
using ColorCarrier = System.Drawing.Color;
using GeoGeometryPrimitive = Priteza.Geom3D.Gui.GeometryPrimitive;
using DmMaterial = Priteza.Datamodel.Materials.Material;
using GalmeRelFloat3 = GalmeRel.Float3;
using GalmeRelFloat4 = GalmeRel.Float4;
using VeltaZaColoredMeshEffect = VeltaZa.Rendering.DrawingEffects.ColoredMeshEffect;
using VeltaZaDrawingObject = VeltaZa.Scene.DrawingObject;
using VeltaZaSceneGraph = VeltaZa.Scene.SceneGraph;

namespace VeltaZa.Exporter.PritezaEngine1.Gui
{
    /// <summary>
    /// Represents a geometry primitive updater.
    /// </summary>
    public class GeometryPrimitiveUpdater : GuiPrimitiveUpdater
    {
        #region fields

        /// <summary>
        /// Geometry primitive which is updated.
        /// </summary>
        private readonly GeoGeometryPrimitive geometryPrimitive;

        /// <summary>
        /// Scene graph where the object is displayed.
        /// </summary>
        private readonly VeltaZaSceneGraph sceneGraph;

        /// <summary>
        /// Unoccludable objects.
        /// </summary>
        private readonly IList<int> unoccludableObjectsIDs;

        /// <summary>
        /// Reference to the graphical object.
        /// </summary>
        private VeltaZaColoredMeshEffect meshEffect;

        /// <summary>
        /// Flag denoting whether <see cref="meshEffect"/> has been added to the <see cref="sceneGraph"/>.
        /// </summary>
        private bool meshEffectAdded;

        #endregion

        #region constructor

        /// <summary>
        /// Creates new instance of <see cref="GeometryPrimitiveUpdater"/> class.
        /// </summary>
        /// <param name="geometryPrimitive">Geometry primitive to be updated.</param>
        /// <param name="sceneGraph">Scene where the object is drawn.</param>
        public GeometryPrimitiveUpdater(GeoGeometryPrimitive geometryPrimitive, VeltaZaSceneGraph sceneGraph,
            IList<int> unoccludableObjectsIDs) : base(geometryPrimitive)
        {
            this.geometryPrimitive = geometryPrimitive;
            this.sceneGraph = sceneGraph;
            this.unoccludableObjectsIDs = unoccludableObjectsIDs;
        }

        #endregion

        public override void AddToScene()
        {
            // Null geometry, or an empty coordinate or index list, adds nothing and leaves
            // meshEffectAdded false, so the next removal is skipped. Unlike the cone and line
            // updaters, IsEnabled is not checked here and is only passed on to the effect.
            if (geometryPrimitive.Geometry != null && geometryPrimitive.Geometry.Coords.Count > 0 &&
                geometryPrimitive.Geometry.Indexes.Count > 0)
            {
                // Each int index is cast to uint without a checked context, so index 5 stays 5 and
                // a negative index wraps to a large value.
                uint[] indices = new uint[geometryPrimitive.Geometry.Indexes.Count];

                for (int i = 0; i < indices.Length; i++)
                {
                    indices[i] = (uint)geometryPrimitive.Geometry.Indexes[i];
                }

                // Coordinates are converted one by one with ToGalmeRelFloat3RightUpForward, in the
                // same order, so the indexes still refer to the right points.
                GalmeRelFloat3[] points = new GalmeRelFloat3[geometryPrimitive.Geometry.Coords.Count];

                for (int i = 0; i < geometryPrimitive.Geometry.Coords.Count; i++)
                {
                    points[i] = geometryPrimitive.Geometry.Coords[i].ToGalmeRelFloat3RightUpForward();
                }

                GalmeRelFloat4 color = GalmeRelFloat4.FromArgb(geometryPrimitive.Color.ToArgb());

                // ToArray evaluates the query at once, so the unoccludable set is a snapshot of
                // DrawingObjects at this call. Objects added to the scene later are only picked up
                // on the next Update. Each object is checked with a linear Contains over the ID
                // list.
                meshEffect = new VeltaZaColoredMeshEffect(sceneGraph,
                    VeltaZa.Rendering.DrawingEffects.DrawingEffectKind.Gui, indices, points, color)
                {
                    IsEnabled = geometryPrimitive.IsEnabled,
                    IsZBufferEnabled = !geometryPrimitive.IsVisibleBehindObjectsInSpace,
                    IsFacedToCamera = geometryPrimitive.IsFacedToCamera,
                    RotationAxis = geometryPrimitive.RotationAxis.ToGalmeRelFloat3RightUpForward(),
                    ZOrder = geometryPrimitive.ZOrder,
                    UnoccludableDrawingObjects =
                        (from dro in sceneGraph.DrawingObjects
                         where unoccludableObjectsIDs.Contains(dro.ID)
                         select dro).ToArray()
                };

                // Without a Transform, the effect keeps whatever transform it has by default.
                if (geometryPrimitive.Transform != null)
                {
                    meshEffect.Transform =
                        geometryPrimitive.Transform.BuildMatrix().ToGalmeRelFloat4x4RightUpForward();
                }

                sceneGraph.DrawingEffects.Add(meshEffect);
                // This flag, not meshEffect being non-null, is what tells RemovesFromScene that
                // the effect is in the scene.
                meshEffectAdded = true;
            }
        }

        public override void Update()
        {
            RemovesFromScene();
            AddToScene();
        }

        public override void RemovesFromScene()
        {
            // After a skipped add this is false, so nothing is removed from the scene.
            if (meshEffectAdded)
            {
                sceneGraph.DrawingEffects.Remove(meshEffect);
                meshEffect = null;
                meshEffectAdded = false;
            }
        }

        public override bool BelongToPrimitive(IntersectHit hit)
        {
            // IsPickable is read at hit time, so toggling it takes effect without rebuilding the
            // mesh.
            return geometryPrimitive.IsPickable && meshEffect != null && meshEffect == ((SceneIntersectHit)hit).Effect;
        }
    }
}

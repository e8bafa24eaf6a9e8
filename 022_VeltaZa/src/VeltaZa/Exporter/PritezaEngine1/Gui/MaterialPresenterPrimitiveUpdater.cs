using System.Collections.Generic;
using System.Linq;
using SceneExport;

using DmMaterialPresenterPrimitive = Priteza.Datamodel.Priteza.Geom3D.GUI.MaterialPresenterPrimitive;
using GalmeRelFloat4 = GalmeRel.Float4;
using VeltaZaSceneGraph = VeltaZa.Scene.SceneGraph;
using VeltaZaDrawingObject = VeltaZa.Scene.DrawingObject;
using VeltaZaColoredMeshEffect = VeltaZa.Rendering.DrawingEffects.ColoredMeshEffect;

namespace VeltaZa.Exporter.PritezaEngine1.Gui
{
    /// <summary>
    /// Represents a material presenter primitive updater.
    /// </summary>
    public class MaterialPresenterPrimitiveUpdater : GuiPrimitiveUpdater
    {
        #region fields

        /// <summary>
        /// Primitive which is updated.
        /// </summary>
        private readonly DmMaterialPresenterPrimitive materialPresenterPrimitive;

        /// <summary>
        /// Scene graph where the primitive is updated.
        /// </summary>
        private readonly VeltaZaSceneGraph sceneGraph;

        /// <summary>
        /// The list of IDs of associated objects.
        /// </summary>
        private readonly IList<int> associated3DObjectsIDs;

        /// <summary>
        /// List of 3D graphical elements associated to given primitive.
        /// </summary>
        private readonly List<VeltaZaColoredMeshEffect> meshes = new List<VeltaZaColoredMeshEffect>();

        #endregion

        #region constructor

        /// <summary>
        /// Creates new instance of <see cref="MaterialPresenterPrimitiveUpdater"/> class.
        /// </summary>
        /// <param name="materialPresenterPrimitive">The primitive to be updated.</param>
        /// <param name="sceneGraph">Scene where the primitive is drawn.</param>
        /// <param name="associated3DObjectsIDs">The list of IDs of associated objects.</param>
        public MaterialPresenterPrimitiveUpdater(DmMaterialPresenterPrimitive materialPresenterPrimitive,
            VeltaZaSceneGraph sceneGraph, IList<int> associated3DObjectsIDs) : base(materialPresenterPrimitive)
        {
            this.materialPresenterPrimitive = materialPresenterPrimitive;
            this.sceneGraph = sceneGraph;
            this.associated3DObjectsIDs = associated3DObjectsIDs;
        }

        #endregion

        public override void AddToScene()
        {
            // One highlight mesh is made per drawing object whose ID is in the list, reusing that
            // object's own indices, points and transform so the overlay sits exactly on it.
            foreach (VeltaZaDrawingObject node in sceneGraph.DrawingObjects)
            {
                if (associated3DObjectsIDs.Contains(node.ID))
                {
                    GalmeRelFloat4 color = GalmeRelFloat4.FromArgb(materialPresenterPrimitive.Color.ToArgb());
                    VeltaZaColoredMeshEffect mesh = new VeltaZaColoredMeshEffect(sceneGraph,
                        VeltaZa.Rendering.DrawingEffects.DrawingEffectKind.Gui, node.Indices, node.Points, color)
                    {
                        IsEnabled = materialPresenterPrimitive.IsEnabled,
                        Transform = node.TransformMatrix,
                        IsZBufferEnabled = true,
                        IsFacedToCamera = false,
                        ZOrder = materialPresenterPrimitive.ZOrder
                    };
                    sceneGraph.DrawingEffects.Add(mesh);
                    meshes.Add(mesh);
                }
            }
        }

        public override void Update()
        {
            RemovesFromScene();
            AddToScene();
        }

        public override void RemovesFromScene()
        {
            // The meshes are removed but not disposed; clearing the list keeps a later AddToScene
            // from double-counting them.
            foreach (VeltaZaColoredMeshEffect mesh in meshes)
            {
                sceneGraph.DrawingEffects.Remove(mesh);
            }
            meshes.Clear();
        }

        public override bool BelongToPrimitive(IntersectHit hit)
        {
            // Only the highlight meshes can match, not the original objects they cover.
            return materialPresenterPrimitive.IsPickable && meshes.Any(d => d == ((SceneIntersectHit)hit).Effect);
        }
    }
}

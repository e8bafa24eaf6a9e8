/*
 * Picks the updater class for each GUI primitive by testing its runtime type in a fixed order, and
 * returns false with a null updater for types it does not know. The factory holds one
 * Line3DSharedData for its scene graph and passes it to the colored-lines, colored-circle and
 * bounding-box updaters, so the shared line effects are pooled across all of them. The association
 * callback turns a primitive's associated object into drawing object IDs. Geometry primitives use
 * those IDs as unoccludable objects, and material presenter primitives use them as the objects to
 * overlay.
 */
using System.Collections.Generic;

using GeoGuiPrimitive = Priteza.Geom3D.Gui.GuiPrimitive;
using GeoColoredLines3DPrimitive = Priteza.Geom3D.Gui.ColoredLines3DPrimitive;
using GeoColoredCircle3DPrimitive = Priteza.Geom3D.Gui.ColoredCircle3DPrimitive;
using GeoRactangle2DPrimitive = Priteza.Geom3D.Gui.Rectangle2DPrimitive;
using GeoBoundingBoxPrimitive = Priteza.Geom3D.Gui.BoundingBoxPrimitive;
using GeoBillboardPrimitive = Priteza.Geom3D.Gui.BillboardPrimitive;
using GeoGeometryPrimitive = Priteza.Geom3D.Gui.GeometryPrimitive;
using GeoColoredCone3DPrimitive = Priteza.Geom3D.Gui.ColoredCone3DPrimitive;
using DmAbstractChild = Priteza.Datamodel.Common.AbstractChild;
using DmMaterialPresenterPrimitive = Priteza.Datamodel.Priteza.Geom3D.GUI.MaterialPresenterPrimitive;
using ColorCarrier = System.Drawing.Color;
using VeltaZaSceneGraph = VeltaZa.Scene.SceneGraph;

namespace VeltaZa.Exporter.PritezaEngine1.Gui
{
    /// <summary>
    /// Represents a <see cref="GuiFactory"/> implementation.
    /// </summary>
    public sealed class GuiFactoryImplementation : GuiFactory
    {
        #region fields

        /// <summary>
        /// Callback function for solving object-material associations.
        /// </summary>
        private readonly GetObjectsIdsByAssociatiation getObjectsIdsByAssociatiationCallback;

        /// <summary>
        /// Scene graph where gui is created.
        /// </summary>
        private readonly VeltaZaSceneGraph sceneGraph;

        /// <summary>
        /// Object with shared references to improve the performance.
        /// </summary>
        private readonly Line3DSharedData sharedData;

        #endregion

        #region constructor

        /// <summary>
        /// Creates new instance of <see cref="GuiFactoryImplementation"/> class.
        /// </summary>
        /// <param name="getObjectsIdsByAssociatiationCallback">Callback function for solving object-material associations.</param>
        /// <param name="sceneGraph">Sceme graph where gui is created.</param>
        public GuiFactoryImplementation(GetObjectsIdsByAssociatiation getObjectsIdsByAssociatiationCallback,
            VeltaZaSceneGraph sceneGraph)
        {
            this.getObjectsIdsByAssociatiationCallback = getObjectsIdsByAssociatiationCallback;
            this.sceneGraph = sceneGraph;
            // Created once per factory, so every updater this factory creates shares the same
            // grouped line effects.
            sharedData = new Line3DSharedData(this.sceneGraph);
        }

        #endregion

        protected override bool TryCreateUpdater(GeoGuiPrimitive primitive, out GuiPrimitiveUpdater updater)
        {
            // The first matching type test wins. A primitive type that passes two of these checks
            // gets the updater of the earlier branch, so the order of the branches matters.
            if (primitive is GeoColoredLines3DPrimitive)
            {
                updater = new ColoredLines3DPrimitiveUpdater(sceneGraph, (GeoColoredLines3DPrimitive)primitive,
                    sharedData);
            }
            else if (primitive is GeoColoredCircle3DPrimitive)
            {
                updater = new ColoredCircle3DPrimitiveUpdater((GeoColoredCircle3DPrimitive)primitive, sceneGraph,
                    sharedData);
            }
            else if (primitive is GeoRactangle2DPrimitive)
            {
                updater = new Rectangle2DPrimitiveUpdater((GeoRactangle2DPrimitive)primitive, sceneGraph);
            }
            else if (primitive is GeoBoundingBoxPrimitive)
            {
                // The bounding box updater receives only the shared line data and not the scene
                // graph.
                updater = new BoundingBoxPrimitiveUpdater((GeoBoundingBoxPrimitive)primitive, sharedData);
            }
            else if (primitive is GeoBillboardPrimitive)
            {
                updater = new BillboardPrimitiveUpdater((GeoBillboardPrimitive)primitive, sceneGraph);
            }
            else if (primitive is GeoGeometryPrimitive)
            {
                GeoGeometryPrimitive geometryPrimitive = (GeoGeometryPrimitive)primitive;
                IList<int> unoccludableObjectsIDs;

                // The callback runs only when AssociatedObject is a DmAbstractChild, and it gets a
                // null material. Any other associated object, including null, yields an empty
                // list, so no drawing object is unoccludable.
                if (geometryPrimitive.AssociatedObject is DmAbstractChild)
                {
                    // The ID list is resolved once here, when the updater is created. Later
                    // Updates reuse it and only re-match it against the scene's current drawing
                    // objects.
                    unoccludableObjectsIDs = getObjectsIdsByAssociatiationCallback((DmAbstractChild)geometryPrimitive
                        .AssociatedObject, null);
                }
                else
                {
                    unoccludableObjectsIDs = new List<int>();
                }

                updater = new GeometryPrimitiveUpdater(geometryPrimitive, sceneGraph, unoccludableObjectsIDs);
            }
            else if (primitive is GeoColoredCone3DPrimitive)
            {
                updater = new ColoredCone3DPrimitiveUpdater((GeoColoredCone3DPrimitive)primitive, sceneGraph);
            }
            else if (primitive is DmMaterialPresenterPrimitive)
            {
                DmMaterialPresenterPrimitive materialPresenterPrimitive = (DmMaterialPresenterPrimitive)primitive;
                // Here the callback gets both the associated object and the primitive's Material,
                // and its result picks which scene drawing objects receive a colored overlay mesh.
                IList<int> associated3DObjectsIDs =
                    getObjectsIdsByAssociatiationCallback(materialPresenterPrimitive.AssociatedObject,
                        materialPresenterPrimitive.Material);
                updater = new MaterialPresenterPrimitiveUpdater(materialPresenterPrimitive, sceneGraph,
                    associated3DObjectsIDs);
            }
            else
            {
                // The out parameter must be assigned on every path. A null updater together with
                // false lets the caller skip primitives this factory cannot handle.
                updater = null;
                return false;
            }

            // Every matched branch reaches here with a non-null updater.
            return true;
        }
    }
}

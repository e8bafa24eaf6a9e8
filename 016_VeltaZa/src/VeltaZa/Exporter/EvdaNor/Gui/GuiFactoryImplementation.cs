/*
 * Maps each GUI primitive type to the updater that renders it into the scene. TryCreateUpdater
 * tests the primitive against known types in a fixed order and constructs the matching updater
 * with the shared scene. For any other type it reports false with a null updater. The association
 * callback given at construction is passed on to geometry updaters, and for material presenters it
 * is called right away to resolve object ids.
 */
namespace VeltaZa.Exporter.EvdaNor.Gui;

using System.Collections.Generic;
using ColoredLines3DUpdaters;
using Priteza.Datamodel.Priteza.Geom3D.GUI;
using Priteza.Geom3D.Gui;
using Priteza.JALRILIO.Scene;

public sealed class GuiFactoryImplementation : GuiFactory
{
    private readonly Scene scene;

    /// <summary>
    /// Maps an associated object, and for material presenters also a material, to scene object ids.
    /// </summary>
    private readonly GetObjectsIdsByAssociatiation getObjectsIdsByAssociatiation;

    public GuiFactoryImplementation(Scene scene, GetObjectsIdsByAssociatiation getObjectsIdsByAssociatiationCallback)
    {
        this.scene = scene;
        getObjectsIdsByAssociatiation = getObjectsIdsByAssociatiationCallback;
    }

    protected override bool TryCreateUpdater(GuiPrimitive primitive, out GuiPrimitiveUpdater updater)
    {
        // The type checks run in order and the first match wins, so a primitive deriving from more
        // than one listed type gets the earlier updater.
        if (primitive is ColoredLines3DPrimitive)
        {
            updater = new ColoredLines3DPrimitiveUpdater((ColoredLines3DPrimitive)primitive, this.scene);
        }
        else if (primitive is ColoredCircle3DPrimitive)
        {
            updater = new ColoredCircle3DPrimitiveUpdater((ColoredCircle3DPrimitive)primitive, this.scene);
        }
        else if (primitive is Rectangle2DPrimitive)
        {
            updater = new Rectangle2DPrimitiveUpdater((Rectangle2DPrimitive)primitive, this.scene);
        }
        else if (primitive is BoundingBoxPrimitive)
        {
            updater = new BoundingBoxPrimitiveUpdater((BoundingBoxPrimitive)primitive, this.scene);
        }
        else if (primitive is BillboardPrimitive)
        {
            updater = new BillboardPrimitiveUpdater((BillboardPrimitive)primitive, this.scene);
        }
        else if (primitive is GeometryPrimitive)
        {
            updater = new GeometryPrimitiveUpdater((GeometryPrimitive)primitive, this.getObjectsIdsByAssociatiation, this.scene);
        }
        else if (primitive is ColoredCone3DPrimitive)
        {
            updater = new ColoredCone3DPrimitiveUpdater((ColoredCone3DPrimitive)primitive, this.scene);
        }
        else if (primitive is MaterialPresenterPrimitive)
        {
            MaterialPresenterPrimitive materialPresenterPrimitive = (MaterialPresenterPrimitive)primitive;
            // Object ids are resolved once, at creation, from the primitive's associated object
            // and its material. The updater receives the list, not the callback.
            IList<int> objectIds = this.getObjectsIdsByAssociatiation(((GuiPrimitive)materialPresenterPrimitive).AssociatedObject, materialPresenterPrimitive.Material);
            updater = new MaterialPresenterPrimitiveUpdater((MaterialPresenterPrimitive)primitive, this.scene, objectIds);
        }
        else
        {
            // An unrecognized primitive type yields no updater and a false result.
            updater = null;
            return false;
        }
        return true;
    }
}

/*
 * Builds a front as one plain slab between the back and front segments at height h, using the
 * material from GetFrontMaterial.
 */
namespace FrontShapes;

internal class PlainFrontShapeBuilder : FrontShapeBuilder
{
    public override Priteza.Geom3D.Objects3d.Object3D Build(string databaseID, Priteza.Geom2D.Segment2D back, Priteza.Geom2D.Segment2D front, double h, Priteza.Datamodel.IDM.IDMFrontShape frontShape, Priteza.Framework.Sanitary.IDM.IDMMaterialData mainMaterial)
    {
        Priteza.Framework.Sanitary.IDM.IDMMaterialData material = GetFrontMaterial(databaseID, frontShape, mainMaterial);
        // When there is no glass, main or FF1 material, the helper material data is used instead.
        if (material == null)
        {
            material = Priteza.Framework.Sanitary.IDM.IDMMaterialBuilder.Instance.GetHelperMaterialData();
        }
        return Priteza.Framework.Sanitary.IDM.IDMCarcaseBasicShape.GetGeometryByParallelLines(back, front, material, h);
    }
}

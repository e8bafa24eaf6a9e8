/*
 * Builds an elliptical carcase. It reads b, t and h through GetShapeParameter, makes an ellipse
 * area from b and t, and passes it with the carcase material data and height h to the inherited
 * GetGeometry. The result is wrapped in a group, stored on the object with an empty transformable
 * part list, and returned.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Framework.Sanitary.IDM
{
  public class IDMCarcaseShapeN36 : IDMCarcaseBasicShape
  {
    public override Object3D Build(IDMObject idmObject)
    {
      double lengthB = GetShapeParameter(idmObject, "b");
      double lengthT = GetShapeParameter(idmObject, "t");
      double lengthH = GetShapeParameter(idmObject, "h");

      IDMMaterialData materialData = IDMMaterialBuilder.Instance.GetCarcaseMaterialData(idmObject);

      Area geometry = CreateEllipseArea(lengthB, lengthT);

      Object3D compoundedObject = GetGeometry(materialData, geometry, lengthH);

      Object3DGroup compound3DObject = new Object3DGroup();
      compound3DObject.Children.Add(compoundedObject);


      idmObject.SetTransformableParts(new List<TransformableObject3DPart>());
      idmObject.SetGeometry(compound3DObject);
      return compound3DObject;
    }

    private Area CreateEllipseArea(double w, double h)
    {
      return new Area(new Ellipse2D(0, 0, w, h));
    }
  }
}

/*
 * Builds the 3D body of a carcase with a curved front. In plan it is a trapezoid, b wide along the
 * line y = t and b1 wide along y = 0, and a curve closes it along y = t with its middle at depth
 * t1. Build reads the sizes from the object's shape parameters. It asks GetBaseShape for the solid
 * plan and GetCarcaseShape for the wall band and the front strip, extrudes all three, and stores
 * the group on the object. Both shape methods place the curve's middle point with the nested
 * circle helpers.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Framework.Sanitary.IDM
{
  public class IDMCarcaseShapeN3 : IDMCarcaseBasicShape
  {
    public override Object3D Build(IDMObject idmObject)
    {
      // lengthRadius serves as the depth of the bottom and top plate extrusions.
      int lengthRadius = 5;
      double lengthH = idmObject.BasicProfile.ShapeParameters["h"].Value;
      double lengthB = idmObject.BasicProfile.ShapeParameters["b"].Value;
      double lengthT = idmObject.BasicProfile.ShapeParameters["t"].Value;
      double lengthT1 = idmObject.BasicProfile.ShapeParameters["t1"].Value;
      double lengthB1 = idmObject.BasicProfile.ShapeParameters["b1"].Value;
      double lengthB2 = idmObject.BasicProfile.ShapeParameters["b2"].Value;

      // Both shape methods take the same four sizes, so the plates and the walls share one
      // outline; h enters only as an extrusion depth.
      GeneralPath generalPathBase = GetBaseShape(lengthB1, lengthB, lengthT, lengthT1);
      GeneralPath[] generalPathCarcase = GetCarcaseShape(lengthB1, lengthB, lengthT, lengthT1);

      Object3DGroup compound3DObject = new Object3DGroup();

      List<TransformableObject3DPart> transformableParts = null;
      IDMMaterial material;
      Material mat = IDMMaterialBuilder.Instance.GetKorpusVariationMaterial(idmObject, out material);
      IDMMaterial fmaterial;
      Material fmat = IDMMaterialBuilder.Instance.GetFrontVariationMaterial(idmObject, out fmaterial);
      List<List<Point2D>> ls = new List<List<Point2D>>();

      Object3D compoundedObject = null;
      // Bottom plate: the full plan outline, extruded lengthRadius (5) deep.
      IndexedFaceSet ifs = BaseTool3D.ExtrudeWithCaps(new Area(generalPathBase, 1), lengthRadius);
      compoundedObject = new MaterialObejct3D(mat, ifs);
      compound3DObject.Children.Add(compoundedObject);

      // Walls: outline [0] from GetCarcaseShape, extruded to the full height h.
      ifs = BaseTool3D.ExtrudeWithCaps(new Area(generalPathCarcase[0], 1), lengthH);
      compoundedObject = new MaterialObejct3D(mat, ifs);
      compound3DObject.Children.Add(compoundedObject);

      ifs = BaseTool3D.ExtrudeWithCaps(new Area(generalPathCarcase[1], 1), lengthH);
      // The front strip gets the front variation material instead of the carcase material.
      compoundedObject = new MaterialObejct3D(fmat, ifs);
      compound3DObject.Children.Add(compoundedObject);

      // Top plate: a second extrusion of the plan outline, moved up by h - lengthRadius. For h =
      // 800 the shift is 795, so the 5-deep plate ends at the height the walls reach.
      ifs = BaseTool3D.ExtrudeWithCaps(new Area(generalPathBase, 1), lengthRadius);
      compoundedObject = new MaterialObejct3D(mat, ifs);
      compoundedObject.Transform = Matrix4D.BuildTranslation(0, 0, lengthH - lengthRadius);
      compoundedObject.CompileTransform();
      compound3DObject.Children.Add(compoundedObject);


      // An empty part list is stored, so this shape offers no transformable parts.
      transformableParts = new List<TransformableObject3DPart>();


      idmObject.SetTransformableParts(transformableParts);
      idmObject.SetGeometry(compound3DObject);
      return compound3DObject;
    }

    /// <summary>
    /// Returns the solid plan: from (0,t) down to (startX,0), along y = 0, up to (b,t), then a
    /// curve back to (0,t). Example b = 600, b1 = 400: startX = 100, so the straight part runs
    /// (0,t) → (100,0) → (500,0) → (600,t).
    /// </summary>
    public GeneralPath GetBaseShape(double b1, double b, double t, double t1)
    {
      Line2DCollection lines = new Line2DCollection();

      double startX = (b - b1) / 2;
      Line2D line1 = new Line2D(startX, 0, startX + b1, 0);

      Line2D line2 = new Line2D(0, t, b, t);
      Line2D link1 = new Line2D(line2.GetP1(), line1.GetP1());
      Line2D link2 = new Line2D(line1.GetP2(), line2.GetP2());

      lines.Add(link1);
      lines.Add(line1);
      lines.Add(link2);


      // The circle passes through both ends of y = t and through (b/2, t1), since line1's centre x
      // is startX + b1/2 = b/2. Example b = 600, t = 400, t1 = 450: centre (300, -475), radius
      // 925, and PointOnArc returns (300, 450). With t1 = t the points are collinear: FindCircle
      // returns their midpoint with radius 0, and the middle point becomes (b/2, t), a flat front.
      Point2D _3rd = MathHelper.PointOnArc(MathHelper.FindCircle(line2.GetP1().X, line2.GetP1().Y, line1.GetCenterPoint().X, t1, line2.GetP2().X, line2.GetP2().Y).Item1, line2.GetP1(), line2.GetP2());

      GeneralPath generalPath1 = new GeneralPath(lines, true);
      // The curve starts where link2 ends and stops where link1 starts, which closes the outline.
      generalPath1.CurveTo(link2.GetP2(), _3rd, link1.GetP1());

      return generalPath1;
    }

    /// <summary>
    /// Returns two outlines. [0] is the wall band along both sides and the y = 0 edge. [1] is the
    /// strip outside the curved front. Both rebuild the base-shape geometry, so they line up with
    /// the plates.
    /// </summary>
    public GeneralPath[] GetCarcaseShape(double b1, double b, double t, double t1)
    {
      int fillet = 5;
      Line2DCollection lines = new Line2DCollection();

      double startX = (b - b1) / 2;
      Line2D line1 = new Line2D(startX, 0, startX + b1, 0);

      Line2D line2 = new Line2D(0, t, b, t);
      Line2D link1 = new Line2D(line2.GetP1(), line1.GetP1());
      Line2D link2 = new Line2D(line1.GetP2(), line2.GetP2());
      // Inner back edge: 5 above line1 and first spanning 0..b, then trimmed to the shifted sides.
      // Its literal 5 equals fillet.
      Line2D wall1 = new Line2D(0, line1.GetP1().Y + 5, b, line1.GetP2().Y + 5);

      Line2D enlargedLine1 = link1.GetEnlargedLine(0);
      // Each side is copied and shifted perpendicular to itself by fillet. The copy becomes an
      // inner side edge of the band.
      enlargedLine1.Shift(link1.GetVector(true).Rotate(Math.PI / 2), fillet);

      Line2D enlargedLine2 = link2.GetEnlargedLine(0);
      enlargedLine2.Shift(link2.GetVector(true).Rotate(Math.PI / 2), fillet);


      // sp1 and sp2 are where the line y = 5 crosses the two shifted sides, the band's inner
      // corners.
      Point2D sp1 = Intersection.Lines(wall1.GetP1(), wall1.GetP2(), enlargedLine1.GetP1(), enlargedLine1.GetP2());
      Point2D sp2 = Intersection.Lines(wall1.GetP1(), wall1.GetP2(), enlargedLine2.GetP1(), enlargedLine2.GetP2());

      // Trimming makes the inner back edge and both inner sides meet exactly at those corners.
      wall1.SetP1(sp1);
      wall1.SetP2(sp2);
      enlargedLine1.SetP2(sp1);
      enlargedLine2.SetP1(sp2);

      // The segments trace the outer sides and the y = 0 edge, then cross from (b,t) to the inner
      // right side. They follow the inner right side, the inner back edge and the inner left side,
      // and end back at (0,t).
      lines.Add(link1);
      lines.Add(line1);
      lines.Add(link2);
      lines.Add(new Line2D(link2.GetP2(), enlargedLine2.GetP2()));
      lines.Add(enlargedLine2);
      lines.Add(wall1);
      lines.Add(enlargedLine1);
      lines.Add(new Line2D(link1.GetP1(), enlargedLine1.GetP1()));

      Point2D _3rd = MathHelper.PointOnArc(MathHelper.FindCircle(line2.GetP1().X, line2.GetP1().Y, line1.GetCenterPoint().X, t1, line2.GetP2().X, line2.GetP2().Y).Item1, line2.GetP1(), line2.GetP2());
      // Both sides are enlarged by fillet; their end points bound the outer edge of the front
      // strip.
      Line2D outLine1 = link1.GetEnlargedLine(fillet);
      Line2D outLine2 = link2.GetEnlargedLine(fillet);

      // The path is seeded with a zero-length line at (b,t), the point where the first curve
      // starts.
      GeneralPath generalPath1 = new GeneralPath(new Line2DCollection { new Line2D(link2.GetP2(), link2.GetP2()) }, true);
      generalPath1.CurveTo(link2.GetP2(), _3rd, link1.GetP1());
      generalPath1.LineTo(outLine1.GetP1());
      // The outer curve's middle point is the inner one raised by fillet, so at x = b/2 the strip
      // is fillet deep.
      generalPath1.CurveTo(outLine1.GetP1(), new Point2D(_3rd.X, _3rd.Y + fillet), outLine2.GetP2());
      generalPath1.LineTo(link2.GetP2());
      generalPath1.ClosePath();

      return new GeneralPath[] { lines.ToGeneralPath(true), generalPath1 };
    }

    /// <summary>
    /// Circle helpers for the curved front.
    /// </summary>
    private static class MathHelper
    {
      /// <summary>
      /// Centre and radius of the circle through three points. For points on one line there is no
      /// circle: the midpoint of the first and last point comes back with radius 0.
      /// </summary>
      public static (Point2D center, double radius) FindCircle(double x1, double y1, double x2, double y2, double x3, double y3)
      {
        // d is the circumcentre denominator, four times the triangle's signed area; below 1e-9 the
        // points count as collinear.
        double d = 2.0 * (x1 * (y2 - y3) + x2 * (y3 - y1) + x3 * (y1 - y2));
        if (Math.Abs(d) < 1e-9)
        {
          return (new Point2D((x1 + x3) / 2.0, (y1 + y3) / 2.0), 0.0);
        }
        double s1 = x1 * x1 + y1 * y1;
        double s2 = x2 * x2 + y2 * y2;
        double s3 = x3 * x3 + y3 * y3;
        // Circumcentre from the squared distances s1..s3 to the origin; the radius is then the
        // distance to the first point.
        Point2D center = new Point2D((s1 * (y2 - y3) + s2 * (y3 - y1) + s3 * (y1 - y2)) / d,
                                     (s1 * (x3 - x2) + s2 * (x1 - x3) + s3 * (x2 - x1)) / d);
        return (center, center.Distance(new Point2D(x1, y1)));
      }

      /// <summary>
      /// The point halfway along the shorter arc from p1 to p2 around center (at the distance of
      /// p1). When the centre lies on the chord, the chord midpoint is returned.
      /// </summary>
      public static Point2D PointOnArc(Point2D center, Point2D p1, Point2D p2)
      {
        // The two radius vectors add up along the bisector of their angle, which points to the
        // middle of the shorter arc.
        Vector2D n = (p1 - center) + (p2 - center);
        if (n.IsZero())
        {
          return new Point2D((p1.X + p2.X) / 2.0, (p1.Y + p2.Y) / 2.0);
        }
        n.Normalize();
        return center + n * center.Distance(p1);
      }
    }
  }
}

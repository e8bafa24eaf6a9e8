/*
 * Draws 2D views of sanitary geometry on top of the Graphic2D base: triangle meshes as outlines or
 * translucent fills, connection points as three coloured axis arrows, guide lines, point markers
 * and filled-head arrows. Each mesh method reads Indexes three at a time as one triangle and
 * projects its corners by dropping a coordinate: the XY methods drop Z for a plan view and the XZ
 * methods drop Y for a front view. Point methods size their arrows from a dpi value the caller
 * passes, and every shape ends in the base class's DrawLine, fillPolygon or DrawShape.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.Util;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D.Objects3d;
using Vector3D = Priteza.Geom3D.Vector3D;
using Point2D = Priteza.Geom2D.Point2D;

namespace SanitaryBrowser {
  public class SanitaryGraphicRenderer : Graphic2D {
    public SanitaryGraphicRenderer() {
    }

    /// <summary>
    /// The three edges are drawn as separate lines rather than as one closed path.
    /// </summary>
    public void DrawTriangleOutline( Pen pen , Point2D p0 , Point2D p1 , Point2D p2 ) {
      DrawLine( pen , p0 , p1 );
      DrawLine( pen , p1 , p2 );
      DrawLine( pen , p0 , p2 );
    }
    /// <summary>
    /// The coordinates are narrowed to float for PointF; with only three vertices,
    /// FillMode.Alternate fills the whole triangle.
    /// </summary>
    public void FillTriangle( Brush pen , Point2D p0 , Point2D p1 , Point2D p2 ) {
      PointF _p0 = new PointF( (float)p0.X , (float)p0.Y );
      PointF _p1 = new PointF( (float)p1.X , (float)p1.Y );
      PointF _p2 = new PointF( (float)p2.X , (float)p2.Y );
      PointF[] triangle = new PointF[] { _p0 , _p1 , _p2};
      base.fillPolygon( pen , triangle , FillMode.Alternate );
    }

    public void DrawWireframe( Object3D object3D ) {
      foreach ( Geometry3D source in object3D.GetGeometries() ) {
        // Each step of three indexes is one triangle whose corners are looked up in Coords.
        for ( int i = 0 ; i < source.Indexes.Count ; i += 3 ) {
          Point2D p0 = new Point2D( (float)source.Coords[source.Indexes[i]].X , (float)source.Coords[source.Indexes[i]].Y );
          Point2D p1 = new Point2D( (float)source.Coords[source.Indexes[i + 1]].X , (float)source.Coords[source.Indexes[i + 1]].Y );
          Point2D p2 = new Point2D( (float)source.Coords[source.Indexes[i + 2]].X , (float)source.Coords[source.Indexes[i + 2]].Y );
          DrawTriangleOutline( Pens.Black , p0 , p1 , p2 );
        }
      }
    }

    public void FillFaceSet( IndexedFaceSet set ) {
      // Alpha 50 makes the fill see-through so overlapping faces stay visible; the opaque blue
      // outline is drawn after the fill so it stays on top.
      SolidBrush brush = new SolidBrush( Color.FromArgb( 50 , Color.Blue ) );
      for ( int i = 0 ; i < set.Indexes.Count ; i += 3 ) {
        Point2D p0 = new Point2D( (float)set.Coords[set.Indexes[i]].X , (float)set.Coords[set.Indexes[i]].Y );
        Point2D p1 = new Point2D( (float)set.Coords[set.Indexes[i + 1]].X , (float)set.Coords[set.Indexes[i + 1]].Y );
        Point2D p2 = new Point2D( (float)set.Coords[set.Indexes[i + 2]].X , (float)set.Coords[set.Indexes[i + 2]].Y );
        FillTriangle( brush , p0 , p1 , p2 );
        DrawTriangleOutline( Pens.Blue , p0 , p1 , p2 );
      }
    }

    /// <summary>
    /// Each point gets its own arrow set through DrawPunktXY, sized by the same dpi.
    /// </summary>
    public void DrawPunktCollectionXY( PunktCollection points , double dpi ) {
      foreach ( Punkt punkt in points ) {
        DrawPunktXY( punkt , dpi );
      }
    }

    public void DrawPunktCollectionXZ( PunktCollection points , double dpi ) {
      foreach ( Punkt punkt in points ) {
        DrawPunktXZ( punkt , dpi );
      }
    }

    private void DrawPunktXY( Punkt point , double dpi ) {
      // Dividing by dpi keeps the arrows a fixed size on screen: if CompensateDpi returns 55 and
      // dpi is 2, each arrow spans 27.5 model units.
      double arrowLength = DpiCompensateHelper.CompensateDpi( 55 ) / dpi;


      Point2D point1 = new Point2D( point.Location.X , point.Location.Y );
      Point2D p1 = new Point2D( point1.X + point.OrtZ.X * arrowLength , point1.Y + point.OrtZ.Y * arrowLength );
      Point2D p2 = new Point2D( point1.X + point.OrtX.X * arrowLength , point1.Y + point.OrtX.Y * arrowLength );
      // The third axis is not stored on the point; it is the cross product OrtZ × OrtX, drawn in
      // green.
      Vector3D vector3D = point.OrtZ.VectorProduct( point.OrtX );
      Point2D p3 = new Point2D( point1.X + vector3D.X * arrowLength , point1.Y + vector3D.Y * arrowLength );
      DrawArrow( point1 , p2 , Color.Red );
      DrawArrow( point1 , p3 , Color.Green );
      DrawArrow( point1 , p1 , Color.Blue );
    }

    /// <summary>
    /// y1 and y2 are screen rows that TransformCursorPosition turns into model coordinates; x is
    /// already a model coordinate.
    /// </summary>
    public void DrawVerticalGuide( double x , int y1 , int y2 ) {
      Point2D p1 = TransformCursorPosition( 0.0f , (float)y1 );
      Point2D p2 = TransformCursorPosition( 0.0f , (float)y2 );
      // Overwriting X after the transform puts both ends at model x, so the line is vertical and
      // spans the screen rows y1 to y2.
      p1.X = x;
      p2.X = x;


      DrawLine( Pens.Red , p1 , p2 );
    }

    /// <summary>
    /// The ellipse's bounding box is centred on cp with sides of 2 * radius; the fill uses color,
    /// but the outline is always a 1-pixel green pen.
    /// </summary>
    public void DrawPointMarker( Point2D cp , double radius , Color color ) {
      SolidBrush brush = new SolidBrush( color );
      Shape shape = new Ellipse2D( cp.X - radius , cp.Y - radius , radius * 2.0 , radius * 2.0 );
      Pen pen = new Pen( Color.Green , 1f );
      DrawShape( shape , pen , brush );
    }

  
    /// <summary>
    /// Same triangle walk as DrawWireframe, but each vertex's Z becomes the 2D Y, giving a front
    /// projection.
    /// </summary>
    public void DrawWireframeXZ( Object3D object3D ) {
      foreach ( Geometry3D source in object3D.GetGeometries() ) {
        for ( int i = 0 ; i < source.Indexes.Count ; i += 3 ) {
          Point2D p0 = new Point2D( (float)source.Coords[source.Indexes[i]].X , (float)source.Coords[source.Indexes[i]].Z );
          Point2D p1 = new Point2D( (float)source.Coords[source.Indexes[i + 1]].X , (float)source.Coords[source.Indexes[i + 1]].Z );
          Point2D p2 = new Point2D( (float)source.Coords[source.Indexes[i + 2]].X , (float)source.Coords[source.Indexes[i + 2]].Z );
          DrawTriangleOutline( Pens.Black , p0 , p1 , p2 );
        }
      }
    }
    public void FillFaceSetXZ( IndexedFaceSet set ) {
      SolidBrush brush = new SolidBrush( Color.FromArgb( 50 , Color.Blue ) );
      for ( int i = 0 ; i < set.Indexes.Count ; i += 3 ) {
        Point2D p0 = new Point2D( (float)set.Coords[set.Indexes[i]].X , (float)set.Coords[set.Indexes[i]].Z );
        Point2D p1 = new Point2D( (float)set.Coords[set.Indexes[i + 1]].X , (float)set.Coords[set.Indexes[i + 1]].Z );
        Point2D p2 = new Point2D( (float)set.Coords[set.Indexes[i + 2]].X , (float)set.Coords[set.Indexes[i + 2]].Z );
        FillTriangle( brush , p0 , p1 , p2 );
        DrawTriangleOutline( Pens.Blue , p0 , p1 , p2 );
      }
    }
    /// <summary>
    /// Same three arrows as DrawPunktXY, with each vector's Z standing in for Y.
    /// </summary>
    private void DrawPunktXZ( Punkt point , double dpi ) {
      double arrowLength = DpiCompensateHelper.CompensateDpi( 55 ) / dpi;

      Point2D point2d1 = new Point2D( point.Location.X , point.Location.Z );
      Point2D p1 = new Point2D( point2d1.X + point.OrtZ.X * arrowLength , point2d1.Y + point.OrtZ.Z * arrowLength );
      Point2D p0 = new Point2D( point2d1.X + point.OrtX.X * arrowLength , point2d1.Y + point.OrtX.Z * arrowLength );
      Vector3D vector3D = point.OrtZ.VectorProduct( point.OrtX );
      Point2D p2 = new Point2D( point2d1.X + vector3D.X * arrowLength , point2d1.Y + vector3D.Z * arrowLength );
      DrawArrow( point2d1 , p0 , Color.Red );
      DrawArrow( point2d1 , p2 , Color.Green );
      DrawArrow( point2d1 , p1 , Color.Blue );
    }

    /// <summary>
    /// The shaft is a 3-pixel line to p1, and the head is a filled triangle whose tip is at p1.
    /// </summary>
    public void DrawArrow( Point2D p0 , Point2D p1 , Color color ) {
      Pen pen = new Pen( color , 3f );
      DrawLine( pen , p0 , p1 );
      GeneralPath gp = new GeneralPath();
      gp.MoveTo( p1 );
      double barbRatio = 0.5;
      double angle = 0.3;
      Priteza.Geom2D.Vector2D vector2D1 = new Priteza.Geom2D.Vector2D( p0 , p1 );
      Priteza.Geom2D.Vector2D vector2D2 = new Priteza.Geom2D.Vector2D( p0 , p1 );
      vector2D1.Normal();
      vector2D2.Normal();
      // Each barb is the reversed Normal() vector at half length, turned +0.3 for one barb and
      // -0.3 for the other, so the two sit on either side of the shaft.
      Priteza.Geom2D.Vector2D vector2D3 = ( -vector2D1 * barbRatio ).Rotate( angle );
      Priteza.Geom2D.Vector2D vector2D4 = ( -vector2D2 * barbRatio ).Rotate( -angle );
      gp.LineTo( p1 + vector2D3 );
      gp.LineTo( p1 + vector2D4 );
      gp.ClosePath();
      SolidBrush brush = new SolidBrush( color );
      // A null pen draws the head as a fill only, in the same colour as the shaft.
      DrawShape( gp , (Pen)null , brush );
    }

    /// <summary>
    /// Unlike DrawArrow, the direction is normalised first, so each barb is exactly 4 * scale
    /// long; e.g. scale = 2 gives barbs of length 8.
    /// </summary>
    public void DrawScaledArrow( Point2D p0 , Point2D p1 , double scale , Color color ) {
      Pen pen = new Pen( color , 3f );
      // The head is built on p1 afterwards, so it covers the end of the 3-pixel shaft.
      DrawLine( pen , p0 , p1 );
      GeneralPath gp = new GeneralPath();
      gp.MoveTo( p1 );
      double angle = 0.3;
      Priteza.Geom2D.Vector2D vector2D1 = new Priteza.Geom2D.Vector2D( p0 , p1 );
      Priteza.Geom2D.Vector2D vector2D2 = new Priteza.Geom2D.Vector2D( p0 , p1 );
      vector2D1.Normal();
      vector2D2.Normal();
      vector2D1.Normalize();
      vector2D2.Normalize();
      Priteza.Geom2D.Vector2D vector2D3 = ( ( -vector2D1 * scale ) * 4.0 ).Rotate( angle );
      Priteza.Geom2D.Vector2D vector2D4 = ( ( -vector2D2 * scale ) * 4.0 ).Rotate( -angle );
      gp.LineTo( p1 + vector2D3 );
      gp.LineTo( p1 + vector2D4 );
      gp.ClosePath();
      SolidBrush brush = new SolidBrush( color );
      DrawShape( gp , (Pen)null , brush );
    }
  }
}

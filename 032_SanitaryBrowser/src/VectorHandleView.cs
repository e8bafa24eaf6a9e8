/*
 * Adds two draggable handles over the wireframe: a red marker for a 3D point and a red arrow for a
 * 3D direction, both drawn in the current plane's projection. Mouse down decides from the cursor
 * which handle is grabbed, mouse move rewrites the two in-plane components of the point or vector
 * while keeping the third, and mouse up raises the end events and clears the drag flags. The owner
 * sets values through SetPoint, SetVector or SetPointAndVector, which repaint without raising
 * events; change events come only from dragging.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace SanitaryBrowser
{
  public class VectorHandleView : GeometryView
  {
    private Point3D point;
    private Vector3D vector;
    /// <summary>
    /// Set in OnMouseDown and cleared together in OnMouseUp; both can be true at once when the two
    /// handles overlap under the cursor.
    /// </summary>
    private bool draggingPoint;
    private bool draggingVector;

    /// <summary>
    /// Raised on every mouse move while the point is dragged; the matching end event is raised once
    /// on release.
    /// </summary>
    public event VectorHandleView.PointChangedHandler OnChangePointLocation;

    public event VectorHandleView.PointChangedHandler OnEndChangePointLocation;

    public event VectorHandleView.VectorChangedHandler OnChangeVector;

    public event VectorHandleView.VectorChangedHandler OnEndChangeVector;

    /// <summary>
    /// A fixed DPI-compensated size divided by the current scale, so the handle keeps the same
    /// on-screen size at every zoom.
    /// </summary>
    public double HandleRadius
    {
      get
      {
        return DpiCompensateHelper.CompensateDpi(6) / this.scale;
      }
    }

    /// <summary>
    /// Like HandleRadius, scaled inversely with zoom so the arrow has a constant on-screen length.
    /// </summary>
    public double ArrowLength
    {
      get
      {
        return DpiCompensateHelper.CompensateDpi(100) / this.scale;
      }
    }

    public VectorHandleView()
    {
      // The tool manager supplies ToolEventArgs.CursorPosition, which the mouse handlers compare
      // with the handle positions.
      this.ToolManager = (ToolManager) new DefaultToolManager((Priteza.Framework.UI.View) this, new Tool((ToolManager) null), (Tool) null);
    }

    protected override void DrawFrontLayer()
    {
      base.DrawFrontLayer();
      Point2D position;
      Vector2D direction;
      switch (this.Plane)
      {
        case Alignment.Front:
          position = new Point2D(this.point.X, this.point.Z);
          direction = new Vector2D(this.vector.X, this.vector.Z);
          break;
        case Alignment.Side:
          position = new Point2D(this.point.Y, this.point.Z);
          direction = new Vector2D(this.vector.Y, this.vector.Z);
          break;
        case Alignment.Top:
          position = new Point2D(this.point.X, this.point.Y);
          direction = new Vector2D(this.vector.X, this.vector.Y);
          break;
        default:
          return;
      }
      this.Canvas.DrawPointMarker(position, this.HandleRadius, Color.Red);
      // An in-plane direction shorter than 1 draws only the marker; e.g. vector (0.5, 9, 0.5) in
      // Front gives length about 0.71, so no arrow appears.
      if (direction.Length() < 1.0)
        return;
      // Normalizing makes the arrow span ArrowLength whatever the vector's size.
      direction.Normalize();
      Point2D arrowEnd = new Point2D(position.X + direction.X * this.ArrowLength, position.Y + direction.Y * this.ArrowLength);
      this.Canvas.DrawScaledArrow(position, arrowEnd, this.HandleRadius, Color.Red);
    }

    /// <summary>
    /// Same projection as DrawFrontLayer, giving the center of the point marker.
    /// </summary>
    private Point2D GetPointHandle()
    {
      switch (this.Plane)
      {
        case Alignment.Front:
          return new Point2D(this.point.X, this.point.Z);
        case Alignment.Side:
          return new Point2D(this.point.Y, this.point.Z);
        case Alignment.Top:
          return new Point2D(this.point.X, this.point.Y);
        default:
          return new Point2D();
      }
    }

    /// <summary>
    /// Arrow tip as drawn: point plus the normalized in-plane direction times ArrowLength, matching
    /// arrowEnd in DrawFrontLayer so a press near the tip grabs the vector.
    /// </summary>
    private Point2D GetVectorHandle()
    {
      Vector2D direction;
      switch (this.Plane)
      {
        case Alignment.Front:
          direction = new Vector2D(this.vector.X, this.vector.Z);
          direction.Normalize();
          return new Point2D(this.point.X + direction.X * this.ArrowLength, this.point.Z + direction.Y * this.ArrowLength);
        case Alignment.Side:
          direction = new Vector2D(this.vector.Y, this.vector.Z);
          direction.Normalize();
          return new Point2D(this.point.Y + direction.X * this.ArrowLength, this.point.Z + direction.Y * this.ArrowLength);
        case Alignment.Top:
          direction = new Vector2D(this.vector.X, this.vector.Y);
          direction.Normalize();
          return new Point2D(this.point.X + direction.X * this.ArrowLength, this.point.Y + direction.Y * this.ArrowLength);
        default:
          return new Point2D();
      }
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown(e);
      // A press during an ongoing drag leaves that drag untouched.
      if (this.draggingPoint || this.draggingVector)
        return;
      Point2D cursorPosition = this.ToolManager.ToolEventArgs.CursorPosition;
      Point2D pointHandle = this.GetPointHandle();
      // The point handle uses HandleRadius as tolerance; the vector handle below uses twice that.
      this.draggingPoint = this.IsNear(cursorPosition, pointHandle, this.HandleRadius);
      bool flag = false;
      switch (this.Plane)
      {
        case Alignment.Front:
          flag = this.vector.X == 0.0 && this.vector.Z == 0.0;
          break;
        case Alignment.Side:
          flag = this.vector.Y == 0.0 && this.vector.Z == 0.0;
          break;
        case Alignment.Top:
          flag = this.vector.X == 0.0 && this.vector.Y == 0.0;
          break;
      }
      // A zero in-plane vector draws no arrow, so the vector hit test is skipped and only the
      // point can be grabbed.
      if (flag)
        return;
      Point2D vectorHandle = this.GetVectorHandle();
      this.draggingVector = this.IsNear(cursorPosition, vectorHandle, this.HandleRadius * 2.0);
    }

    /// <summary>
    /// Square hit test: the cursor counts as near when both coordinates lie within tolerance of
    /// center, edges included. With center (0, 0) and tolerance 2, (2, -2) is near and (2.1, 0) is
    /// not.
    /// </summary>
    private bool IsNear(Point2D cursor, Point2D center, double tolerance)
    {
      return center.X + tolerance >= cursor.X && center.X - tolerance <= cursor.X && (center.Y + tolerance >= cursor.Y && center.Y - tolerance <= cursor.Y);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);
      // End events report the final values before the flags are cleared.
      if (this.draggingPoint && this.OnEndChangePointLocation != null)
        this.OnEndChangePointLocation(this.point);
      if (this.draggingVector && this.OnEndChangeVector != null)
        this.OnEndChangeVector(this.vector);
      this.draggingPoint = false;
      this.draggingVector = false;
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove(e);
      if (this.draggingPoint)
      {
        Point2D cursorPosition = this.ToolManager.ToolEventArgs.CursorPosition;
        switch (this.Plane)
        {
          case Alignment.Front:
            // Only the two in-plane coordinates follow the cursor; the hidden axis, Y here, keeps
            // its old value.
            this.point = new Point3D(cursorPosition.X, this.point.Y, cursorPosition.Y);
            break;
          case Alignment.Side:
            this.point = new Point3D(this.point.X, cursorPosition.X, cursorPosition.Y);
            break;
          case Alignment.Top:
            this.point = new Point3D(cursorPosition.X, cursorPosition.Y, this.point.Z);
            break;
        }
        if (this.OnChangePointLocation != null)
          this.OnChangePointLocation(this.point);
        this.Invalidate();
      }
      // When both flags are set, the point has already moved above, so the vector is computed from
      // the new point.
      if (!this.draggingVector)
        return;
      Point2D cursorPosition1 = this.ToolManager.ToolEventArgs.CursorPosition;
      switch (this.Plane)
      {
        case Alignment.Front:
          // The vector becomes cursor minus point in the plane, so its length is that distance,
          // not ArrowLength. Example: point X 1, Z 1 and cursor (4, 5) give vector (3, old Y, 4).
          this.vector = new Vector3D(cursorPosition1.X - this.point.X, this.vector.Y, cursorPosition1.Y - this.point.Z);
          break;
        case Alignment.Side:
          this.vector = new Vector3D(this.vector.X, cursorPosition1.X - this.point.Y, cursorPosition1.Y - this.point.Z);
          break;
        case Alignment.Top:
          this.vector = new Vector3D(cursorPosition1.X - this.point.X, cursorPosition1.Y - this.point.Y, this.vector.Z);
          break;
      }
      if (this.OnChangeVector != null)
        this.OnChangeVector(this.vector);
      this.Invalidate();
    }

    /// <summary>
    /// Replaces the values and repaints without raising any change event.
    /// </summary>
    internal void SetPointAndVector(Point3D newPoint, Vector3D newVector)
    {
      this.point = newPoint;
      this.vector = newVector;
      this.Invalidate();
    }

    internal void SetPoint(Point3D newPoint)
    {
      this.point = newPoint;
      this.Invalidate();
    }

    internal void SetVector(Vector3D newVector)
    {
      this.vector = newVector;
      this.Invalidate();
    }

    public delegate void PointChangedHandler(Point3D point);

    public delegate void VectorChangedHandler(Vector3D vector);
  }
}

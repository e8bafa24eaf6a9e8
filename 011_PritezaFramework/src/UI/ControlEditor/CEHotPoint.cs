/*
 * A drag handle that resizes or moves its parent frame. A press captures the mouse. Each move made
 * while captured turns the cursor's offset from the last recorded point into a new parent
 * rectangle. Normalize decides from the handle's Anchor which edges follow, and it clamps width
 * and height to the parent's MinSizeAbsolute.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Framework.UI.ControlEditor
{
  public class CEHotPoint : Panel
	{
    /// <summary>
    /// Cursor position in handle coordinates, recorded on every move, captured or not.
    /// </summary>
    private Point prev = Point.Empty;

    public CEHotPoint()
		{
		}

    protected override void OnMouseDown( MouseEventArgs e )
    {
      base.OnMouseDown( e );
      this.Capture = true;
    }

    protected override void OnMouseUp( MouseEventArgs e )
    {
      base.OnMouseUp( e );
      this.Capture = false;
    }

    private Point Prev
    {
      get
      {
        return this.prev;
      }
      set
      {
        this.prev = value;
      }
    }

    protected override void OnMouseMove( MouseEventArgs e )
    {
      base.OnMouseMove( e );
      Point pnt = new Point( e.X, e.Y );
      if (this.Capture)
      {
        int changeX = pnt.X - this.Prev.X, changeY = pnt.Y - this.Prev.Y;
        Rectangle bnd = this.Normalize(
          this.Parent.Bounds,
          changeX,
          changeY
        );
        this.Parent.SuspendLayout();
        this.Parent.SetBounds(
          bnd.X,
          bnd.Y,
          bnd.Width,
          bnd.Height
        );
        this.Parent.ResumeLayout();
        // The handle travels with the edge it drags, so the grab point stays under the cursor.
        // Resetting to the old point keeps the next delta measured from it: grabbing at (3,3) and
        // moving to (8,3) widens the parent by 5, and Prev stays (3,3).
        pnt.X -= changeX;
        pnt.Y -= changeY;
      }
      this.Prev = pnt;
    }

    private CEControl ParentControl
    {
      get
      {
        // The cast throws InvalidCastException if the handle sits in any other parent type.
        return (CEControl)this.Parent;
      }
    }

    internal int MinSize
    {
      get
      {
        return this.ParentControl.MinSizeAbsolute;
      }
    }

    /// <summary>
    /// A right handle at width 100, with MinSize 26 and changeX -90, gives 100-90, which is below
    /// 26, so changeX becomes -74 and the width ends at 26. A left handle given +90 in the same
    /// spot moves X by 74 instead.
    /// </summary>
    private Rectangle Normalize( Rectangle rect, int changeX, int changeY )
    {
      if ((this.Anchor & AnchorStyles.Left) == AnchorStyles.Left)
      {
        // A left handle stops at the minimum width so the right edge stays put; the center handle
        // (also anchored right) moves X by the full delta.
        if (rect.Width - changeX < this.MinSize && (this.Anchor & AnchorStyles.Right) != AnchorStyles.Right)
        {
          changeX = rect.Width - this.MinSize;
        }
        rect.X += changeX;
        rect.Width -= changeX;
      }
      if ((this.Anchor & AnchorStyles.Top) == AnchorStyles.Top)
      {
        if (rect.Height - changeY < this.MinSize && (this.Anchor & AnchorStyles.Bottom) != AnchorStyles.Bottom)
        {
          changeY = rect.Height - this.MinSize;
        }
        rect.Y += changeY;
        rect.Height -= changeY;
      }
      if ((this.Anchor & AnchorStyles.Right) == AnchorStyles.Right)
      {
        if (rect.Width + changeX < this.MinSize)
        {
          changeX = this.MinSize - rect.Width;
        }
        rect.Width += changeX;
      }
      if ((this.Anchor & AnchorStyles.Bottom) == AnchorStyles.Bottom)
      {
        if (rect.Height + changeY < this.MinSize)
        {
          changeY = this.MinSize - rect.Height;
        }
        rect.Height += changeY;
      }
      return rect;
    }
  }
}

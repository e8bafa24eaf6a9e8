/*
 * Puts a single control into edit mode by swapping it, in its parent, for a resize frame, and
 * later swaps it back. The frame is created lazily on first access of ParentControl and then
 * reused. The frame's Move and Resize both raise this class's Move event. Edit and Apply must
 * alternate, because the frame having a parent is what marks an edit in progress.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Framework.UI.ControlEditor
{
  public class ControlEditor
  {
    private CEControl m_ctrlEditor;
    public ControlEditor()
    {
    }

    private CEControl ParentControl
    {
      get
      {
        // Any member that reads this property, IsEditing and GetBounds included, creates the frame
        // and hooks its events on first use.
        if (this.m_ctrlEditor == null)
        {
          this.m_ctrlEditor = new CEControl();
          this.ParentControl.Move += new EventHandler( m_ctrlEditor_Move );
          this.ParentControl.Resize += new EventHandler( m_ctrlEditor_Resize );
        }
        return this.m_ctrlEditor;
      }
    }

    public event EventHandler Move;

    public void Edit( Control control )
    {
      if (control.Parent == null)
      {
        throw new ArgumentException( "Specified control has not parent" );
      }
      this.Edit( control, control.Parent );
    }
    public void Edit( Control control, Control parent )
    {
      if (this.ParentControl.Parent != null)
      {
        throw new InvalidOperationException( "Other control is editing. Apply it before" );
      }
      if (parent == null)
      {
        throw new ArgumentNullException( "parent == null" );
      }
      parent.SuspendLayout();
      Rectangle ctrlRect = control.Bounds;
      int hotPointSize = this.ParentControl.HotPointSize;
      // The frame grows by one handle width on every side so the inner panel lands on the
      // control's old bounds: a 100x40 control at (50,20) with 8-pixel handles gives a 116x56
      // frame at (42,12).
      this.ParentControl.SetBounds(
        ctrlRect.X - hotPointSize,
        ctrlRect.Y - hotPointSize,
        ctrlRect.Width + hotPointSize * 2,
        ctrlRect.Height + hotPointSize * 2
      );
      parent.Controls.Remove( control );
      // Fill lets the control follow the panel while the frame is dragged.
      control.Dock = DockStyle.Fill;
      this.ParentControl.SetControl( control );
      parent.Controls.Add( this.ParentControl );
      this.ParentControl.BringToFront();
      // This is half the control's size measured from the frame's top-left corner; in the example
      // the cursor goes to frame point (50,20).
      Point newCurPnt = new Point(
        ctrlRect.Width / 2,
        ctrlRect.Height / 2
      );
      Cursor.Position = this.ParentControl.PointToScreen( newCurPnt );
      parent.ResumeLayout();
      control.Focus();
    }

    public void Apply()
    {
      Control parentControl = this.ParentControl.Parent;
      if (parentControl == null)
      {
        throw new InvalidOperationException( "Parent control == null" );
      }
      parentControl.SuspendLayout();
      Control control = this.ParentControl.RemoveControl();
      parentControl.Controls.Remove( this.ParentControl );
      // Bounds still hold the frame's last position after it is removed from the parent.
      Rectangle ctrlRect = this.ParentControl.Bounds;
      int hotPointSize = this.ParentControl.HotPointSize;
      control.Dock = DockStyle.None;
      // Reverses the growth applied in Edit, so a frame left at 116x56 gives the control back at
      // 100x40.
      control.SetBounds(
        ctrlRect.X + hotPointSize,
        ctrlRect.Y + hotPointSize,
        ctrlRect.Width - hotPointSize * 2,
        ctrlRect.Height - hotPointSize * 2
      );
      parentControl.Controls.Add( control );
      parentControl.ResumeLayout();
    }

    public Rectangle GetBounds()
    {
      return this.ParentControl.Bounds;
    }

    public bool IsEditing
    {
      get
      {
        return this.ParentControl.Parent != null;
      }
    }

    public bool Capture
    {
      get
      {
        // Only the frame's direct children, the handles, are checked here; the hosted control sits
        // deeper, inside the panel.
        foreach (Control ctrl in this.ParentControl.Controls)
        {
          if (ctrl.Capture)
          {
            return true;
          }
        }
        return this.ParentControl.Capture;
      }
    }


    private void RaiseMove()
    {
      if (this.Move != null)
      {
        this.Move( this, EventArgs.Empty );
      }
    }

    private void m_ctrlEditor_Move( object sender, EventArgs e )
    {
      this.RaiseMove();
    }

    private void m_ctrlEditor_Resize( object sender, EventArgs e )
    {
      this.RaiseMove();
    }
  }
}

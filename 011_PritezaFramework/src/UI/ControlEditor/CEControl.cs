/*
 * Turns one hosted control into a resizable frame. A full-size, hatched center handle sits behind
 * eight small square handles at the corners and edge midpoints. An inner panel, inset by the
 * handle size, holds the hosted control. HotPointSize reads the top-left handle's width, and
 * setting it moves every handle and the panel to match. MinSizeAbsolute adds two handle widths to
 * MinSize, and the handles clamp their drags against that total.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Priteza.Framework.UI.ControlEditor
{
  /// <summary>
  /// Control for editing other control size
  /// </summary>
  public class CEControl : UserControl
  {
    private CEHotPoint m_hotPointTopLeft;
    private CEHotPoint m_hotPointTopRight;
    private CEHotPoint m_hotPointBottomRight;
    private CEHotPoint m_hotPointBottomLeft;
    private CEHotPoint m_hotPointTop;
    private CEHotPoint m_hotPointBottom;
    private CEHotPoint m_hotPointLeft;
    private CEHotPoint m_hotPointRight;
    private CEHotPoint m_hotPointCenter;
    private Panel m_panelContainer;
    private System.ComponentModel.Container components;
    /// <summary>
    /// Minimum extent in pixels of the inner area; the handles reach it through MinSizeAbsolute.
    /// </summary>
    private int minSize = 10;

    public CEControl()
    {
      this.InitializeComponent();
    }

    protected override void Dispose( bool disposing )
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }
    #region ComponentDesigner generated code
    private void InitializeComponent()
    {
      this.m_hotPointTopLeft = new CEHotPoint();
      this.m_hotPointTopRight = new CEHotPoint();
      this.m_hotPointBottomRight = new CEHotPoint();
      this.m_hotPointBottomLeft = new CEHotPoint();
      this.m_hotPointTop = new CEHotPoint();
      this.m_hotPointBottom = new CEHotPoint();
      this.m_hotPointLeft = new CEHotPoint();
      this.m_hotPointRight = new CEHotPoint();
      this.m_hotPointCenter = new CEHotPoint();
      this.m_panelContainer = new System.Windows.Forms.Panel();
      this.m_hotPointCenter.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_hotPointTopLeft
      // 
      this.m_hotPointTopLeft.BackColor = System.Drawing.Color.White;
      this.m_hotPointTopLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.m_hotPointTopLeft.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
      this.m_hotPointTopLeft.Location = new System.Drawing.Point(0, 0);
      this.m_hotPointTopLeft.Name = "m_hotPointTopLeft";
      this.m_hotPointTopLeft.Size = new System.Drawing.Size(8, 8);
      this.m_hotPointTopLeft.TabIndex = 0;
      // 
      // m_hotPointTopRight
      // 
      this.m_hotPointTopRight.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.m_hotPointTopRight.BackColor = System.Drawing.Color.White;
      this.m_hotPointTopRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.m_hotPointTopRight.Cursor = System.Windows.Forms.Cursors.SizeNESW;
      this.m_hotPointTopRight.Location = new System.Drawing.Point(208, 0);
      this.m_hotPointTopRight.Name = "m_hotPointTopRight";
      this.m_hotPointTopRight.Size = new System.Drawing.Size(8, 8);
      this.m_hotPointTopRight.TabIndex = 1;
      // 
      // m_hotPointBottomRight
      // 
      this.m_hotPointBottomRight.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.m_hotPointBottomRight.BackColor = System.Drawing.Color.White;
      this.m_hotPointBottomRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.m_hotPointBottomRight.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
      this.m_hotPointBottomRight.Location = new System.Drawing.Point(208, 152);
      this.m_hotPointBottomRight.Name = "m_hotPointBottomRight";
      this.m_hotPointBottomRight.Size = new System.Drawing.Size(8, 8);
      this.m_hotPointBottomRight.TabIndex = 2;
      // 
      // m_hotPointBottomLeft
      // 
      this.m_hotPointBottomLeft.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      this.m_hotPointBottomLeft.BackColor = System.Drawing.Color.White;
      this.m_hotPointBottomLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.m_hotPointBottomLeft.Cursor = System.Windows.Forms.Cursors.SizeNESW;
      this.m_hotPointBottomLeft.Location = new System.Drawing.Point(0, 152);
      this.m_hotPointBottomLeft.Name = "m_hotPointBottomLeft";
      this.m_hotPointBottomLeft.Size = new System.Drawing.Size(8, 8);
      this.m_hotPointBottomLeft.TabIndex = 3;
      // 
      // m_hotPointTop
      // 
      this.m_hotPointTop.Anchor = System.Windows.Forms.AnchorStyles.Top;
      this.m_hotPointTop.BackColor = System.Drawing.Color.White;
      this.m_hotPointTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.m_hotPointTop.Cursor = System.Windows.Forms.Cursors.SizeNS;
      this.m_hotPointTop.Location = new System.Drawing.Point(104, 0);
      this.m_hotPointTop.Name = "m_hotPointTop";
      this.m_hotPointTop.Size = new System.Drawing.Size(8, 8);
      this.m_hotPointTop.TabIndex = 4;
          // 
      // m_hotPointBottom
      // 
      this.m_hotPointBottom.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.m_hotPointBottom.BackColor = System.Drawing.Color.White;
      this.m_hotPointBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.m_hotPointBottom.Cursor = System.Windows.Forms.Cursors.SizeNS;
      this.m_hotPointBottom.Location = new System.Drawing.Point(104, 152);
      this.m_hotPointBottom.Name = "m_hotPointBottom";
      this.m_hotPointBottom.Size = new System.Drawing.Size(8, 8);
      this.m_hotPointBottom.TabIndex = 5;
      // 
      // m_hotPointLeft
      // 
      this.m_hotPointLeft.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.m_hotPointLeft.BackColor = System.Drawing.Color.White;
      this.m_hotPointLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.m_hotPointLeft.Cursor = System.Windows.Forms.Cursors.SizeWE;
      this.m_hotPointLeft.Location = new System.Drawing.Point(0, 76);
      this.m_hotPointLeft.Name = "m_hotPointLeft";
      this.m_hotPointLeft.Size = new System.Drawing.Size(8, 8);
      this.m_hotPointLeft.TabIndex = 6;
      // 
      // m_hotPointRight
      // 
      this.m_hotPointRight.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.m_hotPointRight.BackColor = System.Drawing.Color.White;
      this.m_hotPointRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.m_hotPointRight.Cursor = System.Windows.Forms.Cursors.SizeWE;
      this.m_hotPointRight.Location = new System.Drawing.Point(208, 76);
      this.m_hotPointRight.Name = "m_hotPointRight";
      this.m_hotPointRight.Size = new System.Drawing.Size(8, 8);
      this.m_hotPointRight.TabIndex = 7;
      // 
      // m_hotPointCenter
      // 
      this.m_hotPointCenter.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.m_hotPointCenter.BackColor = System.Drawing.Color.White;
      this.m_hotPointCenter.Controls.Add(this.m_panelContainer);
      this.m_hotPointCenter.Cursor = System.Windows.Forms.Cursors.SizeAll;
      this.m_hotPointCenter.Location = new System.Drawing.Point(0, 0);
      this.m_hotPointCenter.Name = "m_hotPointCenter";
      this.m_hotPointCenter.Size = new System.Drawing.Size(216, 160);
      this.m_hotPointCenter.TabIndex = 8;
      this.m_hotPointCenter.Paint += new System.Windows.Forms.PaintEventHandler(this.m_hotPointCenter_Paint);
      // 
      // m_panelContainer
      // 
      this.m_panelContainer.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.m_panelContainer.Cursor = System.Windows.Forms.Cursors.Default;
      this.m_panelContainer.Location = new System.Drawing.Point(8, 8);
      this.m_panelContainer.Name = "m_panelContainer";
      this.m_panelContainer.Size = new System.Drawing.Size(200, 144);
      this.m_panelContainer.TabIndex = 0;
      // 
      // CEControl
      // 
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.m_hotPointRight);
      this.Controls.Add(this.m_hotPointLeft);
      this.Controls.Add(this.m_hotPointBottom);
      this.Controls.Add(this.m_hotPointTop);
      this.Controls.Add(this.m_hotPointBottomLeft);
      this.Controls.Add(this.m_hotPointBottomRight);
      this.Controls.Add(this.m_hotPointTopRight);
      this.Controls.Add(this.m_hotPointTopLeft);
      this.Controls.Add(this.m_hotPointCenter);
      this.Name = "XControl";
      this.Size = new System.Drawing.Size(216, 160);
      this.m_hotPointCenter.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion
    public int HotPointSize
    {
      get
      {
        return this.m_hotPointTopLeft.Width;
      }
      set
      {
        this.SetPointSize( value );
      }
    }
    /// <summary>
    /// Holds the eight edge and corner handles but not the center one, which SetPointSize stretches
    /// over the whole control separately.
    /// </summary>
    private ICollection GetHotPoints()
    {
      return new ArrayList()
      {
        this.m_hotPointTopLeft,
        this.m_hotPointTopRight,
        this.m_hotPointBottomRight,
        this.m_hotPointBottomLeft,
        this.m_hotPointTop,
        this.m_hotPointBottom,
        this.m_hotPointLeft,
        this.m_hotPointRight
      };
    }
    private void SetPointSize( int v )
    {
      // This must be computed before any bounds change, because HotPointSize reads the current
      // top-left handle width; going from 8 to 12 gives -4.
      int distance = this.HotPointSize - v;
      foreach (Control point in this.GetHotPoints())
      {
        Rectangle pRect = point.Bounds;
        // Handles not anchored left keep their right edge: with distance -4 the top-right handle
        // moves from X 208 to 204 and, at width 12, still ends at 216. Handles not anchored top
        // keep their bottom edge the same way.
        if ((point.Anchor & AnchorStyles.Left) != AnchorStyles.Left)
        {
          pRect.X += distance;
        }
        if ((point.Anchor & AnchorStyles.Top) != AnchorStyles.Top)
        {
          pRect.Y += distance;
        }
        pRect.Width = v;
        pRect.Height = v;
        point.SetBounds( pRect.X, pRect.Y, v, v );
      }
      this.m_hotPointCenter.SetBounds( 0, 0, this.Width, this.Height );
      // The panel is inset by the new size on every side, so with 12 on a 216x160 control it
      // becomes 192x136 at (12,12).
      this.m_panelContainer.SetBounds( v, v, this.Width - v * 2, this.Height - v * 2 );
    }
    /// <summary>
    /// Left empty so the background is never erased; the center handle paints the whole surface
    /// instead.
    /// </summary>
    protected override void OnPaintBackground( PaintEventArgs pevent )
    {
    }
    /// <summary>
    /// Fills with a gray-on-white 25 percent hatch; only the ring between the inner panel and the
    /// outer edge stays visible.
    /// </summary>
    private void m_hotPointCenter_Paint( object sender, PaintEventArgs e )
    {
      Brush br = new System.Drawing.Drawing2D.HatchBrush(
        System.Drawing.Drawing2D.HatchStyle.Percent25,
        Color.Gray,
        Color.White
      );
      e.Graphics.FillRectangle(
        br,
        this.ClientRectangle
      );
      br.Dispose();
    }

    public int MinSize
    {
      get
      {
        return this.minSize;
      }
      set
      {
        this.minSize = value;
      }
    }
    internal int MinSizeAbsolute
    {
      get
      {
        // With the default 10 and 8-pixel handles this is 26.
        return this.MinSize + this.m_hotPointTopLeft.Width * 2;
      }
    }

    public BorderStyle BorderStyle
    {
      get
      {
        return this.m_panelContainer.BorderStyle;
      }
      set
      {
        this.m_panelContainer.BorderStyle = value;
      }
    }

    public void SetControl( Control control )
    {
      this.m_panelContainer.Controls.Add( control );
    }
    /// <summary>
    /// Returns the panel's first child and empties the panel; throws when nothing is hosted.
    /// </summary>
    public Control RemoveControl()
    {
      if (this.m_panelContainer.Controls.Count == 0)
      {
        throw new InvalidOperationException( "There are no controls inside" );
      }
      Control result = this.m_panelContainer.Controls[0];
      this.m_panelContainer.Controls.Clear();
      return result;
    }
    protected override void OnResize( EventArgs e )
    {
      base.OnResize( e );
      // Forces pending repaints right away, so the frame redraws while it is being dragged.
      this.Update();
    }
  }
}

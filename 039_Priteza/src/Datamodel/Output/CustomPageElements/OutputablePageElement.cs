/*
 * Base for elements placed on a custom output page. It keeps a location, a rotation angle,
 * separate X and Y scales and the element's unscaled bounds, and derives size, shape and a drawing
 * transform from them. Scales are clamped so that the shorter side is at least 5 units once
 * scaled. Changing a scale or the original bounds clears the subclass's cached preview. The
 * companion collection invalidates updater entries when a page's selection or current element
 * changes.
 */
namespace Priteza.Datamodel.Output.CustomPageElements
{
  using System;
  using System.Runtime.Serialization;

  using Common;

  using Document;

  using Geom2D;
  using Geom2D.Shapes;

  /// <summary>
  /// Abstract output page element
  /// </summary>
  [Serializable]
  public abstract class OutputablePageElement : AbstractChild, IOutputableElement
  {
    #region Fields
    /// <summary>
    /// Location
    /// </summary>
    private Point2D m_location = Point2D.Zero;

    /// <summary>
    /// Angle
    /// </summary>
    private double m_angle;

    /// <summary>
    /// Scale for X axes
    /// </summary>
    private double m_scaleX = double.NaN;

    /// <summary>
    /// Scale for Y axes
    /// </summary>
    private double m_scaleY = double.NaN;

    /// <summary>
    /// Original bounds for element.
    /// </summary>
    private Rectangle2D m_originalBounds;
    #endregion
    
    /// <summary>
    /// Cached preview image. Can be safely
    /// cleared when recreating it is not important.
    /// </summary>
    public abstract System.Drawing.Image Preview { get; set; }

    /// <summary>
    /// The given location is taken as the desired centre and converted to the top-left corner of
    /// the scaled bounds. For bounds 100x50, scale 2 and location (300, 200), the rectangle is
    /// scaled to 200x100 and shifted by (-100+300, -50+200), so the stored location is (200, 150).
    /// </summary>
    protected OutputablePageElement(Point2D location, Rectangle2D originalBounds, double scaleX, double scaleY)
    {
      // init original bounds
      this.m_originalBounds = originalBounds;

      // init scale
      Rectangle2D locationRectangle = originalBounds.Clone();
      // Moving the copy to the origin discards the bounds' own position; only width and height
      // feed the location.
      locationRectangle.Translate(-locationRectangle.X, -locationRectangle.Y);

      // MinScale reads OriginalBounds, so the bounds field must already be set; bounds 100x50 give
      // a minimum of 5/50 = 0.1. Fields are assigned directly, not through the setters, so no
      // preview reset runs during construction.
      scaleX = Math.Max(scaleX, this.MinScale);
      scaleY = Math.Max(scaleY, this.MinScale);

      locationRectangle.Width *= scaleX;
      locationRectangle.Height *= scaleY;

      locationRectangle.Translate(-locationRectangle.Width / 2 + location.X, -locationRectangle.Height / 2 + location.Y);

      this.m_location = new Point2D(locationRectangle.X, locationRectangle.Y);

      this.m_scaleX = scaleX;
      this.m_scaleY = scaleY;
    }

    protected OutputablePageElement(Point2D location, Rectangle2D originalBounds, double scale)
      : this(location, originalBounds, scale, scale)
    {
    }
    
    /// <summary>
    /// Angle
    /// </summary>
    public double Angle
    {
      get
      {
        return this.m_angle;
      }

      set
      {
        this.m_angle = value;
      }
    }
    
    /// <summary>
    /// Virtual: LabelPageElement redirects it to its label, and the m_location field is then not
    /// used.
    /// </summary>
    public virtual Point2D Location
    {
      get
      {
        return this.m_location;
      }
      set
      {
        this.m_location = value;
      }
    }

    public virtual double ScaleX
    {
      get
      {
        return this.m_scaleX;
      }

      set
      {
        // A change of more than 0.001 drops the cached preview through the subclass setter. The
        // comparison uses the value before clamping.
        if (Math.Abs(value - this.m_scaleX) > 0.001)
        {
          this.Preview = null;
        }

        if (value < this.MinScale)
        {
          value = this.MinScale;
        }
        
        this.m_scaleX = value;
      }
    }

    public double MinScale
    {
      get
      {
        // Five divided by the shorter original side, so that side is at least 5 units once scaled;
        // bounds 20x40 give 0.25. A zero-length side gives positive infinity.
        return 5 / Math.Min(this.OriginalBounds.Width, this.OriginalBounds.Height);
      }
    }

    public virtual double ScaleY
    {
      get
      {
        return this.m_scaleY;
      }

      set
      {
        if (Math.Abs(value - this.m_scaleY) > 0.001)
        {
          this.Preview = null;
        }

        if (value < this.MinScale)
        {
          value = this.MinScale;
        }
        
        this.m_scaleY = value;
      }
    }

    public void SetScale(double scale)
    {
      // Each axis goes through its own setter, so both axes clamp and may clear the preview, and a
      // subclass override of ScaleX runs as well.
      this.ScaleX = scale;
      this.ScaleY = scale;
    }

    public double Width
    {
      get
      {
        return this.OriginalBounds.Width * this.ScaleX;
      }
    }

    public double Height
    {
      get
      {
        return this.OriginalBounds.Height * this.ScaleY;
      }
    }

    public Rectangle2D Shape
    {
      get
      {
        // The rectangle starts at the origin with the scaled size; position and rotation come from
        // GetTransformMartix.
        return new Rectangle2D(0, 0, this.Width, this.Height);
      }
    }

    /// <summary>
    /// Bounds in original size.
    /// </summary>
    public virtual Rectangle2D OriginalBounds
    {
      get
      {
        return this.m_originalBounds;
      }

      set
      {
        this.m_originalBounds = value;
        this.Preview = null;
      }
    }

    /// <summary>
    /// A null parent gives null; a parent of another type throws InvalidCastException.
    /// </summary>
    public CustomOutputPage Page
    {
      get
      {
        return (CustomOutputPage)this.Parent;
      }
    }

    #region Methods
    /// <summary>
    /// Return the transformation matrix, which can be used to draw the entity.
    /// </summary>
    /// <returns>transformation matrix</returns>
    public AffineTransform GetTransformMartix()
    {
      AffineTransform transformMatrix = new AffineTransform();
      transformMatrix.Translate(this.Location.X, this.Location.Y);
      // Angle is stored in degrees and converted to radians here.
      transformMatrix.Rotate(this.Angle * Math.PI / 180);

      return transformMatrix;
    }

    /// <summary>
    /// Clean any cache generated for fast drawing.
    /// </summary>
    public virtual void CleanData()
    {
      if (this.Preview != null)
      {
        // Disposes the image returned by Preview, then assigns null; what that assignment does
        // depends on the subclass override.
        this.Preview.Dispose();
      }
      this.Preview = null;
    }
    #endregion

    #region Serialization

    /// <summary>
    /// Serializes the specified info.
    /// </summary>
    /// <param name="info">The info.</param>
    /// <param name="context">The context.</param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);

      info.AddValue("m_angle", this.m_angle);
      info.AddValue("m_location", this.m_location);
      info.AddValue("m_scaleX", this.m_scaleX);
      info.AddValue("m_scaleY", this.m_scaleY);

      info.AddValue("m_originalBounds", this.m_originalBounds);
    }

    /// <summary>
    /// Boxed ctor.
    /// </summary>
    /// <param name="info">The info.</param>
    /// <param name="context">The context.</param>
    protected OutputablePageElement(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      // Reads use strict getters, so every entry written by GetObjectData must be present.
      this.m_angle = info.GetDouble("m_angle");
      this.m_location = (Point2D)info.GetValue("m_location", typeof(Point2D));
      this.m_scaleX = info.GetDouble("m_scaleX");
      this.m_scaleY = info.GetDouble("m_scaleY");
      this.m_originalBounds = (Rectangle2D)info.GetValue("m_originalBounds", typeof(Rectangle2D));
    }
    #endregion
  }

  /// <summary>
  /// Collection of <see cref="OutputablePageElement"/>
  /// </summary>
  [Serializable]
  public sealed class OutputablePageElementCollection : MultiselectCollection<OutputablePageElement>
  {
    public OutputablePageElementCollection()
    {
    }

    /// <summary>
    /// Ctor.
    /// </summary>
    /// <param name="page"></param>
    internal OutputablePageElementCollection(CustomOutputPage page)
      : base(page)
    {
    }

    public new OutputablePageElement Current
    {
      get
      {
        return base.Current;
      }
      set
      {
        // If the element is already current, the method returns early and the base setter does not
        // run again.
        if (ReferenceEquals(base.Current, value))
        {
          return;
        }

        base.Current = value;
      }
    }

    /// <summary>
    /// Selection changes and current-element changes invalidate separate updater entries.
    /// </summary>
    protected override void OnSelChange()
    {
      Updator.SelOutputPageElement.Invalidate();
    }

    protected override void OnCurrentChange()
    {
      Updator.CurOutputPageElement.Invalidate();
    }

    #region serialization

    /// <summary>
    /// Boxed ctor.
    /// </summary>
    /// <param name="info">The info.</param>
    /// <param name="context">The context.</param>
    private OutputablePageElementCollection(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }
    #endregion
  }
}

/*
 * Places a view of the plan on an output page. An associated mode says what is shown and in which
 * view mode, and a set of drawing layers decides which draft elements appear. The preview image
 * and an inner transformation matrix are cached, excluded from serialization and disposed when
 * replaced. Outside the elevations view mode, changing the X scale also sets the page's default
 * element scale. Visible draft elements are picked from the document by matching their associated
 * mode against one built for this element, then filtered by type and layer.
 */
namespace Priteza.Datamodel.Output.CustomPageElements
{
  using System;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Linq;
  using System.Runtime.Serialization;

  using DraftElements;
  using DraftElements.Dimensions;
  using DraftElements.ElevationMarks;

  using Geom2D;
  using Geom2D.Shapes;

  using Util;

  using Point2D = Geom2D.Point2D;

  /// <summary>
  /// Page element of the plan
  /// </summary>
  [Serializable]
  public class PlanPageElement : OutputablePageElement
  {
    /// <summary>
    /// Null after loading until assigned. The setter disposes the previous matrix, so a replaced
    /// matrix must not be used afterwards.
    /// </summary>
    [NonSerialized]
    private Matrix m_innerTransformation;

    private AssociatedMode m_associatedMode;

    /// <summary>
    /// Cached preview image
    /// </summary>
    [NonSerialized]
    private Image m_preview;

    /// <summary>
    /// Hides elements which should not be displayed.
    /// </summary>
    private DrawingLayers m_activeDrawingLayers;

    /// <summary>
    /// View mode of the elevations (Priteza.Framework.UI.ViewModes.SideElevation; the framework
    /// enum is not visible from the data model).
    /// </summary>
    private const int ElevationsViewMode = 0x2000;

    public PlanPageElement(AssociatedMode associatedMode, DrawingLayers layers, Point2D location, Rectangle2D bounds, double scale)
      : base(location, bounds, scale)
    {
      this.m_associatedMode = associatedMode;
      this.ActiveDrawingLayers = layers;
    }
    public override double ScaleX
    {
      get
      {
        return base.ScaleX;
      }

      // The base clamp and preview reset run first. The page default then receives the caller's
      // unclamped value, and this step is skipped while the element has no page.
      set
      {
        base.ScaleX = value;

        // we are not setting scale from elevations mode
        if (this.AssociatedMode.ViewMode != ElevationsViewMode && this.Page != null)
        {
          this.Page.DefaultElementsScale = value;
        }
      }
    }
    public Matrix InnerTransformation
    {
      get
      {
        return this.m_innerTransformation;
      }
      set
      {
        if (this.m_innerTransformation != null)
        {
          this.m_innerTransformation.Dispose();
        }
        this.m_innerTransformation = value;
      }
    }
    public AssociatedMode AssociatedMode
    {
      get
      {
        return this.m_associatedMode;
      }

      private set
      {
        this.m_associatedMode = value;
      }
    }
    public AssociatedMode DraftElementsAssociatedMode
    {
      get
      {
        // The mode points at this page element instead of the plan's object and keeps category and
        // view mode. GetVisibleDraftElements matches draft elements against it with Equals.
        return new AssociatedMode(this, this.AssociatedMode.WorkModeCategory, this.AssociatedMode.ViewMode);
      }
    }
    public DraftElementCollection GetVisibleDraftElements(bool getAutoCreatedSymbols = false)
    {
      DraftElementCollection draftElementCollection = new DraftElementCollection();

      bool showDimensions = this.ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.Dimensions);
      bool showlabels = this.ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.Labels);
      bool showElevationMarks = this.ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.ElevationMarks);

      // if dimensions and labels are turned off and element shoud not collect auto-created symbols then no need collecting anything
      if (!showDimensions && !showlabels && !showElevationMarks && !getAutoCreatedSymbols)
      {
        return draftElementCollection;
      }

      // collect all elements if all drawning layers are enabled and auto-created symbols
      bool collectAllElements = showDimensions && showlabels && showElevationMarks && getAutoCreatedSymbols;

      AssociatedMode draftAssociatedMode = this.DraftElementsAssociatedMode;

      // Page must be set: a null parent makes this line throw NullReferenceException.
      foreach (DraftElement draftElement in this.Page.Document.DraftElements)
      {
        if (!draftElement.Visible || !draftElement.AssociatedMode.Equals(draftAssociatedMode))
        {
          continue;
        }

        // element is visible if all drawning layers enabled
        if (collectAllElements)
        {
          draftElementCollection.Add(draftElement);
          continue;
        }

        // The order of checks decides the category. Dimensions and elevation marks are judged only
        // by their layer, even when auto-created. For example, an auto-created dimension with
        // Dimensions on and getAutoCreatedSymbols false is still returned.
        if (draftElement is Dimension)
        {
          if (showDimensions)
          {
            draftElementCollection.Add(draftElement);
          }

          continue;
        }

        if (draftElement is ElevationMark)
        {
          if (showElevationMarks)
          {
            draftElementCollection.Add(draftElement);
          }

          continue;
        }

        // Other auto-created elements are returned only when requested, whatever the layers say.
        if (draftElement.AutoCreated)
        {
          if (getAutoCreatedSymbols)
          {
            draftElementCollection.Add(draftElement);
          }

          continue;
        }

        // Every remaining element is treated as a label, whatever its actual type.
        if (showlabels)
        {
          draftElementCollection.Add(draftElement);
        }
      }

      return draftElementCollection;
    }

    public override Image Preview
    {
      get
      {
        return this.m_preview;
      }
      set
      {
        // Replacing the preview disposes the old image, so the base setters free it when they
        // assign null.
        if (this.m_preview != null)
        {
          this.m_preview.Dispose();
        }
        this.m_preview = value;
      }
    }
    public DrawingLayers ActiveDrawingLayers
    {
      get
      {
        return this.m_activeDrawingLayers;
      }

      set
      {
        this.m_activeDrawingLayers = value;
      }
    }

    protected override Details.Common.DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<Details.Common.DeepCloneable, Details.Common.DeepCloneable> mapDict)
    {
      // Drawing layers are cloned so the copy can change them independently; the associated mode
      // is passed as is.
      var copy = new PlanPageElement(this.AssociatedMode, this.ActiveDrawingLayers?.Clone(), this.Location, this.OriginalBounds, this.ScaleX) { Location = this.Location, Angle = this.Angle };
      mapDict[this] = copy;
      return copy;
    }

    #region Serialization
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);

      info.AddValue("m_associatedMode", this.m_associatedMode);
      info.AddValue("m_activeDrawingLayers", this.m_activeDrawingLayers);
    }

    /// <summary>
    /// Deserialization ctor
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    protected PlanPageElement(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      this.m_associatedMode = (AssociatedMode)info.GetValue("m_associatedMode", typeof(AssociatedMode));

      // to make forwards compatibility
      SerializationInfoEx infoEx = new SerializationInfoEx(info);

      // Falls back to DrawingLayers.Empty when the entry is missing.
      this.m_activeDrawingLayers = infoEx.GetValue("m_activeDrawingLayers", DrawingLayers.Empty);
    }

    #endregion
  }
}

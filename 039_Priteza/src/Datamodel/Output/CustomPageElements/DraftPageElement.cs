namespace Priteza.Datamodel.Output.CustomPageElements
{
  using System;
  using System.Runtime.Serialization;

  using DraftElements;

  using Geom2D;
  using Geom2D.Shapes;

  using Point2D = Geom2D.Point2D;

  /// <summary>
  /// Page element for draft elements which don't have an image
  /// </summary>
  [Serializable]
  public class DraftPageElement : OutputablePageElement
  {
    /// <summary>
    /// Draft element shown by this page element
    /// </summary>
    private DraftElement m_draftElement;

    /// <summary>
    /// Location is treated as the element's centre by the base constructor and is stored as the
    /// top-left corner.
    /// </summary>
    public DraftPageElement(DraftElement draftElement, Point2D location, Rectangle2D originalBounds, double scale)
      : base(location, originalBounds, scale)
    {
      this.DraftElement = draftElement;
    }
    public DraftElement DraftElement
    {
      get
      {
        return this.m_draftElement;
      }

      private set
      {
        this.m_draftElement = value;
      }
    }
    /// <summary>
    /// Draft elements have no cached image; assigned previews are discarded.
    /// </summary>
    public override System.Drawing.Image Preview
    {
      get
      {
        return null;
      }
      set
      {

      }
    }

    /// <summary>
    /// The clone shows a clone of the draft element, at the same place, size and angle.
    /// </summary>
    protected override Details.Common.DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<Details.Common.DeepCloneable, Details.Common.DeepCloneable> mapDict)
    {
      var copy = new DraftPageElement((DraftElement)this.DraftElement.DeepClone(mapDict), this.Location, this.OriginalBounds, this.ScaleX) { Location = this.Location, Angle = this.Angle };
      mapDict[this] = copy;
      return copy;
    }

    #region Serialization
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);

      info.AddValue("m_draftElement", this.m_draftElement);
    }

    /// <summary>
    /// Deserialization ctor
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    public DraftPageElement(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      // The draft element is stored whole in the stream rather than by reference id.
      this.m_draftElement = (DraftElement)info.GetValue("m_draftElement", typeof(DraftElement));
    }

    #endregion
  }
}

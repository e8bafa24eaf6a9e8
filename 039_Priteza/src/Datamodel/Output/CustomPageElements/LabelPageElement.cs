/*
 * Specializes the draft page element for labels. Location and original bounds are routed to the
 * underlying label instead of the inherited fields, so moving or resizing the page element moves
 * or resizes the label itself.
 */
namespace Priteza.Datamodel.Output.CustomPageElements
{
  using System.Runtime.Serialization;

  using DraftElements;

  using Geom2D.Shapes;
  using DraftElements.Labels;

  using Point2D = Geom2D.Point2D;

  /// <summary>
  /// Page element for <see cref="Label"/>
  /// </summary>
  [System.Serializable]
  public class LabelPageElement : DraftPageElement
  {
    protected Label Label
    {
      get
      {
        // The as cast yields null when the draft element is not a Label; the overriding properties
        // below then throw NullReferenceException.
        return this.DraftElement as Label;
      }
    }

    public override Point2D Location
    {
      get
      {
        return this.Label.Location;
      }
      set
      {
        this.Label.Location = value;
      }
    }

    public override Rectangle2D OriginalBounds
    {
      get
      {
        return this.Label.TextBounds;
      }
      set
      {
        this.Label.TextBounds = value;
      }
    }
    #region Serialization

    /// <summary>
    /// Deserialization ctor
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    public LabelPageElement(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    #endregion
  }
}

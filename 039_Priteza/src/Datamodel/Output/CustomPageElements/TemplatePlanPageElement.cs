/*
 * Stores a plan page element for templates in reference-free form. Instead of the associated mode,
 * it keeps plain integer ids for the shown object and its parent, the view mode and work mode
 * category, and a copy of the drawing layers. It has no preview. Cloning goes through a private
 * copy constructor, and serialization writes these values under their property names.
 */
namespace Priteza.Datamodel.Output.CustomPageElements
{
  using System;
  using System.Runtime.Serialization;

  using DraftElements;

  using Geom2D;
  using Geom2D.Shapes;

  /// <summary>
  /// Page element of the plan. Template version
  /// </summary>
  [Serializable]
  public class TemplatePlanPageElement : OutputablePageElement
  {
    public TemplatePlanPageElement(PlanPageElement planPageElement)
      : base(planPageElement.Location, planPageElement.OriginalBounds, planPageElement.ScaleX)
    {
      // -1 stands for an object without a parent.
      this.ParentId = (planPageElement.AssociatedMode.Object.Parent == null) ? -1 : planPageElement.AssociatedMode.Object.Parent.ID;
      this.ObjectId = planPageElement.AssociatedMode.Object.ID;
      this.ViewMode = planPageElement.AssociatedMode.ViewMode;
      this.WorkModeCategory = planPageElement.AssociatedMode.WorkModeCategory;
      // Throws NullReferenceException when the plan element has no drawing layers; the copy
      // constructor tolerates null there.
      this.ActiveDrawingLayers = planPageElement.ActiveDrawingLayers.Clone();
    }
    private TemplatePlanPageElement(TemplatePlanPageElement other)
      : base(other.Location, other.OriginalBounds, other.ScaleX)
    {
      // Angle is copied here because the base constructor takes only location, bounds and one
      // scale.
      this.Angle = other.Angle;
      this.ParentId = other.ParentId;
      this.ObjectId = other.ObjectId;
      this.ViewMode = other.ViewMode;
      this.WorkModeCategory = other.WorkModeCategory;
      this.ActiveDrawingLayers = other.ActiveDrawingLayers?.Clone();
    }
    public int ParentId { get; set; }
    public int ObjectId { get; set; }
    public int ViewMode { get; set; }
    public int WorkModeCategory { get; set; }

    public DrawingLayers ActiveDrawingLayers { get; set; }
    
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

    protected override Details.Common.DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<Details.Common.DeepCloneable, Details.Common.DeepCloneable> mapDict)
    {
      var copy = new TemplatePlanPageElement(this);
      mapDict[this] = copy;
      return copy;
    }

    #region Serialization
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);

      info.AddValue("ParentId", this.ParentId);
      info.AddValue("ObjectId", this.ObjectId);
      info.AddValue("ViewMode", this.ViewMode);
      info.AddValue("WorkModeCategory", this.WorkModeCategory);

      info.AddValue("ActiveDrawingLayers", this.ActiveDrawingLayers);
    }

    /// <summary>
    /// Deserialization ctor
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    protected TemplatePlanPageElement(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      this.ParentId = info.GetInt32("ParentId");
      this.ObjectId = info.GetInt32("ObjectId");
      this.ViewMode = info.GetInt32("ViewMode");
      this.WorkModeCategory = info.GetInt32("WorkModeCategory");


      // All reads are strict, so a stream lacking any entry fails, unlike PlanPageElement's
      // optional layers entry.
      this.ActiveDrawingLayers = (DrawingLayers)info.GetValue("ActiveDrawingLayers", typeof (DrawingLayers));
    }

    #endregion
  }
}

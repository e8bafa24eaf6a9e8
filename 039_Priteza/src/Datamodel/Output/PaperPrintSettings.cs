/*
 * Holds the print options of one page: paper size, orientation, outer margins, inner margins
 * defaulting to 5 on each side, a plan alignment whose setter never stores None, and a scale that
 * counts only when HasCustomScale is set. Equals compares these value by value; it skips the scale
 * unless a custom scale is on and treats two NaN scales as equal. Deserialization requires
 * orientation, paper size and margins and uses defaults for the other entries when they are
 * absent.
 */
namespace Priteza.Datamodel.Output
{
  using System;
  using System.Drawing.Printing;
  using System.Runtime.Serialization;

  using Document;

  using Util;

  /// <summary>
  /// Various print options
  /// </summary>
  [Serializable]
  public class PaperPrintSettings : ISerializable
  {
    /// <summary>
    /// Inner margins of printable area
    /// </summary>
    private Margins m_innerMargins = new Margins(5, 5, 5, 5);

    /// <summary>
    /// paper orientation. Landscape or portrait
    /// </summary>
    private bool m_landscape;

    /// <summary>
    /// Paper size
    /// </summary>
    private PaperSize m_paperSize;

    /// <summary>
    /// real margins of printable area
    /// </summary>
    private Margins m_margins;

    /// <summary>
    /// Obsolete. Plan aligning types during printing.
    /// </summary>
    private ItemAligningTypes m_planAligningTypes;

    /// <summary>
    /// Plan scale during printing.
    /// </summary>
    private double m_scale = double.NaN;

    /// <summary>
    /// If false, let application estimate scale based on plan distance units
    /// </summary>
    private bool m_hasCustomScale;

    /// <summary>
    /// Inner margins keep their 5-unit default. The aligning type starts at the enum's zero value
    /// without passing through the setter.
    /// </summary>
    public PaperPrintSettings(PaperSize paperSize, bool landscape, Margins margins)
    {
      this.PaperSize = paperSize;
      this.Landscape = landscape;
      this.Margins = margins;
    }

    public bool Landscape
    {
      get
      {
        return this.m_landscape;
      }
      set
      {
        this.m_landscape = value;
      }
    }

    public PaperSize PaperSize
    {
      get
      {
        return this.m_paperSize;
      }
      set
      {
        this.m_paperSize = value;
      }
    }

    public Margins Margins
    {
      get
      {
        return this.m_margins;
      }
      set
      {
        this.m_margins = value;
      }
    }

    public Margins InnerMargins
    {
      get
      {
        return this.m_innerMargins;
      }
      set
      {
        this.m_innerMargins = value;
      }
    }

    public ItemAligningTypes PlanAligningType
    {
      get
      {
        return this.m_planAligningTypes;
      }

      set
      {
        // hide none
        if (value == ItemAligningTypes.None)
        {
          // This setter never stores None; the field can still hold whatever the constructor or
          // deserialization leaves there.
          this.m_planAligningTypes = ItemAligningTypes.Center;
          return;
        }

        this.m_planAligningTypes = value;
      }
    }

    public double Scale
    {
      get
      {
        return this.m_scale;
      }

      set
      {
        this.m_scale = value;
      }
    }

    public bool HasCustomScale
    {
      get
      {
        return this.m_hasCustomScale;
      }

      set
      {
        this.m_hasCustomScale = value;
      }
    }

    public override bool Equals(object obj)
    {
      PaperPrintSettings op = obj as PaperPrintSettings;

      if (op == null)
      {
        return false;
      }

      // Paper sizes are compared by raw kind and dimensions, not by reference, and the paper name
      // is ignored. A null paper size on either side throws.
      if (this.m_paperSize.RawKind != op.PaperSize.RawKind ||
          this.m_paperSize.Width != op.PaperSize.Width ||
          this.m_paperSize.Height != op.PaperSize.Height)
      {
        return false;
      }

      if (this.Landscape != op.Landscape)
      {
        return false;
      }

      if (this.PlanAligningType != op.PlanAligningType)
      {
        return false;
      }

      if (this.HasCustomScale != op.HasCustomScale)
      {
        return false;
      }

      // Two NaN scales match, NaN against a number does not, and numbers within 0.000001 match;
      // 0.02 and 0.0200005 are equal.
      if (this.HasCustomScale)
      {
        if (double.IsNaN(this.Scale))
        {
          if (!double.IsNaN(op.Scale))
          {
            return false;
          }
        }
        else
        {
          if (double.IsNaN(op.Scale))
          {
            return false;
          }

          if (Math.Abs(this.Scale - op.Scale) > 0.000001)
          {
            return false;
          }
        }
      }

      // Margins.Equals compares all four sides; a null Margins here throws.
      if (!this.Margins.Equals(op.Margins))
      {
        return false;
      }

      if (!this.InnerMargins.Equals(op.InnerMargins))
      {
        return false;
      }

      return true;
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    #region ISerializable Members

    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("m_landscape", this.m_landscape);
      info.AddValue("m_paperSize", this.m_paperSize);
      info.AddValue("m_margins", this.m_margins);
      info.AddValue("m_innerMargins", this.m_innerMargins);
      info.AddValue("m_planAligningTypes", this.m_planAligningTypes);
      info.AddValue("m_scale", this.m_scale);
      info.AddValue("m_hasCustomScale", this.m_hasCustomScale);
    }

    /// <summary>
    /// Serialization ctor
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    protected PaperPrintSettings(SerializationInfo info, StreamingContext context)
    {
      // These three entries use strict getters and must be present in the stream.
      this.m_landscape = info.GetBoolean("m_landscape");
      this.m_paperSize = (PaperSize)info.GetValue("m_paperSize", typeof(PaperSize));
      this.m_margins = (Margins)info.GetValue("m_margins", typeof(Margins));

      // For the remaining entries, SerializationInfoEx supplies the given default when an entry is
      // absent, so streams without them still load.
      SerializationInfoEx infoEx = new SerializationInfoEx(info);

      this.m_innerMargins = infoEx.GetValue<Margins>("m_innerMargins", new Margins(5, 5, 5, 5));
      this.m_planAligningTypes = infoEx.GetValue<ItemAligningTypes>("m_planAligningTypes", ItemAligningTypes.Center);
      this.m_scale = infoEx.GetValue("m_scale", double.NaN);
      this.m_hasCustomScale = infoEx.GetValue("m_hasCustomScale", false);
    }

    #endregion
  }
}

/*
 * Places a bitmap on an output page together with the path the image came from. The bitmap doubles
 * as the preview and is excluded from serialization, so after loading only the path is known and
 * Bitmap stays null until assigned. Clones share the same Bitmap object instead of copying it.
 */
namespace Priteza.Datamodel.Output.CustomPageElements
{
  using System;
  using System.Drawing;
  using System.IO;
  using System.Runtime.Serialization;

  using Geom2D;
  using Geom2D.Shapes;

  /// <summary>
  /// Page element for image. Could be texture of tile.
  /// </summary>
  [Serializable]
  public class PicturePageElement : OutputablePageElement
  {
    /// <summary>
    /// Fields
    /// </summary>
    [NonSerialized]
    private Bitmap m_bitmap;

    private string m_imagePath;

    public PicturePageElement(Bitmap bitmap, string path, Point2D location, Rectangle2D bounds, double scale)
      : base(location, bounds, scale)
    {
      this.Bitmap = bitmap;
      this.ImagePath = path;
    }
    public Bitmap Bitmap
    {
      get
      {
        return this.m_bitmap;
      }
      set
      {
        this.m_bitmap = value;
      }
    }
    public string ImagePath
    {
      get
      {
        return this.m_imagePath;
      }
      private set
      {
        this.m_imagePath = value;
      }
    }
    public override Image Preview
    {
      get
      {
        return this.Bitmap;
      }
      // The setter ignores assignments, so scale and bounds changes in the base class never
      // discard the bitmap.
      set
      {
        // do nothing
      }
    }
    public override void CleanData()
    {
      // The field is nulled after disposal, so Preview returns null afterwards.
      base.CleanData();

      if (this.m_bitmap != null)
      {
        this.m_bitmap.Dispose();
      }

      this.m_bitmap = null;
    }

    /// <summary>
    /// The clone shows the same picture file, at the same place, size and angle.
    /// </summary>
    protected override Details.Common.DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<Details.Common.DeepCloneable, Details.Common.DeepCloneable> mapDict)
    {
      // The constructor treats the location as a centre and shifts it; the initializer then
      // restores the exact top-left corner.
      var copy = new PicturePageElement(this.Bitmap, this.ImagePath, this.Location, this.OriginalBounds, this.ScaleX) { Location = this.Location, Angle = this.Angle };
      mapDict[this] = copy;
      return copy;
    }

    #region Serialization

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);

      info.AddValue("m_imagePath", this.m_imagePath);
    }

    /// <summary>
    /// Deserialization ctor
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    protected PicturePageElement(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      this.m_imagePath = info.GetString("m_imagePath");

      // Null and paths of two characters or fewer are kept as read. A drive-letter path ending in
      // Pictures plus the file name is cut down to that relative part:
      // C:\Projects\Pictures\tile.png becomes Pictures\tile.png, while C:\Other\tile.png stays
      // absolute.
      if (this.m_imagePath != null && this.m_imagePath.Length > 2)
      {
        if (this.m_imagePath[1] == ':')
        {
          string fileName = Path.GetFileName(this.m_imagePath);
          string newPath = Path.Combine("Pictures", fileName);

          if (this.m_imagePath.EndsWith(newPath))
          {
            this.m_imagePath = newPath;
          }
        }
      }
    }
    #endregion
  }
}

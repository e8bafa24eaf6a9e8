namespace Priteza.Datamodel.Materials
{
  using System;
  using System.Runtime.Serialization;

  using XmlSerialization;

  /// <summary>
  /// Material customized from an original material
  /// </summary>
  [Serializable]
  public sealed class CustomizedMaterial : Material
  {
    /// <summary>
    /// Created as a copy built by the base Material copy constructor.
    /// </summary>
    public CustomizedMaterial(Material origin)
      : base(origin)
    {
    }

    public static CustomizedMaterial FromXml(XmlDeserializationInfo info)
    {
      // Reads a plain Material from XML and then wraps it as a customized copy.
      return new CustomizedMaterial(Material.FromXml(info));
    }

    #region Serialization
    /// <summary>
    /// Boxed ctor
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    private CustomizedMaterial(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }
    #endregion
  }
}

namespace Priteza.Datamodel.XmlSerialization
{
    /// <summary>
    /// Ein Objekt, das Mitglied einer XML-Ergebnis-Struktur ist.
    /// </summary>
    public interface IXmlSerializable
    {
        /// <summary>
        /// Writes this object into the given serialization info as part of a larger XML result.
        /// </summary>
        void ToXml(XmlSerializationInfo info);
    }
}

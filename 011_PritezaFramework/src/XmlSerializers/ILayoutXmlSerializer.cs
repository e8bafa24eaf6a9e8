namespace Priteza.Framework.XmlSerializers
{
    /// <summary>
    /// Serializer that saves the layout of the current project as a template file.
    /// </summary>
    public interface ILayoutXmlSerializer
    {
        void SaveLayout(string filePath);
    }
}

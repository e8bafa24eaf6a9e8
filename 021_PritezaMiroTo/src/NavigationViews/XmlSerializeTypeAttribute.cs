using System;

namespace Priteza.DralaVan
{
    /// <summary>
    /// The applications whose files a serialized type belongs to.
    /// </summary>
    public enum SerializeApp
    {
        SynoTo
    }

    /// <summary>
    /// Names a class under which the navigation views are written to XML, and the application the
    /// name belongs to. The first commit uses it on its navigation view classes and lacks it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class XmlSerializeTypeAttribute : Attribute
    {
        public XmlSerializeTypeAttribute(string typeName, SerializeApp application)
        {
            TypeName = typeName;
            Application = application;
        }

        public string TypeName { get; }

        public SerializeApp Application { get; }
    }
}

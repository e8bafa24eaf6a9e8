/*
 * Names one texture atlas page: ID is the value that Char.Page and the builder's per-vertex
 * texture indexes refer to, and File is the file attribute as read. It provides value equality and
 * a copy.
 */
using System;
using System.Xml.Serialization;
using System.Diagnostics;

namespace Priteza.JALRILIO.Glyph
{
    [DebuggerDisplay("id:{ID} file:{File}")]
    public class Page
    {
        [XmlAttribute("id")]
        public int ID;

        [XmlAttribute("file")]
        public string File;

        public override int GetHashCode()
        {
            int hashCode = 17;
            hashCode = hashCode * 23 + ID.GetHashCode();
            hashCode = hashCode * 23 + File?.GetHashCode() ?? 0;
            return hashCode;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(obj, this))
                return true;
            if (!(obj is Page page))
                return false;
            if (!ID.Equals(page.ID))
                return false;
            // File values match when both are null or when they are ordinally equal strings.
            return (File == null) == (page.File == null) && (File == null || File.Equals(page.File));
        }

        public Page Clone()
        {
            return new Page
            {
                ID = ID, File = File
            };
        }
    }
}

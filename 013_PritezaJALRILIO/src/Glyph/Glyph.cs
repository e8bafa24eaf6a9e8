/*
 * Root object of an XML font description: the font element maps to info, common, and the pages,
 * chars and kernings lists through XmlSerializer attributes. VertexDataBuilder takes an instance,
 * indexes Chars by ID, and reads Common for the atlas size and line height. Clone builds a deep
 * copy by calling each part's own Clone.
 */
using System;
using System.Xml.Serialization;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;

namespace Priteza.JALRILIO.Glyph
{
    [DebuggerDisplay("{Info.Face} {Info.Size} B:{Info.Bold} I:{Info.Italic}")]
    [XmlRoot("font")]
    public class Glyph
    {
        [XmlElement("info")]
        public Info Info;

        [XmlElement("common")]
        public Common Common;

        /// <summary>
        /// The list initialisers give an instance built in code an empty list to enumerate.
        /// XmlSerializer leaves a field untouched when its element is absent, so a document without
        /// that element also keeps an empty list.
        /// </summary>
        [XmlArray("pages"), XmlArrayItem("page")]
        public List<Page> Pages = new List<Page>();

        [XmlArray("chars"), XmlArrayItem("char")]
        public List<Char> Chars = new List<Char>();

        [XmlArray("kernings"), XmlArrayItem("kerning")]
        public List<Kerning> Kernings = new List<Kerning>();

        public override int GetHashCode()
        {
            int hashCode = 17;
            hashCode = Info != null ? hashCode * 23 + Info.GetHashCode() : 0;
            hashCode = Common != null ? hashCode * 23 + Common.GetHashCode() : 0;
            hashCode = Pages != null ? hashCode * 23 + Pages.GetHashCode() : 0;
            hashCode = Chars != null ? hashCode * 23 + Chars.GetHashCode() : 0;
            hashCode = Kernings != null ? hashCode * 23 + Kernings.GetHashCode() : 0;
            return hashCode;
        }

        /// <summary>
        /// A null argument or one of another type gives false. Each part is compared null-aware, so
        /// two nulls count as equal and one null against a value does not.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(obj, this))
                return true;
            if (!(obj is Glyph glyph))
                return false;
            if ((Info == null) != (glyph.Info == null) || Info != null && !Info.Equals(glyph.Info))
                return false;
            if ((Common == null) != (glyph.Common == null) || Common != null && !Common.Equals(glyph.Common))
                return false;
            if ((Pages == null) != (glyph.Pages == null) || Pages != null && !Pages.Equals(glyph.Pages))
                return false;
            if ((Chars == null) != (glyph.Chars == null) || Chars != null && !Chars.Equals(glyph.Chars))
                return false;
            return (Kernings == null) == (glyph.Kernings == null) && (Kernings == null || Kernings.Equals(glyph.Kernings));
        }

        /// <summary>
        /// Deep copy: every page, char and kerning is cloned into new lists, so editing the copy
        /// leaves this instance untouched. Info, Common and all three lists must be non-null, since
        /// each is dereferenced here.
        /// </summary>
        public Glyph Clone()
        {
            return new Glyph
            {
                Info = Info.Clone(),
                Common = Common.Clone(),
                 Pages = Pages.Select(page => page.Clone()).ToList(),
                Chars = Chars.Select(c => c.Clone()).ToList(),
                Kernings = Kernings.Select(kerning => kerning.Clone()).ToList()
            };
        }
    }
}

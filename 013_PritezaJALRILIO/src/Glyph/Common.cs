/*
 * Carries the font-wide settings read from the common element: line height, base, atlas size in
 * pixels and channel settings. It provides value equality and a copy. VertexDataBuilder divides
 * atlas pixel coordinates by ScaleW and ScaleH to get texture coordinates, and moves the pen down
 * by LineHeight at each newline.
 */
using System;
using System.Xml.Serialization;

namespace Priteza.JALRILIO.Glyph
{
    using System.Diagnostics;

    [DebuggerDisplay("lineHeight:{LineHeight} base:{Base} scaleW:{ScaleW} scaleH={ScaleH} pages={Pages}")]
    public class Common
    {
        [XmlAttribute("lineHeight")]
        public int LineHeight;

        [XmlAttribute("base")]
        public int Base;

        /// <summary>
        /// Atlas width in pixels: a glyph at X 128 on a 256-wide atlas gets u 0.5.
        /// </summary>
        [XmlAttribute("scaleW")]
        public int ScaleW;

        [XmlAttribute("scaleH")]
        public int ScaleH;

        [XmlAttribute("pages")]
        public int Pages;

        [XmlAttribute("packed")]
        public int Packed;

        [XmlAttribute("alphaChnl")]
        public int AlphaChnl;

        [XmlAttribute("redChnl")]
        public int RedChnl;

        [XmlAttribute("greenChnl")]
        public int GreenChnl;

        [XmlAttribute("blueChnl")]
        public int BlueChnl;

        /// <summary>
        /// Combines all ten fields in declaration order; reordering them changes the hash values
        /// but not which objects are equal.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 17;
            hashCode = hashCode * 23 + LineHeight.GetHashCode();
            hashCode = hashCode * 23 + Base.GetHashCode();
            hashCode = hashCode * 23 + ScaleW.GetHashCode();
            hashCode = hashCode * 23 + ScaleH.GetHashCode();
            hashCode = hashCode * 23 + Pages.GetHashCode();
            hashCode = hashCode * 23 + Packed.GetHashCode();
            hashCode = hashCode * 23 + AlphaChnl.GetHashCode();
            hashCode = hashCode * 23 + RedChnl.GetHashCode();
            hashCode = hashCode * 23 + GreenChnl.GetHashCode();
            hashCode = hashCode * 23 + BlueChnl.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// True only when all ten fields match. The checks return false at the first field that
        /// differs, and a null or non-Common argument also gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(obj, this))
                return true;
            if (!(obj is Common common))
                return false;
            if (!LineHeight.Equals(common.LineHeight))
                return false;
            if (!Base.Equals(common.Base))
                return false;
            if (!ScaleW.Equals(common.ScaleW))
                return false;
            if (!ScaleH.Equals(common.ScaleH))
                return false;
            if (!Pages.Equals(common.Pages))
                return false;
            if (!Packed.Equals(common.Packed))
                return false;
            if (!AlphaChnl.Equals(common.AlphaChnl))
                return false;
            if (!RedChnl.Equals(common.RedChnl))
                return false;
            if (!GreenChnl.Equals(common.GreenChnl))
                return false;
            return BlueChnl.Equals(common.BlueChnl);
        }

        /// <summary>
        /// Field-by-field copy: BlueChnl is written before GreenChnl here, but each takes its own
        /// source value, so the copy is exact.
        /// </summary>
        public Common Clone()
        {
            return new Common
            {
                LineHeight = LineHeight,
                Base = Base,
                ScaleW = ScaleW,
                ScaleH = ScaleH,
                Pages = Pages,
                Packed = Packed,
                AlphaChnl = AlphaChnl,
                RedChnl = RedChnl,
                BlueChnl = BlueChnl,
                GreenChnl = GreenChnl
            };
        }
    }
}

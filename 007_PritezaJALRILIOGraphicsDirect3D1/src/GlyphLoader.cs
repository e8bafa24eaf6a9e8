/*
 * Loads bitmap font glyph descriptions, XML files with the .fnt extension embedded in the
 * executing assembly under the Resources.Fonts namespace, and opens their page resources. A Font
 * is first mapped to a resource name from its name, size and style. Each name is then loaded by
 * adding the namespace prefix and the extension and deserializing the stream.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Priteza.JALRILIO.Glyph;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    public static class GlyphLoader
    {
        static string GLYPHS_FILE_EXTENSION = ".fnt";

        public static Glyph.Glyph LoadFromAssemblyEmbededResources(Font font)
        {
            string resourceName = ResolveResourceName(font);
            return LoadFromAssemblyEmbededResources(resourceName);
        }

        /// <summary>
        /// A missing resource or an IOException becomes an ArgumentException naming the font;
        /// errors the serializer raises for bad XML propagate unchanged.
        /// </summary>
        public static Glyph.Glyph LoadFromAssemblyEmbededResources(string resourceName)
        {
            try
            {
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Priteza.JALRILIO.Graphics.Direct3D11.Resources.Fonts." + resourceName + GLYPHS_FILE_EXTENSION))
                {
                    if (stream == null)
                        throw new ArgumentException("Glyph file by name " + resourceName + " doesn't exist.");

                    XmlSerializer serializer = new XmlSerializer(typeof(Glyph.Glyph), string.Empty);
                    return (Glyph.Glyph)serializer.Deserialize(stream);
                }
            }
            catch (IOException exc) { throw new ArgumentException("Glyph file by name " + resourceName + " doesn't exist.", exc); }
        }

        /// <summary>
        /// Matches resource names by prefix and extension, ignoring case. Each match is reduced to
        /// the segment between its last two dots and reloaded through the single-name loader, e.g.
        /// "...Resources.Fonts.Mono_20_B.fnt" becomes "Mono_20_B".
        /// </summary>
        public static IEnumerable<Glyph.Glyph> LoadAllGlyphsFromAssemblyEmbeddedResources()
        {
            List<Glyph.Glyph> result = new List<Glyph.Glyph>();
            string[] manifestResourceNames = Assembly.GetExecutingAssembly().GetManifestResourceNames();
            foreach (string resourceName in manifestResourceNames)
            {
                if (resourceName.StartsWith("Priteza.JALRILIO.Graphics.Direct3D11.Resources.Fonts", StringComparison.InvariantCultureIgnoreCase) &&
                    resourceName.EndsWith(GLYPHS_FILE_EXTENSION, StringComparison.InvariantCultureIgnoreCase))
                {
                    Glyph.Glyph glyph = LoadFromAssemblyEmbededResources(GetEmbeddedResourceFileNameWithoutExtension(resourceName));
                    result.Add(glyph);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns an empty string when no dot is found, or no dot before the last one.
        /// </summary>
        static string GetEmbeddedResourceFileNameWithoutExtension(string resourceName)
        {
            int indexOfLastDot;
            if ((indexOfLastDot = resourceName.LastIndexOf(".", StringComparison.Ordinal)) < 0)
                return string.Empty;

            int indexOfSecondLastDot;
            if ((indexOfSecondLastDot = resourceName.LastIndexOf(".", indexOfLastDot - 1, StringComparison.Ordinal)) < 0)
                return string.Empty;

            return resourceName.Substring(indexOfSecondLastDot + 1, indexOfLastDot - indexOfSecondLastDot - 1);
        }

        public static Stream OpenPageFile(Glyph.Glyph glyph, int pageFileIndex)
        {
            if (glyph == null)
                throw new ArgumentNullException("glyph");
            // Valid indices run from 0 to Common.Pages - 1. The returned stream, or null when no
            // such resource exists, belongs to the caller.
            if (pageFileIndex < 0 || pageFileIndex > glyph.Common.Pages - 1)
                throw new ArgumentOutOfRangeException("pageFileIndex");

            string pageFileName = glyph.Pages[pageFileIndex].File;
            if (File.Exists(pageFileName))
                throw new NotImplementedException();

            return Assembly.GetExecutingAssembly().GetManifestResourceStream("Priteza.JALRILIO.Graphics.Direct3D11.Resources.Fonts." + pageFileName);
        }

        /// <summary>
        /// Sizes other than 20, 24 and 50 fall back to 20. Bold, Italic, Strikeout or Underline
        /// alone adds a suffix, while combined or regular styles add none, and spaces become
        /// underscores. "Mono Sans" at 24 bold gives "Mono_Sans_24_B", and at 22 italic gives
        /// "Mono_Sans_20_I".
        /// </summary>
        private static string ResolveResourceName(Font font)
        {
            float validSize = font.Size;
            if (validSize != 20 && validSize != 24 && validSize != 50)
                validSize = 20;

            string filename = string.Format("{0}_{1}", font.Name, validSize);
            switch (font.Style)
            {
                case FontStyle.Bold: filename += "_B"; break;
                case FontStyle.Italic: filename += "_I"; break;
                case FontStyle.Strikeout: filename += "_S"; break;
                case FontStyle.Underline: filename += "_U"; break;
            }

            filename = filename.Replace(" ", "_");
            return filename;
        }
    }
}

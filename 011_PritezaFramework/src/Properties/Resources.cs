using System.Drawing;
using System.IO;
using System.Reflection;

namespace Priteza.Framework.Properties
{
    /// <summary>
    /// The framework's own resources, embedded from src/Resources: the Roboto font that the skin
    /// registers as its custom font, and the background of the splash screen's progress bar.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Roboto Regular (TrueType) as bytes.
        /// </summary>
        internal static byte[] Roboto_Regular
        {
            get
            {
                using (Stream stream = Open("Roboto-Regular.ttf"))
                using (MemoryStream bytes = new MemoryStream())
                {
                    stream.CopyTo(bytes);
                    return bytes.ToArray();
                }
            }
        }

        internal static Bitmap BG_image
        {
            get
            {
                // A bitmap read from a stream needs the stream while it lives, so a copy is returned.
                using (Stream stream = Open("BG_image.png"))
                using (Bitmap image = new Bitmap(stream))
                {
                    return new Bitmap(image);
                }
            }
        }

        private static Stream Open(string name)
        {
            return Assembly.GetExecutingAssembly().GetManifestResourceStream("Priteza.Framework.Resources." + name);
        }
    }
}

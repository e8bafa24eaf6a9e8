/*
 * Holds whether an object preview is enabled and its size, which start as enabled and 256 by 256.
 */
using System.Drawing;

namespace SanitaryBrowser
{
    public class PreviewSettings
    {
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public Size PreviewSize
        {
            get { return previewSize; }
            set { previewSize = value; }
        }

        private bool enabled = true;


        private Size previewSize = new Size(256, 256);
    }
}

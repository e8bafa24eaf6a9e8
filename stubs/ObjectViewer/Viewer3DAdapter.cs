// Stand-in for the render adapter behind the product's 3D preview control (Object3DViewerControl.Viewer3D),
// which feeds the 3D engine (not part of this tree). It keeps the view settings; a picture of the
// view is the empty view: the background colour, nothing drawn.
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Document.Thumbnails;
using VeltaZa.Exporter;

namespace ObjectViewer
{
    public class Viewer3DAdapter
    {
        private readonly Control m_control;

        public Viewer3DAdapter(Control control)
        {
            m_control = control;
        }

        public ViewProperties Properties { get; set; }

        public void UpdateState()
        {
            m_control.Invalidate();
        }

        internal Bitmap Snapshot(int width, int height)
        {
            var bitmap = new Bitmap(width, height);
            using (var graphics = Graphics.FromImage(bitmap))
                graphics.Clear(m_control.BackColor);
            return bitmap;
        }

        public bool GetBitmap(int width, int height, int aax, int aay, out Bitmap bitmap)
        {
            bitmap = Snapshot(width, height);
            return true;
        }

        public bool GetBitmap(int width, int height, int aax, int aay, ProgressHandler progressHandler, ref Bitmap bitmap, int numberTaaRequestRefining)
        {
            bitmap = Snapshot(width, height);
            return true;
        }
    }
}

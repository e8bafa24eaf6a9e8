using System.Drawing;
using Priteza.Geom3D.Objects3d;

namespace Viewer3D
{
    public class ViewerImageGenerator : ImageGenerator
    {
        private Viewer3DHost x3DViewer;

        public ViewerImageGenerator()
        {
            this.x3DViewer = new Viewer3DHost();
            // A transparent background lets generated images be composed over other content.
            this.x3DViewer.BackColor = Color.Transparent;
        }
    }
}

// Stand-in for NineRays.Priteza.UI.WPF.NRViewer3D, the product's off-screen 3D viewer that renders
// objects through the 3D engine (not part of this tree): only the members 010's ThumbnailManager
// calls. It keeps the added objects, the camera and the view settings, and its snapshot is the
// empty view: the background colour, nothing drawn.
using System.Collections.Generic;
using System.Drawing;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace NineRays.Priteza.UI.WPF
{
    public class NRViewer3D
    {
        public enum QualityType
        {
            Draft
        }

        private readonly Camera m_camera = new Camera();
        private readonly List<Object3D> m_objects = new List<Object3D>();

        public NRViewer3D(bool useGrid)
        {
            UseGrid = useGrid;
        }

        public bool UseGrid { get; }

        public QualityType Quality { get; set; }

        public Size Size { get; set; }

        public double EyesTilt { get; set; }

        public double EyesPan { get; set; }

        public Color BackColor { get; set; }

        /// <summary>The viewer's own camera.</summary>
        public Camera Camera => m_camera;

        public IList<Object3D> Objects => m_objects;

        public void Add(Object3D object3D)
        {
            m_objects.Add(object3D);
        }

        /// <summary>Picture of the view, width x height pixels.</summary>
        public Bitmap Snapshot(int width, int height, int horizontalScale, int verticalScale)
        {
            var bitmap = new Bitmap(width, height);
            using (var graphics = Graphics.FromImage(bitmap))
                graphics.Clear(BackColor);
            return bitmap;
        }
    }
}

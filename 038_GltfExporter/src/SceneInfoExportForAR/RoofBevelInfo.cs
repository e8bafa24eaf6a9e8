/*
 * Plain data holder naming a roof bevel, its top and bottom faces, and its normal vector.
 */
using Priteza.Geom3D;

namespace GltfExporter.SceneInfoExportForAR
{
    public class RoofBevelInfo
    {
        public string Name { get; set; }
        public string TopFaceName { get; set; }
        public string BottomFaceName { get; set; }
        public Vector3D Normal { get; set; }
    }
}

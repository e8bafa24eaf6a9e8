/*
 * Plain data holder for one wall's name, front face, connected objects and normal.
 */
using Priteza.Geom3D;

namespace GltfExporter.SceneInfoExportForAR
{
    public class WallInfo
    {
        public string Name { get; set; }
        public string FrontFaceName { get; set; }
        /// <summary>
        /// No initializer, so this stays null until assigned.
        /// </summary>
        public string[] WallConnectedObjects { get; set; }
        public Vector3D Normal { get; set; }



    }
}

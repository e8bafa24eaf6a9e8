/*
 * Collects one room's wall and roof bevel records, ceiling details and centroid into a single
 * object.
 */
using System.Collections.Generic;
using Priteza.Geom3D;

namespace GltfExporter.SceneInfoExportForAR
{
    public class SceneInformationForAR
    {
        /// <summary>
        /// Lists start empty, not null, so entries can be added directly.
        /// </summary>
        public List<WallInfo> WallInfos { get; set; } = new List<WallInfo>();
        public List<RoofBevelInfo> RoofBevelInfos { get; set; } = new List<RoofBevelInfo>();
        public double CeilingHeight { get; set; }
        public string CeilingName { get; set; }
        public List<string> CeilingConnectedObjects { get; set; } = new List<string>();
        public Point3D RoomCentroid { get; set; }
    }
}

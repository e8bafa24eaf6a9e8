using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Rendering;

namespace Priteza.Framework.Panorama.Rendering
{
    /// <summary>
    /// A panorama render task as MiroTo's panorama renderer hands it to the render queue's
    /// "AddPanoramaTask" operation: the level and its variations, the output file, quality and
    /// renderer, the start view of the preview, and the tile and sanitary infos of the project.
    /// </summary>
    public class PanoramaRenderingTaskParameters
    {
        public Level Level { get; set; }
        public string OutputFile { get; set; }
        public RenderQuality Quality { get; set; }
        public List<RoomSnapshotParameters> Variations { get; set; }
        public RendererType Renderer { get; set; }
        public bool StartRendering { get; set; }
        public float PreviewCameraPan { get; set; }
        public float PreviewCameraTilt { get; set; }
        public float PreviewCameraFov { get; set; }
        public List<TileInfo> TileInfos { get; set; }
        public List<SaniInfo> SaniInfos { get; set; }
        public bool VrReady { get; set; }
    }
}

/*
 * A plain data holder for one upload: the shared process and project identity, flags for which
 * outputs to include, a configuration string, a list of media file entries and three link strings.
 */
using System.Collections.Generic;

namespace Priteza.MiroTo.BriraLixsCenter
{
    class UploadBriraLixsCenterItem
    {
        public string SharedProcessId { get; set; }
        public string ProjectName { get; set; }
        public string ProjectId { get; set; }
        public bool IncludeOutputTiles { get; set; }
        public bool IncludeOutputSanitary { get; set; }
        public bool IncludeOutputMaterials { get; set; }
        public string PlaneSollenKonfiguriert { get; set; }
        public List<string> MediaFiles { get; set; }
        public string AR_Link { get; set; }
        public string Project3D_Link { get; set; }
        public string PanoramaLink { get; set; }
    }
}

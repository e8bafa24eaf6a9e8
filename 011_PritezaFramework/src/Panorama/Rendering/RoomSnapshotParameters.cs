using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Document.Variations;

namespace Priteza.Framework.Panorama.Rendering
{
    /// <summary>
    /// One project variation to render as a panorama, with the lighting modes to render it in.
    /// </summary>
    public class RoomSnapshotParameters
    {
        public RoomSnapshot Variation { get; set; }
        public bool HasDay { get; set; }
        public bool HasNight { get; set; }
        public LightingMode DayLight { get; set; }
        public LightingMode NightLight { get; set; }
    }
}

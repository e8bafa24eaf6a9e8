/*
 * Pairs a room snapshot with a private copy of a lighting mode and builds a display label from the
 * snapshot name and a sunlight or inside-light suffix.
 */
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Document.Variations;

namespace Priteza.MiroTo.OnlineServices
{
    public class RoomSnapshotWithLights
    {
        public RoomSnapshot RoomSnapshot { get; set; }
        public LightingMode LightMode { get; set; }
        public string NightString { get; set; }

        public RoomSnapshotWithLights(RoomSnapshot snapshot, LightingMode mode)
        {
            RoomSnapshot = snapshot;
            // The deep clone means later changes to the caller's mode do not affect this snapshot.
            LightMode = (LightingMode)mode.DeepClone();
        }

        public override string ToString()
        {
            // Every lighting type other than Night gets the sunlight label.
            if (LightMode.Type != LightingModeTypes.Night)
            {
                return RoomSnapshot.Name + " " + ControlsStrings.SUNLIGHT;
            }
            else
            {
                return RoomSnapshot.Name + " " + ControlsStrings.INSIDELIGHT;
            }
        }
    }
}

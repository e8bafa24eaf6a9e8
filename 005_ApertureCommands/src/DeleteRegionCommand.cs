/*
 * Allows deletion only for a current region whose parent is a FilledRegion, and runs the deletion
 * on the whole selection rather than only on the current region.
 */
using Priteza.Datamodel.Regions;
using static Priteza.Framework.Get;

namespace ApertureCommands
{
    public partial class DeleteRegionCommand : RegionCommandBase2
    {
        public override bool IsAvailable
        {
            get
            {
                Region cr = Priteza.Framework.Get.CurRegion;
                if (!(cr?.ParentRegion is FilledRegion))
                {
                    return false;
                }

                // A region without a FullArea is accepted only when its parent is a
                // WallTileBoardRegion.
                if (cr.FullArea == null && !(cr.ParentRegion is WallTileBoardRegion))
                {
                    return false;
                }

                // When the active tool reports that it can delete, this command reports itself
                // unavailable.
                if (UIManager.IsActiveToolCanDelete())
                {
                    return false;
                }

                // The current room element is looked up while availability is being checked.
                GetCurrentRoomElement();

                return true;
            }
        }

        protected override void OnInitialize()
        {
            RegionCommands.DeleteSelectedRegions();
        }
    }
}

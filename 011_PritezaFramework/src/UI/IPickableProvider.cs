/*
 * Reports what lies under the mouse: a material, a region or a room object, plus a bool for
 * whether a construction is there.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Viewpoints;

namespace Priteza.Framework.UI
{
    public interface IPickableProvider
    {
        Material GetMaterialUnderMouse();
        bool IsConstractionUnderMouse();
        Region GetRegionUnderMouse();
        RoomObject GetRoomObjectUnderMouse();
    }
}

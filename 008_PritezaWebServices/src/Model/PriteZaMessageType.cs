/*
 * Values are explicit and start at 1. NewMaterialUpdate is 20 although it is declared in the
 * middle of the list, and 0 matches no member.
 */
namespace Priteza.Web.Services.Model
{
    public enum PriteZaMessageType
    {
        PublicAnnouncement = 1,
        NewProgramUpdate = 2,
        NewSanitaryUpdate = 3,
        NewTileSaniUpdate = 4,
        NewMaterialUpdate = 20,
        PrivateMessage = 5,
        ServiceMessage = 6,
        SysRegistrationInfo = 7,
        SysSupportStopped = 8
    }
}

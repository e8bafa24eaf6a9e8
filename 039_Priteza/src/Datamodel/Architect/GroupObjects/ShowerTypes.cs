/*
 * Shower kinds numbered zero to eleven with no gaps; Tray and Drain take 0 and 1 implicitly.
 */
namespace Priteza.Datamodel.Architect.GroupObjects
{
    public enum ShowerTypes
    {       
        Tray,
        Drain,
        Category1 = 2,
        Category3 = 3,
        CLOSED_BATH = 4,
        Enclosure = 5,
        Freestanding = 6,
        RightCornerShower = 7,
        Shower = 8,
        SHOWER_TRAY = 9,
        Standard = 10,
        Standing = 11,
    }
}

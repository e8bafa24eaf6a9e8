/*
 * Internal two-way choice; FirstPartBeveled is 0 and thus the default.
 */
namespace Priteza.Geom3D
{
    enum BevelPartOrder
    {
        FirstPartBeveled,
        SecondPartBeveled
    }
}

using System.Linq;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Enums
{
    /// <summary>
    /// Value from commercial data: "Interior/exterior" - "Identity (graphical)" -"Handle/light-bracket"
    /// </summary>
    public enum IDMFrontCellHandleOrientations
    {
        /// <summary>
        /// Values start at 1; 0 is not a member, so a default field holds no named orientation.
        /// </summary>
        Horizontal = 1,

        Vertical = 2,

        Diagonally_falling = 3,

        Diagonally_rising = 4
    }
}

/*
 * Assigns integer codes to worktop connection kinds. Several lower-case or prefixed names are
 * aliases of None (0), T_left (1), T_right (2) and Diagonal (3).
 */
namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Enums
{
    public enum IDMWorktopConnectionTypes
    {
        None = 0,
        T_left = 1,
        T_right = 2,
        Diagonal = 3,
        Align = 4,
        ClickJointCapA = 5,
        ConnectionNobble = 6,
        /// <summary>
        /// Values 7, 11, 16–18, 21 and 22 belong to no member.
        /// </summary>
        ConnectionNone = None,
        ConnectionSquares = 8,
        ConnectorClosingLeftSide = 9,
        ConnectorClosingRightSide = 10,
        diagonalConnection = Diagonal,
        Exceeding = 12,
        F = 13,
        FullDepth = 14,
        InnerAttached = 15,
        Left = T_left,
        leftConnection = T_left,
        none = None,
        None_msc = 19,
        OffsetFull = 20,
        Right = T_right,
        rightConnection = T_right,
        Silicone = 23,
        V = 24,
        Vertical = 25,
    }
}

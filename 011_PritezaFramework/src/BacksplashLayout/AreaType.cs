namespace BacksplashLayout
{
    /// <summary>
    /// What lies along a side of a worktop region: a backsplash on its left or right, a column,
    /// the wall; and the directions of its sides (ZERO and _90 along and across the grain, XYZ
    /// and YYY the two switched sides).
    /// </summary>
    internal enum AreaType
    {
        LeftBacksplash,
        RightBacksplash,
        ColumnSide,
        WallSide,
        ZERO,
        _90,
        XYZ,
        YYY
    }
}

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Enums
{
    /// <summary>
    /// None is 0, so default(IDMWorktopConnectionTypes) and an unset field both read as None.
    /// </summary>
    public enum IDMWorktopConnectionTypes
    {
        None = 0,
        T_left = 1,
        T_right = 2,
        Diagonal = 3,
    }
}

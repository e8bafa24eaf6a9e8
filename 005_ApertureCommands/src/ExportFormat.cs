namespace ApertureCommands
{
    /// <summary>
    /// The two directions in which a region can be moved in its parent's region order.
    /// </summary>
    public enum ExportFormat
    {
        Fqj,
        Fqh,
    }
}

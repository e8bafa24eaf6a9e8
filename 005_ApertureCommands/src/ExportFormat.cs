namespace ApertureCommands
{
    /// <summary>
    /// Two export formats, in declared order.
    /// </summary>
    public enum ExportFormat
    {
        Format0,
        Format1,
    }
}

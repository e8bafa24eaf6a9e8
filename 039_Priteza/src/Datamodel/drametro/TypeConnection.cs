namespace Priteza.Datamodel.Drametro
{
    /// <summary>
    /// Values 1 and 2 label code ranges; the range numbers are not the enum values.
    /// </summary>
    public enum TypeConnection
    {
        /// <summary>
        /// From Range 1000 to 1999
        /// </summary>
        Tap = 1,
        /// <summary>
        /// From Range 3000 to 3999
        /// </summary>
        WashSinks = 2
    }
}

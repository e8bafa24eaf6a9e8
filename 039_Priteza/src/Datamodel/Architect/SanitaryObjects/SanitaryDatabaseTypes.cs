namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    /// <summary>
    /// Values start at 1, so 0 matches no database type.
    /// </summary>
    public enum SanitaryDatabaseTypes
    {
        Drametro = 1,
        Sani = 2,
        IDM = 3
    }
}

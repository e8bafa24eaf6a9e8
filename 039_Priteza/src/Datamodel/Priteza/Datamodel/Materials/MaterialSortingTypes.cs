namespace Priteza.Datamodel.Priteza.Datamodel.Materials
{
    /// <summary>
    /// Numbering starts at 1, so a zero value matches no member.
    /// </summary>
    public enum MaterialSortingTypes
    {
        Name = 1,
        Date = 2,
    }
}

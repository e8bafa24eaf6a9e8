namespace Priteza.Datamodel.Priteza.Datamodel.Materials
{
    /// <summary>
    /// Numbering starts at 1, so a zero value matches no member.
    /// </summary>
    public enum MaterialSortingTypes
    {
        None = 0,
        Name = 1,
        Date = 2,

        // The names the materials explorer uses.
        TEXT_SORTING = Name,
        BY_MATERIAL_NAME = Name,
        NEWLY_ADDED = Date,
    }
}

namespace Priteza.Datamodel.Priteza.Datamodel.Tiles
{
    /// <summary>
    /// Numbering starts at 1, so a zero value matches no member.
    /// </summary>
    public enum EdgeSortingTypes
    {
        Type = 1,
        Date = 2,
        Default = 3,
        ClicksOrder = 4,
        // Names MiroTo's light explorer uses for the members above.
        type = Type,
        timeAdd = Date,
    }
}

namespace Priteza.Datamodel.Priteza.Datamodel.Tiles
{
    /// <summary>
    /// Value 7 is skipped between Thickness (6) and Format (8), so casting 7 gives an undefined
    /// value.
    /// </summary>
    public enum TileSortingTypes
    {
        OrderNumber = 1,
        Destination = 2,
        Type = 3,
        Width = 4,
        Height = 5,
        Thickness = 6,
        Format = 8,
        Color = 9,
        Material = 10,
        Price = 11,
        UsegeArea = 12,
        Description = 13,
        // Names MiroTo's tile explorer uses for the members above.
        Shape = Format,
        UsageArea = UsegeArea
        
    }
}

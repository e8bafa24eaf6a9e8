namespace Priteza.Datamodel.Priteza.Datamodel.Sanitary
{
    /// <summary>
    /// Values 1–5 are contiguous; 0 is undefined.
    /// </summary>
    public enum RoomElementSortingTypes
    {
        Type = 1,
        Name = 2,
        Size = 3,
        Polygon = 4,
        Date = 5,
        ByBrand = 6,

        // The names the explorers and the settings of other versions use.
        type = Type, ByType = Type,
        name = Name, ByName = Name,
        size = Size, ByDimensions = Size,
        Poligons = Polygon, polygons = Polygon, ByPolygonCount = Polygon,
        timeAdd = Date
    }
}

/*
 * Classifies the data carried by a drag-and-drop operation, from tiles and sanitary objects to
 * files; Unknown is 0, the default for an unset value.
 */
namespace Priteza.MiroTo.SelectionBasket
{
    internal enum DragDropDataType
    {
        Unknown = 0,
        Tile = 1,
        TileCollection = 2,
        ISanitary = 3,
        RoomObject = 4,
        ListISanitary = 5,
        RegionMaterialCollection = 6,
        RegionMaterial = 7,
        CustomMural = 8,
        GroupObject = 9,
        VeltaZaFile = 10,
        TileFileFormat = 11,
        CompatibleGeometryFiles = 12,
        CompatibleTextuteFiles = 13,
    }
}

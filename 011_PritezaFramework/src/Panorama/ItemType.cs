/*
 * Item kinds with explicit values: Tile is 10 and Sanitary is 20, so the default value 0 matches
 * neither.
 */
namespace Priteza.Framework.Panorama
{
    public enum ItemType
    {
        Tile = 10,
        Sanitary = 20
    }
}

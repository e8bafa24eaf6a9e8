/*
 * Numbers the configurator's columns. Values are set explicitly, with gaps and not in declaration
 * order (Properties is 1, SanitaryLayout 280, AccentWallTile 370), so code must go by each
 * member's number, never by its position.
 */
namespace Priteza.MiroTo.Configurator
{
    public enum ConfiguratorColumns {
        Properties = 1,
        Styles = 2,        
        FloorTiles = 12,        
        FloorTileFilters = 13,
        
        SanitaryLayout = 280,
        SanitarySetsAndBaskets = 330,
        ShowerDrainGroups = 260,
        TilingOptimization = 270,

        ArmatureSets = 210,
        AccessorySets = 110,

        LightTemplates = 240,
        Furniture = 340,
        
        WallTileSets = 310,
        WallTileBoards = 290,
        FloorTileSets = 320,
        FloorTileBoards = 300,
        MainWallTiles = 350,
        WallTileCompositions = 360,
        AccentWallTile = 370,
    }
}

using System.Collections.Generic;

using Priteza.Datamodel.Details;


namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    /// <summary>
    /// Values are spaced by tens so that related types can slot in between, as 175 and 285 do;
    /// persisted numbers must not change.
    /// </summary>
    public enum DatabaseTypes
    {
        /// <summary>
        /// Unknown is 0, so it is what an unset field holds.
        /// </summary>
        Unknown = 0,
        Tile = 10,
        Sanitary = 20,
        Parquet = 30,
        Materials = 40,
        CustomMurals = 50,
        Aperture = 60,
        TileBoards = 70,
        QuickRooms = 80,
        Lights = 90,
        Accessory = 100,
        AccessorySets = 110,
        Murals = 120,
        RoofDormer = 130,
        Roof = 140,
        Grout = 150,
        Project = 160,
        TilePattern = 170,
        CustomTilePattern = 175,
        ProjectMedia = 180,
        SanitarySets = 190,
        Armature = 200,
        ArmatureSets = 210,
        Edges = 220,
        Environment = 230,
        LightTemplates = 240,
        SymbolLibrary = 250,
        ShowerDrainGroups = 260,
        TilingOptimization = 270,
        SanitaryLayout = 280,
        SanitaryLayoutTemplates = 285,
        WallTileBoards = 290,
        FloorTileBoards = 300,
        TileSets = 320,
        SanitarySetsAndBaskets=330,
        Viewpoints= 340,
        Kitchen = 350,
        KitchenTemplates = 355,
        ObjectCatalog = 360,

        /// <summary>
        /// A special database type for QR-service that is stored as copy in every prototype.
        /// </summary>
        QRBasket = 500,

        // The names the side browser (MiroTo) uses for the same catalogues.
        Tiles = Tile,
        MaterialApplication = Materials,
        Door_Window = Aperture,
        Boards = TileBoards,
        Walls_Rooms = QuickRooms,
        AccessorySet = AccessorySets,
        RoofsAndDormers = RoofDormer,
        Grouts = Grout,
        Projects = Project,
        Patterns = TilePattern,
        WayOfLayingTiles = CustomTilePattern,
        SanitarySet = SanitarySets,
        ArmatureSet = ArmatureSets,
        EdgeGroups = Edges,
        Sky = Environment,
        Light_Templates = LightTemplates,
        ViewPoint = Viewpoints,
        KitchenObjectCatalog = KitchenTemplates,
        Qr_Basket = QRBasket
    }


    /// <summary>
    /// Minimal identity shared by catalogue filters and entries: type, id and display name.
    /// </summary>
    public interface IDBCommonProperties
    {
        DatabaseTypes DatabaseType { get; }
        string ID { get; }
        string Name { get; }
    }

    /// <summary>
    /// A filter narrows a database by brand and series and keeps the objects the user picked.
    /// </summary>
    public interface IDatabaseFilters : IDBCommonProperties
    {
        IDatabaseBrand DatabaseBrand { get; set; }
        IDatabaseSeries DatabaseSeries { get; set; }

        List<IDatabaseObject> SelectedObjects { get; }
    }


    /// <summary>
    /// Catalogue entry contract; Name is read-only here and changes only through SetName.
    /// </summary>
    public interface IDatabaseObject
    {
        string ID { get; }
        string OrderNumber { get; }
        string BrandName { get; }
        string SeriesName { get; }
        string Name { get; }

        void SetName(string name);

        string Description { get; }
        string ThumbnailFileName { get; }
        DatabaseTypes DatabaseType { get; }
        IDatabaseSeries Series { get; }

        string GetToolTipText();
    }
}

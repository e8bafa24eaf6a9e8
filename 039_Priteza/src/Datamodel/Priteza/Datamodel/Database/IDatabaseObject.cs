/*
 * Catalogue kinds, plus the contracts for catalogue entries and filters. DatabaseTypes gives each
 * catalogue a number, and many later members reuse an earlier number, so several names can stand
 * for one catalogue. IDBCommonProperties carries the type, identifier and name that catalogue
 * descriptions share. IDatabaseFilters adds a brand and series choice and the list of chosen
 * objects. IDatabaseObject describes one catalogue entry with its series and tooltip text.
 */
using System.Collections.Generic;

using Priteza.Datamodel.Details;


namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    /// <summary>
    /// Explicit values are mostly 10 apart, with 175, 285 and 355 fitted between neighbours.
    /// Because aliases share values, Enum.ToString on a value such as 10 may return any of its
    /// names (Tile, Tiles, AllTiles, DT_TILES and others), so compare values rather than names. A
    /// switch also cannot list two aliases of one value as separate cases.
    /// </summary>
    public enum DatabaseTypes
    {
        /// <summary>
        /// Zero is the value of an unset field; Invalid, NONE, None and Undefined below share it,
        /// so all five names test equal to default(DatabaseTypes).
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
        /// <summary>
        /// TileSets jumps to 320 and no member has 310, so Enum.IsDefined(typeof(DatabaseTypes),
        /// 310) is false.
        /// </summary>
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
        /// <summary>
        /// Each of these is only a second name: MaterialApplication == Materials is true and both
        /// are 40.
        /// </summary>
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
        Qr_Basket = QRBasket,

        // The names the basket browser and its list view (MiroTo, SanitaryBrowser) use for the same catalogues.
        AllTiles = Tile,
        Apertures = Aperture,
        Armatures = Armature,
        CustomMural = CustomMurals,
        CustomTilePatterns = CustomTilePattern,
        DT_MATERIALS = Materials,
        DT_SANITARY = Sanitary,
        DT_TILES = Tile,
        DatabaseDrainGroup = ShowerDrainGroups,
        DatabaseFloorBoardLayout = FloorTileBoards,
        DatabaseSanitaryLayout = SanitaryLayout,
        DatabaseTypeAccessorySet = AccessorySets,
        DatabaseTypeArmatureSet = ArmatureSets,
        DatabaseTypeGrout = Grout,
        DatabaseTypeLightTemplate = LightTemplates,
        DatabaseTypeSanitary = Sanitary,
        DatabaseTypeSanitarySet = SanitarySets,
        DatabaseTypeTile = Tile,
        DatabaseTypeTileOptimization = TilingOptimization,
        DatabaseTypeTileSet = TileSets,
        DatabaseTypeViewpoint = Viewpoints,
        DatabaseWallBoardLayout = WallTileBoards,
        Dormers = RoofDormer,
        FloorTileBoard = FloorTileBoards,
        FullSanitaries = Sanitary,
        Invalid = Unknown,
        KitchenTemplate = KitchenTemplates,
        Light = Lights,
        LightsTemplates = LightTemplates,
        Material = Materials,
        NONE = Unknown,
        None = Unknown,
        Qr = QRBasket,
        QuickRoom = QuickRooms,
        Rooms = QuickRooms,
        SaniLayoutTemplate = SanitaryLayoutTemplates,
        SanitairLayouts = SanitaryLayout,
        SanitaryLayouts = SanitaryLayout,
        ShowerDrainGroup = ShowerDrainGroups,
        TemplatesIDMKitchens = KitchenTemplates,
        TemplatesIDMSanLayout = SanitaryLayoutTemplates,
        TemplatesShowerDrains = ShowerDrainGroups,
        TileOptimization = TilingOptimization,
        TileOptimizationSettings = TilingOptimization,
        TilePatterns = TileBoards,
        TileSet = TileSets,
        TilesSets = TileSets,
        Undefined = Unknown,
        UserEdges = Edges,
        Viewpoint = Viewpoints,
        WallTileBoard = WallTileBoards,

        // Catalogues the browsers name that have no value above; numbers follow on from QRBasket.
        // Those set to a member above are that catalogue under the name the list view, the side browser
        // or the light browser tests it by (the database object the branch takes, the manager that fires).
        Art = 600,
        /// <summary>
        /// Numbering goes on in steps of 10, and a name set to an earlier member still uses up its
        /// slot: Ceramic is 670, ClassicTilePatterns is 170, and Colors jumps to 690, leaving 680
        /// unused.
        /// </summary>
        B4AAssets = 610,
        BasinStone = 620,
        BasketAndTileFaucetKit = 630,
        BasketBrowser = 640,
        CabinetProduct = 650,
        Ceiling = 660,
        Ceramic = 670,
        ClassicTilePatterns = TilePattern,
        Colors = 690,
        CompositeMurals = CustomMurals,
        ConstructionTiles = 710,
        Curtains = 720,
        DatabaseObject = 730,
        DatabaseSanitaryFavoriteType = 740,
        DatabaseTypeDimension = 750,
        DatabaseTypeExchange = 760,
        DatabaseTypeHuman = 770,
        DatabaseTypeLayout = 780,
        DatabaseTypeMediaImage = 790,
        DatabaseTypeMediaObject = 800,
        DatabaseTypePanorama = 810,
        DatabaseTypeRefurbish = 820,
        Decor = 830,
        Doors = 840,
        Eastern = 850,
        EdgesGroutsColorScheme = Edges,
        ExcelExportTemplate = 870,
        Faucet = 880,
        FavoriteCategories = 890,
        FavoriteSeries = 900,
        Floor = 910,
        Floors = Tile,
        FlrDecalImage = 930,
        FlrImage = 940,
        FurnPanorama = 950,
        Furniture = 960,
        Glasses = 970,
        GlobalContours = 980,
        GlobalMappings = 990,
        GonasBrowser = 1000,
        GroundEdges = Edges,
        GroutDrafts = Grout,
        HDRTemplatesImg = 1030,
        HydronicRadiator = 1040,
        HydronicSteelPanelRadiator = 1050,
        HydronicUnderfloorHeating = 1060,
        IDM = 1070,
        IDMKitchenDB = Kitchen,
        IDMPANEL = 1090,
        IDMToiletDB = 1100,
        IMdxPanorama = 1110,
        Island = 1120,
        KitchenLayouts = SanitaryLayoutTemplates,
        KitchenMultiLayouts = KitchenTemplates,
        KitchenPieces = Kitchen,
        Layout = 1160,
        LiftSystems2D = 1170,
        Luminaires3DModel = 1180,
        Mapping = 1190,
        Maps = 1200,
        MaterialGroup = 1210,
        Mirror = 1220,
        MirrorCabinet = 1230,
        Model3D = 1240,
        Model3DComplexAssemblies = 1250,
        ModelIDM = 1260,
        ModelIDM3DFurniture = 1270,
        Module = 1280,
        ModulePanorama = 1290,
        NewPhotorealisticPics = 1300,
        OtherItems = 1310,
        OutputMarkers = SymbolLibrary,
        PDFExportTemplate = 1330,
        PaintingProduct = 1340,
        PanoramaPhoto = 1350,
        Perspective = 1360,
        Photo = 1370,
        PictureFrame = 1380,
        PlinthMappings = 1390,
        PlinthSeries = 1400,
        Presentation = 1410,
        Product = 1420,
        ProductDisplay = 1430,
        ProjectPicturesObjects = ProjectMedia,
        Recent = 1450,
        RenderTemplates = 1460,
        RoofObjects = Roof,
        Room = 1480,
        SaniCataloge = Sanitary,
        SaniKitchen = Kitchen,
        SaniOpticio = 1510,
        SanitaryCatalog = Sanitary,
        SanitaryItems = Sanitary,
        SanitaryObject = 1540,
        SanitaryPanorama = 1550,
        SanitarySensorTemplates = Lights,
        Sanitary_Custom = 1570,
        Screenshot = 1580,
        SelectedItemTemplate = 1590,
        ShowerGroup = ShowerDrainGroups,
        SketchUpObjects = 1610,
        SurfaceSeries = 1620,
        Technics = 1630,
        Template = 1640,
        TerrainPatterns = 1650,
        TileBorder = 1660,
        TileGroup = Tile,
        TobeUpdate = 1680,
        Video = 1690,
        Wall = 1700,
        WeatherCondition = Environment,
        Western = 1720,
        Windows = 1730,
        WordExportTemplate = 1740,
        WordMail = 1750,
        YouTube = 1760
    }


    /// <summary>
    /// Minimal identity of a catalogue item or filter: its catalogue kind, identifier and display
    /// name, all read-only through this interface.
    /// </summary>
    public interface IDBCommonProperties
    {
        DatabaseTypes DatabaseType { get; }
        string ID { get; }
        string Name { get; }
    }

    /// <summary>
    /// Brand and series can be set through the interface. SelectedObjects has no setter, so callers
    /// change the list's contents while the implementer owns the list instance.
    /// </summary>
    public interface IDatabaseFilters : IDBCommonProperties
    {
        IDatabaseBrand DatabaseBrand { get; set; }
        IDatabaseSeries DatabaseSeries { get; set; }

        List<IDatabaseObject> SelectedObjects { get; }
    }


    /// <summary>
    /// One catalogue entry. It declares its own ID, Name and DatabaseType instead of inheriting
    /// IDBCommonProperties, so a class must implement both interfaces before its objects can be
    /// passed where IDBCommonProperties is expected.
    /// </summary>
    public interface IDatabaseObject
    {
        string ID { get; }
        string OrderNumber { get; }
        string BrandName { get; }
        string SeriesName { get; }
        string Name { get; }

        /// <summary>
        /// Name has no setter here, so SetName is the only way this interface offers to change it.
        /// </summary>
        void SetName(string name);

        string Description { get; }
        string ThumbnailFileName { get; }
        /// <summary>
        /// Holds a DatabaseTypes value; because of the aliases, compare it by value and not by its
        /// ToString text.
        /// </summary>
        DatabaseTypes DatabaseType { get; }
        IDatabaseSeries Series { get; }

        string GetToolTipText();
    }
}

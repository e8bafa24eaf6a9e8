using System.ComponentModel;

namespace Priteza.Framework.UI.Tools
{
    /// <summary>
    /// Values are fixed numbers, so changing one alters what stored or exchanged values mean.
    /// </summary>
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum ToolTypes
    {
        #region Position set tools
        none = 0x00,                    // neni vybran zadny nastroj

        Select = 0x01,
        SelectRegion = 0x02,
        Zooming = 0x03,
        Pan = 0x04,
        Ruler = 0x05,
        DrawDimension = 0x06,           // dimension tool kreslici rozmery
        DrawChainDimension = 0x07,      // dimension tool kreslici retezec dimenzi
        DrawTileSizeDimension = 0x08,   // dimension nastroj meric velikost csiel
        DrawGroutInfoDimension = 0x09,  // dimension tool kreslici spary

        DrawOutputLine = 0x0A,
        DrawLabel = 0x0B,

        OutputSymbol = 0x0C,
        PictureOutputSymbol = 0x0D,
        PasteLabel = 0x0E,
        PasteOutputSymbol = 0x0F,
        PlaceLabelFromLibrary = 0x10,
	      PlacePlanPageElement = 0x11,	
	      PlacePicturePageElement = 0x12,
	      DrawProjectionLine = 0x13,
	      SetRoomElementDistanceTool = 0x14,
	      CenteringByTwoPointsTool = 0x15,
	      SpecifyScale = 0x16,
	      EditGridTool = 0x17,

        TransformObject = 0x18,
        TransformMural = 0x19,
        TransformAperture = 0x1A,
        TransformUnderlayImage = 0x1B,
        TransformUnderlayDxf = 0x1C,

        #endregion

        #region Mural Drawing Tools

        DrawShape = 0x1D,
        DrawFreeMural = 0x1E,
        DrawFreeRegion  = 0x1F,
        DrawOutlinedMural = 0x20,
        DrawWalls = 0x21,

        Hollow = 0x22,
        FreeHollow = 0x23,
        Hole = 0x24,
        Door = 0x25,
        Window = 0x26,
        PasteAperture = 0x27,
        CornerWindow = 0x28,
        DividerMural = 0x29,
        BlockMural = 0x2A,
        CornerMural = 0x2B,
        ColumnMural = 0x2C,
        PipeShaftMural = 0x2D,
        CustomMural = 0x2E,
        ConceptMural = 0x2F,
        CountertopMural = 0x30,
        PasteCustomMural = 0x31,

        PasteMural = 0x32,
        ShowerGroup = 0x33,

        RoomObject = 0x34,
        PasteRoomObject = 0x35,

        Impact = 0x36,
        AddWater = 0x37,
        AccessorySet = 0x38,

        RectangleRegion = 0x39,
        RoundRegion = 0x3A,
        PasteRegion = 0x3B,

        HorizontalBorder = 0x3C,
        VerticalBorder = 0x3D,
        FreeBorder = 0x3E,
        RegionBorder = 0x3F,

        RoofBevel = 0x40,
        RoofCorner = 0x41,
        RoofCornerTriangular = 0x42,
        RoofDormer = 0x43,
        RoofDelimiter = 0x44,
        RoofDormerRectangular = 0x45,
        RoofDormerTriangular = 0x46,
        RoofDormerHipped = 0x47,
        RoofDormerSpan = 0x48,
        RoofDormerGable = 0x49,
        RoofDormerTopRounded = 0x4A,

        
        SingleTile = 0x4B,
        #endregion

        SelectArea = 0x4C,

        DrawConstruction = 0x4D,
        CreateDxfRegion=0x4E,
        PlaceDecorations = 0x4F,
        RemoveDecorations=0x50,
        
        #region Tile Editing Tools
        RotateTiles = 0x51,
        FlipTilesX = 0x52,
        FlipTilesY = 0x53,
        RemoveTiles = 0x54,

        PasteTiling = 0x55,
        PasteTexture = 0x56,

        TexturingRegion = 0x57,
        TilingRegion = 0x58,
        TilingSchema = 0x59,
        TilingWallBoard = 0x5A,
        TilingFloorBoard = 0x5B,
        Grout = 0x5C,

        /// <summary>
        /// Implicit values 0x5D and 0x5E, which fill the gap before PointLight (0x5F).
        /// </summary>
        PlaceFixedBoard,
        TransformWallBoard,

        #endregion

        #region Light Tools

        PointLight = 0x5F,
        SpotLight = 0x60,
        PasteLight = 0x61,
        RoomObjectLight = 0x62,
        ChainLights = 0x63,
        PasteLightContainer = 0x64,

        #endregion

        #region Edge Shapes and Profiles

        EdgeOverlap = 0x65,
        EdgeTileCut45 = 0x66,
        EdgeProfile = 0x67,
		FreeEdgeProfile = 0x68,
        EdgeTransition = 0x69,

        #endregion
        ModuleElement = 0x6A,
        TilingOptimization = 0x6B,

		/// <summary>
		/// The members after this one are implicit: Custom 0x6D, PasteMaterial 0x6E,
		/// GetDistanceToPickedPoint 0x6F, ZoomRegion 0x70, ZoomWindow 0x71. Insert new members only
		/// at the end.
		/// </summary>
		ApertureWindow = 0x6C
        #region Custom Tool
        ,Custom 
        #endregion
        ,PasteMaterial

        , GetDistanceToPickedPoint

		, ZoomRegion,
ZoomWindow
		, FillRegion,
        // none under the names other versions give it.
        None = none, Unknown = none,
        // Select under the names other versions give it.
        SingleSelect = Select, SanitaryObjectSelector = Select,
        // Zooming under the names other versions give it.
        Lupa = Zooming,
        // Ruler under the names other versions give it.
        Measurments = Ruler,
        // TransformObject under the names other versions give it.
        MoveTool = TransformObject, SanitaryMove = TransformObject,
        // TransformAperture under the names other versions give it.
        MoveAperture = TransformAperture,
        // DrawShape under the names other versions give it.
        GenericDraw = DrawShape,
        // DrawWalls under the names other versions give it.
        DrawWall3D = DrawWalls, Wall = DrawWalls,
        // Hole under the names other versions give it.
        HoleAperture = Hole,
        // Door under the names other versions give it.
        EDIT_ADD_DOOR = Door,
        // Window under the names other versions give it.
        CreateWindow = Window, EDIT_ADD_WINDOW = Window, AddDoorWindow = Window, DOOR_WINDOW = Window,
        // RoofDormer under the names other versions give it.
        AddRoofDormers = RoofDormer,
        // PasteAperture under the names other versions give it.
        EditApertureIfClipboardContainsData = PasteAperture,
        // RoomObject under the names other versions give it.
        MountRoomObject = RoomObject,
        // PasteRoomObject under the names other versions give it.
        RTB_PASTE = PasteRoomObject,
        // PasteRegion under the names other versions give it.
        RegionPaste = PasteRegion,
        // PasteOutputSymbol under the names other versions give it.
        OutputPaste = PasteOutputSymbol,
        // SingleTile under the names other versions give it.
        Tile = SingleTile,
        // CreateDxfRegion under the names other versions give it.
        DXFImportRegionsTool = CreateDxfRegion,
        // PlaceDecorations under the names other versions give it.
        DecoTile = PlaceDecorations,
        // PointLight under the names other versions give it.
        LightPoint = PointLight,
        // SpotLight under the names other versions give it.
        LightSpot = SpotLight,
        // PasteLight under the names other versions give it.
        LightPaste = PasteLight,
        // PasteLightContainer under the names other versions give it.
        LightPasteLightContainerData = PasteLightContainer,
        // EdgeProfile under the names other versions give it.
        Edges = EdgeProfile,
        // Tools of their own that other versions use, numbered on from FillRegion (0x72).
        CornerSelection = 0x73,
        DefiningCorridor = 0x74,
        DrawRoomRegion3D = 0x75,
        EditBorderIfClipboardContainsData = 0x76,
        GroupMuralEditTool = 0x77,
        LightPointContainer = 0x78,
        MakeCutOut = 0x79,
        OtherToolTypes_RoofDormer128 = 0x7A,
        OtherToolTypes_RoofDormer128SelectAperture = 0x7B,
        Paste = 0x7C,
        PasteGroupObject = 0x7D,
        PasteRegionMaterialTransform = 0x7E,
        Pick_texture = 0x7F,
        Pick_tiling = 0x80,
        PlaceGroup3D = 0x81,
        PlaceableObjectRotation = 0x82,
        RoomArraengeObject = 0x83,
        SanitaryRotate = 0x84,
        SelectTile = 0x85,
        SelectWindow = 0x86,
        ShowerDrain = 0x87,
        TileEdit = 0x88,
        UniversalTool = 0x89,
        WallEditor = 0x8A,
        groupCopySpecial = 0x8B,
        pasteSpecial = 0x8C,
        tooltip = 0x8D,
    }
}

/*
 * Defines the numeric codes used for output drawings: item alignment bits, drawing layer IDs, a
 * flag set with one bit per layer, and groups for dimensions and quantities. The two layer enums
 * share layer names but not values. DrawingLayersTypes numbers each layer as a plain ID, while the
 * internal DrawingLayerTypes gives each layer a single bit, so a whole set of layers fits in one
 * value. Several enums carry aliases, which are names equal to another member's value, so
 * comparing or parsing treats an alias and its target as one member.
 */
using System;
using System.Windows.Forms;

namespace Priteza.Datamodel.Output
{
	#region ItemAligningTypes
	/// <summary>
	/// None has its own bit, 0x10, apart from the four side bits, so it can be combined with them;
	/// it is not the zero value, because Center is.
	/// </summary>
	[Flags]
	public enum ItemAligningTypes
	{
		//Creating
		None			= 16,
		/// <summary>
		/// Center is zero and means no side bit is set, so test it with == rather than a bitwise
		/// check, since a check against a zero flag succeeds for every value.
		/// </summary>
		Center			= 0,
		Left			= 0x01,
		Right			= 0x02,
		Top				= 0x04,
		Bottom			= 0x08,
		/// <summary>
		/// Corners are unions of a vertical and a horizontal side, e.g. TopLeft = Top | Left = 0x04
		/// | 0x01 = 0x05, and BottomRight = 0x08 | 0x02 = 0x0A.
		/// </summary>
		TopLeft			= 0x05,
		TopRight		= 0x06,
		BottomLeft		= 0x09,
		BottomRight		= 0x0A,
	}
	#endregion ItemAligningTypes

	#region DrawingLayers
	/// <summary>
	/// Values here are plain IDs, not bits: DoorWindowFilling is 0x03, the same number as
	/// ParallelProjection | WallsOutline, so these members cannot be OR-ed into a set of layers.
	/// </summary>
	public enum DrawingLayersTypes
	{
		None				 = 0x00000000,

		/// <summary>
		/// The base IDs come in blocks 0x01–0x04, 0x0a–0x10, 0x1e–0x29 and 0x3c–0x44, with unused
		/// numbers between the blocks.
		/// </summary>
		ParallelProjection   = 0x00000001,
		WallsOutline		 = 0x00000002,

		DoorWindowFilling    = 0x00000003,
		DoorWindowTexture    = 0x00000004,

		SanitaryOutline			 = 0x0000000a,
		SanitaryTexture			 = 0x0000000b,
		SanitaryAccessibilityArea = 0x0000000c,
		SanitaryIndices			 = 0x0000000d,
		SanitaryBounds			 = 0x0000000e,

		RoomDecorations		= 0x0000000f,
		RoomAccessories		= 0x00000010,

		Regions				 = 0x0000001e,
		RegionTexture		 = 0x0000001f,
		TileGrid			 = 0x00000020,
		TileCuts			 = 0x00000021,
		TileTexture			 = 0x00000022,
		TileStartpoints		 = 0x00000023,
		TileIndices			 = 0x00000024,
		AdjoiningSurfaces	 = 0x00000025,
		TileCutsOutline		 = 0x00000026,
		RegionArea			 = 0x00000027,
		TileOffcutReusage	 = 0x00000028,

		TechnicalRegions		=0x00000029,

		Dimensions				  = 0x0000003c,
		Labels					  = 0x0000003d,
		ElevationMarks			  = 0x0000003e,
		WallMuralIndices		  = 0x0000003f,
		OutputLabelsAndFrames	  = 0x00000040,
		OutputSanitaryReference	  = 0x00000041,
		OutputTileReference		  = 0x00000042,
		OutputKitchenReference	  = 0x00000043,
		OutputLegend			  = 0x00000044,

		// Names used by the views and the layer menu (DrawingLayersControl) for the layers above.
		AccessibilityArea = SanitaryAccessibilityArea,
		/// <summary>
		/// Each alias holds the same value as its target, so a switch cannot have case labels for
		/// both, and parsing either name gives the same number.
		/// </summary>
		Accessories = RoomAccessories,
		ApertureDetails = DoorWindowTexture,
		Apertures = DoorWindowFilling,
		Decorations = RoomDecorations,
		Dimension = Dimensions,
		Drawing3D = ParallelProjection,
		Indices = WallMuralIndices,
		LABELS = Labels,
		LabelsAndFrame = OutputLabelsAndFrames,
		LabelsSymbols = Labels,
		LegendOutput = OutputLegend,
		ObjectBounds = SanitaryBounds,
		ObjectIndices = SanitaryIndices,
		ObjectOutline = SanitaryOutline,
		ObjectOutputReferenceImage = OutputSanitaryReference,
		ObjectTexture = SanitaryTexture,
		Region = Regions,
		SaniObjectBounds = SanitaryBounds,
		SaniOutline = SanitaryOutline,
		SanitaryIndexes = SanitaryIndices,
		TechnicalRegion = TechnicalRegions,
		TileOutline = TileCutsOutline,
		TilePaint = TileCuts,
		TileReferenceImage = OutputTileReference,
		TileStartingPoint = TileStartpoints,
		WallProjection = WallsOutline,

		// Further layers of the views, from 0x100 on; a name that draws one of the layers above is its alias.
		AccessoriesOutputReferenceImage = 0x00000100,
		/// <summary>
		/// Each name in this block takes 0x100 plus its place in the list, and an alias keeps its
		/// target's value, so its place's number is skipped: dimensionLayer stands where 0x116
		/// would be, and Domain is therefore 0x117.
		/// </summary>
		Aperture = 0x00000101,
		Aperture3D = 0x00000102,
		ApertureFrame = 0x00000103,
		ApertureOpening = 0x00000104,
		AperturesGeometry2D = 0x00000105,
		AperturesTechRegion2D = 0x00000106,
		AreaName = 0x00000107,
		BackgroundImages = 0x00000108,
		BaseboardsGeometry2D = 0x00000109,
		BoundaryTilesRegionsShowGap = 0x0000010a,
		Broken = 0x0000010b,
		Ceiling = 0x0000010c,
		CommonLabels = 0x0000010d,
		CommonWallFaces = 0x0000010e,
		CommunicationDevice = 0x0000010f,
		ControllingDimensions = 0x00000110,
		Covering = 0x00000111,
		CSW = 0x00000112,
		DecorativeTextures = 0x00000113,
		Defaults_Points_Layer = 0x00000114,
		DelineationAxes2D = 0x00000115,
		dimensionLayer = Dimensions,
		Domain = 0x00000117,
		Door2D = 0x00000118,
		Door3D = 0x00000119,
		FalllinieRegions = 0x0000011a,
		FieldOfView = 0x0000011b,
		Floor = 0x0000011c,
		FloorFinish2D = 0x0000011d,
		Furnishing = 0x0000011e,
		Furniture = 0x0000011f,
		/// <summary>
		/// Image3D and LabelsAndSymbols are both aliases, so 0x120 and 0x121 are skipped and
		/// LayerCeiling is 0x122.
		/// </summary>
		Image3D = ParallelProjection,
		LabelsAndSymbols = Labels,
		LayerCeiling = 0x00000122,
		LayerFloor = 0x00000123,
		LayerOutline = 0x00000124,
		LayerRoomObject = 0x00000125,
		LayerRoomObject2nd = 0x00000126,
		LayerTexture = 0x00000127,
		LayerWallSurface = 0x00000128,
		Lines = 0x00000129,
		MUR_1_Structure = 0x0000012a,
		MUR_2_Engineering2D = 0x0000012b,
		MUR_3_InnerFinish = 0x0000012c,
		Mural = 0x0000012d,
		MuralInWalls = 0x0000012e,
		NADA = 0x0000012f,
		Names = 0x00000130,
		ObjectReferenceMark = 0x00000131,
		ObjectReferenceText = 0x00000132,
		Opening = 0x00000133,
		OpenInspection = 0x00000134,
		OutputIndexes = WallMuralIndices,
		OutputLines = 0x00000136,
		PlaceFullTileMeasures = 0x00000137,
		ProjectionPointsRoom = 0x00000138,
		RandomTates = 0x00000139,
		RegionAnglesAndNames = 0x0000013a,
		RegionRoutes = 0x0000013b,
		RegionSegmentBorder = 0x0000013c,
		RegionSegmentFill = 0x0000013d,
		RegionsInnerSplit = 0x0000013e,
		RegionsOutline = 0x0000013f,
		RenderAllRegions = 0x00000140,
		RenderAllRegionsEXPM = 0x00000141,
		ReusedTiles = TileOffcutReusage,
		RoofBevel2D = 0x00000143,
		Roofs = 0x00000144,
		RoomEngravings = 0x00000145,
		RoomFaces = 0x00000146,
		RoomFacesAssociatedMode = 0x00000147,
		RoomFloor = 0x00000148,
		RoomName = 0x00000149,
		RoomObject = 0x0000014a,
		RoomObjects = 0x0000014b,
		RoomObjectsBitmaps = SanitaryTexture,
		RoomObjectsDrawing = SanitaryOutline,
		RoomObjectsLayer = SanitaryBounds,
		RoomShapeMarks = 0x0000014f,
		RoomText = 0x00000150,
		RulerRegions = 0x00000151,
		SaniObjectPicture = SanitaryTexture,
		SaniObjects = 0x00000153,
		SanitaryElectricalPlan = 0x00000154,
		SanitaryElectricalPlanCalloutline = 0x00000155,
		SanitaryElectricalPlanFormattedText = 0x00000156,
		SanitaryElectricalPlanUnformattedText = 0x00000157,
		SanitaryEquipmentWorkingArea = SanitaryAccessibilityArea,
		SegmentThickness = 0x00000159,
		ShadowOpening2D = 0x0000015a,
		SocketsWall2D = 0x0000015b,
		Source = 0x0000015c,
		StartingPoint = 0x0000015d,
		TechnicalDevices = TechnicalRegions,
		TechnologicMaterial = 0x0000015f,
		TechnologicTextures = 0x00000160,
		TechnologicTexturesBuildingMaterial = 0x00000161,
		Text = 0x00000162,
		Textures = 0x00000163,
		TileCutParts = TileCuts,
		TiledRegionStartingPointDrawing = 0x00000165,
		TiledRegionTextures = 0x00000166,
		TileFillEqualPatterns = 0x00000167,
		Tiles = 0x00000168,
		TilesColors = 0x00000169,
		Tiling = 0x0000016a,
		TrapezesDdivider = 0x0000016b,
		UnitMarks = 0x0000016c,
		Vertices = 0x0000016d,
		View3D = 0x0000016e,
		VolumeInfo = 0x0000016f,
		Wall = 0x00000170,
		WallBackSide = 0x00000171,
		WallBorder2D = 0x00000172,
		WallFinishRegion2D = 0x00000173,
		WallStructureRegion2D = 0x00000174,
		WallSurface2D = 0x00000175,
		WallTechRegion2D = 0x00000176,
		WaterCollector2D = 0x00000177,
		Window2D = 0x00000178,
		Window3D = 0x00000179,
		WorktopText = 0x0000017a
	}

	/// <summary>
	/// Each layer owns one bit, so a set of layers is an OR of members, e.g. Dimensions | Labels =
	/// 0x4000 | 0x8000 = 0xC000. The numbers differ from DrawingLayersTypes: WallsOutline is 0x02
	/// there but 0x01000000 here, and 0x02 here is SanitaryOutline. Converting between the two
	/// enums therefore has to go by name, because casting the number maps layers onto the wrong
	/// ones.
	/// </summary>
	[Flags]
	internal enum DrawingLayerTypes
	{
		/// <summary>
		/// Zero is the empty set with no layer selected.
		/// </summary>
		None					 = 0x00,

		ParallelProjection	     = 0x00000001,
		SanitaryOutline		   = 0x00000002,
		SanitaryTexture		   = 0x00000004,
		SanitaryAccessibilityArea = 0x00000008,
		SanitaryIndices		   = 0x00000010,
		Regions				 = 0x00000020,
		RegionTexture		 = 0x00000040,
		TileGrid			 = 0x00000080,
		TileCuts			 = 0x00000100,
		TileTexture			 = 0x00000200,
		TileStartpoints		 = 0x00000400,
		TileIndices			 = 0x00000800,
		DoorWindowFilling	 = 0x00001000,
		DoorWindowTexture	 = 0x00002000,
		Dimensions			 = 0x00004000,
		Labels				 = 0x00008000,
		WallMuralIndices		  = 0x00010000,
		AdjoiningSurfaces		  = 0x00020000,
		OutputLabelsAndFrames	  = 0x00040000,
		OutputSanitaryReference	  = 0x00080000, //not needed at the moment (missing own stencil)
		OutputTileReference		  = 0x00100000,
		ElevationMarks			  = 0x00200000,
		SanitaryBounds			  = 0x00400000, //not needed at the moment (missing own stencil)
		TileCutsOutline			  = 0x00800000,
		WallsOutline			  = 0x01000000,
		RegionArea				  = 0x02000000,
		RoomDecorations			  = 0x04000000,
		RoomAccessories			  = 0x08000000,
		TileOffcutReusage		  = 0x10000000,
		OutputKitchenReference	  = 0x20000000,
		/// <summary>
		/// This is 0x40000000, the highest bit below the sign bit of the int underlying the enum,
		/// so no positive bit is left for another layer.
		/// </summary>
		TechnicalRegions		  = 0x40000000
	}

	#endregion DrawingLayers

	#region GeneralDimensionTypes
	/// <summary>
	/// Element groups use bits 0x01 to 0x80 and the room output groups use 0x100 to 0x10000, so
	/// masking with 0xFF keeps only element groups; e.g. Walls | Apertures | Tiles = 0x01 | 0x08 |
	/// 0x200 = 0x209, and masking that with 0xFF gives 0x09.
	/// </summary>
	[Flags]
	public enum GeneralDimensionTypes
	{
		None					= 0x00000000,

		Walls					= 0x00000001,
		RawWalls				= 0x00000002,
		Roofs					= 0x00000004,
		Apertures				= 0x00000008,
		Murals					= 0x00000010,
		RoomElementGroups		= 0x00000020, 
		RoomObjects				= 0x00000040,
		Regions					= 0x00000080,

		// Room output groups: quantities of the room's coverings and the overall measures.
		TotalArea				= 0x00000100,
		Tiles					= 0x00000200,
		Materials				= 0x00000400,
		Grouts					= 0x00000800,
		Decors					= 0x00001000,
		WallTilesExcluded		= 0x00002000,
		FloorAdditional			= 0x00004000,
		TotalFacadeHeight		= 0x00008000,
		OVERALL					= 0x00010000,

		// Names the output shells use for the groups above.
		Wall					= Walls,
		/// <summary>
		/// Mural and MuralsOnFace both equal Murals, so a value holding that bit matches all three
		/// names.
		/// </summary>
		Mural					= Murals,
		MuralsOnFace			= Murals,
		WindowsAndDoorsOnFace	= Apertures,
		GroupObject				= RoomElementGroups,
		SaniObjGroup			= RoomObjects
	}
	#endregion GeneralDimensionTypes
}

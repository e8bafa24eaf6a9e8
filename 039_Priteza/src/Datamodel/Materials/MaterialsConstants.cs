namespace Priteza.Datamodel.Materials
{
	/// <summary>
	/// Unknown is 0, so an unassigned ImageSource reads as Unknown.
	/// </summary>
	public enum ImageSource
	{
		Unknown = 0,
		Tiles
	}

	/// <summary>
	/// Defines the in use types of materials (e.g. faucets or glass)
	/// </summary>
	public enum MaterialAssociation
	{
		/// <summary>
		/// Default is 0, so an unset association reads as Default. All later members are numbered
		/// implicitly, and inserting one in the middle shifts every following value.
		/// </summary>
		Default = 0,
		Bronze,
		BronzeMatte,
		BronzeBrushed,
		Ceramics,
		CeramicsWhite,
		CeramicsBlack,
		CeramicsGlossy,
		CeramicsSemiGlossy,
		Chrome,
		ChromeMatte,
		ChromeBlack,
		ChromeBlackMatte,
		Copper,
		CopperMatte,
		CopperBrushed,
		Gold,
		GoldMatte,
		Glass,
		GlassFrosted,
		GlassGreen,
		GlassWindow,
		Mirror,
		Plastic,
		PlasticGray,
		PlasticBlack,
		Silk,
		Steel,
		Stone,
		Tile,
		TileMatte,
		TileSemiMatte,
		TileSemiPolished,
		TileGlossy,
		TilePolished,
		TileMetallic,
		TileMetallicPolished,
		TileMetallicMatte,
		TileGlazed,
		TileStructured,
		TileLappato,
		Parquet,
		ParquetMatte,
		ParquetSemiMatte,
		ParquetGlossy,
		Water,
		Wood,
		Travertine,
		Grout,
		// The material of window sills, which the settings take as their default.
		RegionWindowSill,
		BlackPlastic2 = PlasticBlack,
		BlueGlass = 51,
		Dash = 52,
		DoubleAssociation = 53,
		GlassAll = 54,
		GlassExt = 55,
		InsideCar = 56,
		InvisibleObjectAssociation = 57,
		None = Default,
		NoneAll = 59,
		Plinthboard = 60,
		RoomSkeleton = 61,
		Selected = 62,
		SEMA_BlackPlastic = PlasticBlack,
		SEMA_GrayPlastic = PlasticGray,
		SEMA_Plastic = Plastic,
		SEMA_Steel = Steel,
		StandardMural = 67,
		StoneAll = 68,
		TextureOnTwoSides = 69,
		WallAssociativeMaterial = 70,
		WaterTemplate = Water,
		WoodAll = 72,
	}

	/// <summary>
	/// Values are explicit. Only Simple (0) and Common (1) share numbers with
	/// MaterialParameterCategory. Internal, for example, is 4 here but 2 there, so the two enums
	/// must not be cast into each other.
	/// </summary>
	public enum MaterialParameterTarget
	{
		Simple = 0,
		Common = 1,
		RealTime = 2,
		PhotoTuning = 3,
		Internal = 4,
		Advanced = 5
	}

	public enum MaterialParameterCategory
	{
		Simple = 0,
		Common = 1,
		Internal = 2,
		Reflection = 3,
		Refraction = 4,
		Brdf = 5,
		MapsAndOther = 6,
		Diffuse = 7,
		AmbientOcclusion = 8,
		Anisotropy = 9,
		FinalGathering = 10
	}

	/// <summary>
	/// Defines the behavior of the material-parameter how they get
	/// represented in the ui.
	/// </summary>
	public enum MaterialParameterUiWidget
	{
		None = 0,
		Text = 1,
		Slider = 2,
		Color = 3,
		Image = 4,
		Check = 5,
		Combo = 6,
		Percentage = 7,
	}
}

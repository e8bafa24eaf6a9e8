namespace Priteza.Datamodel.Sani
{
	/// <summary>
	/// This enum defines different types of conncetions. 
	/// Primary use is for Connections which has multiple tables (like Accessorie or Armatur).
	/// </summary>
	public enum ObjectConnectionTypes
	{
		/// <summary>
		/// Starts at 1, so the default value 0 matches no member.
		/// </summary>
		Armature = 1,
		Accessorie = 2,
		Schema = 3,
		// The object's own connection points (pin, sockets, water), written by the sanitary
		// browser's object operations and read by its list (032) under both names.
		Sanitary = 4,
		ConnectionPoint = Sanitary
	}

	/// <summary>
	/// This enum defines different types of conncetions. This types are internal and only used for support
	/// for intern structures (i.e. shinyness in geometry variations).
	/// </summary>
	public enum InternalObjectConnectionTypes
	{
		/// <summary>
		/// Standard, value or whatsoever. Only used if no special type (like following) is defined.
		/// </summary>
		None = 0,

		/// <summary>
		/// Shinyness
		/// </summary>
		GeometryVariationGroup = 10,

		/// <summary>
		/// Groups together parts of an IDMObject to define one highlightable/selectable group separate from other groups. I.e. col
		/// </summary>
		ObjectPartGroup = 20,

		/// <summary>
		/// Holds the point where the object is placed in a layout; it takes the free value between
		/// the part groups and the pins.
		/// </summary>
		LAYOUT_CONNECTION = 30,

		/// <summary>
		/// Represents a sani object pin connection. 
		/// </summary>
		InternalPin = 40
	}


	/// <summary>
	/// Diverent constants used by DefaultSaniEffectsGenerator are set here.
	/// </summary>
	public enum AnimationTypes
	{
		/// <summary>
		/// None is 1, not 0, so a zero-initialized field does not read as None.
		/// </summary>
		None = 1,
		Rotation,
		Translation,
		// Movements of IDM fronts (IDMCarcaseBasicShape.ShelvesHingesAndHandles: a drawer moves, a door swings about its pivot) and of the sanitary exporters (032).
		ContinuousMove = Translation,
		Swing = Rotation,
		Slide = 6,
		BranchSlide,
		OpenClose,
		OpenCloseTwoSided
	}

	public enum ConnectionPointTypes
	{
		Socket = 1,
		Pin,
		WaterHotIn,
		WaterColdIn,
		WaterOut,
		SnappingPoint,
		WallConnectionShowerGlass,
		WallConnectionTechnicalVertical,
		WallConnectionTechnicalHorizontal,
		// Electrical points the technical views draw symbols for.
		PowerSocket,
		ElectricalBox,
		Light
	}

	/// <summary>
	/// Defines the types of sanitary effects.
	/// </summary>
	public enum SaniEffectTypes
	{
		/// <summary>
		/// Effect types are spaced in steps of 10: Light 10, Water 20, Fire 30, GeomHair 40.
		/// </summary>
		Light = 10,
		Water = 20,
		Fire = 30,
		GeomHair = 40
	}

	/// <summary>
	/// Indicate the type of the materialPartGroup (i.e. Iamge Material or Solid Material).
	/// </summary>
	public enum ObjectPartGroupTypes
	{
		/// <summary>
		/// Animation is pinned to 4, so 3 is unused and Variation becomes 5.
		/// </summary>
		Unknown = 1,
		Material,
		Animation = 4,
		Variation
	}
}

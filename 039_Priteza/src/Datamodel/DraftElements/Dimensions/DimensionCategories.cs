namespace Priteza.Datamodel.DraftElements.Dimensions
{
	/// <summary>
	/// Lists the categories a dimension can belong to.
	/// </summary>
	public enum DimensionCategories
	{
		/// <summary>
		/// Both none (0) and Undefined (1) exist, and an unset value is none. Sanitary-related
		/// categories use 50 to 59 and kitchen ones 60 to 64.
		/// </summary>
		none = 0,
		Undefined = 1,
		Wall = 10,
		RawConstruction = 20,
		Mural = 30,
		Aperture = 40,
		Sanitary = 50,
		Furniture = 51,
		Armature = 52,
		Heating = 53,
		Electrical = 54,
		WaterConnection = 55,
		SanitaryOthers = 56,
		SanitaryAdditional = 57,
		HollowLamps = 58,
		CeilingLamps = 59,
		KitchenWallCabinets = 60,
		KitchenBaseCabinets = 61,
		KitchenWorktopTop = 62,
		KitchenWallCabinetTop = 63,
		KitchenWallCabinetBottom = 64,
		SanitaryUndefined = 70,
		RoomElementGroup = 80
	}
}

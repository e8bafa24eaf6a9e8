namespace Priteza.Datamodel.Sanitary.Sets
{
	/// <summary>
	/// All possible Sanitary set types are listed in this enum.
	/// </summary>
	public enum SetType
	{
		/// <summary>
		/// Usually this should not be used. Normally the class in <see cref="ConnectorsMaterialSetProperty"/> decides
		/// about the nature of the <see cref="ConnectorsMaterialSetProperty"/>-instance.
		/// </summary>
		Undefined = 0,

		/// <summary>
		/// Indicates a sanitary set.
		/// </summary>
		Sanitary,

		/// <summary>
		/// Indicates an armature set.
		/// </summary>
		Armature,

		/// <summary>
		/// Indicates an accessory set.
		/// </summary>
		Accessory
	}

	/// <summary>
	/// Unidentified is 0 and AllTypes is 1. Members are grouped as objects, then armatures, then
	/// accessories. All are numbered implicitly, so their order fixes their values.
	/// </summary>
	public enum SetTypeVariations
	{
		Unidentified = 0,

		AllTypes,

		WC,
		Bidet,
		Bathtub,
		Shower,
		ShowerDoor,
		Washbasin,
		Mirror,

		WashbasinArmature,
		BidetArmature,
		ShowerArmature,
		BathtubArmature,

		BathHandleAccessory,
		BathHeatingAccessory,
		CornerShelfAccessory,
		GlassHolderAccessory,
		HookForTowelsAccessory,
		SoapDishAccessory,
		SoapDishCornerAccessory,
		ToiletBrushAccessory,
		ToiletPaperHolderAccessory,
		TowelsHolderAccessory,
		SpongeHolderAccessory
	}
}

namespace WPFControls.Sanitary.SanitarySetsVariations
{
	/// <summary>
	/// What the variations window offers: other variations of the selected item, other objects in
	/// its place, or sanitary, armature or accessory sets.
	/// </summary>
	public enum WorkMode
	{
		ItemVariations,
		SingleObject,
		SanitarySet,
		ArmatureSet,
		AccessorySet,
	}
}

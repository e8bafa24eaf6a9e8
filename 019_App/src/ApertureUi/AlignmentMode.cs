namespace ApertureUi
{
	/// <summary>
	/// Start is 0, so an unset AlignmentMode means start.
	/// </summary>
	public enum AlignmentMode
	{
		Start = 0,
		Center = 1,
		End = 2,
		Stretch = 3,
		// Modes of the aperture type list: doors, or windows with 3D elements.
		DOORS = 4,
		WINDOWS = 5,
	}
}

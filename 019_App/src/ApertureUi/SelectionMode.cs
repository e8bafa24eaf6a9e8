namespace ApertureUi
{
	/// <summary>
	/// Members hold explicit values, and None is the zero default.
	/// </summary>
	public enum SelectionMode
	{
		None = 0,
		First = 1,
		Second = 2,
		Third = 4,
		Fourth = 5,
		// Aperture item categories the aperture type list names.
		DOORS = 6,
		WINDOWS = 7,
		_3D_ELEMENTS = 8,
		NICHES = 9,
	}
}

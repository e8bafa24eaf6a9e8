namespace ApertureDialogs
{
	/// <summary>
	/// Horizontal is 0 and is the default value.
	/// </summary>
	public enum Orientation2
	{
		Horizontal = 0,
		Vertical = 1,
		Diagonal = 2,
		// Modes of the aperture constructor form.
		None = 3,
		Door = 4,
		Window = 5,
		New = 6
	}

	/// <summary>
	/// Leading is 0 and is the default value.
	/// </summary>
	public enum Alignment
	{
		Leading = 0,
		Trailing = 1,
		Drawing = 2,
		Selection = 3,
		SightWindow = 4
	}
}

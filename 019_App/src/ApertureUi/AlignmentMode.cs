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
	}
}

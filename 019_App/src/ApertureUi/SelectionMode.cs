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
	}
}

namespace Priteza.Datamodel.DraftElements.Lines
{
	/// <summary>
	/// Lists the line styles used for output.
	/// </summary>
	public enum OutputLineStyle
	{
		/// <summary>
		/// Solid is 0, the value of an unset style.
		/// </summary>
		Solid = 0,
		Dot = 1,
		Dash = 2,
		DashDot = 3,
		Line = 4,
		Tube = 5,
	}
}

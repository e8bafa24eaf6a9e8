/*
 * Names four visibility states with explicit values 0 through 3.
 */
namespace ApertureControls
{
	public enum Visibility
	{
		Hidden = 0,
		Visible = 1,
		Inner = 2,
		Outer = 3
	}
}
